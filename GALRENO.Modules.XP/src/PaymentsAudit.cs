/*
 * Stores one audit entry for money charged or received, linked to its parent by ParentKeyValue and
 * typed by TransactionType. The CreatePaymentsAudit methods of AmountsDue and AmountsReceived
 * leave DateDue and VatRate unset.
 */
namespace GALRENO.Modules.XP
{

	public class PaymentsAudit
	{
		// PRIMARY KEY /////////////////
		public string TechnicalKeyValue;

		public string ParentKeyValue;
		public string TransactionType;

		public NullableTypes.NullableDateTime TransactionDate; 
		public NullableTypes.NullableDateTime DateDue; 
		public NullableTypes.NullableDateTime CreatedDate; 
		public string U_VERSION;

		public NullableTypes.NullableDecimal AmountDue; 
		public NullableTypes.NullableDecimal Amount;
		public NullableTypes.NullableDecimal VatRate;

		public string WhoModified;
		public string DocumentNumber;
		public NullableTypes.NullableDateTime DatePrinted; 
	}
}
