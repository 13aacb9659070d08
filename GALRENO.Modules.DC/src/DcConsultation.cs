/*
 * Holds one consultation record for an application: who was consulted, which letter was sent, its
 * status, the dates printed, replied and expiring, and free-text notes and comments. Every
 * property is a direct get/set over a private field, so no date is derived from another.
 * DatePeriodExpires is stored as given and is not computed from DatePrinted and TimePeriod here.
 * The class implements IHasRowLevelAuditing next to its UpdatedBy, UpdateDate and CreateDate
 * members.
 */
using NullableTypes;
using GALRENO.UniformAppServices;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;

namespace GALRENO.Modules.DC
{
	public class DcConsultation : IHasRowLevelAuditing
	{
		private string mTechnicalKey;
		private string mDCApplicationTechnicalKey;
		private string mConsulteeCode;
		private string mConsulteeName;
		private string mLetterCode;
		private string mLetterText;
		private string mStatusCode;
		private string mStatusText;
		private NullableDateTime mDatePrinted;
		private NullableDateTime mDateReplyReceived;
		private string mNotes;
		private NullableDateTime mDatePeriodExpires;
		private string mConsulteeComments;
		/// <summary>
		/// TimePeriod is kept as a string, so any numeric meaning is left to callers.
		/// </summary>
		private string mTimePeriod;
		private string mUpdatedBy;
		private NullableDateTime mUpdateDate;
		private NullableDateTime mCreateDate;
		/// <summary>
		/// This public field sits outside the property list and has no accessor.
		/// </summary>
		public string U_VERSION;

		public string TechnicalKey {
			get {
				return mTechnicalKey;
			}
			set {
				mTechnicalKey = value;
			}
		}
		public string DCApplicationTechnicalKey {
			get {
				return mDCApplicationTechnicalKey;
			}
			set {
				mDCApplicationTechnicalKey = value;
			}
		}
		/// <summary>
		/// The code and name pairs (consultee, letter and status) are independent fields, and
		/// changing a code does not refresh its name or text.
		/// </summary>
		public string ConsulteeCode {
			get {
				return mConsulteeCode;
			}
			set {
				mConsulteeCode = value;
			}
		}
		public string ConsulteeName {
			get {
				return mConsulteeName;
			}
			set {
				mConsulteeName = value;
			}
		}
		public string LetterCode {
			get {
				return mLetterCode;
			}
			set {
				mLetterCode = value;
			}
		}
		public string LetterText {
			get {
				return mLetterText;
			}
			set {
				mLetterText = value;
			}
		}
		public string StatusCode {
			get {
				return mStatusCode;
			}
			set {
				mStatusCode = value;
			}
		}
		public string StatusText {
			get {
				return mStatusText;
			}
			set {
				mStatusText = value;
			}
		}
		public NullableDateTime DatePrinted {
			get {
				return mDatePrinted;
			}
			set {
				mDatePrinted = value;
			}
		}
		/// <summary>
		/// No ordering between dates is enforced, so a reply date earlier than DatePrinted, or a
		/// null one, is stored as given.
		/// </summary>
		public NullableDateTime DateReplyReceived {
			get {
				return mDateReplyReceived;
			}
			set {
				mDateReplyReceived = value;
			}
		}
		public string Notes {
			get {
				return mNotes;
			}
			set {
				mNotes = value;
			}
		}
		public NullableDateTime DatePeriodExpires {
			get {
				return mDatePeriodExpires;
			}
			set {
				mDatePeriodExpires = value;
			}
		}
		public string ConsulteeComments {
			get {
				return mConsulteeComments;
			}
			set {
				mConsulteeComments = value;
			}
		}
		public string TimePeriod {
			get {
				return mTimePeriod;
			}
			set {
				mTimePeriod = value;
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
