/*
 * Plain result of a balance inquiry: status, amount, currency code and card details.
 */
namespace fr.lanbelio.driver
{
	public class BalanceInquiryResult
	{
		public Status status;
		public long amount;
		public int currency;
		public CardData cardData;
	}
}
