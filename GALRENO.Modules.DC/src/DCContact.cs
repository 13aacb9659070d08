/*
 * Holds one contact row as plain read/write state. Each property passes straight through to its
 * private field, with no validation, conversion or change tracking. The class implements
 * IHasRowLevelAuditing alongside its UpdatedBy, CreateDate and UpdateDate members.
 */
using NullableTypes;
using GALRENO.UniformAppServices;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;

namespace GALRENO.Modules.DC 
{
	public class DCContact : IHasRowLevelAuditing 
	{
		private string mTechnicalKey;
		private string mParentTechnicalKey;
		private string mContactTypeCode;
		private string mContactTypeText;
		private string mAddress;
		private string mUpdatedBy;
		private NullableDateTime mCreateDate;
		private NullableDateTime mUpdateDate;
		/// <summary>
		/// U_VERSION is a public field rather than a property and has no backing member, so code
		/// that reads only properties will not see it.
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
		public string ParentTechnicalKey
		{
			get
			{
				return mParentTechnicalKey;
			}
			set
			{
				mParentTechnicalKey = value;
			}
		}
		/// <summary>
		/// The code and its text are separate fields, and setting one leaves the other unchanged.
		/// </summary>
		public string ContactTypeCode
		{
			get
			{
				return mContactTypeCode;
			}
			set
			{
				mContactTypeCode = value;
			}
		}
		public string ContactTypeText
		{
			get
			{
				return mContactTypeText;
			}
			set
			{
				mContactTypeText = value;
			}
		}
		public string Address
		{
			get
			{
				return mAddress;
			}
			set
			{
				mAddress = value;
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
