/*
 * Input to processTransaction and processCheckTransaction. Amount, tip and cashback are separate
 * long fields, and currency is an int code.
 */
using System;

namespace fr.lanbelio.driver
{
	public class TransactionParams
	{
		public TransactionType type;
		public TransactionMode mode;
		public long amount;
		public long amountTip;
		public long amountCashback;
		public String ecrTransactionId;
		public String transactionReference;
		public int currency;
		public String cashierId;
		public string merchantOption;
	}
}
