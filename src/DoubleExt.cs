/*
 * Rounds to int with a floor of 1 for positive input, so 0.2 gives 1, while zero, negatives and
 * NaN give 0.
 */
using System;

namespace Sellerix.Extensions
{
	public static class DoubleExt
	{
		public static int Round(this double d)
		{
			return CustomRound(d);
		}

		public static int Round(this float d)
		{
			return CustomRound(d);
		}

		static int CustomRound(double d)
		{
			if (!(d > 0))
			{
				return 0;
			}
			// Math.Round rounds halves to even, so 2.5 gives 2.
			return Math.Max(1, (int)Math.Round(d));
		}
	}
}
