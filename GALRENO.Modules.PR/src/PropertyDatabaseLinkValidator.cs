using System;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;
using LogService = GALRENO.UniformAppServices.LogService;
using GALRENO.CentralServices;
using GALRENO.CentralServices.SC;

namespace GALRENO.Modules.PR {
	#region class PropertyDatabaseLinkValidator 
	/// <summary>
	/// Used to validate UPRNs against the UNI-form property database in accordance with a set of rules.
	/// </summary>
	public class PropertyDatabaseLinkValidator {
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="session"></param>
		public PropertyDatabaseLinkValidator(PersistenceSession session) { 
			m_session = session;
			// Every validator gets the same process-wide rules instance, so changing its fields
			// affects all validators.
			m_linkRules = PropertyDatabaseLinkValidationRulesLoader.GetPropertyDatabaseLinkValidationRules;
		}

		/// <summary>
		/// Validates the UPRN.
		/// </summary>
		/// <param name="strUprn"></param>
		/// <param name="strSubSys"></param>
		/// <returns></returns>
		public Blpu ValidateUprn(string strUprn, string strSubSys ) {

			LogService.ProcessScopedLog.Debug("Validating UPRN: \"" + strUprn + "\"");

			// The link flag is read before the empty-UPRN check, because whether an empty UPRN is
			// tolerated depends on it.
			bool bPropertyDatabaseLinkIsEnabled = ModuleFlagManager.IsPropertyDatabaseLinkEnabled( m_session, strSubSys );

			if ( StringUtils.StringIsNullOrEmpty( strUprn ) ) {
				// With the link disabled, an empty UPRN always continues with a null result,
				// whatever AllowEmptyUprn says.
				if ( bPropertyDatabaseLinkIsEnabled && !m_linkRules.AllowEmptyUprn ) {
					LogService.ProcessScopedLog.Debug("UPRN is empty or null, settings force exception.");
					throw new PropertyDatabaseLinkException("Property database link is enabled for this UNI-form system, but no UPRN has been specified.  You must specify a valid UPRN.");
				}
				LogService.ProcessScopedLog.Debug("UPRN is empty or null, settings allow continue.");
				return null;
			} else {
				// The length limit applies even with the link disabled, and it is checked before
				// any database access. For example, a 13-character UPRN always throws.
				if( strUprn.Length > 12 )
				{
					throw new InvalidFieldValueException("The format of the specified UPRN is invalid.");
				}

				Blpu blpu = getPropDbHelper.GetBlpuByUprn( strUprn );

				if ( blpu == null ) {
					// As with an empty UPRN, a disabled link always lets an unknown UPRN through
					// with a null result.
					if ( bPropertyDatabaseLinkIsEnabled && !m_linkRules.AllowNonExistentUprn ) {
						LogService.ProcessScopedLog.Debug("Matching BLPU not found for UPRN, settings force exception.");
						throw new PropertyDatabaseLinkException("The specified UPRN does not match with any BLPU in the UNI-form property database.  The UPRN must be valid.");
					} else {
						LogService.ProcessScopedLog.Debug("Matching BLPU not found for UPRN, settings allow continue.");
						return null;
					}
				} else {
					LogService.ProcessScopedLog.Debug("Matching BLPU found for UPRN.");
					return blpu;
				}
			}
		}

		/// <summary>
		/// Validates the address against the UPRN and rules.
		/// </summary>
		/// <param name="strUprn"></param>
		/// <param name="strAddress"></param>
		/// <returns></returns>
		public AddressUprnPairValidationResult ValidateAddressUprnPair(string strUprn, string strAddress) {
			LogService.ProcessScopedLog.Debug("Validating address against UPRN.");

			// Callers must pass a non-empty UPRN, e.g. one already accepted by ValidateUprn. This
			// holds whether or not the link is enabled.
			if ( StringUtils.StringIsNullOrEmpty( strUprn ) ) {
				throw new ArgumentException("Cannot validate an address against an empty UPRN.", "strUprn");
			}
			
			AddressUprnPairValidationResult result = new AddressUprnPairValidationResult();

			//Do not Validate an empty address string as it will always be matched by the DB
			if(StringUtils.StringIsNullOrEmpty(strAddress))
			{
				result.AddressUprnPairIsValid = true ;
			}
			else
			{
				//Check against the database for a match
				bool bAddressMatchesUprn = getPropDbHelper.CheckAddressExistsForUprn( strAddress, strUprn );

				if ( bAddressMatchesUprn ) {
					LogService.ProcessScopedLog.Debug("Address matches UPRN.");
					result.AddressUprnPairIsValid = true;
				} else {
					LogService.ProcessScopedLog.Debug("Address does not match UPRN, checking settings for action.");
					// Every non-throwing action below leaves AddressUprnPairIsValid false. Callers
					// act on DiscardUprn and ReplaceAddress. An enum value not listed here returns
					// an invalid result with no flags set.
					result.AddressUprnPairIsValid = false;
					switch( m_linkRules.AddressUprnMismatchAction ) {
						case AddressUprnMismatchActionEnum.AllowMismatch:
							LogService.ProcessScopedLog.Debug("Address-UPRN mismatch rules allow mismatch.");
							break;

						case AddressUprnMismatchActionEnum.DiscardUprn:
							LogService.ProcessScopedLog.Debug("Address-UPRN mismatch rules discard uprn.");
							result.DiscardUprn = true;
							break;

						case AddressUprnMismatchActionEnum.RaiseException:
							LogService.ProcessScopedLog.Debug("Address-UPRN mismatch rules force exception");
							throw new PropertyDatabaseLinkException("An LPI address matching the supplied Address could not be located for this UPRN.  Ensure that the Address is valid for this UPRN.");

						case AddressUprnMismatchActionEnum.UseBestMatchingLpiAddress:
							result.DiscardUprn = false;
							result.ReplaceAddress = true;
							// When the UPRN has no LPIs, this is null while ReplaceAddress is
							// still true.
							string strNewAddress = getPropDbHelper.GetBestMatchingLpiAddress( strUprn );
							result.ReplacementAddress = strNewAddress;
							LogService.ProcessScopedLog.Debug("Address-UPRN mismatch rules use best matching address.  New address is \"" + strNewAddress + "\".");
							break;
					}

				}
			}
			return result;
		}

		/// <summary>
		/// Gets a PropertyDatabaseHelper oject instance.
		/// </summary>
		private PropertyDatabaseHelper getPropDbHelper {
			get {
				// The helper is created on first use and shares this validator's session.
				if (m_propDbHelper == null) {
					m_propDbHelper = new PropertyDatabaseHelper( m_session );
				}

				return m_propDbHelper;			
			}
		}

		private PropertyDatabaseLinkValidationRules m_linkRules; 
		private PropertyDatabaseHelper m_propDbHelper;
		private PersistenceSession m_session;

	}
	#endregion

	#region AddressUprnPairValidationResult
	  /// <summary>
	  /// Serves as the class that encapsulates the result of the a validate operation.
	  /// </summary>
	  public class AddressUprnPairValidationResult {
		  /// <summary>
		  /// A flag indicating whether or not the address is valid for the UPRN given the settings from the PropertyDatabaseLinkValidationRules.
		  /// </summary>
		  public bool AddressUprnPairIsValid;
		  /// <summary>
		  /// A flag indicating whether or not the caller should discard, i.e. blank out the existing UPRN value.
		  /// </summary>
		  public bool DiscardUprn;
		  /// <summary>
		  /// A flag indicating whether or not the caller should replace the existing address with the <code>ReplacementAddress</code> property.
		  /// </summary>
		  public bool ReplaceAddress;
		  /// <summary>
		  /// Contains the value for the new matching LPI address if <code>ReplaceAddress</code> is <code>true</code>.
		  /// </summary>
		  public string ReplacementAddress;
	  }
	  #endregion

}
