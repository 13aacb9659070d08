using System.Xml.Serialization;
using GALRENO.Modules.XP;
using GALRENO.CentralServices.SC;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// Encapsulates configuration values specific to the Development Control subsystem used to
	/// control various behaviours within DC as required e.g. Counter Generation behaviour
	/// </summary>
	public class DCModuleConfiguration
	{
		/// <summary>
		/// Public fields let XmlSerializer bind them. The override takes effect only together with
		/// a CounterSettings that has both a name and a syntax.
		/// </summary>
		public bool OverrideRefvalGeneration;
		public CounterName CounterSettings;

		/// <summary>
		/// Create a new instance of DCModuleConfiguration
		/// </summary>
		public DCModuleConfiguration()
		{}
	}
}
