using System.Collections;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// A code list (a CNCODELIST row) with its codes: CodeValues holds CnCode items, and is
	/// empty, never null, when the list has no codes.
	/// </summary>
	public class CnCodeList
	{
		public string ListName;
		public string ListText;
		public ArrayList CodeValues = new ArrayList();
	}
}
