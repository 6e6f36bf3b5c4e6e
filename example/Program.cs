/*
 * Demonstrates the extension methods by running each once and printing the results. It covers
 * shuffling and random picks on an array, enum parsing and descriptions, attribute-filtered
 * property access, and nested exception text.
 */
using System;
using System.ComponentModel;
using Sellerix.Extensions;

namespace Sellerix.Example
{
	enum Size
	{
		Small,
		[Description("Really big")]
		Large
	}

	class SaveAttribute : Attribute
	{
	}

	class Settings
	{
		[Save]
		public string Name { get; set; }
		[Save]
		public int Level { get; set; }
	}

	static class Program
	{
		static void Main()
		{
			var numbers = new[] { 1, 2, 3, 4, 5 };
			// Shuffle reorders the array in place, so the join on the next line prints the new
			// order.
			numbers.Shuffle();
			Console.WriteLine("Shuffled: " + string.Join(", ", numbers));
			Console.WriteLine("One random item: " + numbers.RandomElement());
			Console.WriteLine("Two random items: " + string.Join(", ", numbers.RandomElement(2)));

			Console.WriteLine("Parsed from name: " + "Large".ParseToEnum<Size>());
			Console.WriteLine("Parsed from number: " + "0".ParseToEnum<Size>());
			Console.WriteLine("Description of Large: " + Size.Large.GetDescription());

			var settings = new Settings();
			foreach (var property in typeof(Settings).GetCachedProperties<SaveAttribute>())
			{
				// Only Name (string) and Level (int) carry Save, so the type check gives each
				// property a value of its own type: 42 for Level, "example" for Name.
				property.SetValue(settings, property.PropertyType == typeof(int) ? (object)42 : "example");
				Console.WriteLine("Property " + property.PropertyName + ": " + property.GetValue(settings));
			}

			var exception = new InvalidOperationException("outer", new ArgumentException("inner"));
			Console.WriteLine(exception.ToFullString());
		}
	}
}
