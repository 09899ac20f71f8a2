/*
 * Result of getLastTransaction: a state, plus separate slots for a transaction result and a
 * cancellation result.
 */
namespace fr.lanbelio.driver
{
	public class LastTransactionResult
	{
		public LastTransactionState lastTransactionState;
		public TransactionResult transactionResult;
		public CancellationResult cancellationResult;
	}
}
