using System;
using System.Globalization;

namespace GALRENO.CentralServices
{
	/// <summary>
	/// Works out target dates from periods.
	/// </summary>
	public class ProgressCalculator
	{
		private ProgressCalculator()
		{}

		/// <summary>
		/// The date the period after the given date. A period is a number followed by a unit
		/// letter, in either case: D days, W weeks, M months, Y years ("21D", "8W", "3M").
		/// </summary>
		/// <param name="date">The date to count from.</param>
		/// <param name="period">The period to add.</param>
		/// <param name="databaseID">The alias of the database (not needed to add the period).</param>
		/// <exception cref="ArgumentException">The period is not a number followed by D, W, M or Y.</exception>
		public static DateTime AddPeriodToDate(DateTime date, string period, string databaseID)
		{
			if (period == null || period.Trim().Length < 2)
			{
				throw new ArgumentException("The period \"" + period + "\" is not a number followed by D, W, M or Y.", "period");
			}
			string text = period.Trim();
			string unit = text.Substring(text.Length - 1).ToUpper(CultureInfo.InvariantCulture);
			int count;
			if (!Int32.TryParse(text.Substring(0, text.Length - 1), NumberStyles.None, CultureInfo.InvariantCulture, out count))
			{
				throw new ArgumentException("The period \"" + period + "\" is not a number followed by D, W, M or Y.", "period");
			}
			switch (unit)
			{
				case "D":
					return date.AddDays(count);
				case "W":
					return date.AddDays(7.0 * count);
				case "M":
					return date.AddMonths(count);
				case "Y":
					return date.AddYears(count);
				default:
					throw new ArgumentException("The period \"" + period + "\" is not a number followed by D, W, M or Y.", "period");
			}
		}
	}
}
