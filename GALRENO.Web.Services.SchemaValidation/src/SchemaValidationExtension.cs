/*
 * Validates each incoming SOAP request against XML schemas before ASP.NET deserializes it. A
 * GetInitializer overload builds a settings object once. Its schema collection is loaded from
 * embedded resources, the application's ./xsd and ./wsdl folders, and any paths named by the
 * service class's location attributes. Initialize stores that object per instance, and
 * ProcessMessage runs the request stream through a validating reader, logging and rethrowing any
 * failure.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Resources;
using System.Reflection;
using System.Web;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;
using GALRENO.UniformAppServices.Xml;

namespace GALRENO.Web.Services.SchemaValidation
{
	public class SchemaValidationExtension : SoapExtension
	{
		private ValidationExtensionSettings m_valExtensionSettings;

		/// <summary>
		/// Used when the extension is registered in configuration rather than by attribute, so no
		/// method or attribute is passed on.
		/// </summary>
		public override object GetInitializer(Type serviceType)
		{
			return getInitializerHelper(serviceType, null, null);
		}

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return getInitializerHelper(methodInfo.DeclaringType, methodInfo, attribute);
		}

		/// <summary>
		/// Receives the object a GetInitializer overload returned; ProcessMessage skips validation
		/// while it is null.
		/// </summary>
		public override void Initialize(object initializer)
		{
			m_valExtensionSettings = (ValidationExtensionSettings) initializer;
		}

		private ValidationExtensionSettings getInitializerHelper(Type serviceType, LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			ValidationExtensionSettings valExtensionSettings = new ValidationExtensionSettings();

			// Server.MapPath below needs the current request, so schemas cannot be located without
			// one.
			HttpContext httpContext = HttpContext.Current;
			if (httpContext == null)
			{
				throw new UniformException("Cannot access HTTP context from within SOAP extension.");
			}
			
			// Null when reached through the type-only overload.
			valExtensionSettings.ValidationAttribute = (SchemaValidationExtensionAttribute) attribute;

			XmlSchemaCollection schemaCollection = new XmlSchemaCollection();

			// load schemas from Services.SchemaValidation embedded resource
			SchemaLoader.LoadSchemaFromResourceFile(schemaCollection, "GALRENO.Web.Services.SchemaValidation.SchemaValidationResources" , "GALRENO.Web.Services.SchemaValidation", "SOAPENVELOPE");
			SchemaLoader.LoadSchemaFromResourceFile(schemaCollection, "GALRENO.Web.Services.SchemaValidation.SchemaValidationResources" , "GALRENO.Web.Services.SchemaValidation", "SOAPENCODING");

			// load xsd library specific to server:
			SchemaLoader.LoadSchemasFromDirectory(schemaCollection, httpContext.Server.MapPath("./xsd"));
			// load wsdl specific to server:
			SchemaLoader.LoadSchemasFromDirectory(schemaCollection, httpContext.Server.MapPath("./wsdl"));

			// Passing true includes attributes inherited from base classes; each listed directory,
			// then each file, is added after the fixed sources above.
			object[] directoryAttrObjs = serviceType.GetCustomAttributes(typeof(SchemaDirectoryLocationAttribute), true);
			foreach(SchemaDirectoryLocationAttribute directoryAttr in directoryAttrObjs)
			{
				SchemaLoader.LoadSchemasFromDirectory(schemaCollection, httpContext.Server.MapPath(directoryAttr.RelativeDirectory));
			}

			object[] fileAttrObjs = serviceType.GetCustomAttributes(typeof(SchemaFileLocationAttribute), true);
			foreach(SchemaFileLocationAttribute fileAttr in fileAttrObjs)
			{
				SchemaLoader.LoadSchemaFromFile(schemaCollection, httpContext.Server.MapPath(fileAttr.RelativeFileLocation));
			}

			valExtensionSettings.SchemaCollection = schemaCollection;
			return valExtensionSettings;
		}

		public override void ProcessMessage(SoapMessage message)
		{
			// Only the raw request is checked; other stages, and an instance with no settings,
			// pass through untouched.
			if (SoapMessageStage.BeforeDeserialize == message.Stage && null != m_valExtensionSettings)
			{
				try
				{
					XmlTextReader xmlReader = new XmlTextReader(message.Stream);
					// Keeps the underlying reader from fetching external resources named in the
					// document.
					xmlReader.XmlResolver = null;
					XmlValidatingReader valXmlReader = new XmlValidatingReader(xmlReader);
					// A resolver with nothing preloaded fetches nothing either; a null one would stop
					// the reader from validating against the schema collection.
					valXmlReader.XmlResolver = new System.Xml.Resolvers.XmlPreloadedResolver();
					valXmlReader.Schemas.Add(m_valExtensionSettings.SchemaCollection);
					while (valXmlReader.Read());

					ProcessScopedLog.Debug("Web Service request validated by SchemaValidation SOAP extension.");
				}
				catch(Exception exc)
				{
					// With no ValidationEventHandler, the validating reader throws on the first
					// schema error; it is logged here and rethrown unchanged, so the call fails.
					ProcessScopedLog.Error(exc);
					throw;
				}
				finally
				{
					// Rewinds the stream whether or not validation passed, so the deserializer
					// reads the request from its first byte.
					message.Stream.Position = 0;
				}
			}
		}

		internal class ValidationExtensionSettings
		{
			internal SchemaValidationExtensionAttribute ValidationAttribute = null;
			internal XmlSchemaCollection SchemaCollection = null;
		}
	}
}
