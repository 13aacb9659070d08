using System;
using System.Collections;

namespace GALRENO.Persistence.QueryObjects
{
	/// <summary>
	/// A SELECT to run through a PersistenceSession: SQL text, the values of its :name
	/// parameters, and whether it selects distinct rows.
	/// </summary>
	public class SelectStatement
	{
		private string m_Sql;
		private Hashtable m_Parameters = new Hashtable();
		private bool m_UseSelectDistinct;

		public SelectStatement(string sql)
		{
			m_Sql = sql;
		}

		/// <summary>
		/// Makes the statement SELECT DISTINCT.
		/// </summary>
		public bool UseSelectDistinct
		{
			get { return m_UseSelectDistinct; }
			set { m_UseSelectDistinct = value; }
		}

		/// <summary>
		/// Parameter values by name (without the colon).
		/// </summary>
		public Hashtable Parameters
		{
			get { return m_Parameters; }
		}

		public void AddParameter(string name, object value)
		{
			m_Parameters[name] = value;
		}

		/// <summary>
		/// The SQL text to run.
		/// </summary>
		public string Sql
		{
			get
			{
				string sql = m_Sql.TrimStart();
				if (m_UseSelectDistinct && sql.ToUpper().StartsWith("SELECT ") && !sql.ToUpper().StartsWith("SELECT DISTINCT "))
				{
					sql = "SELECT DISTINCT " + sql.Substring(7);
				}
				return sql;
			}
		}
	}

	public enum ValueComparisonOperator
	{
		Equals = 0
	}

	/// <summary>
	/// An ORDER BY list.
	/// </summary>
	public class OrderBys
	{
		private ArrayList m_Items = new ArrayList();

		public void AppendOrderBy(string column, ORMetadata.OrderByDirection direction)
		{
			m_Items.Add(column + (direction == ORMetadata.OrderByDirection.Descending ? " DESC" : " ASC"));
		}

		/// <summary>
		/// " ORDER BY a ASC, b DESC", or "" when empty.
		/// </summary>
		public string ToSql()
		{
			if (m_Items.Count == 0)
			{
				return "";
			}
			return " ORDER BY " + String.Join(", ", (string[])m_Items.ToArray(typeof(string)));
		}
	}

	/// <summary>
	/// Builds SELECTs of a mapped type's columns from its table.
	/// </summary>
	public class SelectStatementBuilder
	{
		private SelectStatementBuilder()
		{}

		/// <summary>
		/// SELECT the type's columns FROM its table WHERE the given SQL.
		/// </summary>
		public static SelectStatement BuildStatementWithWhereSql(Type type, string whereSql)
		{
			ORMetadata.TypeMapping mapping = ORMetadata.TypeMapping.GetTypeMapping(type);
			string[] columns = new string[mapping.Members.Count];
			for (int i = 0; i < columns.Length; i++)
			{
				columns[i] = ((ORMetadata.MemberMapping)mapping.Members[i]).Column;
			}
			string sql = "SELECT " + String.Join(", ", columns) + " FROM " + mapping.TableName;
			if (whereSql != null && whereSql.Trim() != "")
			{
				sql += " WHERE " + whereSql;
			}
			return new SelectStatement(sql);
		}

		/// <summary>
		/// As BuildStatementWithWhereSql, with one predicate: the column compared with a value
		/// given as SQL text (quoted and escaped by the caller).
		/// </summary>
		public static SelectStatement BuildStatementWithNewBasicPredicate(Type type, string column, ValueComparisonOperator comparison, string valueSql)
		{
			return BuildStatementWithWhereSql(type, column + " = " + valueSql);
		}
	}
}
