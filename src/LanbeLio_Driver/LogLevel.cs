/*
 * Severity levels for ILogger, declared from Verbose up to Error.
 */
namespace fr.lanbelio.driver
{
	public enum LogLevel
	{
		Verbose,
		Debug,
		Info,
		Warning,
		Error
	}
}
