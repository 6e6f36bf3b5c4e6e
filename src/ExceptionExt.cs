/*
 * Builds a text report of an exception with its type name, message and stack trace, then appends
 * the same report for each inner exception by recursion. A null exception gives an empty string.
 */
using System;
using System.Text;

namespace Sellerix.Extensions
{
	public static class ExceptionExt
	{
		public static string ToFullString(this Exception ex)
		{
			if (ex == null)
				return string.Empty;

			var sb = new StringBuilder();
			sb.AppendFormat("Exception of type '{0}': {1}", ex.GetType().Name, ex.Message);
			sb.AppendLine();
			if (!string.IsNullOrEmpty(ex.StackTrace))
				sb.AppendLine(ex.StackTrace);

			if (ex.InnerException != null)
				sb.AppendLine(ex.InnerException.ToFullString());
			return sb.ToString();
		}
	}
}
