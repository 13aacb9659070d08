/*
 * Method-level attribute that turns on SchemaValidationExtension for a web method; ExtensionType
 * tells ASP.NET which SoapExtension to create, and Priority, a plain field defaulting to zero,
 * orders it among other extensions.
 */
using System;
using System.Xml.Schema;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;

namespace GALRENO.Web.Services.SchemaValidation
{
	[AttributeUsage(AttributeTargets.Method)]
	public class SchemaValidationExtensionAttribute : SoapExtensionAttribute
	{
		private int m_iPriority;

		public override Type ExtensionType
		{
			get
			{
				return typeof(SchemaValidationExtension);
			}
		}
		
		public override int Priority 
		{
			get
			{
				return m_iPriority;
			}
			set
			{
				m_iPriority = value;
			}
		}
	}
}
