/*
 * Terminal-side settings passed to IDriver.open: an address, a maximum message size and two
 * integers, tc1 and tc2.
 */
namespace fr.lanbelio.driver
{
	public class PoiConfiguration
	{
		public string address;
		public int maxMessageSize;
		public int tc1;
		public int tc2;
	}
}
