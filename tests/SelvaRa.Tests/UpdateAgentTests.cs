/*
 * Checks which update the agent offers by serving a generated Updates XML file over HTTP on a
 * loopback port and counting the "Software Update" dialogs it opens. Offers builds the file from a
 * release and a beta entry and starts a listener that answers one request. It then configures an
 * UpdateAgent and runs ShowNotifications while a form timer clicks No on every such dialog. Test
 * parallelization is off for the assembly, so one check's timer never counts dialogs opened by
 * another check in Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Update;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelvaRa.Tests
{
    public class UpdateAgentTests
    {
        private static ModuleVersion Version(int minor)
        {
            ModuleVersion version = new ModuleVersion();
            version.Major = 1;
            version.Minor = minor;
            return version;
        }

        private static string Entry(string name, int minor, string status)
        {
            // A negative minor gives an empty string, so the Updates element has no entry of that
            // kind; Entry("Release", -1, ...) adds nothing at all.
            return minor < 0 ? "" : "<" + name + "><Version><Major>1</Major><Minor>" + minor + "</Minor></Version>"
                + "<URL>http://localhost/</URL><Status>" + status + "</Status><Note>n</Note></" + name + ">";
        }

        /// <summary>
        /// Runs the check of the version 1.current on an Updates file with the given release and
        /// beta versions (-1 leaves the entry out), served over http on this machine, and answers
        /// No to any offer; returns how many offers were made.
        /// </summary>
        private static int Offers(int release, int beta, int current, UpdateAgent.ModeType mode, string betaFile)
        {
            byte[] file = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><Updates>" + Entry("Beta", beta, "evBeta")
                + Entry("Release", release, "evRelease") + "</Updates>");
            // Port 0 lets the system choose a free port; the TcpListener is stopped at once so the
            // HttpListener can take that port for its prefix.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // BeginGetContext is called once, so only one request is served. Closing the server
            // while it still waits makes EndGetContext throw ObjectDisposedException, which is
            // caught.
            server.BeginGetContext(delegate(IAsyncResult result)
            {
                try
                {
                    HttpListenerContext context = server.EndGetContext(result);
                    context.Response.OutputStream.Write(file, 0, file.Length);
                    context.Response.Close();
                }
                catch (ObjectDisposedException)
                {
                    // No request came before the server was closed.
                }
            }, null);
            UpdateAgent agent = new UpdateAgent();
            agent.UpdateFile = url + "Updates.xml";
            agent.Version = Version(current);
            agent.Release = mode;
            agent.BetaFile = betaFile;
            agent.Startup = true;
            agent.Background = false;
            int offers = 0;
            // A Windows Forms timer ticks only while this thread runs a message loop, as it does
            // while the agent shows its dialog. The text is compared after removing "&", so a
            // mnemonic label such as "&No" still matches.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // ToList copies the open forms first, because clicking No can close a form and
                // change Application.OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Software Update").ToList())
                {
                    offers++;
                    form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick();
                }
            };
            timer.Start();
            agent.ShowNotifications();
            timer.Stop();
            server.Close();
            return offers;
        }

        [Fact]
        public void OffersOnlyANewerVersionOfTheChosenKind()
        {
            // Release 1.2 is newer than 1.1 and is offered. A beta 1.2 is ignored in Release mode.
            // With 1.0 current, release 1.1 is newer. Beta mode offers beta 1.2.
            Assert.Equal(1, Offers(2, 1, 1, UpdateAgent.ModeType.Release, null));
            Assert.Equal(0, Offers(1, 2, 1, UpdateAgent.ModeType.Release, null));
            Assert.Equal(1, Offers(1, 2, 0, UpdateAgent.ModeType.Release, null));
            Assert.Equal(1, Offers(1, 2, 1, UpdateAgent.ModeType.Beta, null));
        }

        [Fact]
        public void AutoModeTakesTheBetaOnlyWhenTheBetaFileExists()
        {
            // GetTempFileName creates the file, so Auto mode takes beta 1.2. Once the file is
            // deleted, Auto falls back to release 1.1, which is offered only to 1.0.
            string betaFile = Path.GetTempFileName();
            Assert.Equal(1, Offers(1, 2, 1, UpdateAgent.ModeType.Auto, betaFile));
            File.Delete(betaFile);
            Assert.Equal(0, Offers(1, 2, 1, UpdateAgent.ModeType.Auto, betaFile));
            Assert.Equal(1, Offers(1, 2, 0, UpdateAgent.ModeType.Auto, betaFile));
        }

        [Fact]
        public void AMissingEntryOffersNothing()
        {
            // With no Release entry, Release mode offers nothing, while Beta mode still finds beta
            // 1.2.
            Assert.Equal(0, Offers(-1, 2, 1, UpdateAgent.ModeType.Release, null));
            Assert.Equal(1, Offers(-1, 2, 1, UpdateAgent.ModeType.Beta, null));
        }
    }
}
