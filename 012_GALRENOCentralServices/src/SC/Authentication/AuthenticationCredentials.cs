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
	}
}
