using NullableTypes;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;


namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Class to hold ESU Street Link Details.
	/// </summary>
	public class PrEsuStreetLink : IHasRowLevelAuditing 
	{
		/// <summary>
		/// Gets/Sets KeyValue
		/// </summary>
		public string KeyValue;
		/// <summary>
		/// Gets/Sets StreetKeyValue
		/// </summary>
		public string StreetKeyValue;
		/// <summary>
		/// Gets/Sets EsuKeyValue
		/// </summary>
		public string EsuKeyValue;
		/// <summary>
		/// Gets/Sets UVersion
		/// </summary>
		public string	U_VERSION;
		/// <summary>
		/// Gets/Sets CurrencyFlag
		/// </summary>
		public NullableDecimal CurrencyFlag;
		/// <summary>
		/// Gets/Sets StartDate
		/// </summary>
		public NullableDateTime StartDate;
		/// <summary>
		/// Gets/Sets EndDate
		/// </summary>
		public NullableDateTime EndDate;
		/// <summary>
		/// Gets/Sets NsgReleaseNumber
		/// </summary>
		public NullableDecimal NsgReleaseNumber;
		/// <summary>
		/// Gets/Sets NlpgReleaseNumber
		/// </summary>
		public NullableDecimal NlpgReleaseNumber;
		/// <summary>
		/// Gets/Set CreatedDate
		/// </summary>
		public NullableDateTime CreatedDate;
		/// <summary>
		/// Gets/Set UpdatedDate
		/// </summary>
		public NullableDateTime UpdatedDate;
		#region IHasRowLevelAuditing Members

		/// <summary>
		/// Explicit, set-only audit member. Stamps written through IHasRowLevelAuditing end up in
		/// UpdatedDate, and that field is the only place to read them back.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.UpdateDate
		{
			set { UpdatedDate = value; }
		}

		/// <summary>
		/// The creation stamp is kept in CreatedDate.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.CreateDate	
		{	
			set { CreatedDate = value; }
		}
		#endregion
	}

}
