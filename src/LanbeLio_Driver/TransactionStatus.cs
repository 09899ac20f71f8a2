/*
 * Progress states reported through ITransactionHandler.onTransactionStatus.
 */
namespace fr.lanbelio.driver
{
	public enum TransactionStatus
	{
		WaitingForCard,
		PinRequired,
		BankAuthorization
	}
}
