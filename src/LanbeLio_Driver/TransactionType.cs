/*
 * Kinds of transaction a TransactionParams can request through its type field.
 */
namespace fr.lanbelio.driver
{
	public enum TransactionType
	{
        Purchase,
        Refund,
        CashAdvance,
		PreAuthorisation,
		PreAuthorisationCompletion
	}
}
