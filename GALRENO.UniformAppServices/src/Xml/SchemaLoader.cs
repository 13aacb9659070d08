using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.Schema;

namespace GALRENO.UniformAppServices.Xml
{
	/// <summary>
	/// Adds XML Schemas to a schema collection from a string resource of an assembly, from a file,
	/// or from every *.xsd file of a folder. Schema text is read with the default reader settings,
	/// which prohibit DTDs, and nothing outside the schema text itself is ever fetched. An
	/// xs:import of a namespace already in the collection (such as the SOAP encoding namespace) is
	/// resolved from the collection, so a schema must be added after the schemas it imports. A
	/// schema that cannot be read or compiled raises an XmlSchemaException (XmlException for
	/// ill-formed text).
	/// </summary>
	public sealed class SchemaLoader
	{
		/// <summary>
		/// Given to the collection when it compiles a schema. A null resolver would leave every
		/// xs:import unresolved, even of a namespace the collection holds; this one lets the
		/// collection use the schemas it holds and, preloaded with none of ours, fetches nothing.
		/// </summary>
		private static readonly XmlResolver m_noFetchResolver = new System.Xml.Resolvers.XmlPreloadedResolver();

		private SchemaLoader()
		{
		}

		/// <summary>
		/// Adds the schema held as the string resource resourceName in the resources
		/// resourceBaseName of the assembly assemblyName.
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="resourceBaseName">Root name of the resources, such as "Company.Product.Resources".</param>
		/// <param name="assemblyName">Name of the assembly holding them, loaded with Assembly.Load.</param>
		/// <param name="resourceName">Name of the string resource holding the schema text.</param>
		public static void LoadSchemaFromResourceFile(XmlSchemaCollection collection, string resourceBaseName, string assemblyName, string resourceName)
		{
			Assembly assembly = Assembly.Load(assemblyName);
			ResourceManager resourceManager = new ResourceManager(resourceBaseName, assembly);
			string schemaText = resourceManager.GetString(resourceName);

			XmlReader xmlReader = XmlReader.Create(new StringReader(schemaText));
			try
			{
				addSchema(collection, xmlReader);
			}
			finally
			{
				xmlReader.Close();
			}
		}

		/// <summary>
		/// Adds every *.xsd file of the folder, in order of file name. A folder that does not
		/// exist adds nothing.
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="directory"></param>
		public static void LoadSchemasFromDirectory(XmlSchemaCollection collection, string directory)
		{
			if (StringUtils.StringIsNullOrEmpty(directory) || !Directory.Exists(directory))
			{
				return;
			}

			string[] files = Directory.GetFiles(directory, "*.xsd");
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			foreach (string file in files)
			{
				LoadSchemaFromFile(collection, file);
			}
		}

		/// <summary>
		/// Adds the schema in the file.
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="path"></param>
		public static void LoadSchemaFromFile(XmlSchemaCollection collection, string path)
		{
			// Read as bytes, so the encoding declaration of the file is honoured.
			FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			try
			{
				XmlReader xmlReader = XmlReader.Create(stream);
				try
				{
					addSchema(collection, xmlReader);
				}
				finally
				{
					xmlReader.Close();
				}
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Reads one schema and adds it to the collection, which compiles it. No validation
		/// handler is given, so errors are thrown rather than reported.
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="xmlReader"></param>
		private static void addSchema(XmlSchemaCollection collection, XmlReader xmlReader)
		{
			collection.Add(XmlSchema.Read(xmlReader, null), m_noFetchResolver);
		}
	}
}
