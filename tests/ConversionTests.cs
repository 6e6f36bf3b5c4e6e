/*
 * Checks overflow-checked casting through CastTo, the expected results of the Round extension, and
 * ToFullString's outer-first output, with an empty string for null.
 */
using System;
using Sellerix.Extensions;
using Xunit;

namespace Sellerix.Extensions.Tests
{
	public class ConversionTests
	{
		[Fact]
		public void CastTo_ChecksOverflow()
		{
			Assert.Equal(200, CastTo<byte>.From(200L));
			// 300 is past byte's 0 to 255 range, so From must throw rather than wrap to 44.
			Assert.Throws<OverflowException>(() => CastTo<byte>.From(300));
		}

		[Fact]
		public void Round_ProjectRules()
		{
			Assert.Equal(1, 0.3.Round());
			Assert.Equal(2, 2.5.Round());
			Assert.Equal(4, 3.7f.Round());
			Assert.Equal(0, (-1.5).Round());
			Assert.Equal(0, double.NaN.Round());
		}

		[Fact]
		public void ToFullString_OuterThenInner()
		{
			var text = new Exception("outer", new InvalidOperationException("inner")).ToFullString();
			Assert.True(text.IndexOf("outer") < text.IndexOf("inner"));
			Assert.Contains("InvalidOperationException", text);
			Assert.Equal(string.Empty, ((Exception)null).ToFullString());
		}
	}
}
