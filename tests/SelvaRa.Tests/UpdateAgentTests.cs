using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            return minor < 0 ? "" : "<" + name + "><Version><Major>1</Major><Minor>" + minor + "</Minor></Version>"
                + "<URL>http://localhost/</URL><Status>" + status + "</Status><Note>n</Note></" + name + ">";
        }

        /// <summary>
        /// Runs the check on an Updates file with the given release and beta versions (-1 leaves
        /// the entry out) and answers No to any offer; returns how many offers were made.
        /// </summary>
        private static int Offers(int release, int beta, UpdateAgent.ModeType mode, string betaFile)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<?xml version=\"1.0\"?><Updates>" + Entry("Beta", beta, "evBeta")
                + Entry("Release", release, "evRelease") + "</Updates>");
            UpdateAgent agent = new UpdateAgent();
            agent.UpdateFile = new Uri(file).AbsoluteUri;
            agent.Version = Version(1);
            agent.Release = mode;
            agent.BetaFile = betaFile;
            agent.Startup = true;
            agent.Background = false;
            int offers = 0;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Software Update").ToList())
                {
                    offers++;
                    form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick();
                }
            };
            timer.Start();
            agent.ShowNotifications();
            timer.Stop();
            File.Delete(file);
            return offers;
        }

        [Fact]
        public void OffersOnlyANewerVersionOfTheChosenKind()
        {
            Assert.Equal(1, Offers(2, 1, UpdateAgent.ModeType.Release, null));
            Assert.Equal(0, Offers(1, 2, UpdateAgent.ModeType.Release, null));
            Assert.Equal(1, Offers(1, 2, UpdateAgent.ModeType.Beta, null));
        }

        [Fact]
        public void AutoModeTakesTheBetaOnlyWhenTheBetaFileExists()
        {
            string betaFile = Path.GetTempFileName();
            Assert.Equal(1, Offers(1, 2, UpdateAgent.ModeType.Auto, betaFile));
            File.Delete(betaFile);
            Assert.Equal(0, Offers(1, 2, UpdateAgent.ModeType.Auto, betaFile));
        }

        [Fact]
        public void AMissingEntryOffersNothing()
        {
            Assert.Equal(0, Offers(-1, 2, UpdateAgent.ModeType.Release, null));
        }
    }
}
