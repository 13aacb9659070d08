/*
 * Reads the planning connector's settings section from the application configuration once, caches
 * it in static fields and returns it through the connector config loader interface. When the
 * section is read, the handler registered for it is called with the section's XML node.
 * PlanningConnectorConfigurationSectionHandler turns that node into a
 * PlanningConnectorConfiguration with XmlSerializer. If the section is absent, a
 * default-constructed configuration is used instead. The configuration carries an allocated
 * officer code and email settings: an SMTP server and three message definitions.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Configuration;
using System.Xml;
using System.Xml.Serialization;
using GALRENO.UniformAppServices.Email;

namespace GALRENO.Web.Connectors.Planning
{
    //-------------------------------------------------------
    //
    // Configuration Loading Classes
    //
    //-------------------------------------------------------
    
    #region Configuration Handling

    public class PlanningConnectorConfigLoader : GALRENO.Web.Connectors.Common.IConnectorConfigLoader
    {
        private const string CONFIG_SECTION = "GALRENO.Uniform/PlanningConnectorConfiguration";
        private static PlanningConnectorConfiguration m_config;
        /// <summary>
        /// Set to true even when the section is missing, so later calls do not look again and all
        /// return the same default object.
        /// </summary>
        private static bool m_bLoaded = false;

        /// <summary>
        /// Explicit interface implementation, so it can only be called through an
        /// IConnectorConfigLoader reference.
        /// </summary>
        GALRENO.Web.Connectors.Common.UniformConnectorConfiguration GALRENO.Web.Connectors.Common.IConnectorConfigLoader.GetConnectorConfiguration()
        {
            if (!m_bLoaded)
            {
                object configObj = ConfigurationSettings.GetConfig(CONFIG_SECTION);
                if (configObj != null)
                {
                    // Throws InvalidCastException if the registered handler returns any other
                    // type.
                    m_config = (PlanningConnectorConfiguration)configObj;
                }
                else
                {
                    m_config = new PlanningConnectorConfiguration();
                }
                m_bLoaded = true;
            }
            return m_config;
        }
    }
    public class PlanningConnectorConfigurationSectionHandler : IConfigurationSectionHandler
    {

        #region IConfigurationSectionHandler Members

        /// <summary>
        /// The parent and configContext arguments are not used. Deserialize throws
        /// InvalidOperationException if the section's root element does not match the serializer's
        /// expected element name and namespace.
        /// </summary>
        public object Create(object parent, object configContext, System.Xml.XmlNode section)
        {

            // Setup the elements of the XML that we want to generate
            XmlSerializer xSer = new XmlSerializer(typeof(PlanningConnectorConfiguration));

            // Go get the data from the config file and give it back
            return (PlanningConnectorConfiguration) xSer.Deserialize(new XmlNodeReader(section));

        }
       
        #endregion
    }

    public class PlanningConnectorConfiguration : GALRENO.Web.Connectors.Common.UniformConnectorConfiguration
    {
        public string AllocatedOfficerCode;
        public EmailNotificationConfiguration EmailNotificationConfiguration;
    }

    public class EmailNotificationConfiguration
    {
        public string SmtpServer;
        public SerializableMailMessage NewApplicationEmailNotification;
        public SerializableMailMessage ErrorEmailNotification;
        public SerializableMailMessage NewNeighbourConsultationEmailNotification;
    }

    #endregion
}
