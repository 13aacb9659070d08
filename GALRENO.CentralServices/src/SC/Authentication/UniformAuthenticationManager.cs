using System;
using System.Collections;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using LogService = GALRENO.UniformAppServices.LogService;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// The login engine: logs a context (such as an ASP.NET session) on to the database of an
	/// alias as one of its users (SCUSER) and holds the credentials of that login. Each user has
	/// at most one login record (SCCONNLOGIN), holding the id of the context the user last logged
	/// in from, so a later login of the same user from another context leaves the earlier
	/// context's login stale (see UniformDatabaseLoginIsValid).
	/// </summary>
	public abstract class UniformAuthenticationManager
	{
		private AuthenticationCredentials m_currentCredentials;

		/// <summary>
		/// Constructor.
		/// </summary>
		protected UniformAuthenticationManager()
		{
		}

		/// <summary>
		/// The id of the context logging in, written to the user's login record; null when there
		/// is no context.
		/// </summary>
		public abstract string UniqueContextID
		{
			get;
		}

		/// <summary>
		/// The credentials of the current login, or null when the context is not logged in.
		/// </summary>
		public AuthenticationCredentials CurrentCredentials
		{
			get { return m_currentCredentials; }
		}

		/// <summary>
		/// Whether the context holds the credentials of a login. The login record is not read:
		/// see UniformDatabaseLoginIsValid.
		/// </summary>
		public bool CredentialsExist()
		{
			return m_currentCredentials != null;
		}

		/// <summary>
		/// Keeps the credentials of the current login, or forgets them when null. A subclass
		/// overrides it to keep them where its context lives as well.
		/// </summary>
		/// <param name="credentials">The credentials, or null.</param>
		protected virtual void SetCurrentCredentials(AuthenticationCredentials credentials)
		{
			m_currentCredentials = credentials;
		}

		/// <summary>
		/// Logs the context on to the database of the alias. The user id is matched without
		/// regard to case, the password exactly. On success the user's login record is replaced
		/// by one holding this context's id and the time, and the credentials are kept as the
		/// current ones; a failed attempt leaves the context not logged in.
		/// </summary>
		/// <param name="databaseID">The alias of the database.</param>
		/// <param name="userName">The user id.</param>
		/// <param name="password">The password.</param>
		/// <param name="force">Whether to replace a login record of another context; when false
		/// such a record refuses the login.</param>
		/// <returns>Whether the login succeeded, with a message saying when or why not.</returns>
		/// <exception cref="UniformException">The alias is not configured.</exception>
		public LoginResponse LoginToUniform(string databaseID, string userName, string password, bool force)
		{
			string contextID = UniqueContextID;
			LoginResponse response;
			using (PersistenceSession session = new PersistenceSession(databaseID))
			{
				Hashtable parameters = new Hashtable();
				parameters["userid"] = userName;
				parameters["password"] = password;
				string userID = ToStringOrNull(session.ExecuteScalar(
					"SELECT USERID FROM SCUSER WHERE UPPER(USERID) = UPPER(:userid) AND PASSWORD = :password", parameters));
				if (userID == null)
				{
					SetCurrentCredentials(null);
					response.LogonSuccessful = false;
					response.Message = "Invalid user name or password.";
					return response;
				}

				parameters = new Hashtable();
				parameters["userid"] = userID;
				string officerCode = ToStringOrNull(session.ExecuteScalar("SELECT OFFICERCODE FROM SCUSER WHERE USERID = :userid", parameters));

				session.BeginTransaction();
				string loggedInContextID = ToStringOrNull(session.ExecuteScalar("SELECT CONTEXTID FROM SCCONNLOGIN WHERE USERID = :userid", parameters));
				if (loggedInContextID != null && loggedInContextID != contextID && !force)
				{
					session.RollbackTransaction();
					SetCurrentCredentials(null);
					response.LogonSuccessful = false;
					response.Message = "The user " + userID + " is already logged in elsewhere.";
					return response;
				}
				DateTime loginDate = DateTime.Now;
				session.ExecuteNonQuery("DELETE FROM SCCONNLOGIN WHERE USERID = :userid", parameters);
				parameters["contextid"] = contextID;
				parameters["logindate"] = PersistenceSession.FormatDate(loginDate);
				session.ExecuteNonQuery("INSERT INTO SCCONNLOGIN (USERID, CONTEXTID, LOGINDATE) VALUES (:userid, :contextid, :logindate)", parameters);
				session.CommitTransaction();

				AuthenticationCredentials credentials = new AuthenticationCredentials(databaseID, new UniformUser(userID, password, officerCode));
				credentials.LoginContextID = contextID;
				SetCurrentCredentials(credentials);
				LogService.ProcessScopedLog.Info("User " + userID + " logged on to database " + databaseID + ".");
				response.LogonSuccessful = true;
				response.Message = "Logged on at " + loginDate + ".";
			}
			return response;
		}

		/// <summary>
		/// Whether the current user's login record still holds this context's id: false when the
		/// context is not logged in, or the record has been deleted or replaced by a login from
		/// another context.
		/// </summary>
		public bool UniformDatabaseLoginIsValid()
		{
			if (!CredentialsExist())
			{
				return false;
			}
			using (PersistenceSession session = new PersistenceSession(m_currentCredentials.DatabaseID))
			{
				Hashtable parameters = new Hashtable();
				parameters["userid"] = m_currentCredentials.CurrentUniformUser.Name;
				string loggedInContextID = ToStringOrNull(session.ExecuteScalar("SELECT CONTEXTID FROM SCCONNLOGIN WHERE USERID = :userid", parameters));
				return loggedInContextID != null && loggedInContextID == UniqueContextID;
			}
		}

		/// <summary>
		/// Logs the current user out: deletes the user's login record when it holds this
		/// context's id, and forgets the credentials. Does nothing when not logged in.
		/// </summary>
		/// <param name="logType">Why the user is logged out.</param>
		public void LogoutFromUniform(LogoutLogType logType)
		{
			if (!CredentialsExist())
			{
				return;
			}
			DeleteLoginRecord(m_currentCredentials, UniqueContextID, logType);
			SetCurrentCredentials(null);
		}

		/// <summary>
		/// Logs out the user of a session that has ended: deletes the user's login record only
		/// when it still holds the id of the context the credentials logged in from, so a later
		/// login of the same user elsewhere stays. The current credentials are left alone.
		/// </summary>
		/// <param name="credentials">The credentials the ended session held.</param>
		public void LogoutUserOnAspSessionEnd(AuthenticationCredentials credentials)
		{
			DeleteLoginRecord(credentials, credentials.LoginContextID, LogoutLogType.LOGOUTLOG_SESSIONEND);
		}

		/// <summary>
		/// Deletes the login record of the credentials' user when it holds the context id.
		/// </summary>
		private static void DeleteLoginRecord(AuthenticationCredentials credentials, string contextID, LogoutLogType logType)
		{
			int deleted;
			using (PersistenceSession session = new PersistenceSession(credentials.DatabaseID))
			{
				Hashtable parameters = new Hashtable();
				parameters["userid"] = credentials.CurrentUniformUser.Name;
				parameters["contextid"] = contextID;
				deleted = session.ExecuteNonQuery("DELETE FROM SCCONNLOGIN WHERE USERID = :userid AND CONTEXTID = :contextid", parameters);
			}
			LogService.ProcessScopedLog.Info("User " + credentials.CurrentUniformUser.Name + " logged out (" + logType + ")"
				+ (deleted == 0 ? "; the login record belonged to another session." : "."));
		}

		private static string ToStringOrNull(object value)
		{
			return value == null || value is DBNull ? null : value.ToString();
		}
	}
}
