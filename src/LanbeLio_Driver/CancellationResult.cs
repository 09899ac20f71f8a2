/*
 * Outcome of a cancellation: the parameters it was given, a status and the two receipt texts.
 */
using System;
namespace fr.lanbelio.driver
{
	public class CancellationResult
	{
		public CancellationParams cancellationParams;
		public Status status;
		public String cashierReceipt;
		public String customerReceipt;
	}
}
