/*
 * Exports an SP4 page and imports it into another project as a template, with its macros. Copies,
 * pastes and punches RC68 macros across every zone of an MRC44 engine, refusing to paste an empty
 * macro. Checks that a page reached only through buttons is dropped once the last such button is
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using Xunit;

public class PageExportTests
{
	static CDETxnEngineSP4 NewSP4()
	{
		CDETxnEngineSP4 engine = new CDETxnEngineSP4(BaseUnitType.BaseUnitSPLCD39g, new XTServerHandle());
		Assert.True(engine.NewProject());
		return engine;
	}

	static GUICommand Ir(string name)
	{
		GUICommand cmd = new GUICommand();
		cmd.Name = name;
		cmd.Type = CommandDataType.IR;
		return cmd;
	}

	[Fact]
	public void ExportedPageIsImportedIntoAnotherProjectWithItsMacros()
	{
		CDETxnEngineSP4 source = NewSP4();
		GUIGTL box = source.CreateTextBox(new Point(10, 20), source.CurrentPage);
		GUIGTL button = source.AddGTLView(GraphicType.GfxObjTypeButton, "Power", new List<Bitmap> { new Bitmap(30, 30) }, null, new Point(50, 60), false, source.CurrentPage);
		Assert.True(source.AddCommand(button, 0, Ir("Power")));
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ddp");
		source.ExportCurrentPage(file, new Bitmap(8, 8));

		CDETxnEngineSP4 target = NewSP4();
		// The target already has a label, so the two imported views are appended, making three.
		// They are new objects with their own keys, and the button keeps its 50,60 position and
		// its 30 by 30 bitmap size.
		target.CreateLabel(new Point(0, 0), target.CurrentPage);
		List<GUIGTL> imported = target.ImportTemplate(file);
		Assert.Equal(new[] { "Text Box", "Power" }, imported.ConvertAll(delegate(GUIGTL g) { return g.Name; }).ToArray());
		Assert.Equal(3, target.CurrentPage.GTLViews.Count);
		Assert.Equal(new Rectangle(50, 60, 30, 30), imported[1].GetCoordinates(false));
		Assert.True(imported[1].GetHasCommands(0, true) && !imported[0].GetHasCommands(0, true));
		Assert.NotEqual(target.CurrentPage.GTLViews[0].Key, imported[0].Key);
		Assert.DoesNotContain(box, target.CurrentPage.GTLViews);

		File.Copy(file, file + ".txt");
		// A copy with identical content but a .txt name is refused, returning null, so the file
		// name decides.
		Assert.Null(target.ImportTemplate(file + ".txt"));
	}

	[Fact]
	public void CopiedMacroIsPastedAndPunchedIntoEveryZoneButAnEmptyOneIsRefused()
	{
		CDETxnEngineMrc engine = new CDETxnEngineMrc(BaseUnitType.evMRC44, new XTServerHandle());
		Assert.True(engine.NewProject());
		engine.Tier = 2;
		GUIRC68 first = (GUIRC68)engine.RC68Objects[1], second = (GUIRC68)engine.RC68Objects[2];
		Assert.True(engine.AddCommand(first, 2, Ir("Play")));

		// Copying second's empty macro leaves nothing to paste; copying first's macro at index 2
		// then pastes into second.
		engine.Copy(second, 2);
		Assert.False(engine.CanPasteMacro(first, 2));
		engine.Copy(first, 2);
		Assert.True(engine.Paste(second, 2));

		engine.UpdateSelectedItems(new List<GUIBase> { second }, typeof(GUIRC68));
		// Punching the selected RC68 fills every zone from 1 to ZoneCount on second. First has
		// commands only at index 2, so its zone 1 stays empty.
		engine.PunchRC68Zone();
		for (uint zone = 1; zone <= engine.ZoneCount; zone++)
			Assert.True(second.GetHasCommands(zone, true));
		Assert.False(first.GetHasCommands(1, true));
	}

	[Fact]
	public void DeletingTheOnlyButtonThatLeadsToAPageDropsThePage()
	{
		CDETxnEngineSP4 engine = NewSP4();
		GUIGTL one = engine.CreateTextGTL(new Point(0, 0), false, false, engine.CurrentPage);
		// Copying the GotoNew button and pasting it at the cursor point gives a second button that
		// leads to the same page.
		engine.SetNavigationType(one, NavigationType.NavigationTypeGotoNew);
		engine.UpdateSelectedItems(new List<GUIBase> { one }, typeof(GUIGTL));
		engine.Copy();
		Assert.True(engine.Paste(XTPasteDestinationType.XTPasteDestinationObject, new Point(100, 0), PasteLocationType.XTPasteLocationCursor));
		GUIGTL two = engine.CurrentPage.GTLViews[1];
		Assert.Same(one.Page, two.Page);

		// Deleting one button keeps the page reachable through the other. Deleting the last one,
		// from the home page, drops the page, so Navigate fails.
		Assert.True(engine.DeleteGTLs(new List<GUIGTL> { one }));
		Assert.True(engine.Navigate(two));
		Assert.Same(two.Page, engine.CurrentPage);
		engine.GotoHomePage();
		Assert.True(engine.DeleteGTLs(new List<GUIGTL> { two }));
		Assert.False(engine.Navigate(two));
	}
}
