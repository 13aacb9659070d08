/*
 * Holds one development control application as a flat record of code and text pairs, nullable
 * dates, yes/no and true/false flags, and nullable decimals. Each one is exposed through a get/set
 * property that reads or writes a single backing field, with no validation, conversion or side
 * effect. Because setting a property computes nothing, callers can populate the object in any
 * order. Explicit interface members give shared services the audit identity (a fixed entity name,
 * the technical key and the reference), an application log item, and a link from the application
 * to its property. The two log methods read property values at the moment they are called, so they
 * reflect only what has already been set.
 */
using System.Collections;
using System.Xml.XPath;
using GALRENO.CentralServices.CN;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using NullableTypes;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// The DcApplication type is an application to Development Control that is related to a given property.
	/// It originates as an incoming planning application enquiry from the customer.
	/// 
	/// Typically, a DcApplication is related to a single property. One enquirer (a
	/// NameReference of type Applicant) is involved in each application submission
	/// There can also be an agent specified for the applicant. 
	/// </summary>

	public class DcApplication : IAuditable, IGeneratesApplicationLog, IHasRowLevelAuditing
	{
		
		#region private member variables

		/// <summary>
		/// Backs ApplicationKeyValue. That property also supplies the audit unique identifier and
		/// the KeyVal of both the log item and the property link, so all three identify the
		/// application by this one value.
		/// </summary>
		private string mApplicationTechnicalKey;
		/// <summary>
		/// Backs the public ReferenceValue property. Through that property it feeds both
		/// IAuditable.ReferenceValue and the RefVal of the log item.
		/// </summary>
		private string mReferenceValue;
		
		/// <summary>
		/// Many attributes are stored as a code field paired with a text field, such as type,
		/// status, parish, ward and the officers. The two halves are set independently and nothing
		/// here keeps a text in step with its code, so whoever loads or changes a code must set the
		/// matching text as well.
		/// </summary>
		private string mApplicationTypeCode;
		private string mApplicationTypeText;
		/// <summary>
		/// Exposed as ApplicationStatus. The log item's Status is copied from this code, not from
		/// the text.
		/// </summary>
		private string mStatusCode;
		private string mStatusText;
		
		/// <summary>
		/// Exposed as PropertyKeyVal. GetApplicationPropertyLink copies it into the link's
		/// PropertyKeyVal, which ties the application to its property record.
		/// </summary>
		private string mBlpuTechnicalKey;
		private string mUprn;
		private string mAddress;
		/// <summary>
		/// Map coordinates are held as strings, so no numeric range or format is checked here. Any
		/// parsing is left to the code that reads them.
		/// </summary>
		private string mMapEast;
		private string mMapNorth;
		/// <summary>
		/// TrueFalseCharField and YesNoCharField are two separate flag types. Each property returns
		/// the same type as its field, so callers must use the type declared for each flag.
		/// </summary>
		private TrueFalseCharField mPreApplicationFlag;
		/// <summary>
		/// Dates use NullableDateTime so that an unset date stays distinct from a real one.
		/// GetApplicationLogItem checks IsNull before it reads Value.
		/// </summary>
		private NullableDateTime mDateClosed;
		private string mPreApplicationStatusCode;
		private string mPreApplicationStatusText;
		
		private string mPreApplicationTechnicalKey;
		private string mParishCode;
		private string mParishName;
		private string mWardCode;
		private string mWardName;
		private string mListedBuildingGrade;
		private string mListedBuildingGradeText;
		/// <summary>
		/// Fields declared without an access modifier, like this one and the many below, are
		/// private by default in C#, just as if they were marked private.
		/// </summary>
		string mApplicantFullName;
		string mApplicantTitle;
		string mApplicantForenames;
		string mApplicantSurname;
		string mApplicantAddress;
		/// <summary>
		/// An untyped ArrayList. The property returns and stores this reference as it is, so a
		/// caller that adds to or clears the returned list changes this object's contact details.
		/// The field stays null until something assigns it.
		/// </summary>
		private System.Collections.ArrayList mApplicantContactDetails;
		string mEnquirerNotes;
		private string mAgentCode;
		private string mAgentAddress;
		string mAgentApplicationReference;
		string mAgentFullName;
		string mAgentTitle;
		string mAgentForenames;
		string mAgentSurname;
		string mAgentPhoneNumber;
		/// <summary>
		/// Despite the Code suffix, this holds a YesNoCharField. It is exposed as
		/// AgencyConsultation.
		/// </summary>
		private YesNoCharField mAgencyConsultationCode;
		
		private string mCommitteeRequestedByCode;
		private string mCommitteeRequestedByText;
		private string mReceivingOfficerCode;
		private string mReceivingOfficerName;
		private string mAgendaItemNumber;
		private string mPreviousAgendaItem;
		private YesNoCharField mConflictWithStatutoryConsultees;
		private string mPerformanceIndicatorFlag;
		/// <summary>
		/// Exposed as EightWeekDate. Several date fields here are exposed under property names that
		/// differ from the field names, so trace a value by its field when following where it ends
		/// up.
		/// </summary>
		NullableDateTime mEightWeekTargetDate;
		NullableDateTime mDecisionTargetDate;
		NullableDateTime mDateofCommittee;
		NullableDateTime mDateAdvertAppeared;
		NullableDateTime mDateApplicationReceived;
		NullableDateTime mDateApplicationAcknowledged;
		NullableDateTime mDateApplicationValid;
		NullableDateTime mDecisionDate;
		NullableDateTime mDateMostRecentAmendment;
		NullableDateTime mDateDraftDecisionIssued;
		NullableDateTime mDateApplicationReturned;
		NullableDateTime mDateDecisionIssued;
		NullableDateTime mDateNotifiedInvalid;
		NullableDateTime mDateClockStarted;
		NullableDateTime mDateClockStopped;
		NullableDateTime mDateAppealLodged;
		NullableDateTime mDateAppealDetermined;
		string mAppealTechnicalKey;
		private string mAppealDecisionCode;
		private string mAppealDecisionText;
		private string mAppealStatusCode;
		private string mAppealStatusText;
		private string mAppealOfficerCode;
		private string mAppealOfficerName;
		
		NullableDateTime mDateConsultTimeExpires;
		NullableDateTime mDateNeighbourConsultationExpires;
		NullableDateTime mDateSiteNoteConsultationExpiry;
		NullableDateTime mDateStandardConsultationExpiry;
		NullableDateTime mDateWeeklyListExpiry;
		NullableDateTime mDateOfLastBatch;
		NullableDateTime mDateObjectionsPrinted;
		NullableDateTime mDatePermissionExpires;
		NullableDateTime mDateOfPreviousCommittee;
		NullableDateTime mDateLatestRefund;
		NullableDateTime mTargetReportDate;
		NullableDateTime mDateTempPermissionExpires;
		NullableDateTime mDatePhotographTaken;
		NullableDateTime mDateOfSiteVisit;
		NullableDateTime mDateSiteNoticeLastPrnt;
		NullableDateTime mDateOfCouncillorExpiry;
		NullableDateTime mTargetCommitteeDate;
		NullableDateTime mDateLastPrinted;
		NullableDateTime mDateOfLastInclusionOnList;
		NullableDateTime mDateRenewalInvitationSent;
		NullableDateTime mDateSiteNoticePosted;
		NullableDateTime mRecommendedDateTempPermissionExpires;
		NullableDateTime mDateOnWeeklyList;
		NullableDateTime mDateOfOverallExpiry;
		NullableDateTime mDateOfIntervention;
		NullableDateTime mDateOfRecommendation;
		NullableDateTime mRevisedExpiryDate;
		
		string mEiaRequestedByCode;
		string mEiaRequestedByText;
		NullableDateTime mEiaDate;
		NullableDateTime mEiaReceivedOn;
		TrueFalseCharField mEiaRequired;
		string mEiaScheduleCode;
		string mEiaScheduleText;
		private string mAreaTeamCode;
		private string mAreaTeamText;
		private string mActualDecisionCode;
		private string mActualDecisionText;
		private string mDecisionTypeCode;
		private string mDecisionTypeText;
		private YesNoCharField mIssueDraftDecision;
		/// <summary>
		/// There are two development-type pairs. This PS2 pair backs DevelopmentTypeCodeNumber and
		/// DevelopmentTypeCodeNumberText. The Ps2Letter pair declared further down backs
		/// DevelopmentTypeCode and DevelopmentTypePs2LetterText, so DevelopmentTypeCode does not
		/// read this field.
		/// </summary>
		private string mDevelopmentPS2TypeCode;
		private string mDevelopmentPS2TypeText;
		private string mExpectedDecisionLevelCode;
		private string mExpectedDecisionLevelText;
		/// <summary>
		/// The main central payments key and reference are kept apart from
		/// mAdvertCentralPaymentsTechnicalKey, which has its own property. Setting one does not
		/// touch the other.
		/// </summary>
		private string mCentralPaymentsTechnicalKey;
		private string mCentralPaymentsReference;
		/// <summary>
		/// Fees, counts and areas are NullableDecimal, so a missing figure stays distinct from
		/// zero. Nothing in this class rejects negative or fractional values.
		/// </summary>
		NullableDecimal mFeeRequired;
		private NullableDecimal mNumberOfHabitableRooms;
		NullableDecimal mHgvParkSpacesProposed;
		private NullableDecimal mNewHousingDensity;
		private NullableDecimal mMainLandUseArea;
		string mNeighbourLetterTypeCode;
		string mNeighbourLetterTypeText;
		YesNoCharField mBatchPrintOfLetterDone;
		private NullableDecimal mNumberOfNewBungalows;
		private NullableDecimal mNumberOfNewFlats;
		NullableDecimal mFloorSpaceInNewDevelopment;
		private NullableDecimal mNumberOfNewHouses;
		private NullableDecimal mNumberOfNewJobs;
		private NullableDecimal mNumberOfNewShelteredResidences;
		private string mProposedMainLandUseCode;
		private string mProposedMainLandUseText;
		private string mCaseOfficerCode;
		private string mCaseOfficerName;
		private string mEnvironmentalAssessmentPs1Code;
		private string mEnvironmentalAssessmentPs1Text;
		private string mProposal;
		string mClockStoppedReasonCode;
		string mClockStoppedReasonText;
		private string mReasonNoDecisionCode;
		private string mReasonNoDecisionText;
		private string mRecommendedDecisionCode;
		private string mRecommendedDecisionText;
		private string mRecommendationAcceptedCode;
		private string mRecommendationAcceptedText;
		private YesNoCharField mRequestForCommittee;
		private string mRevisedApplicationTypeCode;
		private string mRevisedApplicationTypeText;
		private NullableDecimal mSiteArea;
		NullableDecimal mTotalJobs;
		NullableDecimal mTotalResidentialUnitsCreated;
		YesNoCharField mWeeklyListReadvertFlagCode;
		private YesNoCharField mIssueDecisionNotice;
		private YesNoCharField mPrintSiteNotice;
		private string mDistrictOfficeCode;
		private string mDistrictOfficeText;
		string mLocalLibraryCode;
		string mLocalLibraryText;
		private YesNoCharField mIncludedOnDelegateList;
		private YesNoCharField mCouncilInterestInLand;
		private string mAlternativeReference;
		string mAcknowledgmentLetterCode;
		string mAcknowledgmentLetterText;
		private YesNoCharField mParishCouncilObjection;
		private string mApplicationLevelCode;
		private string mApplicationLevelText;
		private string mDepartureLevelCode;
		private string mDepartureLevelText;
		private string mReportCode;
		private string mReportText;
		private string mPoliciesCode;
		private string mPoliciesText;
		private string mRepresentationsCode;
		private string mRepresentationsText;
		private string mConclusionsCode;
		private string mConclusionsText;
		private string mReasonForAmendmentCode;
		private string mReasonForAmendmentText;
		string mWeeklyListNumber;
		TrueFalseCharField mWeeklyListInc;
		string mWhyDecisionDelayedCode;
		string mWhyDecisionDelayedText;
		private string mInvalidityLetterCode;
		private string mInvalidityLetterText;
		TrueFalseCharField mInvalidityReasonsExist;
		YesNoCharField mDecidedToIntervene;
		private YesNoCharField mConditionalConsentGiven;
		private string mRecommendingOfficerCode;
		private string mRecommendingOfficerName;
		private string mAdvertCentralPaymentsTechnicalKey;
		NullableDecimal mAdvertFee;
		private YesNoCharField mLegalAgreement;
		private YesNoCharField mDepartureFromStructurePlan;
		private string mOfficerAgreeingRecommendationCode;
		private string mOfficerAgreeingRecommendationName;
		/// <summary>
		/// The letter-code pair for development type, exposed as DevelopmentTypeCode and
		/// DevelopmentTypePs2LetterText.
		/// </summary>
		private string mDevelopmentTypePs2LetterCode;
		private string mDevelopmentTypePs2LetterText;

		NullableDateTime mDateOfConstruction;
		string mMapReference;
		string mPropertyTypeCode;
		string mPropertyTypeText;
		string mPropertyStatusCode;
		string mPropertyStatusText;
		
		string mExistingMainLandUseCode;
		string mExistingMainLandUseText;
		/// <summary>
		/// Exposed as AreaOfProperty. It is separate from mSiteArea, which is exposed as
		/// SiteAreaMetresSquared.
		/// </summary>
		private NullableDecimal mAreaOfProperty;
		string mListedBuildingReference;
		NullableDecimal mCarParkSpacesProposed;
		string mClassifiedRoadNo1;
		YesNoCharField mClassifiedRoad;
		NullableDecimal mCarParkSpacesExisting;
		NullableDecimal mHgvParkSpacesExisting;
		string mClassifiedRoadNo2;
		NullableDecimal mUnitsOfAffordableHousing;
		NullableDecimal mNumberOfHousesDemolished;
		private NullableDecimal mNetHousingGain;
		NullableDecimal mNetFloorSpaceGain;

		NullableDateTime mDateAdvertLastPrinted;
		private string mAmendmentPrintCode;
		private string mAmendmentPrintText;
		private string mIPAcknowledgementPrintedCode;
		private string mIPAcknowledgementPrintedText;
		private string mExtensionPrintCode;
		private string mExtensionPrintText;
		/// <summary>
		/// Exposed as BatchPrintLock. This class only stores the flag and does no locking of its
		/// own.
		/// </summary>
		YesNoCharField mBatchPrintLock;
		
		/// <summary>
		/// Backs CreateDate. This is separate from DateApplicationReceived, which is the value
		/// GetApplicationLogItem uses as the log's created date.
		/// </summary>
		NullableDateTime mCreatedDate;
		NullableDateTime mUpdateDate;
		/// <summary>
		/// Backs UpdatedBy. Nothing in this class sets it, so it holds whatever the loader or
		/// caller assigned.
		/// </summary>
		private string mUpdatedBy;
		
		#endregion
		
		#region public getter/setter properties

		/// <summary>
		/// Changing the technical key changes the identity reported to auditing and to both log
		/// records. Set it before the object is handed to those services.
		/// </summary>
		public string ApplicationKeyValue
		{
			get { return mApplicationTechnicalKey; }
			set {mApplicationTechnicalKey = value;}
		}

		public string ReferenceValue
		{
			get { return mReferenceValue; }
			set {mReferenceValue = value;}
		}
		
		/// <summary>
		/// This returns the code field, mApplicationTypeCode, and the description lives in
		/// ApplicationTypeText. Across the class, the plain property name returns the code and a
		/// Text or _Text suffix returns the description.
		/// </summary>
		public string ApplicationType
		{
			get { return mApplicationTypeCode; }
			set {mApplicationTypeCode = value;}
		}
		
		public string ApplicationTypeText
		{
			get { return mApplicationTypeText; }
			set {mApplicationTypeText = value;}
		}
		
		public string ApplicationStatus
		{
			get { return mStatusCode; }
			set {mStatusCode = value;}
		}

		/// <summary>
		/// Text companions are named in two styles, with an underscore (Parish_Text) or without one
		/// (ListedBuildingGradeText). Both styles simply return the stored text.
		/// </summary>
		public string ApplicationStatus_Text
		{
			get { return mStatusText; }
			set {mStatusText = value;}
		}
		
		/// <summary>
		/// The key to the property that this application is related to.
		/// </summary>
		public string PropertyKeyVal
		{
			// GetApplicationPropertyLink copies this value as it is. If it was never set, the link
			// is built with a null property key.
			get { return mBlpuTechnicalKey; }
			set {mBlpuTechnicalKey = value;}
		}
		
		/// <summary>
		/// The property's full UPRN reference ID.
		/// </summary>
		public string UPRN
		{
			// Held as a string, so leading zeros and any formatting are kept exactly as given.
			get{ return mUprn; }
			set{mUprn = value;}
		}
		
		/// <summary>
		/// The 'short' address of the relevant property.
		/// </summary>
		public string Address
		{
			get { return mAddress; }
			set { mAddress = value; }
		}
		
		/// <summary>
		/// The map easting of the property.
		/// </summary>
		public string MapEastings
		{
			get { return mMapEast; }
			set { mMapEast = value; }
		}
		
		/// <summary>
		/// The map northing of the property.
		/// </summary>
		public string MapNorthings
		{
			get { return mMapNorth; }
			set { mMapNorth = value; }
		}
		
		public TrueFalseCharField PreApplicationFlag
		{
			// No logic links this flag to PreApplicationStatusCode or PreApplicationTechnicalKey;
			// each of the three is set and read on its own.
			get { return mPreApplicationFlag; }
			set {mPreApplicationFlag = value;}
		}
		
		public NullableDateTime DateClosed
		{
			set { mDateClosed = value; }
			get { return mDateClosed; }
		}
		
		public string PreApplicationStatusCode
		{
			get { return mPreApplicationStatusCode; }
			set {mPreApplicationStatusCode = value;}
		}
		
		public string PreApplicationStatusText
		{
			get { return mPreApplicationStatusText; }
			set {mPreApplicationStatusText = value;}
		}
		
		public string PreApplicationTechnicalKey
		{
			get { return mPreApplicationTechnicalKey; }
			set {mPreApplicationTechnicalKey = value;}
		}
		
		public string Parish
		{
			get { return mParishCode; }
			set {mParishCode = value;}
		}
		
		public string Parish_Text
		{
			get { return mParishName; }
			set {mParishName = value;}
		}
		
		public string Ward
		{
			get { return mWardCode; }
			set {mWardCode = value;}
		}
		
		public string Ward_Text
		{
			get { return mWardName; }
			set {mWardName = value;}
		}
		
		public string ListedBuildingGrade
		{
			get { return mListedBuildingGrade; }
			set {mListedBuildingGrade = value;}
		}
		
		public string ListedBuildingGradeText
		{
			get { return mListedBuildingGradeText; }
			set { mListedBuildingGradeText = value; }
		}
		
		public string ListedBuildingReference
		{
			// Backed by mListedBuildingReference, which is declared among the property fields
			// further up rather than next to the grade fields.
			get { return mListedBuildingReference; }
			set { mListedBuildingReference = value; }
		}

		#region applicant
		/// <summary>
		/// The full name of the applicant.
		/// </summary>
		public string ApplicantName
		{
			// The full name is stored separately from the title, forenames and surname. Nothing
			// here composes the full name from the parts or splits it into them, so the two forms
			// can disagree unless the loader keeps them consistent.
			get { return mApplicantFullName; }
			set { mApplicantFullName = value; }
		}

		/// <summary>
		/// The title part of the applicant's name as captured by Uniform.
		/// </summary>
		public string ApplicantTitle
		{
			get { return mApplicantTitle; }
			set { mApplicantTitle = value; }
		}

		/// <summary>
		/// The applicant's forenames as captured by Uniform.
		/// </summary>
		public string ApplicantForenames
		{
			get { return mApplicantForenames; }
			set { mApplicantForenames = value; }
		}
		
		/// <summary>
		/// The applicant's surname as captured by Uniform.
		/// </summary>
		public string ApplicantSurname
		{
			get { return mApplicantSurname; }
			set { mApplicantSurname = value; }
		}
		
		public string ApplicantAddress
		{
			// A single address string. It is held apart from the contact-details list, and neither
			// is derived from the other.
			get { return mApplicantAddress; }
			set { mApplicantAddress = value; }
		}
		
		public System.Collections.ArrayList ApplicantContactDetails
		{
			// The element type is not constrained, so readers must cast each item themselves. A
			// null check is needed, because the field is never initialised here.
			get { return mApplicantContactDetails; }
			set { mApplicantContactDetails = value; }
		}
		#endregion
		
		public string EnquirerNotes
		{
			// A free-text string stored as given.
			get { return mEnquirerNotes; }
			set { mEnquirerNotes = value; }
		}

		#region agent
		public string AgentCode
		{
			// The agent code, address, reference and name parts are all populated independently.
			// Setting the code does not fill in the other agent fields.
			get { return mAgentCode; }
			set { mAgentCode = value; }
		}

		public string AgentAddress
		{
			get { return mAgentAddress; }
			set { mAgentAddress = value; }
		}
		
		public string ApplicantOrAgentReference
		{
			// Backed by mAgentApplicationReference, although the property name covers either the
			// applicant or the agent. Neither meaning is enforced here.
			get { return mAgentApplicationReference; }
			set { mAgentApplicationReference = value; }
		}

		/// <summary>
		/// The full name of the agent.
		/// </summary>
		public string AgentName
		{
			// As with the applicant, the full name and its title, forenames and surname parts are
			// kept separately and are never reconciled.
			get { return mAgentFullName; }
			set { mAgentFullName = value; }
		}
		
		/// <summary>
		/// The 'title' part of the agent's full name.
		/// </summary>
		public string AgentTitle
		{
			get { return mAgentTitle; }
			set { mAgentTitle = value; }
		}
		
		/// <summary>
		/// The 'forenames' part of the agent's full name.
		/// </summary>
		public string AgentForenames
		{
			get { return mAgentForenames; }
			set { mAgentForenames = value; }
		}
		
		/// <summary>
		/// The 'surname' part of the agent's full name.
		/// </summary>
		public string AgentSurname
		{
			get { return mAgentSurname; }
			set { mAgentSurname = value; }
		}
		
		/// <summary>
		/// The phone number of the agent as recorded by Uniform.
		/// </summary>
		public string AgentPhoneNumber
		{
			get { return mAgentPhoneNumber; }
			set { mAgentPhoneNumber = value; }
		}
		#endregion
		#endregion
		
		/// <summary>
		/// Has a pre-application consultation been carried out.
		/// </summary>
		public YesNoCharField AgencyConsultation
		{
			// Returns the YesNoCharField stored in mAgencyConsultationCode.
			get { return mAgencyConsultationCode; }
			set { mAgencyConsultationCode = value; }
		}
		
		public string CommitteeRequestedByCode
		{
			// A code/text pair for who requested committee. It is unrelated in code to the
			// IsCommitteeLevelRequested flag.
			get { return mCommitteeRequestedByCode; }
			set { mCommitteeRequestedByCode = value; }
		}
		
		public string CommitteeRequestedByText
		{
			get { return mCommitteeRequestedByText; }
			set { mCommitteeRequestedByText = value; }
		}
		
		public string AgendaItemNumber
		{
			// Agenda items are strings, so no numeric ordering or validation applies.
			get { return mAgendaItemNumber; }
			set { mAgendaItemNumber = value; }
		}
		
		public string PreviousAgendaItem
		{
			get { return mPreviousAgendaItem; }
			set { mPreviousAgendaItem = value; }
		}
		
		public YesNoCharField ConflictWithStatutoryConsultees
		{
			get { return mConflictWithStatutoryConsultees; }
			set { mConflictWithStatutoryConsultees = value; }
		}
		
		public string PerformanceIndicatorFlag
		{
			// A plain string rather than one of the flag types, so any text can be stored here.
			get { return mPerformanceIndicatorFlag; }
			set { mPerformanceIndicatorFlag = value; }
		}
		
		#region dates
		public NullableDateTime EightWeekDate
		{
			// Several properties here declare set before get. Accessor order has no effect in C#.
			set { mEightWeekTargetDate = value; }
			get { return mEightWeekTargetDate; }
		}
		
		public NullableDateTime DecisionTargetDate
		{
			set { mDecisionTargetDate = value; }
			get { return mDecisionTargetDate; }
		}
		
		public NullableDateTime DateofCommittee
		{
			set { mDateofCommittee = value; }
			get { return mDateofCommittee; }
		}
		
		public NullableDateTime DateAdvertAppeared
		{
			set { mDateAdvertAppeared = value; }
			get { return mDateAdvertAppeared; }
		}
		
		public NullableDateTime DateApplicationReceived
		{
			// Also becomes the CreatedDate of the log item built by GetApplicationLogItem.
			set { mDateApplicationReceived = value; }
			get { return mDateApplicationReceived; }
		}
		
		public NullableDateTime DateApplicationAcknowledged
		{
			set { mDateApplicationAcknowledged = value; }
			get { return mDateApplicationAcknowledged; }
		}
		
		public NullableDateTime DateApplicationValidated
		{
			// Backed by mDateApplicationValid. GetApplicationLogItem writes this date after the
			// Deposit Date label in the log details.
			set { mDateApplicationValid = value; }
			get { return mDateApplicationValid; }
		}
		
		public NullableDateTime DecisionDate
		{
			set { mDecisionDate = value; }
			get { return mDecisionDate; }
		}
		
		public NullableDateTime DateofMostRecentAmendment
		{
			set { mDateMostRecentAmendment = value; }
			get { return mDateMostRecentAmendment; }
		}
		
		public NullableDateTime DateDraftDecisionIssued
		{
			set { mDateDraftDecisionIssued = value; }
			get { return mDateDraftDecisionIssued; }
		}
		
		public NullableDateTime DateApplicationReturned
		{
			set { mDateApplicationReturned = value; }
			get { return mDateApplicationReturned; }
		}
		
		public NullableDateTime DateDecisionIssued
		{
			set { mDateDecisionIssued = value; }
			get { return mDateDecisionIssued; }
		}
		
		public NullableDateTime DateNotifiedInvalid
		{
			set { mDateNotifiedInvalid = value; }
			get { return mDateNotifiedInvalid; }
		}
		
		public NullableDateTime DateClockStarted
		{
			// The clock start and stop dates are independent of ReasonClockStopped. Nothing checks
			// that the stop date follows the start date.
			set { mDateClockStarted = value; }
			get { return mDateClockStarted; }
		}
		
		public NullableDateTime DateClockStopped
		{
			set { mDateClockStopped = value; }
			get { return mDateClockStopped; }
		}
		
		public NullableDateTime DateAppealLodged
		{
			set { mDateAppealLodged = value; }
			get { return mDateAppealLodged; }
		}
		
		public NullableDateTime DateAppealDetermined
		{
			set { mDateAppealDetermined = value; }
			get { return mDateAppealDetermined; }
		}

		public NullableDateTime DateConsultTimeExpires
		{
			set { mDateConsultTimeExpires = value; }
			get { return mDateConsultTimeExpires; }
		}
		
		public NullableDateTime DateNeighbourConsultationExpires
		{
			set { mDateNeighbourConsultationExpires = value; }
			get { return mDateNeighbourConsultationExpires; }
		}
		
		public NullableDateTime DateSiteNoteConsultationExpiry
		{
			// The property name keeps the Note spelling of its field,
			// mDateSiteNoteConsultationExpiry.
			set { mDateSiteNoteConsultationExpiry = value; }
			get { return mDateSiteNoteConsultationExpiry; }
		}
		
		public NullableDateTime DateStandardConsultationExpiry
		{
			// Backed by mDateStandardConsultationExpiry.
			set { mDateStandardConsultationExpiry = value; }
			get { return mDateStandardConsultationExpiry; }
		}
		
		public NullableDateTime DateWeeklyListExpiry
		{
			set { mDateWeeklyListExpiry = value; }
			get { return mDateWeeklyListExpiry; }
		}
		
		public NullableDateTime DateOfLastBatch
		{
			set { mDateOfLastBatch = value; }
			get { return mDateOfLastBatch; }
		}
		
		public NullableDateTime DateObjectionsPrinted
		{
			set { mDateObjectionsPrinted = value; }
			get { return mDateObjectionsPrinted; }
		}
		
		public NullableDateTime DatePermissionExpires
		{
			set { mDatePermissionExpires = value; }
			get { return mDatePermissionExpires; }
		}
		
		public NullableDateTime DateOfPreviousCommittee
		{
			set { mDateOfPreviousCommittee = value; }
			get { return mDateOfPreviousCommittee; }
		}
		
		public NullableDateTime DateLatestRefund
		{
			set { mDateLatestRefund = value; }
			get { return mDateLatestRefund; }
		}
		
		public NullableDateTime TargetReportDate
		{
			set { mTargetReportDate = value; }
			get { return mTargetReportDate; }
		}
		
		public NullableDateTime DateTempPermissionExpires
		{
			set { mDateTempPermissionExpires = value; }
			get { return mDateTempPermissionExpires; }
		}
		
		public NullableDateTime DatePhotographTaken
		{
			set { mDatePhotographTaken = value; }
			get { return mDatePhotographTaken; }
		}
		
		public NullableDateTime DateOfSiteVisit
		{
			set { mDateOfSiteVisit = value; }
			get { return mDateOfSiteVisit; }
		}
		
		public NullableDateTime DateSiteNoticeLastPrnt
		{
			// The property name keeps the abbreviated Prnt of its field.
			set { mDateSiteNoticeLastPrnt = value; }
			get { return mDateSiteNoticeLastPrnt; }
		}
		
		public NullableDateTime DateOfCouncillorExpiry
		{
			set { mDateOfCouncillorExpiry = value; }
			get { return mDateOfCouncillorExpiry; }
		}
		
		public NullableDateTime TargetCommitteeDate
		{
			set { mTargetCommitteeDate = value; }
			get { return mTargetCommitteeDate; }
		}
		
		public NullableDateTime DateLastPrinted
		{
			set { mDateLastPrinted = value; }
			get { return mDateLastPrinted; }
		}
		
		public NullableDateTime DateOfLastInclusionOnList
		{
			set { mDateOfLastInclusionOnList = value; }
			get { return mDateOfLastInclusionOnList; }
		}
		
		public NullableDateTime DateRenewalInvitationSent
		{
			set { mDateRenewalInvitationSent = value; }
			get { return mDateRenewalInvitationSent; }
		}
		
		public NullableDateTime DateSiteNoticePosted
		{
			set { mDateSiteNoticePosted = value; }
			get { return mDateSiteNoticePosted; }
		}
		
		public NullableDateTime RecommendedDateTempPermissionExpires
		{
			// Held separately from DateTempPermissionExpires, and neither date is copied into the
			// other.
			set { mRecommendedDateTempPermissionExpires = value; }
			get { return mRecommendedDateTempPermissionExpires; }
		}

		public NullableDateTime DateOnWeeklyList
		{
			set { mDateOnWeeklyList = value; }
			get { return mDateOnWeeklyList; }
		}

		public NullableDateTime DateOfOverallExpiry
		{
			set { mDateOfOverallExpiry = value; }
			get { return mDateOfOverallExpiry; }
		}

		public NullableDateTime DateOfIntervention
		{
			set { mDateOfIntervention = value; }
			get { return mDateOfIntervention; }
		}
		
		public NullableDateTime RecommendationDate
		{
			// Backed by mDateOfRecommendation.
			set { mDateOfRecommendation = value; }
			get { return mDateOfRecommendation; }
		}
		
		public NullableDateTime RevisedExpiryDate
		{
			set { mRevisedExpiryDate = value; }
			get { return mRevisedExpiryDate; }
		}
		#endregion
		
		public string AppealTechnicalKey
		{
			// A string key stored as given. Nothing links it to the other appeal fields.
			get { return mAppealTechnicalKey; }
			set { mAppealTechnicalKey = value; }
		}
		
		public string AppealDecisionCode
		{
			get { return mAppealDecisionCode; }
			set { mAppealDecisionCode = value; }
		}
		
		public string AppealDecisionText
		{
			get { return mAppealDecisionText; }
			set { mAppealDecisionText = value; }
		}
		
		public string AppealStatusCode
		{
			get { return mAppealStatusCode; }
			set { mAppealStatusCode = value; }
		}
		
		public string AppealStatusText
		{
			get { return mAppealStatusText; }
			set { mAppealStatusText = value; }
		}
		
		public string AppealOfficerCode
		{
			get { return mAppealOfficerCode; }
			set { mAppealOfficerCode = value; }
		}
		
		public string AppealOfficerName
		{
			get { return mAppealOfficerName; }
			set { mAppealOfficerName = value; }
		}
		
		#region environmental impact assessment
		public string EiaRequestedByCode
		{
			get { return mEiaRequestedByCode; }
			set { mEiaRequestedByCode = value; }
		}
		
		public string EiaRequestedByText
		{
			get { return mEiaRequestedByText; }
			set { mEiaRequestedByText = value; }
		}
		
		public NullableDateTime EiaDate
		{
			set { mEiaDate = value; }
			get { return mEiaDate; }
		}
		
		public NullableDateTime EiaReceivedOn
		{
			set { mEiaReceivedOn = value; }
			get { return mEiaReceivedOn; }
		}
		
		public TrueFalseCharField EiaRequired
		{
			// Uses TrueFalseCharField, whereas most other flags in this class use YesNoCharField.
			get { return mEiaRequired; }
			set { mEiaRequired = value; }
		}
		
		public string EiaScheduleCode
		{
			set { mEiaScheduleCode = value; }
			get { return mEiaScheduleCode; }
		}
		
		public string EiaScheduleText
		{
			get { return mEiaScheduleText; }
			set { mEiaScheduleText = value; }
		}
		#endregion
		
		public string DcAreaTeam
		{
			// Returns the area team code, and DcAreaTeam_Text returns its description.
			get { return mAreaTeamCode; }
			set { mAreaTeamCode = value; }
		}
		
		public string DcAreaTeam_Text
		{
			get { return mAreaTeamText; }
			set { mAreaTeamText = value; }
		}
		
		public string ReceivingOfficer
		{
			get { return mReceivingOfficerCode; }
			set { mReceivingOfficerCode = value; }
		}
		
		public string ReceivingOfficer_Name
		{
			get { return mReceivingOfficerName; }
			set { mReceivingOfficerName = value; }
		}
		
		public string ReasonClockStopped
		{
			// Backed by mClockStoppedReasonCode.
			get { return mClockStoppedReasonCode; }
			set { mClockStoppedReasonCode = value; }
		}
		
		public string ReasonClockStopped_Text
		{
			get { return mClockStoppedReasonText; }
			set { mClockStoppedReasonText = value; }
		}
		
		public string CaseOfficer
		{
			get { return mCaseOfficerCode; }
			set { mCaseOfficerCode = value; }
		}
		
		public string CaseOfficer_Name
		{
			get { return mCaseOfficerName; }
			set { mCaseOfficerName = value; }
		}
		
		public string RevisedApplicationType
		{
			get { return mRevisedApplicationTypeCode; }
			set { mRevisedApplicationTypeCode = value; }
		}
		
		public string RevisedApplicationType_Text
		{
			get { return mRevisedApplicationTypeText; }
			set { mRevisedApplicationTypeText = value; }
		}
		
		public YesNoCharField WeeklyListReadvertFlagCode
		{
			get { return mWeeklyListReadvertFlagCode; }
			set { mWeeklyListReadvertFlagCode = value; }
		}
		
		public YesNoCharField IsDecisionToBeIssued
		{
			// Backed by mIssueDecisionNotice. Despite the Is prefix, it returns a YesNoCharField,
			// not a bool.
			get { return mIssueDecisionNotice; }
			set { mIssueDecisionNotice = value; }
		}
		
		public YesNoCharField PrintSiteNotice
		{
			get { return mPrintSiteNotice; }
			set { mPrintSiteNotice = value; }
		}
		
		public string DistrictOffice
		{
			get { return mDistrictOfficeCode; }
			set { mDistrictOfficeCode = value; }
		}
		
		public string DistrictOffice_Text
		{
			get { return mDistrictOfficeText; }
			set { mDistrictOfficeText = value; }
		}
		
		public string RecommendingOfficer
		{
			get { return mRecommendingOfficerCode; }
			set { mRecommendingOfficerCode = value; }
		}
		
		public string RecommendingOfficer_Name
		{
			get { return mRecommendingOfficerName; }
			set { mRecommendingOfficerName = value; }
		}
		
		public string ActualDecision
		{
			get { return mActualDecisionCode; }
			set { mActualDecisionCode = value; }
		}
						
		public string ActualDecision_Text
		{
			get { return mActualDecisionText; }
			set { mActualDecisionText = value; }
		}
		
		public string DecisionType
		{
			get { return mDecisionTypeCode; }
			set { mDecisionTypeCode = value; }
		}
		
		public string DecisionType_Text
		{
			get { return mDecisionTypeText; }
			set { mDecisionTypeText = value; }
		}
		
		public YesNoCharField IsDraftDecision
		{
			// Backed by mIssueDraftDecision, and it likewise returns a YesNoCharField.
			get { return mIssueDraftDecision; }
			set { mIssueDraftDecision = value; }
		}
		
		public string ReasonNotIssued
		{
			// Backed by mReasonNoDecisionCode.
			get { return mReasonNoDecisionCode; }
			set { mReasonNoDecisionCode = value; }
		}
		
		public string ReasonNotIssued_Text
		{
			get { return mReasonNoDecisionText; }
			set { mReasonNoDecisionText = value; }
		}
		
		public string RecommendedDecision
		{
			get { return mRecommendedDecisionCode; }
			set { mRecommendedDecisionCode = value; }
		}
		
		public string RecommendedDecision_Text
		{
			get { return mRecommendedDecisionText; }
			set { mRecommendedDecisionText = value; }
		}
		
		public string RecommendationAcceptanceFlag
		{
			// Backed by mRecommendationAcceptedCode. It is a string code, not one of the flag
			// types.
			get { return mRecommendationAcceptedCode; }
			set { mRecommendationAcceptedCode = value; }
		}
		
		public string RecommendationAcceptanceFlagText
		{
			get { return mRecommendationAcceptedText; }
			set { mRecommendationAcceptedText = value; }
		}
		
		public string ReasonDelayed
		{
			// Backed by mWhyDecisionDelayedCode.
			set { mWhyDecisionDelayedCode = value; }
			get { return mWhyDecisionDelayedCode; }
		}
		
		public string ReasonDelayed_Text
		{
			set { mWhyDecisionDelayedText = value; }
			get { return mWhyDecisionDelayedText; }
		}
		
		public string ExpectedDecisionLevel
		{
			get { return mExpectedDecisionLevelCode; }
			set { mExpectedDecisionLevelCode = value; }
		}
		
		public string ExpectedDecisionLevel_Text
		{
			get { return mExpectedDecisionLevelText; }
			set { mExpectedDecisionLevelText = value; }
		}
		
		public string DevelopmentTypeCodeNumber
		{
			// Reads the PS2 type code field. Do not confuse it with DevelopmentTypeCode, which
			// reads the letter code field.
			get { return mDevelopmentPS2TypeCode; }
			set { mDevelopmentPS2TypeCode = value; }
		}
		
		public string DevelopmentTypeCodeNumberText
		{
			get { return mDevelopmentPS2TypeText; }
			set { mDevelopmentPS2TypeText = value; }
		}
		
		public string CentralPaymentsTechnicalKey
		{
			get { return mCentralPaymentsTechnicalKey; }
			set { mCentralPaymentsTechnicalKey = value; }
		}
		
		public string CentralPaymentsReference
		{
			get { return mCentralPaymentsReference; }
			set { mCentralPaymentsReference = value; }
		}
		
		public NullableDecimal FeeAmount
		{
			// Backed by mFeeRequired. It is independent of AdvertFee.
			get { return mFeeRequired; }
			set { mFeeRequired = value; }
		}
		
		public NullableDecimal NumberOfHabitableRooms
		{
			get { return mNumberOfHabitableRooms; }
			set { mNumberOfHabitableRooms = value; }
		}
		
		public NullableDecimal ProposedHgvParkingSpaces
		{
			// Backed by mHgvParkSpacesProposed.
			get { return mHgvParkSpacesProposed; }
			set { mHgvParkSpacesProposed = value; }
		}
		
		public NullableDecimal HousingDensity
		{
			// Backed by mNewHousingDensity. It is stored as given, not calculated from the site
			// area or the unit counts.
			get { return mNewHousingDensity; }
			set { mNewHousingDensity = value; }
		}
		
		public NullableDecimal AreaOfMainLandUse
		{
			get { return mMainLandUseArea; }
			set { mMainLandUseArea = value; }
		}
		
		public string NeighbourLetterTypeCode
		{
			get { return mNeighbourLetterTypeCode; }
			set { mNeighbourLetterTypeCode = value; }
		}
		
		public string NeighbourLetterTypeText
		{
			get { return mNeighbourLetterTypeText; }
			set { mNeighbourLetterTypeText = value; }
		}
		
		public YesNoCharField BatchPrintOfLetterDone
		{
			get { return mBatchPrintOfLetterDone; }
			set { mBatchPrintOfLetterDone = value; }
		}
		
		public string EnvironmentalAssessmentPs1Code
		{
			get { return mEnvironmentalAssessmentPs1Code; }
			set { mEnvironmentalAssessmentPs1Code = value; }
		}
		
		public string EnvironmentalAssessmentPs1Text
		{
			get { return mEnvironmentalAssessmentPs1Text; }
			set { mEnvironmentalAssessmentPs1Text = value; }
		}
		
		public string Proposal
		{
			// Also becomes the Description of the log item.
			get { return mProposal; }
			set { mProposal = value;	 }
		}
		
		public YesNoCharField IsCommitteeLevelRequested
		{
			// Backed by mRequestForCommittee.
			get { return mRequestForCommittee; }
			set { mRequestForCommittee = value; }
		}

		public YesNoCharField IncludedOnDelegateList
		{
			get { return mIncludedOnDelegateList; }
			set { mIncludedOnDelegateList = value; }
		}
		
		public YesNoCharField CouncilInterestInLand
		{
			get { return mCouncilInterestInLand; }
			set { mCouncilInterestInLand = value; }
		}
		
		public string AlternativeReference
		{
			get { return mAlternativeReference; }
			set { mAlternativeReference = value; }
		}
		
		public string AcknowledgmentLetterCode
		{
			get { return mAcknowledgmentLetterCode; }
			set { mAcknowledgmentLetterCode = value; }
		}
		
		public string AcknowledgmentLetterText
		{
			get { return mAcknowledgmentLetterText; }
			set { mAcknowledgmentLetterText = value; }
		}
		
		public YesNoCharField ParishCouncilObjection
		{
			get { return mParishCouncilObjection; }
			set { mParishCouncilObjection = value; }
		}
		
		public string ApplicationLevelCode
		{
			get { return mApplicationLevelCode; }
			set { mApplicationLevelCode = value; }
		}
		
		public string ApplicationLevelText
		{
			get { return mApplicationLevelText; }
			set { mApplicationLevelText = value; }
		}
		
		public string DepartureLevelCode
		{
			get { return mDepartureLevelCode; }
			set { mDepartureLevelCode = value; }
		}
		
		public string DepartureLevelText
		{
			get { return mDepartureLevelText; }
			set { mDepartureLevelText = value; }
		}
		
		public string ReportCode
		{
			get { return mReportCode; }
			set { mReportCode = value; }
		}
		
		public string ReportText
		{
			get { return mReportText; }
			set { mReportText = value; }
		}
		
		public string PoliciesCode
		{
			get { return mPoliciesCode; }
			set { mPoliciesCode = value; }
		}
		
		public string PoliciesText
		{
			get { return mPoliciesText; }
			set { mPoliciesText = value; }
		}
		
		public string RepresentationsCode
		{
			get { return mRepresentationsCode; }
			set { mRepresentationsCode = value; }
		}
		
		public string RepresentationsText
		{
			get { return mRepresentationsText; }
			set { mRepresentationsText = value; }
		}
		
		public string ConclusionsCode
		{
			get { return mConclusionsCode; }
			set { mConclusionsCode = value; }
		}
		
		public string ConclusionsText
		{
			get { return mConclusionsText; }
			set { mConclusionsText = value; }
		}
		
		public string ReasonForAmendmentCode
		{
			get { return mReasonForAmendmentCode; }
			set { mReasonForAmendmentCode = value; }
		}
		
		public string ReasonForAmendmentText
		{
			get { return mReasonForAmendmentText; }
			set { mReasonForAmendmentText = value; }
		}
		
		public string WeeklyListNumber
		{
			// A string, whereas the related WeeklyListInc is a TrueFalseCharField.
			set { mWeeklyListNumber = value; }
			get { return mWeeklyListNumber; }
		}
		
		public TrueFalseCharField WeeklyListInc
		{
			set { mWeeklyListInc = value; }
			get { return mWeeklyListInc; }
		}
		
		public string InvalidityLetterCode
		{
			get { return mInvalidityLetterCode; }
			set { mInvalidityLetterCode = value; }
		}
		
		public string InvalidityLetterCode_Text
		{
			get { return mInvalidityLetterText; }
			set { mInvalidityLetterText = value; }
		}
		
		public TrueFalseCharField InvalidityReasonsExist
		{
			set { mInvalidityReasonsExist = value; }
			get { return mInvalidityReasonsExist; }
		}
		
		public YesNoCharField DecidedToIntervene
		{
			set { mDecidedToIntervene = value; }
			get { return mDecidedToIntervene; }
		}
		
		public YesNoCharField ConditionalConsentGiven
		{
			// GetApplicationLogItem reads this value to write Yes or No after the Conditional
			// label.
			get { return mConditionalConsentGiven; }
			set { mConditionalConsentGiven = value; }
		}
		
		public string AdvertCentralPaymentsTechnicalKey
		{
			// Separate from CentralPaymentsTechnicalKey.
			get { return mAdvertCentralPaymentsTechnicalKey; }
			set { mAdvertCentralPaymentsTechnicalKey = value; }
		}
		
		public YesNoCharField LegalAgreement
		{
			get { return mLegalAgreement; }
			set { mLegalAgreement = value; }
		}

		public YesNoCharField DepartureFromStructurePlan
		{
			get { return mDepartureFromStructurePlan; }
			set { mDepartureFromStructurePlan = value; }
		}
		
		public string OfficerAgreeingRecommendation
		{
			get { return mOfficerAgreeingRecommendationCode; }
			set { mOfficerAgreeingRecommendationCode = value; }
		}
		
		public string OfficerAgreeingRecommendation_Name
		{
			get { return mOfficerAgreeingRecommendationName; }
			set { mOfficerAgreeingRecommendationName = value; }
		}
		
		
		public NullableDateTime DateOfConstruction
		{
			set { mDateOfConstruction = value; }
			get { return mDateOfConstruction; }
		}
		
		public string LocalLibrary
		{
			get { return mLocalLibraryCode; }
			set { mLocalLibraryCode = value; }
		}
		
		public string LocalLibrary_Text
		{
			get { return mLocalLibraryText; }
			set { mLocalLibraryText = value; }
		}
		
		public string MapBaseReference
		{
			// Backed by mMapReference.
			set { mMapReference = value; }
			get { return mMapReference; }
		}
		
		public string PropertyType
		{
			get { return mPropertyTypeCode; }
			set { mPropertyTypeCode = value; }
		}
		
		public string PropertyType_Text
		{
			get { return mPropertyTypeText; }
			set { mPropertyTypeText = value; }
		}
		
		public string PropertyStatus
		{
			get { return mPropertyStatusCode; }
			set { mPropertyStatusCode = value; }
		}
		
		public string PropertyStatus_Text
		{
			get { return mPropertyStatusText; }
			set { mPropertyStatusText = value; }
		}
		
		public string ProposedMainLandUse
		{
			get { return mProposedMainLandUseCode; }
			set { mProposedMainLandUseCode = value; }
		}
		
		public string ProposedMainLandUseText
		{
			get { return mProposedMainLandUseText; }
			set { mProposedMainLandUseText = value; }
		}
		
		public string ExistingMainLandUse
		{
			get { return mExistingMainLandUseCode; }
			set { mExistingMainLandUseCode = value; }
		}
		
		public string ExistingMainLandUseText
		{
			get { return mExistingMainLandUseText; }
			set { mExistingMainLandUseText = value; }
		}

		public NullableDecimal AreaOfProperty
		{
			set { mAreaOfProperty = value; }
			get { return mAreaOfProperty; }
		}

		public NullableDecimal ProposedCarParkingSpaces
		{
			set { mCarParkSpacesProposed = value; }
			get { return mCarParkSpacesProposed; }
		}
		
		public string ClassifiedRoadNumber
		{
			// Backed by mClassifiedRoadNo1, while AdditionalClassifiedRoadNumber is backed by
			// mClassifiedRoadNo2. Neither depends on the IsOnClassifiedRoad flag.
			set { mClassifiedRoadNo1 = value; }
			get { return mClassifiedRoadNo1; }
		}

		public YesNoCharField IsOnClassifiedRoad
		{
			set { mClassifiedRoad = value; }
			get { return mClassifiedRoad; }
		}
		
		public NullableDecimal ExistingCarParkingSpaces
		{
			set { mCarParkSpacesExisting = value; }
			get { return mCarParkSpacesExisting; }
		}
		
		public NullableDecimal ExistingHgvParkingSpaces
		{
			set { mHgvParkSpacesExisting = value; }
			get { return mHgvParkSpacesExisting; }
		}
		
		public string AdditionalClassifiedRoadNumber
		{
			set { mClassifiedRoadNo2 = value; }
			get { return mClassifiedRoadNo2; }
		}
		

		public string DevelopmentTypeCode
		{
			// Reads the Ps2Letter code field, not the PS2 type code.
			get { return mDevelopmentTypePs2LetterCode; }
			set { mDevelopmentTypePs2LetterCode = value; }
		}
		
		public string DevelopmentTypePs2LetterText
		{
			get { return mDevelopmentTypePs2LetterText; }
			set { mDevelopmentTypePs2LetterText = value; }
		}

		public NullableDecimal UnitsOfAffordableHousing
		{
			set { mUnitsOfAffordableHousing = value; }
			get { return mUnitsOfAffordableHousing; }
		}

		public NullableDecimal NumberOfHousesDemolished
		{
			set { mNumberOfHousesDemolished = value; }
			get { return mNumberOfHousesDemolished; }
		}
		
		public NullableDecimal NetHousingGain
		{
			// Stored as given. It is not computed from NumberOfNewHouses and
			// NumberOfHousesDemolished.
			get { return mNetHousingGain; }
			set { mNetHousingGain = value; }
		}

		public NullableDecimal NetGainFloorspace
		{
			// Stored as given. It is not computed from NewFloorspace.
			set { mNetFloorSpaceGain = value; }
			get { return mNetFloorSpaceGain; }
		}
		
		public NullableDecimal SiteAreaMetresSquared
		{
			get { return mSiteArea; }
			set { mSiteArea = value; }
		}

		public NullableDecimal TotalNumberOfJobs
		{
			get { return mTotalJobs; }
			set { mTotalJobs = value; }
		}
		
		public NullableDecimal TotalNumberNewResidentialUnits
		{
			// Stored as given. It is not summed from the bungalow, flat, house and sheltered
			// counts.
			get { return mTotalResidentialUnitsCreated; }
			set { mTotalResidentialUnitsCreated = value; }
		}

		public NullableDecimal NumberOfNewBungalows
		{
			get { return mNumberOfNewBungalows; }
			set { mNumberOfNewBungalows = value; }
		}
		
		public NullableDecimal NumberOfNewFlats
		{
			get { return mNumberOfNewFlats; }
			set { mNumberOfNewFlats = value; }
		}
		
		public NullableDecimal NewFloorspace
		{
			// Backed by mFloorSpaceInNewDevelopment.
			set { mFloorSpaceInNewDevelopment = value; }
			get { return mFloorSpaceInNewDevelopment; }
		}

		public NullableDecimal NumberOfNewHouses
		{
			get { return mNumberOfNewHouses; }
			set { mNumberOfNewHouses = value; }
		}
		
		public NullableDecimal NumberOfNewJobs
		{
			get { return mNumberOfNewJobs; }
			set { mNumberOfNewJobs = value; }
		}
		
		public NullableDecimal NumberOfNewSheltered
		{
			get { return mNumberOfNewShelteredResidences; }
			set { mNumberOfNewShelteredResidences = value; }
		}

        public NullableDateTime DateAdvertLastPrinted
        {
            get { return mDateAdvertLastPrinted; }
            set { mDateAdvertLastPrinted = value; }
        }

        public NullableDecimal AdvertFee
        {
            get { return mAdvertFee; }
            set { mAdvertFee = value; }
        }

        public string AmendmentPrintCode
        {
            get { return mAmendmentPrintCode; }
            set { mAmendmentPrintCode = value; }
        }

        public string IPAcknowledgementPrintedCode
        {
            get { return mIPAcknowledgementPrintedCode; }
            set { mIPAcknowledgementPrintedCode = value; }
        }

        public string ExtensionPrintCode
        {
            get { return mExtensionPrintCode; }
            set { mExtensionPrintCode = value; }
        }

        public YesNoCharField BatchPrintLock
        {
            get { return mBatchPrintLock; }
            set { mBatchPrintLock = value; }
        }

        public string UpdatedBy
		{
			get { return mUpdatedBy; }
			set { mUpdatedBy = value; }
		}
        #region IAuditable Members

        string IAuditable.ReferenceValue
        {
            // An explicit interface implementation, so it is reachable only through an IAuditable
            // reference. It delegates to the public ReferenceValue, so both views always return
            // the same value.
            get { return this.ReferenceValue; }
        }

        string IAuditable.EntityName
        {
            // A fixed literal that is the same for every instance.
            get { return "DCAPPL"; }
        }

        string IAuditable.UniqueIdentifier
        {
            // Identifies the instance by its technical key, not by its reference.
            get { return this.ApplicationKeyValue; }
        }

        #endregion

        #region IGeneratesApplicationLog Members

        /// <summary>
        /// Builds a log summary from the current property values. Call it only after the
        /// application has been populated.
        /// </summary>
        ApplicationLogItem IGeneratesApplicationLog.GetApplicationLogItem()
        {
            // A new item is created on every call, and nothing is cached on this object.
            ApplicationLogItem log = new ApplicationLogItem();
            // Uses the received date, not CreateDate.
            log.CreatedDate = this.DateApplicationReceived;
            log.Description = this.Proposal;
            log.KeyVal = this.ApplicationKeyValue;
            log.RefVal = this.ReferenceValue;
            // Copies the status code, not its text.
            log.Status = this.ApplicationStatus;
            // Both Subsys and SysID are set to "DC". GetApplicationPropertyLink uses the same
            // pair, so the log item and the link carry matching values.
            log.Subsys = "DC";
            log.SysID = "DC";


            // The label says Deposit Date, but the value appended after it comes from
            // DateApplicationValidated.
            string details = "Deposit Date: ";
            // Value is read only when the date is set. When it is unset, the label is left with
            // nothing after it.
            if (!this.DateApplicationValidated.IsNull)
            {
                details += DateFormatter.GetFormattedDate(this.DateApplicationValidated.Value);
            }
            // A newline separates the two detail lines.
            details += "\nConditional: ";
            // Only Yes and No append text; any other value leaves the label empty. For example, an
            // unset validated date with consent No gives "Deposit Date: \nConditional: No".
            switch (this.ConditionalConsentGiven.Value)
            {
                case YesNoFieldValue.Yes:
                    details += "Yes";
                    break;
                case YesNoFieldValue.No:
                    details += "No";
                    break;
            }
            log.Details = details;
            return log;
        }

        /// <summary>
        /// Builds a new link on each call, pairing the application's technical key with its
        /// property key.
        /// </summary>
        ApplicationPropertyLink IGeneratesApplicationLog.GetApplicationPropertyLink()
        {
            ApplicationPropertyLink link = new ApplicationPropertyLink();
            link.KeyVal = this.ApplicationKeyValue;
            link.PropertyKeyVal = this.PropertyKeyVal;
            // Must match the subsystem values used in GetApplicationLogItem.
            link.Subsys = "DC";
            link.SysID = "DC";
            return link;
        }

        #endregion

        public NullableDateTime UpdateDate
        {
            // Stored only; nothing in this class updates it when a property changes.
            get { return mUpdateDate; }
            set { mUpdateDate = value; }
        }

        public NullableDateTime CreateDate
		{
			// Backed by mCreatedDate. Nothing here fills it in automatically.
			get { return mCreatedDate; }
			set { mCreatedDate = value; }
		}
		
		/// <summary>
		/// A public field rather than a property, unlike every other public member here. Code that
		/// binds only to properties will not see it.
		/// </summary>
		public string U_VERSION;
	}
}
