namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// A code value with its text. Public fields and the parameterless constructor let
	/// XmlSerializer write it as the result of a web method.
	/// </summary>
	public class CnCodeNameValuePair
	{
		public string CodeValue;
		public string CodeText;
	}
}
