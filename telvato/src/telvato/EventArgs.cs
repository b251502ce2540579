/*
 * Argument classes for the engine's events: GTLs to redisplay, canvas bounds, a memory count,
 * commands added, and macro commands to delete or check. Most values are set once by the
 * constructor and exposed through get-only properties. The exceptions are
 * UpdateGTLDisplayArgs.Background and CanCommandBeDeletedArgs.Delete, which anyone holding the
 * object can set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using telvato.marshal;

namespace telvato
{
	public class UpdateGTLDisplayArgs : EventArgs
	{
		private readonly List<GUIGTL> m_gtlList;
		private readonly bool m_isNewPage;

		/// <summary>
		/// The list is kept by reference, not copied. AlignGTLs passes its own copy of the
		/// alignment set, so clearing the set later leaves this list unchanged.
		/// </summary>
		public UpdateGTLDisplayArgs(List<GUIGTL> gtlList, bool isNewPage)
		{
			m_gtlList = gtlList;
			m_isNewPage = isNewPage;
		}

		public List<GUIGTL> GTLList
		{
			get { return m_gtlList; }
		}

		public bool IsNewPage
		{
			get { return m_isNewPage; }
		}

		/// <summary>The page background to show with the GTLs, or null to keep the current one.</summary>
		public object Background { get; set; }
	}

	/// <summary>
	/// Carries two rectangles, the canvas and the part of it where items may be dropped.
	/// </summary>
	public class CanvasRectArgs : EventArgs
	{
		private readonly Rectangle m_canvasRectangle;
		private readonly Rectangle m_droppableRegion;

		public CanvasRectArgs(Rectangle canvasRectangle, Rectangle droppableRegion)
		{
			m_canvasRectangle = canvasRectangle;
			m_droppableRegion = droppableRegion;
		}

		public Rectangle CanvasRectangle
		{
			get { return m_canvasRectangle; }
		}

		public Rectangle DroppableRegion
		{
			get { return m_droppableRegion; }
		}
	}

	public class MemoryCountArgs : EventArgs
	{
		private readonly GUIMemoryCount m_memoryCount;

		public MemoryCountArgs(GUIMemoryCount memoryCount)
		{
			m_memoryCount = memoryCount;
		}

		public GUIMemoryCount MemoryCount
		{
			get { return m_memoryCount; }
		}
	}

	public class AddCommandsEventArgs : EventArgs
	{
		private readonly List<GUICommand> m_commandList;

		public AddCommandsEventArgs(List<GUICommand> commandList)
		{
			m_commandList = commandList;
		}

		public List<GUICommand> CommandList
		{
			get { return m_commandList; }
		}
	}

	public class DeleteCommandsEventArgs : EventArgs
	{
		private readonly List<GUIMacroCommand> m_macroCommandList;

		public DeleteCommandsEventArgs(List<GUIMacroCommand> macroCommandList)
		{
			m_macroCommandList = macroCommandList;
		}

		public List<GUIMacroCommand> MacroCommandList
		{
			get { return m_macroCommandList; }
		}
	}

	public class CanCommandBeDeletedArgs : EventArgs
	{
		private readonly GUIMacroCommand m_macroCommand;

		public CanCommandBeDeletedArgs(GUIMacroCommand macroCommand)
		{
			m_macroCommand = macroCommand;
		}

		public GUIMacroCommand MacroCommand
		{
			get { return m_macroCommand; }
		}

		/// <summary>
		/// Starts false and stays false until someone sets it.
		/// </summary>
		public bool Delete { get; set; }
	}
}
