// Stand-in for the Oracle client: a command run by SQLite on the connection's database file.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	public sealed class OracleCommand
	{
		private string m_commandText;
		private OracleConnection m_connection;
		private OracleTransaction m_transaction;
		private OracleParameterCollection m_parameters = new OracleParameterCollection();

		public OracleCommand()
		{
		}

		public OracleCommand(string commandText, OracleConnection connection)
		{
			m_commandText = commandText;
			m_connection = connection;
		}

		public string CommandText
		{
			set { m_commandText = value; }
		}

		public OracleConnection Connection
		{
			get { return m_connection; }
			set { m_connection = value; }
		}

		public OracleTransaction Transaction
		{
			set { m_transaction = value; }
		}

		public OracleParameterCollection Parameters
		{
			get { return m_parameters; }
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = MakeSqliteCommand())
			{
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Values come back in SQLite's types, such as long for integers, where the Oracle client
		/// gives decimal for NUMBER columns.
		/// </summary>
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
			if (m_connection == null || m_connection.State != ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection is not open");
			}
			SqliteCommand command = new SqliteCommand(m_commandText, m_connection.SqliteConnection);
			if (m_transaction != null)
			{
				command.Transaction = m_transaction.SqliteTransaction;
			}
			foreach (OracleParameter parameter in m_parameters)
			{
				command.Parameters.Add(new SqliteParameter(":" + parameter.ParameterName.TrimStart(':'), parameter.Value));
			}
			return command;
		}
	}
}
