/*
 * Names one schema file, relative to the request, that SchemaValidationExtension maps with
 * Server.MapPath and loads after any directories; a service class may carry several, and those on
 * base classes also count.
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
	public class SchemaFileLocationAttribute : Attribute
	{
		private string m_strRelativeFileLocation;

		public SchemaFileLocationAttribute(string strRelativeFileLocation)
		{
			m_strRelativeFileLocation = strRelativeFileLocation;
		}

		public string RelativeFileLocation
		{
			get
			{
				return m_strRelativeFileLocation;
			}
		}
	}
}
