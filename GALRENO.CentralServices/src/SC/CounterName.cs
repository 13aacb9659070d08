namespace GALRENO.CentralServices.SC
{
	/// <summary>
	/// A counter of SCCOUNTER and the syntax its reference values are laid out by (see
	/// ReferenceValueGenerator). Public fields let XmlSerializer bind the elements CntrName and
	/// RefValSyntax of a configuration section.
	/// </summary>
	public class CounterName
	{
		/// <summary>
		/// The CTRNAME of the counter.
		/// </summary>
		public string CntrName;

		/// <summary>
		/// The layout of a reference value, such as "DC/YY/#####".
		/// </summary>
		public string RefValSyntax;
	}
}
