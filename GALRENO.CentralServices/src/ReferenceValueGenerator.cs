using System;
using System.Globalization;
using System.Text;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using GALRENO.CentralServices.SC;

namespace GALRENO.CentralServices
{
	/// <summary>
	/// Makes the reference values (REFVAL) of new records from a counter of SCCOUNTER and a
	/// syntax.
	/// </summary>
	public class ReferenceValueGenerator
	{
		private ReferenceValueGenerator()
		{}

		/// <summary>
		/// The next reference value of the counter: its CTRVAL incremented in the session's
		/// transaction and laid out by its RefValSyntax. In the syntax "YYYY" gives the 4-digit
		/// current year, "YY" the 2-digit year, and each run of '#' the counter value padded
		/// with zeros to the run's length (a longer value is not cut); anything else is copied.
		/// For example "DC/YY/#####" with value 7 in 2026 gives "DC/26/00007".
		/// </summary>
		/// <param name="session">The session whose transaction the counter is incremented in.</param>
		/// <param name="counter">The counter and its syntax.</param>
		/// <param name="record">The record the value is made for (not needed to make it).</param>
		/// <exception cref="UniformException">The counter does not exist.</exception>
		public static string MakeNewUniformReferenceValue(PersistenceSession session, CounterName counter, object record)
		{
			long value = TechnicalKeyGenerator.IncrementCounter(session, counter.CntrName);
			return FormatReferenceValue(counter.RefValSyntax, value, DateTime.Now);
		}

		private static string FormatReferenceValue(string syntax, long value, DateTime date)
		{
			string digits = value.ToString(CultureInfo.InvariantCulture);
			StringBuilder result = new StringBuilder();
			int i = 0;
			while (i < syntax.Length)
			{
				if (String.CompareOrdinal(syntax, i, "YYYY", 0, 4) == 0)
				{
					result.Append(date.Year.ToString("0000", CultureInfo.InvariantCulture));
					i += 4;
				}
				else if (String.CompareOrdinal(syntax, i, "YY", 0, 2) == 0)
				{
					result.Append((date.Year % 100).ToString("00", CultureInfo.InvariantCulture));
					i += 2;
				}
				else if (syntax[i] == '#')
				{
					int length = 0;
					while (i < syntax.Length && syntax[i] == '#')
					{
						length++;
						i++;
					}
					result.Append(digits.PadLeft(length, '0'));
				}
				else
				{
					result.Append(syntax[i]);
					i++;
				}
			}
			return result.ToString();
		}
	}
}
