/*
 * The amount and merchant option, which the handler can change during onDualProcessing.
 */
namespace fr.lanbelio.driver
{
	public class MutableDualTransactionParams
	{
		public long amount;
		public string merchantOption;
	}
}
