/*
 * Adds no state of its own; the base holds its fixed error number.
 */
namespace fr.lanbelio.driver.exception
{
	public class NotImplementedDriverException : DriverGenericException
	{
		public NotImplementedDriverException()
			: base(101)
		{
		}
	}
}
