/*
 * Lists the ways a card can be read, with Other as the catch-all.
 */
namespace fr.lanbelio.driver
{
	public enum CardCapture {
		Chip,
		Contactless,
		MagneticStripe,
		TapPhone,
		Other
	}
}
