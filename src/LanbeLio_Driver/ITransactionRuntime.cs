/*
 * Handle passed to onTransactionStarted; its single method aborts the running transaction.
 */
namespace fr.lanbelio.driver
{
	public interface ITransactionRuntime
	{
		void abort();
	}
}
