/*
 * Supplies PropertyDatabaseLinkValidationRules read once from the configuration section
 * "GALRENO.Uniform/PropertyDatabaseLinkValidationRules" and cached in static fields for the
 * process. The first read of the static property builds the rules, and later reads return that
 * same instance. When the section is absent, default rules are used.
 */
using System.Configuration;
using System.Resources;
using System.Xml.Serialization;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;
using LogService = GALRENO.UniformAppServices.LogService;
using GALRENO.CentralServices;
using GALRENO.CentralServices.SC;

namespace GALRENO.Modules.PR {
	/// <summary>
	/// Loads the PropertyDatabaseLinkValidationRules from the config file.
	/// </summary>
	public class PropertyDatabaseLinkValidationRulesLoader {

		/// <summary>
		/// Shared by every caller, including each PropertyDatabaseLinkValidator, so changing its
		/// fields affects all of them.
		/// </summary>
		static private PropertyDatabaseLinkValidationRules m_linkRules;
		/// <summary>
		/// Constructor. 
		/// </summary>
		private PropertyDatabaseLinkValidationRulesLoader() { }

		/// <summary>
		/// Returns the underlying PropertyDatabaseLinkValidationRules object.
		/// </summary>
		static public PropertyDatabaseLinkValidationRules GetPropertyDatabaseLinkValidationRules {
			get {		
				if (m_bRulesAreLoaded == false) {
					m_linkRules = createPropDbLinkRules() ;
					m_bRulesAreLoaded = true;

				}
				return m_linkRules;
			}
		}

		/// <summary>
		/// Creates the PropertyDatabaseLinkValidationRules from the config file.
		/// </summary>
		static private PropertyDatabaseLinkValidationRules createPropDbLinkRules() {

			object	linkRules = System.Configuration.ConfigurationSettings.GetConfig("GALRENO.Uniform/PropertyDatabaseLinkValidationRules");
			
			PropertyDatabaseLinkValidationRules propDbLinkRules;
			if (linkRules != null) {
				LogService.ProcessScopedLog.Debug("Initializing PropertyDatabaseLinkValidationRules from application configuration file.");
				// The cast requires the section handler to yield this type, as
				// PropertyDatabaseLinkValidationRulesSectionHandler does; any other type throws
				// InvalidCastException.
				propDbLinkRules = (PropertyDatabaseLinkValidationRules) linkRules;
			} else {
				LogService.ProcessScopedLog.Debug("Initializing PropertyDatabaseLinkValidationRules to use default values (no configuration settinsg found).");
				// The defaults reject empty and unknown UPRNs and raise an exception when an
				// address does not match its UPRN.
				propDbLinkRules = new PropertyDatabaseLinkValidationRules();
			}

			return propDbLinkRules;
		}

		static private bool m_bRulesAreLoaded = false;

	}
}
