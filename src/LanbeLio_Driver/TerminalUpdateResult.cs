/*
 * Outcome of updateTerminal: a success flag with an error message.
 */
namespace fr.lanbelio.driver
{
	public class TerminalUpdateResult
	{
		public bool success;
		public string errorMessage;
	}
}
