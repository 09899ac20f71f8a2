/*
 * Records whether DCC was offered and whether it was used, with the resulting amount and currency.
 */
namespace fr.lanbelio.driver
{
	public class DccDetails
	{
		public bool dccOffered;
		public bool dccUsed;
		public long dccAmount;
		public int dccCurrency;
	}
}
