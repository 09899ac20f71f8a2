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
		private int mCounter;
		private object mLast;
		private List<TransactionResult> mApproved = new();

		public static void Main(string[] args)
		{
			start(int.Parse(args[0]));
			Console.WriteLine("POI stand-in listening on port " + args[0]);
			Thread.Sleep(-1);
		}

		public static int start(int port)
		{
			PoiStandIn poi = read<PoiStandIn>(File.ReadAllText(AppContext.BaseDirectory + "poi.json"));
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
			if (word == "update") mApproved.Clear();
			return word switch
			{
				"login" => "PoiStandIn " + GetType().Assembly.GetName().Version,
				"diagnosis" => new TerminalStatus { serialNumber = identity.serialNumber, pendingTransactions = mApproved.Count },
				"payment" => pay(read<TransactionParams>(json)),
				"check" => approve(read<JsonElement>(json).GetProperty("transactionParams").Deserialize<TransactionParams>(mJson)),
				"card" => cardTime() ? null : card,
				"pin" => new PinChangeResult { status = cardTime() ? Status.NOK : Status.OK },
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
			return approve(transaction);
		}

		private TransactionResult approve(TransactionParams transaction)
		{
			TransactionResult result = new TransactionResult { finalTransactionParams = transaction, terminalTransactionId = (++mCounter).ToString(), cardData = card, authorizationCode = mCounter.ToString("D6"), customerReceipt = identity.merchantName + "\n" + transaction.type + " " + transaction.amount + " " + transaction.currency };
			mApproved.Add(result);
			mLast = result;
			return result;
		}

		private CancellationResult cancel(CancellationParams cancellation)
		{
			bool found = mApproved.Remove(mApproved.Find(r => r.terminalTransactionId == cancellation.terminalTransactionId));
			return (CancellationResult)(mLast = new CancellationResult { cancellationParams = cancellation, status = found ? Status.OK : Status.NOK });
		}

		private bool cardTime()
		{
			mNext = mNext ?? mReader.ReadLineAsync();
			return mNext.Wait(1000) && next() == "abort";
		}

		private string next()
		{
			Task<string> line = mNext ?? mReader.ReadLineAsync();
			mNext = null;
			return line.Result;
		}

		private static T read<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, mJson);
		}
	}
}
