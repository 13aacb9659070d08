using System.Web;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Implements a UNIFORM connector.  This functions as a utility class for server connector code that is 
	/// 'in process' to a particular Application.
	/// </summary>
	public class CommonConnectorHttpModule : IHttpModule
	{
		// STATE.
		
		private static bool m_bConfigLoaded = false;
		
		public CommonConnectorHttpModule() { }
		
		// IMPLEMENTATION - IHttpModule.
		
		public void Init(HttpApplication httpApp) 
		{
			//register events
			this.LoadConnectorConfiguration(httpApp);
			// The configuration loads first, so if the loader cannot be created, Init throws
			// before any handler is attached.
			httpApp.PostRequestHandlerExecute += new System.EventHandler(OnPostRequestHandlerExecute);
			// Mono is left without its Session module, and so without Session_End, when Modules
			// is read while the modules are initialised; it raises only Global.asax's
			// Session_End, which logs out the same way.
			IHttpModule module = (System.Type.GetType("Mono.Runtime") == null) ? httpApp.Modules["Session"] : null;
			// Session-end logout is wired only when the "Session" module is the standard
			// SessionStateModule. Its End event is raised only for in-process session state.
			if(module is System.Web.SessionState.SessionStateModule)
			{
				System.Web.SessionState.SessionStateModule sessionModule = (System.Web.SessionState.SessionStateModule)module;
				sessionModule.End += new System.EventHandler(OnSessionEnd);
			}
		}
		
		public void Dispose() {}
		
		// PUBLIC METHODS.

		public void LoadConnectorConfiguration(HttpApplication httpApp)
		{
			// The flag is static, so the configuration loads once per application domain even
			// though ASP.NET calls Init on every pooled HttpApplication instance. A null
			// configuration leaves it false, so the next Init tries again.
			if(!m_bConfigLoaded) //only need to set up once
			{
				IConnectorConfigLoader loader = ConfigurationLoaderFactory.Create();
			
				if(null==loader)
				{
					throw new ConnectorException("Could not create Configuration Loader for this connector.  Check web.config settings.");
				}
			
				UniformConnectorConfiguration config = loader.GetConnectorConfiguration();
			
				if(null!=config)
				{
					ProcessScopedLog.Debug("Connector configuration loaded successfully.");
					HttpApplicationConfigurationStore.SaveConnectorConfiguration(config);
					m_bConfigLoaded = true;
				}
				else
				{
					ProcessScopedLog.Error("Connector configuration failed to load successfully.");
				}
			}
		}//end of LoadConnectorConfiguration method 
		
		public void OnSessionEnd(object o, System.EventArgs ea)
		{
			// A session end has no request context: the ending session is the application's own
			// Session, as Global.asax's Session_End reads it. A sender that is not the
			// application ends with no logout call.
			HttpApplication webapp = o as System.Web.HttpApplication;
			if((webapp != null) && (webapp.Session != null))
			{
				// Logout happens only for sessions that hold AuthenticationCredentials under
				// "UFWEB_UserCredentials". Other sessions end with no logout call.
				AuthenticationCredentials credentials = webapp.Session["UFWEB_UserCredentials"] as AuthenticationCredentials;
				if(credentials != null)
				{
					AspSessionAuthenticationManager authManager = new AspSessionAuthenticationManager();
					authManager.LogoutUserOnAspSessionEnd(credentials);
				}
			}
		}//end of OnSessionEnd method	

		public void OnPostRequestHandlerExecute(object o, System.EventArgs ea)
		{
			// This runs after every handler, so log context set while serving one request is
			// cleared before the next.
			AspLogUtils.ClearAspSessionNdc();
		}//end of OnPostRequestHandlerExecute method	
		
	}//end of CommonConnectorHttpModule class declaration.
}
