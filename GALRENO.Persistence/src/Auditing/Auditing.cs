using System;
using System.Collections;
using NullableTypes;

namespace GALRENO.Persistence.Auditing
{
	/// <summary>
	/// A record whose row carries its create and update dates: the persistence layer stamps
	/// CreateDate on insert and UpdateDate on update.
	/// </summary>
	public interface IHasRowLevelAuditing
	{
		NullableDateTime CreateDate { set; }
		NullableDateTime UpdateDate { set; }
	}
}

namespace GALRENO.Persistence
{
	/// <summary>
	/// A record that AuditManager can write audit rows for.
	/// </summary>
	public interface IAuditable
	{
		string ReferenceValue { get; }
		string EntityName { get; }
		string UniqueIdentifier { get; }
	}

	public enum AuditActionType
	{
		Insert = 0,
		Update = 1,
		Delete = 2
	}

	/// <summary>
	/// Writes the audit trail.
	/// </summary>
	public class AuditManager
	{
		private AuditManager()
		{}

		/// <summary>
		/// Writes one audit row for the record, in the session's transaction.
		/// </summary>
		public static void SaveAuditRecord(IAuditable record, string screenName, string userName, AuditActionType action, PersistenceSession session)
		{
			Hashtable parameters = new Hashtable();
			parameters["entityname"] = record.EntityName;
			parameters["uniqueid"] = record.UniqueIdentifier;
			parameters["refval"] = record.ReferenceValue;
			parameters["screenname"] = screenName;
			parameters["userid"] = userName;
			parameters["action"] = action.ToString().ToUpper();
			parameters["auditdate"] = PersistenceSession.FormatDate(DateTime.Now);
			session.ExecuteNonQuery("INSERT INTO SCAUDIT (ENTITYNAME, UNIQUEID, REFVAL, SCREENNAME, USERID, ACTION, AUDITDATE) "
				+ "VALUES (:entityname, :uniqueid, :refval, :screenname, :userid, :action, :auditdate)", parameters);
		}
	}
}
