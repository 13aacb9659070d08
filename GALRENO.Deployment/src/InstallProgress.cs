using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Data.OracleClient;

namespace GALRENO.Deployment
{
	/// <summary>
	/// Summary description for InstallProgress.
	/// </summary>
	public class InstallProgress : System.Windows.Forms.Form
	{
		private OracleConnection mDbConnection;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ProgressBar progressBar1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private InstallationConfig mInstallConfig;
		private dbWork worker;
		private StreamWriter logWriter;
		private string mInstallationPath;
		private System.Windows.Forms.Button CancelButton;
		private Thread workerThread;

		/// <summary>
		/// The install is set up inside the constructor and starts once the dialog is shown. An
		/// existing log at the same path is replaced, so only the last run of a day is kept.
		/// </summary>
		public InstallProgress(OracleConnection databaseConnection, InstallationConfig config, string installPath, string logfilePath)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if(databaseConnection == null)
			{
				throw new ArgumentNullException("databaseConnection", "A valid database connection must be supplied");
			}
			if(config == null)
			{
				throw new ArgumentNullException("config", "A InstallationConfig must be supplied");
			}
			mInstallationPath = installPath;
			mInstallConfig = config;
			mDbConnection = databaseConnection;
			
			this.groupBox2.Text = "";
			//if the log file already exists; delete it and create a new one
			if(File.Exists(logfilePath))
			{
				File.Delete(logfilePath);
			}
			

			logWriter = File.CreateText(logfilePath);
			
			try
			{
				this.PerformInstallation();
			}
			catch(Exception)
			{
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
		}

		/// <summary>
		/// Advances the bar one step per message. ProgressMessage fires once for the version check
		/// and at both the start and end of each action.
		/// </summary>
		private void ProgressMessageHandler(string message)
		{
			// The worker goes on after a script error, and ends after Cancel, but the dialog and
			// its log have closed: its later messages are dropped.
			if(this.DialogResult != DialogResult.None)
			{
				return;
			}
			// Raised on the worker thread: the form is only touched on its own thread.
			if(this.InvokeRequired)
			{
				this.Invoke(new dbWork.EventMessage(this.ProgressMessageHandler), new object[] {message});
				return;
			}
			this.groupBox2.Text = message;
			this.progressBar1.PerformStep();
			this.Refresh();
		}
		/// <summary>
		/// After a script error or Cancel the dialog has already closed with Abort or Cancel,
		/// which is kept, so a failed run is never reported as OK.
		/// </summary>
		private void WorkComplete(string message)
		{
			if(this.DialogResult != DialogResult.None)
			{
				return;
			}
			if(this.InvokeRequired)
			{
				this.Invoke(new dbWork.EventMessage(this.WorkComplete), new object[] {message});
				return;
			}
			this.groupBox2.Text = message;
			// Written before DialogResult is set: on Mono, setting it closes a modal form at once,
			// and closing the form closes the log.
			this.logWriter.WriteLine("Installation of database components complete");
			this.logWriter.Flush();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		private void LogMessageHandler(string message, LogLevel level)
		{
			if(this.DialogResult != DialogResult.None)
			{
				return;
			}
			this.logWriter.WriteLine(this.DecodeLogLevel(level) + message);
			this.logWriter.Flush();
		}
		/// <summary>
		/// Abort is set before closing, so InstallDatabaseComponents turns the result into an
		/// exception. Errors from closing the log or the form are swallowed. Only the first script
		/// error closes them; the Abort, as Cancel does, makes every handler drop what the worker
		/// raises later.
		/// </summary>
		private void ScriptErrorHandler(string message)
		{
			if(this.DialogResult != DialogResult.None)
			{
				return;
			}
			if(this.InvokeRequired)
			{
				this.Invoke(new dbWork.EventMessage(this.ScriptErrorHandler), new object[] {message});
				return;
			}
			this.DialogResult = DialogResult.Abort;
			try
			{
				this.logWriter.Close();
				this.Close();
			}
			catch
			{}
		}

		private string DecodeLogLevel(LogLevel level)
		{
			switch(level)
			{
				case LogLevel.ERROR:
					return "ERROR: ";
				case LogLevel.WARN:
					return "WARN: ";
				case LogLevel.INFO:
					return "INFO: ";
				default:
					return "";
			}
		}

		public void PerformInstallation()
		{
			// One step for the version check and two for each action, so Actions must not be
			// null here.
			this.progressBar1.Maximum = mInstallConfig.Actions.Length * 2 + 1;
			this.progressBar1.Value = 0;
			this.progressBar1.Step = 1;
			worker = new dbWork(mDbConnection, mInstallConfig, mInstallationPath);
			// All handlers are attached before the thread starts, because dbWork raises its events
			// without null checks.
			worker.LogMessageEvent+=new dbWork.LogMessage(LogMessageHandler);
			worker.ProgressMessage+=new dbWork.EventMessage(this.ProgressMessageHandler);
			worker.WorkComplete+=new dbWork.EventMessage(this.WorkComplete);
			worker.ScriptError+=new dbWork.EventMessage(this.ScriptErrorHandler);
			ThreadStart workerThreadStart = new ThreadStart(worker.PerformInstallation);
			this.workerThread = new Thread(workerThreadStart);
			// A worker that finished before ShowDialog would close, and so dispose, a form not yet
			// shown: it starts when the dialog is shown.
			this.Shown += new EventHandler(this.StartWorker);
		}

		private void StartWorker(object sender, EventArgs e)
		{
			workerThread.Start();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
					this.logWriter.Close();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.CancelButton = new System.Windows.Forms.Button();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.progressBar1});
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(296, 64);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "groupBox2";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 24);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(280, 23);
			this.progressBar1.TabIndex = 0;
			// 
			// CancelButton
			// 
			this.CancelButton.Location = new System.Drawing.Point(224, 80);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.TabIndex = 2;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// InstallProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 112);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InstallProgress";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "InstallProgress";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.InstallProgress_Closing);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			// Cancel ends the worker, then returns Cancel, which the caller turns into an exception.
			// The result is set first, so the handlers drop what the ending worker still raises.
			this.DialogResult = DialogResult.Cancel;
			this.workerThread.Abort();
			this.Close();
		}

		private void InstallProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The log is closed on every close of the form, including after WorkComplete and
			// ScriptError.
			this.logWriter.Close();
		}
	}
}
