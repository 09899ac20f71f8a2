/*
 * Plain values needed to cancel an earlier transaction, which is identified by both the ECR and
 * the terminal transaction ids.
 */
using System;
namespace fr.lanbelio.driver
{
	public class CancellationParams
	{
		public String ecrTransactionId;
		public String terminalTransactionId;
		public long amount;
		public int currency;
		public String cashierId;
	}
}
