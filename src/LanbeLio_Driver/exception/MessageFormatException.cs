/*
 * Adds no state of its own; its only content is the fixed error number given to the base.
 */
namespace fr.lanbelio.driver.exception
{
	public class MessageFormatException : DriverGenericException
	{
		public MessageFormatException()
			: base(108)
		{
		}
	}
}
