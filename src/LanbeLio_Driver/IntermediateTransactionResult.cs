/*
 * Passed to onDualProcessing: the transaction parameters and card data available at that step.
 */
namespace fr.lanbelio.driver
{
	public class IntermediateTransactionResult
	{
		public TransactionParams transactionParams;
		public CardData cardData;
	}
}
