/*
 * Says whether a last transaction was not found, is still in progress or has finished.
 */
namespace fr.lanbelio.driver
{
	public enum LastTransactionState
	{
		NotFound,
		InProgress,
		Finished
	}
}
