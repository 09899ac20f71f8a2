/*
 * Result of testConnection: overall status, serial number and the number of pending transactions.
 */
namespace fr.lanbelio.driver
{
	public class TerminalStatus
	{
		public Status generalStatus;
		public string serialNumber;
		public int pendingTransactions;
	}
}
