//---------------------------------------------------------------------------
/// <summary>
/// Contains the declaration of <see cref="CommonConnectorNamespaceConstants"/> class.
/// </summary> 
//---------------------------------------------------------------------------

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Collects up namespace and URI constants used in UNIFORM Connectors where WSDL and XSD is used.
	/// </summary>
	public class CommonConnectorNamespaceConstants
	{
		// NAMESPACE STRING CONSTANTS.
		
		public const string XMLNS_ITF_MESSAGETYPES = "http://www.galreno-solutions.co.uk/webservices/connectors/common/messagetypes"; 
		public const string XMLNS_INTERFACE = "http://www.galreno-solutions.co.uk/webservices/connectors/common/interface"; 
		public const string XMLNS_CONNECTORTYPES = "http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes"; 
		/// <summary>
		/// UniformXsdTypes repeats this value as a literal in its XmlType attributes. Change both
		/// together, or those types are written in a different namespace.
		/// </summary>
		public const string XMLNS_UNIFORMTYPES = "http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes"; 
		public const string XMLNS_PROPDBTYPES = "http://www.galreno-solutions.co.uk/schema/uniform/72b/propertydatabase/pr/prtypes"; 
		
		/// <summary>
		/// The prefix ends in a slash, so an action name can be appended directly.
		/// </summary>
		public const string ACTION_URI_PREFIX = "http://www.galreno-solutions.co.uk/webservices/connectors/common/actions/";
		
	}//end of CommonConnectorNamespaceConstants class declaration
}//end of CommonConnectors namespace.
