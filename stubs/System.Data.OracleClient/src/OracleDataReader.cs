// Stand-in for the Oracle client: reads the rows SQLite returns.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	public sealed class OracleDataReader : IDisposable
	{
		private SqliteDataReader m_reader;

		internal OracleDataReader(SqliteDataReader reader)
		{
			m_reader = reader;
		}

		public bool Read()
		{
			return m_reader.Read();
		}

		public int FieldCount
		{
			get { return m_reader.FieldCount; }
		}

		public string GetName(int i)
		{
			return m_reader.GetName(i);
		}

		/// <summary>
		/// Values keep SQLite's types, such as long for an integer, unlike the Oracle client, which
		/// gives decimal for NUMBER.
		/// </summary>
		public object GetValue(int i)
		{
			return m_reader.GetValue(i);
		}

		public bool IsDBNull(int i)
		{
			return m_reader.IsDBNull(i);
		}

		public OracleString GetOracleString(int i)
		{
			if (m_reader.IsDBNull(i))
			{
				return OracleString.Null;
			}
			return new OracleString(Convert.ToString(m_reader.GetValue(i)));
		}

		public void Close()
		{
			m_reader.Close();
		}

		public void Dispose()
		{
			Close();
		}
	}

	/// <summary>
	/// A string column value that may be null.
	/// </summary>
	public struct OracleString
	{
		public static readonly OracleString Null = new OracleString();

		private string m_value;

		public OracleString(string value)
		{
			m_value = value;
		}

		public override string ToString()
		{
			return m_value == null ? "Null" : m_value;
		}
	}
}
