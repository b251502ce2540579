using System.Collections.Generic;
using System.Drawing;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// The memory calculator and builder behind the CBaseMemCalc/CDEPXTBuilder handles of one calculation run:
	/// lays the project out as the unit stores it and counts each area against the unit's capacity.
	/// </summary>
	internal sealed class MemoryCalculator
	{
		// Record sizes of the unit's tables, in bytes.
		private const uint GtlRecordSize = 16;
		private const uint MacroRecordSize = 4;
		private const uint CommandRecordSize = 8;
		private const uint BytesPerPixel = 2;

		// Capacities: table entries, bytes of macro data, bytes of memory.
		private const uint GtlTableCapacity = 1024;
		private const uint MacroTableCapacity = 4096;
		private const uint MacroDataCapacity = 128 * 1024;
		private const uint KeypadMemCapacity = 256 * 1024;
		private const uint ScreenMemCapacity = 8 * 1024 * 1024;
		// The icons a keypad unit holds, one a source key ("Icons: 8 of 64").
		private const uint KeypadIconCapacity = 64;

		private volatile bool m_cancelled;

		internal void Cancel()
		{
			m_cancelled = true;
		}

		/// <summary>The project's memory count, or null when the run was cancelled.</summary>
		internal GUIMemoryCount Count(TxnManager txnMgr)
		{
			for (;;)
			{
				try
				{
					return CountOnce(txnMgr);
				}
				catch (System.InvalidOperationException)
				{
					// The GUI changed a list or an image of the project during the count: count again.
				}
			}
		}

		private GUIMemoryCount CountOnce(TxnManager txnMgr)
		{
			GUIMemoryCount count = new GUIMemoryCount();
			bool bScreen = !txnMgr.Creator.ScreenSize.IsEmpty && txnMgr.Creator.Keys == 0;
			uint gtls = 0, macros = 0, commands = 0, macroBytes = 0, graphics = 0, icons = 0, bitmapBytes = 0;
			lock (txnMgr.Main)
			{
				foreach (GUIBase item in txnMgr.Main.GetAllItems())
				{
					if (m_cancelled)
						return null;
					GUIGTL gtl = item as GUIGTL;
					if (gtl != null)
					{
						gtls++;
						foreach (GUIGraphic graphic in gtl.GetGraphicList())
						{
							graphics++;
							if (gtl.IsSource)
								icons++;
							bitmapBytes += BitmapSize(graphic.Image);
						}
					}
					foreach (List<GUIMacroCommand> macro in item.Macros)
					{
						if (macro.Count > 0)
							macros++;
						foreach (GUIMacroCommand command in macro)
						{
							commands++;
							macroBytes += CommandRecordSize + (command.Command != null && command.Command.IR != null ? (uint)command.Command.IR.Length : 0u);
						}
					}
				}
				List<GUIPage> pages = new List<GUIPage>(txnMgr.Main.Pages);
				pages.Add(txnMgr.Main.UniversalPage);
				foreach (GUIPage page in pages)
					if (page.BackgroundGraphic != null)
						bitmapBytes += BitmapSize(page.BackgroundGraphic.Image);
			}
			count.CountBitmapDataMemory = bScreen;
			count.GTLTableDatacount = gtls;
			count.GTLTableMemCapacity = GtlTableCapacity;
			count.MacroTableDatacount = macros;
			count.MacroTableMemCapacity = MacroTableCapacity;
			count.CmdDataCount = commands;
			count.CmdDataMemCapacity = MacroDataCapacity / CommandRecordSize;
			count.MacroDataCount = macroBytes;
			count.MacroDataMemCapacity = MacroDataCapacity;
			count.GfxDataCount = graphics;
			count.GfxDataMemCapacity = GtlTableCapacity;
			count.BitmapDataCount = bScreen ? bitmapBytes : icons;
			count.BitmapDataMemCapacity = bScreen ? ScreenMemCapacity - MacroDataCapacity : KeypadIconCapacity;
			count.TotalMemCount = gtls * GtlRecordSize + macros * MacroRecordSize + macroBytes + (bScreen ? bitmapBytes : 0u);
			count.TotalMemCapacity = bScreen ? ScreenMemCapacity : KeypadMemCapacity;
			return count;
		}

		private static uint BitmapSize(Image image)
		{
			return image != null ? (uint)(image.Width * image.Height) * BytesPerPixel : 0u;
		}
	}
}
