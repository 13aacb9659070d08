/*
 * ASP.NET application class whose only working handler is Session_End: when a session ends, it
 * logs out the user whose credentials were kept in session state. Every other application and
 * session event handler, and InitializeComponent, is empty.
 */
#region Using...
using System;
using System.ComponentModel;
using System.Security;
using System.Security.Policy;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using GALRENO.CentralServices.SC.Authentication;
#endregion

namespace GALRENO.Web.Connectors.Planning
{
	public class Global : System.Web.HttpApplication
	{
		#region <doc-block>
		/// <summary>
		/// Default constructor
		/// </summary>
		#endregion
		public Global()
		{
			InitializeComponent();
		}	
		
		
		protected void Application_Start(Object sender, EventArgs e)
		{

		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_PostRequestHandlerExecute(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{
			// The as cast yields null instead of throwing when the key is missing or holds some
			// other type. Either way, the null check below skips the logout.
			AuthenticationCredentials authCreds =
				(Session["UFWEB_UserCredentials"]) as AuthenticationCredentials;

			// A session that never stored credentials, such as one that never signed in, ends
			// without any logout call.
			if(authCreds != null)
			{
				// A new manager is created for each ended session. LogoutUserOnAspSessionEnd
				// receives the credentials read from that session.
				AspSessionAuthenticationManager authManager = new AspSessionAuthenticationManager();
				authManager.LogoutUserOnAspSessionEnd(authCreds);
			}
		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		private void InitializeComponent()
		{    

		}
		#endregion
	}
}
