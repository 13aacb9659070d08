/*
 * Carries one letter log row of a neighbour consultation: the letter type, the print, reply and
 * acknowledgement dates, the acknowledgement letter and the row audit fields. Its
 * NeighbourConsultationTechnicalKey ties it to the parent NeighbourConsultation, which builds a
 * default entry in PopulateValuesForInsert and inserts every entry in its list in
 * InsertChildObjects.
 */
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// Represents the DCLOG table. 
	/// </summary>
	public class NeighbourLetterLogEntry : IHasRowLevelAuditing
	{
		private string mTechnicalKey;
		/// <summary>
		/// Parent link; the default entry copies it from the consultation's TechnicalKey, so it is
		/// only correct if that key was generated first.
		/// </summary>
		private string mNeighbourConsultationTechnicalKey;
		private string mLetterType;
		private string mLetterTypeText;
		private NullableTypes.NullableDateTime mDatePrinted;
		/// <summary>
		/// Set to local time on the default entry built during insert; DatePrinted and
		/// DateAcknowledged are left unset on that path.
		/// </summary>
		private NullableTypes.NullableDateTime mDateReplyReceived;
		/// <summary>
		/// Filled on the default entry from the DCACKLETT initial value for the application's type;
		/// AcknowledgementLetterText is not set by that path.
		/// </summary>
		private string mAcknowledgementLetter;
		private string mAcknowledgementLetterText;
		private NullableTypes.NullableDateTime mDateAcknowledged;
		private string mUpdatedBy;
		private NullableTypes.NullableDateTime mUpdateDate;
		private NullableTypes.NullableDateTime mCreateDate;
        public string U_VERSION;

		public NeighbourLetterLogEntry(){}

		#region Properties
		public string TechnicalKey
		{
			get{ return mTechnicalKey; }
			set{ mTechnicalKey = value; }
		}
		
		public string NeighbourConsultationTechnicalKey
		{
			get{ return mNeighbourConsultationTechnicalKey; }
			set{ mNeighbourConsultationTechnicalKey = value; }
		}

		public string LetterType
		{
			get{ return mLetterType; }
			set{ mLetterType = value; }
		}

		public string LetterTypeText
		{
			get {return mLetterTypeText;}
			set {mLetterTypeText = value;}
		}

		public  NullableTypes.NullableDateTime DatePrinted
		{
			get{ return mDatePrinted; }
			set{ mDatePrinted = value; }
		}

		public NullableTypes.NullableDateTime DateReplyReceived
		{
			get{ return mDateReplyReceived; }
			set{ mDateReplyReceived = value; }
		}

		public string AcknowledgementLetter
		{
			get{ return mAcknowledgementLetter; }
			set{ mAcknowledgementLetter = value; }
		}

		public string AcknowledgementLetterText
		{
			get {return mAcknowledgementLetterText;}
			set {mAcknowledgementLetterText = value;}
		}

		public NullableTypes.NullableDateTime DateAcknowledged
		{
			get{ return mDateAcknowledged; }
			set{ mDateAcknowledged = value; }
		}
		
		public string UpdatedBy
		{
			get{ return mUpdatedBy; }
			set{ mUpdatedBy = value; }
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
	}
}
