/*
 * Runs project transfers of a new SP4 project through DevicePort: one cancelled at the first
 * progress report, and one with nothing listening on the port. Run attaches a finish handler,
 * starts the transfer, waits up to ten seconds, detaches the handler and returns "status message".
 * Each test sets the shared DevicePort.DefaultName, hence the DevicePort collection.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Device;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using Xunit;

/// <summary>Transfers to the device stand-in, which each test starts on a free loopback port.</summary>
[Collection("DevicePort")]
public class TransferTests
{
	static StandIn StartDevice()
	{
		// Port 0 lets the system pick a free port, which is then read back from Port.
		StandIn device = new StandIn(0, null);
		device.Start();
		DevicePort.DefaultName = "127.0.0.1:" + device.Port;
		return device;
	}

	static CDETxnEngineSP4 NewSP4()
	{
		CDETxnEngineSP4 engine = new CDETxnEngineSP4(BaseUnitType.BaseUnitSPLCD39g, new XTServerHandle());
		Assert.True(engine.NewProject());
		return engine;
	}

	/// <summary>Starts a transfer and returns how it finished, as "status message".</summary>
	static string Run(CDEPrjXferBase xfer, ThreadStart start)
	{
		string result = null;
		ManualResetEvent finished = new ManualResetEvent(false);
		CDEPrjXferBase.SendDataFinishedHandler handler = delegate(bool status, string message)
		{
			result = status + " " + message;
			finished.Set();
		};
		xfer.OnSendDataFinished += handler;
		start();
		Assert.True(finished.WaitOne(10000));
		xfer.OnSendDataFinished -= handler;
		return result;
	}

	[Fact]
	public void CancelledTransferStopsPartWay()
	{
		StandIn device = StartDevice();
		CDETxnEngineSP4 engine = NewSP4();
		List<uint> percentages = new List<uint>();
		// The handler cancels at the first report, so exactly one percentage below 100 arrives and
		// the device stores nothing.
		engine.Xfer.OnSendDataPercentage += delegate(uint percentage)
		{
			percentages.Add(percentage);
			engine.Xfer.CancelCommunication();
		};
		Assert.Equal("False Transfer cancelled.", Run(engine.Xfer, engine.TransferProject));
		Assert.Single(percentages);
		Assert.True(percentages[0] < 100);
		Assert.Empty(device.Stored);
		device.Stop();
	}

	[Fact]
	public void NothingListeningEndsInTheErrorMessage()
	{
		// The free port is released before the transfer, so the connection fails.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		DevicePort.DefaultName = "127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		CDETxnEngineSP4 engine = NewSP4();
		Assert.StartsWith("False Error while transferring data.\n", Run(engine.Xfer, engine.TransferProject));

		// With no device, the SP4 macro test ends Failed and the RC68 remote's ends Unsupported,
		// in that order.
		List<TestMacroResultType> results = new List<TestMacroResultType>();
		engine.OnTestMacroEnd += results.Add;
		engine.TestMacro(new GUIGTL(), 0);
		CDETxnEngineRc68Remote remote = new CDETxnEngineRc68Remote(new XTServerHandle());
		remote.OnTestMacroEnd += results.Add;
		remote.TestMacro(new GUIRC68(), 0);
		Assert.Equal(new TestMacroResultType[] { TestMacroResultType.evTestMacroResult_Failed, TestMacroResultType.evTestMacroResult_Unsupported }, results.ToArray());
	}
}
