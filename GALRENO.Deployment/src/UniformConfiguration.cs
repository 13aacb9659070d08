/*
 * Reads two settings from the Uni-form database over a shared Oracle connection: the site version,
 * and whether a module is licensed in tabbed mode. Each query opens the connection if it is closed
 * and leaves it open for later calls.
 */
using System;
using System.Data;
using System.Data.OracleClient;


namespace GALRENO.Deployment
{
	/// <summary>
	/// Summary description for UniformConfiguration.
	/// </summary>
	public class UniformConfiguration
	{
		private OracleConnection mDbConnection;

		public UniformConfiguration(OracleConnection databaseConnection)
		{
			if(databaseConnection == null)
			{
				throw new ArgumentNullException("", "Database connection must be supplied");
			}
			mDbConnection = databaseConnection;
		}

		public string UniformVersion()
		{
			OracleCommand uniCommand = new OracleCommand("select versid from scsiteinfo", this.mDbConnection);
			try
			{
				if (uniCommand.Connection.State == ConnectionState.Closed)
				{
					uniCommand.Connection.Open();
				}
				using(OracleDataReader reader = uniCommand.ExecuteReader())
				{
					// Only the first row is read. With no rows the column read throws, and any
					// error is rethrown with a prefixed message.
					reader.Read();
					return reader.GetOracleString(0).ToString();
				}
			}
			catch(Exception err)
			{
				throw new Exception("There was an error determining Uni-form version: " + err.Message, err);
			}
		}

		public bool ModuleIsInTabbedMode(string moduleCode)
		{
			OracleCommand moduleCommand = new OracleCommand("select mlevel from scmlicence where subsys = :subsys", this.mDbConnection);
			// A null module code is bound as DBNull.
			moduleCommand.Parameters.Add("subsys", OracleType.VarChar).Value = (object)moduleCode ?? DBNull.Value;
			try
			{
				if (moduleCommand.Connection.State == ConnectionState.Closed)
				{
					moduleCommand.Connection.Open();
				}
				using(OracleDataReader reader = moduleCommand.ExecuteReader())
				{
					reader.Read();
					// Only an mlevel of exactly "1" counts as tabbed; any other value gives false.
					if(reader.GetOracleString(0).ToString() == "1") 
					{
						return true;
					}
					return false;
				}
			}
			catch(Exception err)
			{
				throw new Exception("There was an error determining module mode for: " + moduleCode, err);
			}
		}
	}
}
