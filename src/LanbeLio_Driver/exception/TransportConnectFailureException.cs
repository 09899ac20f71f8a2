/*
 * Adds no state of its own; the base holds its fixed error number.
 */
namespace fr.lanbelio.driver.exception
{
	public class TransportConnectFailureException : DriverGenericException
	{
		public TransportConnectFailureException()
			: base(102)
		{
		}
	}
}
