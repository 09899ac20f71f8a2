/*
 * Holds one capability flag: whether a printer is available on the ECR side.
 */
namespace fr.lanbelio.driver
{
	public class EcrCapabilities
	{
		public bool printerAvailable;
	}
}
