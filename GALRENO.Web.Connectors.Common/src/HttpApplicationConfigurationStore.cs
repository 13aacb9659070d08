//---------------------------------------------------------------------------
/// <summary>
/// Contains the declaration of the public <see cref="HttpApplicationConfigurationStore"/> class.
/// </summary> 
//---------------------------------------------------------------------------

using System;
using System.Web;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Public static class that exposes the connector configuration to ASP handling scripts via the Application global state object.
	/// </summary>
	public class HttpApplicationConfigurationStore
	{
		/// <summary>
		/// Default key used to store the ConnectorConfiguration object in the Application scope.
		/// </summary>
		public static string DEFAULT_CONFIG_KEY = "ConnectorConfig";
		
		/// <summary>
		/// This method obtains a connector configuration object stored at the 'ConnectorConfig' key in the Application Scope.
		/// </summary>
		/// <returns>The ConnectorConfiguration instance.</returns>
		/// <exception cref="ConnectorException">Thrown when no configuration object exists at the default key in the Application scope.</exception>
		public static UniformConnectorConfiguration GetConnectorConfiguration() 
		{
			// Both the read and the save use DEFAULT_CONFIG_KEY. The field is static and not
			// readonly, so reassigning it moves where both operations look.
			return HttpApplicationConfigurationStore.GetConnectorConfiguration(HttpApplicationConfigurationStore.DEFAULT_CONFIG_KEY);
		}
		
		/// <summary>
		/// This method obtains the configuration object stored at the specified key (strApplicationContextKey) in the Application scope.
		/// </summary>
		/// <param name="strApplicationContextKey">Specifies the Application Scope key in which the configuration is stored.</param>
		/// <returns>The ConnectorConfiguration instance.</returns>
		/// <exception cref="ConnectorException">Thrown when no configuration object exists at the key specified in parameter strApplicationContextKey in the Application scope.</exception>
		public static UniformConnectorConfiguration GetConnectorConfiguration(string strApplicationContextKey) 
		{
			// This works only on a thread that has an HttpContext; outside a request there is no
			// Application state to read.
			if(null==HttpContext.Current)
			{
				throw new InvalidOperationException("HttpContext does not exist, cannot access configuration objects stored in Application scope.");
			}
			// The indexer returns null for an absent key rather than throwing, so the check below
			// turns a missing entry into a ConnectorException.
			Object o = HttpContext.Current.Application.Contents[strApplicationContextKey];
			if(null==o)
			{
				throw new ConnectorException("Configuration object named \"" + strApplicationContextKey + "\" does not exist in Application scope.");
			}
			// Using "as" turns an entry of the wrong type into a ConnectorException with its own
			// message instead of an InvalidCastException.
			UniformConnectorConfiguration connConfig = o as UniformConnectorConfiguration;
			if(null==connConfig)
			{
				throw new ConnectorException("Configuration object named \"" + strApplicationContextKey + "\" exists in Application scope but cannot be cast to an instance of the expected type.");
			}
			return connConfig;
		}//end of GetConnectorConfiguration method

        /// <summary>
        /// This method saves the provided connector configuration object at the default key in the Application scope.
        /// </summary>
        public static void SaveConnectorConfiguration(UniformConnectorConfiguration settings)
        {
            SaveConnectorConfiguration(settings, HttpApplicationConfigurationStore.DEFAULT_CONFIG_KEY);
        }

        /// <summary>
        /// This method saves the provided connector configuration object at the specified key (strApplicationContextKey) in the Application scope.
        /// </summary>
        public static void SaveConnectorConfiguration(UniformConnectorConfiguration settings, string strApplicationContextKey)
        {
            if (null == HttpContext.Current)
            {
                throw new InvalidOperationException("HttpContext does not exist, cannot store configuration objects in Application scope.");
            }
            // This overwrites any entry under the key, and the value is shared by every request in
            // the application. Saving null makes later reads throw the "does not exist"
            // ConnectorException.
            HttpContext.Current.Application.Contents[strApplicationContextKey] = settings;
        }//end of SaveConnectorConfiguration method
    }
}
