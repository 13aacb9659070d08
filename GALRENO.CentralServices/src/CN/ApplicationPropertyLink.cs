namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// The link of an application to its property (a CNAPPPROP row).
	/// </summary>
	public class ApplicationPropertyLink
	{
		/// <summary>
		/// The technical key of the application.
		/// </summary>
		public string KeyVal;
		/// <summary>
		/// The technical key of the property.
		/// </summary>
		public string PropertyKeyVal;
		public string Subsys;
		public string SysID;
	}
}
