/*
 * Describes one property that carries an attribute: the attribute found on it, its reflection
 * info, type and name, and an accessor taken from PropertyInfoHelper that reads and writes the
 * property on any instance. The generic subclass also keeps the attribute typed as T, and TypeExt
 * builds these.
 */
using System;
using System.Reflection;

namespace Sellerix.Extensions
{
	public abstract class CachedProperty
	{
		public Type PropertyType;
		public bool PropertyTypeIsValueType;
		public string PropertyName;
		IPropertyAccessor propertyAccessor;

		public object Attribute
		{
			get;
		}

		public PropertyInfo PropertyInfo
		{
			get;
			private set;
		}
 
		/// <summary>
		/// Leaves the accessor unset, so GetValue and SetValue throw.
		/// </summary>
		protected CachedProperty()
		{
		}

		protected CachedProperty(object attribute, PropertyInfo propertyInfo)
		{
			Attribute = attribute;
			PropertyInfo = propertyInfo;
			PropertyType = propertyInfo.PropertyType;
			PropertyTypeIsValueType = PropertyType.IsValueType;
			PropertyName = propertyInfo.Name;
			// PropertyInfoHelper caches accessors per PropertyInfo, so every CachedProperty built
			// for the same property shares one accessor.
			propertyAccessor = PropertyInfoHelper.GetAccessor(propertyInfo);
		}

		public object GetValue(object obj)
		{
			// obj must be an instance of the declaring type, and a property without a getter
			// throws here.
			return propertyAccessor.GetValue(obj);
		}

		public void SetValue(object obj, object value)
		{
			propertyAccessor.SetValue(obj, value);
		}

		public delegate object MemberGetDelegate(object obj);
	}

	public class CachedProperty<T> : CachedProperty where T : System.Attribute
	{
		public T AttributeT;

		public CachedProperty()
		{
		}

		public CachedProperty(T attribute, PropertyInfo propertyInfo) : base(attribute, propertyInfo)
		{
			AttributeT = attribute;
		}
	}
}
