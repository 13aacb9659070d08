namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Defines a required public method for implementing the Abstract Factory design pattern
	/// in the context of UNI-form connector web service configuration management.
	/// </summary>
	public interface IConnectorConfigLoader
	{
		/// <summary>
		/// Returns the configuration stored at this point in the Abstract Factory
		/// as an instance of UniformConnectorConfiguration, or provides the configuration
		/// from a previously stored instance of UniformConnectorConfiguration.
		/// </summary>
		/// <returns>UniformConnectorConfiguration</returns>
		UniformConnectorConfiguration GetConnectorConfiguration();
	}
}
