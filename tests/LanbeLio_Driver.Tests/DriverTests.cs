using fr.lanbelio.driver.exception;
using fr.lanbelio.poi;
using Xunit;

namespace fr.lanbelio.driver.tests
{
	public class DriverTests : ITransactionHandler, ILogger
	{
		private PoiConfiguration mPoi = new() { address = "127.0.0.1:" + PoiStandIn.start(0), maxMessageSize = 2000, tc1 = 1000, tc2 = 2000 };
		private Driver mDriver;
		private List<string> mSeen = new();
		private Action<ITransactionRuntime> mStarted = runtime => { };

		public DriverTests()
		{
			mDriver = new Driver(this);
			mDriver.open(new EcrConfiguration(), mPoi);
		}

		public void log(LogLevel logLevel, string message)
		{
			mSeen.Add(logLevel + " " + message);
		}

		public void onTransactionStarted(ITransactionRuntime runtime)
		{
			mStarted(runtime);
		}

		public void onTransactionStatus(TransactionStatus status)
		{
			mSeen.Add(status.ToString());
		}

		public void onDualProcessing(IntermediateTransactionResult intermediate, MutableDualTransactionParams mutable)
		{
			// This turns the dual payment of 1250 into 1251, with the card's PAN as
			// merchantOption.
			mutable.amount++;
			mutable.merchantOption = intermediate.cardData.extractedPan;
		}

		private TransactionResult pay(TransactionMode mode)
		{
			return mDriver.processTransaction(new TransactionParams { amount = 1250, currency = 978, mode = mode }, this);
		}

		[Fact]
		public void openCloseAndDiagnostics()
		{
			Assert.Equal((1, "1.0.0.0", "PoiStandIn 1.0.0.0"), (mDriver.getApiVersion(), mDriver.getVersion(), mDriver.getCoreVersion()));
			mDriver.setDiagnosticOptions("Debug");
			mDriver.close();
			// Before Debug is enabled, only the Info open line is logged, and after that the
			// outgoing logout line appears at Debug.
			Assert.Equal(new[] { "Info open " + mPoi.address, "Debug > logout" }, mSeen.GetRange(0, 2));
		}

		[Fact]
		public void payments()
		{
			Assert.EndsWith("Purchase 1250 978", pay(TransactionMode.Direct).customerReceipt);
			Assert.Equal(new[] { "WaitingForCard", "PinRequired", "BankAuthorization" }, mSeen.GetRange(1, 3));
			TransactionParams final = pay(TransactionMode.Dual).finalTransactionParams;
			Assert.Equal((1251, "497010******0010"), (final.amount, final.merchantOption));
			mStarted = runtime => runtime.abort();
			Assert.Equal(Status.NOK, pay(TransactionMode.Direct).status);
		}

		[Fact]
		public void cardAndPin()
		{
			Assert.Equal("497010******0010", mDriver.getCardData().extractedPan);
			Assert.Equal(Status.OK, mDriver.pinChange().status);
			Task.Delay(50).ContinueWith(task => mDriver.abortGettingCardData());
			Assert.Null(mDriver.getCardData());
		}

		[Fact]
		public void terminalRequests()
		{
			pay(TransactionMode.Direct);
			Assert.Equal(Status.OK, mDriver.transactionCancellation(new CancellationParams { terminalTransactionId = "1" }).status);
			Assert.NotNull(mDriver.getLastTransaction().cancellationResult);
			Assert.Equal("2", mDriver.processCheckTransaction(new TransactionParams(), new CheckParams()).terminalTransactionId);
			Assert.Equal("SN-0001", mDriver.testConnection().serialNumber);
			Assert.Equal(5000, mDriver.balanceInquiry("GIFT-1").amount);
			Assert.Equal("T0001", mDriver.activateTerminal(1000).terminalId);
			Assert.True(mDriver.updateTerminal(1000).success);
		}

		[Fact]
		public void invalidCalls()
		{
			Assert.Throws<ParamIsNullException>(() => mDriver.processTransaction(new TransactionParams(), null));
			Assert.Equal(110, Assert.Throws<InvalidCallException>(() => mDriver.abortProcessingTransaction()).getErrorNumber());
			// 2000 x's plus the word balance, a space and JSON quotes exceed maxMessageSize, so
			// send refuses the line.
			Assert.Throws<MessageFormatException>(() => mDriver.balanceInquiry(new string('x', 2000)));
			mStarted = runtime => mDriver.testConnection();
			// The request made from inside the handler finds the payment still running and is
			// refused as busy.
			Assert.Throws<PoiIsBusyException>(() => pay(TransactionMode.Direct));
		}

		[Fact]
		public void transportFailures()
		{
			mPoi.tc2 = 50;
			Assert.Throws<TransportReceiveTimeoutException>(() => mDriver.getCardData());
			// The receive timeout dropped the connection, so the next request finds the driver not
			// open.
			Assert.Throws<DriverNotOpenException>(() => mDriver.testConnection());
			mPoi.address = "127.0.0.1:1";
			Assert.Throws<TransportConnectFailureException>(() => mDriver.open(new EcrConfiguration(), mPoi));
		}
	}
}
