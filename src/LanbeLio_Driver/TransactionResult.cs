/*
 * Outcome of processTransaction or processCheckTransaction, also embedded in
 * LastTransactionResult. It carries the final parameters, card data, status, response and
 * authorization codes, both receipt texts, signature and offline flags, and DCC details.
 */
using System;

namespace fr.lanbelio.driver
{
	public class TransactionResult
	{
		public TransactionParams finalTransactionParams;
		public String terminalTransactionId;
		public CardData cardData;
		public Status status;
		public String responseCode;
		public String authorizationCode;
		public String cashierReceipt;
		public String customerReceipt;
		public bool signatureRequired;
		public bool forcedOffline;
		public DccDetails dccDetails;
		public string privateData;
		public string IssuerOption;
		public string parBank;
		public string merchantId;
		public string terminalId;
	}
}
