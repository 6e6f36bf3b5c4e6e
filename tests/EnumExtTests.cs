/*
 * Tests EnumExt. Elements returns values in declared order and a fresh array per call, and
 * ParseToEnum accepts names or numbers and throws otherwise. TryParseToEnum reports failure with
 * default output, and descriptions map both ways.
 */
using System;
using System.ComponentModel;
using System.IO;
using Sellerix.Extensions;
using Xunit;

namespace Sellerix.Extensions.Tests
{
	public enum Color
	{
		Red,
		[Description("Verde")]
		Green,
		Blue
	}

	public enum Small : byte
	{
		A,
		B
	}

	public class EnumExtTests
	{
		[Fact]
		public void Elements_InDeclaredOrderAndCopied()
		{
			var expected = new[] { Color.Red, Color.Green, Color.Blue };
			Assert.Equal(expected, (Color[])EnumExt.Elements(typeof(Color)));
			var elements = EnumExt.Elements<Color>();
			Assert.Equal(expected, elements);
			// Changing the returned array must not affect a later call, which shows each call gets
			// its own copy.
			elements[0] = Color.Blue;
			Assert.Equal(expected, EnumExt.Elements<Color>());
		}

		[Fact]
		public void ParseToEnum_NameNumberAndErrors()
		{
			Assert.Equal(Color.Green, "Green".ParseToEnum<Color>());
			// Red, Green and Blue take 0, 1 and 2 by declaration order, so "2" is Blue.
			Assert.Equal(Color.Blue, "2".ParseToEnum<Color>());
			Assert.Throws<Exception>(() => "Pink".ParseToEnum<Color>());
			Assert.Throws<ArgumentNullException>(() => "".ParseToEnum<Color>());
		}

		[Fact]
		public void TryParseToEnum_DefinedValues()
		{
			Assert.True("Blue".TryParseToEnum(out Color byName));
			Assert.Equal(Color.Blue, byName);
			Assert.True("1".TryParseToEnum(out Color byNumber));
			Assert.Equal(Color.Green, byNumber);
			Assert.True("1".TryParseToEnum(out Small small));
			Assert.Equal(Small.B, small);
		}

		[Fact]
		public void TryParseToEnum_UndefinedGivesDefault()
		{
			foreach (var s in new[] { "9", "Pink", "" })
			{
				Assert.False(s.TryParseToEnum(out Color value));
				Assert.Equal(default(Color), value);
			}
		}

		[Fact]
		public void TryParseToEnum_ErrorIsLogged()
		{
			var original = Console.Error;
			var error = new StringWriter();
			// Standard error is redirected so the logged text can be checked; the finally restores
			// it even if an assertion fails.
			Console.SetError(error);
			try
			{
				// 256 does not fit Small's byte base. The test expects the resulting
				// OverflowException in the error output, not thrown.
				Assert.False("256".TryParseToEnum(out Small value));
				Assert.Equal(default(Small), value);
			}
			finally
			{
				Console.SetError(original);
			}
			Assert.Contains("OverflowException", error.ToString());
		}

		[Fact]
		public void Description_BothWays()
		{
			Assert.Equal("Verde", Color.Green.GetDescription());
			Assert.Equal(Color.Green, EnumExt.GetValueFromDescription<Color>("Verde"));
			// Blue has no Description, so GetDescription gives null while GetValueFromDescription
			// still matches the name; unknown text gives default Red.
			Assert.Null(Color.Blue.GetDescription());
			Assert.Equal(Color.Blue, EnumExt.GetValueFromDescription<Color>("Blue"));
			Assert.Equal(default(Color), EnumExt.GetValueFromDescription<Color>("Azul"));
		}
	}
}
