using System;
using System.Collections;
using System.Configuration.Install;

namespace InstallerHost
{
	/// <summary>
	/// Example: does the installer host's part for the ConfigureDatabase custom action, since
	/// Mono's installutil gives an installer no Context and passes no /name=value parameters.
	/// Usage: mono InstallerHost.exe /InstallDb=1
	/// </summary>
	class InstallerHostExample
	{
		[STAThread]
		static int Main(string[] args)
		{
			DataBaseInstallAction.ConfigureDatabase installer = new DataBaseInstallAction.ConfigureDatabase();
			installer.Context = new InstallContext(null, args);
			IDictionary state = new Hashtable();
			try
			{
				installer.Install(state);
				Console.WriteLine("Install completed");
				return 0;
			}
			catch(Exception err)
			{
				Console.WriteLine(err.Message + (err.InnerException != null ? ": " + err.InnerException.Message : ""));
				installer.Rollback(state);
				Console.WriteLine("Install rolled back");
				return 1;
			}
		}
	}
}
