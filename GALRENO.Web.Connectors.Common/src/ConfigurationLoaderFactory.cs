//---------------------------------------------------------------------------
/// <summary>
/// Contains the declaration of the internal supporting 
/// <see cref="ConfigurationLoaderFactory"/> factory class.
/// </summary> 
//---------------------------------------------------------------------------

using System;
using System.Configuration;
using GALRENO.UniformAppServices.LogService;

namespace GALRENO.Web.Connectors.Common
{
	internal class ConfigurationLoaderFactory
	{
		private ConfigurationLoaderFactory() {}

		/// <summary>
		/// Reads the loader type name from appSettings and creates an instance through its public
		/// parameterless constructor. A null result, when the type is missing or does not implement
		/// IConnectorConfigLoader, makes LoadConnectorConfiguration throw ConnectorException.
		/// </summary>
		public static IConnectorConfigLoader Create()
		{
			IConnectorConfigLoader configLoader = null;
			
			Type tConfigLoader = getConfigLoaderType();
			if(null!=tConfigLoader)
			{
				// The "as" cast gives null for a type that exists but does not implement the
				// interface.
				configLoader = Activator.CreateInstance(tConfigLoader) as IConnectorConfigLoader;
			}
			return configLoader;
		}

		private static Type getConfigLoaderType()
		{
			string strTypeName = null;
			Type tConfigLoader;
			
			#region Retrieve Class Name from <appSettings>
			// When the key is absent, strTypeName stays null, so no Type lookup is tried and the
			// error branch below logs.
			if(null!=ConfigurationSettings.AppSettings["UniformConnectorConfigurationLoader"])
			{
				strTypeName = ConfigurationSettings.AppSettings["UniformConnectorConfigurationLoader"];
			}
			// This overload returns null for an unresolved name; a name without its assembly
			// resolves only from the calling assembly or mscorlib.
			tConfigLoader = (null==strTypeName) ? null : System.Type.GetType(strTypeName);
			#endregion
			
			#region Error handling code to explain failure of trying to create a Type
			if(null==tConfigLoader)
			{
				ProcessScopedLog.Error("Cannot create Type for named configuration loader type \"" + strTypeName + "\".");
			}
			else
			{
				ProcessScopedLog.Debug("Successfully created Type for named configuration loader type \"" + strTypeName + "\".");
			}
			return tConfigLoader;
			#endregion
		}//end of getConfigLoaderType method

	}//end of ConfigurationLoaderFactory class declaration
}//end of GALRENO.Web.Connectors.Common namespace.
