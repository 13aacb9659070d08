/*
 * Shape of InstallationConfig.xml as read by XmlSerializer: each public field maps to an element
 * of the same name, and enum values appear by member name.
 */
using System.Xml.Serialization;

namespace GALRENO.Deployment
{
	/// <summary>
	/// Summary description for InstallationConfig.
	/// </summary>
	public class InstallationConfig
	{
		public string ProductName;
		public UniformVersion[] SupportedVersions;
		public string ContainingAssembly;
		public DatabaseAction[] Actions;

		public InstallationConfig()
		{}
	}
	public class DatabaseAction
	{
		public string ScriptName;
		public string Description;
		public string ModuleCode;
		public ActionType ScriptType;
		public ModuleMode ModuleModeRequired;

		public DatabaseAction()
		{}
	}
	public class UniformVersion
	{
		public string VersionIdString;

		public UniformVersion()
		{}
	}
	/// <summary>
	/// A Modal action runs only when its module is not in tabbed mode, a NonModal action only when
	/// it is, and an Any action always runs.
	/// </summary>
	public enum ModuleMode
	{
		Modal = 0,
		NonModal = 1,
		Any = 2
	}
	public enum ActionType
	{
		PackageCreation = 0,
		ViewCreation = 1,
		DataCreation = 2
	}
}
