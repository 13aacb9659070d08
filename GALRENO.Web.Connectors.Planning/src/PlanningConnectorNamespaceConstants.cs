namespace GALRENO.Web.Connectors.Planning
{
    //---------------------------------------------------
    //
    // Planning Connector Namespace constants
    // for factoring out common URIs
    // 
    //---------------------------------------------------
    #region namespace constants

    public class PlanningConnectorNamespaceConstants
    {  
        //The namespace for the implementation technical definition of the service - WSDL
        public const string XMLNS_SERVICE = "http://www.galreno-solutions.co.uk/webservices/connectors/planning/service";

        /// <summary>
        /// The namespace for the service interface definition.
        /// </summary>
        public const string XMLNS_INTERFACE = "http://www.galreno-solutions.co.uk/webservices/connectors/planning/interface";

        //The namespace for the service message type definitions - Element Declarations
        public const string XMLNS_ITF_MESSAGETYPES = "http://www.galreno-solutions.co.uk/webservices/connectors/planning/messagetypes";

        /// <summary>
        /// Every data type in UniformTypes uses this as its XML namespace. Changing it changes the
        /// XML they read and write, and documents in the old namespace will no longer deserialize.
        /// </summary>
        public const string XMLNS_DCTYPES = "http://www.galreno-solutions.co.uk/schema/uniform/72b/planning/dc/dctypes";

        /// <summary>
        /// The trailing slash lets an action name be appended directly to form the full action URI.
        /// </summary>
        public const string ACTION_URI_PREFIX = "http://www.galreno-solutions.co.uk/webservices/connectors/planning/actions/";

    }
    #endregion
}
