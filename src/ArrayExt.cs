using Sellerix.Common;

namespace Sellerix.Extensions
{
	public static class ArrayExt
	{
		public static void Shuffle<T>(this T[] array)
		{
			for (int i = 0; i < array.Length; i++)
			{
				// Each pass swaps slot i with a random slot from i on, so every order is equally likely;
				// a null array throws on Length, and an empty or single-item array is left unchanged.
				var other = CustomRandom.RandomRange(i, array.Length);
				if (i != other)
				{
					var tmp = array[i];
					array[i] = array[other];
					array[other] = tmp;
				}
			}
		}
	}
}
