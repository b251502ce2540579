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
using SelvaRa;
using TalnoNix;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using Xunit;
using ZenroRa;

/// <summary>The canvas, page and tool jobs, each driven through the menu item or control event that starts it.</summary>
public class JobTests
{
	static JobTests()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "DragonGUI.Tests"));
	}

	/// <summary>A new project of the unit opened in the program's main window.</summary>
	static FrmMain Start(string unit)
	{
		FrmMain frm = new FrmMain();
		frm.InitializeApp(new string[0]);
		frm.Show();
		FrmMainTests.Item(frm.MainMenuStrip, "File", "New", unit).PerformClick();
		// The jobs place objects over each other; the warning that raises has a test of its own.
		FrmMainTests.All(frm).OfType<BaseUnitCtrl>().First().ClientEngine.WarnOnButtonOverlap = false;
		return frm;
	}

	static SP4 Sp4(FrmMain frm)
	{
		return FrmMainTests.All(frm).OfType<SP4>().First();
	}

	static CDETxnEngineSP4 Engine(BaseUnitCtrl unit)
	{
		return (CDETxnEngineSP4)unit.ClientEngine.TxnEngine;
	}

	/// <summary>The engine of the window's SP4 control, its universal page given a background so that the canvas takes its size.</summary>
	static CDETxnEngineSP4 EngineWithBackground(FrmMain frm)
	{
		CDETxnEngineSP4 engine = Engine(Sp4(frm));
		engine.UniversalPage.SetBackground(new Bitmap(320, 240), engine.DroppableRegion.Size);
		return engine;
	}

	/// <summary>A click on the button's graphic; returns the menu the canvas then offers.</summary>
	static ContextMenuStrip Click(BaseUnitCtrl unit, GUIGTL gtl, MouseButtons button)
	{
		Graphic g = unit.Canvas.GraphicCollection.Cast<Graphic>().First(x => gtl.Equals(x.Tag));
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
		at = new Point(at.X * client.Width / page.Width, at.Y * client.Height / page.Height);
		typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(unit.Canvas, new object[] { new MouseEventArgs(MouseButtons.Right, 1, at.X, at.Y, 0) });
		return unit.Canvas.ContextMenuStrip;
	}

	static GUIGTL Button(BaseUnitCtrl unit, int x, int y)
	{
		CDETxnEngineSP4 engine = Engine(unit);
		GUIGTL gtl = engine.CreateTextGTL(new Point(x, y), false, false, engine.CurrentPage);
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
				if (modal != null && title == null)
				{
					title = modal.Text;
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
			Engine(unit).SetNavigationType(gtl, NavigationType.NavigationTypeGotoNew);
			GUIPage home = unit.CurrentPage;
			List<GUIPage> changed = new List<GUIPage>();
			unit.PageChangedEvent += (s, e) => changed.Add(e.ParentPage);
			FrmMainTests.Item(RightClick(unit, gtl), "Navigate").PerformClick();
			Assert.Same(gtl.Page, unit.CurrentPage);
			FrmMainTests.All(unit).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).First(b => b.Text == "Home").PerformClick();
			Assert.Equal(home, unit.CurrentPage);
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
			SP4 unit = Sp4(frm);
			CDETxnEngineSP4 engine = Engine(unit);
			engine.UniversalPage.SetBackground(new Bitmap(320, 240), engine.DroppableRegion.Size);
			string[] items = { "Label", "Button (Text Only)", "Transparent Button", "Text Box", "Horizontal Bar", "Vertical Bar" };
			for (int i = 0; i <= items.Length; i++)
			{
				ContextMenuStrip menu = RightClick(unit, new Point(5 + i % 3 * 100, 5 + i / 3 * 60));
				FrmMainTests.Item(menu, i < items.Length ? new[] { "Insert Objects", items[i] } : new[] { "Enable PIP" }).PerformClick();
			}
			List<GUIGTL> added = engine.CurrentPage.GTLViews;
			Assert.Equal(items.Length + 1, added.Count);
			Assert.True(added.Last().IsPIP);
			Assert.Equal(new Point(205, 65), added[5].GetCoordinates(false).Location);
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
				FrmMainTests.Item(RightClick(unit, new Point(95, 95)), "Insert Objects", "Button (Text Only)").PerformClick();
				Assert.Empty(warnings);
				unit.ClientEngine.WarnOnButtonOverlap = true;
				Click(unit, engine.CurrentPage.GTLViews[1], MouseButtons.Left);
				unit.Canvas.MoveGraphics(unit.Canvas.SelectedGraphicCollection, Keys.Right);
				FrmMainTests.Item(RightClick(unit, new Point(90, 90)), "Insert Objects", "Button (Text Only)").PerformClick();
			}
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
			Assert.Equal(new Rectangle(1, 1, 3, 1), meter.LevelOffset);
			Assert.Null(meter.Page);
		}
	}

	[Fact]
	public void SelectedButtonsAreAlignedLockedCopiedAndDeletedAfterConfirmation()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			SP4 unit = Sp4(frm);
			CDETxnEngineSP4 engine = Engine(unit);
			engine.UniversalPage.SetBackground(new Bitmap(320, 240), engine.DroppableRegion.Size);
			GUIGTL one = Button(unit, 10, 10), two = Button(unit, 100, 60);
			RightClick(unit, one);
			unit.SelectGTL(null, two, null, true, false);
			FrmMainTests.Item(RightClick(unit, two), "Align Vertical").PerformClick();
			Assert.Equal(one.get_TopLeft(false).X, two.get_TopLeft(false).X);
			FrmMainTests.Item(RightClick(unit, two), "Lock").PerformClick();
			Assert.True(one.IsLocked && two.IsLocked);
			FrmMainTests.Item(RightClick(unit, two), "Unlock").PerformClick();
			Assert.False(one.IsLocked || two.IsLocked);

			FrmMainTests.Item(RightClick(unit, two), "Copy Object").PerformClick();
			FrmMainTests.Item(RightClick(unit, new Point(200, 150)), "Paste Object").PerformClick();
			Assert.Equal(4, engine.CurrentPage.GTLViews.Count);

			Assert.Equal("Delete", Answer("No", FrmMainTests.Item(RightClick(unit, two), "Delete").PerformClick));
			Assert.Contains(two, engine.CurrentPage.GTLViews);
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
			gtl.Name = "Power";
			GUIBCICommand cmd = new GUIBCICommand();
			cmd.Name = "power";
			cmd.Type = CommandDataType.IR;
			cmd.IR = Encoding.ASCII.GetBytes("pwr");
			DragEventArgs drop = new DragEventArgs(new DataObject(new List<GUIBCICommand> { cmd }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
			MethodInfo onDrop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
			Assert.Equal("Auto Fill", Answer("OK", () => onDrop.Invoke(unit.Canvas, new object[] { drop })));
			Assert.True(gtl.GetHasCommands(unit.Tier, false));
		}
	}

	[Fact]
	public void TheProjectOverviewListsTheSourcesAndOpensTheSelectedOnesPage()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			SP4 unit = Sp4(frm);
			CDETxnEngineSP4 engine = Engine(unit);
			engine.UniversalPage.SetBackground(new Bitmap(320, 240), engine.DroppableRegion.Size);
			GUIPage home = unit.CurrentPage;
			ProjectOverview overview = FrmMainTests.All(frm).OfType<ProjectOverview>().Single();
			TabPage tab = (TabPage)overview.Parent.Parent;
			((TabControl)tab.Parent).SelectedTab = tab;
			TreeView tree = overview.Controls.OfType<TreeView>().Single();
			FrmMainTests.Item(RightClick(unit, new Point(5, 5)), "Insert Objects", "Source (Text Only)").PerformClick();
			GUIGTL source = engine.UniversalPage.GTLViews.Single();
			ProjectOverviewTreeNode node = (ProjectOverviewTreeNode)tree.Nodes[0].Nodes.Cast<TreeNode>().Single();
			Assert.Same(source, node.GTL);
			tree.SelectedNode = node;
			Assert.Same(source.Page, unit.CurrentPage);
			tree.SelectedNode = tree.Nodes[0];
			Assert.Same(home, unit.CurrentPage);
			Click(unit, source, MouseButtons.Left);
			Assert.Same(source.Page, unit.CurrentPage);
			Assert.Same(node, tree.SelectedNode);
		}
	}

	[Fact]
	public void TheAutoBuildWizardImportsTheChosenTemplateAndFillsItFromTheChosenDevice()
	{
		using (FrmMain frm = Start("BaseUnitSPLCD39g"))
		{
			SP4 unit = Sp4(frm);
			CDEGlobalEngine client = unit.ClientEngine;
			CDETxnEngineSP4 source = new CDETxnEngineSP4(BaseUnitType.BaseUnitSPLCD39g, new XTServerHandle());
			Assert.True(source.NewProject());
			source.CreateTextGTL(new Point(10, 10), false, false, source.CurrentPage).Name = "Power";
			string dir = Path.Combine(client.GUIAppDirectories.AppDirectory, "Templates");
			Directory.CreateDirectory(dir);
			source.ExportCurrentPage(Path.Combine(dir, "JobTests.ddp"), new Bitmap(8, 8));
			CDEBCI bci = client.BciEngine;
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
						Form wizard = Application.OpenForms.OfType<FrmAutoBuild>().FirstOrDefault();
						if (wizard == null)
							return;
						timer.Stop();
						Action next = () => FrmMainTests.All(wizard).OfType<Button>().First(b => b.Text == "Next >").PerformClick();
						next();
						ComboBox brands = FrmMainTests.All(wizard).OfType<ComboBox>().First(c => c.Items.Contains("JobTests"));
						brands.SelectedItem = "JobTests";
						next();
						next();
						ListView files = FrmMainTests.All(wizard).OfType<FilePreview>().Single().Controls.OfType<ListView>().Single();
						files.Items.Cast<ListViewItem>().Single(i => i.Text == "JobTests").Selected = true;
						typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
							.Invoke(files, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
						next();
						next();
						FrmMainTests.All(wizard).OfType<Button>().First(b => b.Text == "Finish").PerformClick();
					};
					timer.Start();
					FrmMainTests.Item(frm.MainMenuStrip, "Unit", "Auto Build...").PerformClick();
				}
				GUIGTL power = unit.CurrentPage.GTLViews.Single(g => g.Name == "Power");
				Assert.True(power.GetHasCommands(unit.Tier, false));
			}
			finally
			{
				bci.DeleteBrand("JobTests");
				File.Delete(Path.Combine(dir, "JobTests.ddp"));
			}
		}
	}

	[Fact]
	public void TheMrc44IconEditorSavesANewIconAndRemembersItsFolder()
	{
		using (FrmMain frm = Start("evMRC44"))
		{
			IconEditor editor = FrmMainTests.All(frm).OfType<IconEditor>().Single();
			ToolStrip bar = FrmMainTests.All(editor).OfType<ToolStrip>().First();
			bar.Items["tsBtnNew"].PerformClick();
			bar.Items["tsTxtText"].Text = "TV";
			string dir = Path.Combine(Path.GetTempPath(), "icons");
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "tv.bmp");
			File.Delete(file);
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
					if (modal == null)
						return;
					timer.Stop();
					FrmMainTests.All(modal).OfType<ComboBox>().First(c => c.Text == "").Text = file;
					FrmMainTests.All(modal).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
				};
				timer.Start();
				bar.Items["tsBtnSave"].PerformClick();
			}
			Assert.True(File.Exists(file));
			Assert.Equal(dir, FrmMainTests.All(frm).OfType<Mrc44>().Single().ClientEngine.GUIAppDirectories.GetDirectoryName(AppDirectoryType.appDirMrc));
		}
	}
}
