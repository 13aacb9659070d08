using GALRENO.Persistence;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// This class is a specific instance of a DCContact, it represents the NCONSULT_CONTOBJ
	/// table.
	/// </summary>
	public class NeighbourContact : DCContact
	{
		/// <summary>
		/// Adds no members to DCContact; only the type differs.
		/// </summary>
		public NeighbourContact(){}
	}
}
