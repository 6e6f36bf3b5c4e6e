/*
 * Tests PropertyInfoHelper accessors and GetCachedProperties. It writes and then reads back
 * through untyped accessors on a class and a boxed struct, and checks the getter-less error. It
 * also checks attribute filtering, which includes private properties, and that the update callback
 * applies only on the first call per type and attribute.
 */
using System;
using System.Linq;
using Sellerix.Extensions;
using Xunit;

namespace Sellerix.Extensions.Tests
{
	public class MarkAttribute : Attribute
	{
	}

	public class OtherAttribute : Attribute
	{
	}

	public class Item
	{
		[Mark]
		public int Count { get; set; }
		[Mark]
		string Secret { get; set; }
		[Other]
		public string Name { get; private set; }
		public int Plain { get; set; }
		public int WriteOnly { set { } }
	}

	public class Other
	{
		[Mark]
		public int A { get; set; }
		[Mark]
		public int B { get; set; }
	}

	public struct Point
	{
		public int X { get; set; }
	}

	public class PropertyTests
	{
		static void WriteAndRead(object target, string name, object value)
		{
			var accessor = PropertyInfoHelper.GetAccessor(target.GetType().GetProperty(name));
			accessor.SetValue(target, value);
			Assert.Equal(value, accessor.GetValue(target));
		}

		[Fact]
		public void GetAccessor_ClassAndBoxedStruct()
		{
			WriteAndRead(new Item(), "Count", 3);
			// Name has a private setter, yet the accessor still writes it.
			WriteAndRead(new Item(), "Name", "x");
			// new Point() is boxed into target, so set and get act on the same boxed copy and 7 is
			// read back.
			WriteAndRead(new Point(), "X", 7);
		}

		[Fact]
		public void GetAccessor_NoGetterThrows()
		{
			var accessor = PropertyInfoHelper.GetAccessor(typeof(Item).GetProperty("WriteOnly"));
			var e = Assert.Throws<Exception>(() => accessor.GetValue(new Item()));
			Assert.Equal("Missing getter method", e.Message);
		}

		[Fact]
		public void GetCachedProperties_MarkedOnly()
		{
			var item = new Item();
			var marked = typeof(Item).GetCachedProperties<MarkAttribute>();
			Assert.Equal(new[] { "Count", "Secret" }, marked.Select(p => p.PropertyName).OrderBy(n => n));
			foreach (var p in marked)
			{
				var value = p.PropertyType == typeof(int) ? (object)5 : "s";
				p.SetValue(item, value);
				Assert.Equal(value, p.GetValue(item));
			}
			Assert.Equal("Name", typeof(Item).GetCachedProperties<OtherAttribute>().Single().PropertyName);
		}

		[Fact]
		public void GetCachedProperties_UpdateRunsOnce()
		{
			var first = typeof(Other).GetCachedProperties<MarkAttribute>(l => l.Where(p => p.PropertyName == "A").ToList());
			var later = typeof(Other).GetCachedProperties<MarkAttribute>(l => l.Take(0).ToList());
			Assert.Equal("A", first.Single().PropertyName);
			// The second callback would return an empty list; getting the same list object shows
			// the result cached by the first call was returned.
			Assert.Same(first, later);
		}
	}
}
