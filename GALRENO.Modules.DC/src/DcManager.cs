using System;
using System.Collections;
using GALRENO.CentralServices.CN;
using GALRENO.CentralServices.SC;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.Modules.XP;
using GALRENO.Persistence;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;
using GALRENO.Modules.PR;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// Encapsulates all business logic for the Development Control Subsystem module
	/// </summary>
	public class DcManager : IDisposable
	{
		#region Private Member Fields
		/// <summary>
		/// An instance of PersistenceSession to manage database connections etc.
		/// </summary>
		private PersistenceSession m_session;
        //uniform credentials
        private AuthenticationCredentials m_authCred;

		/// <summary>
		/// The PropertyDatabaseHelper class provides commonly used methods for retrieving information from the
		/// Uniform Property Database.  The instance is created on-demand by the read-only property
		/// <see cref="propertyDatabaseHelper"/> and uses the current PersistenceSession assigned to m_session.
		/// </summary>
		private PropertyDatabaseHelper m_propDbHelper;
		#endregion

		/// <summary>
		/// Application Module configuration settings
		/// </summary>
		private DCModuleConfiguration dcConfigurationSettings;

		#region public constructors
		/// <summary>
		/// Create an instance of DcManager
		/// </summary>
		public DcManager(AuthenticationCredentials authCred)
		{
			m_authCred = authCred;
			m_session = new PersistenceSession(m_authCred.DatabaseID);
			dcConfigurationSettings = DCModuleConfigurationLoader.GetDCModuleConfiguration();
		}

		/// <summary>
		/// Create an instance of DcManager by passing an instance of PersistenceSession
		/// </summary>
		/// <param name="session">An instance of PersistenceSession</param>
		/// <param name="authCred">Credentials of the user creating an instance of the DcManager class</param>
		public DcManager(PersistenceSession session, AuthenticationCredentials authCred)
		{
			m_authCred = authCred;
			m_session = session;
			dcConfigurationSettings = DCModuleConfigurationLoader.GetDCModuleConfiguration();
		}
		#endregion

		#region propertyDatabaseHelper get accessor
		/// <summary>
		/// Get an instance of the PropertyDatabaseHelper
		/// </summary>
		private PropertyDatabaseHelper propertyDatabaseHelper
		{
			get
			{
				if (m_propDbHelper == null)
				{
					m_propDbHelper = new PropertyDatabaseHelper(m_session);
				}
				return m_propDbHelper;
			}
		}
		#endregion
 		
		#region public ScreenName field
		/// <summary>
		/// Uniform screen name used to create an instance of this class.
		/// Made public to assist with audit logic in AuditManager class.
		/// </summary>
		public string ScreenName = "UNKNOWN";
		#endregion
		
		#region Retrieval Methods
		// ===============================================================================================
		// =============================  Retrieval Methods  =============================================
		// ===============================================================================================

		/// <summary>
		/// Retrieves an existing DcApplicationRecord by its reference value
		/// </summary>
		/// <param name="strRefVal">The reference value of the application to retrieve</param>
		/// <returns>An instance of DcApplication or null if the record does not exist.</returns>
		/// <exception cref="ArgumentException">Reference Value must be specified</exception>
		/// <exception cref="ArgumentOutOfRangeException">The length of the RefVal exceeds the system maximum.</exception>
		[Obsolete("This method has been superseded by an equivalent method using technical keys", false)]
		public DcApplication GetDcApplicationByReferenceValue(string strRefVal)
		{
			// Blank and overlong references are rejected before any query runs; the column holds
			// at most 20 characters.
			if (StringUtils.StringIsNullOrEmpty(strRefVal))
			{
				throw new ArgumentException("No Reference Value was specified.  Application retrieval cancelled.", "strRefVal");
			}
			if (strRefVal.Length > 20)
			{
				throw new ArgumentException("Reference Value has a a maximum length of 20 characters.", "strRefVal");
			}

			// The lookup may match several rows; only the first row returned is used.
			DcApplication[] appsRetrieved = getDCApplications("REFVAL", strRefVal);

			if (appsRetrieved.Length > 0)
			{
				return appsRetrieved[0];
			}
			return null;
		}

		/// <summary>
		/// Retrieves an existing DcApplicationRecord by its internal unique application key
		/// </summary>
		/// <param name="strKeyVal">The internal application key of the application to retrieve</param>
		/// <returns>An instance of DcApplication or null if the record does not exist.</returns>
		/// <exception cref="ArgumentException">Application Key Value must be specified</exception>
		/// <exception cref="ArgumentOutOfRangeException">The length of the KeyVal exceeds the system maximum.</exception>
		public DcApplication GetDcApplicationByTechnicalKey(string strKeyVal)
		{
			if (StringUtils.StringIsNullOrEmpty(strKeyVal))
			{
				throw new ArgumentException("No Key Value was specified.  Application retrieval cancelled.", "strKeyVal");
			}
			if (strKeyVal.Length > 13)
			{
				throw new ArgumentException("Application Key value has a maximum length of 13 characters.", "strKeyVal");
			}

			DcApplication[] appsRetrieved = getDCApplications("KEYVAL", strKeyVal);

			if (appsRetrieved.Length > 0)
			{
				return appsRetrieved[0];
			}
			return null;
		}

		/// <summary>
		/// Retrieves existing DcApplicationRecords by the user's own record reference value
		/// </summary>
		/// <param name="strAltRef">The user's own reference that existing applications being retrieved refer to</param>
		/// <returns>An array of DcApplication instances or an empty array (length = 0) if no records were found.</returns>
		/// <exception cref="ArgumentOutOfRangeException">The length of the Alternative Reference exceeds the system maximum.</exception>
		public DcApplication[] GetDcApplicationsByAlternativeReference(string strAltRef)
		{
			if (StringUtils.StringIsNullOrEmpty(strAltRef))
			{
				throw new ArgumentException("No Alternative Reference was specified.  Application retrieval cancelled.", "strAltRef");
			}
			if (strAltRef.Length > 40)
			{
				throw new ArgumentException("Alternative Reference value has a maximum length of 40 characters.", "strAltRef");
			}

			return getDCApplications("ALTREF", strAltRef);
		}

		/// <summary>
		/// Retrieves existing DcApplicationRecords by the agent's reference
		/// </summary>
		/// <param name="agentApplicantReference">The agent's reference value</param>
		/// <returns>An array of DcApplication instances or an empty array (length = 0) if no records were found.</returns>
		/// <exception cref="ArgumentOutOfRangeException">The length of the Agent Reference exceeds the system maximum.</exception>
		public DcApplication[] GetDcApplicationsByAgentOrApplicantReference(string agentApplicantReference)
		{
			if (StringUtils.StringIsNullOrEmpty(agentApplicantReference))
			{
				// Unlike the other lookups, an empty reference raises ApplicationException, not
				// ArgumentException.
				throw new System.ApplicationException("No Agent or Applicant reference was specified. Application retrieval cancelled.");
			}
			if (agentApplicantReference.Length > 32)
			{
				throw new ArgumentException("Agent or Applicant Reference value has a maximum length of 40 characters.");
			}

			return getDCApplications("APPAGTREF", agentApplicantReference);
		}

		/// <summary>
		/// Does the work of retrieving existing DcApplicationRecords.
		/// </summary>
		/// <param name="strKeyField">The database field name being searched on e.g. REFVAL</param>
		/// <param name="strKeyValue">the value to match against the database field named by strKeyField</param>
		/// <returns>An empty array if no rows were found, otherwise an array containing one or more rows of type DcApplication</returns>
		private DcApplication[] getDCApplications(string strKeyField, string strKeyValue)
		{
			if (strKeyField == null)
			{ throw new ArgumentNullException("strKeyField"); }
			if (strKeyValue == null)
			{ throw new ArgumentNullException("strKeyValue"); }

			// Apostrophes are escaped before the value is wrapped in quotes, because the value
			// becomes part of the SQL text; wrapping first would escape the delimiting quotes as
			// well.
			strKeyValue = SqlFormatter.EscapeApostrophes(strKeyValue);

			Type objectType = typeof(DcApplication);

			SelectStatement statement = SelectStatementBuilder.BuildStatementWithNewBasicPredicate(objectType, strKeyField, ValueComparisonOperator.Equals, SqlFormatter.WrapStringWithApostrophes(strKeyValue));
			
			ArrayList arrCollection = m_session.RetrieveObjectList(statement, objectType, 200L);

			foreach (DcApplication dcApp in arrCollection)
			{
				// Each application found costs one further retrieval to load its child objects.
				this.m_session.RetrieveAllChildObjectReferences(dcApp, dcApp.GetType());		
			}

			// An empty result gives an empty array, never null.
			return (DcApplication[])arrCollection.ToArray(objectType);
		}

		/// <summary>
		/// Retrieves the status of an existing DcApplicationRecord by its internal unique application key
		/// </summary>
		/// <param name="strKeyValue">The internal application key of the application to retrieve</param>
		/// <returns>The current applications status</returns>
		/// <exception cref="ArgumentException">Application Key Value must be specified</exception>
		/// <exception cref="ArgumentOutOfRangeException">The length of the KeyVal exceeds the system maximum.</exception>
		public CnCodeNameValuePair GetDcApplicationStatusByTechnicalKey(string strKeyValue)
		{
			// A missing application raises RecordDoesNotExistException here instead of returning
			// null; argument errors from the key lookup pass straight through.
			DcApplication dcApplication = GetDcApplicationByTechnicalKey(strKeyValue);
			if (dcApplication != null)
			{
				CnCodeNameValuePair status = new CnCodeNameValuePair();
				status.CodeValue = dcApplication.ApplicationStatus;
				status.CodeText  = dcApplication.ApplicationStatus_Text;
				return status;
			}

			throw new RecordDoesNotExistException("The requested DcApplication record does not exist.");
		}
		#endregion
		
		#region Create Application Methods
		// ===============================================================================================
		// ==============================  CREATE Methods  ===============================================
		// ===============================================================================================

		/// <summary>
		/// Creates a new Development Control application based on information supplied in the DcApplication class instance
		/// </summary>
		/// <param name="dcApp">An instance of DcApplication containing information about the application we wish to create</param>
		/// <param name="xpPayment">Details of any amount received for the curent application</param>
		/// <returns>The key value of the application just created</returns>
		/// <exception cref="MissingRequiredFieldException">An exception is raised when a required field has not been set by the calling code</exception>
		public string CreateDcApplication(DcApplication dcApp, AmountsReceived xpPayment)
		{
			// wrap this new application into a transaction.

			m_session.BeginTransaction();
			
			// The order matters. The property link can fill the Address that validation requires.
			// Key generation sets ReceivingOfficer, which validation checks, and the
			// ApplicationKeyValue that the payment, constraint, consultation, contact and EIA rows
			// all point to.
			try
			{
				// Build a link to the property database data...
				buildPropertyDatabaseLink(dcApp);

				//	Values that need to be set before validation occurs

				//		Create the primary key values
				populateApplicationValuesForInsert(dcApp);

				//		Perform the validation of new application record
				validateNewApplication(dcApp, xpPayment);

				//		Populate config values used by post-insert code
				populateCnInitialValues(dcApp);

				// synchronise the application with property data using the PropertyPlanningDataManager
				PropertyPlanningDataManager.SynchroniseApplicationWithPropertyData(this.m_session, dcApp);

				//	Create the central payment records for the application fee
				generateCentralPaymentRecords(dcApp, xpPayment);
							
				// The application row is inserted only after the payment records, so
				// CentralPaymentsTechnicalKey is saved with it.
				m_session.InsertObject(dcApp);

				// Now we can use the newly created DCApplication to trigger generic post-insert operations
				DcPropertyConstraint[] arrDcConstraints = generateDcPropertyConstraints(dcApp.ApplicationKeyValue, dcApp.PropertyKeyVal);

				//		Create the consultation records
				generateConsultees(dcApp, arrDcConstraints);
				// The flag that a consultation sets comes after the insert above: it is saved here.
				if (dcApp.PerformanceIndicatorFlag == "X")
				{
					m_session.UpdateObject(dcApp);
				}

				// A contact failure is rethrown as UniformException, and the catch below still
				// rolls back the whole application.
				this.InsertContactDetails(dcApp);

				// see if we need to generate EIA-related records
				this.generateEiaDetailsAndDiaryItem(dcApp);

				// Next, log the creation of this new application
				ApplicationLogManager.GenerateApplicationLog(dcApp, true, m_session);

				// Now generate an Auditing Record
				AuditManager.SaveAuditRecord(dcApp, this.ScreenName, this.m_authCred.CurrentUniformUser.Name, AuditActionType.Insert, m_session);

				// 	Now that validation has completed without exception commit the transaction
				m_session.CommitTransaction();
				// Logged only once the commit has succeeded.
				ProcessScopedLog.Info("A new DcApplication record (KEYVAL: " + dcApp.ApplicationKeyValue + ") has been created.");

				return dcApp.ApplicationKeyValue;
			}
			catch (Exception)
			{
				// Any failure at any step, validation included, rolls back every row written so
				// far. The bare throw keeps the original exception and stack trace.
				ProcessScopedLog.Warn("An error occured during the creation of a new DcApplication record.  The transaction has been aborted.");

				m_session.RollbackTransaction();
				throw;
			}												
		}

		/// <summary>
		/// Adds a neighbour consultation to a DCApplication
		/// </summary>
		/// <param name="dcApplication">The DCApplication being modified</param>
		/// <param name="consultation">The neighbour consultation to be added</param>
		/// <returns>The TechnicalKey of the neighbour consultation just created</returns>
		public string AddNeighbourConsultation(DcApplication dcApplication, NeighbourConsultation consultation)
		{
			// Validate parameters...
			if (dcApplication == null)
				throw new ArgumentNullException("dcApplication", "An existing DcApplicaton must be supplied");

			if (consultation == null)
				throw new ArgumentNullException("consultation", "A valid NeighbourConsultation object must be supplied");

			// OK, lets do the work...
			m_session.BeginTransaction();
			try
			{
				// Values are populated before validation, and the parent row is inserted before
				// its children, all in one transaction.
				consultation.PopulateValuesForInsert(dcApplication, this.m_session, this.m_authCred);
				consultation.ValidateForInsert(m_session);

				m_session.InsertObject(consultation);
				consultation.InsertChildObjects(m_session);

				m_session.CommitTransaction();

				return consultation.TechnicalKey;
			}
			catch (Exception ex)
			{
				ProcessScopedLog.Error("An error occurred adding a new neighbour consultation record", ex);
				m_session.RollbackTransaction();
				throw;
			}
		}

		#region Create Helper Methods
		// ================================  CREATE Helper Methods  ==============================================


		private void buildPropertyDatabaseLink(DcApplication newDcApplication)
		{
			// The UPRN is checked against the property database. When no property matches, both
			// UPRN and PropertyKeyVal are cleared, so later steps skip all property-based work.
			// Map coordinates supplied by the caller are kept; only null ones are filled.
			PropertyDatabaseLinkValidator validator = new PropertyDatabaseLinkValidator(m_session);

			Blpu retrievedBlpu = validator.ValidateUprn(newDcApplication.UPRN, "DC");

			if (retrievedBlpu != null)
			{
				newDcApplication.PropertyKeyVal = retrievedBlpu.KeyVal;

				if (newDcApplication.MapEastings == null)
				{
					newDcApplication.MapEastings = retrievedBlpu.MapEast;
				}
				if (newDcApplication.MapNorthings == null)
				{
					newDcApplication.MapNorthings = retrievedBlpu.MapNorth;
				}
			}
			else
			{
				// No matching property was found, so clear the UPRN link
				ProcessScopedLog.Debug("Setting DCApplication UPRN and BlpuTechnicalKey to null.");
				newDcApplication.UPRN = null;
				newDcApplication.PropertyKeyVal = null;
			}

			// Address checks run only while a UPRN is still linked.
			if (newDcApplication.UPRN != null)
			{
				//  First verify that the address matches the UPRN
				if (StringUtils.StringIsNullOrEmpty(newDcApplication.Address))
				{
					// A blank address is filled from the property, so a caller can supply just a
					// UPRN and still pass the Address check in validation.
					newDcApplication.Address = propertyDatabaseHelper.GetBestMatchingLpiAddress(newDcApplication.UPRN);
				}
				else
				{
					AddressUprnPairValidationResult addressValResult = validator.ValidateAddressUprnPair(newDcApplication.UPRN, newDcApplication.Address);

					if (!addressValResult.AddressUprnPairIsValid)
					{
						// Discarding the UPRN leaves PropertyKeyVal set, so parish, ward and
						// constraints below still come from the matched property.
						if (addressValResult.DiscardUprn)
						{
							ProcessScopedLog.Debug("Setting DCApplication UPRN to null.");
							newDcApplication.UPRN = null;
						}
						if (addressValResult.ReplaceAddress)
						{
							ProcessScopedLog.Debug("Setting DCApplication Address to \"" + addressValResult.ReplacementAddress +"\".");
							newDcApplication.Address = addressValResult.ReplacementAddress;
						}
					}
				}

				if (newDcApplication.PropertyKeyVal != null)
				{
					//	Then if we have a property link use it to populate
					//	Parish and Ward.
					BlpuAdditionalInfo blpuAdditionalInfo = propertyDatabaseHelper.GetBlpuAdditionalInfo(newDcApplication.PropertyKeyVal);
					// Parish and ward keep their supplied values when the property has no
					// additional info.
					if (blpuAdditionalInfo != null)
					{
						newDcApplication.Parish = blpuAdditionalInfo.ParishCode;
						newDcApplication.Ward = blpuAdditionalInfo.WardCode;
					}
				}
			}
		}

		/// <summary>
		/// Populates technical key and any other calculated values that are required for the creation of a new
		/// data row representing an instance of the DcApplication class.
		/// </summary>
		/// <param name="newDcApplication">The new (empty) instance of DcApplication whose business key 
		/// fields have been populated with technical key values.</param>
		/// <exception cref="MissingRequiredFieldException">An exception is thrown if the calling code fails to set all required attributes.</exception>
		private void populateApplicationValuesForInsert(DcApplication newDcApplication)
		{
			CounterName ctrName;

			// The configured counter is used only when the override flag is on and the counter has
			// both a name and a syntax; otherwise a warning is logged.
			if (dcConfigurationSettings.OverrideRefvalGeneration && dcConfigurationSettings.CounterSettings != null)
			{
				ctrName = dcConfigurationSettings.CounterSettings;

				if (!StringUtils.StringIsNullOrEmpty(ctrName.CntrName) && !StringUtils.StringIsNullOrEmpty(ctrName.RefValSyntax))
				{
					newDcApplication.ReferenceValue = GALRENO.CentralServices.ReferenceValueGenerator.MakeNewUniformReferenceValue(m_session, ctrName, newDcApplication);
					ProcessScopedLog.Info("Reference value generation overriden in config, set to : " + newDcApplication.ReferenceValue);
				}
				else
				{
					ProcessScopedLog.Warn("OverrideRefvalGeneration was set to true but no valid counter set in config file, override ignored");
				}
			}
			
			
			// This must run before any dependent record is built, because child rows copy
			// ApplicationKeyValue.
			GALRENO.CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(newDcApplication, m_session, m_authCred.CurrentUniformUser);

            // With no officer code for the user, the caller's ReceivingOfficer is left as it was.
            if (this.m_authCred.CurrentUniformUser.OfficerCode != null)
            {
			    newDcApplication.ReceivingOfficer = this.m_authCred.CurrentUniformUser.OfficerCode;
            }

			// These overwrite whatever the caller set. The received date later anchors the EIA
			// screening target.
			newDcApplication.U_VERSION = "!";
			newDcApplication.ApplicationStatus = "REC";
			newDcApplication.DateApplicationReceived = DateTime.Now;

			// Starting at zero, not null, means the total, net gain and density are worked out
			// even when no unit counts are given. For example, 2 bungalows, 10 flats and null
			// houses and sheltered give 12.
			newDcApplication.TotalNumberNewResidentialUnits = 0;

			if (!newDcApplication.NumberOfNewBungalows.IsNull)
			{
				newDcApplication.TotalNumberNewResidentialUnits += newDcApplication.NumberOfNewBungalows;
			}
			if (!newDcApplication.NumberOfNewFlats.IsNull)
			{
				newDcApplication.TotalNumberNewResidentialUnits += newDcApplication.NumberOfNewFlats;
			}
			if (!newDcApplication.NumberOfNewHouses.IsNull)
			{
				newDcApplication.TotalNumberNewResidentialUnits += newDcApplication.NumberOfNewHouses;
			}
			if (!newDcApplication.NumberOfNewSheltered.IsNull)
			{
				newDcApplication.TotalNumberNewResidentialUnits += newDcApplication.NumberOfNewSheltered;
			}

			if (!newDcApplication.TotalNumberNewResidentialUnits.IsNull)
			{
				if (!newDcApplication.NumberOfHousesDemolished.IsNull)
				{
					// The result can go negative. For example, 12 new units with 3 demolished
					// gives 9, while 0 new with 3 demolished gives -3.
					newDcApplication.NetHousingGain = newDcApplication.TotalNumberNewResidentialUnits.Value - newDcApplication.NumberOfHousesDemolished.Value;
				}
				else
				{
					newDcApplication.NetHousingGain = newDcApplication.TotalNumberNewResidentialUnits;
				}
			}

			if (!newDcApplication.SiteAreaMetresSquared.IsNull)
			{
				if (!newDcApplication.TotalNumberNewResidentialUnits.IsNull)
				{
					if (newDcApplication.SiteAreaMetresSquared.Value > 0)
					{
						if (newDcApplication.TotalNumberNewResidentialUnits.Value > 0)
						{
							// A zero area or zero units leaves HousingDensity unset and avoids
							// dividing by zero. For example, 2500 m² is 0.25 ha, and 12 units /
							// 0.25 = 48 per hectare.
							decimal siteAreaInHectares = newDcApplication.SiteAreaMetresSquared.Value / 10000;

							decimal density = newDcApplication.TotalNumberNewResidentialUnits.Value / siteAreaInHectares;
							// Math.Round uses banker's rounding by default, so 48.125 becomes
							// 48.12.
							density = Math.Round(density, 2);

							newDcApplication.HousingDensity = density;
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a set of DCPropertyConstraint records from the constraint records
		/// associated with the property this planning application is linked to.
		/// </summary>
		/// <param name="strDcTechnicalKey">
		/// The unique technical key of the Development Control Application.
		/// </param>
		/// <param name="strPropertyKeyVal">
		/// The key of the property in the property database that this planning
		/// application is synchronised with.
		/// </param>
		private DcPropertyConstraint[] generateDcPropertyConstraints(string strDcTechnicalKey, string strPropertyKeyVal)
		{
			//	Just return if there is no reference to an external dataset.
			if (StringUtils.StringIsNullOrEmpty(strPropertyKeyVal))
			{
				// This returns null, not an empty array, when there is no property link, so
				// callers must check for null.
				return null;
			}

			PropertyConstraint[] arrPropertyConstraints = propertyDatabaseHelper.GetBlpuConstraints(strPropertyKeyVal);
			
			DcPropertyConstraint[] arrDcConstraints = new DcPropertyConstraint[arrPropertyConstraints.Length];
			for (int i = 0; i < arrPropertyConstraints.Length; i++)
			{
				// Create a Development Control Constraint object for each item in array.
				//
					DcPropertyConstraint dcConstraint = new DcPropertyConstraint();

					dcConstraint.DCApplicationTechnicalKey = strDcTechnicalKey;
					// Each copied constraint gets its own key and needs the application key to
					// have been generated already.
					GALRENO.CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(
						dcConstraint, this.m_session, this.m_authCred.CurrentUniformUser);
					dcConstraint.ConstraintCode = arrPropertyConstraints[i].ConstraintType;
					dcConstraint.ConstraintName = arrPropertyConstraints[i].Name;
					dcConstraint.ConstraintStatusCode = arrPropertyConstraints[i].Status;

					// Add the DC constraint to the array.
					arrDcConstraints[i] = dcConstraint;
			}

			if (arrDcConstraints != null && arrDcConstraints.Length > 0)
			{
				// All constraints are inserted in one call, and only when there is at least one.
				m_session.InsertObjects(arrDcConstraints);
			}

			return arrDcConstraints;
		}

		/// <summary>
		/// Generates any outside consultation records required for this application, based on
		/// its application type and the constraints of the linked property.
		/// </summary>
		/// <param name="newDcApplication">The new (empty) instance of DcApplication whose business key 
		/// fields have been populated with technical key values.</param>
		private void generateConsultees(DcApplication newDcApplication, DcPropertyConstraint[] arrDcConstraints)
		{
			// Generate any outside consultee records based on the
			// Application Type and build report record if necessary.
			//
			MatchedValueSet valueSet = InitialValuesGenerator.GetMatchedValueSet(
				m_session, "DCCONSULT", newDcApplication.ApplicationType);
			// Consultees for the application type come first, then one lookup per constraint.
			// Nothing removes duplicates, so a consultee matched twice gets two records.
			if (valueSet != null)
			{					
				createConsultationsFromInitialValueMatchSet(valueSet, newDcApplication);
			}

			// Generate any outside consultee records based on the
			// constraints built for this property.
			//
			if (!StringUtils.StringIsNullOrEmpty(newDcApplication.PropertyKeyVal) && arrDcConstraints != null && arrDcConstraints.Length > 0)
			{
				for (int i=0; i<arrDcConstraints.Length; i++)
				{
					string consultCode = arrDcConstraints[i].ConstraintCode;

					valueSet = InitialValuesGenerator.GetMatchedValueSet(
						m_session, "DCCONSULT2", consultCode);
					if (valueSet != null)
					{
						createConsultationsFromInitialValueMatchSet(valueSet, newDcApplication);
					}
				}
			}
		}

		/// <summary>
		/// Determines whether any consultations are to be created and if so does the work of creating the
		/// records in the database.
		/// </summary>
		/// <param name="consulteeValueSet">InitialValueSet generated from the retrieval of consultation settings</param>
		/// <param name="dcApp">The DCApplication that we are creating consultation records for</param>
		private void createConsultationsFromInitialValueMatchSet(MatchedValueSet consulteeValueSet, DcApplication dcApp)
		{
			if (consulteeValueSet == null)
			{
				return;
			}

			// One consultation is created per matched row; a count of zero creates none.
			int count = consulteeValueSet.RepeatCount;
			for (int j = 0; j < count; j++)
			{
				DcConsultation dcConsultation = new DcConsultation();
						
				//		Generate the primary key values
				GALRENO.CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(
					dcConsultation, this.m_session, this.m_authCred.CurrentUniformUser);
								
				dcConsultation.DCApplicationTechnicalKey = dcApp.ApplicationKeyValue;
				dcConsultation.ConsulteeCode = consulteeValueSet.GetValue(j, "DCCONCODE");
				string letter = consulteeValueSet.GetValue(j, "DCCONLETT");
				string time = consulteeValueSet.GetValue(j, "TIME");

				// Empty strings are treated the same as missing values.
				if (!StringUtils.StringIsNullOrEmpty(letter))
				{
					dcConsultation.LetterCode = letter;
				}
				if (!StringUtils.StringIsNullOrEmpty(time))
				{
					dcConsultation.TimePeriod = time;
				}

				//	If we don't have any attributes then try re-reading default
				//	values from the matched value set (if there is one)...
				if (dcConsultation.LetterCode == null || dcConsultation.TimePeriod == null)
				{
					// Missing values fall back first to the consultee's own defaults, then the
					// letter to STDCN and the time period to the application type default. The
					// extra lookups happen only when a value is still null.
					MatchedValueSet matchedValueSet = GALRENO.CentralServices.CN.InitialValuesGenerator.GetMatchedValueSet(
						m_session, "DCCONLETT", dcConsultation.ConsulteeCode);

					if (dcConsultation.LetterCode == null)
					{	
						letter = matchedValueSet.GetValue(0, "DCCONLETT");
						if (!StringUtils.StringIsNullOrEmpty(letter))
						{
							dcConsultation.LetterCode = letter;
						}
						else
						{
							dcConsultation.LetterCode = "STDCN";
						}
					}
					if (dcConsultation.TimePeriod == null)
					{
						time = matchedValueSet.GetValue(0, "TIME");
						if (!StringUtils.StringIsNullOrEmpty(time))
						{
							dcConsultation.TimePeriod = time;
						}
						else
						{
							GALRENO.CentralServices.CN.MatchedValueSet matchedSet = GALRENO.CentralServices.CN.InitialValuesGenerator.GetMatchedValueSet(
								m_session, "DCAPPL_DEF", dcApp.ApplicationType);

							time = matchedSet.GetValue(0, "Time");
							if (!StringUtils.StringIsNullOrEmpty(time))
							{
								dcConsultation.TimePeriod = time;
							}
						}
					}
				}

				m_session.InsertObject(dcConsultation);				
				// Creating any consultation sets the flag on the application.
				dcApp.PerformanceIndicatorFlag = "X";
			}
		}

		/// <summary>
		/// Populates the neighbour letter, batch print and acknowledgement letter fields based on the 
		/// settings generated by CN on selection of ApplicationType
		/// </summary>
		private void populateCnInitialValues(DcApplication newDcApplication)
		{
			// This runs after validation, so ApplicationType is a checked code. Only the first
			// matched row is read, and batch print is always set to Yes.
			MatchedValueSet valueSet = GALRENO.CentralServices.CN.InitialValuesGenerator.GetMatchedValueSet(m_session, "DCAPPL", newDcApplication.ApplicationType);

			newDcApplication.NeighbourLetterTypeCode = valueSet.GetValue(0, "NEILETT");
			newDcApplication.BatchPrintOfLetterDone = YesNoCharField.Yes;
			newDcApplication.AcknowledgmentLetterCode = valueSet.GetValue(0, "ACKLETT");
		}

		/// <summary>
		/// Applies any required business rules via Validator classes to the new DcApplication.  These validators are responsible in turn for
		/// returning any exception that indicates validation against a business rule failed.
		/// </summary>
		/// <param name="dcApp">The new DcApplication that was created.</param>
		private void validateNewApplication(DcApplication dcApp, AmountsReceived amountsReceived)
		{
			// Address may already have been filled from the property link.
			if (StringUtils.StringIsNullOrEmpty(dcApp.Address))
			{
				throw new MissingRequiredFieldException("Address", "A Site Address must be specified in order to create a new Planning Application.");
			}

			if (StringUtils.StringIsNullOrEmpty(dcApp.ApplicationType))
			{
				throw new MissingRequiredFieldException("ApplicationTypeCode", "An Application Type must be specified in order to create a new Planning Application.");
			}

			if (StringUtils.StringIsNullOrEmpty(dcApp.Proposal))
			{
				throw new MissingRequiredFieldException("Proposal", "A Proposal must be specified in order to create a new Planning Application.");
			}

			if (dcApp.FeeAmount.IsNull)
			{
				throw new MissingRequiredFieldException("FeeAmount", "A Fee Amount must be specified in order to create a new Planning Application.");
			}

			//	Validate all of the appropriate CN values versus the DCAPPTYP standard values list
			CnCodeManager.ValidateCnCodeValueByFieldName(m_session, "DCAPPTYP", dcApp.ApplicationType);
			CnCodeManager.ValidateCnCodeValueByFieldName(m_session, "NLUCLS", dcApp.ProposedMainLandUse);
			CnCodeManager.ValidateCnCodeValueByFieldName(m_session, "NLUCLS", dcApp.ExistingMainLandUse);
			CnCodeManager.ValidateCnCodeValueByFieldName(m_session, "DTYPLETTCO", dcApp.DevelopmentTypeCode);
			CnCodeManager.ValidateCnCodeValueByFieldName(m_session, "DTYPNUMBCO", dcApp.DevelopmentTypeCodeNumber);
			CnCodeManager.ValidateCnCodeValueByFieldName(m_session, "LISBGDE", dcApp.ListedBuildingGrade);
			// The payment method is checked only when a payment object is supplied.
			if (amountsReceived != null)
			{
				CnCodeManager.ValidateCnCodeValueByFieldName(m_session, "XPPAYMTYPE", amountsReceived.PaymentMethod);
			}

			// Both officers are checked against the DC team.
			CnOfficerCodeManager.ValidateCnOfficerCodeValueByTeamCode(m_session, "DC", dcApp.CaseOfficer);
			CnOfficerCodeManager.ValidateCnOfficerCodeValueByTeamCode(m_session, "DC", dcApp.ReceivingOfficer);
		}
		
		/// <summary>
		/// Creates and inserts the basic Amounts Due / Payments audit records so that primary
		/// accounting of this application is performed by the central payment functions
		/// </summary>
		/// <param name="dcApp">Newly created DCApplication</param>
		/// <param name="amountsReceived">Data relating to payment already made for fees</param>
		private void generateCentralPaymentRecords(DcApplication dcApp, AmountsReceived amountsReceived)
		{
			if (dcApp.FeeAmount.IsNull)
				throw new UniformException("A Planning Fee amount must be specified.");

			decimal amountDue = dcApp.FeeAmount.Value;
			decimal amountReceived;
			
			// A null payment object or a null amount counts as zero received.
			if (amountsReceived != null && !amountsReceived.AmountReceived.IsNull)
			{
				amountReceived = amountsReceived.AmountReceived.Value;
			}
			else
			{
				amountReceived = 0;
			}
			
			AmountsDue newAmountsDue = new AmountsDue();
			newAmountsDue.TechnicalKeyValue = GALRENO.CentralServices.TechnicalKeyGenerator.GenerateTechnicalKeyValue(this.m_authCred.CurrentUniformUser, m_session);
			newAmountsDue.LinkKeyValue = dcApp.ApplicationKeyValue;
			newAmountsDue.SubSys = "DC";
			newAmountsDue.Description = "Development Control Application Fees";
			newAmountsDue.NetAmount = amountDue;
			newAmountsDue.TotalAmount = amountDue;
			newAmountsDue.AmountDue = amountDue;
			// VAT is always zero. For example, a fee of 462.00 with 100.00 received leaves a
			// balance of 362.00; an overpayment gives a negative balance.
			newAmountsDue.Balance = amountDue - amountReceived;
			newAmountsDue.VatAmount = 0;
			newAmountsDue.VatRate = 0;
			// This first audit is taken before TotalReceived is set, so it records the amount due
			// alone.
			PaymentsAudit auditRecord = newAmountsDue.CreatePaymentsAudit(this.m_session, this.m_authCred);

			//		Check we can persist before going any further...
			m_session.InsertObject(auditRecord);

			// A zero or negative amount received writes no second audit.
			if (amountReceived > 0)
			{
				//			Record the amount received and write a further Payment Audit for it.
				newAmountsDue.TotalReceived = amountReceived;
				auditRecord = newAmountsDue.CreatePaymentsAudit(this.m_session, this.m_authCred);
				m_session.InsertObject(auditRecord);
			}

			// The amounts-due row is inserted before the payment, whose ParentKeyValue points to
			// it.
			m_session.InsertObject(newAmountsDue);

			//	Now persist the payment record and its audit if we have one
			if (amountsReceived != null)
			{
				amountsReceived.TechnicalKeyValue = GALRENO.CentralServices.TechnicalKeyGenerator.GenerateTechnicalKeyValue(this.m_authCred.CurrentUniformUser, m_session);
				amountsReceived.ParentKeyValue = newAmountsDue.TechnicalKeyValue;
				m_session.InsertObject(amountsReceived);
			
				auditRecord = amountsReceived.CreatePaymentsAudit(this.m_session, this.m_authCred);
				m_session.InsertObject(auditRecord);
			}

			// This is set before the application row is inserted, so the link is persisted with
			// it.
			dcApp.CentralPaymentsTechnicalKey = newAmountsDue.TechnicalKeyValue;
		}

        public void generateEiaDetailsAndDiaryItem(DcApplication dcApp)
        {
            MatchedValueSet valueSet = InitialValuesGenerator.GetMatchedValueSet(
                    m_session, "DCAPPL_EIA", dcApp.ApplicationType);

            // The first value of the first matched row is the screening period. A null value means
            // no EIA records are created.
            string targetOffset = valueSet.GetValue(0, 0);

            if (targetOffset != null)
            {
                // We can only do this (besically generate an EIA Entry and a Diary Item) if we have all the values we need
                DcEiaDetails eiaDetails = new DcEiaDetails();
                
                // Populate the EIA Details screen skeleton with initial screening opinion target
                eiaDetails.DCApplicationTechnicalKey = dcApp.ApplicationKeyValue;
              
                // Set the Screening target to the configured period after the 'Application Received' date
                DateTime targetDate = GALRENO.CentralServices.ProgressCalculator.AddPeriodToDate(dcApp.DateApplicationReceived.Value, targetOffset, m_session.DatabaseID);
                // The target is measured from DateApplicationReceived, which is set during key
                // population.
                eiaDetails.ScreeningOpinionTargetDate = targetDate;
                
                // Create the EIA Details Record
                m_session.InsertObject(eiaDetails);

                // Create the skeleton diaryitem
                GALRENO.CentralServices.CN.CNDiaryItem diaryItem = new GALRENO.CentralServices.CN.CNDiaryItem();
                GALRENO.CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(
                    diaryItem, this.m_session, this.m_authCred.CurrentUniformUser);

                //	Populate all values that are supplied and/or validated.
                diaryItem.CaseNo = dcApp.ApplicationKeyValue;
                // For example, application key 00123 gives diary key "DC5-00123".
                diaryItem.DiaryKey = "DC5-" + dcApp.ApplicationKeyValue;
                diaryItem.CasSys = "DC";
                diaryItem.DiaryItemDate = targetDate;
                diaryItem.OfficerCode = dcApp.ReceivingOfficer;
                diaryItem.Occupier = dcApp.ApplicantName;
                diaryItem.Address = dcApp.Address;
                diaryItem.CreatedBy = "SYSTEM";
                diaryItem.Comments = "EIA Screening Opinion Target";

                // Create the EIA Related Diary Item
                m_session.InsertObject(diaryItem);
            }
        }

        /// <summary>
        /// Each contact gets its own key and the application as parent. Any failure is wrapped in
        /// UniformException with the original as inner exception, and contacts already inserted are
        /// rolled back by the caller.
        /// </summary>
        private void InsertContactDetails(DcApplication newDCApplication)
        {
			if (newDCApplication.ApplicantContactDetails != null)
			{
				try
				{
					foreach (DCContact contact in newDCApplication.ApplicantContactDetails)
					{
						GALRENO.CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(contact, this.m_session, this.m_authCred.CurrentUniformUser);
						contact.ParentTechnicalKey = newDCApplication.ApplicationKeyValue;
						this.m_session.InsertObject(contact);
					}
				}
				catch (Exception ex)
				{
					ProcessScopedLog.Error("An Error occurred while attmepting to record Applicant contact details", ex);
					throw new UniformException("An Error occurred while attmepting to record Applicant contact details", ex);
				}
			}
        }
				
		#endregion
		#endregion
      #region IDisposable Implementation
      private bool m_bDisposed = false;

      /// <summary>
      /// The finalizer passes false, so the session is never touched from the finalizer thread.
      /// </summary>
      ~DcManager()
      {
         InternalDispose(false);
      }

      public void Dispose()
      {
         InternalDispose(true);
         System.GC.SuppressFinalize(this);
      }

      protected void InternalDispose(bool disposing)
      {
         if (!m_bDisposed)
         {
            if (disposing)
            {
               // The session is disposed even when it was supplied through the constructor, so the
               // caller must not reuse it after Dispose.
               m_session.Dispose();
            }
         }

         // Later calls to Dispose do nothing.
         m_bDisposed = true;
      }
    #endregion
  }

}
