using NullableTypes;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR 
{
	/// <summary>
	/// Summary description for PrSubstreet.
	/// </summary>
	public class PrSubstreet 
	{
		/// <summary>
		/// Gets/Sets SubstreetID
		/// </summary>
		public NullableDecimal SubstreetID;
		/// <summary>
		/// Gets/Sets CleansingZoneID
		/// </summary>
		public NullableDecimal CleansingZoneID;
		/// <summary>
		/// Gets/Sets StartDescription
		/// </summary>
		public string StartDescription;
		/// <summary>
		/// Gets/Sets StopDescription
		/// </summary>
		public string StopDescription;
		/// <summary>
		/// Gets/Sets Description
		/// </summary>
		public string Description;
		/// <summary>
		/// Gets/Sets ParentStreetKeyValue
		/// </summary>
		public string ParentStreetKeyValue;
		/// <summary>
		/// Gets/Sets ParentStreetDescriptionKeyValue
		/// </summary>
		public string	ParentStreetDescriptionKeyValue;
		/// <summary>
		/// Gets/Sets StartStreetKeyValue
		/// </summary>
		public string StartStreetKeyValue;
		/// <summary>
		/// Gets/Sets StartStreetDescriptionKeyValue
		/// </summary>
		public string StartStreetDescriptionKeyValue;
		/// <summary>
		/// Gets/Sets StopStreetKeyValue
		/// </summary>
		public string StopStreetKeyValue;
		/// <summary>
		/// Gets/Sets StopStreetDescriptionKeyValue
		/// </summary>
		public string StopStreetDescriptionKeyValue;
		/// <summary>
		/// Gets/Sets U_VERSION
		/// </summary>
		public string U_VERSION; 
		}
}
