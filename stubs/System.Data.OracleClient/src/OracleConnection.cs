// Stand-in for the Oracle client and server: the ADO.NET members the project calls, handing the
// SQL to SQLite through Mono.Data.Sqlite. "data source" in the connection string names the SQLite
// database file; user id and password are kept but not checked.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	/// <summary>
	/// A connection to the database file named by "data source". Opening a file that does not
	/// exist fails, as an unknown instance would.
	/// </summary>
	public sealed class OracleConnection
	{
		private string m_connectionString = "";
		private SqliteConnection m_sqliteConnection;

		public OracleConnection()
		{
		}

		public OracleConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString
		{
			set { m_connectionString = value; }
		}

		public ConnectionState State
		{
			get { return m_sqliteConnection == null ? ConnectionState.Closed : m_sqliteConnection.State; }
		}

		internal SqliteConnection SqliteConnection
		{
			get { return m_sqliteConnection; }
		}

		public void Open()
		{
			string dataSource = null;
			foreach (string part in m_connectionString.Split(';'))
			{
				int equals = part.IndexOf('=');
				if (equals > 0 && part.Substring(0, equals).Trim().ToLower() == "data source")
				{
					dataSource = part.Substring(equals + 1).Trim();
				}
			}
			if (dataSource == null || dataSource == "")
			{
				throw new OracleException("ORA-12154: TNS:could not resolve the connect identifier specified");
			}
			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
			builder.DataSource = dataSource;
			builder.FailIfMissing = true;
			m_sqliteConnection = new SqliteConnection(builder.ToString());
			try
			{
				m_sqliteConnection.Open();
			}
			catch (Exception err)
			{
				m_sqliteConnection = null;
				throw new OracleException("ORA-12154: could not open " + dataSource + ": " + err.Message);
			}
		}

		public OracleTransaction BeginTransaction()
		{
			return new OracleTransaction(m_sqliteConnection.BeginTransaction());
		}

		public void Close()
		{
			if (m_sqliteConnection != null)
			{
				m_sqliteConnection.Close();
				m_sqliteConnection = null;
			}
		}
	}

	/// <summary>
	/// A transaction on the connection's database file.
	/// </summary>
	public sealed class OracleTransaction
	{
		private SqliteTransaction m_sqliteTransaction;

		internal OracleTransaction(SqliteTransaction transaction)
		{
			m_sqliteTransaction = transaction;
		}

		internal SqliteTransaction SqliteTransaction
		{
			get { return m_sqliteTransaction; }
		}

		public void Commit()
		{
			m_sqliteTransaction.Commit();
		}

		public void Rollback()
		{
			m_sqliteTransaction.Rollback();
		}
	}

	/// <summary>
	/// Raised for a connection that cannot be opened.
	/// </summary>
	public sealed class OracleException : Exception
	{
		public OracleException(string message) : base(message)
		{
		}
	}
}
