/*
 * Contract for a payment terminal driver, opened with ECR and POI configuration and released with
 * close. The long-running operations (transactions, reading card data and PIN change) each have a
 * matching abort method. processTransaction takes an ITransactionHandler, which receives progress
 * and dual-processing callbacks. The remaining methods cover cancellation, the last transaction,
 * balance inquiry, terminal activation and update, diagnostic options and version queries.
 */
namespace fr.lanbelio.driver
{
	public interface IDriver
	{
		void open(EcrConfiguration ecrConfiguration, PoiConfiguration poiConfiguration);
		void close();
		TerminalStatus testConnection();
		TransactionResult processTransaction(TransactionParams transactionParams, ITransactionHandler handler);
		void abortProcessingTransaction();
		TransactionResult processCheckTransaction(TransactionParams transactionParams, CheckParams checkParams);
		CardData getCardData();
		void abortGettingCardData();
		PinChangeResult pinChange();
		void abortPinChange();
		CancellationResult transactionCancellation(CancellationParams cancellationParams);
		LastTransactionResult getLastTransaction();
		BalanceInquiryResult balanceInquiry(string accountId);
		TerminalActivationResult activateTerminal(int timeout);
		TerminalUpdateResult updateTerminal(int timeout);
		void setDiagnosticOptions(string diagnosticOptions);
		int getApiVersion();
		string getCoreVersion();
		string getVersion();
	}
}
