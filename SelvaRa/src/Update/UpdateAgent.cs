/*
 * Checks a remote XML update manifest and offers the user a newer version of the program. Callers
 * set UpdateFile to the manifest URL and Version to the installed version, optionally set Release,
 * BetaFile, Startup and Background, then call ShowNotifications. ShowNotifications runs
 * DownloadUpdateFile on a new thread or inline. That method fetches the manifest, turns it into an
 * Updates object through Deserialize, picks the beta or release entry, compares it with Version
 * and shows a Yes/No box. WriteUpdateFile and Serialize build a manifest whose two entries both
 * carry the current version.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Update
{
    public class UpdateAgent
    {
        private string m_file;
        private ModuleVersion m_version;
        /// <summary>
        /// Defaults to true, so ShowNotifications checks on a separate thread unless the caller
        /// turns this off.
        /// </summary>
        private bool m_background = true;
        private bool m_startup;
        /// <summary>
        /// In Auto mode the choice between the beta and release entries depends on whether the
        /// BetaFile path exists on disk.
        /// </summary>
        private UpdateAgent.ModeType m_release = ModeType.Auto;
        private string m_modeFile;

        public UpdateAgent()
        {
        }
        /// <summary>
        /// Path whose existence, in Auto mode only, selects the beta entry of the manifest.
        /// </summary>
        public string BetaFile
        {
            get { return m_modeFile; }
            set { m_modeFile = value; }
        }
        /// <summary>
        /// When true, the "no available updates" box is suppressed, so a check made at startup
        /// stays silent unless an update is found.
        /// </summary>
        public bool Startup
        {
            get { return m_startup; }
            set { m_startup = value; }
        }
        public UpdateAgent.ModeType Release
        {
            get { return m_release; }
            set { m_release = value; }
        }

        public ModuleVersion Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public string UpdateFile
        {
            get { return m_file; }
            set { m_file = value; }
        }
        public bool Background
        {
            get { return m_background; }
            set { m_background = value; }
        }
        public enum ModeType
        {
            Beta,
            Release,
            Auto
        }
        /// <summary>
        /// Does nothing while UpdateFile is null. The background thread is never joined, so the
        /// outcome reaches the user only through message boxes.
        /// </summary>
        public void ShowNotifications()
        {
            if (UpdateFile != null)
            {
                if (Background)
                {
                    ThreadStart thf = new ThreadStart(DownloadUpdateFile);
                    Thread th = new Thread(thf);
                    th.Start();
                }
                else DownloadUpdateFile();
            }
        }

        private string Serialize(Updates updates)
        {
            string strXMLMessage = null;
            MemoryStream ms;
            UTF8Encoding echrEncoder;
            XmlSerializer x = new XmlSerializer(typeof(Updates));
            Encoding encoding = Encoding.UTF8;
            // The writer's base stream is this same MemoryStream, so its bytes are read back below
            // and decoded as UTF-8 text.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(ms = new MemoryStream(), encoding);
            x.Serialize(xmlTextWriter, updates);
            ms = (MemoryStream)xmlTextWriter.BaseStream;            
            echrEncoder = new UTF8Encoding();
            strXMLMessage = echrEncoder.GetString(ms.ToArray());
            return strXMLMessage;
        }
        private Updates Deserialize(string xml)
        {
            XmlSerializer x = new XmlSerializer(typeof(Updates));
            UTF8Encoding encoding = new UTF8Encoding();
            // The string is turned back into UTF-8 bytes because the reader created below reads
            // from a stream.
            Byte[] content = encoding.GetBytes(xml);
            MemoryStream stream = new MemoryStream(content);
            Encoding enc = Encoding.UTF8;
            XmlTextWriter w = new XmlTextWriter(stream, enc);
            // With DTD processing prohibited and no resolver, a manifest containing a DTD fails to
            // parse instead of loading external content.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                return (Updates)x.Deserialize(reader);
            }
        }
        /// <summary>
        /// Overwrites the given file with a manifest whose release and beta entries share m_version
        /// and the same URL, differing only in status and note.
        /// </summary>
        private void WriteUpdateFile(string file)
        {
            Update release = new Update();
            release.Status = Update.StatusType.evRelease;
            release.URL = "http://www.vendor.example/products/software.htm";
            release.Version = m_version;
            release.Note = "Release version";

            Update beta = new Update();
            beta.Status = Update.StatusType.evBeta;
            beta.URL = "http://www.vendor.example/products/software.htm";
            beta.Version = m_version;
            beta.Note = "Beta version";

            Updates updates = new Updates();
            updates.Beta = beta;
            updates.Release = release;

            string xml = Serialize(updates);
            StreamWriter writer = new StreamWriter(file);
            writer.Write(xml);
            writer.Close();
        }
        private void DownloadUpdateFile()
        {
            // Any exception from the request, the parsing or the dialogs is swallowed, so a failed
            // check shows nothing at all.
            try
            {
                HttpWebRequest http;

                http = (HttpWebRequest)WebRequest.Create(UpdateFile);
                if (http != null)
                {
                    WebResponse response = http.GetResponse();
                    if (response != null)
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            string msg = reader.ReadToEnd();
                            reader.Close();

                            Updates update = Deserialize(msg);
                            Update u = null;
                            switch (Release)
                            {
                                case ModeType.Release:
                                    u = update.Release;
                                    break;
                                case ModeType.Beta:
                                    u = update.Beta;
                                    break;
                                default:
                                    // For example, in Auto mode with BetaFile naming an existing
                                    // file the beta entry is used. If BetaFile is null,
                                    // File.Exists returns false and the release entry is used.
                                    u = File.Exists(m_modeFile) ? update.Beta : update.Release;
                                    break;
                            }
                            // An entry is offered only when its Version compares greater than the
                            // installed Version. A missing entry or one that is not newer falls to
                            // the "no updates" branch.
                            if (u != null && u.Version > Version)
                            {
                                string str = "An update (v" + u.Version.ToString();
                                // Beta entries get a BETA tag after the version, and the entry's
                                // note follows the question after a blank line.
                                if (u.Status == Update.StatusType.evBeta)
                                {
                                    str += " BETA";
                                }
                                str += ") is available. Would you like to download it?";
                                str += "\n\n" + u.Note;

                                DialogResult res = MessageBox.Show(str, "Software Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (res == DialogResult.Yes)
                                {
                                    Uri uri;
                                    // Only absolute http or https URLs are passed to
                                    // Process.Start, which opens them with the system's default
                                    // handler. Any other URL is ignored without a message.
                                    if (Uri.TryCreate(u.URL, UriKind.Absolute, out uri) &&
                                        (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                                    {
                                        Process.Start(uri.AbsoluteUri);
                                    }
                                }
                            }
                            else if (!Startup) MessageBox.Show("There are no available updates at this time.", "Software Update", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
