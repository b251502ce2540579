/*
 * Tests the brand, component and command database CDEBCI, each on a new temp folder. The tests
 * cover importing palette and XML files, exporting, adding, renaming and deleting commands, and
 * copy and paste. They also learn and test codes through a device reached over TCP. Import
 * attaches handlers for the progress, component and finish events, then blocks until the finish
 * event fires. The class joins the DevicePort collection because the learn test sets the shared
 * DevicePort.DefaultName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using Xunit;

[Collection("DevicePort")]
public class BciTests
{
	static string NewFolder()
	{
		// A GUID in the name gives each test its own empty folder, so no data stored by another
		// test is read.
		string dir = Path.Combine(Path.GetTempPath(), "bci" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>
	/// The handlers are added to the given instance on every call. The report gathers
	/// "brand/component" lines and "file percent ok" lines in the order the events fire. If the
	/// finish event doesn't come within ten seconds, the test fails.
	/// </summary>
	static List<string> Import(CDEBCI bci, List<string> report, params string[] files)
	{
		ManualResetEvent done = new ManualResetEvent(false);
		bci.ImportBCIProgressEvent += delegate(string f, uint pct, bool ok) { report.Add(Path.GetFileName(f) + " " + pct + " " + ok); };
		bci.ImportedComponentEvent += delegate(string b, string c) { report.Add(b + "/" + c); };
		bci.ImportBCIFinishEvent += delegate() { done.Set(); };
		bci.ImportBCI(new ArrayList(files));
		Assert.True(done.WaitOne(10000));
		return report;
	}

	static List<string> Names(List<GUIBCICommand> commands)
	{
		return commands.ConvertAll(delegate(GUIBCICommand c) { return c.Name; });
	}

	[Fact]
	public void ImportedPaletteIsFoundAndKeptWhileAFileThatIsNoPaletteAddsNothing()
	{
		string dir = NewFolder();
		string pal = Path.Combine(dir, "sony.pal"), junk = Path.Combine(dir, "notes.bci");
		// The palette holds a comment line, a full IR line, a MUTE line with no type or data, and
		// a SerialData line. The expected report shows both components before "sony.pal 50 True",
		// then the notes file at 100 with False: progress is per file, as a share of the two-file
		// list.
		File.WriteAllText(pal, "; legacy palette\nSONY\tTV\tPOWER\tIR\t0\t00 6D 22\nSONY\tTV\tMUTE\nSONY\tDVD\tPLAY\tSerialData\t0\t50 4C\n");
		File.WriteAllText(junk, "just some notes\n");
		CDEBCI bci = new CDEBCI(dir);
		List<string> report = Import(bci, new List<string>(), pal, junk);
		Assert.Equal(new[] { "SONY/TV", "SONY/DVD", "sony.pal 50 True", "notes.bci 100 False" }, report);

		// A new instance on the same folder proves the import was stored on disk.
		bci = new CDEBCI(dir);
		Assert.Equal(new ArrayList { "SONY" }, bci.GetBrands(null, true));
		Assert.Equal(new ArrayList { "TV" }, bci.GetComponents("SONY", new[] { CommandDataType.IR }, true));
		// With false, only POWER, which has code bytes, comes back; with true, MUTE is listed too,
		// filed under IR although its line gave no type.
		Assert.Equal(new[] { "POWER" }, Names(bci.GetCommands("SONY", "TV", CommandDataType.IR, 0, false)));
		Assert.Equal(new[] { "POWER", "MUTE" }, Names(bci.GetCommands("SONY", "TV", CommandDataType.IR, 0, true)));
		// The hex text "50 4C" is parsed into the IR bytes, even for a SerialData command.
		Assert.Equal(new byte[] { 0x50, 0x4C }, bci.GetCommands("SONY", "DVD", CommandDataType.SerialData, 0, false)[0].IR);
		// A bucket comes back for each requested type, in the requested order, including HEXIR,
		// which holds no commands.
		List<GUICommandBucket> buckets = bci.GetCommandBuckets("SONY", "TV", new[] { CommandDataType.IR, CommandDataType.HEXIR }, false);
		Assert.Equal(new[] { CommandDataType.IR, CommandDataType.HEXIR }, buckets.ConvertAll(delegate(GUICommandBucket b) { return b.DataType; }).ToArray());
	}

	[Fact]
	public void ExportOfCodedCommandsImportsBackFromXml()
	{
		string dir = NewFolder(), xml = Path.Combine(dir, "out.xml");
		CDEBCI bci = new CDEBCI(dir);
		Assert.True(bci.AddBrand("RCA") && bci.AddComponent("RCA", "VCR"));
		GUIBCICommand play = bci.CreateCommand("RCA", "VCR", "PLAY", CommandDataType.TOGGLEIR, 0);
		play.IR = new byte[] { 1, 2 };
		Assert.True(bci.AddCommand(play) && bci.AddCommand(bci.CreateCommand("RCA", "VCR", "STOP", CommandDataType.TOGGLEIR, 0)));
		Assert.True(bci.ExportBCI(xml, true, false));

		CDEBCI other = new CDEBCI(NewFolder());
		Import(other, new List<string>(), xml);
		// Only PLAY comes back, even with the last argument true, so the export left STOP, which
		// had no code, out of the XML.
		List<GUIBCICommand> all = other.GetCommands("RCA", "VCR", CommandDataType.TOGGLEIR, 0, true);
		Assert.Equal(new[] { "PLAY" }, Names(all));
		Assert.Equal(new byte[] { 1, 2 }, all[0].IR);
	}

	[Fact]
	public void CommandsAreAddedRenamedUnderEveryTypeAndDeletedUnderOne()
	{
		CDEBCI bci = new CDEBCI(NewFolder());
		// An empty brand is refused. Brand names compare without regard to case, so "sony" counts
		// as a duplicate of "SONY".
		Assert.False(bci.AddBrand(""));
		Assert.True(bci.AddBrand("SONY") && bci.AddComponent("SONY", "TV"));
		Assert.False(bci.AddBrand("sony"));
		GUIBCICommand ir = bci.CreateCommand("SONY", "TV", "POWER", CommandDataType.IR, 0);
		Assert.True(bci.AddCommand(ir));
		// The same name is accepted under another type but refused under the same type; a name of
		// only a space is refused too.
		Assert.True(bci.AddCommand(bci.CreateCommand("SONY", "TV", "POWER", CommandDataType.HEXIR, 0)));
		Assert.False(bci.AddCommand(bci.CreateCommand("SONY", "TV", "POWER", CommandDataType.IR, 0)));
		Assert.False(bci.AddCommand(bci.CreateCommand("SONY", "TV", " ", CommandDataType.IR, 0)));

		// A copy read back and stored again updates its entry, as the auto-build wizard does.
		GUIBCICommand copy = bci.GetCommands("SONY", "TV", CommandDataType.IR, 0, true)[0];
		copy.IR = new byte[] { 7 };
		Assert.True(bci.AddCommand(copy));
		// Now that the entry has code, the coded-only query returns it with the new byte.
		Assert.Equal(new byte[] { 7 }, bci.GetCommands("SONY", "TV", CommandDataType.IR, 0, false)[0].IR);

		// An empty name is refused. Renaming the IR command also renames the HEXIR one, while
		// deleting it removes only the IR entry.
		Assert.False(bci.RenameCommand(ir, ""));
		Assert.True(bci.RenameCommand(ir, "ON"));
		Assert.Equal(new[] { "ON" }, Names(bci.GetCommands("SONY", "TV", CommandDataType.HEXIR, 0, true)));
		Assert.True(bci.DeleteCommand(ir));
		Assert.Empty(bci.GetCommands("SONY", "TV", CommandDataType.IR, 0, true));
		Assert.Equal(new[] { "ON" }, Names(bci.GetCommands("SONY", "TV", CommandDataType.HEXIR, 0, true)));
	}

	[Fact]
	public void ACopiedComponentPastesIntoABrandAndCommandsIntoABucketOfTheirType()
	{
		CDEBCI bci = new CDEBCI(NewFolder());
		Assert.True(bci.AddBrand("A") && bci.AddBrand("B") && bci.AddComponent("A", "TV"));
		bci.AddCommand(bci.CreateCommand("A", "TV", "MUTE", CommandDataType.IR, 0));
		// With nothing copied, no paste is possible. A copied component pastes into a brand but
		// not into a component.
		Assert.False(bci.CanPaste(BCIPasteSourceType.eBrand, CommandDataType.eNULL));
		bci.Copy("A", "TV");
		Assert.False(bci.CanPaste(BCIPasteSourceType.eComponent, CommandDataType.eNULL));
		Assert.True(bci.Paste(BCIPasteSourceType.eBrand, "B", "", CommandDataType.eNULL));
		Assert.Equal(new[] { "MUTE" }, Names(bci.GetCommands("B", "TV", CommandDataType.IR, 0, true)));

		// Copying commands replaces the copied component, so pasting into a brand is now refused.
		// IR commands paste only into an IR bucket, not into HEXIR.
		bci.Copy(bci.GetCommands("A", "TV", CommandDataType.IR, 0, true));
		Assert.False(bci.CanPaste(BCIPasteSourceType.eCommands, CommandDataType.HEXIR));
		Assert.False(bci.CanPaste(BCIPasteSourceType.eBrand, CommandDataType.eNULL));
		Assert.True(bci.AddComponent("B", "VCR") && bci.Paste(BCIPasteSourceType.eCommands, "B", "VCR", CommandDataType.IR));
		Assert.Equal(new[] { "MUTE" }, Names(bci.GetCommands("B", "VCR", CommandDataType.IR, 0, true)));
	}

	[Fact]
	public void LearnStoresTheDevicesCodeAndATestErrorIsShown()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		List<string> requests = new List<string>();
		Thread device = new Thread(delegate()
		{
			foreach (string reply in new[] { "OK 2\n\u00AB\u00CD", "ERR no IR emitter\n" })
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					NetworkStream s = client.GetStream();
					StreamReader reader = new StreamReader(s, Encoding.GetEncoding(28591));
					string head = reader.ReadLine();
					// For "LEARN 23" it reads 23 characters: "TOGGLEIR" (8), a space (1),
					// "ToggleCommand" (13) and "\n" (1).
					char[] data = new char[int.Parse(head.Split(' ')[1])];
					reader.ReadBlock(data, 0, data.Length);
					requests.Add(head + "|" + new string(data));
					byte[] bytes = Encoding.GetEncoding(28591).GetBytes(reply);
					s.Write(bytes, 0, bytes.Length);
				}
			}
		});
		device.Start();
		DevicePort.DefaultName = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

		CDEBCI bci = new CDEBCI(NewFolder());
		List<string> errors = new List<string>();
		bci.DisplayErrorMsgEvent += delegate(string msg) { errors.Add(msg); };
		bci.AddBrand("SONY");
		bci.AddComponent("SONY", "TV");
		GUIBCICommand cmd = bci.CreateCommand("SONY", "TV", "POWER", CommandDataType.TOGGLEIR, 0);
		bci.AddCommand(cmd);
		// The reply "OK 2" followed by two bytes is stored as the command's code, as the next
		// assert reads back.
		Assert.True(bci.LearnIR(cmd, BciToggleRecordType.ToggleCommand));
		Assert.Equal(new byte[] { 0xAB, 0xCD }, bci.GetCommands("SONY", "TV", CommandDataType.TOGGLEIR, 0, false)[0].IR);

		GUIRs232Settings rs232 = new GUIRs232Settings();
		// The test request carries the type, the RS-232 settings string and the learned code. The
		// "ERR" reply reaches DisplayErrorMsgEvent with its text after a fixed prefix.
		bci.TestCommand(cmd, rs232, null);
		// Join waits until both connections are served before the recorded requests are checked.
		device.Join();
		listener.Stop();
		string test = "TOGGLEIR " + rs232.SettingsString + "\n\u00AB\u00CD";
		Assert.Equal("LEARN 23|TOGGLEIR ToggleCommand\n", requests[0]);
		Assert.Equal("TEST " + test.Length + "|" + test, requests[1]);
		Assert.Equal(new[] { "The learning device failed: no IR emitter" }, errors);
	}
}
