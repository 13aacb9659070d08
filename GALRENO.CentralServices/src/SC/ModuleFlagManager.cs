using System;
using System.Collections;
using GALRENO.Persistence;

namespace GALRENO.CentralServices.SC
{
	/// <summary>
	/// Reads the module flags of the database (SCMODFLAG).
	/// </summary>
	public class ModuleFlagManager
	{
		private ModuleFlagManager()
		{}

		/// <summary>
		/// Whether the subsystem links its records to the property database: its PRLINK flag is
		/// "Y". A missing flag means no link.
		/// </summary>
		public static bool IsPropertyDatabaseLinkEnabled(PersistenceSession session, string subsys)
		{
			Hashtable parameters = new Hashtable();
			parameters["subsys"] = subsys;
			object flag = session.ExecuteScalar("SELECT FLAGVALUE FROM SCMODFLAG WHERE SUBSYS = :subsys AND FLAGNAME = 'PRLINK'", parameters);
			return flag != null && flag.ToString() == "Y";
		}
	}
}
