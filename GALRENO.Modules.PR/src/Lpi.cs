using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
 
namespace GALRENO.Modules.PR 
{
	#region class Lpi
	/// <summary>
	/// Holds a lpi info.
	/// </summary>
	public class Lpi 
	{
		/// <summary>
		/// Gets the property key value
		/// </summary>
		public string PropertyKeyVal;
		/// <summary>
		/// Gets the Address
		/// </summary>
		public string Address;
		/// <summary>
		/// Gets the Lpi Key Value
		/// </summary>
		public string LPIKeyval;
		/// <summary>
		/// GetStreetByLpi looks this value up as a PR_ST_DESC key value, not a street key.
		/// </summary>
		public string StreetKeyval;
	}
	#endregion
}
