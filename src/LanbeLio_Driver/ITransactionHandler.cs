/*
 * Callbacks passed to processTransaction. They provide a runtime that can abort the transaction,
 * progress statuses, and a dual-processing step whose mutable parameters the handler may change.
 */
namespace fr.lanbelio.driver
{
	public interface ITransactionHandler
	{
		void onTransactionStarted(ITransactionRuntime runtime);
		void onTransactionStatus(TransactionStatus status);
		void onDualProcessing(IntermediateTransactionResult intermediateTransactionResult, MutableDualTransactionParams mutableDualTransactionParams);
	}
}
