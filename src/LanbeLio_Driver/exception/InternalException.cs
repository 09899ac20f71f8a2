/*
 * Adds no state of its own; the base holds its fixed error number.
 */
namespace fr.lanbelio.driver.exception
{
	public class InternalException : DriverGenericException
	{
		public InternalException()
			: base(1)
		{
		}
	}
}
