/*
 * Builds and caches one IPropertyAccessor per PropertyInfo. Properties of classes get a
 * PropertyWrapper that calls getter and setter delegates created once by reflection. Properties of
 * structs use StructPropertyWrapper, which calls PropertyInfo.GetValue and SetValue on each
 * access.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Sellerix.Extensions
{
	public static class PropertyInfoHelper
	{
		static ConcurrentDictionary<PropertyInfo, IPropertyAccessor> _cache = new ConcurrentDictionary<PropertyInfo, IPropertyAccessor>();

		public static IPropertyAccessor GetAccessor(PropertyInfo propertyInfo)
		{
			IPropertyAccessor accessor;
			// Two threads that miss at once may both create an accessor. TryAdd keeps the first
			// one, but each caller returns the one it built, and both behave the same.
			if (!_cache.TryGetValue(propertyInfo, out accessor))
			{
				accessor = CreateAccessor(propertyInfo);
				_cache.TryAdd(propertyInfo, accessor);
			}
			return accessor;
		}

		static IPropertyAccessor CreateAccessor(PropertyInfo propertyInfo)
		{
			var oType = propertyInfo.DeclaringType;
			// Struct instance methods take the instance by reference, so they cannot bind to
			// Func<TObject, TValue>, and reflection is used for them instead.
			if (oType.IsValueType)
			{
				return new StructPropertyWrapper(propertyInfo);
			}

			var type = typeof(PropertyWrapper<,>);
			var genericType = type.MakeGenericType(oType, propertyInfo.PropertyType);
			// Closing PropertyWrapper over the declaring type and the property type gives strongly
			// typed delegates. Activator passes propertyInfo to its constructor.
			return (IPropertyAccessor)Activator.CreateInstance(genericType, propertyInfo);
		}
	}

	class PropertyWrapper<TObject, TValue> : IPropertyAccessor where TObject : class
	{
		Func<TObject, TValue> _getter;
		Action<TObject, TValue> _setter;

		public PropertyWrapper(PropertyInfo propertyInfo)
		{
			// Passing true includes non-public accessors. With no getter, _getter stays null and
			// GetValue throws.
			var getter = propertyInfo.GetGetMethod(true);
			if (getter != null)
			{
				// These are open-instance delegates that take the object as their first argument,
				// so one wrapper serves every instance.
				_getter = (Func<TObject, TValue>)Delegate.CreateDelegate(typeof(Func<TObject, TValue>), getter);
			}

			var setter = propertyInfo.GetSetMethod(true);
			if (setter != null)
			{
				_setter = (Action<TObject, TValue>)Delegate.CreateDelegate(typeof(Action<TObject, TValue>), setter);
			}
		}

		object IPropertyAccessor.GetValue(object source)
		{
			if (_getter != null)
			{
				return _getter(source as TObject);
			}

			throw new Exception("Missing getter method");
		}

		void IPropertyAccessor.SetValue(object source, object value)
		{
			if (_setter != null)
			{
				// Without a setter the call does nothing. (TValue)value throws
				// InvalidCastException for a value of another type, and a null value throws when
				// TValue is a value type.
				_setter(source as TObject, (TValue)value);
			}
		}
	}

	partial class StructPropertyWrapper<TObject, TValue> : IPropertyAccessor where TObject : struct
	{
		Func<TObject, TValue> _getter;
		Action<TObject, TValue> _setter;

		public StructPropertyWrapper(PropertyInfo propertyInfo)
		{
			var getter = propertyInfo.GetGetMethod(true);
			if (getter != null)
			{
				_getter = (Func<TObject, TValue>)Delegate.CreateDelegate(typeof(Func<TObject, TValue>), getter);
			}

			var setter = propertyInfo.GetSetMethod(true);
			if (setter != null)
			{
				_setter = (Action<TObject, TValue>)Delegate.CreateDelegate(typeof(Action<TObject, TValue>), setter);
			}
		}
	}

	class StructPropertyWrapper : IPropertyAccessor
	{
		PropertyInfo _propertyInfo;

		public StructPropertyWrapper(PropertyInfo propertyInfo)
		{
			_propertyInfo = propertyInfo;
		}

		object IPropertyAccessor.GetValue(object source)
		{
			// Each call goes through reflection, which is slower than the delegates but works for
			// struct declaring types.
			return _propertyInfo.GetValue(source);
		}

		void IPropertyAccessor.SetValue(object source, object value)
		{
			_propertyInfo.SetValue(source, value);
		}
	}
}
