/*
 * Holds one property constraint copied onto a Development Control application.
 * DcManager.generateDcPropertyConstraints builds one for each constraint of the linked property,
 * setting the application key, primary key values, code, name and status code. It inserts them in
 * one batch after the application itself is inserted, and generateConsultees then looks up
 * consultees by each ConstraintCode. Like DCParish, it is a plain field-and-property record under
 * the row-level auditing interface.
 */
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.DC
{
   public class DcPropertyConstraint : IHasRowLevelAuditing
	{
		public string U_VERSION = null;

		#region private fields
		private string mTechnicalKey = null;
		private string mDCApplicationTechnicalKey = null;
		private string mConstraintCode = null;
		/// <summary>
		/// generateDcPropertyConstraints leaves this and mConstraintStatusText unset, so both stay
		/// null on the records it inserts.
		/// </summary>
		private string mConstraintText = null;
		private string mConstraintStatusCode = null;
		private string mConstraintStatusText = null;
		private string mConstraintName = null;
		private string mUpdatedBy = null;
		private NullableTypes.NullableDateTime mCreateDate;
		private NullableTypes.NullableDateTime mUpdateDate;
		#endregion

		#region Public properties

		public string TechnicalKey
		{
			get{ return mTechnicalKey;}
			set{ mTechnicalKey = value;}
		}

		public string DCApplicationTechnicalKey
		{
			get { return mDCApplicationTechnicalKey;}
			set { mDCApplicationTechnicalKey = value;}
		}

		public string ConstraintCode
		{
			get { return mConstraintCode; }
			set { mConstraintCode = value; }
		}
		public string ConstraintText
		{
			get { return mConstraintText;}
			set { mConstraintText = value; }
		}
		public string ConstraintStatusCode
		{
			get { return mConstraintStatusCode; }
			set { mConstraintStatusCode = value; }
		}

		public string ConstraintStatusText
		{
			get { return mConstraintStatusText;}
			set { mConstraintStatusText = value; }
		}
		public string ConstraintName
		{
			get { return mConstraintName; }
			set { mConstraintName = value;}
		}
		public string UpdatedBy
		{
			get { return mUpdatedBy; }
			set { mUpdatedBy = value; }
		}
		public NullableTypes.NullableDateTime UpdateDate
		{
			get { return mUpdateDate; }
			set { mUpdateDate = value; }
		}
		public NullableTypes.NullableDateTime CreateDate
		{
			get { return mCreateDate;}
			set { mCreateDate = value; } 
		}
		#endregion
	}
}
