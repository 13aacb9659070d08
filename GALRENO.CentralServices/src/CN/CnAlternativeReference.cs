namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// Another reference a record is known by, with the code of its reference type.
	/// </summary>
	public class CnAlternativeReference
	{
		public string ReferenceTypeCode;
		public string AlternativeReference;
	}
}
