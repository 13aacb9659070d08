/*
 * Holds one district office entry, linked to an application through DCApplicationTechnicalKey. Its
 * setters store any value, null included, without checks.
 */
using NullableTypes;
using GALRENO.UniformAppServices;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;


namespace GALRENO.Modules.DC
{
	public class DCDistrictOffice : IHasRowLevelAuditing
	{
		private string mTechnicalKey;
		private string mDCApplicationTechnicalKey;
		private string mDistrictOfficeCode;
		private string mDistrictOfficeText;
		private string mUpdatedBy;
		private NullableDateTime mCreateDate;
		private NullableDateTime mUpdateDate;
		/// <summary>
		/// This is a public field, not a property, so unlike the other members it has no getter or
		/// setter to go through.
		/// </summary>
		public string U_VERSION;
		
		#region Properties
		public string TechnicalKey
		{
			get
			{
				return mTechnicalKey;
			}
			set
			{
				mTechnicalKey = value;
			}
		}
		public string DCApplicationTechnicalKey
		{
			get
			{
				return mDCApplicationTechnicalKey;
			}
			set
			{
				mDCApplicationTechnicalKey = value;
			}
		}
		/// <summary>
		/// DistrictOfficeCode and DistrictOfficeText are not kept in step by this class, so a
		/// caller changing the code must set the text too.
		/// </summary>
		public string DistrictOfficeCode
		{
			get
			{
				return mDistrictOfficeCode;
			}
			set
			{
				mDistrictOfficeCode = value;
			}
		}
		public string DistrictOfficeText
		{
			get
			{
				return mDistrictOfficeText;
			}
			set
			{
				mDistrictOfficeText = value;
			}
		}
		public string UpdatedBy
		{
			get
			{
				return mUpdatedBy;
			}
			set
			{
				mUpdatedBy = value;
			}
		}
		public NullableDateTime UpdateDate
		{
			get
			{
				return mUpdateDate;
			}
			set
			{
				mUpdateDate = value;
			}
		}
		public NullableDateTime CreateDate
		{
			get
			{
				return mCreateDate;
			}
			set
			{
				mCreateDate = value;
			}
		}
		#endregion

	}

}
