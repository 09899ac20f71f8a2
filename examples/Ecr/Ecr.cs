/*
 * Console client that connects the driver to a terminal at host:port and runs one payment for the
 * given amount in cents. It prints each status update as the handler receives it, then the final
 * status, authorization code and receipt, then closes.
 */
using fr.lanbelio.driver;

namespace fr.lanbelio.ecr
{
	public class Ecr : ITransactionHandler
	{
		public static void Main(string[] args)
		{
			if (args.Length != 2 || !long.TryParse(args[1], out long amount))
			{
				Console.WriteLine("usage: Ecr <host:port> <amount in cents>");
				return;
			}
			Driver driver = new Driver(null);
			// Driver waits at most tc1 milliseconds for the connection and at most tc2
			// milliseconds for each reply line.
			driver.open(new EcrConfiguration(), new PoiConfiguration { address = args[0], maxMessageSize = 4096, tc1 = 5000, tc2 = 30000 });
			TransactionResult result = driver.processTransaction(new TransactionParams { amount = amount, currency = 978 }, new Ecr());
			Console.WriteLine(result.status + " " + result.authorizationCode + "\n" + result.customerReceipt);
			driver.close();
		}

		public void onTransactionStarted(ITransactionRuntime runtime)
		{
		}

		public void onTransactionStatus(TransactionStatus status)
		{
			Console.WriteLine(status);
		}

		public void onDualProcessing(IntermediateTransactionResult intermediateTransactionResult, MutableDualTransactionParams mutableDualTransactionParams)
		{
		}
	}
}
