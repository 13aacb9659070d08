using System;
using System.Collections;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// Checks officer codes against the officers of the teams (CNOFFICER).
	/// </summary>
	public class CnOfficerCodeManager
	{
		private CnOfficerCodeManager()
		{}

		/// <summary>
		/// A null or empty officer code passes; any other must be an officer of the team.
		/// </summary>
		/// <param name="session">The session to read with.</param>
		/// <param name="teamCode">The TEAMCODE of the team.</param>
		/// <param name="officerCode">The officer code to check.</param>
		/// <exception cref="InvalidFieldValueException">The code is not an officer of the team.</exception>
		public static void ValidateCnOfficerCodeValueByTeamCode(PersistenceSession session, string teamCode, string officerCode)
		{
			if (StringUtils.StringIsNullOrEmpty(officerCode))
			{
				return;
			}
			Hashtable parameters = new Hashtable();
			parameters["teamcode"] = teamCode;
			parameters["officercode"] = officerCode;
			object count = session.ExecuteScalar("SELECT COUNT(*) FROM CNOFFICER WHERE TEAMCODE = :teamcode AND OFFICERCODE = :officercode", parameters);
			if (Convert.ToInt64(count) == 0)
			{
				throw new InvalidFieldValueException("The officer code \"" + officerCode + "\" is not an officer of the team " + teamCode + ".");
			}
		}
	}
}
