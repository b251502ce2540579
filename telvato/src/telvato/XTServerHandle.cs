namespace telvato
{
	/// <summary>
	/// What every engine is given by the program: the server's settings, seen by the engine as a CXTSettings
	/// handle, and the toggle flag.
	/// </summary>
	public class XTServerHandle
	{
		private readonly XTSettings m_settings = new XTSettings();

		public bool ToggleFlag { get; set; }

		/// <summary>Whether placing or moving a GTL over another raises the engine's warning.</summary>
		public bool WarnOnButtonOverlap { get; set; } = true;

		public unsafe CXTSettings* pzOptions
		{
			get { return (CXTSettings*)HandleTable.Add(m_settings); }
		}
	}

	/// <summary>The settings behind a CXTSettings handle.</summary>
	internal sealed class XTSettings
	{
		internal bool MemoryCalculationEnabled = true;
	}

	/// <summary>The clipboard behind a CClipBoard handle: the macro or GTLs last copied.</summary>
	internal sealed class Clipboard
	{
		internal object Content;
	}
}
