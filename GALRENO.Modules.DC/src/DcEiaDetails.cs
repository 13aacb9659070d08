/*
 * Holds the dates, receiving officers and a publicity check for an application, keyed by
 * DCApplicationTechnicalKey. Unlike the other records it has no TechnicalKey of its own. All
 * members are plain get/set pairs over private fields with no checks, so target, due, received and
 * expected dates are never derived or compared here. It implements IHasRowLevelAuditing alongside
 * UpdatedBy, CreateDate and UpdateDate.
 */
using NullableTypes;
using GALRENO.UniformAppServices;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;

namespace GALRENO.Modules.DC {
	public class DcEiaDetails : IHasRowLevelAuditing 
	{
		private string mDCApplicationTechnicalKey;
		private NullableDateTime mScreeningOpinionTargetDate;
		private NullableDateTime mSosScreeningDirectionDate;
		private NullableDateTime mResponseDueDate;
		private string mOfficerReceivingResponseCode;
		private string mOfficerReceivingResponseName;
		private NullableDateTime mResponseReceivedDate;
		private NullableDateTime mStatementExpectedDate;
		private string mOfficerReceivingStatementCode;
		private string mOfficerReceivingStatementName;
		/// <summary>
		/// PublicityInfoVerified uses YesNoCharField rather than bool, so how it is read and stored
		/// depends on that type.
		/// </summary>
		private YesNoCharField mPublicityInfoVerified;
		private string mUpdatedBy;
		private NullableDateTime mCreateDate;
		private NullableDateTime mUpdateDate;
		/// <summary>
		/// This public field has no accessor, unlike every other member.
		/// </summary>
		public string U_VERSION;

		public string DCApplicationTechnicalKey {
			get {
				return mDCApplicationTechnicalKey;
			}
			set {
				mDCApplicationTechnicalKey = value;
			}
		}
		public NullableDateTime ScreeningOpinionTargetDate {
			get {
				return mScreeningOpinionTargetDate;
			}
			set {
				mScreeningOpinionTargetDate = value;
			}
		}
		public NullableDateTime SosScreeningDirectionDate {
			get {
				return mSosScreeningDirectionDate;
			}
			set {
				mSosScreeningDirectionDate = value;
			}
		}
		/// <summary>
		/// ResponseDueDate is stored as set and is not computed from ScreeningOpinionTargetDate or
		/// SosScreeningDirectionDate.
		/// </summary>
		public NullableDateTime ResponseDueDate {
			get {
				return mResponseDueDate;
			}
			set {
				mResponseDueDate = value;
			}
		}
		/// <summary>
		/// Each officer appears as a code and a name in separate fields, and callers set both
		/// because neither setter fills in the other.
		/// </summary>
		public string OfficerReceivingResponseCode {
			get {
				return mOfficerReceivingResponseCode;
			}
			set {
				mOfficerReceivingResponseCode = value;
			}
		}
		public string OfficerReceivingResponseName {
			get {
				return mOfficerReceivingResponseName;
			}
			set {
				mOfficerReceivingResponseName = value;
			}
		}
		public NullableDateTime ResponseReceivedDate {
			get {
				return mResponseReceivedDate;
			}
			set {
				mResponseReceivedDate = value;
			}
		}
		public NullableDateTime StatementExpectedDate {
			get {
				return mStatementExpectedDate;
			}
			set {
				mStatementExpectedDate = value;
			}
		}
		public string OfficerReceivingStatementCode {
			get {
				return mOfficerReceivingStatementCode;
			}
			set {
				mOfficerReceivingStatementCode = value;
			}
		}
		public string OfficerReceivingStatementName {
			get {
				return mOfficerReceivingStatementName;
			}
			set {
				mOfficerReceivingStatementName = value;
			}
		}
		public YesNoCharField PublicityInfoVerified {
			get {
				return mPublicityInfoVerified;
			}
			set {
				mPublicityInfoVerified = value;
			}
		}
		public string UpdatedBy {
			get {
				return mUpdatedBy;
			}
			set {
				mUpdatedBy = value;
			}
		}
		public NullableDateTime UpdateDate {
			get {
				return mUpdateDate;
			}
			set {
				mUpdateDate = value;
			}
		}
		public NullableDateTime CreateDate {
			get {
				return mCreateDate;
			}
			set {
				mCreateDate = value;
			}
		}
	}

}
