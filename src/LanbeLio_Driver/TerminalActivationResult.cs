/*
 * Outcome of activateTerminal: a success flag, merchant and terminal identity fields, and an error
 * message.
 */
namespace fr.lanbelio.driver
{
	public class TerminalActivationResult
	{
		public bool success;
		public string merchantId;
		public string terminalId;
		public string merchantName;
		public string location;
		public string serialNumber;
		public string errorMessage;
	}
}
