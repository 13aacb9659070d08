using System;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// A user logged on to the system: the name and password the user logged on with and the
	/// officer code the user works under (null when there is none). Kept in session state, so it
	/// is serializable.
	/// </summary>
	[Serializable]
	public class UniformUser
	{
		private string m_name;
		private string m_password;
		private string m_officerCode;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="password"></param>
		/// <param name="officerCode"></param>
		public UniformUser(string name, string password, string officerCode)
		{
			m_name = name;
			m_password = password;
			m_officerCode = officerCode;
		}

		public string Name
		{
			get { return m_name; }
		}

		public string Password
		{
			get { return m_password; }
		}

		public string OfficerCode
		{
			get { return m_officerCode; }
		}
	}
}
