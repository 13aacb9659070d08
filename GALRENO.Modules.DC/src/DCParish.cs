/*
 * Holds one parish code linked to a Development Control application through that application's
 * technical key. It is a plain record of private fields behind get/set properties, with no checks
 * or logic. It sits under the row-level auditing interface and carries its own update user and
 * create/update dates.
 */
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// A parish associated with a Development Control application.
	/// </summary>
	public class DCParish : IHasRowLevelAuditing
	{
		/// <summary>
		/// A public field rather than a property, so it starts null until something assigns it.
		/// </summary>
		public string U_VERSION = null;

		#region private fields
		private string mTechnicalKey = null;
		private string mDCApplicationTechnicalKey = null;
		private string mParishCode = null;
		private string mUpdatedBy = null;
		private NullableTypes.NullableDateTime mCreateDate;
		private NullableTypes.NullableDateTime mUpdateDate;
		#endregion

		#region Constructors
		public DCParish()
		{
		}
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
		public string ParishCode
		{
			get { return mParishCode; }
			set { mParishCode = value;}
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
