/*
 * Adds no state of its own; it differs from its siblings only in its error number.
 */
namespace fr.lanbelio.driver.exception
{
	public class TransportConnectionBrokenException : DriverGenericException
    {
        public TransportConnectionBrokenException()
			: base(104)
        {
        }
    }
}
