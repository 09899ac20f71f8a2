/*
 * Outcome of pinChange: a status and the customer receipt text.
 */
using System;
namespace fr.lanbelio.driver
{
	public class PinChangeResult
	{
		public Status status;
		public String customerReceipt;
	}
}
