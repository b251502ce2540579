using System;
using System.Collections.Generic;
using System.IO;

namespace telvato
{
    /// <summary>
    /// The graphics library under the MyG3Srvr folder. Each unit family's folder (Icons\SPLCD\8bitbmps,
    /// Icons\Smartpad3, ...) holds styles as sub-folders, and each style its Backgrounds, XTR39,
    /// Sources, Buttons and Images folders. The keywords of a style's images are kept in the
    /// style's Keywords.txt, one image a line: its path within the style ('/' between folders),
    /// then its keywords, separated by tabs. The Smartpad3 and Waterpad styles take their
    /// buttons' names as port names, so their keywords are read-only.
    /// </summary>
    public class CDEGfxLibrary
    {
        public const string KEYWORDS_FILE = "Keywords.txt";

        private static readonly string[] STYLE_FOLDERS = new string[] { "Backgrounds", "XTR39", "Sources", "Buttons", "Images" };
        private static readonly string[] READONLY_FAMILIES = new string[] { "Smartpad3", "Waterpad" };

        private readonly string m_root;

        /// <summary>
        /// The keywords read so far, by style folder, then by image path within the style.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, List<string>>> m_styles =
            new Dictionary<string, Dictionary<string, List<string>>>(StringComparer.OrdinalIgnoreCase);

        public CDEGfxLibrary(string libraryFolder)
        {
            m_root = Path.GetFullPath(libraryFolder);
        }

        /// <summary>
        /// The image's keywords; an empty list for an image outside the library or without any.
        /// </summary>
        public List<string> GetKeywords(string imageFile)
        {
            string style, key;
            List<string> words = null;
            if (Locate(imageFile, out style, out key))
                GetStyle(style).TryGetValue(key, out words);
            return words == null ? new List<string>() : new List<string>(words);
        }

        /// <summary>
        /// Replaces the image's keywords and saves its style's keywords; images outside the
        /// library and read-only styles are left alone.
        /// </summary>
        public void UpdateKeywords(string imageFile, List<string> keywords)
        {
            string style, key;
            if (!Locate(imageFile, out style, out key) ||
                Array.Exists(READONLY_FAMILIES, delegate(string f) { return style.Contains(Path.DirectorySeparatorChar + f + Path.DirectorySeparatorChar); }))
                return;
            Dictionary<string, List<string>> words = GetStyle(style);
            words[key] = new List<string>(keywords);
            using (StreamWriter writer = new StreamWriter(Path.Combine(style, KEYWORDS_FILE)))
            {
                foreach (KeyValuePair<string, List<string>> image in words)
                {
                    if (image.Value.Count > 0)
                        writer.WriteLine(image.Key + "\t" + String.Join("\t", image.Value.ToArray()));
                }
            }
        }

        /// <summary>
        /// Splits an image's path into its style folder and its path within the style, which
        /// starts at the first of the style's folders.
        /// </summary>
        private bool Locate(string imageFile, out string style, out string key)
        {
            style = key = null;
            string full = Path.GetFullPath(imageFile);
            if (!full.StartsWith(m_root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                return false;
            string[] parts = full.Substring(m_root.Length + 1).Split(Path.DirectorySeparatorChar);
            for (int i = 1; i < parts.Length - 1; i++)
            {
                if (Array.Exists(STYLE_FOLDERS, delegate(string f) { return String.Equals(f, parts[i], StringComparison.OrdinalIgnoreCase); }))
                {
                    style = Path.Combine(m_root, String.Join(Path.DirectorySeparatorChar.ToString(), parts, 0, i));
                    key = String.Join("/", parts, i, parts.Length - i);
                    return true;
                }
            }
            return false;
        }

        private Dictionary<string, List<string>> GetStyle(string style)
        {
            Dictionary<string, List<string>> words;
            if (!m_styles.TryGetValue(style, out words))
            {
                words = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
                string file = Path.Combine(style, KEYWORDS_FILE);
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] fields = line.Split('\t');
                        if (fields.Length > 1)
                            words[fields[0]] = new List<string>(fields).GetRange(1, fields.Length - 1);
                    }
                }
                m_styles.Add(style, words);
            }
            return words;
        }
    }
}
