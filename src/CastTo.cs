/*
 * Converts a value with a compiled checked-conversion expression that is built once for each
 * source and target pair and then reused, so an out-of-range numeric value throws
 * OverflowException.
 */
using System;
using System.Linq.Expressions;

namespace Sellerix.Extensions
{
	public static class CastTo<T>
	{
		public static T From<TS>(TS s)
		{
			return Cache<TS>.Caster(s);
		}

		private static class Cache<TS>
		{
			private static Func<TS, T> Get()
			{
				var p = Expression.Parameter(typeof (TS));
				var c = Expression.ConvertChecked(p, typeof (T));
				return Expression.Lambda<Func<TS, T>>(c, p)
					.Compile();
			}

			public static readonly Func<TS, T> Caster = Get();
		}
	}
}
