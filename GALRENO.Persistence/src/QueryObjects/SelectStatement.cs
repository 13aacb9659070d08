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
		private string m_sql;
		private Hashtable m_parameters = new Hashtable();
		private bool m_useSelectDistinct;

		public SelectStatement(string sql)
		{
			m_sql = sql;
		}

		/// <summary>
		/// Makes the statement SELECT DISTINCT.
		/// </summary>
		public bool UseSelectDistinct
		{
			set { m_useSelectDistinct = value; }
		}

		/// <summary>
		/// Parameter values by name (without the colon).
		/// </summary>
		public Hashtable Parameters
		{
			get { return m_parameters; }
		}

		public void AddParameter(string name, object value)
		{
			m_parameters[name] = value;
		}

		/// <summary>
		/// The SQL text to run.
		/// </summary>
		public string Sql
		{
			get
			{
				string sql = m_sql.TrimStart();
				if (m_useSelectDistinct && sql.ToUpper().StartsWith("SELECT "))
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
		private ArrayList m_items = new ArrayList();

		public void AppendOrderBy(string column, ORMetadata.OrderByDirection direction)
		{
			m_items.Add(column + (direction == ORMetadata.OrderByDirection.Descending ? " DESC" : " ASC"));
		}

		/// <summary>
		/// " ORDER BY a ASC, b DESC", or "" when empty.
		/// </summary>
		public string ToSql()
		{
			if (m_items.Count == 0)
			{
				return "";
			}
			return " ORDER BY " + String.Join(", ", (string[])m_items.ToArray(typeof(string)));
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
			return new SelectStatement("SELECT " + String.Join(", ", columns) + " FROM " + mapping.TableName + " WHERE " + whereSql);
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
