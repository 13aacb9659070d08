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

		/// <summary>
		/// Builds an unsaved audit entry of type "P". AmountDue is left unset, and Amount takes
		/// AmountReceived rather than PaymentAmount.
		/// </summary>
		public PaymentsAudit CreatePaymentsAudit(GALRENO.Persistence.PersistenceSession session, GALRENO.CentralServices.SC.Authentication.AuthenticationCredentials authCred)
		{
			PaymentsAudit cred = new PaymentsAudit();
			CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(cred, session, 
				authCred.CurrentUniformUser);

			cred.Amount = this.AmountReceived;
			cred.CreatedDate = System.DateTime.Now;
			// The entry links to the receipt's parent, not to the receipt's own key.
			cred.ParentKeyValue = this.ParentKeyValue;
			cred.TransactionType = "P";

			cred.WhoModified = authCred.CurrentUniformUser.Name;
			cred.DocumentNumber = this.ReceiptNumber;

			// Null dates are skipped, so these audit fields keep whatever a new PaymentsAudit
			// holds.
			if(!this.DateReceived.IsNull)
			{
				cred.TransactionDate = this.DateReceived;
			}

			if(!this.DatePrinted.IsNull)
			{
				cred.DatePrinted = this.DatePrinted;
			}

			return cred;
		}

	}
}
