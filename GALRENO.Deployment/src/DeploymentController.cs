/*
 * Runs the database part of an install. It loads InstallationConfig.xml from the assembly's folder
 * and needs an Oracle connection, asking for one with DataBaseConnection when none was passed in.
 * It then shows InstallProgress, which does the work. The installation folder is worked out from
 * the executing assembly's location on each use, and it prefixes the config file and the daily log
 * path. A progress dialog that ends in Abort or Cancel is turned into an exception for the caller.
 */
using System;
using System.Data.OracleClient;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;


namespace GALRENO.Deployment
{
	/// <summary>
	/// Summary description for DeploymentController.
	/// </summary>
	public class DeploymentController
	{
		private OracleConnection mDbConnection;
		private InstallationConfig mInstallationConfig;
		private string mLogfilePath;

		public DeploymentController(OracleConnection databaseConnection)
		{
			mDbConnection = databaseConnection;
			this.CreateLogFilePath();
		}
		public DeploymentController()
		{
			this.CreateLogFilePath();
		}

		public void InstallDatabaseComponents()
		{
			this.ReadInstallationConfig();
			// If the prompt is cancelled the connection stays null, and the InstallProgress
			// constructor then throws ArgumentNullException.
			if(this.mDbConnection == null)
			{
				DataBaseConnection dbConn = new DataBaseConnection(this.mInstallationConfig);
				DialogResult result = dbConn.ShowDialog();
				if(result == DialogResult.OK)
				{
					mDbConnection = new OracleConnection();
					// The connection is only configured here; the worker opens it when it first
					// needs it.
					mDbConnection.ConnectionString = "user id=" + dbConn.DbUsername + ";data source=" + dbConn.DbInstance + ";password=" + dbConn.DbPassword;
				}
				dbConn.Dispose();
			}

			InstallProgress instProgressDialog = new InstallProgress(mDbConnection, this.mInstallationConfig, this.InstallationPath, this.CreateLogFilePath());
			DialogResult instProgressResult = instProgressDialog.ShowDialog();
			// Abort and Cancel become exceptions; any other result returns normally.
			if(instProgressResult == DialogResult.Abort)
			{
				instProgressDialog.Dispose();
				throw new Exception("There was an error configuring the UNI-from database - Please check the installation log for more details");
			}
			else if(instProgressResult == DialogResult.Cancel)
			{
				instProgressDialog.Dispose();
				throw new Exception("Configuration of the UNI-from database was cancelled");
			}
			instProgressDialog.Dispose();
		}

		private string CreateLogFilePath()
		{
			// Day, month and year are not zero-padded, so every run on one day shares a file name.
			// Each call also overwrites mLogfilePath, so LogfilePath reports the latest path.
			this.mLogfilePath = this.InstallationPath + "Install_Log_" + System.DateTime.Now.Date.Day.ToString() + "-" + System.DateTime.Now.Date.Month.ToString() + "-" + System.DateTime.Now.Date.Year.ToString() + ".log";
			return mLogfilePath;
		}

		private string InstallationPath
		{
			get
			{
				Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
				// Removing the assembly's file name leaves its folder with a trailing separator,
				// and the other paths are appended to it directly.
				return assem.Location.Replace("connectordeployment.dll", "");
			}
		}

		public string LogfilePath
		{
			get {return mLogfilePath;}
		}

		private void ReadInstallationConfig()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(InstallationConfig));
			using(StreamReader fileReader = new StreamReader(this.InstallationPath + "InstallationConfig.xml"))
			{
				XmlReaderSettings readerSettings = new XmlReaderSettings();
				// A config file that contains a DTD makes the reader throw instead of being
				// parsed.
				readerSettings.DtdProcessing = DtdProcessing.Prohibit;
				readerSettings.XmlResolver = null;
				XmlReader xmlReader = XmlReader.Create(fileReader, readerSettings);
				InstallationConfig installConfig =(InstallationConfig)serializer.Deserialize(xmlReader);
				if(installConfig!=null)
				{
					this.mInstallationConfig = installConfig;
				}
				else
				{
					throw new Exception("Failed to load configuration");
				}
			}
		}
	}
}
