using System;
using System.Web;
using System.Web.SessionState;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// The login engine of an ASP.NET session: the session is the context, its SessionID the
	/// context id, and the credentials are kept in the session under "UFWEB_UserCredentials".
	/// It can be created outside a request (at session end), where there is no session.
	/// </summary>
	public class AspSessionAuthenticationManager : UniformAuthenticationManager
	{
		private const string CREDENTIALS_SESSION_KEY = "UFWEB_UserCredentials";

		/// <summary>
		/// Constructor. Reads nothing: see LoadCredentialsFromHttpContext.
		/// </summary>
		public AspSessionAuthenticationManager()
		{
		}

		/// <summary>
		/// Takes the credentials the current session holds as the current ones; none when there
		/// is no request or no session.
		/// </summary>
		public void LoadCredentialsFromHttpContext()
		{
			HttpSessionState session = CurrentSession;
			base.SetCurrentCredentials(session == null ? null : session[CREDENTIALS_SESSION_KEY] as AuthenticationCredentials);
		}

		/// <summary>
		/// The SessionID of the current session, or null when there is none.
		/// </summary>
		public override string UniqueContextID
		{
			get
			{
				HttpSessionState session = CurrentSession;
				return session == null ? null : session.SessionID;
			}
		}

		/// <summary>
		/// Keeps the credentials in the current session as well, or removes them from it when
		/// null.
		/// </summary>
		protected override void SetCurrentCredentials(AuthenticationCredentials credentials)
		{
			base.SetCurrentCredentials(credentials);
			HttpSessionState session = CurrentSession;
			if (session == null)
			{
				return;
			}
			if (credentials == null)
			{
				session.Remove(CREDENTIALS_SESSION_KEY);
			}
			else
			{
				session[CREDENTIALS_SESSION_KEY] = credentials;
			}
		}

		private static HttpSessionState CurrentSession
		{
			get
			{
				HttpContext context = HttpContext.Current;
				return context == null ? null : context.Session;
			}
		}
	}
}
