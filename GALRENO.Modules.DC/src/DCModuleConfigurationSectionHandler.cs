using System;
using System.Configuration;
using System.Xml;
using System.Xml.Serialization;
using GALRENO.CentralServices.SC;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// Handles the &lt;GALRENO.Uniform/DCModuleConfiguration&gt; section of the global application
	/// configuration file.
	/// </summary>
	public class DCModuleConfigurationSectionHandler : IConfigurationSectionHandler
	{
		/// <summary>
		/// Parses the &lt;GALRENO.Uniform/DCModuleConfiguration&gt; section of the global application
		/// configuration file.
		/// </summary>
		/// <param name="parent">parent object</param>
		/// <param name="configContext">configuration context object (not used)</param>
		/// <param name="section">section XML element object</param>
		/// <returns>An instance of DCModuleConfiguration containing all module configuration
		/// settings in the config file</returns>
		public object Create(object parent, object configContext, XmlNode section)
		{
			XmlSerializer xmlSer = new XmlSerializer(typeof(DCModuleConfiguration));
			// The section element is deserialized straight into DCModuleConfiguration, so element
			// names must match its type and field names. Absent elements keep their defaults, and
			// malformed content raises InvalidOperationException.
			return (DCModuleConfiguration)xmlSer.Deserialize(new XmlNodeReader(section));
		}
	}

	/// <summary>
	/// Provides access to the settings parsed by DCModuleConfigurationSectionHandler
	/// </summary>
	public class DCModuleConfigurationLoader
	{
		/// <summary>
		/// Only the static accessor is meant to be used.
		/// </summary>
		private DCModuleConfigurationLoader()
		{}

		public static DCModuleConfiguration GetDCModuleConfiguration()
		{
			// The returned object will be of the type specified in the app.config 
            // sectionHandler. The type must be public. 
			object cfg = ConfigurationSettings.GetConfig("GALRENO.Uniform/DCModuleConfiguration");

			DCModuleConfiguration moduleConfig;

			if (cfg != null)
			{
				moduleConfig = (DCModuleConfiguration)cfg;
			}
			else
			{
				// Without the section, the defaults apply: the override is off and there is no
				// counter.
				moduleConfig = new DCModuleConfiguration();
			}

			return moduleConfig;
		}
	}
}
