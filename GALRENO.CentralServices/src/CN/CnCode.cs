namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// A code of a code list (a CNCODE row): its value, its text and its extra text.
	/// </summary>
	public class CnCode
	{
		public string CodeValue;
		public string CodeText;
		public string ExtraText;
	}
}
