/*
 * Identity and settings of the ECR side, passed to IDriver.open together with a PoiConfiguration;
 * it also carries its own printerAvailable flag.
 */
namespace fr.lanbelio.driver
{
	public class EcrConfiguration
	{
		public string ecrId;
		public string poiId;
		public string cashierId;
		public string providerId;
		public string appName;
		public string version;
		public string componentDescription;
		public string operatorLanguage;
		public bool printerAvailable;
	}
}
