/*
 * Holds one received payment with its receipt and payer details, and builds a PaymentsAudit row
 * for it, keyed by the central key generator. Unlike a charge, the audit row takes this record's
 * ParentKeyValue rather than its own key, so the payment is filed under its parent.
 */
namespace GALRENO.Modules.XP
{

	public class AmountsReceived
	{
		// PRIMARY KEY /////////////////
		public string TechnicalKeyValue;
		public string ParentKeyValue;
		
		public NullableTypes.NullableDateTime DateReceived; 
		public string U_VERSION;
		public NullableTypes.NullableDateTime DatePaymentDue; 

		public NullableTypes.NullableDecimal PaymentAmount;
		public NullableTypes.NullableDecimal AmountReceived;

		public string ReceiptNumber;
		public string ReceiptTemplate;
		public NullableTypes.NullableDateTime DatePrinted; 
		public string PaymentMethod;
		public string ReceiptKeyValue;

		public string PayerName;
		public string PayerAddress;
		public string NameOnCheque;

		public PaymentsAudit CreatePaymentsAudit(GALRENO.Persistence.PersistenceSession session, GALRENO.CentralServices.SC.Authentication.AuthenticationCredentials authCred)
		{
			PaymentsAudit audit = new PaymentsAudit();
			CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(audit, session, 
				authCred.CurrentUniformUser);

			audit.Amount = this.AmountReceived;
			audit.CreatedDate = System.DateTime.Now;
			audit.ParentKeyValue = this.ParentKeyValue;
			audit.TransactionType = "P";

			audit.WhoModified = authCred.CurrentUniformUser.Name;
			audit.DocumentNumber = this.ReceiptNumber;

			// Dates are copied only when set, so a null DateReceived or DatePrinted leaves that
			// field of the new row as it was when created.
			if(!this.DateReceived.IsNull)
			{
				audit.TransactionDate = this.DateReceived;
			}

			if(!this.DatePrinted.IsNull)
			{
				audit.DatePrinted = this.DatePrinted;
			}

			return audit;
		}

	}
}
