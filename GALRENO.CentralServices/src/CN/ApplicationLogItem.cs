using NullableTypes;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// An entry of the application log (a CNAPPLOG row).
	/// </summary>
	public class ApplicationLogItem
	{
		/// <summary>
		/// The technical key of the application.
		/// </summary>
		public string KeyVal;
		public string RefVal;
		public string Subsys;
		public string SysID;
		public string Status;
		public string Description;
		public string Details;
		public NullableDateTime CreatedDate;
	}
}
