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
		private string m_Name;
		private string m_Password;
		private string m_OfficerCode;

		/// <summary>
		/// Constructor.
		/// </summary>
		public UniformUser()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="password"></param>
		/// <param name="officerCode"></param>
		public UniformUser(string name, string password, string officerCode)
		{
			m_Name = name;
			m_Password = password;
			m_OfficerCode = officerCode;
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public string Password
		{
			get { return m_Password; }
			set { m_Password = value; }
		}

		public string OfficerCode
		{
			get { return m_OfficerCode; }
			set { m_OfficerCode = value; }
		}
	}
}
