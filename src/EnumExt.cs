/*
 * Caches the value arrays of each enum type and converts between enum values, their names, numeric
 * strings and DescriptionAttribute text.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using Sellerix.Logger;

namespace Sellerix.Extensions
{
	public static class EnumExt
	{
		/// <summary>
		/// Filled lazily by Elements(Type). Two threads that miss at once may both call
		/// Enum.GetValues, and the later write wins with an equal array.
		/// </summary>
		static readonly ConcurrentDictionary<Type, Array> Cache = new ConcurrentDictionary<Type, Array>();

		static bool TryGet(Type t, out Array array)
		{
			return Cache.TryGetValue(t, out array);
		}

		static void Add(Type t, Array array)
		{
			Cache[t] = array;
		}

		public static T[] Elements<T>()
		{
			// Returns a copy, so a caller can change the result without touching the shared cached
			// array.
			var elements = (T[])Elements(typeof(T));
			var copy = new T[elements.Length];
			for (int i = 0; i < elements.Length; i++)
			{
				copy[i] = elements[i];
			}
			return copy;
		}

		public static Array Elements(Type type)
		{
			Array res;
			if (TryGet(type, out res))
			{
				return res;
			}

			// Enum.GetValues throws for a non-enum type, so nothing is cached for it.
			res = Enum.GetValues(type);
			Add(type, res);
			return res;
		}

		public static TEnum ParseToEnum<TEnum>(this string s) where TEnum : struct, IConvertible
		{
			if (string.IsNullOrEmpty(s))
				throw new ArgumentNullException("s");

			var parseValue = 0;
			// Integer strings are converted numerically with no IsDefined check, so "3" gives
			// (TEnum)3. Names must pass the case-sensitive IsDefined check below.
			if (int.TryParse(s, out parseValue))
			{
				return CastTo<TEnum>.From(parseValue);
			}

			if (!Enum.IsDefined(typeof (TEnum), s))
				throw new Exception("Value: '" + s + "' not defined in enum: '" + typeof (TEnum).Name + "'");

			return (TEnum)Enum.Parse(typeof(TEnum), s);
		}

		public static bool TryParseToEnum<TEnum>(this string s, out TEnum @enum) where TEnum : struct, IConvertible
		{
			if (string.IsNullOrEmpty(s))
			{
				@enum = default(TEnum);
				return false;
			}

			try
			{
				var parseValue = 0;
				if (int.TryParse(s, out parseValue))
				{
					// Unlike ParseToEnum, a numeric string must equal a defined member, so "3"
					// fails unless some member has the value 3.
					if (!Enum.IsDefined(typeof(TEnum), Enum.ToObject(typeof(TEnum), parseValue)))
					{
						@enum = default(TEnum);
						return false;
					}
					@enum = CastTo<TEnum>.From(parseValue);
					return true;
				}

				if (!Enum.IsDefined(typeof(TEnum), s))
				{
					@enum = default(TEnum);
					return false;
				}
				@enum = (TEnum)Enum.Parse(typeof(TEnum), s);
				return true;
			}
			catch (Exception e)
			{
				// Any exception is logged and the method ends with default(TEnum) and false.
				Log.e(e);
			}
			@enum = default(TEnum);
			return false;
		}

		public static string GetDescription(this Enum value)
		{
			var type = value.GetType();
			var name = Enum.GetName(type, value);
			// GetName returns null for a value that matches no member, such as a combination of
			// flags, and the method then returns null.
			if (name == null)
			{
				return null;
			}

			var field = type.GetField(name);
			if (field == null)
			{
				return null;
			}

			// A member without a DescriptionAttribute gives null.
			return Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attr ? attr.Description : null;
		}

		public static T GetValueFromDescription<T>(string description)
		{
			var type = typeof(T);
			if (!type.IsEnum)
				throw new InvalidOperationException();

			// A member with a Description matches only on that text, and one without matches on
			// its name, both compared case-sensitively. If nothing matches, default(T), the zero
			// value, is returned.
			foreach (var field in type.GetFields())
			{
				if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
				{
					if (attribute.Description == description)
						return (T)field.GetValue(null);
				}
				else
				{
					if (field.Name == description)
						return (T)field.GetValue(null);
				}
			}
			return default(T);
		}
	}
}
