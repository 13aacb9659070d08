/*
 * Maps rows of one Oracle alias to objects and objects back to rows, using the TypeMapping
 * metadata of each type. Reads run a SelectStatement, match each result column to a mapped member
 * by name, build objects through their parameterless constructor, and then look up code texts with
 * one more query per code. Inserts and updates build SQL with positional :pN parameters taken from
 * the mapped members. Every command is built by MakeCommand, which attaches whatever transaction
 * is held at that moment. All values pass through ToDbValue and FromDbValue, which keep dates as
 * invariant text.
 */
using System;
using System.Collections;
using System.Data.OracleClient;
using System.Globalization;
using NullableTypes;
using GALRENO.Persistence.Auditing;
using GALRENO.Persistence.ORMetadata;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.DbConnection;

namespace GALRENO.Persistence
{
	/// <summary>
	/// A connection to the database of one alias, reading and writing mapped objects (see
	/// TypeMapping). Without BeginTransaction each statement stands alone.
	/// </summary>
	public class PersistenceSession : IDisposable
	{
		/// <summary>
		/// Year first, zero-padded fields and a 24-hour clock, so comparing two formatted strings
		/// character by character orders them as the dates they hold.
		/// </summary>
		private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

		private string m_databaseID;
		private OracleConnection m_connection;
		/// <summary>
		/// Null while no transaction is open; MakeCommand copies this field onto each command as it
		/// builds it.
		/// </summary>
		private OracleTransaction m_transaction;

		/// <summary>
		/// Opens the database of the configured alias.
		/// </summary>
		public PersistenceSession(string databaseID)
		{
			m_databaseID = databaseID;
			// The connection opens in the constructor, so a bad alias or a failed open throws here
			// and leaves no session to dispose.
			m_connection = new OracleConnection(DatabaseAliasHelper.GetAlias(databaseID).ConnectionString);
			m_connection.Open();
		}

		public string DatabaseID
		{
			get { return m_databaseID; }
		}

		#region Transactions
		public void BeginTransaction()
		{
			// Only commands built after this call join the transaction, because MakeCommand reads
			// the field when it creates each command.
			m_transaction = m_connection.BeginTransaction();
		}

		public void CommitTransaction()
		{
			// With no open transaction this does nothing, so a second call is harmless; clearing
			// the field makes later commands run on their own.
			if (m_transaction != null)
			{
				m_transaction.Commit();
				m_transaction = null;
			}
		}

		public void RollbackTransaction()
		{
			if (m_transaction != null)
			{
				m_transaction.Rollback();
				m_transaction = null;
			}
		}
		#endregion

		#region Retrieval
		public object RetrieveObject(SelectStatement select, Type type)
		{
			// Asks for at most one row, so further rows of the statement are never read; an empty
			// result gives null.
			ArrayList list = RetrieveObjectList(select, type, 1L);
			return list.Count == 0 ? null : list[0];
		}

		public object RetrieveObject(string sql, Type type)
		{
			return RetrieveObject(new SelectStatement(sql), type);
		}

		public ArrayList RetrieveObjectList(string sql, Type type)
		{
			// A maxRows of 0 means no row limit.
			return RetrieveObjectList(new SelectStatement(sql), type, 0L);
		}

		public ArrayList RetrieveObjectList(SelectStatement select, Type type)
		{
			return RetrieveObjectList(select, type, 0L);
		}

		/// <summary>
		/// The rows of the statement as objects of the type: every mapped member whose column is
		/// in the result is set, and the code-text members are filled. At most maxRows rows, or
		/// all when maxRows is 0.
		/// </summary>
		public ArrayList RetrieveObjectList(SelectStatement select, Type type, long maxRows)
		{
			TypeMapping mapping = TypeMapping.GetTypeMapping(type);
			ArrayList result = new ArrayList();
			OracleCommand command = MakeCommand(select.Sql, select.Parameters);
			using (OracleDataReader reader = command.ExecuteReader())
			{
				// Each column is matched to a member once, before any row is read; a column with
				// no mapped member leaves a null entry, which is skipped for every row.
				MemberMapping[] members = new MemberMapping[reader.FieldCount];
				for (int i = 0; i < reader.FieldCount; i++)
				{
					members[i] = mapping.FindMemberByColumn(reader.GetName(i));
				}
				// The limit is checked before Read, so no extra row is fetched: maxRows 2 on a
				// five-row result builds two objects and stops.
				while ((maxRows == 0 || result.Count < maxRows) && reader.Read())
				{
					// The type needs a public parameterless constructor.
					object target = Activator.CreateInstance(type);
					for (int i = 0; i < members.Length; i++)
					{
						if (members[i] != null)
						{
							// DBNull is turned into null before conversion, so FromDbValue sees
							// plain null for every empty column.
							members[i].SetValue(target, FromDbValue(reader.IsDBNull(i) ? null : reader.GetValue(i), members[i].MemberType));
						}
					}
					result.Add(target);
				}
			}
			// Code texts are looked up only after the reader is disposed, each with its own
			// ExecuteScalar per object and per code member.
			foreach (object target in result)
			{
				FillCodeTexts(target, mapping);
			}
			return result;
		}

		/// <summary>
		/// Fills every child collection of the mapping with the rows that point back at the
		/// object's key.
		/// </summary>
		public void RetrieveAllChildObjectReferences(object target, Type type)
		{
			TypeMapping mapping = TypeMapping.GetTypeMapping(type);
			// Only the first key member is used, so the parent's key is treated as a single
			// column.
			object key = ToDbValue(((MemberMapping)mapping.KeyMembers[0]).GetValue(target));
			foreach (ChildMapping child in mapping.Children)
			{
				TypeMapping childMapping = TypeMapping.GetTypeMapping(child.ElementType);
				MemberMapping parentMember = null;
				// The last member named by ParentMember wins; if no member matches, parentMember
				// stays null and the Column access below throws a NullReferenceException.
				foreach (MemberMapping member in childMapping.Members)
				{
					if (member.Name == child.ParentMember)
					{
						parentMember = member;
					}
				}
				// Selects the child rows whose parent column equals the key bound as :parentkey;
				// the whole list replaces the collection member.
				SelectStatement select = SelectStatementBuilder.BuildStatementWithWhereSql(child.ElementType, parentMember.Column + " = :parentkey");
				select.AddParameter("parentkey", key);
				child.Member.SetValue(target, RetrieveObjectList(select, child.ElementType, 0L));
			}
		}

		private void FillCodeTexts(object target, TypeMapping mapping)
		{
			foreach (CodeTextMapping codeText in mapping.CodeTexts)
			{
				object code = codeText.CodeMember.GetValue(target);
				// A null or empty code leaves the text member as it was, without clearing it.
				if (code == null || code.ToString() == "")
				{
					continue;
				}
				Hashtable parameters = new Hashtable();
				parameters["codename"] = codeText.CodeList;
				parameters["codevalue"] = code.ToString();
				object text = ExecuteScalar("SELECT CODETEXT FROM CNCODE WHERE CODENAME = :codename AND CODEVALUE = :codevalue", parameters);
				// If CNCODE has no row, or the text column is null, the member is set to null.
				codeText.Member.SetValue(target, text == null || text is DBNull ? null : text.ToString());
			}
		}
		#endregion

		#region Insert and update
		/// <summary>
		/// Inserts the object's row; a record with row-level auditing gets its create date first.
		/// </summary>
		public void InsertObject(object target)
		{
			TypeMapping mapping = TypeMapping.GetTypeMapping(target.GetType());
			// The create date is set before the member values are read, so this insert writes it.
			if (target is IHasRowLevelAuditing)
			{
				((IHasRowLevelAuditing)target).CreateDate = DateTime.Now;
			}
			// Every mapped member is written, keys included, with parameters named in member
			// order: members A and B of table T give INSERT INTO T (A, B) VALUES (:p0, :p1).
			string[] columns = new string[mapping.Members.Count];
			string[] names = new string[mapping.Members.Count];
			Hashtable parameters = new Hashtable();
			for (int i = 0; i < columns.Length; i++)
			{
				MemberMapping member = (MemberMapping)mapping.Members[i];
				columns[i] = member.Column;
				names[i] = ":p" + i;
				parameters["p" + i] = ToDbValue(member.GetValue(target));
			}
			// Table and column names come from the mapping and are joined into the SQL text; only
			// the values are bound as parameters.
			ExecuteNonQuery("INSERT INTO " + mapping.TableName + " (" + String.Join(", ", columns) + ") VALUES (" + String.Join(", ", names) + ")", parameters);
		}

		public void InsertObjects(ICollection targets)
		{
			// Each object is a separate statement, so without a transaction a failure partway
			// leaves the earlier rows inserted.
			foreach (object target in targets)
			{
				InsertObject(target);
			}
		}

		/// <summary>
		/// Updates the object's row, found by its key members; a record with row-level auditing
		/// gets its update date first.
		/// </summary>
		public void UpdateObject(object target)
		{
			TypeMapping mapping = TypeMapping.GetTypeMapping(target.GetType());
			// UpdateDate is set before the values are read, so this update writes it.
			if (target is IHasRowLevelAuditing)
			{
				((IHasRowLevelAuditing)target).UpdateDate = DateTime.Now;
			}
			ArrayList sets = new ArrayList();
			ArrayList keys = new ArrayList();
			Hashtable parameters = new Hashtable();
			// Index i names the parameter for both lists, so the names stay tied to member
			// positions: key K at position 0 and member N at 1 give SET N = :p1 WHERE K = :p0.
			for (int i = 0; i < mapping.Members.Count; i++)
			{
				MemberMapping member = (MemberMapping)mapping.Members[i];
				parameters["p" + i] = ToDbValue(member.GetValue(target));
				// Key members form the WHERE clause, joined with AND; every other member is set,
				// so each non-key column is overwritten, nulls included.
				if (mapping.KeyMembers.Contains(member))
				{
					keys.Add(member.Column + " = :p" + i);
				}
				else
				{
					sets.Add(member.Column + " = :p" + i);
				}
			}
			string sql = "UPDATE " + mapping.TableName + " SET " + String.Join(", ", (string[])sets.ToArray(typeof(string)))
				+ " WHERE " + String.Join(" AND ", (string[])keys.ToArray(typeof(string)));
			ExecuteNonQuery(sql, parameters);
		}
		#endregion

		#region Commands
		private OracleCommand MakeCommand(string sql, Hashtable parameters)
		{
			OracleCommand command = new OracleCommand(sql, m_connection);
			// A null transaction makes the command run on its own.
			command.Transaction = m_transaction;
			if (parameters != null)
			{
				foreach (DictionaryEntry parameter in parameters)
				{
					// Null values are bound as DBNull.Value, so the column receives SQL NULL.
					command.Parameters.AddWithValue((string)parameter.Key, parameter.Value == null ? DBNull.Value : parameter.Value);
				}
			}
			return command;
		}

		/// <summary>
		/// Runs SQL with :name parameters in the session's transaction.
		/// </summary>
		public int ExecuteNonQuery(string sql, Hashtable parameters)
		{
			return MakeCommand(sql, parameters).ExecuteNonQuery();
		}

		/// <summary>
		/// The first column of the first row, or null.
		/// </summary>
		public object ExecuteScalar(string sql, Hashtable parameters)
		{
			return MakeCommand(sql, parameters).ExecuteScalar();
		}
		#endregion

		#region Value conversion
		/// <summary>
		/// Dates are stored as text that sorts in date order.
		/// </summary>
		public static string FormatDate(DateTime date)
		{
			return date.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Unwraps the nullable and flag wrapper types into plain values; a null inside a wrapper
		/// becomes null, and dates become FormatDate text rather than DateTime.
		/// </summary>
		private static object ToDbValue(object value)
		{
			if (value == null)
			{
				return null;
			}
			if (value is NullableDecimal)
			{
				NullableDecimal number = (NullableDecimal)value;
				return number.IsNull ? null : (object)number.Value;
			}
			if (value is NullableDateTime)
			{
				NullableDateTime date = (NullableDateTime)value;
				return date.IsNull ? null : FormatDate(date.Value);
			}
			if (value is YesNoCharField)
			{
				return ((YesNoCharField)value).ToDbString();
			}
			if (value is TrueFalseCharField)
			{
				return ((TrueFalseCharField)value).ToDbString();
			}
			return value;
		}

		/// <summary>
		/// Reverses ToDbValue according to the member's declared type, and a null read value
		/// becomes the Null of each nullable wrapper. Any other type goes through
		/// Convert.ChangeType, which fails on null for a value type.
		/// </summary>
		private static object FromDbValue(object value, Type type)
		{
			if (type == typeof(string))
			{
				return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			if (type == typeof(NullableDecimal))
			{
				return value == null ? NullableDecimal.Null : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
			}
			if (type == typeof(NullableDateTime))
			{
				return value == null ? NullableDateTime.Null : ToDateTime(value);
			}
			if (type == typeof(YesNoCharField))
			{
				return YesNoCharField.FromDbString(value == null ? null : value.ToString());
			}
			if (type == typeof(TrueFalseCharField))
			{
				return TrueFalseCharField.FromDbString(value == null ? null : value.ToString());
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static DateTime ToDateTime(object value)
		{
			if (value is DateTime)
			{
				return (DateTime)value;
			}
			// Text written by FormatDate parses back under the invariant culture.
			return DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
		}
		#endregion

		/// <summary>
		/// Rolls back a transaction still open and closes the connection.
		/// </summary>
		public void Dispose()
		{
			RollbackTransaction();
			m_connection.Close();
		}
	}
}
