using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;

namespace DataBaseInstallAction
{
	/// <summary>
	/// Database configuration.
	/// </summary>
	[RunInstallerAttribute(true)]
	public class ConfigureDatabase : System.Configuration.Install.Installer
	{
		private System.ComponentModel.Container components = null;

		public ConfigureDatabase()
		{
			InitializeComponent();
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
				}
			}
			base.Dispose( disposing );
		}


		public override void Install (IDictionary stateSaver)
		{
			// The base install runs first, so any nested installers complete before the database
			// step starts.
			base.Install (stateSaver);

			string installDB = Context.Parameters["InstallDb"];

			if(installDB != ""){
				GALRENO.Deployment.DeploymentController deploy = new GALRENO.Deployment.DeploymentController();
				
				try{
					deploy.InstallDatabaseComponents();
				}
				catch(Exception e){
					// Rethrowing as InstallException stops the installation with a database
					// configuration message, keeping the original error as the inner exception.
					throw new InstallException("There was an error running database configuration",e);
				}
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
