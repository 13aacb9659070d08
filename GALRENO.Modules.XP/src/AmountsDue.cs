/*
 * Holds one charge with its net, VAT, totals, running balance and invoice details, and turns it
 * into a PaymentsAudit row. The row's key comes from the central key generator using the caller's
 * session and user, and the row points back to this charge through its TechnicalKeyValue.
 */
namespace GALRENO.Modules.XP
{

	public class AmountsDue
	{
		// PRIMARY KEY /////////////////
		public string TechnicalKeyValue;
		
		public string ReferenceValue;
		public string U_VERSION;

		public NullableTypes.NullableDateTime DatePaymentDue; 
		public string LinkKeyValue;
		public string SubSys;
		public string Description;

		public NullableTypes.NullableDecimal NetAmount; 
		public NullableTypes.NullableDecimal VatRate;
		public NullableTypes.NullableDecimal VatAmount; 
		public NullableTypes.NullableDecimal TotalAmount; 
		public NullableTypes.NullableDecimal AmountBroughtForward; 
		public NullableTypes.NullableDecimal AmountDue; 
		public NullableTypes.NullableDecimal TotalReceived;
		public NullableTypes.NullableDecimal TotalRefunded;
		public NullableTypes.NullableDecimal AmountCarriedForward;
        public NullableTypes.NullableDecimal Balance;

		public string InvoiceName;
		public string InvoiceAddress;
		public NullableTypes.NullableDateTime InvoiceDate; 
		public string InvoiceNumber;
		public string InvoiceTemplate;

		public NullableTypes.NullableDateTime DatePrinted; 

		public PaymentsAudit CreatePaymentsAudit(GALRENO.Persistence.PersistenceSession session, GALRENO.CentralServices.SC.Authentication.AuthenticationCredentials authCred)
		{
			PaymentsAudit audit = new PaymentsAudit();
			// Keys are generated before any field is set, and authCred.CurrentUniformUser is used
			// here and again below, so it must not be null.
			CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(audit, session, 
				authCred.CurrentUniformUser);

			audit.AmountDue = this.AmountDue;
			// The charge fills both AmountDue and Amount, whereas receipt audit rows fill only
			// Amount.
			audit.Amount = this.AmountDue;
			audit.CreatedDate = System.DateTime.Now;
			audit.ParentKeyValue = this.TechnicalKeyValue;
			// "D" marks a charge row, as against the "P" that AmountsReceived writes.
			audit.TransactionType = "D";

			audit.WhoModified = authCred.CurrentUniformUser.Name;

			return audit;
		}
	}
}
