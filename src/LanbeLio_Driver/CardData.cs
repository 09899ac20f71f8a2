/*
 * Card details captured during an operation: how the card was read, its identifiers, and loyalty
 * information with an error flag.
 */
using System;
namespace fr.lanbelio.driver
{
	public class CardData
	{
		public CardCapture cardCapture;
		public String extractedPan;
		public String panSequenceNumber;
		public string bankId;
		public string loyaltyId;
		public bool loyaltyErrorFlag;
		public string schema;
		public string applicationId;
	}
}
