/*
 * Three-valued outcome shared by several result types: OK, NOK or Partial.
 */
namespace fr.lanbelio.driver
{
	public enum Status
	{
		OK,
		NOK,
		Partial
	}
}
