// Stand-in for the Oracle client: reads the rows SQLite returns.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	public sealed class OracleDataReader : IDisposable
	{
		private SqliteDataReader m_Reader;

		internal OracleDataReader(SqliteDataReader reader)
		{
			m_Reader = reader;
		}

		public bool Read()
		{
			return m_Reader.Read();
		}

		public int FieldCount
		{
			get { return m_Reader.FieldCount; }
		}

		public string GetName(int i)
		{
			return m_Reader.GetName(i);
		}

		public object GetValue(int i)
		{
			return m_Reader.GetValue(i);
		}

		public bool IsDBNull(int i)
		{
			return m_Reader.IsDBNull(i);
		}

		public OracleString GetOracleString(int i)
		{
			if (m_Reader.IsDBNull(i))
			{
				return OracleString.Null;
			}
			return new OracleString(Convert.ToString(m_Reader.GetValue(i)));
		}

		public void Close()
		{
			m_Reader.Close();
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

		private string m_Value;

		public OracleString(string value)
		{
			m_Value = value;
		}

		public bool IsNull
		{
			get { return m_Value == null; }
		}

		public string Value
		{
			get
			{
				if (m_Value == null)
				{
					throw new InvalidOperationException("The value is Null");
				}
				return m_Value;
			}
		}

		public override string ToString()
		{
			return m_Value == null ? "Null" : m_Value;
		}
	}
}
