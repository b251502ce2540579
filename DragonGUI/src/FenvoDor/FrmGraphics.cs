/*
 * Hosts a borderless graphics palette: a style picker above a split pane whose top holds tabs of
 * thumbnail viewers and whose bottom is a property grid describing the selected thumbnail. Setting
 * BaseUnit picks an icon folder under the engine's application directory, lists its subfolders as
 * styles and selects one; the style handler then points each viewer at a subfolder and hides tabs
 * whose folder has no images. Tab switches and thumbnail selection put one of two property bags in
 * the grid, whose values are pulled on demand through GetValue and written back through SetValue.
 * ClientEngine must be set before BaseUnit, and BaseUnit before the form loads, because the
 * keyword read-only rule is fixed at Load.
 */
namespace FenvoDor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System.IO;

    using telvato;
    using ManagedEnums = telvato.ManagedEnums;

    public partial class FrmGraphics : Form
    {
        #region ================ PRIVATE MEMBER VARIABLES ================
        private Point m_prevMousePos = new Point(0, 0);
        #endregion

        #region ================ CONSTANTS ================
        private const string ICONSPATH = "\\Icons";
        private const string SPLCDPATH = "\\Icons\\SPLCD";
        /// <summary>
        /// Relative subpaths are written with backslashes and converted to the platform separator,
        /// so they can be appended directly to the application or style directory.
        /// </summary>
        private static readonly string BMP8BITSPATH = "\\Icons\\SPLCD\\8bitbmps".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        private static readonly string BMP16BITSPATH = "\\Icons\\SPLCD\\16bitbmps".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        private static readonly string BACKGROUNDSPATH = "\\Backgrounds".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        /// <summary>
        /// Replaces the default backgrounds subfolder for the XTR39 base unit only; see
        /// GetDirectoryByBaseUnit.
        /// </summary>
        private static readonly string XTR39BACKGROUNDSPATH = "\\XTR39".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        private static readonly string UPSOURCESPATH = "\\Sources\\UpSources".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        private static readonly string UPBUTTONSPATH = "\\Buttons\\Up Buttons".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        private static readonly string IMAGES_PATH = "\\Images".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        private static readonly string SP3PATH = "\\Icons\\Smartpad3".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        private static readonly string SP3REV2PATH = "\\Icons\\SP3 Designer".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        private static readonly string WATERPAD_PATH = "\\Icons\\Waterpad".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        
        /// <summary>
        /// These strings are both the property names matched in propBag_GetValue and
        /// m_propBag_SetValue and the labels shown in the grid, so renaming one changes both.
        /// </summary>
        private const string PROPERTY_IMGSIZE = "Image Size";
        private const string PROPERTY_IMGFILENAME = "Image FileName";
        private const string PROPERTY_KEYWORDS = "Keywords";
        #endregion

        #region ================== CLASS INTERNAL STRUCT ==================
        /// <summary>
        /// One combo entry per style subfolder: Name is the folder name shown in the combo through
        /// ToString, and FullPath is the root the thumbnail directories are built from.
        /// </summary>
        class CStyleInfo
        {
            public CStyleInfo(string name, string fullpath)
            {
                m_name = name;
                m_fullPath = fullpath;
            }

            public string Name
            {
                get { return m_name; }
            }
            public string FullPath
            {
                get { return m_fullPath; }
            }

            /// <summary>
            /// The combo shows ToString, so FindString in CurrentGraphicStyle and BaseUnit matches
            /// against the folder name.
            /// </summary>
            public override string ToString()
            {
                return m_name;
            }
            
            private string m_name;
            private string m_fullPath;
        }
        #endregion


        #region ================ PUBLIC CLASS PROPERTIES ================
        public telvato.CDEGlobalEngine ClientEngine { get; set; }

        /// <summary>
        /// Null while no engine is assigned; every keyword read or write checks for null and does
        /// nothing in that case.
        /// </summary>
        private telvato.CDEGfxLibrary GraphicLibrary
        {
            get
            {
                if (ClientEngine == null)
                    return null;

                return ClientEngine.GraphicLibrary;
            }
        }

        public string CurrentGraphicStyle
        {
            get
            {
                return m_graphicStyle;
            }
            set
            {
                // Null, empty or an unchanged name (compared case-insensitively) is ignored, so
                // reassigning the current style does not reselect it.
                if (value != null && value.Length > 0 && string.Compare(value, m_graphicStyle, true) != 0)
                {
                    m_graphicStyle = value;
                    // With an empty combo the name is only stored; the BaseUnit setter applies it
                    // once the list is filled.
                    if (cmbStyles.Items.Count > 0)
                    {
                        // FindString is a case-insensitive prefix match, so "Blu" would select
                        // "Blue"; an unknown name falls back to the first style. Setting
                        // SelectedIndex triggers cmbStyles_SelectedIndexChanged, which loads the
                        // thumbnails.
                        int ndx = cmbStyles.FindString(value);
                        if (ndx < 0)
                            ndx = 0;

                        cmbStyles.SelectedIndex = ndx;
                    }
                }
            }
        }

        private string Directory
        {
            get { return m_directory; }
            set { m_directory = value; }
        }

        public telvato.ManagedEnums.BaseUnitType BaseUnit
        {
            get { return m_eBaseUnit; }
            set
            {
                m_eBaseUnit = value;
                // Order matters: GetDirectoryByBaseUnit also sets m_backgroundsDir, which the
                // style handler reads when a style is selected below. ClientEngine must be set
                // first, or the directory is empty and the style list stays empty.
                Directory = GetDirectoryByBaseUnit(value);
                // Items.Clear inside PopulateStyleList resets SelectedIndex to -1, so the
                // assignment below always counts as a change and reloads the viewers even when the
                // same index is chosen.
                PopulateStyleList();
                
                // re-populate styles based on base unit
                if (cmbStyles.Items.Count > 0)
                {
                    // Keeps the previously chosen style name across base-unit changes when the new
                    // folder has one of that name; with no stored name, or no match, the first
                    // style is used.
                    int ndx = m_graphicStyle.Length > 0 ? cmbStyles.FindString(m_graphicStyle) : -1;
                    cmbStyles.SelectedIndex = ndx < 0 ? 0 : ndx;
                }
            }
        }

        /// <summary>
        /// Returns the icon root for a base unit as the MyG3Srvr application directory plus a
        /// subpath, and as a side effect sets m_backgroundsDir. For example, Gen3LCD yields appDir
        /// + "\Icons\SPLCD\16bitbmps", and XTR39 yields the 8-bit folder with backgrounds under
        /// "\XTR39".
        /// </summary>
        private string GetDirectoryByBaseUnit(ManagedEnums.BaseUnitType baseUnit)
        {
            string dir = string.Empty;
            // Without an engine or its directory table, the result is empty and m_backgroundsDir
            // keeps its previous value.
            if (ClientEngine != null && ClientEngine.GUIAppDirectories != null)
            {
                string appDir = ClientEngine.GUIAppDirectories.GetDirectoryName(ManagedEnums.AppDirectoryType.MyG3Srvr);
                m_backgroundsDir = FrmGraphics.BACKGROUNDSPATH;
                
                // A base unit not listed below leaves dir empty, so PopulateStyleList finds no
                // directory and the combo stays empty.
                switch (baseUnit)
                {
                    case telvato.ManagedEnums.BaseUnitType.Gen2MinLCD:
                    case telvato.ManagedEnums.BaseUnitType.Gen2LCD:
                    case telvato.ManagedEnums.BaseUnitType.XTR39:
                        dir = appDir + FrmGraphics.BMP8BITSPATH;
                        if (baseUnit == telvato.ManagedEnums.BaseUnitType.XTR39)
                            m_backgroundsDir = FrmGraphics.XTR39BACKGROUNDSPATH;
                        break;

                    case telvato.ManagedEnums.BaseUnitType.Gen3MinLCD:
                    case telvato.ManagedEnums.BaseUnitType.Gen3LCD:
                        dir = appDir +  FrmGraphics.BMP16BITSPATH;
                        break;

                    case telvato.ManagedEnums.BaseUnitType.XTRCP:
                    case telvato.ManagedEnums.BaseUnitType.XTRCS:
                    case telvato.ManagedEnums.BaseUnitType.HMCP100:
                    case telvato.ManagedEnums.BaseUnitType.XTRCPSmall:
                    case telvato.ManagedEnums.BaseUnitType.XTRCPMed:
                    case telvato.ManagedEnums.BaseUnitType.XTRCPLarge:
                    case telvato.ManagedEnums.BaseUnitType.XTRCPXLarge:
                    case telvato.ManagedEnums.BaseUnitType.LM110:
                    case telvato.ManagedEnums.BaseUnitType.PM110:
                    case telvato.ManagedEnums.BaseUnitType.EM110_PM110:
                    case telvato.ManagedEnums.BaseUnitType.LM1:
                    case telvato.ManagedEnums.BaseUnitType.PM1:
                    case telvato.ManagedEnums.BaseUnitType.PM1ex:
                    case telvato.ManagedEnums.BaseUnitType.EM1_PM1:
                        dir = appDir + FrmGraphics.SP3PATH;
                        break;

                    case telvato.ManagedEnums.BaseUnitType.HMCP400:
                    case telvato.ManagedEnums.BaseUnitType.HMCP500:
                    case telvato.ManagedEnums.BaseUnitType.Magnum8:
                    case telvato.ManagedEnums.BaseUnitType.Designer_LM110:
                    case telvato.ManagedEnums.BaseUnitType.Designer_PM110:
                    case telvato.ManagedEnums.BaseUnitType.Designer_EM110_PM110:
                        dir = appDir + FrmGraphics.SP3REV2PATH;
                        break;

                    case telvato.ManagedEnums.BaseUnitType.Waterpad:
                        dir = appDir + FrmGraphics.WATERPAD_PATH;
                        break;
                };
            }

            return dir;
        }

        #endregion ====================== END PUBLIC PROPERTIES ======================

        #region ================== PUBLIC LOCAL FUNCTIONS ==================

        public FrmGraphics()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Each immediate subdirectory of Directory becomes one style, in the order GetDirectories
        /// returns them; a missing or empty Directory leaves the combo empty.
        /// </summary>
        private void PopulateStyleList()
        {
            cmbStyles.Items.Clear();
            if (System.IO.Directory.Exists(this.Directory))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(this.Directory);
                DirectoryInfo[] dirs = dirInfo.GetDirectories();

                foreach (DirectoryInfo dir in dirs)
                {
                    cmbStyles.Items.Add(new CStyleInfo(dir.Name, dir.FullName));
                }
            }
        }
        #endregion ==================== END PUBLIC LOCAL FUNCTIONS ====================

        #region ================== PRIVATE OR LOCAL FUNCTIONS ==================
        private string m_directory = string.Empty;
        private string m_backgroundsDir = string.Empty;
        /// <summary>
        /// Name of the last style shown, stored by the combo handler and by CurrentGraphicStyle,
        /// and used to reselect the same style after a base-unit change.
        /// </summary>
        private string m_graphicStyle = string.Empty;
        private ManagedEnums.BaseUnitType m_eBaseUnit;
        private void tabGraphics_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshPropertyGrid();
        }        
        /// <summary>
        /// Hides or shows a tab by removing it from or adding it to the control's collection; the
        /// Contains checks make repeated calls harmless. A re-added page is appended after the
        /// pages currently present.
        /// </summary>
        private void UpdateTabVisibility(TabControl tabCtrl, TabPage page, bool add)
        {
            if (add)
            {
                if(!tabCtrl.Controls.Contains(page))
                    tabCtrl.Controls.Add(page);
            }
            else
            {
                if(tabCtrl.Controls.Contains(page))
                    tabCtrl.Controls.Remove(page);
            }
        }

        private void cmbStyles_SelectedIndexChanged(object sender, EventArgs e)
        {         
            ComboBox cmb = sender as ComboBox;
            if (cmb != null && cmb.SelectedItem != null)
            {
                CStyleInfo si = cmb.SelectedItem as CStyleInfo;
                // Every viewer directory hangs off the chosen style folder, for example
                // StyleFolder + "\Buttons\Up Buttons" for the Functions tab, and backgrounds use
                // the base-unit-specific subfolder from GetDirectoryByBaseUnit.
                this.thumbNailButtons.DirectoryName = si.FullPath + UPBUTTONSPATH;
                this.thumbNailImages.DirectoryName = si.FullPath + IMAGES_PATH;
                this.thumbNailSource.DirectoryName = si.FullPath + UPSOURCESPATH;
                this.thumbNailBackgrounds.DirectoryName = si.FullPath + m_backgroundsDir;

                // Tabs are shown only when their viewer reports images in its new directory, so a
                // style lacking, say, a Sources folder shows no Sources tab.
                UpdateTabVisibility(this.tabGraphics, this.tpBackgrounds, this.thumbNailBackgrounds.DirContainsImages);
                UpdateTabVisibility(this.tabGraphics, this.tpSources, this.thumbNailSource.DirContainsImages);
                UpdateTabVisibility(this.tabGraphics, this.tpFunctions, this.thumbNailButtons.DirContainsImages);
                UpdateTabVisibility(this.tabGraphics, this.tpImages, this.thumbNailImages.DirContainsImages);

                // Records the selected name so CurrentGraphicStyle and the BaseUnit setter see the
                // style actually in use.
                m_graphicStyle = cmbStyles.Text;

                // Forces each viewer to lay out again after its directory changed.
                this.thumbNailBackgrounds.PerformLayout();
                this.thumbNailButtons.PerformLayout();
                this.thumbNailSource.PerformLayout();
                this.thumbNailImages.PerformLayout();
            }
        }

        private void SelectedImageChanged(object sender, EventArgs e)
        {            
            RefreshPropertyGrid();
        }

        /// <summary>
        /// Maps the selected tab to its viewer; returns null when no tab is selected, for example
        /// when every tab has been removed.
        /// </summary>
        private XTThumbNailViewer GetCurrentThumbNailViewer()
        {
            XTThumbNailViewer tnView = null;
            if (this.tabGraphics.SelectedTab != null)
            {
                if (tabGraphics.SelectedTab == tpBackgrounds)
                {
                    tnView = thumbNailBackgrounds;
                }
                else if (tabGraphics.SelectedTab == tpFunctions)
                {
                    tnView = thumbNailButtons;
                }
                else if (tabGraphics.SelectedTab == tpSources)
                {
                    tnView = thumbNailSource;
                }
                else if (tabGraphics.SelectedTab == tpImages)
                {
                    tnView = thumbNailImages;
                }
            }

            return tnView;
        }

        private object GetImageSizePropertyValue()
        {
            // Defaults to a 0 x 0 size so the grid still has a value of the declared Size type
            // when nothing is selected.
            object val = new Size(0, 0);
            CImageThumb thumb = GetCurrentImage();
            if (thumb != null)
                val = thumb.ImageSize;

            return val;
        }

        private CImageThumb GetCurrentImage()
        {
            CImageThumb thumb = null;
            XTThumbNailViewer thumbNailView = GetCurrentThumbNailViewer();
            if (thumbNailView != null)
            {
                thumb = thumbNailView.SelectedImage;
            }

            return thumb;
        }

        private object GetImageFileNamePropertyValue()
        {
            object val = "None";
            CImageThumb thumb = GetCurrentImage();
            if (thumb != null)
                val = thumb.ImageFileName;

            return val;
        }

        /// <summary>
        /// Returns null when there is no engine, no selection or no keyword list in the library for
        /// the image's full name.
        /// </summary>
        private string[] GetCurrentGraphicKeywords()
        {
            string[] words = null;
            if (GraphicLibrary != null)
            {
                CImageThumb thumb = GetCurrentImage();
                if (thumb != null)
                {
                    List<string> tagList = GraphicLibrary.GetKeywords(thumb.FullImageName);
                    if(tagList != null)
                        words = tagList.ToArray();
                }
            }

            return words;
        }

        /// <summary>
        /// Blank entries are dropped and the rest uppercased before storing, so "Play" and ""
        /// become ["PLAY"]; a null or empty array stores an empty list, clearing the keywords.
        /// </summary>
        private void UpdateKeywords(string[] aKeywords)
        {
            if (GraphicLibrary != null)
            {
                CImageThumb thumb = GetCurrentImage();
                if (thumb != null)
                {
                    List<string> keywordList = new List<string>();
                    if (aKeywords != null && aKeywords.Length > 0)
                    {
                        foreach (string sKeyword in aKeywords)
                        {
                            if(!String.IsNullOrEmpty(sKeyword))
                                keywordList.Add(sKeyword.ToUpper());
                        }
                    }

                    GraphicLibrary.UpdateKeywords(thumb.FullImageName, keywordList);
                }
            }
        }

        /// <summary>
        /// Called by the property bag whenever the grid reads a value; names not listed fall
        /// through to "None".
        /// </summary>
        private void propBag_GetValue(object sender, CalveRio.PropertySpecEventArgs e)
        {
            object val = "None";
            switch (e.Property.Name)
            {
                case PROPERTY_IMGSIZE:
                    {
                        val = GetImageSizePropertyValue();
                    }
                    break;
                case PROPERTY_IMGFILENAME:
                    {
                        val = GetImageFileNamePropertyValue();                      
                    }
                    break;
                case PROPERTY_KEYWORDS:
                    {
                        val = GetCurrentGraphicKeywords();
                    }
                    break;
            }

            e.Value = val;
        }

        /// <summary>
        /// Adds the two read-only entries, size and file name, shared by both bags under the "Image
        /// Attributes" category.
        /// </summary>
        private void InitalizeCommonProperties(CalveRio.PropertyBag propBag)
        {
           if(propBag != null)
           {
               CalveRio.PropertySpec ps = new CalveRio.PropertySpec(PROPERTY_IMGSIZE, typeof(System.Drawing.Size), "Image Attributes", PROPERTY_IMGSIZE);
               ps.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
               propBag.Properties.Add(ps);

               ps = new CalveRio.PropertySpec(PROPERTY_IMGFILENAME, typeof(string), "Image Attributes", "Image File name on disk");
               ps.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
               propBag.Properties.Add(ps);
           }
        }

        /// <summary>
        /// Background and Image thumbnails get the bag without keywords; Source and Button
        /// thumbnails get the one with keywords. No selection clears the grid.
        /// </summary>
        private void RefreshPropertyGrid()
        {
            //set updated property item
            CImageThumb thumb = GetCurrentImage();
            CalveRio.PropertyBag curPropBag = null;

            if (thumb != null)
            {
                if (thumb.ImageType == ImageType.Background || thumb.ImageType == ImageType.Image)
                    curPropBag = m_propBackgroundBag;
                else
                    curPropBag = m_propFunctionsBag;
            }
            
            propertyGrid.SelectedObject = curPropBag;
        }

        /// <summary>
        /// Runs once at Load: wires both bags to the shared handlers and adds their property specs,
        /// so BaseUnit must already be set for the read-only keyword rule below to apply.
        /// </summary>
        private void InitializePropertyBags()
        {
            if (m_propFunctionsBag != null)
            {
                m_propFunctionsBag.GetValue += new CalveRio.PropertySpecEventHandler(propBag_GetValue);
                m_propFunctionsBag.SetValue += new CalveRio.PropertySpecEventHandler(m_propBag_SetValue);

                CalveRio.PropertySpec ps = new CalveRio.PropertySpec(PROPERTY_KEYWORDS, typeof(string[]), "Auto Fill", 
                    "Used to match commands with buttons when using Auto Fill.\nOnce this graphic is added to the project the new button will take this name.");
                // Lets the grid edit the keyword array through the library's string-array
                // converter.
                ps.ConverterTypeName = typeof(CalveRio.StringArrayConverter).AssemblyQualifiedName;


                // disable keywords for XTRCP series since we will enforce port name = graphic name 
                if ((BaseUnit == ManagedEnums.BaseUnitType.Waterpad) ||
                    (BaseUnit == ManagedEnums.BaseUnitType.XTRCP) ||
                    (BaseUnit == ManagedEnums.BaseUnitType.XTRCPSmall) ||
                    (BaseUnit == ManagedEnums.BaseUnitType.XTRCPMed) ||
                    (BaseUnit == ManagedEnums.BaseUnitType.XTRCPLarge) ||
                    (BaseUnit == ManagedEnums.BaseUnitType.XTRCPXLarge) ||
                    (BaseUnit == ManagedEnums.BaseUnitType.HMCP100) ||
                    (BaseUnit == ManagedEnums.BaseUnitType.XTRCS))
                {
                    ps.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                }
                
                m_propFunctionsBag.Properties.Add(ps);

                InitalizeCommonProperties(m_propFunctionsBag);                   
            }

            if (m_propBackgroundBag != null)
            {
                m_propBackgroundBag.GetValue += new CalveRio.PropertySpecEventHandler(propBag_GetValue);
                m_propBackgroundBag.SetValue += new CalveRio.PropertySpecEventHandler(m_propBag_SetValue);

                InitalizeCommonProperties(m_propBackgroundBag);
            }
        }

        #endregion

        private void FrmGraphics_Load(object sender, EventArgs e)
        {
            InitializePropertyBags();
        }

        /// <summary>
        /// Both bags exist from construction, so the null checks in InitializePropertyBags pass
        /// unless these fields are reassigned.
        /// </summary>
        private CalveRio.PropertyBag m_propFunctionsBag = new CalveRio.PropertyBag();
        private CalveRio.PropertyBag m_propBackgroundBag = new CalveRio.PropertyBag();

        /// <summary>
        /// Only the keywords property is written back; other names are ignored. Refresh makes the
        /// grid read again through propBag_GetValue, so it shows what the library now holds for the
        /// image, such as the uppercased keywords.
        /// </summary>
        private void m_propBag_SetValue(object sender, CalveRio.PropertySpecEventArgs e)
        {
            switch (e.Property.Name)
            {
                case PROPERTY_KEYWORDS:
                    UpdateKeywords(e.Value as string[]);
                    break;
            }

            propertyGrid.Refresh();
        }
    }
}
