/*
 * Finds the properties of a type that carry attribute T and caches the CachedProperty arrays by
 * object type and then by attribute type, so reflection runs once per pair. The optional update
 * callback can filter or reorder the list before it becomes an array. The callback runs only on
 * the call that fills the cache, and later calls return the stored array and ignore their own
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace Sellerix.Extensions
{
	public static class TypeExt
	{
		static readonly object LockObj = new object();
		static readonly object InnerLockObj = new object();

		static readonly ConcurrentDictionary<Type, ConcurrentDictionary<Type, IList>> Cache =
			new ConcurrentDictionary<Type, ConcurrentDictionary<Type, IList>>();

		public static CachedProperty<T>[] GetCachedProperties<T>(this Type objType, Func<List<CachedProperty<T>>, List<CachedProperty<T>>> update = null) where T : Attribute
		{
			var attrType = typeof(T);
			// The outer check avoids locking once the type is cached, and the second check inside
			// the lock stops two threads from building the same entry.
			if (!Cache.ContainsKey(objType))
			{
				lock (LockObj)
				{
					if (!Cache.ContainsKey(objType))
					{
						var list = GetProperties<T>(objType);
						if (update != null)
						{
							list = update(list);
						}
						var arr = list.ToArray();
						Cache[objType] = new ConcurrentDictionary<Type, IList>
						{
							[attrType] = arr
						};
						return arr;
					}
				}
			}

			// The inner dictionary is concurrent too, so this read outside the lock is safe
			// while another thread adds to it.
			if (!Cache[objType].ContainsKey(attrType))
			{
				// A second lock, shared by all object types, guards adding further attribute types
				// to an entry that already exists.
				lock (InnerLockObj)
				{
					if (!Cache[objType].ContainsKey(attrType))
					{
						var list = GetProperties<T>(objType);
						if (update != null)
						{
							list = update(list);
						}
						var arr = list.ToArray();
						Cache[objType][attrType] = arr;
						return arr;
					}
				}
			}
			// Every caller gets the same cached array, so changing its items changes what later
			// calls return.
			return (CachedProperty<T>[])Cache[objType][attrType];
		}

		static List<CachedProperty<T>> GetProperties<T>(Type objType) where T : Attribute
		{
			var list = new List<CachedProperty<T>>();
			// Takes public and non-public instance properties. GetCustomAttribute throws
			// AmbiguousMatchException when T appears more than once on a property.
			var properties = objType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (var prop in properties)
			{
				T castAttr;
				var attr = prop.GetCustomAttribute(typeof (T));
				if ((castAttr = attr as T) != null)
				{
					list.Add(new CachedProperty<T>(castAttr, prop));
				}
			}
			return list;
		}
	}
}
