/*
 * Client for a line-based text protocol over TCP to a payment terminal. Each operation sends one
 * line: a command word, optionally followed by a space and its argument as JSON. It then reads
 * lines until one starts with result, and that line's JSON becomes the return value. Meanwhile,
 * status and dual lines go to the transaction handler, and a dual line is answered with the
 * handler's edited parameters. mRunning allows one request at a time, and transport or parse
 * failures close the socket, so open is needed again.
 */
using System.Net.Sockets;
using System.Text.Json;
using fr.lanbelio.driver.exception;

namespace fr.lanbelio.driver
{
	public class Driver : IDriver, ITransactionRuntime
	{
		private static JsonSerializerOptions mJson = new() { IncludeFields = true };
		private ILogger mLogger;
		private LogLevel mLevel = LogLevel.Info;
		private PoiConfiguration mPoi;
		private TcpClient mClient;
		private StreamReader mReader;
		private StreamWriter mWriter;
		private string mCoreVersion;
		/// <summary>
		/// Holds the command word of the request in progress, or null when idle. request sets and
		/// clears it, and abortRequest compares against it.
		/// </summary>
		private string mRunning;

		public Driver(ILogger logger)
		{
			mLogger = logger;
		}

		public void open(EcrConfiguration ecrConfiguration, PoiConfiguration poiConfiguration)
		{
			if (ecrConfiguration == null || poiConfiguration == null) throw new ParamIsNullException();
			// drop resets mClient to null after close or a failure, so a new open is only allowed
			// then.
			if (mClient != null) throw new InvalidCallException();
			mPoi = poiConfiguration;
			try
			{
				string[] address = mPoi.address.Split(':');
				mClient = new TcpClient();
				// On a timeout or any connect error, the catch closes the half-built client and
				// reports a connect failure.
				if (!mClient.ConnectAsync(address[0], int.Parse(address[1])).Wait(mPoi.tc1)) throw new TimeoutException();
				mReader = new StreamReader(mClient.GetStream());
				mWriter = new StreamWriter(mClient.GetStream()) { AutoFlush = true };
			}
			catch (Exception)
			{
				throw drop(new TransportConnectFailureException());
			}
			mCoreVersion = request<string>("login", ecrConfiguration);
			log(LogLevel.Info, "open " + mPoi.address);
		}

		public void close()
		{
			request<object>("logout", null);
			log(LogLevel.Info, "close");
			drop(null);
		}

		public TerminalStatus testConnection()
		{
			return request<TerminalStatus>("diagnosis", null);
		}

		public TransactionResult processTransaction(TransactionParams transactionParams, ITransactionHandler handler)
		{
			if (transactionParams == null || handler == null) throw new ParamIsNullException();
			return request<TransactionResult>("payment", transactionParams, null, handler);
		}

		public void abortProcessingTransaction()
		{
			abortRequest("payment");
		}

		public void abort()
		{
			// Like abortProcessingTransaction, this only cancels a running payment, and any other
			// running command makes it throw InvalidCallException.
			abortRequest("payment");
		}

		public TransactionResult processCheckTransaction(TransactionParams transactionParams, CheckParams checkParams)
		{
			if (transactionParams == null || checkParams == null) throw new ParamIsNullException();
			return request<TransactionResult>("check", new { transactionParams, checkParams });
		}

		public CardData getCardData()
		{
			return request<CardData>("card", null);
		}

		public void abortGettingCardData()
		{
			abortRequest("card");
		}

		public PinChangeResult pinChange()
		{
			return request<PinChangeResult>("pin", null);
		}

		public void abortPinChange()
		{
			abortRequest("pin");
		}

		public CancellationResult transactionCancellation(CancellationParams cancellationParams)
		{
			if (cancellationParams == null) throw new ParamIsNullException();
			return request<CancellationResult>("cancellation", cancellationParams);
		}

		public LastTransactionResult getLastTransaction()
		{
			return request<LastTransactionResult>("last", null);
		}

		public BalanceInquiryResult balanceInquiry(string accountId)
		{
			if (accountId == null) throw new ParamIsNullException();
			return request<BalanceInquiryResult>("balance", accountId);
		}

		public TerminalActivationResult activateTerminal(int timeout)
		{
			// This timeout replaces tc2 as the wait for each reply line of this request.
			return request<TerminalActivationResult>("activation", null, timeout);
		}

		public TerminalUpdateResult updateTerminal(int timeout)
		{
			return request<TerminalUpdateResult>("update", null, timeout);
		}

		public void setDiagnosticOptions(string diagnosticOptions)
		{
			if (!Enum.TryParse(diagnosticOptions, out LogLevel level)) throw new InvalidCallException();
			mLevel = level;
		}

		public int getApiVersion()
		{
			return 1;
		}

		public string getCoreVersion()
		{
			return mCoreVersion;
		}

		public string getVersion()
		{
			return typeof(Driver).Assembly.GetName().Version.ToString();
		}

		private T request<T>(string word, object value, int? wait = null, ITransactionHandler handler = null)
		{
			if (mClient == null) throw new DriverNotOpenException();
			// Atomically claims the slot with the command word. A second request, including one
			// made from inside a handler callback, fails at once without sending anything.
			if (Interlocked.CompareExchange(ref mRunning, word, null) != null) throw new PoiIsBusyException();
			try
			{
				send(value == null ? word : word + " " + JsonSerializer.Serialize(value, mJson));
				// Runs after the command is sent, so the handler can call abort here and
				// abortRequest already finds the word set.
				handler?.onTransactionStarted(this);
				while (true)
				{
					string[] line = receive(wait ?? mPoi.tc2);
					if (line[0] == "result") return parse<T>(line);
					// line[^1] is the text after the first space. A status line with an unknown
					// name, or any status line without a handler, falls through to the
					// malformed-data branch.
					if (line[0] == "status" && handler != null && Enum.TryParse(line[^1], out TransactionStatus status))
					{
						handler.onTransactionStatus(status);
					}
					else if (line[0] == "dual" && handler != null)
					{
						IntermediateTransactionResult intermediate = parse<IntermediateTransactionResult>(line);
						// The handler edits a fresh copy holding only amount and merchantOption,
						// and whatever it leaves there is sent back.
						MutableDualTransactionParams mutable = new() { amount = intermediate.transactionParams.amount, merchantOption = intermediate.transactionParams.merchantOption };
						handler.onDualProcessing(intermediate, mutable);
						send("dual " + JsonSerializer.Serialize(mutable, mJson));
					}
					else throw drop(new TransportReceiveMalformedDataException());
				}
			}
			finally
			{
				// Cleared on every exit, exceptions included, so a failed request never leaves the
				// driver busy.
				mRunning = null;
			}
		}

		private void abortRequest(string word)
		{
			if (mRunning != word) throw new InvalidCallException();
			send("abort");
		}

		private void send(string line)
		{
			// Length is counted in characters, and an oversized outgoing line is refused without
			// closing the connection.
			if (line.Length > mPoi.maxMessageSize) throw new MessageFormatException();
			log(LogLevel.Debug, "> " + line);
			try
			{
				lock (mWriter) mWriter.WriteLine(line);
			}
			catch (Exception)
			{
				throw drop(new TransportConnectionBrokenException());
			}
		}

		private string[] receive(int wait)
		{
			string line;
			try
			{
				// A read timeout shows up as an IOException wrapping a SocketException with
				// TimedOut, which becomes TransportReceiveTimeoutException. Any other IO error
				// counts as a broken connection.
				mClient.ReceiveTimeout = wait;
				line = mReader.ReadLine();
			}
			catch (IOException e)
			{
				throw drop((e.InnerException as SocketException)?.SocketErrorCode == SocketError.TimedOut ? new TransportReceiveTimeoutException() : new TransportConnectionBrokenException());
			}
			if (line == null) throw drop(new TransportConnectionBrokenException());
			log(LogLevel.Debug, "< " + line);
			if (line.Length > mPoi.maxMessageSize) throw drop(new TransportReceiveMalformedDataException());
			// Splitting once keeps JSON that contains spaces whole in element 1. A line with no
			// space gives one element, so parse fails on line[1] and reports malformed data.
			return line.Split(' ', 2);
		}

		private T parse<T>(string[] line)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(line[1], mJson);
			}
			catch (Exception)
			{
				throw drop(new TransportReceiveMalformedDataException());
			}
		}

		private Exception drop(Exception e)
		{
			mClient?.Close();
			mClient = null;
			return e;
		}

		private void log(LogLevel level, string message)
		{
			if (mLogger != null && level >= mLevel) mLogger.log(level, message);
		}
	}
}
