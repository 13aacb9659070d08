using System;
using System.Collections;
using System.Globalization;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using GALRENO.CentralServices.SC.Authentication;

namespace GALRENO.CentralServices
{
	/// <summary>
	/// Makes the technical keys (KEYVAL) of new records from the counter TECHKEY of SCCOUNTER.
	/// </summary>
	public class TechnicalKeyGenerator
	{
		/// <summary>
		/// The counter the technical keys are taken from.
		/// </summary>
		private const string TECHNICAL_KEY_COUNTER = "TECHKEY";

		/// <summary>
		/// The length of a technical key.
		/// </summary>
		private const int TECHNICAL_KEY_LENGTH = 13;

		private TechnicalKeyGenerator()
		{}

		/// <summary>
		/// The next technical key: the counter TECHKEY incremented in the session's transaction,
		/// as 13 digits padded with zeros, such as "0000000000042".
		/// </summary>
		/// <param name="user">The user the record is made for (not needed to make the key).</param>
		/// <param name="session">The session whose transaction the counter is incremented in.</param>
		/// <exception cref="UniformException">The counter does not exist.</exception>
		public static string GenerateTechnicalKeyValue(UniformUser user, PersistenceSession session)
		{
			long value = IncrementCounter(session, TECHNICAL_KEY_COUNTER);
			return value.ToString(CultureInfo.InvariantCulture).PadLeft(TECHNICAL_KEY_LENGTH, '0');
		}

		/// <summary>
		/// Adds one to the counter's CTRVAL in the session's transaction and gives the new value.
		/// </summary>
		/// <exception cref="UniformException">SCCOUNTER has no row for the counter.</exception>
		internal static long IncrementCounter(PersistenceSession session, string counterName)
		{
			Hashtable parameters = new Hashtable();
			parameters["ctrname"] = counterName;
			if (session.ExecuteNonQuery("UPDATE SCCOUNTER SET CTRVAL = CTRVAL + 1 WHERE CTRNAME = :ctrname", parameters) == 0)
			{
				throw new UniformException("The counter \"" + counterName + "\" does not exist.");
			}
			object value = session.ExecuteScalar("SELECT CTRVAL FROM SCCOUNTER WHERE CTRNAME = :ctrname", parameters);
			return Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}
	}
}
