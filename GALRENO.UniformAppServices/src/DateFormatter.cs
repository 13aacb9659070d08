using System;
using System.Globalization;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Formats dates for display.
	/// </summary>
	public sealed class DateFormatter
	{
		private DateFormatter()
		{
		}

		/// <summary>
		/// Formats a date as dd/MM/yyyy, for example "07/03/2024", whatever the current culture.
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public static string GetFormattedDate(DateTime date)
		{
			return date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
		}
	}
}
