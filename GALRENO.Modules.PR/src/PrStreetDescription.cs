using NullableTypes;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using GALRENO.Persistence.Auditing;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Holds Info about each Streets Description.
	/// </summary>
	public class PrStreetDescription : IHasRowLevelAuditing 
	{
		/// <summary>
		/// Gets Set Key Value
		/// </summary>
		public string KeyValue;
		/// <summary>
		/// Gets Set PArentStreetKeyVal
		/// </summary>
		public string ParentStreetKeyValue;
		/// <summary>
		/// Gets Set U_VERSION
		/// </summary>
		public string U_VERSION;
		/// <summary>
		/// Gets Set Street Name
		/// </summary>
		public string StreetName;
		/// <summary>
		/// Gets Set LocalityName
		/// </summary>
		public string	LocalityName;
		/// <summary>
		/// Gets Set TownName
		/// </summary>
		public string TownName;
		/// <summary>
		/// Gets Set CountyName
		/// </summary>
		public string CountyName;
		/// <summary>
		/// Gets Set StreetNameUseCode
		/// </summary>
		public string StreetNameUseCode;
		/// <summary>
		/// Gets Set DependantStreet
		/// </summary>
		public string DependantStreet;
		/// <summary>
		/// Gets Set TradingEstate
		/// </summary>
		public string	TradingEstate;
		/// <summary>
		/// Gets Set DistrictName
		/// </summary>
		public string DistrictName ;
		/// <summary>
		/// Gets Set PostalTown
		/// </summary>
		public string PostalTown;
		/// <summary>
		/// Gets Set PostalCounty
		/// </summary>
		public string PostalCounty;
		/// <summary>
		/// Gets Set CreatedDate
		/// </summary>
		public NullableDateTime CreatedDate;
		/// <summary>
		/// Gets Set UpdatedDate
		/// </summary>
		public NullableDateTime UpdatedDate;
		/// <summary>
		/// Gets Set StreetNameExclusionFlag
		/// </summary>
		public string StreetNameExclusionFlag;
		/// <summary>
		/// Gets Set LocalityNameExclusionFlag
		/// </summary>
		public string LocalityNameExclusionFlag;
		/// <summary>
		/// Gets Set TownNameExclusionFlag
		/// </summary>
		public string TownNameExclusionFlag;
		/// <summary>
		/// Gets Set CountyNameExclusionFlag
		/// </summary>
		public string CountyNameExclusionFlag;
		/// <summary>
		/// Gets Set DependantStreetExclusionFlag
		/// </summary>
		public string DependantStreetExclusionFlag;
		/// <summary>
		/// Gets Set TradingEstateExclusionFlag
		/// </summary>
		public string TradingEstateExclusionFlag;
		/// <summary>
		/// Gets Set DistrictNameExclusionFlag
		/// </summary>
		public string DistrictNameExclusionFlag;
		#region IHasRowLevelAuditing Members

		/// <summary>
		/// Explicit, set-only implementation: audit stamps written through IHasRowLevelAuditing are
		/// stored in UpdatedDate. The interface offers no getter, so the dates are read back only
		/// from the public fields. ParentStreetKeyValue in this class is what GetStreetByLpi
		/// follows to reach the street.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.UpdateDate
		{
			set { UpdatedDate = value; }
		}
    
		/// <summary>
		/// The creation stamp is stored in CreatedDate. The interface does not expose it for
		/// reading.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.CreateDate	
		{	
			set { CreatedDate = value; }
		}
		#endregion
	}
}
