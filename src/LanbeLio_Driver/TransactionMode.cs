/*
 * Processing mode carried in TransactionParams.mode, either Direct or Dual.
 */
namespace fr.lanbelio.driver
{
	public enum TransactionMode
	{
		Direct,
		Dual
	}
}
