/*
 * End-to-end tests that run the whole main window and start each job the way a user would, through
 * a menu item, a canvas click or a control event. Start opens a new project of a unit type from
 * the File menu; Click and the two RightClick helpers select graphics or press the canvas and
 * return the menu it then offers; Answer presses a named button on the message box an action
 * shows. Protected handlers such as OnMouseDown, OnDragDrop and OnMouseUp are called through
 * reflection to stand in for real mouse and drag input. AutoBuild and the MRC44 palette test add a
 * brand to the shared palette and delete it again in a finally block, so a failing test does not
 * leave it behind for others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BaseUnit;
using DragonGUI;
using GUICommon;
using MinoVel;
using QuasaVo;
using SelvaRa;
using TalnoNix;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using XTUrc2;
using Xunit;
using ZenroRa;

/// <summary>The canvas, page and tool jobs, each driven through the menu item or control event that starts it.</summary>
public class JobTests
{
	static JobTests()
	{
		// Sets the same configuration folder as ControlTests, so both classes read the same
		// settings whichever runs first.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "DragonGUI.Tests"));
	}

	/// <summary>A new project of the unit opened in the program's main window.</summary>
	static FrmMain Start(string unit)
	{
		FrmMain frm = new FrmMain();
		// Initialised with no command-line arguments, and shown before the menu is used so that
		// its controls exist.
		frm.InitializeApp(new string[0]);
		frm.Show();
		// unit is a menu item text under File > New, so the strings passed to Start must match the
		// menu's own texts.
		FrmMainTests.Item(frm.MainMenuStrip, "File", "New", unit).PerformClick();
		// The jobs place objects over each other; the warning that raises has a test of its own.
		FrmMainTests.All(frm).OfType<BaseUnitCtrl>().First().ClientEngine.WarnOnButtonOverlap = false;
		return frm;
	}

	static SP4 Sp4(FrmMain frm)
	{
		// Also used for XTR39 projects, whose control is found here as an SP4.
		return FrmMainTests.All(frm).OfType<SP4>().First();
	}

	static CDETxnEngineSP4 Engine(BaseUnitCtrl unit)
	{
		// The cast throws if the control's engine is not an SP4 engine.
		return (CDETxnEngineSP4)unit.ClientEngine.TxnEngine;
	}

	/// <summary>The engine of the window's SP4 control, its universal page given a background so that the canvas takes its size.</summary>
	static CDETxnEngineSP4 EngineWithBackground(FrmMain frm)
	{
		CDETxnEngineSP4 engine = Engine(Sp4(frm));
		// The background is sized to the droppable region, so the canvas gets a page size against
		// which the point-based clicks can be scaled.
		engine.UniversalPage.SetBackground(new Bitmap(320, 240), engine.DroppableRegion.Size);
		return engine;
	}

	/// <summary>A click on the button's graphic; returns the menu the canvas then offers.</summary>
	static ContextMenuStrip Click(BaseUnitCtrl unit, GUIGTL gtl, MouseButtons button)
	{
		// First throws when no graphic on the canvas carries this GTL, so the button must already
		// be drawn, as Button makes sure by showing the page again.
		Graphic g = unit.Canvas.GraphicCollection.Cast<Graphic>().First(x => gtl.Equals(x.Tag));
		// The press lands one pixel inside the graphic's corner, so it hits the graphic and not
		// its edge.
		unit.Canvas.SelectGraphic(g, new MouseEventArgs(button, 1, g.X + 1, g.Y + 1, 0));
		return unit.Canvas.ContextMenuStrip;
	}

	static ContextMenuStrip RightClick(BaseUnitCtrl unit, GUIGTL gtl)
	{
		return Click(unit, gtl, MouseButtons.Right);
	}

	/// <summary>A right click on the canvas at the point of the page; returns the menu the canvas then offers.</summary>
	static ContextMenuStrip RightClick(BaseUnitCtrl unit, Point at)
	{
		Size client = unit.Canvas.ClientSize, page = unit.Canvas.OriginalSize;
		// Converts page coordinates to client pixels: with a 320 by 240 page shown at 640 by 480,
		// (95, 95) becomes (190, 190). The multiplication is done before the integer division, so
		// only the final result is truncated.
		at = new Point(at.X * client.Width / page.Width, at.Y * client.Height / page.Height);
		// OnMouseDown is protected, so it is invoked through reflection; this runs the canvas's
		// own mouse-down handling as a real right click would.
		typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(unit.Canvas, new object[] { new MouseEventArgs(MouseButtons.Right, 1, at.X, at.Y, 0) });
		return unit.Canvas.ContextMenuStrip;
	}

	static GUIGTL Button(BaseUnitCtrl unit, int x, int y)
	{
		CDETxnEngineSP4 engine = Engine(unit);
		// Creates a text button, not a source, on the current page.
		GUIGTL gtl = engine.CreateTextGTL(new Point(x, y), false, false, engine.CurrentPage);
		// The page is shown again, so the canvas draws the new button and Click can find its
		// graphic.
		unit.DisplayInitialPage();
		return gtl;
	}

	/// <summary>Runs the action and answers the message box it shows with the button; returns the box's title.</summary>
	static string Answer(string button, Action action)
	{
		string title = null;
		using (Timer timer = new Timer())
		{
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				// The title == null check means only the first box is answered; later ticks leave
				// any further boxes alone.
				if (modal != null && title == null)
				{
					title = modal.Text;
					// The '&' marks are removed, so a button whose text is "&Yes" matches "Yes".
					FrmMainTests.All(modal).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
				}
			};
			timer.Start();
			action();
		}
		return title;
	}

	[Fact]
	public void NavigateOpensTheButtonsPageAndHomeReturns()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			SP4 unit = Sp4(frm);
			GUIGTL gtl = Button(unit, 10, 10);
			// GotoNew gives the button a page of its own, which the Navigate item then opens.
			Engine(unit).SetNavigationType(gtl, NavigationType.NavigationTypeGotoNew);
			GUIPage home = unit.CurrentPage;
			List<GUIPage> changed = new List<GUIPage>();
			unit.PageChangedEvent += (s, e) => changed.Add(e.ParentPage);
			FrmMainTests.Item(RightClick(unit, gtl), "Navigate").PerformClick();
			Assert.Same(gtl.Page, unit.CurrentPage);
			ToolStripButton btnHome = FrmMainTests.All(unit).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).First(b => b.Text == "Home");
			// The pixel's alpha of 255 shows that the Home button has an image that is drawn at
			// that point.
			Assert.Equal(255, ((Bitmap)btnHome.Image).GetPixel(8, 8).A);
			btnHome.PerformClick();
			Assert.Equal(home, unit.CurrentPage);
			// The page-changed events arrive in order: first the button's page, then home.
			Assert.Equal(new[] { gtl.Page, home }, changed);
		}
	}

	[Fact]
	public void InsertNewPageLinksAPageAndClearingItAfterYesRemovesIt()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			SP4 unit = Sp4(frm);
			GUIGTL gtl = Button(unit, 10, 10);
			FrmMainTests.Item(RightClick(unit, gtl), "Insert New Page").PerformClick();
			GUIPage page = gtl.Page;
			Assert.NotNull(page);
			// Answering No keeps the button's page; only Yes clears it, after which Navigate has
			// nowhere to go and returns false.
			Assert.Equal("Clear Navigation Attributes", Answer("No", FrmMainTests.Item(RightClick(unit, gtl), "Clear Navigation Attributes").PerformClick));
			Assert.Same(page, gtl.Page);
			Answer("Yes", FrmMainTests.Item(RightClick(unit, gtl), "Clear Navigation Attributes").PerformClick);
			Assert.Null(gtl.Page);
			Assert.False(Engine(unit).Navigate(gtl));
			FrmMainTests.Item(RightClick(unit, gtl), "Insert \"Goto Home\" Page").PerformClick();
			Assert.Equal(NavigationType.NavigationTypeGotoHome, gtl.NavigationType);
		}
	}

	[Fact]
	public void InsertObjectsPlacesEachObjectOnTheCurrentPageAtTheClickedPoint()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			CDETxnEngineSP4 engine = EngineWithBackground(frm);
			SP4 unit = Sp4(frm);
			string[] items = { "Label", "Button (Text Only)", "Transparent Button", "Text Box", "Horizontal Bar", "Vertical Bar" };
			// The loop runs one step past the list: the steps with items insert them, and the last
			// step uses "Enable PIP" instead, giving seven objects.
			for (int i = 0; i <= items.Length; i++)
			{
				// Points go in rows of three, 100 apart and 60 down per row: i = 5 gives (5 + 2 *
				// 100, 5 + 1 * 60) = (205, 65), the location checked for added[5].
				ContextMenuStrip menu = RightClick(unit, new Point(5 + i % 3 * 100, 5 + i / 3 * 60));
				FrmMainTests.Item(menu, i < items.Length ? new[] { "Insert Objects", items[i] } : new[] { "Enable PIP" }).PerformClick();
			}
			List<GUIGTL> added = engine.CurrentPage.GTLViews;
			Assert.Equal(items.Length + 1, added.Count);
			Assert.True(added.Last().IsPIP);
			Assert.Equal(new Point(205, 65), added[5].GetCoordinates(false).Location);
			// The PIP object, inserted last, is the one left selected.
			Assert.Same(added.Last(), unit.SelectedItem);
		}
	}

	[Fact]
	public void AButtonPlacedOrMovedOverAnotherRaisesTheOverlapWarningWhileItIsOn()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			CDETxnEngineSP4 engine = EngineWithBackground(frm);
			SP4 unit = Sp4(frm);
			Button(unit, 100, 100);
			List<string> warnings = new List<string>();
			engine.OnDisplayWarning += warnings.Add;
			using (Timer timer = new Timer())
			{
				// Closes the program's message boxes that the warnings open.
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Text == "Universal Dragon").ToList())
						box.Close();
				};
				timer.Start();
				// Start switched overlap warnings off, so this insert over the first button must
				// raise none.
				FrmMainTests.Item(RightClick(unit, new Point(95, 95)), "Insert Objects", "Button (Text Only)").PerformClick();
				Assert.Empty(warnings);
				unit.ClientEngine.WarnOnButtonOverlap = true;
				// The second button is selected and moved one step right with the arrow key; with
				// warnings now on, that move raises the first warning, and the next insert over it
				// raises the second.
				Click(unit, engine.CurrentPage.GTLViews[1], MouseButtons.Left);
				unit.Canvas.MoveGraphics(unit.Canvas.SelectedGraphicCollection, Keys.Right);
				FrmMainTests.Item(RightClick(unit, new Point(90, 90)), "Insert Objects", "Button (Text Only)").PerformClick();
			}
			// Both warnings have the same text because both buttons have the name Button.
			Assert.Equal(new[] { "The button Button overlaps the button Button.", "The button Button overlaps the button Button." }, warnings);
		}
	}

	[Fact]
	public void ABatteryMeterKeepsWhereItsLevelShowsAndDoesNotNavigate()
	{
		using (FrmMain frm = Start("XTR39"))
		{
			CDETxnEngineSP4 engine = EngineWithBackground(frm);
			SP4 unit = Sp4(frm);
			FrmMainTests.Item(RightClick(unit, new Point(10, 10)), "Insert Objects", "Battery Status").PerformClick();
			GUIGTL meter = engine.CurrentPage.GTLViews.Single();
			// The meter keeps a level offset of (1, 1, 3, 1) and gets no page to navigate to.
			Assert.Equal(new Rectangle(1, 1, 3, 1), meter.LevelOffset);
			Assert.Null(meter.Page);
		}
	}

	[Fact]
	public void SelectedButtonsAreAlignedLockedCopiedAndDeletedAfterConfirmation()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			CDETxnEngineSP4 engine = EngineWithBackground(frm);
			SP4 unit = Sp4(frm);
			GUIGTL one = Button(unit, 10, 10), two = Button(unit, 100, 60);
			// Right-clicking the first button selects it; the SelectGTL call then brings the
			// second in, and the Align and Lock results on both buttons show that both are
			// selected.
			RightClick(unit, one);
			unit.SelectGTL(null, two, null, true, false);
			FrmMainTests.Item(RightClick(unit, two), "Align Vertical").PerformClick();
			// Align Vertical gives both buttons the same left X.
			Assert.Equal(one.get_TopLeft(false).X, two.get_TopLeft(false).X);
			FrmMainTests.Item(RightClick(unit, two), "Lock").PerformClick();
			Assert.True(one.IsLocked && two.IsLocked);
			FrmMainTests.Item(RightClick(unit, two), "Unlock").PerformClick();
			Assert.False(one.IsLocked || two.IsLocked);

			FrmMainTests.Item(RightClick(unit, two), "Copy Object").PerformClick();
			FrmMainTests.Item(RightClick(unit, new Point(200, 150)), "Paste Object").PerformClick();
			Assert.Equal(4, engine.CurrentPage.GTLViews.Count);
			// The paste puts two copies on the page; at least one of them sits at the clicked
			// point (200, 150).
			Assert.Contains(new Point(200, 150), engine.CurrentPage.GTLViews.Skip(2).Select(g => g.GetCoordinates(false).Location));

			Assert.Equal("Delete", Answer("No", FrmMainTests.Item(RightClick(unit, two), "Delete").PerformClick));
			Assert.Contains(two, engine.CurrentPage.GTLViews);
			// Answering Yes removes two objects, the second button among them, so four become two.
			Answer("Yes", FrmMainTests.Item(RightClick(unit, two), "Delete").PerformClick);
			Assert.Equal(2, engine.CurrentPage.GTLViews.Count);
			Assert.DoesNotContain(two, engine.CurrentPage.GTLViews);
		}
	}

	[Fact]
	public void APaletteBucketDroppedOnTheCanvasFillsTheButtonsNamedLikeItsCommands()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			SP4 unit = Sp4(frm);
			GUIGTL gtl = Button(unit, 10, 10);
			// The button is named "Power" and the command "power", so the fill matches names
			// regardless of case.
			gtl.Name = "Power";
			GUIBCICommand cmd = new GUIBCICommand();
			cmd.Name = "power";
			cmd.Type = CommandDataType.IR;
			cmd.IR = Encoding.ASCII.GetBytes("pwr");
			// The dragged data is a list of palette commands, as a palette bucket carries; the
			// drop is sent to the canvas through its protected OnDragDrop.
			DragEventArgs drop = new DragEventArgs(new DataObject(new List<GUIBCICommand> { cmd }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
			MethodInfo onDrop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
			// The "Auto Fill" box is answered OK, after which the button has commands in the
			// unit's tier.
			Assert.Equal("Auto Fill", Answer("OK", () => onDrop.Invoke(unit.Canvas, new object[] { drop })));
			Assert.True(gtl.GetHasCommands(unit.Tier, false));
		}
	}

	[Fact]
	public void TheProjectOverviewListsTheSourcesAndOpensTheSelectedOnesPage()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			CDETxnEngineSP4 engine = EngineWithBackground(frm);
			SP4 unit = Sp4(frm);
			GUIPage home = unit.CurrentPage;
			ProjectOverview overview = FrmMainTests.All(frm).OfType<ProjectOverview>().Single();
			TabPage tab = (TabPage)overview.Parent.Parent;
			((TabControl)tab.Parent).SelectedTab = tab;
			TreeView tree = overview.Controls.OfType<TreeView>().Single();
			GUIGTL button = Button(unit, 100, 100);
			// The button gets a page of its own, and a source is then inserted, which lands on the
			// universal page.
			FrmMainTests.Item(RightClick(unit, button), "Insert New Page").PerformClick();
			FrmMainTests.Item(RightClick(unit, new Point(5, 5)), "Insert Objects", "Source (Text Only)").PerformClick();
			GUIGTL source = engine.UniversalPage.GTLViews.Single();
			ProjectOverviewTreeNode[] nodes = tree.Nodes[0].Nodes.Cast<ProjectOverviewTreeNode>().ToArray();
			// The top node's children list the source first and then the button.
			Assert.Equal(new[] { source, button }, nodes.Select(n => n.GTL));
			ProjectOverviewTreeNode node = nodes[0];
			tree.SelectedNode = node;
			Assert.Same(source.Page, unit.CurrentPage);
			// Selecting the top node returns to the home page.
			tree.SelectedNode = tree.Nodes[0];
			Assert.Same(home, unit.CurrentPage);
			// Clicking the source on the canvas opens its page and also selects its node in the
			// tree.
			Click(unit, source, MouseButtons.Left);
			Assert.Same(source.Page, unit.CurrentPage);
			Assert.Same(node, tree.SelectedNode);
		}
	}

	/// <summary>
	/// Opens Auto Build from the Unit menu with a palette brand JobTests whose TV has an IR power command, and
	/// hands the wizard and its Next button to drive; the brand is deleted afterwards.
	/// </summary>
	static void AutoBuild(FrmMain frm, Action<Form, Action> drive)
	{
		// The brand goes into the engine's own palette; the finally block deletes it even if the
		// wizard fails.
		CDEBCI bci = Sp4(frm).ClientEngine.BciEngine;
		Assert.True(bci.AddBrand("JobTests") && bci.AddComponent("JobTests", "TV"));
		GUIBCICommand cmd = bci.CreateCommand("JobTests", "TV", "power", CommandDataType.IR, 0);
		cmd.IR = Encoding.ASCII.GetBytes("pwr");
		Assert.True(bci.AddCommand(cmd));
		try
		{
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					// Polls until the Auto Build wizard is open; the timer is then stopped, so
					// drive runs just once, inside the wizard's modal loop.
					Form wizard = Application.OpenForms.OfType<FrmAutoBuild>().FirstOrDefault();
					if (wizard == null)
						return;
					timer.Stop();
					drive(wizard, () => FrmMainTests.All(wizard).OfType<Button>().First(b => b.Text == "Next >").PerformClick());
				};
				timer.Start();
				// The menu click blocks until the wizard closes, so drive must end by finishing or
				// closing it.
				FrmMainTests.Item(frm.MainMenuStrip, "Unit", "Auto Build...").PerformClick();
			}
		}
		finally
		{
			bci.DeleteBrand("JobTests");
		}
	}

	/// <summary>Picks the Power template on the wizard's template page, with the click that enables Next.</summary>
	static void ChoosePowerTemplate(Form wizard)
	{
		ListView files = FrmMainTests.All(wizard).OfType<FilePreview>().Single().Controls.OfType<ListView>().Single();
		files.Items.Cast<ListViewItem>().Single(i => i.Text == "Power").Selected = true;
		// OnMouseClick is protected and is invoked through reflection after the item is selected.
		typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(files, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
	}

	/// <summary>The template shipped for the unit: a Power button with the keyword POWER.</summary>
	[Theory]
	[InlineData("BaseUnitSPLCD39g")]
	[InlineData("XTR39")]
	public void TheAutoBuildWizardImportsTheChosenTemplateAndFillsItFromTheChosenDevice(string unitType)
	{
		using (FrmMain frm = Start(unitType))
		{
			SP4 unit = Sp4(frm);
			bool backShowsBrands = false;
			string commands = null;
			AutoBuild(frm, delegate(Form wizard, Action next)
			{
				// The first Next leads to the page where the brand is chosen.
				next();
				ComboBox brands = FrmMainTests.All(wizard).OfType<ComboBox>().First(c => c.Items.Contains("JobTests"));
				brands.SelectedItem = "JobTests";
				next();
				// Going back from the page after the brand choice must show the brand combo again.
				FrmMainTests.All(wizard).OfType<Button>().First(b => b.Text == "< Back").PerformClick();
				backShowsBrands = brands.Visible;
				next();
				next();
				ChoosePowerTemplate(wizard);
				next();
				// The commands combo on the page after the template holds a single entry, the
				// palette's "power" command.
				commands = FrmMainTests.All(wizard).OfType<ComboBox>().Single(c => c.Name == "cmbCommands").Items.Cast<object>().Single().ToString();
				next();
				FrmMainTests.All(wizard).OfType<Button>().First(b => b.Text == "Finish").PerformClick();
			});
			// After Finish, the page holds one imported button, and it has commands in the unit's
			// tier.
			Assert.True(unit.CurrentPage.GTLViews.Single().GetHasCommands(unit.Tier, false));
			Assert.True(backShowsBrands);
			Assert.Equal("power", commands);
		}
	}

	/// <summary>On the Learning page, a stored command that the user deletes leaves the palette.</summary>
	[Fact]
	public void ACommandDeletedOnTheAutoBuildLearningPageLeavesThePalette()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			List<GUIBCICommand> left = null;
			AutoBuild(frm, delegate(Form wizard, Action next)
			{
				next();
				FrmMainTests.All(wizard).OfType<ComboBox>().First(c => c.Items.Contains("JobTests")).SelectedItem = "JobTests";
				next();
				next();
				ChoosePowerTemplate(wizard);
				next();
				// Ticking chkNoCodes, then pressing Next, leads to the Learning page.
				FrmMainTests.All(wizard).OfType<CheckBox>().Single(c => c.Name == "chkNoCodes").Checked = true;
				next();
				FrmMainTests.All(wizard).OfType<ListView>().Single(l => l.Name == "lsvLearningCmds").Items[0].Selected = true;
				FrmMainTests.All(wizard).OfType<Button>().Single(b => b.Name == "btnDeleteLearning").PerformClick();
				FrmMainTests.All(wizard).OfType<Button>().First(b => b.Text == "< Back").PerformClick();
				// The palette is read after the delete and the Back, while the wizard is still
				// open; the wizard is then closed by hand so the blocking menu call returns.
				left = Sp4(frm).ClientEngine.BciEngine.GetCommands("JobTests", "TV", CommandDataType.IR, 0, true);
				wizard.Close();
			});
			Assert.Empty(left);
		}
	}

	[Fact]
	public void TheMrc44IconEditorSavesANewIconAndRemembersItsFolder()
	{
		using (FrmMain frm = Start("evMRC44"))
		{
			IconEditor editor = FrmMainTests.All(frm).OfType<IconEditor>().Single();
			ToolStrip bar = FrmMainTests.All(editor).OfType<ToolStrip>().First();
			// A new icon is started and given the text TV; the target file is deleted first, so
			// its existence afterwards shows the save wrote it.
			bar.Items["tsBtnNew"].PerformClick();
			bar.Items["tsTxtText"].Text = "TV";
			string dir = Path.Combine(Path.GetTempPath(), "icons");
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "tv.bmp");
			File.Delete(file);
			// The dialog starts in a folder without images: Mono's file dialog hangs when it closes while it
			// draws an image's thumbnail.
			editor.Directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "no-icons")).FullName;
			// Tried until the dialog takes the name.
			FrmMainTests.Answer(delegate(Form dialog) { FrmMainTests.Choose(dialog, file, "Save"); return false; }, bar.Items["tsBtnSave"].PerformClick);
			Assert.True(File.Exists(file));
			// The folder the file was saved in is remembered as the MRC directory.
			Assert.Equal(dir, FrmMainTests.All(frm).OfType<Mrc44>().Single().ClientEngine.GUIAppDirectories.GetDirectoryName(AppDirectoryType.appDirMrc));
		}
	}

	[Fact]
	public void AKeyOfANewMrc44TakesAPaletteCommandInTheChosenZoneAndKeepsIt()
	{
		using (FrmMain frm = Start("evMRC44"))
		{
			Mrc44 unit = FrmMainTests.All(frm).OfType<Mrc44>().Single();
			GUIGTL key = unit.CurrentPage.GTLViews.First();
			Click(unit, key, MouseButtons.Left);
			RadioButton[] zones = FrmMainTests.All(unit).OfType<XTMrcZones>().Single().Controls.OfType<RadioButton>().ToArray();
			// Zone 2, index 1, is chosen before the command is sent, so the command belongs to
			// that zone.
			zones[1].PerformClick();
			CDEBCI bci = unit.ClientEngine.BciEngine;
			Assert.True(bci.AddBrand("JobTests") && bci.AddComponent("JobTests", "TV"));
			GUIBCICommand cmd = bci.CreateCommand("JobTests", "TV", "power", CommandDataType.IR, 0);
			cmd.IR = Encoding.ASCII.GetBytes("pwr");
			Assert.True(bci.AddCommand(cmd));
			try
			{
				FrmMainTests.Item(frm.MainMenuStrip, "Tools", "Palette Editor").PerformClick();
				Form palette = frm.OwnedForms.Single(f => f.GetType().Name == "FrmBCI");
				TreeView tree = FrmMainTests.All(palette).OfType<TreeView>().Single();
				TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "JobTests");
				// Walks from the brand node down through first children to a leaf, expanding each
				// level on the way, so the leaf's commands are listed.
				for (; node.Nodes.Count > 0; node = node.Nodes[0])
					node.Expand();
				tree.SelectedNode = node;
				ListView commands = FrmMainTests.All(palette).OfType<ListView>().Single(l => l.Items.Count > 0);
				commands.Items[0].Selected = true;
				// Selecting the first command and calling the list's protected OnMouseUp puts it
				// on the selected key.
				typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(commands, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			}
			finally
			{
				bci.DeleteBrand("JobTests");
			}
			ListView macro = FrmMainTests.All(unit.DockableForms.OfType<FrmMacro>().Single()).OfType<ListView>().Single();
			Assert.Single(macro.Items);
			// Zone 1 shows an empty macro, and back in zone 2 the "power" command is shown again,
			// so the command was stored only in zone 2.
			zones[0].PerformClick();
			Assert.Empty(macro.Items);
			zones[1].PerformClick();
			Assert.Equal("power", ((GUIMacroCommand)macro.Items.Cast<ListViewItem>().Single().Tag).Command.Name);
		}
	}

	[Theory]
	[InlineData("evMRC44", 4, 8)]
	[InlineData("evMRC88", 8, 8)]
	[InlineData("URC2", 8, 8)]
	[InlineData("IRS232", 0, 68)]
	[InlineData("MAC1", 0, 68)]
	[InlineData("REMOTE_RC68", 0, 68)]
	public void ANewKeypadUnitShowsItsSourcesAndTheBankOfTheClickedOneWhoseMacrosDeleteBankClears(string name, int sources, int keys)
	{
		using (FrmMain frm = Start(name))
		{
			BaseUnitCtrl unit = FrmMainTests.All(frm).OfType<BaseUnitCtrl>().First();
			CBaseTxnEngine engine = unit.ClientEngine.TxnEngine;
			Graphic[] shown = unit.Canvas.GraphicCollection.Cast<Graphic>().ToArray();
			// A new unit draws its sources together with its keys: 4 + 8 = 12 graphics for the
			// MRC44, and the 68 keys alone for the units with no sources.
			Assert.Equal(sources + keys, shown.Length);
			Assert.All(shown, g => Assert.NotNull(((GUIGTL)g.Tag).GetGraphic(0).Image));
			GUIGTL key = unit.CurrentPage.GTLViews.Last();
			Click(unit, key, MouseButtons.Left);
			Assert.Same(key, engine.CurrentGTL);
			// Units without sources have no banks, so their case ends after the key check.
			if (sources == 0)
				return;
			GUIGTL source = engine.UniversalPage.GTLViews.Last();
			Click(unit, source, MouseButtons.Left);
			// Clicking a source opens its page, whose last key then gets an IR command in the
			// unit's tier.
			Assert.Same(source.Page, unit.CurrentPage);
			key = source.Page.GTLViews.Last();
			Click(unit, key, MouseButtons.Left);
			GUICommand cmd = new GUICommand();
			cmd.Type = CommandDataType.IR;
			Assert.True(engine.AddCommand(key, unit.Tier, cmd));
			// URC2 names the item "Delete Bank"; the other units with sources use "Delete Bank
			// (Zone)". Either way the key's commands are cleared.
			FrmMainTests.Item(RightClick(unit, source), name == "URC2" ? "Delete Bank" : "Delete Bank (Zone)").PerformClick();
			Assert.False(key.GetHasCommands(unit.Tier, true));
		}
	}

	[Fact]
	public void AGraphicDroppedOnAKeyOfAnSp3ModuleBecomesItsImage()
	{
		using (FrmMain frm = Start("LM110"))
		{
			BaseUnitCtrl unit = FrmMainTests.All(frm).OfType<BaseUnitCtrl>().First();
			// Takes the first tool strip drop-down that has items, the module slot; its first item
			// changes the module after the "Module change" box is answered Yes.
			ToolStripDropDownItem slot = FrmMainTests.All(unit).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripDropDownItem>()).First(i => i.DropDownItems.Count > 0);
			Assert.Equal("Module change", Answer("Yes", slot.DropDownItems[0].PerformClick));
			GUIGTL key = unit.CurrentPage.GTLViews.First();
			Graphic g = unit.Canvas.GraphicCollection.Cast<Graphic>().First(x => key.Equals(x.Tag));
			string file = Path.Combine(Path.GetTempPath(), "key.bmp");
			new Bitmap(8, 8).Save(file);
			// Drag events carry screen coordinates, so the point one pixel inside the key is
			// converted from canvas coordinates.
			Point at = unit.Canvas.PointToScreen(new Point(g.X + 1, g.Y + 1));
			DragEventArgs drag = new DragEventArgs(new DataObject(new FenvoDor.CImageThumb(file, new Size(8, 8), FenvoDor.ImageType.Button)), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.None);
			typeof(Control).GetMethod("OnDragOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(unit.Canvas, new object[] { drag });
			// OnDragOver must accept the thumb with Copy before the drop is sent.
			Assert.Equal(DragDropEffects.Copy, drag.Effect);
			typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(unit.Canvas, new object[] { drag });
			// The 8 by 8 bitmap saved to the file becomes the key's image.
			Assert.Equal(new Size(8, 8), key.GetGraphic(0).Image.Size);
		}
	}

	[Fact]
	public void AnRc68KeysMacroPunchedToEveryZoneIsShownInTheZonePickedOnTheStrip()
	{
		using (FrmMain frm = Start("evMRC44"))
		{
			Mrc44 unit = FrmMainTests.All(frm).OfType<Mrc44>().Single();
			DevComponents.DotNetBar.TabStrip strip = FrmMainTests.All(unit).OfType<DevComponents.DotNetBar.TabStrip>().First();
			// Switching the strip to the RC68 tab shows the RC68 trigger control, whose keys are
			// clicked below.
			strip.SelectedTab = strip.Tabs.Cast<DevComponents.DotNetBar.TabItem>().Single(t => t.Text == "RC68");
			RC68Trigger rc68 = FrmMainTests.All(unit).OfType<RC68Trigger>().Single();
			GUIGTL key = rc68.CurrentPage.GTLViews[5];
			Click(rc68, key, MouseButtons.Left);
			GUICommand cmd = new GUICommand();
			cmd.Type = CommandDataType.IR;
			Assert.True(unit.ClientEngine.TxnEngine.AddCommand(unit.SelectedItem, unit.Tier, cmd));
			// Punch sends the key's macro to every zone once the box is answered Yes.
			Assert.Equal("Punch", Answer("Yes", FrmMainTests.Item(Click(rc68, key, MouseButtons.Right), "Punch").PerformClick));
			FrmMainTests.All(unit).OfType<XTMrcZones>().Single().Controls.OfType<RadioButton>().ElementAt(2).PerformClick();
			// After zone 3 is picked on the strip, the selected item is still the RC68 key,
			// identified by its code, and the macro list shows the IR command punched to it.
			Assert.Equal(key.Key, ((GUIRC68)unit.SelectedItem).RealCode);
			ListView macro = FrmMainTests.All(unit.DockableForms.OfType<FrmMacro>().Single()).OfType<ListView>().Single();
			Assert.Equal(CommandDataType.IR, ((GUIMacroCommand)macro.Items.Cast<ListViewItem>().Single().Tag).Command.Type);
		}
	}
}
