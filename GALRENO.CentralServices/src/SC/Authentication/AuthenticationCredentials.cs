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
		private string m_databaseID;
		private UniformUser m_currentUniformUser;
		private string m_loginContextID;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="databaseID">The alias of the database.</param>
		/// <param name="user">The logged-on user.</param>
		public AuthenticationCredentials(string databaseID, UniformUser user)
		{
			m_databaseID = databaseID;
			m_currentUniformUser = user;
		}

		public string DatabaseID
		{
			get { return m_databaseID; }
		}

		public UniformUser CurrentUniformUser
		{
			get { return m_currentUniformUser; }
		}

		/// <summary>
		/// The id of the context (such as the ASP.NET session) that logged in with these
		/// credentials: the one its login record (SCCONNLOGIN) was written for.
		/// </summary>
		public string LoginContextID
		{
			get { return m_loginContextID; }
			set { m_loginContextID = value; }
		}
	}
}
