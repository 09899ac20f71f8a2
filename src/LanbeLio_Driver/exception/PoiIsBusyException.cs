/*
 * Adds no state of its own; its only content is the fixed error number given to the base.
 */
namespace fr.lanbelio.driver.exception
{
	public class PoiIsBusyException : DriverGenericException
	{
		public PoiIsBusyException()
			: base(107)
		{
		}
	}
}
