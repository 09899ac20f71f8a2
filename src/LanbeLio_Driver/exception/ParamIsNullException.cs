/*
 * Adds no state of its own; it differs from its siblings only in its error number.
 */
namespace fr.lanbelio.driver.exception
{
	public class ParamIsNullException : DriverGenericException
	{
		public ParamIsNullException()
			: base(100)
		{
		}
	}
}
