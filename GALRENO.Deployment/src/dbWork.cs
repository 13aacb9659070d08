/*
 * Performs the install on a background thread and reports only through its four events.
 * PerformInstallation checks the database version against the supported list. It then runs, in
 * config order, each action whose module mode matches. Data scripts run statement by statement and
 * other scripts run as one command, all read from resources of ContainingAssembly. Each event is
 * invoked directly, so all four need handlers before PerformInstallation runs.
 */
using System;
using System.IO;
using System.Data.OracleClient;
using System.Windows.Forms;
using System.Reflection;
using System.Text.RegularExpressions;

namespace GALRENO.Deployment
{
	/// <summary>
	/// Summary description for dbWork.
	/// </summary>
	public class dbWork
	{
		public delegate void EventMessage(string message);//Event delegate
		public delegate void LogMessage(string message, LogLevel level);
		public event EventMessage ProgressMessage;
		public event LogMessage LogMessageEvent;
		public event EventMessage ScriptError;
		public event EventMessage WorkComplete;

		private OracleConnection mDbConnection;
		private InstallationConfig mInstallConfig;
		private string mInstallationPath;

		/// <summary>
		/// Leaves the connection, config and path unset; PerformInstallation needs the other
		/// constructor.
		/// </summary>
		public dbWork()
		{

		}

		public dbWork(OracleConnection dbconnection, InstallationConfig config, string installationPath)
		{
			mDbConnection = dbconnection;
			mInstallConfig = config;
			mInstallationPath = installationPath;
		}

		public void PerformInstallation()
		{
			this.LogMessageEvent(mInstallConfig.ProductName + " Database configuration started: " + System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.TimeOfDay.ToString(), LogLevel.INFO);
			this.LogMessageEvent("Beginning Installation of Database components", LogLevel.INFO);

			// ProgressMessage fires once here and twice for each action that succeeds; a failed
			// action fires once and a skipped one not at all.
			this.ProgressMessage("Checking Uniform version...");
			try
			{
				UniformConfiguration uniConfig = new UniformConfiguration(mDbConnection);
				string uniVersion = uniConfig.UniformVersion();
				this.LogMessageEvent("Uniform version reported: " + uniVersion, LogLevel.INFO);
				if(this.SupportedUniformVersionFound(uniVersion))
				{
					// A script failure caught inside ExecuteSql raises ScriptError and the loop
					// goes on, so WorkComplete is still raised. An exception that escapes
					// ExecuteSql ends the loop in the catch below.
					foreach(DatabaseAction action in mInstallConfig.Actions)
					{
						if(action.ModuleModeRequired == ModuleMode.Any)
						{
							this.ExecuteSql(action);
						}
						else
						{
							bool tabbedMode = uniConfig.ModuleIsInTabbedMode(action.ModuleCode);
							// Both operands of & are always evaluated. A tabbed module runs
							// NonModal actions, an untabbed one runs Modal actions, and the other
							// two pairings skip the action.
							if(tabbedMode & (action.ModuleModeRequired == ModuleMode.NonModal)) {this.ExecuteSql(action);}
							if((tabbedMode ==false) & (action.ModuleModeRequired == ModuleMode.Modal)) {this.ExecuteSql(action);}
						}
					}
					this.WorkComplete("Database components installed");
				}
				else
				{
					this.LogMessageEvent("Invalid uniform version found: " + uniVersion, LogLevel.ERROR);
					this.ScriptError("Invalid uniform version found: " + uniVersion);
				}
			}
			catch(Exception err)
			{
				this.LogMessageEvent(err.Message, LogLevel.ERROR);
				this.ScriptError(err.Message);
			}
		}

		/// <summary>
		/// A supported id matches the reported version or its leading parts: "4.1" accepts a
		/// reported "4.1" and "4.1.2", not "14.1" or "4.12". An empty supported list always
		/// returns false.
		/// </summary>
		private bool SupportedUniformVersionFound(string uniVersion)
		{
			foreach(UniformVersion version in mInstallConfig.SupportedVersions)
			{
				if((uniVersion + ".").StartsWith(version.VersionIdString + "."))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Loads the companion assembly from the installation folder and reads the manifest
		/// resource named by ScriptName. Remark lines are dropped.
		/// </summary>
		private string ExtractSQLFile(string AssemblyFileName, DatabaseAction action)
		{
			try
			{
				Assembly assem = System.Reflection.Assembly.LoadFile(mInstallationPath + AssemblyFileName);
				// A missing resource gives a null stream, and the StreamReader constructor then
				// throws into the catch below.
				Stream stream = assem.GetManifestResourceStream(action.ScriptName);
				StreamReader reader = new StreamReader(stream);
				string text = "";
				while(reader.Peek()>=0)
				{
					string line="";
					// Non-data scripts keep their line breaks. Data scripts are joined with
					// spaces, so one statement can span several lines.
					if((action.ScriptType)!=ActionType.DataCreation)
					{
						line = reader.ReadLine() + "\n";
					}
					else
					{
						line = reader.ReadLine() + " ";
					}
					// A remark line (REM or REMARK, in any case, as its first word) is dropped.
					if(!Regex.IsMatch(line, @"^\s*rem(ark)?(\s|$)", RegexOptions.IgnoreCase))
					{
						// View scripts lose every ';' and '/' wherever it occurs in a line;
						// package and data scripts keep them.
						if((action.ScriptType != ActionType.PackageCreation)&&(action.ScriptType != ActionType.DataCreation))
						{
							//remove the ';' as oracle complains about it
							line = line.Replace(";", "");
						}
						if((action.ScriptType != ActionType.PackageCreation)&&(action.ScriptType != ActionType.DataCreation))
						{
							//remove the '/' as oracle complains about it
							line = line.Replace("/", "");
						}
						// For package scripts only a line that is exactly a slash is dropped. In
						// view scripts that slash has already been removed, so an empty line
						// stays.
						if((action.ScriptType == ActionType.DataCreation))
						{
							text = text + line;
						}
						else if(line!="/\n")
						{
							text = text + line;
						}
					}
				}
				reader.Close();
				return text;
			}
			catch(Exception)
			{
				// Every failure is logged and then rethrown as a new exception that does not carry
				// the original.
				this.LogMessageEvent("Failed to extract " + action.ScriptName + " from " + AssemblyFileName, LogLevel.ERROR);
				throw new Exception("Failed to extract " + action.ScriptName + " from " + AssemblyFileName);
			}
		}


		private void ExecuteSql(DatabaseAction action)
		{
			if((action.ScriptType)==ActionType.DataCreation)
			{
				ExecuteDmlSql(action);
			}
			else
			{
				ExecuteDdlSql(action);
			}
		}
		private void ExecuteDdlSql(DatabaseAction action)
		{
			this.ProgressMessage("Running " + action.ScriptName);
			this.LogMessageEvent("Running " + action.ScriptName, LogLevel.INFO);
			// Opening and extraction happen outside the try, so their exceptions reach
			// PerformInstallation's catch and stop the remaining actions. Only a failed
			// ExecuteNonQuery is reported here, and the loop then continues.
			if(mDbConnection.State==System.Data.ConnectionState.Closed)
			{
				mDbConnection.Open();
			}
			string SQL = this.ExtractSQLFile(mInstallConfig.ContainingAssembly, action);
			try
			{
				OracleCommand installCommand = new OracleCommand(SQL, mDbConnection);
				installCommand.ExecuteNonQuery();
				this.ProgressMessage(action.ScriptName + " completed");
				this.LogMessageEvent("Completed " + action.ScriptName, LogLevel.INFO);
			}
			catch(System.Exception err)
			{
				this.LogMessageEvent("Error running " + action.ScriptName + err.Message, LogLevel.ERROR);
				this.ScriptError("Error running " + action.ScriptName);
			}
		}
		private void ExecuteDmlSql(DatabaseAction action)
		{
			this.ProgressMessage("Running " + action.ScriptName);
			this.LogMessageEvent("Running " + action.ScriptName, LogLevel.INFO);
			if(mDbConnection.State==System.Data.ConnectionState.Closed)
			{
				mDbConnection.Open();
			}
			OracleCommand installCommand = new OracleCommand();
			installCommand.Connection = mDbConnection;				
			try
			{
				// Here extraction is inside the try, so a missing data script is reported as a
				// script error and the remaining actions still run.
				string SQL = this.ExtractSQLFile(mInstallConfig.ContainingAssembly, action);
				string[] sqlStatements = SQL.Split(';');
				// Every ';', even inside a literal, ends a statement, and the text after the last
				// ';' never runs. For example, "insert a; insert b; " splits into three pieces and
				// only the first two run. A script with no ';' runs nothing.
				for(int i = 0; i<=sqlStatements.Length-2; i++)
				{
					installCommand.CommandText = sqlStatements[i].Replace(";","");
					installCommand.ExecuteNonQuery();
				}
				this.ProgressMessage(action.ScriptName + " completed");
				this.LogMessageEvent("Completed " + action.ScriptName, LogLevel.INFO);
			}
			catch(System.Exception err)
			{
				this.LogMessageEvent("Error running " + action.ScriptName + err.Message, LogLevel.ERROR);
				this.ScriptError("Error running " + action.ScriptName);
			}
		}
	}
}
