/*
 * Abstract ASMX web service base that gives each derived connector a shared set of SOAP
 * operations: listing database aliases, logging on and off, reporting login status, and reading
 * code lists from the database. The constructor builds an AspSessionAuthenticationManager and
 * loads credentials from the current HttpContext, and the login and lookup methods then consult
 * that one manager. Lookup methods first call requireLoginForWebMethod, which rejects sessions
 * without credentials and forces a re-login when the database login record no longer matches. Only
 * then do they open a PersistenceSession on the logged-in DatabaseID. Each method logs the
 * request, and failures are logged and rethrown unchanged, except security failures in the
 * lookups, which are rethrown without an error log.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Description;

using GALRENO.CentralServices.SC.Authentication;
using GALRENO.UniformAppServices;
using LogService = GALRENO.UniformAppServices.LogService;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using GALRENO.Web.Connectors.Common.UniformXsdTypes;

using GALRENO.CentralServices.SC;
using GALRENO.CentralServices.CN;
using GALRENO.Persistence;
using QueryObjects = GALRENO.Persistence.QueryObjects;
using ORMetadata = GALRENO.Persistence.ORMetadata;

namespace GALRENO.Web.Connectors.Common
{	
	/// <summary>
	/// Methods whose SoapDocumentMethod attribute names CommonConnectorSoapBinding are published
	/// under this binding, and the Location gives the WSDL document that describes it.
	/// </summary>
	[WebServiceBinding(Name="CommonConnectorSoapBinding", 
		Namespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/interface", 
		Location = "/wsdl/CommonConnector-Interface-1.0.wsdl") ]
	
	public abstract class UniformConnectorBase : WebService
	{
		/// <summary>
		/// ASP.NET creates a new service instance for each request, so this manager holds the
		/// credentials for the current call only; it is protected so derived connectors share the
		/// same login state.
		/// </summary>
		protected AspSessionAuthenticationManager m_sessionAuthManager;
		
		/// <summary>
		/// Runs on every request, so a login made earlier in the session is seen by this instance
		/// only through LoadCredentialsFromHttpContext.
		/// </summary>
		public UniformConnectorBase()
		{
			m_sessionAuthManager = new AspSessionAuthenticationManager();
			m_sessionAuthManager.LoadCredentialsFromHttpContext();
			
			// Runs after the credentials are loaded, so the UniqueContextID comes from the manager
			// in its loaded state.
			AspLogUtils.SetAspSessionNdc(m_sessionAuthManager.UniqueContextID);
		}
		
		/*
		 * Web Methods common to all UNI-forming Web Services.
		 *
		 */
		 
		[WebMethod(EnableSession=true,
			Description="Retrieves a list of the UNI-form Web database aliases available from this host." + 
				"  Calls to the LogonToConnector method must pass a valid database alias from this list.")]
		[SoapDocumentMethod("http://www.galreno-solutions.co.uk/webservices/connectors/common/actions/GetUniformDatabaseAliases",
			RequestNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			ResponseNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlArray(ElementName="ArrayOfUniformDatabaseAlias", Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes" )]
		[return: XmlArrayItem(ElementName="UniformDatabaseAlias", Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes")]

		public GALRENO.UniformAppServices.DbConnection.UniformDatabaseAliasWithoutConnectionInfo[] GetUniformDatabaseAliases()
		{
			// There is no requireLoginForWebMethod call here, so a session that has not logged in
			// can still list the aliases.
			LogService.ProcessScopedLog.Info("Request made to WebMethod GetUniformDatabaseAliases()");
			
			try
			{   
				return UniformAppServices.DbConnection.DatabaseAliasHelper.GetAvailableAliasesWithoutConnInfo();
			}
			catch(Exception e)
			{
				LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetUniformDatabaseAliases.", e);
				// A bare throw rethrows the original exception with its stack trace intact, and
				// ASP.NET returns it to the client as a SOAP fault.
				throw;
			}
		}

		[WebMethod(EnableSession=true, Description="Attempts to log a user on to the Connector with a given set of credentials."
			+" Requires a valid database alias together with a UNI-form username and password." +
			"  Returns a struct describing the results of the login attempt.")]
		[SoapDocumentMethod("http://www.galreno-solutions.co.uk/webservices/connectors/common/actions/LogonToConnector",
			RequestNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			ResponseNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlElement(ElementName="UniformLoginResponse", Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes")]
		public LoginResponse LogonToConnector([XmlElement(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes")] LoginCredentials UniformLoginCredentials)
		{
			// This check comes before the log line below, because that line reads the credentials'
			// fields and would otherwise fail with a NullReferenceException.
			if(UniformLoginCredentials == null)
			{
				throw new ArgumentNullException("UniformLoginCredential");
			}

			// The password is left out of this message; only the alias and the user name are
			// logged.
			LogService.ProcessScopedLog.Info("Request made to WebMethod LogonToConnector(), DatabaseID=\"" + UniformLoginCredentials.DatabaseID + "\", UniformUserName=\""+UniformLoginCredentials.UniformUserName+"\"");

			try
			{
				// A null or empty alias is rejected inside the try, so it is logged as an error
				// and rethrown like any other failure.
				if(StringUtils.StringIsNullOrEmpty(UniformLoginCredentials.DatabaseID))
				{
					throw new ArgumentNullException("DatabaseID", "A database alias ID must be provided to log in to UNI-form.");
				}
				
				// The fields of LoginResponse are set one by one below without new, which the
				// compiler allows only for a value type, and only once every field has been
				// assigned.
				LoginResponse loginResponse;
				
				// An existing login takes precedence and the new credentials are ignored. For
				// example, a session logged in to alias A that calls again with alias B gets
				// LogonSuccessful true and "Already logged in.", and it stays on A.
				// LogoffFromConnector must be called first to switch.
				if(m_sessionAuthManager.CredentialsExist())
				{
					loginResponse.LogonSuccessful = true;
					loginResponse.Message = "Already logged in.";					
				}
				else
				{
					// The response from LoginToUniform is returned as it is, so a failed login can
					// reach the client through LogonSuccessful rather than as an exception.
					loginResponse = m_sessionAuthManager.LoginToUniform(UniformLoginCredentials.DatabaseID, UniformLoginCredentials.UniformUserName,
						UniformLoginCredentials.UniformPassword, true);
				}		
				
				
				return loginResponse;
			}
			catch(Exception e)
			{
				LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod LogonToConnector.", e);
				throw;
			}		
		}

		[WebMethod(EnableSession=true, Description="Returns a list of CNCODE lookup values corresponding to the specified list name.")]
		[SoapDocumentMethod("http://www.galreno-solutions.co.uk/webservices/connectors/common/actions/GetCnCodeList",
			RequestNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			ResponseNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlElement("CnCodeList", Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
		public CnCodeListType GetCnCodeList(String ListName)
		{
			// This check runs before logging and before the login check, outside the try, so a
			// missing ListName reaches the caller without an error log entry.
			if(StringUtils.StringIsNullOrEmpty(ListName))
			{
				throw new ArgumentException("ListName cannot be null or empty.","ListName");
			}
			
			LogService.ProcessScopedLog.Info("Request made to WebMethod GetCnCodeList(ListName), ListName=\"" + ListName + "\".");
			
			// This call is outside the try, so its UniformSecurityException goes straight to the
			// caller. The catch below filters the same type for any that are raised inside the
			// query.
			requireLoginForWebMethod();
			
			try
			{				
				CnCodeList cnCodeList = null;
				
				// The session is opened on the database the caller logged in to. It is disposed as
				// soon as the list has been read, before the result is converted.
				using(PersistenceSession ps = new PersistenceSession(m_sessionAuthManager.CurrentCredentials.DatabaseID))
				{
					
					QueryObjects.OrderBys orderBys = new QueryObjects.OrderBys();
					// The entries come back sorted by CODEVALUE in ascending order.
					orderBys.AppendOrderBy("CODEVALUE", ORMetadata.OrderByDirection.Ascending);
					
					cnCodeList = CnCodeManager.GetCnCodeListFromDb(ps, ListName, orderBys);
				}
						
				// A null from the manager means that no list has this name. It is turned into a
				// RecordDoesNotExistException so the client gets a specific error rather than an
				// empty response.
				if(cnCodeList == null)
				{
					throw new RecordDoesNotExistException("There is no CnCodeList matching the ListName \""
						+ListName+"\".");
				}				
				
				return CnCodeListType.InstantiateFromDomainObject(cnCodeList);
			}
			catch(Exception e)
			{
				// A UniformSecurityException is rethrown without an error log, while every other
				// exception is logged first; both leave through the bare throw.
				if(!(e is UniformSecurityException))
				{
					LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetCnCodeList.", e);
				}
				
				throw;
			}
		}

		[WebMethod(EnableSession=true)]
		[SoapDocumentMethod("http://www.galreno-solutions.co.uk/webservices/connectors/common/actions/GetCnCodeListByCategory",
			RequestNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			ResponseNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElement("CnCodeList", Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
		public CnCodeListType GetCnCodeListByCategory(String ListName, String Category)
		{
			// Only ListName is written to the log; Category goes only to the database lookup.
			LogService.ProcessScopedLog.Info("Request made to WebMethod GetCnCodeListByCategory(ListName), ListName=\"" + ListName + "\".");
			
			requireLoginForWebMethod();
			
			try
			{				
				CnCodeList cnCodeList = null;
				
				using(PersistenceSession ps = new PersistenceSession(m_sessionAuthManager.CurrentCredentials.DatabaseID))
				{
					
					QueryObjects.OrderBys orderBys = new QueryObjects.OrderBys();
					orderBys.AppendOrderBy("CODEVALUE", ORMetadata.OrderByDirection.Ascending);
					
					cnCodeList = CnCodeManager.GetCnCodeListByCategoryFromDb(ps, ListName, Category, orderBys);
				}
						
				// The message names only ListName, so a missing category and a missing list
				// produce the same error text.
				if(cnCodeList == null)
				{
					throw new RecordDoesNotExistException("There is no CnCodeList matching the ListName \""
						+ListName+"\".");
				}				
				
				return CnCodeListType.InstantiateFromDomainObject(cnCodeList);
			}
			catch(Exception e)
			{
				if(!(e is UniformSecurityException))
				{
					LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetCnCodeListByCategory.", e);
				}
				
				throw;
			}			
		}

		[WebMethod(EnableSession=true)]
		[SoapDocumentMethod("http://www.galreno-solutions.co.uk/webservices/connectors/common/actions/GetCnCodeCategories",
			RequestNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			ResponseNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElement("CnCodeList", Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
		public CnCodeListType GetCnCodeCategories(String CategoryListName)
		{
			// Categories are read as an ordinary code list named by CategoryListName, using the
			// same GetCnCodeListFromDb lookup and CODEVALUE ordering as GetCnCodeList.
			LogService.ProcessScopedLog.Info("Request made to WebMethod GetCnCodeCategories(CategoryListName), CategoryListName=\"" + CategoryListName + "\".");
			
			requireLoginForWebMethod();
			
			try
			{				
				CnCodeList cnCodeList = null;
				
				using(PersistenceSession ps = new PersistenceSession(m_sessionAuthManager.CurrentCredentials.DatabaseID))
				{
					
					QueryObjects.OrderBys orderBys = new QueryObjects.OrderBys();
					orderBys.AppendOrderBy("CODEVALUE", ORMetadata.OrderByDirection.Ascending);
					
					cnCodeList = CnCodeManager.GetCnCodeListFromDb(ps, CategoryListName, orderBys);	
				}
						
				if(cnCodeList == null)
				{
					throw new RecordDoesNotExistException("There is no CnCodeList matching the ListName \""
						+CategoryListName+"\".");
				}				
				
				return CnCodeListType.InstantiateFromDomainObject(cnCodeList);
			}
			catch(Exception e)
			{
				if(!(e is UniformSecurityException))
				{
					LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetCnCodeCategories.", e);
				}
				
				throw;
			}			
		}

		[WebMethod(EnableSession=true, Description="Logs off the current session from the connector.")]
		[SoapDocumentMethod("http://www.galreno-solutions.co.uk/webservices/connectors/common/actions/LogoffFromConnector",
			RequestNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			ResponseNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlElement("UniformLogoffResponse", Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes")]
		public UniformLogoffResponseType LogoffFromConnector()
		{
			LogService.ProcessScopedLog.Info("Request made to WebMethod LogoffFromConnector().");
			
			try
			{
				UniformLogoffResponseType logoffResponseType = new UniformLogoffResponseType();
				
				if(m_sessionAuthManager.CredentialsExist())
				{
					// The login is ended with the standard logout log type before the response
					// reports success.
					m_sessionAuthManager.LogoutFromUniform(LogoutLogType.LOGOUTLOG_STANDARD);
					logoffResponseType.LogoffSuccessful = true;
					// DateTime.Now is the server's local time, formatted using the server's
					// current culture.
					logoffResponseType.Message = "Logged off at "+DateTime.Now+".";
				}
				else
				{
					// Logging off a session that is not logged in is not treated as an error; the
					// call returns LogoffSuccessful false.
					logoffResponseType.LogoffSuccessful = false;
					logoffResponseType.Message = "Not logged in.";
				}
				
				return logoffResponseType;
			}
			catch(Exception e)
			{
				LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod LogoffFromConnector.", e);
				throw;
			}			
		}
		
		[WebMethod(EnableSession=true,
			Description="Returns a boolean flag indicating whether the current session is logged on to this connector.")]
		[SoapDocumentMethod("http://www.galreno-solutions.co.uk/webservices/connectors/common/actions/GetConnectorLoginStatus",
			RequestNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			ResponseNamespace="http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes",
			Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlElement(ElementName="LoggedIn")]
		public bool GetConnectorLoginStatus()
		{
			LogService.ProcessScopedLog.Info("Request made to WebMethod GetConnectorLoginStatus().");
			
			try
			{
				// This reports only whether credentials are held. Unlike requireLoginForWebMethod,
				// it does not check the database login record.
				return m_sessionAuthManager.CredentialsExist();							
			}
			catch(Exception e)
			{
				LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetConnectorLoginStatus.", e);
				throw;
			}			
		}
		
		/// <summary>
		/// This guard is for web methods that need a logged-in session, including those in derived
		/// connectors. It passes when credentials exist and the database login record still
		/// matches, or when a forced re-login with the stored credentials succeeds. Otherwise it
		/// throws a UniformSecurityException.
		/// </summary>
		protected void requireLoginForWebMethod()
		{			
			if(!m_sessionAuthManager.CredentialsExist())
			{
				throw new GALRENO.CentralServices.SC.UniformSecurityException(
					"The current session has not logged in to the Connector.  Login is required before calling this web service method.");
			}
			else
			{
				LogService.ProcessScopedLog.Debug("Checking User Login record for match with current session...");				
				// The record may have been deleted or replaced by another session using the same
				// identity. In that case the stored user name and password are used to log in
				// again to the same DatabaseID.
				if(!m_sessionAuthManager.UniformDatabaseLoginIsValid())
				{
					LogService.ProcessScopedLog.Info("The User Login record for this session has been deleted or updated by another UNI-form session.  Attempting to force re-login before continuing.");
					AuthenticationCredentials credentials = m_sessionAuthManager.CurrentCredentials;
					LoginResponse relogonResponse = m_sessionAuthManager.LoginToUniform(
						credentials.DatabaseID, credentials.CurrentUniformUser.Name, credentials.CurrentUniformUser.Password, true);					
					
					// A failed re-login is logged here as an error, because callers invoke this
					// guard outside their try blocks and do not log its exceptions.
					if(!relogonResponse.LogonSuccessful)
					{
						string message = "The User Login record for this session had been overriden by another UNI-form session using the same identity. The Connector attempted to re-login but failed.  The message returned by the LoginEngine was " + relogonResponse.Message;
						LogService.ProcessScopedLog.Error(message);
						throw new UniformSecurityException(message+"\nYou must login again before continuing.");
					}
				}
			}
		}					
	}
}
