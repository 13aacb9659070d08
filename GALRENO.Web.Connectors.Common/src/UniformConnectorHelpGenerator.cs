using GALRENO.Web.Connectors.Common;
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// UniformConnectorHelpGenerator propvides generic XSD / WSDL help generation
	/// by loading a WebServiceSpecification object containing references
	/// to a WSDL file and WSDL sub-components (XSD files).
	/// </summary>
	public class UniformConnectorHelpGenerator : System.Web.UI.Page
	{

		#region Attribute
		
		/// <summary>
		/// These statics are shared by every request in the application domain. The specification
		/// is read once, on the first page load.
		/// </summary>
		private static bool m_bSpecificationExists=false;
		
		private static WebServiceSpecification m_serviceSpecification=null;
		
		private static bool m_bSpecificationLoaded=false;
		
		#endregion		
		#region Controls

		protected System.Web.UI.WebControls.Repeater WsdlDocumentList;
		protected System.Web.UI.WebControls.Repeater SchemaDocumentList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spanSchemaList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spanWsdlList;

		#endregion
	
		/// <summary>
		/// Loads the web service specification from the corresponding ConnectorConfiguration object
		/// stored in application scope.
		/// </summary>
		private void loadSpecification()
		{
			// The configuration must be stored in Application scope under exactly this key.
			object conf = Application.Contents["ConnectorConfig"];
			
			if(conf == null)				
			{
				throw new ConnectorException(
					"No connector configuration object exists for this service.  In order to use the custom help generator,"+
						" an object inheriting from UniformConnectorSettings must be stored in Application scope.");
			}
			
			// Using as rather than a cast gives null for the wrong type, so that case gets its own
			// message.
			UniformConnectorConfiguration confAsUniformSettings =
				(conf as UniformConnectorConfiguration);
			
			if(confAsUniformSettings == null)
			{
				throw new ConnectorException(
					"The connector configuration object stored in Application scope for this service cannot be cast to an instance of UniformConnectorSettings."+
						"  In order to use the custom help generator, an object inheriting from UniformConnectorSettings must be stored in Application scope.");
			}
			
			if(confAsUniformSettings.Specification != null)
			{
				m_serviceSpecification = confAsUniformSettings.Specification;
				m_bSpecificationExists = true;
			}

			// Set even when Specification is null, so a missing specification is never read again
			// after the first load.
			m_bSpecificationLoaded = true;
		}
		/// <summary>
		/// Returns the WebServiceSpecification object used to drive the dynamic generation of this page.
		/// </summary>
		protected WebServiceSpecification Specification
		{
			get
			{
				return m_serviceSpecification;
			}
		}
		/// <summary>
		/// A flag indicationg whether or not a valid specification object exists for this web service.
		/// </summary>
		protected bool SpecificationExists
		{
			get
			{
				return m_bSpecificationExists;
			}
		}
		
		/// <summary>
		/// Binds the schema and WSDL repeaters to the references held in the specification,
		/// hiding a list when the specification has no references of that kind.
		/// </summary>
		private void loadRepeatersWithSpecificationInfo()
		{			
			// Keyed by Href. A duplicate Href throws ArgumentException, and the rows bind in
			// Hashtable order, not array order.
			Hashtable linkTable = new Hashtable();
			
			if(Specification.SchemaReferences != null)
			{
				foreach(SchemaReference sr in Specification.SchemaReferences)
				{				
					linkTable.Add(sr.Href, sr);
				}
			}
			else
			{
				// Only a null array hides the list. An empty array leaves the list visible but
				// empty.
				spanSchemaList.Visible = false;				
			}			
			
			this.SchemaDocumentList.DataSource = linkTable;
			
			Hashtable wsdlLinkTable = new Hashtable();
			
			if(Specification.WsdlReferences != null)
			{
				foreach(WsdlReference wr in Specification.WsdlReferences)
				{
					wsdlLinkTable.Add(wr.Href, wr);
				}
			}
			else
			{
				spanWsdlList.Visible = false;				
			}
			
			this.WsdlDocumentList.DataSource = wsdlLinkTable;
			
			
			
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!m_bSpecificationLoaded)
			{
				loadSpecification();
			}
			
			if(m_bSpecificationExists)
			{
				loadRepeatersWithSpecificationInfo();

				// The page is bound only when a specification exists.
				this.Page.DataBind();			
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first, so Page_Load is attached before base.OnInit.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
