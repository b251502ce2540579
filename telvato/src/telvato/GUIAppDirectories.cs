using System.Collections.Generic;
using System.IO;
using telvato.ManagedEnums;

namespace telvato
{
	/// <summary>
	/// The program's folders: each AppDirectoryType names a sub-folder of the program's own folder of the same
	/// name (the MRC icon editor starts in ADGUIICONS) until the user points it elsewhere.
	/// </summary>
	public class GUIAppDirectories
	{
		private readonly string m_appDirectory;
		internal readonly Dictionary<AppDirectoryType, string> Directories = new Dictionary<AppDirectoryType, string>();

		internal GUIAppDirectories(string appDirectory)
		{
			m_appDirectory = appDirectory;
		}

		public string AppDirectory
		{
			get { return m_appDirectory; }
		}

		public string GetDirectoryName(AppDirectoryType eType)
		{
			string directory;
			if (!Directories.TryGetValue(eType, out directory))
				directory = Path.Combine(m_appDirectory, (eType == AppDirectoryType.appDirMrc ? AppDirectoryType.ADGUIICONS : eType).ToString());
			return directory;
		}

		/// <summary>Points the folder at name, or at the folder of name when name is a file.</summary>
		public void SetDirectoryName(AppDirectoryType eType, string name)
		{
			Directories[eType] = Directory.Exists(name) ? name : Path.GetDirectoryName(name);
		}
	}
}
