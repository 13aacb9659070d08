using System;
using System.Configuration;
using System.Xml.Serialization;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR {
	#region PropertyDatabaseLinkValidationRulesSectionHandler
	/// <summary>
	/// Summary description for PropertyDatabaseLinkValidationRulesSectionHandler.
	/// </summary>
	public class PropertyDatabaseLinkValidationRulesSectionHandler : IConfigurationSectionHandler {
		/// <summary>
		/// Constructor.
		/// </summary>
		public PropertyDatabaseLinkValidationRulesSectionHandler() {	}
		/// <summary>
		/// Creator.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="configContext"></param>
		/// <param name="section"></param>
		/// <returns></returns>
		public object Create(object parent, object configContext, System.Xml.XmlNode section) 
		{
			// XmlSerializer maps the section's root element to this type, so the element must be
			// named PropertyDatabaseLinkValidationRules. Elements left out keep the field
			// initializer values, because the serializer builds the object with its parameterless
			// constructor first.
			XmlSerializer serializer = new XmlSerializer(typeof(PropertyDatabaseLinkValidationRules));
			// Enum settings are read by member name, e.g.
			// <AddressUprnMismatchAction>DiscardUprn</AddressUprnMismatchAction>. A name that is
			// not an enum member makes Deserialize throw.
			return (PropertyDatabaseLinkValidationRules) serializer.Deserialize(new System.Xml.XmlNodeReader(section));
		}
	}
	#endregion

	#region class PropertyDatabaseLinkValidationRules 
	/// <summary>
	/// Holds a bunch of parameters that control how the PropertyDatabaseLinkValidator behaves.
	/// </summary>
	public class PropertyDatabaseLinkValidationRules {
		/// <summary>
		/// Indicates whether or not an empty UPRN is valid when property database linking is turned on.
		/// </summary>
		public bool AllowEmptyUprn = false;
		/// <summary>
		/// Indicates whether or not a non-existent UPRN is valid when property database linking is turned on.
		/// </summary>
		public bool AllowNonExistentUprn = false;
		/// <summary>
		/// Indicates the action to take when an address is specified for a valid UPRN that does not match any LPIs for the UPRN.
		/// </summary>
		public AddressUprnMismatchActionEnum AddressUprnMismatchAction = AddressUprnMismatchActionEnum.RaiseException;
	}
	#endregion

	#region AddressUprnMismatchActionEnum
	/// <summary>
	/// Enumerates the possible actions to take when an address does not match a valid UPRN.
	/// </summary>
	public enum AddressUprnMismatchActionEnum {
		/// <summary>
		/// Raise an exception.
		/// </summary>
		RaiseException = 0,
		/// <summary>
		/// Allow the address-UPRN mismatch.
		/// </summary>
		AllowMismatch = 1,
		/// <summary>
		/// Ignore the UPRN altogether.
		/// </summary>
		DiscardUprn = 2,
		/// <summary>
		/// Replace the specified address with the UPRNs best matching LPI address.
		/// </summary>
		UseBestMatchingLpiAddress = 3
	}
	#endregion

}
