// Stand-in for the Oracle client: a command run by SQLite on the connection's database file.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	public sealed class OracleCommand : IDisposable
	{
		private string m_CommandText;
		private OracleConnection m_Connection;
		private OracleTransaction m_Transaction;
		private OracleParameterCollection m_Parameters = new OracleParameterCollection();

		public OracleCommand()
		{
		}

		public OracleCommand(string commandText, OracleConnection connection)
		{
			m_CommandText = commandText;
			m_Connection = connection;
		}

		public string CommandText
		{
			get { return m_CommandText; }
			set { m_CommandText = value; }
		}

		public OracleConnection Connection
		{
			get { return m_Connection; }
			set { m_Connection = value; }
		}

		public OracleTransaction Transaction
		{
			get { return m_Transaction; }
			set { m_Transaction = value; }
		}

		public OracleParameterCollection Parameters
		{
			get { return m_Parameters; }
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = MakeSqliteCommand())
			{
				return command.ExecuteNonQuery();
			}
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand command = MakeSqliteCommand())
			{
				return command.ExecuteScalar();
			}
		}

		public OracleDataReader ExecuteReader()
		{
			return new OracleDataReader(MakeSqliteCommand().ExecuteReader());
		}

		private SqliteCommand MakeSqliteCommand()
		{
			if (m_Connection == null || m_Connection.State != ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection is not open");
			}
			SqliteCommand command = new SqliteCommand(m_CommandText, m_Connection.SqliteConnection);
			if (m_Transaction != null)
			{
				command.Transaction = m_Transaction.SqliteTransaction;
			}
			foreach (OracleParameter parameter in m_Parameters)
			{
				command.Parameters.Add(new SqliteParameter(":" + parameter.ParameterName.TrimStart(':'), parameter.Value));
			}
			return command;
		}

		public void Dispose()
		{
		}
	}
}
