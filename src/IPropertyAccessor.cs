/*
 * Untyped property read and write on an object passed with each call.
 */
namespace Sellerix.Extensions
{
	public interface IPropertyAccessor
	{
		object GetValue(object source);
		void SetValue(object source, object value);
	}
}
