using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using GALRENO.Persistence.Auditing;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// This class is mainly used as a child of the DcApplication. It matches the
	/// internal workings and is not required for functionality, but is required for 100%
	/// compliance with Uniform data model.
	/// 
	/// This object represents the link between a planning application and ward- an
	/// application may span several wards.
	/// </summary>
	public class DCWard : IHasRowLevelAuditing
	{
		private string mTechnicalKey;
		private string mDCApplicationTechnicalKey;
		private string mWardCode;
		private string mUpdatedBy;
		private NullableTypes.NullableDateTime mCreateDate;
		private NullableTypes.NullableDateTime mUpdateDate;
        public string U_VERSION;

		public DCWard(){}

		#region Properties
		/// <summary>
		/// Row key of this link. DCApplicationTechnicalKey names the owning application, so one
		/// application can hold several DCWard rows with different WardCode values.
		/// </summary>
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

		
		public string WardCode
		{
			get{ return mWardCode; }
			set{ mWardCode = value; }
		}

		/// <summary>
		/// UpdatedBy, CreateDate and UpdateDate back the row-level auditing interface this class
		/// implements.
		/// </summary>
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
