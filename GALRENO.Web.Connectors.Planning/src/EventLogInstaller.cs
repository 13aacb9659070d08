/*
 * Registers an event log source when the assembly is run through an installer tool.
 * RunInstaller(true) lets the tool find this class, and InitializeComponent adds one framework
 * EventLogInstaller, set to the Application log, to Installers.
 */
#region Using...
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Security;
using System.Security.Policy;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
#endregion

namespace GALRENO.Web.Connectors.Planning
{
	[RunInstaller(true)]
	public class EventLogInstaller : Installer
	{
		private System.Diagnostics.EventLogInstaller connectorEventLogInstaller;
		private System.ComponentModel.Container components = null;

		public EventLogInstaller()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing 
				&& components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.connectorEventLogInstaller = new System.Diagnostics.EventLogInstaller();
			//  
			// connectorEventLogInstaller
			// 
			this.connectorEventLogInstaller.Log = "Application";
			this.connectorEventLogInstaller.Source = "UNI-form Planning Connector 1.0";
			// 
			// EventLogInstaller
			// 
			this.Installers.AddRange(
				new
				System.Configuration.Install.Installer[]
				{
					this.connectorEventLogInstaller
				}
				);
		}
	}
}
