using System;

namespace Sellerix.Common
{
	/// <summary>
	/// One shared Random behind a lock, since callers may be on several threads.
	/// </summary>
	public static class CustomRandom
	{
		static readonly Random Random = new Random();

		/// <summary>
		/// From min up to max, max excluded.
		/// </summary>
		public static int RandomRange(int min, int max)
		{
			lock (Random)
			{
				return Random.Next(min, max);
			}
		}
	}
}
