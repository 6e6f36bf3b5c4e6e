using System;
using Sellerix.Extensions;

namespace Sellerix.Logger
{
	public static class Log
	{
		/// <summary>
		/// Writes the exception and its inner ones to standard error.
		/// </summary>
		public static void e(Exception exception)
		{
			Console.Error.WriteLine(exception.ToFullString());
		}
	}
}
