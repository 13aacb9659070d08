/*
 * Exercises the database configuration tool against a new database made for each test. The console
 * controller and the installer action run the product's own scripts, while dbWork and
 * InstallProgress run scripts embedded in this test assembly. Results are checked through rows the
 * scripts leave behind, mostly counters in SCCOUNTER, and through the controller's log file. Run
 * collects dbWork's events into instance fields, which xunit creates fresh for each test. The
 * dialog tests use WinForms timers that poll the open forms and press buttons, because the dialogs
 * block while shown.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Data.OracleClient;
using System.IO;
using System.Windows.Forms;
using GALRENO.Deployment;
using Xunit;

namespace GALRENO.Tests
{
	/// <summary>
	/// The database configuration tool: the console's and the installer action's runs (under
	/// Xvfb), then dbWork's rules with its four events wired.
	/// </summary>
	public class DeploymentTests
	{
		/// <summary>
		/// m_Log gets level and message of each log event, and m_Errors gets each ScriptError
		/// message; m_Completed holds the last WorkComplete message and stays null until one
		/// arrives.
		/// </summary>
		private ArrayList m_Log = new ArrayList();
		private ArrayList m_Errors = new ArrayList();
		private string m_Completed;

		private static string InstallationPath
		{
			// Always ends in exactly one slash: "bin/" and "bin" both give "bin/".
			get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/"; }
		}

		private static string LastLogLine(DeploymentController controller)
		{
			// An empty log file makes the index -1, and the lookup throws.
			string[] lines = File.ReadAllLines(controller.LogfilePath);
			return lines[lines.Length - 1];
		}

		[Fact]
		public void ConsoleRunConfiguresTheDatabase()
		{
			string db = StandInDatabase.Create();
			DeploymentController controller = new DeploymentController(new OracleConnection(StandInDatabase.ConnectionString(db)));
			controller.InstallDatabaseComponents();
			Assert.Equal("Installation of database components complete", LastLogLine(controller));
			// A fresh run leaves no logins and starts the connector counter at 0; Scalar returns
			// integers as long, hence 0L.
			Assert.Equal(0L, StandInDatabase.Scalar(db, "select count(*) from SCCONNLOGIN"));
			Assert.Equal(0L, StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'DCCONNECTOR'"));
		}

		[Fact]
		public void FailingScriptAbortsTheRunAndTheWorkerGoesOn()
		{
			string db = StandInDatabase.Create();
			// an index of the login table's name fails ConnectorTables.sql
			StandInDatabase.Execute(db, "create index SCCONNLOGIN on SCCOUNTER (CTRNAME)");
			DeploymentController controller = new DeploymentController(new OracleConnection(StandInDatabase.ConnectionString(db)));
			// Assert.Throws needs the exact type, so the controller must throw a plain Exception
			// and not a subclass.
			Exception err = Assert.Throws<Exception>(new Action(controller.InstallDatabaseComponents));
			Assert.Contains("error configuring", err.Message);
			Assert.Contains("ERROR: Error running ConnectorTables.sql", File.ReadAllText(controller.LogfilePath));
			// the closed dialog stops neither the worker nor ConnectorCounters.sql after it
			for (int i = 0; i < 50 && StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'DCCONNECTOR'") == null; i++)
			{
				System.Threading.Thread.Sleep(200);
			}
			Assert.Equal(0L, StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'DCCONNECTOR'"));
		}

		[Fact]
		public void UnsupportedVersionIsAnErrorAndRunsNoScript()
		{
			string db = StandInDatabase.Create();
			// A version the tool does not support.
			StandInDatabase.Execute(db, "update SCSITEINFO set VERSID = '6.9'");
			DeploymentController controller = new DeploymentController(new OracleConnection(StandInDatabase.ConnectionString(db)));
			Exception err = Assert.Throws<Exception>(new Action(controller.InstallDatabaseComponents));
			Assert.Contains("error configuring", err.Message);
			Assert.Equal("ERROR: Invalid uniform version found: 6.9", LastLogLine(controller));
			// No script ran, so the counter row is missing.
			Assert.Null(StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'DCCONNECTOR'"));
		}

		/// <summary>
		/// Runs the installer action as the host example does; a timer answers the credentials
		/// dialog when it opens.
		/// </summary>
		private static void RunInstallerAction(string db, bool pressOk)
		{
			// A WinForms timer, so its Tick runs on the message loop that keeps turning while the
			// modal dialog is shown.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate(object sender, EventArgs e)
			{
				foreach (Form form in Application.OpenForms)
				{
					DataBaseConnection dialog = form as DataBaseConnection;
					if (dialog != null)
					{
						// The timer stops before answering, so the dialog is answered only once.
						timer.Stop();
						dialog.DbUsername = "user";
						dialog.DbPassword = "pw";
						dialog.DbInstance = db;
						// Setting DialogResult closes the modal dialog and returns this result to
						// the installer.
						dialog.DialogResult = pressOk ? DialogResult.OK : DialogResult.Cancel;
						return;
					}
				}
			};
			timer.Start();
			DataBaseInstallAction.ConfigureDatabase installer = new DataBaseInstallAction.ConfigureDatabase();
			// No log file is given, and /InstallDb=1 becomes the InstallDb parameter of the
			// context.
			installer.Context = new InstallContext(null, new string[] {"/InstallDb=1"});
			try
			{
				installer.Install(new Hashtable());
			}
			finally
			{
				// The timer is disposed even when Install throws, so it cannot fire during later
				// tests.
				timer.Dispose();
			}
		}

		[Fact]
		public void InstallerActionConfiguresTheDatabaseTypedInTheDialog()
		{
			string db = StandInDatabase.Create();
			RunInstallerAction(db, true);
			Assert.Equal(0L, StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'DCCONNECTOR'"));
		}

		[Fact]
		public void InstallerActionCancelledAtTheDialogFails()
		{
			string db = StandInDatabase.Create();
			// Cancelling the dialog makes the installer throw InstallException and run no script.
			InstallException err = Assert.Throws<InstallException>(delegate { RunInstallerAction(db, false); });
			Assert.Equal("There was an error running database configuration", err.Message);
			Assert.Null(StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'DCCONNECTOR'"));
		}

		/// <summary>
		/// Builds an action for module DC; a test can change ModuleCode afterwards.
		/// </summary>
		private static DatabaseAction Action(string script, ActionType type, ModuleMode mode)
		{
			DatabaseAction action = new DatabaseAction();
			action.ScriptName = script;
			action.ModuleCode = "DC";
			action.ScriptType = type;
			action.ModuleModeRequired = mode;
			return action;
		}

		/// <summary>
		/// A configuration of the scripts embedded in this assembly.
		/// </summary>
		private static InstallationConfig Config(string supportedVersion, params DatabaseAction[] actions)
		{
			InstallationConfig config = new InstallationConfig();
			config.ProductName = "Test";
			UniformVersion version = new UniformVersion();
			version.VersionIdString = supportedVersion;
			config.SupportedVersions = new UniformVersion[] {version};
			config.ContainingAssembly = "GALRENO.Tests.dll";
			config.Actions = actions;
			return config;
		}

		[Fact]
		public void CancelEndsTheWorkerAndItsRun()
		{
			string db = StandInDatabase.Create();
			InstallProgress dialog = new InstallProgress(new OracleConnection(StandInDatabase.ConnectionString(db)),
				Config("7.2", Action("TestSlow.sql", ActionType.DataCreation, ModuleMode.Any), Action("TestData.sql", ActionType.DataCreation, ModuleMode.Any)),
				InstallationPath, Path.GetTempFileName());
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate(object sender, EventArgs e)
			{
				// Waits until the group box shows TestSlow.sql running, so the cancel lands in the
				// middle of a script.
				if (dialog.Controls["groupBox2"].Text == "Running TestSlow.sql")
				{
					timer.Stop();
					((Button)dialog.Controls["CancelButton"]).PerformClick();
				}
			};
			timer.Start();
			Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
			timer.Dispose();
			// The private workerThread field is read through reflection so the test can wait for
			// the worker; Join returns false if the worker is still running after 30 seconds.
			System.Threading.Thread worker = (System.Threading.Thread)typeof(InstallProgress).GetField("workerThread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
			Assert.True(worker.Join(30000));
			// TestData.sql, queued after the slow script, never ran, so FIRST has no row.
			Assert.Null(StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'FIRST'"));
		}

		/// <summary>
		/// Runs dbWork on the test's own thread, with the scripts embedded in this assembly.
		/// </summary>
		private void Run(string db, string supportedVersion, params DatabaseAction[] actions)
		{
			dbWork worker = new dbWork(new OracleConnection(StandInDatabase.ConnectionString(db)), Config(supportedVersion, actions), InstallationPath);
			worker.LogMessageEvent += delegate(string message, LogLevel level) { m_Log.Add(level + " " + message); };
			worker.ProgressMessage += delegate(string message) {};
			worker.ScriptError += delegate(string message) { m_Errors.Add(message); };
			worker.WorkComplete += delegate(string message) { m_Completed = message; };
			// PerformInstallation runs on this thread and returns only when it is done, so the
			// fields are set once Run returns.
			worker.PerformInstallation();
		}

		[Fact]
		public void SupportedVersionMatchesTheLeadingPartsOfTheReportedOne()
		{
			string db = StandInDatabase.Create();
			Run(db, "7.2");
			Assert.Equal("Database components installed", m_Completed);
			m_Completed = null;
			// 17.2.1 contains "7.2" as text, but its leading part is 17, so it is refused and
			// WorkComplete never fires.
			StandInDatabase.Execute(db, "update SCSITEINFO set VERSID = '17.2.1'");
			Run(db, "7.2");
			Assert.Null(m_Completed);
			Assert.Equal("Invalid uniform version found: 17.2.1", m_Errors[0]);
		}

		[Fact]
		public void ModuleModeDecidesWhichActionsRun()
		{
			string db = StandInDatabase.Create();
			DatabaseAction modal = Action("TestModal.sql", ActionType.DataCreation, ModuleMode.Modal);
			DatabaseAction nonModal = Action("TestNonModal.sql", ActionType.DataCreation, ModuleMode.NonModal);
			DatabaseAction any = Action("TestPackage.sql", ActionType.PackageCreation, ModuleMode.Any);
			// A module code other than DC; the asserts below expect T_ONE to stay empty.
			any.ModuleCode = "NOMODULE";
			Run(db, "7.2", modal, nonModal, any);
			Assert.Equal(1L, StandInDatabase.Scalar(db, "select count(*) from SCCOUNTER where CTRNAME = 'MODAL'"));
			Assert.Equal(0L, StandInDatabase.Scalar(db, "select count(*) from SCCOUNTER where CTRNAME = 'NONMODAL'"));
			Assert.Equal(0L, StandInDatabase.Scalar(db, "select count(*) from T_ONE"));

			db = StandInDatabase.Create();
			// With MLEVEL 1 for DC, the test expects only the NonModal action to run, the reverse
			// of the first run.
			StandInDatabase.Execute(db, "update SCMLICENCE set MLEVEL = '1' where SUBSYS = 'DC'");
			Run(db, "7.2", modal, nonModal);
			Assert.Equal(0L, StandInDatabase.Scalar(db, "select count(*) from SCCOUNTER where CTRNAME = 'MODAL'"));
			Assert.Equal(1L, StandInDatabase.Scalar(db, "select count(*) from SCCOUNTER where CTRNAME = 'NONMODAL'"));
			Assert.Empty(m_Errors);
		}

		[Fact]
		public void ScriptsAreExtractedByActionType()
		{
			string db = StandInDatabase.Create();
			Run(db, "7.2",
				Action("TestView.sql", ActionType.ViewCreation, ModuleMode.Any),
				Action("TestPackage.sql", ActionType.PackageCreation, ModuleMode.Any),
				Action("TestData.sql", ActionType.DataCreation, ModuleMode.Any));
			Assert.Empty(m_Errors);
			// The view script gives V_LICENCE two rows, and the package script leaves T_TWO empty.
			Assert.Equal(2L, StandInDatabase.Scalar(db, "select count(*) from V_LICENCE"));
			Assert.Equal(0L, StandInDatabase.Scalar(db, "select count(*) from T_TWO"));
			// DML splits on ';': both complete statements run, the REM line and the text after the
			// last ';' do not
			Assert.Equal(3L, StandInDatabase.Scalar(db, "select sum(CTRVAL) from SCCOUNTER where CTRNAME in ('FIRST', 'PREMISES', 'AFTERLAST')"));
		}

		[Fact]
		public void FailingScriptRaisesScriptErrorAndTheRunGoesOn()
		{
			string db = StandInDatabase.Create();
			Run(db, "7.2",
				Action("TestBroken.sql", ActionType.PackageCreation, ModuleMode.Any),
				Action("TestData.sql", ActionType.DataCreation, ModuleMode.Any));
			// A failing script is reported by name through ScriptError, yet the later action still
			// runs and WorkComplete still fires.
			Assert.Equal("Error running TestBroken.sql", m_Errors[0]);
			Assert.Equal(1L, StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'FIRST'"));
			Assert.Equal("Database components installed", m_Completed);
		}

		[Fact]
		public void MissingScriptStopsTheRun()
		{
			string db = StandInDatabase.Create();
			Run(db, "7.2",
				Action("NoSuchScript.sql", ActionType.ViewCreation, ModuleMode.Any),
				Action("TestData.sql", ActionType.DataCreation, ModuleMode.Any));
			// A script missing from the assembly stops the run before the later action, and
			// WorkComplete never fires.
			Assert.Equal("Failed to extract NoSuchScript.sql from GALRENO.Tests.dll", m_Errors[0]);
			Assert.Null(m_Completed);
			Assert.Null(StandInDatabase.Scalar(db, "select CTRVAL from SCCOUNTER where CTRNAME = 'FIRST'"));
		}
	}
}
