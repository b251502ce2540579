/*
 * Saves keywords for images in a temp library and reloads the library from the same root to read
 * them back. An image in an Icons/SPLCD style folder keeps its keywords, stored in a KEYWORDS_FILE
 * in that style folder. The Waterpad image and the image outside the root come back with no
 * keywords.
 */
using System;
using System.Collections.Generic;
using System.IO;
using telvato;
using Xunit;

public class GfxLibraryTests
{
	[Fact]
	public void KeywordsAreSavedPerStyleAndReadBackButReadOnlyStylesAndOutsideImagesAreLeftAlone()
	{
		string root = Path.Combine(Path.GetTempPath(), "gfx" + Guid.NewGuid().ToString("N"));
		string style = Path.Combine(root, "Icons", "SPLCD", "8bitbmps", "Blue");
		string power = Path.Combine(style, "Buttons", "Up Buttons", "Power.png");
		string source = Path.Combine(style, "Sources", "UpSources", "Dvd.png");
		string waterpad = Path.Combine(root, "Icons", "Waterpad", "Default", "Buttons", "Up Buttons", "Pool.png");
		Directory.CreateDirectory(Path.GetDirectoryName(power));
		Directory.CreateDirectory(Path.GetDirectoryName(waterpad));

		CDEGfxLibrary library = new CDEGfxLibrary(root);
		library.UpdateKeywords(power, new List<string> { "POWER", "ON" });
		library.UpdateKeywords(source, new List<string> { "DVD" });
		library.UpdateKeywords(waterpad, new List<string> { "POOL" });
		library.UpdateKeywords(Path.Combine(Path.GetTempPath(), "Buttons", "x.png"), new List<string> { "X" });

		// A new instance on the same root reads only what was written to disk.
		library = new CDEGfxLibrary(root);
		Assert.Equal(new[] { "POWER", "ON" }, library.GetKeywords(power));
		Assert.Equal(new[] { "DVD" }, library.GetKeywords(source));
		Assert.Empty(library.GetKeywords(waterpad));
		Assert.Empty(library.GetKeywords(Path.Combine(Path.GetTempPath(), "Buttons", "x.png")));
		Assert.True(File.Exists(Path.Combine(style, CDEGfxLibrary.KEYWORDS_FILE)));
	}
}
