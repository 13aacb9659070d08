using System.Web;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Provides everything necessary to describe a UniformizedWebService.
	/// </summary>
	public abstract class UniformConnectorConfiguration
	{		
		#region Attributes
		
		/// <summary>
		/// May be null. The help page then loads but shows neither document list.
		/// </summary>
		public WebServiceSpecification Specification;
		
		#endregion
		#region Constructors
		
		/// <summary>
		/// Default constructor
		/// </summary>		
		public UniformConnectorConfiguration()
		{
			
		}
		
		#endregion		
	}

	/// <summary>
	/// Describes the meta data of a UNI-form connector web service.
	/// 
	/// Used for generation of documentation, help and references.
	/// </summary>
	public class WebServiceSpecification
	{
		#region Attributes
		
		public string ServiceName;
		public string ServiceDescription;
		
		/// <summary>
		/// A null array hides the WSDL list. Each Href must be non-null and unique, because the
		/// help page uses it as a Hashtable key.
		/// </summary>
		public WsdlReference[]   WsdlReferences;
		/// <summary>
		/// The same Href rules apply to schema references. A null array hides the schema list.
		/// </summary>
		public SchemaReference[] SchemaReferences;
		
		#endregion

		public WebServiceSpecification()
		{
			
		}   
    
	}

	/// <summary>
	/// Describes a schema reference and metatdata.
	/// 
	/// e.g. a reference to an XSD file and a human readable description.
	/// 
	/// </summary>
	public class SchemaReference
	{
		#region Attributes
		
		public string Description;
		public string Href;
		
		#endregion
		#region Constructors
		
		public SchemaReference()
		{
			
		}
		
		#endregion
	}

	/// <summary>
	/// Describes a WSDL reference and metadata.
	/// 
	/// e.g. a reference to a WSDL file and a human readable description.
	/// 
	/// </summary>
	public class WsdlReference
	{
		#region Attributes
		
		public string Description;
		public string Href;
		
		#endregion
		#region Constructors
		
		public WsdlReference()
		{
			
		}
		
		#endregion

	}
}
