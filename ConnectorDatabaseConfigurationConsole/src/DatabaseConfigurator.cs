/*
 * Builds an Oracle connection from three command-line arguments, loads InstallationConfig.xml into
 * a static field, then passes the connection to DeploymentController to install database
 * components. The steps run in that order, and a configuration failure throws so installation is
 * skipped. Main catches every exception, so errors end as console messages.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Data.OracleClient;

namespace GALRENO.Deployment
{
	class DatabaseConfigurator
	{
		private static InstallationConfig mInstallationConfig = null;
		private static OracleConnection mDbConnection = null;

			
		/// <param name="args">[0] username | [1] password | [2] instance</param>
		[STAThread]
		static void Main(string[] args)
		{
			// Fewer than three arguments prints usage and exits before any connection is built;
			// extra arguments are ignored.
			if(args.Length < 3)
			{
				DisplayUsage();
				return;
			}

			try
			{
				mDbConnection = BuildConnection(args[0], args[1], args[2]);

				ReadConfiguration();
				StartInstallation();
			}
			catch(Exception e)
			{
				// Only a failed BuildConnection leaves the connection null; a failed
				// ReadConfiguration has printed its own error.
				if(mDbConnection == null)
				{
					Console.WriteLine(e.Message + "There was an error configuring the database");
				}
			}
		}

		private static void DisplayUsage()
		{
			Console.WriteLine("The ConnectorDatabaseConfigurationConsole is used to configure a ");
			Console.WriteLine("UNI-form database for operation with a UNI-Form Connector web service");
			Console.WriteLine("Useage: ConnectorDatabaseConfigurationConsole.exe [username] [password] [database instance]");
		}

		private static void StartInstallation()
		{
			try
			{
				// Controller exceptions are caught and printed here, so they never reach Main's
				// handler.
				DeploymentController controller = new DeploymentController(mDbConnection);
				controller.InstallDatabaseComponents();
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message + "There was an error configuring the database");
			}
		}

		private static void ReadConfiguration() 
		{
			try
			{
				XmlSerializer serializer =  new XmlSerializer( typeof(InstallationConfig) );
				using(StreamReader reader = new StreamReader( "InstallationConfig.xml" ))
				{
					// A missing file, malformed XML or a null result all end in the catch below.
					InstallationConfig config = (InstallationConfig)serializer.Deserialize( reader );

					if(config != null)
					{
						mInstallationConfig = config;
					}
					else
					{
						throw new Exception("Failed to load configuration");
					}
				}
			}
			catch
			{
				Console.WriteLine("There was an error reading the InstallationConfig.xml file");
				// The rethrow makes Main skip StartInstallation.
				throw new Exception();
			}
		}

		
		private static OracleConnection BuildConnection(string username, string password, string instance)
		{
			OracleConnection conn = new OracleConnection();
			// Only sets the connection string; the connection is not opened here.
			conn.ConnectionString = "user id=" + username + ";data source=" + instance + ";password=" + password;

			return conn;

		}
	}
}
