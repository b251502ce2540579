using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// What the SP4 editor asks of the engine: creating, copying, pasting and deleting GTLs, navigation, page
	/// import and export, auto-fill, bank tracking, the grid and the keypad emulation.
	/// </summary>
	public partial class CDETxnEngineSP4
	{
		private static readonly Size DefaultTextSize = new Size(80, 24);
		private static readonly Size DefaultBarSize = new Size(100, 16);

		private static readonly string[] TemplateExtensions = { ".ddp", ".pja", ".pjd" };

		public Color GridColor
		{
			get
			{
				TxnManager txnMgr = TxnModel;
				return txnMgr != null ? txnMgr.GridColor : Color.LightGray;
			}
			set
			{
				TxnManager txnMgr = TxnModel;
				if (txnMgr != null)
					txnMgr.GridColor = value;
			}
		}

		public KeypadEmulationType KeypadEmulationType
		{
			get
			{
				GUIOptionsSP4 options = m_guiOptions as GUIOptionsSP4;
				return options != null ? options.Mrc88Emulation.EmulationType : KeypadEmulationType.KEYPADEMUL_NoEmul;
			}
		}

		/// <summary>True when the current GTL leads to the page shown.</summary>
		public bool CurrentGTLPointToCurrentPage
		{
			get
			{
				GUIGTL gtl = CurrentGTL;
				return gtl != null && gtl.Page != null && gtl.Page == CurrentPage;
			}
		}

		public string GetCurrentGraphicStyleName()
		{
			TxnManager txnMgr = TxnModel;
			return txnMgr != null ? txnMgr.GraphicStyleName : String.Empty;
		}

		public void SetCurrentGraphicStyleName(string name)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null)
				txnMgr.GraphicStyleName = name;
		}

		/// <summary>Makes the sense trigger and power management objects of the unit.</summary>
		public void InitializeSenses()
		{
			// Getting them makes those the project lacks.
			SortedDictionary<uint, GUIBase> triggers = SenseTriggersObjects, powers = PowerManagementObjects;
		}

		// --- creating GTLs ---

		public Bitmap CreateBlankImage()
		{
			GUIGTL gtl = CurrentGTL;
			Size size = gtl != null && !gtl.GetCoordinates(false).Size.IsEmpty ? gtl.GetCoordinates(false).Size : DefaultTextSize;
			return CreateBlankImage(size);
		}

		private static Bitmap CreateBlankImage(Size size)
		{
			Bitmap bmp = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(bmp))
				g.Clear(Color.Transparent);
			return bmp;
		}

		/// <summary>Puts the GTL on the page and shows it; a source gets a page of its own. Null when the page is full.</summary>
		private GUIGTL AddGTL(GUIGTL gtl, GUIPage page)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr == null || !txnMgr.AddGTL(gtl, page))
				return null;
			if (gtl.IsSource)
				txnMgr.SetNavigation(gtl, NavigationType.NavigationTypeGotoNew);
			if (page == CurrentPage || page == UniversalPage)
				DisplayGTLs(new List<GUIGTL>(new GUIGTL[] { gtl }));
			CalculateMemory();
			WarnOnOverlap(new List<GUIGTL>(new GUIGTL[] { gtl }));
			return gtl;
		}

		private static GUIGTL NewGTL(GraphicType type, string name, Rectangle rect, string caption)
		{
			GUIGTL gtl = new GUIGTL();
			gtl.GraphicType = type;
			gtl.Name = name;
			gtl.SetCoordinates(rect);
			GUIGraphic graphic = gtl.AddGraphic(CreateBlankImage(rect.Size));
			graphic.Caption = caption;
			return gtl;
		}

		/// <summary>A GTL showing the images (the first sets its size).</summary>
		public GUIGTL AddGTLView(GraphicType type, string name, List<Bitmap> images, List<string> keywords, Point topLeft, bool bSource, GUIPage page)
		{
			if (images == null || images.Count == 0)
				return null;
			GUIGTL gtl = new GUIGTL();
			gtl.GraphicType = type;
			gtl.Name = name ?? String.Empty;
			gtl.IsSource = bSource;
			if (keywords != null)
				gtl.Keywords = new List<string>(keywords);
			foreach (Bitmap bmp in images)
				gtl.AddGraphic(bmp);
			gtl.SetCoordinates(new Rectangle(topLeft, images[0].Size));
			return AddGTL(gtl, page);
		}

		public GUIGTL CreateLabel(Point topLeft, GUIPage page)
		{
			GUIGTL gtl = NewGTL(GraphicType.GTL_TEXTBOX, "Label", new Rectangle(topLeft, DefaultTextSize), "Label");
			gtl.IsTouchable = false;
			return AddGTL(gtl, page);
		}

		/// <summary>A button showing a text, or a transparent one with none.</summary>
		public GUIGTL CreateTextGTL(Point topLeft, bool bSource, bool bTransparent, GUIPage page)
		{
			GUIGTL gtl = NewGTL(GraphicType.GTL_TOUCH_BUTTON, bSource ? "Source" : "Button", new Rectangle(topLeft, DefaultTextSize), bTransparent ? null : "Text");
			gtl.IsSource = bSource;
			gtl.GetGraphic(0).DrawBorder = !bTransparent;
			return AddGTL(gtl, page);
		}

		public GUIGTL CreateTextBox(Point topLeft, GUIPage page)
		{
			GUIGTL gtl = NewGTL(GraphicType.GTL_TEXTBOX, "Text Box", new Rectangle(topLeft, DefaultTextSize), "Text");
			gtl.GetGraphic(0).DrawBorder = true;
			return AddGTL(gtl, page);
		}

		private static Rectangle BarRect(GfxBarLayoutType layout, Point topLeft)
		{
			return layout == GfxBarLayoutType.GfxBarLayoutTypeVertTop ? new Rectangle(topLeft, new Size(DefaultBarSize.Height, DefaultBarSize.Width)) : new Rectangle(topLeft, DefaultBarSize);
		}

		public GUIGTL AddBar(GfxBarLayoutType layout, Point topLeft, GUIPage page)
		{
			GUIGTL gtl = NewGTL(GraphicType.GTL_BAR, "Bar", BarRect(layout, topLeft), null);
			gtl.BarType = GfxBarType.BarType_SolidBar;
			gtl.IsTouchable = false;
			return AddGTL(gtl, page);
		}

		/// <summary>A bar that shows the MRC88's balance, bass, treble or volume.</summary>
		public GUIGTL CreateEmulBar(GfxBarMrcEmulationType type, GfxBarLayoutType layout, Point topLeft, GUIPage page)
		{
			if (!CanObjectBeAdded(type))
				return null;
			GUIGTL gtl = NewGTL(GraphicType.GTL_BAR, type.ToString(), BarRect(layout, topLeft), null);
			gtl.BarType = GfxBarType.BarType_SolidBar;
			gtl.IsMrc88ObjectEmulation = true;
			gtl.IsTouchable = false;
			return AddGTL(gtl, page);
		}

		/// <summary>A text that shows the MRC88's zone status or information.</summary>
		public GUIGTL CreateEmulText(GfxTextMrcEmulationType type, Point topLeft, GUIPage page)
		{
			if (!CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_TEXTBOX, type))
				return null;
			GUIGTL gtl = NewGTL(GraphicType.GTL_TEXTBOX, type.ToString(), new Rectangle(topLeft, new Size(2 * DefaultTextSize.Width, DefaultTextSize.Height)), type.ToString());
			gtl.IsMrc88ObjectEmulation = true;
			gtl.IsTouchable = false;
			return AddGTL(gtl, page);
		}

		/// <summary>A picture-in-picture window that leads to a new full-video page with the given background.</summary>
		public GUIGTL AddPip(Bitmap pip, Rectangle rect, Bitmap fullVideo, GUIPage page)
		{
			if (!CanPIPBeAdded)
				return null;
			GUIGTL gtl = new GUIGTL();
			gtl.Name = "PIP";
			gtl.IsPIP = true;
			gtl.AddGraphic(pip);
			gtl.SetCoordinates(rect);
			gtl = AddGTL(gtl, page);
			if (gtl != null)
			{
				TxnModel.SetNavigation(gtl, NavigationType.NavigationTypeGotoNew);
				gtl.Page.IsFullVideoPage = true;
				gtl.Page.IncludeUniversal = false;
				gtl.Page.SetBackground(fullVideo, DroppableRegion.Size);
			}
			return gtl;
		}

		/// <summary>Gives the PIP window the rectangle, and so every PIP window that leads to the same full-video page.</summary>
		public void ResizePIP(uint key, Rectangle rect, ResizeGraphicDirection direction)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr == null)
				return;
			List<GUIGTL> gtls = new List<GUIGTL>();
			lock (txnMgr.Main)
			{
				List<GUIBase> items = txnMgr.GetAllItems();
				GUIGTL pip = items.Find(delegate(GUIBase item) { return item.Key == key && item is GUIGTL && ((GUIGTL)item).IsPIP; }) as GUIGTL;
				foreach (GUIBase item in items)
				{
					GUIGTL gtl = item as GUIGTL;
					if (pip != null && gtl != null && gtl.IsPIP && (gtl == pip || (pip.Page != null && gtl.Page == pip.Page)))
					{
						gtl.SetCoordinates(rect);
						gtls.Add(gtl);
					}
				}
			}
			if (gtls.Count > 0)
				raise_OnGTLPropertiesChange(this, new UpdateGTLDisplayArgs(gtls, false));
		}

		// --- navigation ---

		/// <summary>Sets where the GTL leads; a new page is made for GotoNew, and a page no GTL leads to any more is dropped.</summary>
		public void SetNavigationType(GUIGTL gtl, NavigationType type)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null && gtl != null)
			{
				txnMgr.SetNavigation(gtl, type);
				raise_OnGTLPropertiesChange(this, new UpdateGTLDisplayArgs(new List<GUIGTL>(new GUIGTL[] { gtl }), false));
				CalculateMemory();
			}
		}

		/// <summary>Shows the page of the project.</summary>
		public void DisplayPage(GUIPage page)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null && page != null)
			{
				txnMgr.GoTo(page);
				if (txnMgr.CurrentPage == page)
					DisplayInitialPage();
			}
		}

		// --- copy, paste, delete ---

		/// <summary>Copies the selected GTLs (but PIP windows and default GTLs) to the clipboard.</summary>
		public unsafe void Copy()
		{
			TxnManager txnMgr = TxnModel;
			Clipboard clipboard = HandleTable.Get(m_clipBoard) as Clipboard;
			if (txnMgr != null && clipboard != null)
			{
				List<GUIGTL> gtls = new List<GUIGTL>();
				lock (txnMgr.Main)
					foreach (GUIBase item in txnMgr.Selected)
						if (item is GUIGTL && !((GUIGTL)item).IsPIP && !((GUIGTL)item).IsDefault)
							gtls.Add(TxnManager.CopyGTL((GUIGTL)item));
				if (gtls.Count > 0)
					clipboard.Content = gtls;
			}
		}

		/// <summary>Puts copies of the copied GTLs on the current page, the group's top left at the point.</summary>
		public unsafe bool Paste(XTPasteDestinationType destination, Point point, PasteLocationType location)
		{
			TxnManager txnMgr = TxnModel;
			Clipboard clipboard = HandleTable.Get(m_clipBoard) as Clipboard;
			List<GUIGTL> copied = clipboard != null ? clipboard.Content as List<GUIGTL> : null;
			if (txnMgr == null || copied == null || copied.Count == 0)
				return false;
			Rectangle bounds = copied[0].GetCoordinates(false);
			foreach (GUIGTL gtl in copied)
				bounds = Rectangle.Union(bounds, gtl.GetCoordinates(false));
			List<GUIGTL> added = txnMgr.AddCopies(copied, txnMgr.CurrentPage, new Size(point.X - bounds.X, point.Y - bounds.Y));
			DisplayGTLs(added);
			CalculateMemory();
			return added.Count == copied.Count;
		}

		/// <summary>Deletes the GTLs (static and default ones stay) and the pages only they led to.</summary>
		public bool DeleteGTLs(List<GUIGTL> gtls)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr == null || gtls == null)
				return false;
			GUIPage current = txnMgr.CurrentPage;
			List<GUIGTL> deleted = txnMgr.DeleteGTLs(gtls);
			if (deleted.Count > 0)
			{
				if (txnMgr.CurrentPage != current)
					DisplayInitialPage();
				else
					RaiseOnRemoveGTLsEvent(deleted);
				CalculateMemory();
			}
			return deleted.Count > 0;
		}

		// --- page export and import ---

		/// <summary>Writes the current page (its GTLs with their macros, without page links) and the preview to the file.</summary>
		public void ExportCurrentPage(string filename, Bitmap preview)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null && txnMgr.CurrentPage != null)
			{
				PageTemplate template = new PageTemplate();
				lock (txnMgr.Main)
					template.Page = TxnManager.CopyPage(txnMgr.CurrentPage);
				template.Preview = preview;
				ProjectFile.Write(filename, template);
			}
		}

		public List<GUIGTL> ImportTemplate(string filename)
		{
			return ImportTemplate(filename, CurrentPage);
		}

		/// <summary>
		/// Adds to the page the GTLs of an exported page, or of the home page of a project file. Null, with a paste
		/// error, when the file is not of the format or holds no page.
		/// </summary>
		public List<GUIGTL> ImportTemplate(string filename, GUIPage page)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr == null || page == null || filename == null)
				return null;
			object content = null;
			try
			{
				if (Array.IndexOf(TemplateExtensions, Path.GetExtension(filename).ToLowerInvariant()) >= 0)
					content = ProjectFile.Read(filename);
			}
			catch (Exception)
			{
			}
			if (content == null)
			{
				raise_OnPasteError(PASTE_ERROR_MESSAGE);
				return null;
			}
			GUIPage source = content is PageTemplate ? ((PageTemplate)content).Page : null;
			ProjectData project = content as ProjectData;
			if (project != null && project.Pages != null && project.Pages.Count > 0)
				source = TxnManager.CopyPage(project.Pages[0]);
			if (source == null)
			{
				raise_OnPasteError(PASTE_ERROR_MESSAGE_INCOMPATIBLE);
				return null;
			}
			List<GUIGTL> added = txnMgr.AddCopies(source.GTLViews, page, Size.Empty);
			if (page == CurrentPage)
				DisplayGTLs(added);
			CalculateMemory();
			return added;
		}

		// --- auto-fill ---

		public void AutoFill(List<GUIGTL> gtls, List<GUIBCICommand> commands)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null && txnMgr.AutoFill(gtls, commands, m_tier) > 0)
				CalculateMemory();
		}

		// --- bank tracking ---

		public bool DoesGTLSupportBankTracking(GUIGTL gtl)
		{
			return gtl != null && gtl.IsSource;
		}

		public ArrayList GetSupportedBankTracking(GUIGTL gtl)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr == null || !DoesGTLSupportBankTracking(gtl))
				return null;
			lock (txnMgr.Main)
				return new ArrayList(txnMgr.GetBanks());
		}

		/// <summary>The bank the GTL tracks; null when it tracks none.</summary>
		public GUIBankTrackSP4 GetGTLBank(GUIGTL gtl)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr == null || gtl == null || gtl.BankNumber == 0)
				return null;
			lock (txnMgr.Main)
				return txnMgr.GetBanks().Find(delegate(GUIBankTrackSP4 bank) { return bank.BankNumber == gtl.BankNumber; });
		}

		public void SetBankTracking(GUIGTL gtl, GUIBankTrackSP4 bank)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null && DoesGTLSupportBankTracking(gtl))
			{
				txnMgr.SetBank(gtl, bank);
				CalculateMemory();
			}
		}

		/// <summary>
		/// The driver of the device a feedback GTL reads: the one chosen for the unit's RS232 port,
		/// with the cell range of its identifiers. Null when the GTL takes no feedback or no
		/// driver is chosen.
		/// </summary>
		public GUIDriver GetDriver(GUIGTL GTL)
		{
			GUIRs232Settings settings = (m_guiOptions != null) ? m_guiOptions.Rs232Settings : null;
			if (!DoesGTLSupportFeedbackDrivers(GTL) || settings == null || settings.PortDriverType == DriverType.DRV_NONE)
			{
				return null;
			}
			GUIDriver driver = new GUIDriver();
			driver.MinCellValue = 1;
			driver.MaxCellValue = 1023;
			driver.SupportedFeedbackDrivers.Add(new GUIFeedbackDriver());
			return driver;
		}
	}
}
