using NullableTypes;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using GALRENO.Persistence.Auditing;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// PrStreet
	/// </summary>
	public class PrStreet : IHasRowLevelAuditing 
	{
		/// <summary>
		/// Gets/Sets Key Value
		/// </summary>
		public string KeyValue;
		/// <summary>
		/// Gets/Sets UVersion
		/// </summary>
		public string U_VERSION;
		/// <summary>
		/// Gets/Sets USRN
		/// </summary>
		public NullableDecimal Usrn;
		/// <summary>
		/// Gets/Sets VersionNumber
		/// </summary>
		public NullableDecimal VersionNumber;
		/// <summary>
		/// Gets/Sets CurrencyFlag
		/// </summary>
		public NullableDecimal CurrencyFlag;
		/// <summary>
		/// Gets/Sets StreetType
		/// </summary>
		public string StreetType;
		/// <summary>
		/// Gets/Sets AuthorityCode
		/// </summary>
		public string AuthorityCode;
		/// <summary>
		/// Gets/Sets StartDate
		/// </summary>
		public NullableDateTime StartDate;
		/// <summary>
		/// Get/Sets ClosureDate
		/// </summary>
		public NullableDateTime ClosureDate;
		/// <summary>
		/// Gets/Sets StartEastings
		/// </summary>
		public string StartEastings;
		/// <summary>
		/// Gets/Sets StartNorthings
		/// </summary>
		public string StartNorthings;
		/// <summary>
		/// Gets/Sets EndEastings
		/// </summary>
		public string EndEastings;
		/// <summary>
		/// Gets/Sets EndNorthings
		/// </summary>
		public string EndNorthings;
		/// <summary>
		/// Gets/Sets Tolerance
		/// </summary>
		public NullableDecimal Tolerance;
		/// <summary>
		/// Gets/Sets StreetSubTypeCode
		/// </summary>
		public string StreetSubTypeCode;
		/// <summary>
		/// Gets/Sets StreetUseCode
		/// </summary>
		public string StreetUseCode;
		/// <summary>
		/// Gets/Sets NsgReleaseNumber
		/// </summary>
		public NullableDecimal NsgReleaseNumber;
		/// <summary>
		/// Gets/Sets NlpgReleaseNumber
		/// </summary>
		public NullableDecimal NlpgReleaseNumber;
		/// <summary>
		/// Gets/Sets ReasonForExclusionCode
		/// </summary>
		public string ReasonForExclusionCode;
		/// <summary>
		/// Gets/Sets CreatedDate
		/// </summary>
		public NullableDateTime CreatedDate;
		/// <summary>
		/// Gets/Sets UpdatedDate
		/// </summary>
		public NullableDateTime UpdatedDate;
		#region IHasRowLevelAuditing Members

		/// <summary>
		/// Explicit, set-only implementation: the auditing layer writes row dates through
		/// IHasRowLevelAuditing without exposing extra public members on PrStreet. The update stamp
		/// lands in UpdatedDate. The interface cannot read it back, so code reads the public field
		/// instead.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.UpdateDate
		{
			set { UpdatedDate = value; }
		}
    
		/// <summary>
		/// The creation stamp lands in CreatedDate, which is read directly from the field for the
		/// same reason.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.CreateDate	
		{	
			set { CreatedDate = value; }
		}
		#endregion
	}
}
