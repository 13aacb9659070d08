/*
 * Names a folder, relative to the request, whose schemas SchemaValidationExtension adds to its
 * collection after mapping the path with Server.MapPath; a service class may carry several, and
 * those on base classes also count.
 */
using System;
using System.Resources;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;

namespace GALRENO.Web.Services.SchemaValidation
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	public class SchemaDirectoryLocationAttribute : Attribute
	{
		private string m_strRelativeDirectory;

		public SchemaDirectoryLocationAttribute(string strRelativeDirectory)
		{
			m_strRelativeDirectory = strRelativeDirectory;
		}

		public string RelativeDirectory
		{
			get
			{
				return m_strRelativeDirectory;
			}
		}
	}

}
