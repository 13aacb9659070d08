using System;
using System.Configuration;
using System.Xml;
using System.Xml.Serialization;

namespace GALRENO.UniformAppServices.DbConnection
{
	/// <summary>
	/// A database alias of the configuration: the id a client logs on with, its description and
	/// the connection string of the database behind it.
	/// </summary>
	public class UniformDatabaseAlias
	{
		public string DatabaseID;
		public string Description;
		public string ConnectionString;
	}

	/// <summary>
	/// A database alias as it is shown to clients: without its connection details.
	/// </summary>
	public class UniformDatabaseAliasWithoutConnectionInfo
	{
		public string DatabaseID;
		public string Description;
	}

	/// <summary>
	/// Handles the &lt;GALRENO.Uniform/UniformDatabaseAliases&gt; section: a list of
	/// &lt;UniformDatabaseAlias&gt; elements.
	/// </summary>
	public class UniformDatabaseAliasesSectionHandler : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(UniformDatabaseAlias[]), new XmlRootAttribute(section.Name));
			return serializer.Deserialize(new XmlNodeReader(section));
		}
	}

	/// <summary>
	/// Reads the database aliases from the configuration file.
	/// </summary>
	public class DatabaseAliasHelper
	{
		private DatabaseAliasHelper()
		{}

		/// <summary>
		/// Every configured alias; none when the section is missing.
		/// </summary>
		public static UniformDatabaseAlias[] GetAvailableAliases()
		{
			object aliases = ConfigurationSettings.GetConfig("GALRENO.Uniform/UniformDatabaseAliases");
			if (aliases == null)
			{
				return new UniformDatabaseAlias[0];
			}
			return (UniformDatabaseAlias[])aliases;
		}

		public static UniformDatabaseAliasWithoutConnectionInfo[] GetAvailableAliasesWithoutConnInfo()
		{
			UniformDatabaseAlias[] aliases = GetAvailableAliases();
			UniformDatabaseAliasWithoutConnectionInfo[] result = new UniformDatabaseAliasWithoutConnectionInfo[aliases.Length];
			for (int i = 0; i < aliases.Length; i++)
			{
				result[i] = new UniformDatabaseAliasWithoutConnectionInfo();
				result[i].DatabaseID = aliases[i].DatabaseID;
				result[i].Description = aliases[i].Description;
			}
			return result;
		}

		/// <summary>
		/// The alias with the given id (case-insensitive).
		/// </summary>
		/// <exception cref="UniformException">No alias has that id.</exception>
		public static UniformDatabaseAlias GetAlias(string databaseID)
		{
			foreach (UniformDatabaseAlias alias in GetAvailableAliases())
			{
				if (String.Compare(alias.DatabaseID, databaseID, true) == 0)
				{
					return alias;
				}
			}
			throw new UniformException("There is no database alias \"" + databaseID + "\" configured on this host.");
		}
	}
}
