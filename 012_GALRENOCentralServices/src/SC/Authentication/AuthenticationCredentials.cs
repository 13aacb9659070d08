using System;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// What a logged-on session holds: the database alias it logged on to and its user. Kept in
	/// session state, so it is serializable.
	/// </summary>
	[Serializable]
	public class AuthenticationCredentials
	{
		private string m_DatabaseID;
		private UniformUser m_CurrentUniformUser;
		private string m_LoginContextID;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="databaseID">The alias of the database.</param>
		/// <param name="user">The logged-on user.</param>
		public AuthenticationCredentials(string databaseID, UniformUser user)
		{
			m_DatabaseID = databaseID;
			m_CurrentUniformUser = user;
		}

		public string DatabaseID
		{
			get { return m_DatabaseID; }
		}

		public UniformUser CurrentUniformUser
		{
			get { return m_CurrentUniformUser; }
		}

		/// <summary>
		/// The id of the context (such as the ASP.NET session) that logged in with these
		/// credentials: the one its login record (SCCONNLOGIN) was written for.
		/// </summary>
		public string LoginContextID
		{
			get { return m_LoginContextID; }
			set { m_LoginContextID = value; }
		}
	}
}
