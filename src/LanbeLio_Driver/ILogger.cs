/*
 * Single-method sink that receives each message together with its LogLevel.
 */
namespace fr.lanbelio.driver
{
	public interface ILogger
	{
		void log(LogLevel logLevel, string message);
	}
}
