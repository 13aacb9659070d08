/*
 * A SOAP web service that looks up, reports status on and creates planning (DC) application
 * records, and adds neighbour consultations to them. Each web method logs the request, requires a
 * login inside its try, and opens a DcManager with the session's current credentials. It tags that
 * manager with the connector screen name and calls the matching manager operation inside a using
 * block, so the manager is disposed before results are converted. Returned domain objects become
 * XML wrapper types through makeXmlWrapperFromDcApp, and submitted wrapper types convert
 * themselves into domain objects. The two write methods share one static email helper for success
 * and error notifications, and every catch logs and rethrows the original exception.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Xml;

using GALRENO.UniformAppServices;
using LogService = GALRENO.UniformAppServices.LogService;
using GALRENO.Modules.DC;
using GALRENO.Modules.XP;
using GALRENO.Web.Connectors.Common;
using GALRENO.CentralServices.CN;

namespace GALRENO.Web.Connectors.Planning
{
    /// <summary>
    /// The binding name declared here must equal the Binding value in each SoapDocumentMethod
    /// attribute below, so renaming it means updating all six web methods.
    /// </summary>
    [WebService(Namespace="http://www.vendor.example/webservices/connectors/planning/service",
                Name="PlanningConnectorService",
                Description="The UNI-form Planning Connector Service provides methods to submit and retrieve "
                            +"Planning Applications to and from the UNI-form system.<br/>"
                            +"All content &#169; <a href=\"http://www.vendor.example\">Example Vendor Ltd</a> "
                            +"and its licensor(s). All rights reserved. ")]
    [WebServiceBinding(Name="PlanningConnectorSoapBinding", 
                       Namespace="http://www.vendor.example/webservices/connectors/planning/interface",
                       Location="/wsdl/PlanningConnector-Interface-1.0.wsdl")]
    public class PlanningConnectorService : UniformConnectorBase
    {
        /// <summary>
        /// Assigned to ScreenName on each DcManager before any manager call is made.
        /// </summary>
        private const string m_scCONNECTOR_SCREENNAME = "PLANCONN";

        /// <summary>
        /// Static, so a single helper instance is created once for the type and shared by all
        /// requests and threads.
        /// </summary>
        private static PlanningConnectorEmailHelper m_emailHelper = new PlanningConnectorEmailHelper();
        
        /// <summary>
        /// Retrieves a single DC Application record by its Reference Value (REFVAL)
        /// </summary>
        [WebMethod(EnableSession = true,
                   Description="Retrieves a single DC Application record by its Reference Value (REFVAL).")]
        [SoapDocumentMethod("http://www.vendor.example/webservices/connectors/planning/actions/GetDcApplicationByReferenceValue",
                            ParameterStyle=SoapParameterStyle.Wrapped, Use=SoapBindingUse.Literal, 
                            RequestNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes",
                            ResponseNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes", 
                            Binding = "PlanningConnectorSoapBinding")]
        [return: XmlElement("DcApplication", Namespace="http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes")]
        public DcApplicationType GetDcApplicationByReferenceValue([XmlElement("ReferenceValue")] string strRefVal)
        {
            // The raw argument is concatenated into the log line; a null value logs as
            // strRefVal="" because string concatenation treats null as empty.
            LogService.ProcessScopedLog.Info("Request made to WebMethod "
                +"GetDcApplicationByReferenceValue(string strRefVal), strRefVal=\"" + strRefVal + "\"");
            try
            {
                // Called inside the try so that a failed login is also logged by the catch below
                // before it propagates.
                requireLoginForWebMethod();
                DcApplication dcApp;
                // The manager is disposed when this block exits, even on exception; the XML
                // wrapper is built afterwards from the returned object alone.
                using (DcManager man = new DcManager(m_sessionAuthManager.CurrentCredentials))
                {
                    man.ScreenName = m_scCONNECTOR_SCREENNAME;
                    dcApp = man.GetDcApplicationByReferenceValue(strRefVal);
                }
                // When no application matches and the manager returns null, the helper returns
                // null and the response carries no application.
                return makeXmlWrapperFromDcApp(dcApp);
            }
            catch (Exception ex)
            {
                LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod "
                                                    +"GetDcApplicationByReferenceValue.", ex);
                // A bare throw keeps the original stack trace; ASP.NET web services then report
                // the exception to the caller as a SOAP fault.
                throw;
            }
        }
        
        /// <summary>
        /// Retrieves an array of DC Application records matching a Alternative Reference Value (ALTREF)
        /// </summary>
        [WebMethod(EnableSession = true,
                   Description="Retrieves an array of DC Application records matching an Alternative Reference Value (ALTREF).")]
        [SoapDocumentMethod("http://www.vendor.example/webservices/connectors/planning/actions/GetDcApplicationsByAlternativeReference",
                            ParameterStyle = SoapParameterStyle.Wrapped, Use = SoapBindingUse.Literal, 
                            RequestNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes",
                            ResponseNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes", 
                            Binding = "PlanningConnectorSoapBinding")]
        [return: XmlArray("ArrayOfDcApplication", Namespace="http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes")]
        [return: XmlArrayItem("DcApplication", Namespace="http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes")]
        public DcApplicationType[] GetDcApplicationsByAlternativeReference([XmlElement("AlternativeReference")] string strAltRef)
        {
            LogService.ProcessScopedLog.Info("Request made to WebMethod "
                +"GetDcApplicationsByAlternativeReference(string strAltRef), "
                +"strAltRef=\"" + strAltRef + "\"");
            try
            {
                requireLoginForWebMethod();
                DcApplication[] dcApps;
                using (DcManager man = new DcManager(m_sessionAuthManager.CurrentCredentials)) 
                {
                    man.ScreenName = m_scCONNECTOR_SCREENNAME;
                    dcApps = man.GetDcApplicationsByAlternativeReference(strAltRef);
                }

                // The result array is sized to the manager's result, so no matches give an empty
                // array rather than null.
                DcApplicationType[] xmlWrappedDcApps = new DcApplicationType[dcApps.Length];
                for (int intAppCnt = 0; intAppCnt < dcApps.Length; intAppCnt++) 
                {
                    xmlWrappedDcApps[intAppCnt] = makeXmlWrapperFromDcApp(dcApps[intAppCnt]);
                }
                
                // Entries keep the order the manager returned them in.
                return xmlWrappedDcApps;
            }
            catch (Exception ex)
            {
                LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod "
                                                    +"GetDcApplicationsByAlternativeReference.", ex);
                throw;
            }
        }
        
        /// <summary>
        /// Retrieves a single DC Application record by its Technical Key Value (CASENO)
        /// </summary>
        [WebMethod(EnableSession = true,
                   Description="Retrieves a single DC Application record by its Technical Key Value (CASENO).")]
        [SoapDocumentMethod("http://www.vendor.example/webservices/connectors/planning/actions/GetDcApplicationByTechnicalKey",
                            ParameterStyle=SoapParameterStyle.Wrapped, Use=SoapBindingUse.Literal, 
                            RequestNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes",
                            ResponseNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes", 
                            Binding = "PlanningConnectorSoapBinding")]
        [return: XmlElement("DcApplication", Namespace="http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes")]
        public DcApplicationType GetDcApplicationByTechnicalKey([XmlElement("TechnicalKeyValue")] string strKeyVal)
        {
            LogService.ProcessScopedLog.Info("Request made to WebMethod "
                +"GetDcApplicationByTechnicalKey(string strKeyVal), strKeyVal=\"" + strKeyVal + "\"");
            try
            {
                requireLoginForWebMethod();
                DcApplication dcApp;
                using (DcManager man = new DcManager(m_sessionAuthManager.CurrentCredentials)) 
                {
                    man.ScreenName = m_scCONNECTOR_SCREENNAME;
                    // The technical key stays a string here and is passed to the manager
                    // unchanged.
                    dcApp = man.GetDcApplicationByTechnicalKey(strKeyVal);
                }
                return makeXmlWrapperFromDcApp(dcApp);
            }
            catch (Exception ex)
            {
                LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod "
                                                    +"GetDcApplicationByTechnicalKey.", ex);
                throw;
            }
        }
        
        /// <summary>
        /// Retrieves the application status of a previously submitted application record by its technical key value (CaseNo).
        /// </summary>
        [WebMethod(EnableSession = true,
                    Description = "Retrieves the status of a single DC Application record by its Technical Key Value (CASENO).")]
        [SoapDocumentMethod("http://www.vendor.example/webservices/connectors/planning/actions/GetDcApplicationStatus",
                            ParameterStyle=SoapParameterStyle.Wrapped, Use=SoapBindingUse.Literal, 
                            RequestNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes",
                            ResponseNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes", 
                            Binding = "PlanningConnectorSoapBinding")]
        [return: XmlElement("CnCodeNameValuePair", Namespace="http://www.vendor.example/schema/uniform/72b/common/uniformtypes")]
        public CnCodeNameValuePair GetDcApplicationStatus([XmlElement("TechnicalKeyValue")] string strKeyVal)
        {
			LogService.ProcessScopedLog.Info("Request made to WebMethod "
				+"GetDcApplicationStatus(string strKeyVal), strKeyVal=\"" + strKeyVal + "\"");
            try
            {
				requireLoginForWebMethod();
                CnCodeNameValuePair retCode;
                using (DcManager man = new DcManager(m_sessionAuthManager.CurrentCredentials)) 
                {
                    man.ScreenName = m_scCONNECTOR_SCREENNAME;
                    // The status pair is already a serializable type, so it is returned as the
                    // manager gives it, with no wrapping step.
                    retCode = man.GetDcApplicationStatusByTechnicalKey(strKeyVal);
                }
                return retCode;
            }
            catch (Exception ex)
            {
                LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod "
                                                    +"GetDcApplicationStatus.", ex);
                throw;
            }
        }

        /// <summary>
        /// Creates a new DC Application
        /// </summary>
        [WebMethod(EnableSession = true,
                   Description="Submits a new DC Application and returns key details for the new record .")]
        [SoapDocumentMethod("http://www.vendor.example/webservices/connectors/planning/actions/CreateDcApplication",
                            ParameterStyle = SoapParameterStyle.Wrapped, Use = SoapBindingUse.Literal, 
                            RequestNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes",
                            ResponseNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes", 
                            Binding = "PlanningConnectorSoapBinding")]
        [return: XmlElement("ApplicationIdentification", Namespace="http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes")]
        public ApplicationIdentificationType CreateDcApplication([XmlElement("SubmittedDcApplication", 
                                                                  Namespace="http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes")] SubmittedDcApplicationType dcSubmittedApp)
        {
            LogService.ProcessScopedLog.Info("Request made to WebMethod "
                +"CreateDcApplication(ConnectorSubmittedDcApplication dcSubmittedApp)");
			try
			{
                requireLoginForWebMethod();
                // Login is checked first, so an unauthenticated caller never reaches the
                // conversion of the submission.
                DcApplication dcApp = dcSubmittedApp.MakeDcApplicationDomainObject();
                
                // set the officer if configured
                if (!StringUtils.StringIsNullOrEmpty(getPlanningConnectorConfig.AllocatedOfficerCode)) {
                    // The configured code replaces whatever CaseOfficer the conversion produced; a
                    // null or empty configured code leaves it unchanged.
                    dcApp.CaseOfficer = getPlanningConnectorConfig.AllocatedOfficerCode;
                }
                
                // A submission without ApplicationFee or PaymentDetails fails here with a
                // NullReferenceException, before any record is created, and goes through the catch
                // below: logged, error email sent, rethrown.
                AmountsReceived payment = dcSubmittedApp.ApplicationFee.PaymentDetails.MakePaymentDomainObject();
                 
                using (DcManager man = new DcManager(m_sessionAuthManager.CurrentCredentials))
                {
                    man.ScreenName = m_scCONNECTOR_SCREENNAME;
                    // The identifiers returned below are read from dcApp after this call, so they
                    // are whatever dcApp holds once creation completes.
                    man.CreateDcApplication(dcApp, payment);
                }
                
                ApplicationIdentificationType outgoing = new ApplicationIdentificationType();
                outgoing.AlternativeReference = dcApp.AlternativeReference;
                outgoing.ApplicantOrAgentReference = dcApp.ApplicantOrAgentReference;
                outgoing.ApplicationKeyValue = dcApp.ApplicationKeyValue;
                outgoing.ReferenceValue = dcApp.ReferenceValue;
                
                // email notify
                m_emailHelper.SendNewApplicationNotification(dcApp);
                
                // The notification runs inside the try after creation, so an exception thrown by
                // it reaches the caller as a fault even though the application has already been
                // created.
                return outgoing;
			}
			catch (Exception ex)
            {
				LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod "
                                                      +"CreateDcApplication.", ex);
                // Security exceptions, such as a failed login, are logged and rethrown but send no
                // error email; every other failure also triggers one.
                if (!(ex is GALRENO.CentralServices.SC.UniformSecurityException))
                {
                    m_emailHelper.SendErrorNotification(ex);
                }
				throw;
            }
        }

        /// <summary>
        /// Add a neighbour consultation to a DC Application
        /// </summary>
        [WebMethod(EnableSession=true)]
        [SoapDocumentMethod("http://www.vendor.example/webservices/connectors/planning/actions/AddNeighbourConsultation",
                            ParameterStyle=SoapParameterStyle.Wrapped, Use=SoapBindingUse.Literal, 
                            RequestNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes", 
                            ResponseNamespace = "http://www.vendor.example/webservices/connectors/planning/messagetypes", 
                            Binding = "PlanningConnectorSoapBinding")]
        [return: XmlElement("ConsultationTechnicalKey")]
        public string AddNeighbourConsultation(
                [XmlElement(Namespace = "http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes")]
                 SubmittedNeighbourConsultationType SubmittedNeighbourConsultation)
        {
            LogService.ProcessScopedLog.Info("Request made to WebMethod "
                +"AddNeighbourConsultation");
			try
			{
				requireLoginForWebMethod();
				// Stays empty unless the consultation is actually added, though any failure path
				// throws before this value is returned.
				string strNewNbrTechKey = "";
                using (DcManager man = new DcManager(m_sessionAuthManager.CurrentCredentials))
                {
                    man.ScreenName = m_scCONNECTOR_SCREENNAME;
                    // The identification is validated and resolved before the consultation is
                    // converted, so a missing or empty identifier throws ArgumentNullException
                    // here and never reaches the manager's add call.
                    DcApplication dcApp = FetchDcApplicationFromSubmittedId(man, SubmittedNeighbourConsultation.ExistingApplicationIdentification);
                    NeighbourConsultation newNbr = SubmittedNeighbourConsultation.MakeNeighbourConsultationDomainObject();

                    // Null means the identifier matched nothing, including an ItemElementName with
                    // no case in the lookup switch.
                    if (dcApp != null)
                    {
                        strNewNbrTechKey = man.AddNeighbourConsultation(dcApp, newNbr);
                    }
                    else
                    {
                        // Thrown inside the using block, so the manager is still disposed, and the
                        // catch below sends an error email because this is not a security
                        // exception.
                        throw new UniformException("No dc application found matching supplied identification");
                    }
                    
                    // email notify
                    m_emailHelper.SendNewNeighbourConsultationNotification(dcApp, newNbr);
                }
				// The consultation notification was sent before this return, with the manager
				// still open.
				return strNewNbrTechKey;
			}
			catch (Exception ex)
            {
				LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod "
                                                      +"AddNeighbourConsultation", ex);
                if (!(ex is GALRENO.CentralServices.SC.UniformSecurityException))
                {
                    m_emailHelper.SendErrorNotification(ex);
                }
				throw;
            }
        }

        /// <summary>
        /// Reads the store on every access and casts the result; a configuration object of any
        /// other type makes the cast throw InvalidCastException, which in CreateDcApplication is
        /// logged, emailed and rethrown.
        /// </summary>
        private PlanningConnectorConfiguration getPlanningConnectorConfig
        {
            get { return (PlanningConnectorConfiguration)HttpApplicationConfigurationStore.GetConnectorConfiguration(); }
        }
        
        #region Helper methods

        /// <summary>
        /// Keeps null as null so callers can return an empty response for a missing record instead
        /// of building an empty wrapper.
        /// </summary>
        private DcApplicationType makeXmlWrapperFromDcApp(DcApplication dcApp)
        {
            if (dcApp == null)
            {
                return null;
            }
        
            DcApplicationType xmlWrapped = new DcApplicationType();
            xmlWrapped.ConstructFromDcApplicationDomainObject(dcApp);
            return xmlWrapped;        
        }
        
        /// <summary>
        /// Resolves one application from whichever identifier the submission chose, using the
        /// caller's already configured manager so the lookup runs under the same credentials and
        /// screen name.
        /// </summary>
        private DcApplication FetchDcApplicationFromSubmittedId(DcManager manager, ExistingApplicationIdentificationType id)
        {
            DcApplication dcApp = null;
            
            if (id == null)
            {
                // Both checks run before any lookup, so an absent identification object or an
                // empty identifier value never reaches the manager.
                throw new ArgumentNullException("id", "An ApplicationIdentification object is required");
            }

            if (StringUtils.StringIsNullOrEmpty(id.Item))
            {
                throw new ArgumentNullException("id", "An ApplicationIdentification item is required");
            }
            
            // No default case: an ItemElementName not listed here leaves dcApp null, which
            // AddNeighbourConsultation reports as no matching application.
            switch(id.ItemElementName)
            {
                case ItemChoiceType.ApplicationKeyValue:
                    // ApplicationKeyValue uses the same technical key lookup as
                    // GetDcApplicationByTechnicalKey.
                    dcApp = manager.GetDcApplicationByTechnicalKey(id.Item);
                    break;
                case ItemChoiceType.ReferenceValue:
                    dcApp = manager.GetDcApplicationByReferenceValue(id.Item);
                    break;
                case ItemChoiceType.AlternativeReference:
                    // Only the first match is used when several applications share the alternative
                    // reference; the rest are ignored, and none leaves dcApp null.
                    DcApplication[] byAlternativeReference = manager.GetDcApplicationsByAlternativeReference(id.Item);
                    dcApp = (byAlternativeReference.Length > 0) ? byAlternativeReference[0] : null;
                    break;
                case ItemChoiceType.ApplicantOrAgentReference:
                    // Same first-match rule as the alternative reference case: for example, three
                    // matches use the first and ignore two, while zero matches leave dcApp null.
                    DcApplication[] byAgentOrApplicantReference = manager.GetDcApplicationsByAgentOrApplicantReference(id.Item);
                    dcApp = (byAgentOrApplicantReference.Length > 0) ? byAgentOrApplicantReference[0] : null;
                    break;
            }
            return dcApp;
        }
        #endregion // Helper methods


    }

    /// <summary>
    /// IncludeInSchema=false keeps this enum out of the generated schema. The member names are
    /// compared with id.ItemElementName to choose the lookup, so each member needs a case in
    /// FetchDcApplicationFromSubmittedId. The namespace is that of the choice elements, so the
    /// member names match them.
    /// </summary>
    [XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES, IncludeInSchema=false)]
    public enum ItemChoiceType
    {		
        /// <summary>
        /// Each of these four names is handled by its own case in
        /// FetchDcApplicationFromSubmittedId, and adding a member without a case there makes it
        /// resolve to no application.
        /// </summary>
        ApplicantOrAgentReference,
		
        AlternativeReference,
		
        ApplicationKeyValue,
		
        ReferenceValue,
    }
    

}
