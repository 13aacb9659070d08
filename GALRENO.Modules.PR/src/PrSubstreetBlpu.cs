using System;
using NullableTypes;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;


namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Class to hold information about the links between substreets and BLPUs.
	/// </summary>
	public class PrSubstreetBlpu 
	{
		/// <summary>
		/// Gets/Sets Blpu Key Value
		/// </summary>
		public string BlpuKeyVal;
		/// <summary>
		/// Gets/Sets Lpi Key Val
		/// </summary>
		public string LpiKeyVal;
		/// <summary>
		/// SubstreetID As NullableDecimal
		/// </summary>
		public NullableDecimal SubstreetID;
		/// <summary>
		/// U_VERSION As String
		/// </summary>
		public string U_VERSION;
		/// <summary>
		/// Verified As YesNoCharField
		/// </summary>
		public YesNoCharField Verified;	
	}
}
