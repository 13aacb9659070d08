using GALRENO.Persistence;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// Writes the application log.
	/// </summary>
	public class ApplicationLogManager
	{
		private ApplicationLogManager()
		{}

		/// <summary>
		/// Inserts the record's log entry and, when asked, its property link, in the session's
		/// transaction.
		/// </summary>
		/// <param name="record">The record to log.</param>
		/// <param name="includePropertyLink">Whether to insert the property link too.</param>
		/// <param name="session">The session to write with.</param>
		public static void GenerateApplicationLog(IGeneratesApplicationLog record, bool includePropertyLink, PersistenceSession session)
		{
			session.InsertObject(record.GetApplicationLogItem());
			if (includePropertyLink)
			{
				session.InsertObject(record.GetApplicationPropertyLink());
			}
		}
	}
}
