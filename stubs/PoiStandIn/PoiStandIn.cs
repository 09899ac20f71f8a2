// A stand-in for the payment terminal (POI): no real card, bank or terminal is behind it.
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using fr.lanbelio.driver;

namespace fr.lanbelio.poi
{
	public class PoiStandIn
	{
		private static JsonSerializerOptions mJson = new() { IncludeFields = true };
		public TerminalActivationResult identity;
		public CardData card;
		public Dictionary<string, long> accounts;
		private StreamReader mReader;
		private StreamWriter mWriter;
		private Task<string> mNext;
		private bool mPrinter;
		private int mCounter;
		private object mLast;
		private List<TransactionResult> mApproved = new();

		public static void Main(string[] args)
		{
			start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
			Console.WriteLine("POI stand-in listening on port " + args[0]);
			Thread.Sleep(-1);
		}

		public static int start(int port, string settings)
		{
			PoiStandIn poi = read<PoiStandIn>(File.ReadAllText(settings ?? AppContext.BaseDirectory + "poi.json"));
			TcpListener listener = new(IPAddress.Loopback, port);
			listener.Start();
			new Thread(() => poi.serve(listener)) { IsBackground = true }.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		private void serve(TcpListener listener)
		{
			while (true)
			{
				using TcpClient client = listener.AcceptTcpClient();
				mReader = new StreamReader(client.GetStream());
				mWriter = new StreamWriter(client.GetStream()) { AutoFlush = true };
				mNext = null;
				try
				{
					for (string[] line; (line = next().Split(' ', 2))[0] != "logout";)
					{
						if (line[0] != "abort") mWriter.WriteLine("result " + JsonSerializer.Serialize(answer(line[0], line[^1]), mJson));
					}
					mWriter.WriteLine("result null");
				}
				catch (Exception)
				{
				}
			}
		}

		private object answer(string word, string json)
		{
			if (word == "login") mPrinter = read<EcrConfiguration>(json).printerAvailable;
			if (word == "update") mApproved.Clear();
			return word switch
			{
				"login" => "PoiStandIn " + GetType().Assembly.GetName().Version,
				"diagnosis" => new TerminalStatus { serialNumber = identity.serialNumber, pendingTransactions = mApproved.Count },
				"payment" => pay(read<TransactionParams>(json)),
				"check" => check(read<JsonElement>(json)),
				"card" => cardTime() ? null : card,
				"pin" => cardTime() ? new PinChangeResult { status = Status.NOK } : new PinChangeResult { customerReceipt = receipt("PIN changed") },
				"cancellation" => cancel(read<CancellationParams>(json)),
				"last" => new LastTransactionResult { lastTransactionState = mLast == null ? LastTransactionState.NotFound : LastTransactionState.Finished, transactionResult = mLast as TransactionResult, cancellationResult = mLast as CancellationResult },
				"balance" => new BalanceInquiryResult { status = accounts.TryGetValue(read<string>(json), out long balance) ? Status.OK : Status.NOK, amount = balance, currency = 978, cardData = card },
				"activation" => identity,
				"update" => new TerminalUpdateResult { success = true },
				_ => null
			};
		}

		private TransactionResult pay(TransactionParams transaction)
		{
			mWriter.WriteLine("status WaitingForCard");
			if (cardTime()) return new TransactionResult { finalTransactionParams = transaction, status = Status.NOK };
			if (transaction.mode == TransactionMode.Dual)
			{
				mWriter.WriteLine("dual " + JsonSerializer.Serialize(new IntermediateTransactionResult { transactionParams = transaction, cardData = card }, mJson));
				MutableDualTransactionParams dual = read<MutableDualTransactionParams>(next().Substring(5));
				transaction.amount = dual.amount;
				transaction.merchantOption = dual.merchantOption;
			}
			mWriter.WriteLine("status PinRequired\nstatus BankAuthorization");
			return approve(transaction, transaction.type + " " + transaction.amount + " " + transaction.currency);
		}

		private TransactionResult check(JsonElement check)
		{
			return approve(check.GetProperty("transactionParams").Deserialize<TransactionParams>(mJson), "Check " + check.GetProperty("checkParams").GetProperty("rlmcCode"));
		}

		private TransactionResult approve(TransactionParams transaction, string text)
		{
			TransactionResult result = new TransactionResult { finalTransactionParams = transaction, terminalTransactionId = (++mCounter).ToString(), cardData = card, responseCode = "00", authorizationCode = mCounter.ToString("D6"), merchantId = identity.merchantId, terminalId = identity.terminalId, cashierReceipt = receipt(text), customerReceipt = receipt(text) };
			mApproved.Add(result);
			mLast = result;
			return result;
		}

		private CancellationResult cancel(CancellationParams cancellation)
		{
			bool found = mApproved.Remove(mApproved.Find(r => r.terminalTransactionId == cancellation.terminalTransactionId && r.finalTransactionParams.amount == cancellation.amount));
			string text = "Cancellation " + cancellation.amount + " " + cancellation.currency;
			return (CancellationResult)(mLast = found ? new CancellationResult { cancellationParams = cancellation, cashierReceipt = receipt(text), customerReceipt = receipt(text) } : new CancellationResult { cancellationParams = cancellation, status = Status.NOK });
		}

		private bool cardTime()
		{
			mNext = mNext ?? mReader.ReadLineAsync();
			return mNext.Wait(200) && next() == "abort";
		}

		private string next()
		{
			Task<string> line = mNext ?? mReader.ReadLineAsync();
			mNext = null;
			return line.Result;
		}

		private string receipt(string text)
		{
			return mPrinter ? identity.merchantName + "\n" + text : null;
		}

		private static T read<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, mJson);
		}
	}
}
