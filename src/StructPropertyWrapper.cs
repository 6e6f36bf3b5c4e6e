/*
 * Untyped IPropertyAccessor get and set cast their arguments and call the stored delegates; a
 * missing getter throws, a missing setter is skipped.
 */
using System;

namespace Sellerix.Extensions
{
	partial class StructPropertyWrapper<TObject, TValue>
	{
		object IPropertyAccessor.GetValue(object source)
		{
			if (_getter != null)
			{
				return _getter((TObject)source);
			}

			throw new Exception("Missing getter method");
		}

		void IPropertyAccessor.SetValue(object source, object value)
		{
			if (_setter != null)
			{
				_setter((TObject)source, (TValue)value);
			}
		}
	}
}
