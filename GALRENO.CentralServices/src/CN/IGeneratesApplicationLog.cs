namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// A record whose creation is written to the application log (see ApplicationLogManager).
	/// </summary>
	public interface IGeneratesApplicationLog
	{
		/// <summary>
		/// The log entry of the record.
		/// </summary>
		ApplicationLogItem GetApplicationLogItem();

		/// <summary>
		/// The link of the record to its property.
		/// </summary>
		ApplicationPropertyLink GetApplicationPropertyLink();
	}
}
