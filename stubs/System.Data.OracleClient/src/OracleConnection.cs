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
	public sealed class OracleConnection : IDisposable
	{
		private string m_ConnectionString = "";
		private SqliteConnection m_SqliteConnection;

		public OracleConnection()
		{
		}

		public OracleConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return m_ConnectionString; }
			set { m_ConnectionString = value; }
		}

		public ConnectionState State
		{
			get { return m_SqliteConnection == null ? ConnectionState.Closed : m_SqliteConnection.State; }
		}

		internal SqliteConnection SqliteConnection
		{
			get { return m_SqliteConnection; }
		}

		public void Open()
		{
			string dataSource = null;
			foreach (string part in m_ConnectionString.Split(';'))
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
			m_SqliteConnection = new SqliteConnection(builder.ToString());
			try
			{
				m_SqliteConnection.Open();
			}
			catch (Exception err)
			{
				m_SqliteConnection = null;
				throw new OracleException("ORA-12154: could not open " + dataSource + ": " + err.Message);
			}
		}

		public OracleTransaction BeginTransaction()
		{
			return new OracleTransaction(this, m_SqliteConnection.BeginTransaction());
		}

		public void Close()
		{
			if (m_SqliteConnection != null)
			{
				m_SqliteConnection.Close();
				m_SqliteConnection = null;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}

	/// <summary>
	/// A transaction on the connection's database file.
	/// </summary>
	public sealed class OracleTransaction : IDisposable
	{
		private OracleConnection m_Connection;
		private SqliteTransaction m_SqliteTransaction;

		internal OracleTransaction(OracleConnection connection, SqliteTransaction transaction)
		{
			m_Connection = connection;
			m_SqliteTransaction = transaction;
		}

		public OracleConnection Connection
		{
			get { return m_Connection; }
		}

		internal SqliteTransaction SqliteTransaction
		{
			get { return m_SqliteTransaction; }
		}

		public void Commit()
		{
			m_SqliteTransaction.Commit();
		}

		public void Rollback()
		{
			m_SqliteTransaction.Rollback();
		}

		public void Dispose()
		{
			m_SqliteTransaction.Dispose();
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
