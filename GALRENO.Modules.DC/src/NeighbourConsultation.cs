/*
 * Models one neighbour consultation entry of a planning application, with its contact details and
 * letter log, and prepares it for saving. A caller fills the properties, then
 * PopulateValuesForInsert generates keys, links the entry to its application, adds a default
 * letter log entry, marks it as a contributor, keys each contact to this entry and looks up the
 * BLPU and address for a given UPRN. ValidateForInsert checks the keys and code values, and
 * InsertChildObjects writes the contacts and letter log entries through the session. The children
 * hold this object's TechnicalKey as their parent link, so that key must exist before they are
 * built.
 */
using System;
using System.Collections;

using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using LogService = GALRENO.UniformAppServices.LogService;
using GALRENO.CentralServices;
using GALRENO.CentralServices.CN;
using GALRENO.CentralServices.SC.Authentication;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// This class is based on the DCCONSULT database table, which represents a single
	/// item of consultation within the Neighbour Consultation tab. It can refer to a
	/// neighbour, contributor, or 'other' within the DCOBJECTION table.
	/// 
	/// An object of this type should always have at least one NeighbourLetterLogEntry child.
	/// </summary>
	public class NeighbourConsultation : IHasRowLevelAuditing
	{
		private string mTechnicalKey;
		private string mDCApplicationTechnicalKey;
		private string mBlpuTechnicalKey;
		private string mUprn;
		private string mAddress;
		private NullableTypes.NullableDateTime mPrinted;
		private string mName;
		private string mTitle;
		private string mForename;
		private string mSurname;
		private string mAdditionalComments;
		private string mContributorType;
		private string mContributorTypeText;
		private string mInFavour;
		private TrueFalseCharField mIsNeighbour;
		private TrueFalseCharField mIsContributor;
		private NullableTypes.NullableDateTime mUpdateDate;
		private NullableTypes.NullableDateTime mCreateDate;
		private string mUpdatedBy;
        public string U_VERSION;
		/// <summary>
		/// Holds NeighbourContact items; the foreach loops cast each element, so any other type in
		/// the list throws InvalidCastException. A null list means no contacts and is skipped
		/// everywhere.
		/// </summary>
		private System.Collections.ArrayList mNeighbourContactDetails;
		/// <summary>
		/// Holds NeighbourLetterLogEntry items; PopulateValuesForInsert creates the list when it is
		/// null and appends the default entry, so afterwards it has at least one entry.
		/// </summary>
		private System.Collections.ArrayList mNeighbourLetterLogs;

		public NeighbourConsultation() {}

		#region Properties
		public string TechnicalKey
		{
			get{ return mTechnicalKey; }
			set{ mTechnicalKey = value; }
		}

		public string DCApplicationTechnicalKey
		{
			get{ return mDCApplicationTechnicalKey; }
			set{ mDCApplicationTechnicalKey = value; }
		}

		public string BlpuTechnicalKey
		{
			get{ return mBlpuTechnicalKey; }
			set{ mBlpuTechnicalKey = value; }
		}

		public string Uprn
		{
			get{ return mUprn; }
			set{ mUprn = value; }
		}

		public string Address
		{
			get{ return mAddress; }
			set{ mAddress = value; }
		}

		public NullableTypes.NullableDateTime Printed
		{
			get{ return mPrinted; }
			set{ mPrinted = value; }
		}

		public string Name
		{
			get{ return mName; }
			set{ mName = value; }
		}

		public string Title
		{
			get{ return mTitle; }
			set{ mTitle = value; }
		}

		public string Forename
		{
			get{ return mForename; }
			set{ mForename = value; }
		}

		public string Surname
		{
			get{ return mSurname; }
			set{ mSurname = value; }
		}

		public string AdditionalComments
		{
			get{ return mAdditionalComments; }
			set{ mAdditionalComments = value; }
		}

		public string ContributorType
		{
			get{ return mContributorType; }
			set{ mContributorType = value; }
		}

		public string ContributorTypeText
		{
			get {return mContributorTypeText;}
			set {mContributorTypeText = value;}
		}
		
		public string InFavour
		{
			get{ return mInFavour; }
			set{ mInFavour = value; }
		}

		public TrueFalseCharField IsNeighbour
		{
			get{ return mIsNeighbour; }
			set{ mIsNeighbour = value; }
		}

		public TrueFalseCharField IsContributor
		{
			get{ return mIsContributor; }
			set{ mIsContributor = value; }
		}

		public string UpdatedBy
		{
			get{ return mUpdatedBy; }
			set{ mUpdatedBy = value; }
		}
		
		public ArrayList NeighbourContactDetails
		{
			get {return mNeighbourContactDetails;}
			set {mNeighbourContactDetails = value;}
		}

		public ArrayList NeighbourLetterLogs
		{
			get {return mNeighbourLetterLogs;}
			set {mNeighbourLetterLogs = value;}
		}

		public NullableTypes.NullableDateTime UpdateDate
		{
			get {return mUpdateDate;}
			set {mUpdateDate = value;}
		}

		public NullableTypes.NullableDateTime CreateDate
		{
			get {return mCreateDate;}
			set {mCreateDate = value;}
		}
		
		#endregion

		public void PopulateValuesForInsert(DcApplication dcApplication, PersistenceSession session, AuthenticationCredentials credentials)
		{
			// Runs first because the default letter log entry and each contact copy this object's
			// TechnicalKey as their parent key.
			PrimaryKeyGenerator.PopulatePrimaryKeyValues(this,session,credentials.CurrentUniformUser);

			// The parent link is the application's ApplicationKeyValue, which ValidateForInsert
			// then requires to be non-empty.
			DCApplicationTechnicalKey = dcApplication.ApplicationKeyValue;
			
			if(NeighbourLetterLogs == null)
			{
				NeighbourLetterLogs = new ArrayList();
			}

			// Default letter log
			NeighbourLetterLogs.Add(BuildDefaultLetterLogEntry(dcApplication, session, credentials));
			// Any IsContributor or IsNeighbour value set by the caller is overwritten, so an entry
			// prepared by this method is recorded as a contributor and not as a neighbour.
			IsContributor = TrueFalseFieldValue.True;
			IsNeighbour = TrueFalseFieldValue.False;
			
			// Contacts are optional; each one present gets its own generated key and points at
			// this entry through ParentTechnicalKey.
			if(NeighbourContactDetails != null)
			{
				foreach(NeighbourContact contact in NeighbourContactDetails)
				{
					PrimaryKeyGenerator.PopulatePrimaryKeyValues(contact,session,credentials.CurrentUniformUser);
					contact.ParentTechnicalKey = TechnicalKey;
				}
			}

			// Runs last and changes BlpuTechnicalKey and Address only when Uprn is set and matches
			// a BLPU.
			BuildPropertyDatabaseLink(session);
		}

		public void ValidateForInsert(PersistenceSession session)
		{
			if (StringUtils.StringIsNullOrEmpty(TechnicalKey))
			{
				throw new MissingRequiredFieldException("TechnicalKey", "TechnicalKey should be populated for insert");
			}
			if(StringUtils.StringIsNullOrEmpty(DCApplicationTechnicalKey))
			{
				throw new MissingRequiredFieldException("DCApplicationTechnicalKey", "Technical key of parent DCApplication should be populated for insert");
			}
			// ContributorType must be a value of the OBJTYPE code list; letter log entries are not
			// checked here.
			CnCodeManager.ValidateCnCodeValueByFieldName(session,"OBJTYPE",ContributorType);

			// Optional list of contacts..
			if(NeighbourContactDetails != null)
			{
				// An unset contact list is allowed, but each contact present must carry a
				// ContactTypeCode from the DCCONTTYPE code list.
				foreach(NeighbourContact contact in NeighbourContactDetails)
				{
					CnCodeManager.ValidateCnCodeValueByFieldName(session,"DCCONTTYPE",contact.ContactTypeCode);
				}
			}
		}

		public void InsertChildObjects(PersistenceSession session)
		{
			try
			{
				// Insert contact details.
				if(NeighbourContactDetails != null)
				{
					// Contacts are written before letter log entries; the consultation row itself
					// is not inserted by this method.
					foreach(NeighbourContact contact in NeighbourContactDetails)
					{
						session.InsertObject(contact);
					}
				}
				if(NeighbourLetterLogs != null)
				{
					foreach(NeighbourLetterLogEntry logEntry in NeighbourLetterLogs)
					{
						session.InsertObject(logEntry);
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure is logged and rethrown as UniformException with the original as
				// inner exception; rows inserted earlier in the loops are not removed here.
				LogService.ProcessScopedLog.Error("There was an error inserting the child records of a NeighbourConsultation", ex);
				throw new GALRENO.UniformAppServices.UniformException("There was an error inserting the child records" +
					" of a NeighbourConsultation",ex);
			}
		}

		/// <summary>
		/// Builds a letter log entry for new objects.
		/// </summary>
		private NeighbourLetterLogEntry BuildDefaultLetterLogEntry(DcApplication dcApplication, PersistenceSession session, AuthenticationCredentials credentials)
		{
			NeighbourLetterLogEntry letterLogEntry = new NeighbourLetterLogEntry();
			
			// Copies whatever TechnicalKey holds at this moment, which is why
			// PopulateValuesForInsert generates the consultation's key before calling this.
			letterLogEntry.NeighbourConsultationTechnicalKey = TechnicalKey;
			PrimaryKeyGenerator.PopulatePrimaryKeyValues(letterLogEntry,session,credentials.CurrentUniformUser);
			// The default entry records local time as its reply date.
			letterLogEntry.DateReplyReceived = DateTime.Now;

			// The acknowledgement letter comes from the DCACKLETT value in row 0 of the initial
			// values matched for DCAPPL and the application's ApplicationType.
			MatchedValueSet valueSet = InitialValuesGenerator.GetMatchedValueSet(session,"DCAPPL",dcApplication.ApplicationType);
			letterLogEntry.AcknowledgementLetter = valueSet.GetValue(0,"DCACKLETT");

			return letterLogEntry;
		}

		/// <summary>
		/// If the UPRN property has been populated then populate BLPU and Address links
		/// from the Property database.
		/// </summary>
		private void BuildPropertyDatabaseLink(PersistenceSession session)
		{
			// With no UPRN, BlpuTechnicalKey and Address keep whatever the caller set.
			if(StringUtils.StringIsNullOrEmpty(Uprn))
			{
				return;
			}

            GALRENO.Modules.PR.PropertyDatabaseHelper propHelper = new GALRENO.Modules.PR.PropertyDatabaseHelper(session);
			GALRENO.Modules.PR.Blpu blpu = propHelper.GetBlpuByUprn(Uprn);

            // If no BLPU matches the UPRN, neither field changes; an empty best-match address also
            // leaves Address as it was.
            if (blpu != null)
            {
                this.BlpuTechnicalKey = blpu.KeyVal;

				// Attempt to store the full address of the UPRN.
				string address = propHelper.GetBestMatchingLpiAddress(Uprn);
				if(!StringUtils.StringIsNullOrEmpty(address))
				{
					Address = address;
				}
            }
		}
	}
}
