/*
 * Edits the properties of either one GTL or one page through a WinForms PropertyGrid, an image
 * list, a preview of the selected graphic and a feedback-driver tab. InitializePropertyBags must
 * run once, after ClientEngine is set. It builds one property bag per graphic type and hooks their
 * GetValue and SetValue handlers. Those handlers switch on the spec name and route to private
 * wrapper properties over m_propGTL and the selected graphic (GUIGraphic). DisplayPropertyGTL or
 * DisplayPropertyPage then loads the target, picks the bag to show and stores ApplyGTLChanges or
 * ApplyPageChanges in m_applyChanges. Each edit raises PropertiesChangedEvent, and nothing reaches
 * the source GTL or page until Apply runs that stored delegate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CalveRio;
using FenvoDor;
using telvato;
using ManagedEnums = telvato.ManagedEnums;
using telvato.marshal;

namespace BaseUnit
{
    /// <summary>
    /// GTL mode and page mode exclude each other. DisplayPropertyGTL sets Page to null and
    /// DisplayPropertyPage sets GTL to null before loading. The mode then decides which drag
    /// handlers, toolbar buttons and apply method are active.
    /// </summary>
    public class GTLViewPropertyGrid : UserControl
    {
        /// <summary>
        /// Pending background action for ApplyPageChanges. evUpdate_None leaves the page background
        /// alone. evUpdate_Change writes the image dropped on the preview. evUpdate_UseDefault
        /// writes a null bitmap unless the page is the universal page itself.
        /// </summary>
        private enum BackgroundUpdateType
        {
            evUpdate_None,
            evUpdate_Change,
            evUpdate_UseDefault
        }
        /// <summary>
        /// Mode passed to InitializeGUI. Only the GTL and Page values attach drag handlers and set
        /// up the toolbar; evPropertyType_None just detaches every drag handler.
        /// </summary>
        private enum PropertyType
        {
            evPropertyType_None,
            evPropertyType_GTL,
            evPropertyType_Page
        }

        # region -- Constant Definitions -----------------------------------

        /// <summary>
        /// Category names group the specs in the grid, which the designer sets to Categorized
        /// sorting. The same property can fall under a different category in different bags. For
        /// example, Comments is under Bar in the bar bag and under Text Box in the text box bag.
        /// </summary>
        private const string BUTTON_CATEGORY = "Button";
        private const string BAR_CATEGORY = "Bar";
        private const string TEXT_CATEGORY = "Text Box";
        private const string IMAGELST_CATEGORY = "Image List";
        private const string IMG_CATEGORY = "Image";
        private const string PAGE_CATEGORY = "Page";

        /// <summary>
        /// Category for the specs added by InitializeDebugPropertyBag and
        /// InitializeDebuggingPagePropertyBag. Those specs exist only when InitializePropertyBags
        /// ran with bDebug true.
        /// </summary>
        private const string DEBUG_CATEGORY = "Debug";

        // Battery meter category
        private const string BATTERY_CATEGORY = "Battery";

        // Property names
        private const string PROPERTY_NAME = "Name";
        /// <summary>
        /// Each property name is both the label shown in the grid and the key that
        /// m_propertyBag_GetValue and m_propertyBag_SetValue switch on. A spec and its handler
        /// cases must therefore use the same constant. A spec whose name has no GetValue case shows
        /// the text "Not Supported".
        /// </summary>
        private const string PROPERTY_SOURCE_NAME = "Source Name";
        /// <summary>
        /// Description text passed with the Source Name spec. The length actually kept comes from
        /// GetMaxSourceNameLength in the SourceName setter, not from this text.
        /// </summary>
        private const string PROP_SOURCE_TYPE_DESC = "Maximum 8 characters";
        private const string PROPERTY_SOURCE_TYPE = "Source Type";
        private const string PROPERTY_KEYWORDS = "Keywords";
        private const string PROPERTY_COMMENTS = "Comments";
        private const string PROPERTY_USE_CAPTION_ON_ALLIMGS = "Caption On All Images";
        private const string PROPERTY_RESIZABLE = "Resizable";
        private const string PROPERTY_LOCKED = "Locked";
        /// <summary>
        /// Bank Tracking is edited as text. GetBankName turns a bank number into "None" or "Bank
        /// N", and GetBankFromName turns that text back into a number.
        /// </summary>
        private const string PROPERTY_BANKING = "Bank Tracking";
        private const string PROPERTY_SIZE = "Size";
        private const string PROPERTY_DRAW_BORDER = "Draw Border";
        private const string PROPERTY_BORDER_COLOR = "Border Color";
        private const string PROPERTY_IMG_FONT = "Font";
        private const string PROPERTY_IMG_FONT_COLOR = "Text Color";
        private const string PROPERTY_IMG_CAPTION = "Caption";
        /// <summary>
        /// The GTL's own colour (GTLColor and SetColor), as opposed to Text Color, which belongs to
        /// the selected graphic. On bars and on text boxes the SetValue handler keeps the two
        /// colours in step.
        /// </summary>
        private const string PROPERTY_BAG_COLOR = "Color";
        private const string PROPERTY_ISSTATIC = "Is Static";
        private const string PROPERTY_KEY = "Key";
        private const string PROPERTY_DISPLAYKEY = "Display Key";
        /// <summary>
        /// Object ID is read from the source GTL (m_GTL); the other debug values are read from
        /// m_propGTL. Object ID has no SetValue case, so a value set for it is not stored anywhere.
        /// </summary>
        private const string PROPERTY_OBJID = "Object ID";
        private const string PROPERTY_MOVEBYDRAGGING = "Move By Dragging";
        private const string PROPERTY_ISDEFAULT = "Is Default";
        private const string PROPERTY_ISTOUCHABLE = "Is Touchable";
        /// <summary>
        /// Is Touchable and this emulation flag are only read. m_propertyBag_SetValue has no case
        /// for either of them.
        /// </summary>
        private const string PROPERTY_MRCEMULATIONOBJ = "MRC88 Emulation Object";
        private const string PROPERTY_DRAW_CIRCLE = "Draw Circle";
        private const string PROPERTY_CIRCLE_COLOR = "Circle Color";
        private const string PROPERTY_CIRCLE_DIMENSIONS = "Circle Dimensions";
        /// <summary>
        /// Page-only debug spec. It is stored in and read from the page table, not through the GTL
        /// handlers.
        /// </summary>
        private const string PROPERTY_INCUNIV = "Include Universal";

        #endregion  // Constant Definitions

        # region -- Data Members  --------------------------------------------

        /// <summary>
        /// Bag shown for a GTL, set by AssignPropBag from the GTL's GraphicType, and null when no
        /// GTL is loaded. In page mode the grid shows m_pagePropertyBag instead, and this field
        /// keeps its earlier value.
        /// </summary>
        private PropertyBag m_selectedPropBag;
        /// <summary>
        /// Set to evUpdate_None by DisplayPropertyPage, to evUpdate_Change by Page_DragDrop and to
        /// evUpdate_UseDefault by the default background button. Only ApplyPageChanges reads it.
        /// </summary>
        private BackgroundUpdateType m_eBackgroundUpdate;
        /// <summary>
        /// Assigned by each Display method. It stays null until the first successful Display call,
        /// and Apply does nothing while it is null.
        /// </summary>
        private ApplyChangesDelegate m_applyChanges;		// Determine what to apply

        #endregion // Data Members

        #region -- Property Bags ------------------------------------------
        /// <summary>
        /// One bag per graphic type. They hold no specs and no handlers until
        /// InitializePropertyBags runs.
        /// </summary>
        private PropertyBag m_buttonPropertyBag = new PropertyBag();
        private PropertyBag m_textBoxPropertyBag = new PropertyBag();
        private PropertyBag m_barPropertyBag = new PropertyBag();
        private PropertyBag m_batteryPropertyBag = new PropertyBag();
        private PropertyBag m_imgListPropertyBag = new PropertyBag();
        /// <summary>
        /// The page table stores its values itself through its indexer. DisplayPropertyPage writes
        /// Name and Include Universal into it, grid edits change them there, and ApplyPageChanges
        /// reads them back.
        /// </summary>
        private PropertyTable m_pagePropertyBag = new PropertyTable();

        #endregion // Property Bags

        #region -- Properties ---------------------------------------------

        /// <summary>
        /// The GTL that the grid and the image list edit. Its changes reach m_GTL only when
        /// ApplyGTLChanges passes both GTLs to TxnEngine.ApplyPropChanges.
        /// </summary>
        private telvato.marshal.GUIGTL m_propGTL;	// GTL being edited
        private telvato.CDEGlobalEngine m_engine;	// The CDE engine for communication purposes
        /// <summary>
        /// 0 means no bank tracking. DisplayPropertyGTL loads it from GetGTLBank, and SaveBankInfo
        /// writes it back during ApplyGTLChanges.
        /// </summary>
        private uint m_bank;						// Bank number
        private telvato.marshal.GUIPage m_page;		// The page that contains the GTL being edited.  
        // NOTE: GTL will be null when Page is set.
        private telvato.marshal.GUIGTL m_GTL;		// The GTL object that will be replaced with properties
        /// <summary>
        /// In GTL mode this is the graphic tagged on the selected list item; in page mode it is a
        /// clone of a background graphic. Caption, font, text colour, border and circle colour
        /// edits act on it alone.
        /// </summary>
        private telvato.marshal.GUIGraphic m_graphic;		// The current graphic being edited
        private bool m_debug;                       // Does user have debug privileges
        private string m_sourceName;                // Source Name
        private telvato.ManagedEnums.SourceTypes m_sourceType;  // Source Type
        /// <summary>
        /// DisplayPropertyGTL does not reset this flag, so the last setting carries over to the
        /// next GTL shown.
        /// </summary>
        private bool m_useCaptionOnAllImages = true;

        /// <summary>
        /// Raised through RaisePropertiesChangeEvent after grid edits, image list changes, drops,
        /// size actions and bank saves. Subscribers receive no detail about what changed.
        /// </summary>
        public event EventHandler PropertiesChangedEvent;

        /// <summary>
        /// Read-only from outside; only DisplayPropertyGTL assigns the field.
        /// </summary>
        public telvato.marshal.GUIGTL PropGTL
        {
            get
            {
                return m_propGTL;
            }
        }
        //___________________________________________________________________ 

        public bool Debug
        {
            get
            {
                return m_debug;
            }
            // The value matters only while InitializePropertyBags builds the bags. Changing Debug
            // afterwards neither adds nor removes the debug specs.
            set
            {
                m_debug = value;
            }
        }
        //___________________________________________________________________ 

        public CDEGlobalEngine ClientEngine
        {
            get
            {
                return m_engine;
            }
            // Must be set before InitializePropertyBags. GetDefaultPropSpecs adds the source specs
            // only when Mrc88mOptions is non-null, and Mrc88mOptions derives from this engine.
            set
            {
                m_engine = value;
            }
        }
        //___________________________________________________________________ 

        private CDETxnEngineSP4 TxnEngineSP4
        {
            get
            {
                // Null both when there is no engine and when the engine's TxnEngine is not an SP4
                // engine. Page display, bank tracking, feedback drivers, adding images and page
                // background writes all need it to be non-null.
                return ClientEngine != null ? ClientEngine.TxnEngine as CDETxnEngineSP4 : null;
            }
        }
        //___________________________________________________________________ 

        private string SourceName
        {
            get
            {
                return m_sourceName;
            }
            set
            {
                // Names longer than the configured maximum are cut to that length rather than
                // rejected. For example, with a limit of 8, "LivingRoomTV" becomes "LivingRo".
                if (value != null && value.Length > (int)telvato.BaseOptions.GUIOptionsMrc88m.GetMaxSourceNameLength())
                {
                    m_sourceName = value.Substring(0, (int)telvato.BaseOptions.GUIOptionsMrc88m.GetMaxSourceNameLength());
                }
                else
                {
                    m_sourceName = value;
                }
            }
        }
        //___________________________________________________________________ 

        private telvato.ManagedEnums.SourceTypes SourceType
        {
            get
            {
                return m_sourceType;
            }
            set
            {
                m_sourceType = value;
            }
        }
        //___________________________________________________________________ 

        private CDETxnEngineMrc88m TxnManagerMrc88m
        {
            get
            {
                if (ClientEngine == null)
                {
                    return null;
                }

                // The as-cast yields null for any other engine type. Mrc88mOptions is then null
                // too, which turns off the Source Name and Source Type handling.
                return ClientEngine.TxnEngine as CDETxnEngineMrc88m;
            }
        }

        private telvato.BaseOptions.GUIOptionsMrc88m Mrc88mOptions
        {
            get
            {
                if (TxnManagerMrc88m == null)
                {
                    return null;
                }

                // Also null when the Mrc88m engine's GUIOptions is not a GUIOptionsMrc88m.
                return TxnManagerMrc88m.GUIOptions as telvato.BaseOptions.GUIOptionsMrc88m;
            }
        }

        private CDETxnEngine TxnEngine
        {
            get
            {
                // ApplyGTLChanges uses this engine to merge the edited GTL into the source. When
                // the cast fails, that merge is skipped.
                return ClientEngine != null ? ClientEngine.TxnEngine as CDETxnEngine : null;
            }
        }

        private CBaseTxnEngine BaseTxnEngine
        {
            get
            {
                // The engine without a cast. It is used where only base members are needed:
                // UniversalPage, the background display event and the memory calculation.
                return ClientEngine != null ? ClientEngine.TxnEngine : null;
            }
        }

        public GUIGTL GTL
        {
            get
            {
                return m_GTL;
            }
            // Assigning GTL only replaces the source reference; it does not reload the grid or the
            // image list.
            set
            {
                m_GTL = value;
            }
        }
        //___________________________________________________________________ 

        private telvato.marshal.GUIGraphic GUIGraphic
        {
            get
            {
                return m_graphic;
            }
            set
            {
                // Set the graphic
                m_graphic = value;
                // Set the image for the feedback graphic too
                this.graphicProperty.Image = value != null ? value.Image : null;
            }
        }
        //___________________________________________________________________ 

        private bool Resizable
        {
            // Resizable and IsLocked read the edited GTL and fall back to false when none is
            // loaded.
            get
            {
                if (PropGTL == null)
                    return false;

                return PropGTL.IsResizable;
            }
        }
        //___________________________________________________________________ 

        private bool IsLocked
        {
            get
            {
                if (PropGTL == null)
                    return false;

                return PropGTL.IsLocked;
            }
        }
        //___________________________________________________________________ 

        private Font ImageFont
        {
            get
            {
                // With no selected graphic a new 10pt sans-serif font is returned each time.
                if (GUIGraphic == null)
                    return new Font(FontFamily.GenericSansSerif, (float)10);

                return GUIGraphic.Font;
            }
        }
        //___________________________________________________________________ 

        private string ImageCaption
        {
            get
            {
                // Returns an empty string, not null, when no graphic is selected.
                if (GUIGraphic == null)
                    return string.Empty;

                return GUIGraphic.Caption;
            }
        }
        //___________________________________________________________________ 

        private Color ImageFontColor
        {
            get
            {
                // Black is the fallback for each of the four colour getters here (ImageFontColor,
                // GTLColor, BorderColor and CircleColor) when there is nothing to read.
                if (GUIGraphic == null)
                    return Color.Black;

                return GUIGraphic.FontColor;
            }
        }
        //___________________________________________________________________ 

        private Color GTLColor
        {
            get
            {
                // Unlike the graphic getters, this reads the GTL itself, so the value does not
                // depend on which image is selected.
                if (m_propGTL == null)
                    return Color.Black;

                return m_propGTL.Color;
            }
        }
        //___________________________________________________________________ 

        public GUIPage Page
        {
            get
            {
                return m_page;
            }
            set
            {
                m_page = value;
            }
        }
        //___________________________________________________________________ 

        private uint Bank
        {
            get
            {
                return m_bank;
            }
            set
            {
                // The value is kept only when the engine is SP4 and the GTL supports bank
                // tracking. Otherwise the assignment is silently dropped and m_bank keeps its old
                // value.
                if (TxnEngineSP4 != null)
                {
                    if (TxnEngineSP4.DoesGTLSupportBankTracking(GTL))
                    {
                        m_bank = value;
                    }
                }
            }
        }
        //___________________________________________________________________ 

        private string GTLName
        {
            // Reads and writes the edited GTL. With none loaded it reads as empty, and writes are
            // dropped.
            get
            {
                return PropGTL != null ? PropGTL.Name : string.Empty;
            }
            set
            {
                if (PropGTL != null)
                {
                    PropGTL.Name = value;
                }
            }
        }
        //___________________________________________________________________ 

        private bool DrawBorder
        {
            get
            {
                // Reads and writes only the selected graphic, so each image keeps its own border
                // setting. Caption sharing does not copy it.
                if (GUIGraphic == null) 
                    return false;

                return GUIGraphic.DrawBorder;
            }
            set
            {
                if (GUIGraphic != null)
                {
                    GUIGraphic.DrawBorder = value;
                }
            }
        }
        //___________________________________________________________________ 

        private Color BorderColor
        {
            get
            {
                if (GUIGraphic == null)
                    return Color.Black;

                return GUIGraphic.BorderColor;
            }
            set
            {
                if (GUIGraphic != null)
                {
                    GUIGraphic.BorderColor = AdjustColor(value);
                }
            }
        }
        //___________________________________________________________________ 

        #endregion // Properties
        //_______________________________________________________________________
        private string GetBankName(uint bank)
        {
            // For example, bank 3 gives "Bank 3", which GetBankFromName parses back to 3.
            string strBank = "None";

            // Bank 0 means no tracking and is shown as "None". GetBankFromName maps that text back
            // to 0.
            if (bank > 0)
            {
                strBank = "Bank " + bank.ToString();
            }

            return strBank;
        }
        #region -- Initializations -----------------------------------

        //___________________________________________________________________

        public GTLViewPropertyGrid()
        {
            // Only builds the child controls. The property bags stay empty until
            // InitializePropertyBags is called.
            InitializeComponent();
        }
        //___________________________________________________________________ 

        private void InitializePagePropertyBag()
        {
            // Only the Name spec is added here; Include Universal joins it in debug mode.
            m_pagePropertyBag.Properties.Add(new PropertySpec(PROPERTY_NAME, typeof(string), PAGE_CATEGORY));
        }
        //___________________________________________________________________ 

        private string[] Keywords
        {
            get
            {
                // Null when no GTL is loaded or it has no keyword list. An empty list gives an
                // empty array.
                string[] keywords = null;

                if (m_propGTL != null)
                {
                    List<string> keyList = m_propGTL.Keywords;

                    if (keyList != null)
                    {
                        keywords = keyList.ToArray();
                    }
                }

                return keywords;
            }
            set
            {
                if (m_propGTL != null)
                {
                    // Keywords are stored upper-cased, with null and empty entries dropped. For
                    // example {"tv", "", "Den"} is stored as ["TV", "DEN"]. A null or empty array
                    // stores an empty list and does not keep the old keywords.
                    List<string> keyList = new List<string>();

                    if (value != null && value.Length > 0)
                    {
                        foreach (string keyword in value)
                        {
                            if (!string.IsNullOrEmpty(keyword))
                            {
                                keyList.Add(keyword.ToUpper());
                            }
                        }
                    }

                    m_propGTL.Keywords = keyList;
                }
            }
        }
        //___________________________________________________________________ 

        void m_pagePropertyBag_SetValue(object sender, PropertySpecEventArgs e)
        {
            // The table already holds the new value, so this handler only signals the change.
            RaisePropertiesChangeEvent();
        }

        private List<PropertySpec> GetDefaultPropSpecs()
        {
            // Builds new spec instances on each call. Name, Size, Resizable and Locked go into
            // every GTL bag, plus Source Name when there is an Mrc88m engine.
            List<PropertySpec> defPropSpecs = new List<PropertySpec>();

            defPropSpecs.Add(new PropertySpec(PROPERTY_NAME, typeof(string), BUTTON_CATEGORY));

            // The source type spec goes straight into the button bag and not into the shared list.
            // It therefore appears only on buttons, and only when the engine is an Mrc88m engine.
            if (Mrc88mOptions != null)
            {
                defPropSpecs.Add(new PropertySpec(PROPERTY_SOURCE_NAME, typeof(string), BUTTON_CATEGORY, PROP_SOURCE_TYPE_DESC));
                PropertySpec srcTypeSpec = new PropertySpec(PROPERTY_SOURCE_TYPE, typeof(string));
                srcTypeSpec.Category = BUTTON_CATEGORY;
                // This converter, together with SourceTypeConverter.GetSourceTypeName and
                // GetSourceType, turns the stored enum into grid text and back.
                srcTypeSpec.ConverterTypeName = typeof(SourceTypeConverter).AssemblyQualifiedName;
                m_buttonPropertyBag.Properties.Add(srcTypeSpec);
            }

            defPropSpecs.Add(new PropertySpec(PROPERTY_SIZE, typeof(System.Drawing.Size), BUTTON_CATEGORY));
            defPropSpecs.Add(new PropertySpec(PROPERTY_RESIZABLE, typeof(System.Boolean), BUTTON_CATEGORY));
            defPropSpecs.Add(new PropertySpec(PROPERTY_LOCKED, typeof(System.Boolean), BUTTON_CATEGORY));

            return defPropSpecs;
        }
        //___________________________________________________________________ 

        private void AddPropSpecs(PropertyBag bag, List<PropertySpec> specs)
        {
            // Adds the specs in list order, after whatever the bag already holds.
            foreach (PropertySpec spec in specs)
            {
                bag.Properties.Add(spec);
            }
        }
        //___________________________________________________________________ 

        public void InitializePropertyBags(bool bDebug)
        {
            // Debug must be set before the bags are built, because it decides whether the debug
            // specs are added. The method adds specs and handlers each time, so calling it twice
            // duplicates both.
            Debug = bDebug;

            // Get all the default property specs
            List<PropertySpec> defPropSpecs = GetDefaultPropSpecs();

            // Initialize all the propertyBags
            InitializeBarPropertyBag(defPropSpecs);
            // The same PropertySpec instances are shared by every bag. Read-only attributes that
            // SetPropertyAttributes sets on them therefore affect all of the bags.
            InitializeTextBoxPropertyBag(defPropSpecs);
            InitializeImgListPropertyBag(defPropSpecs);
            // When GetDefaultPropSpecs added the Source Type spec, the button bag already holds
            // it, so that spec comes first in the button bag.
            InitializeButtonPropertyBag(defPropSpecs);
            InitializeBatteryPropertyBag(defPropSpecs);
            

            // Initialize the propertybag for Page
            InitializePagePropertyBag();


            // Show debugging items if user designated
            if (Debug)
            {
                // Each call creates its own debug spec instances. A read-only change to one bag's
                // debug spec therefore leaves the other bags alone.
                InitializeDebugPropertyBag(m_buttonPropertyBag);
                InitializeDebugPropertyBag(m_textBoxPropertyBag);
                InitializeDebugPropertyBag(m_barPropertyBag);
                InitializeDebugPropertyBag(m_batteryPropertyBag);
                InitializeDebugPropertyBag(m_imgListPropertyBag);

                // Debug for the propertyBag
                InitializeDebuggingPagePropertyBag(m_pagePropertyBag);
            }


            // Add handlers for events
            m_buttonPropertyBag.GetValue += new PropertySpecEventHandler(m_propertyBag_GetValue);
            // All five GTL bags use the same two handlers. The handlers switch only on the spec
            // name and ignore which bag raised the event.
            m_buttonPropertyBag.SetValue += new PropertySpecEventHandler(m_propertyBag_SetValue);

            m_textBoxPropertyBag.GetValue += new PropertySpecEventHandler(m_propertyBag_GetValue);
            m_textBoxPropertyBag.SetValue += new PropertySpecEventHandler(m_propertyBag_SetValue);

            m_barPropertyBag.GetValue += new PropertySpecEventHandler(m_propertyBag_GetValue);
            m_barPropertyBag.SetValue += new PropertySpecEventHandler(m_propertyBag_SetValue);

            m_imgListPropertyBag.GetValue += new PropertySpecEventHandler(m_propertyBag_GetValue);
            m_imgListPropertyBag.SetValue += new PropertySpecEventHandler(m_propertyBag_SetValue);

            // Handlers for the propertyGrid for the edit page
            m_pagePropertyBag.SetValue += new PropertySpecEventHandler(m_pagePropertyBag_SetValue);

            m_batteryPropertyBag.GetValue += new PropertySpecEventHandler(m_propertyBag_GetValue);
            m_batteryPropertyBag.SetValue += new PropertySpecEventHandler(m_propertyBag_SetValue);

        }
        //___________________________________________________________________ 

        void m_pagePropertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            // Returns whatever the table holds for Name, whichever spec asked.
            e.Value = m_pagePropertyBag[PROPERTY_NAME];
        }
        //___________________________________________________________________ 

        private void InitializeButtonPropertyBag(List<PropertySpec> defPropSpecs)
        {
            // Button bag: the shared specs, then caption sharing, the Image-category caption, font
            // and text colour, bank tracking and keywords.
            AddPropSpecs(m_buttonPropertyBag, defPropSpecs);
            m_buttonPropertyBag.Properties.Add(new PropertySpec(PROPERTY_USE_CAPTION_ON_ALLIMGS, typeof(System.Boolean), BUTTON_CATEGORY));
            m_buttonPropertyBag.Properties.Add(new PropertySpec(PROPERTY_IMG_CAPTION, typeof(System.String), IMG_CATEGORY));
            m_buttonPropertyBag.Properties.Add(new PropertySpec(PROPERTY_IMG_FONT, typeof(System.Drawing.Font), IMG_CATEGORY));
            m_buttonPropertyBag.Properties.Add(new PropertySpec(PROPERTY_IMG_FONT_COLOR, typeof(System.Drawing.Color), IMG_CATEGORY));

            PropertySpec bankSpec = new PropertySpec(PROPERTY_BANKING, typeof(string));
            bankSpec.Category = BUTTON_CATEGORY;
            // BankingConverter gives the grid its bank choices. The value passes through the
            // handlers as "None" or "Bank N" text.
            bankSpec.ConverterTypeName = typeof(BankingConverter).AssemblyQualifiedName;
            m_buttonPropertyBag.Properties.Add(bankSpec);

            PropertySpec keywordsSpec = new PropertySpec(PROPERTY_KEYWORDS, typeof(string[]), BUTTON_CATEGORY);
            // The converter lets the grid show and edit the string array. The Keywords setter
            // normalises whatever comes back.
            keywordsSpec.ConverterTypeName = typeof(StringArrayConverter).AssemblyQualifiedName;
            m_buttonPropertyBag.Properties.Add(keywordsSpec);
        }
        //___________________________________________________________________ 

        private void InitializeImgListPropertyBag(List<PropertySpec> defPropSpecs)
        {
            AddPropSpecs(m_imgListPropertyBag, defPropSpecs);

            // This is a list view in the edit tab. When one image is selected 
            // the other properties will be immediately available in propertyGrid.
            m_imgListPropertyBag.Properties.Add(new PropertySpec(PROPERTY_IMG_CAPTION, typeof(System.String), IMG_CATEGORY));
            m_imgListPropertyBag.Properties.Add(new PropertySpec(PROPERTY_IMG_FONT, typeof(System.Drawing.Font), IMG_CATEGORY));
            m_imgListPropertyBag.Properties.Add(new PropertySpec(PROPERTY_IMG_FONT_COLOR, typeof(System.Drawing.Color), IMG_CATEGORY));
            // Here the caption-sharing flag sits under Image List, while the button bag lists it
            // under Button.
            m_imgListPropertyBag.Properties.Add(new PropertySpec(PROPERTY_USE_CAPTION_ON_ALLIMGS, typeof(System.Boolean), IMAGELST_CATEGORY));
        }
        //___________________________________________________________________ 

        private void InitializeBarPropertyBag(List<PropertySpec> defPropSpecs)
        {
            AddPropSpecs(m_barPropertyBag, defPropSpecs);
            // Bar bag: Comments, border, border colour and the GTL colour, all under the Bar
            // category.
            m_barPropertyBag.Properties.Add(new PropertySpec(PROPERTY_COMMENTS, typeof(System.String), BAR_CATEGORY));
            m_barPropertyBag.Properties.Add(new PropertySpec(PROPERTY_DRAW_BORDER, typeof(System.Boolean), BAR_CATEGORY));
            m_barPropertyBag.Properties.Add(new PropertySpec(PROPERTY_BORDER_COLOR, typeof(System.Drawing.Color), BAR_CATEGORY));
            m_barPropertyBag.Properties.Add(new PropertySpec(PROPERTY_BAG_COLOR, typeof(System.Drawing.Color), BAR_CATEGORY));
        }
        //___________________________________________________________________ 

        private void InitializeBatteryPropertyBag(List<PropertySpec> defPropSpecs)
        {
            AddPropSpecs(m_batteryPropertyBag, defPropSpecs);
            // The battery bag adds only the GTL colour to the shared specs.
            m_batteryPropertyBag.Properties.Add(new PropertySpec(PROPERTY_BAG_COLOR, typeof(System.Drawing.Color), BATTERY_CATEGORY));
        }
        //___________________________________________________________________ 

        private bool DrawCircle
        {
            get
            {
                if (GUIGraphic == null)
                    return false;

                return GUIGraphic.DrawCircle;
            }
            set
            {
                if (m_propGTL != null)
                {
                    // Draw Circle and Circle Dimensions are written to every graphic of the GTL,
                    // but the getter reads only the selected one.
                    List<GUIGraphic> graphicList = m_propGTL.GetGraphicList();

                    // A missing or empty graphic list makes the assignment do nothing.
                    if (graphicList != null && graphicList.Count > 0)
                    {
                        foreach (GUIGraphic graphic in graphicList)
                        {
                            graphic.DrawCircle = value;
                        }
                    }
                }
            }
        }
        //___________________________________________________________________ 

        private Color CircleColor
        {
            get
            {
                // Unlike Draw Circle and Circle Dimensions, the circle colour is read and written
                // on the selected graphic only.
                if (GUIGraphic == null)
                    return Color.Black;

                return GUIGraphic.CircleColor;
            }
            set
            {
                if (GUIGraphic != null)
                {
                    GUIGraphic.CircleColor = AdjustColor(value);
                }
            }
        }
        //___________________________________________________________________ 

        private Rectangle CircleDimensions
        {
            get
            {
                // Returns Rectangle.Empty, with all four values zero, when no graphic is selected.
                if (GUIGraphic == null)
                    return Rectangle.Empty;

                return GUIGraphic.CircleDimensions;
            }
            set
            {
                if (m_propGTL != null)
                {
                    List<GUIGraphic> graphicList = m_propGTL.GetGraphicList();

                    if (graphicList != null && graphicList.Count > 0)
                    {
                        foreach (GUIGraphic graphic in graphicList)
                        {
                            graphic.CircleDimensions = value;
                        }
                    }
                }
            }
        }
        //___________________________________________________________________ 

        private void InitializeTextBoxPropertyBag(List<PropertySpec> defPropSpecs)
        {
            AddPropSpecs(m_textBoxPropertyBag, defPropSpecs);
            // Text box bag: Comments, border, font and text colour, all under Text Box. In the
            // SetValue handler, Text Color also sets the GTL colour.
            m_textBoxPropertyBag.Properties.Add(new PropertySpec(PROPERTY_COMMENTS, typeof(System.String), TEXT_CATEGORY));
            m_textBoxPropertyBag.Properties.Add(new PropertySpec(PROPERTY_DRAW_BORDER, typeof(System.Boolean), TEXT_CATEGORY));
            m_textBoxPropertyBag.Properties.Add(new PropertySpec(PROPERTY_BORDER_COLOR, typeof(System.Drawing.Color), TEXT_CATEGORY));
            m_textBoxPropertyBag.Properties.Add(new PropertySpec(PROPERTY_IMG_FONT, typeof(System.Drawing.Font), TEXT_CATEGORY));
            m_textBoxPropertyBag.Properties.Add(new PropertySpec(PROPERTY_IMG_FONT_COLOR, typeof(System.Drawing.Color), TEXT_CATEGORY));
        }
        //___________________________________________________________________ 

        private void InitializeDebugPropertyBag(PropertyBag propBag)
        {
            // Object ID, Key and Display Key are uint specs, Circle Color is a Color, Circle
            // Dimensions is a Rectangle, and the rest are flags.
            propBag.Properties.Add(new PropertySpec(PROPERTY_OBJID, typeof(uint), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_KEY, typeof(uint), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_DISPLAYKEY, typeof(uint), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_ISSTATIC, typeof(System.Boolean), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_MOVEBYDRAGGING, typeof(System.Boolean), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_ISDEFAULT, typeof(System.Boolean), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_ISTOUCHABLE, typeof(bool), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_MRCEMULATIONOBJ, typeof(bool), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_DRAW_CIRCLE, typeof(System.Boolean), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_CIRCLE_COLOR, typeof(System.Drawing.Color), DEBUG_CATEGORY));
            propBag.Properties.Add(new PropertySpec(PROPERTY_CIRCLE_DIMENSIONS, typeof(System.Drawing.Rectangle), DEBUG_CATEGORY));
        }
        //___________________________________________________________________ 

        private void InitializeDebuggingPagePropertyBag(PropertyBag propBag)
        {
            propBag.Properties.Add(new PropertySpec(PROPERTY_INCUNIV, typeof(bool), DEBUG_CATEGORY));
        }
        //___________________________________________________________________ 

        #endregion // Initializations
        //_______________________________________________________________________
        private void SetReadOnlyAttribute(ref PropertyBag propertyBag, string propName, bool bReadOnly)
        {
            // Does nothing when propertyBag is null or when GetByName finds no spec of that name.
            // The same list of names can therefore be applied to every bag: the bar bag, for
            // instance, has no Bank Tracking spec and is left unaffected.
            if (propertyBag != null)
            {
                // override the IsReadOnly for the property
                PropertySpec propSpec = propertyBag.Properties.GetByName(propName);
                if (propSpec != null)
                {
                    // This replaces the spec's whole attribute array, so any other attributes it
                    // held are lost.
                    propSpec.Attributes = new Attribute[] { bReadOnly ? ReadOnlyAttribute.Yes : ReadOnlyAttribute.No };
                }
            }
        }
        //___________________________________________________________________ 

        private void SetPropertyAttributes(ref PropertyBag propBag)
        {
            // With no edited GTL nothing is changed, and the specs keep whatever attributes an
            // earlier call left.
            if (PropGTL != null)
            {
                // Uses the same test as the Bank setter, so Bank Tracking is editable exactly when
                // a value set through it would be kept.
                if (TxnEngineSP4 != null && TxnEngineSP4.DoesGTLSupportBankTracking(GTL))
                {
                    // Set banking to be editable
                    SetReadOnlyAttribute(ref propBag, PROPERTY_BANKING, false);
                }
                else
                {
                    SetReadOnlyAttribute(ref propBag, PROPERTY_BANKING, true);
                }

                if (Mrc88mOptions != null)
                {
                    // Source Name and Source Type are editable only on a GTL whose IsSource is
                    // true.
                    bool bReadOnly = !PropGTL.IsSource;

                    SetReadOnlyAttribute(ref propBag, PROPERTY_SOURCE_NAME, bReadOnly);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_SOURCE_TYPE, bReadOnly);
                }

                // A static GTL locks everything to do with size and images. An invisible one keeps
                // size, resizing and locking editable.
                if (PropGTL.IsStatic)
                {
                    // All static are the same (i.e. images/text)
                    SetReadOnlyAttribute(ref propBag, PROPERTY_USE_CAPTION_ON_ALLIMGS, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_RESIZABLE, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_LOCKED, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_SIZE, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_DRAW_BORDER, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_BORDER_COLOR, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_FONT, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_FONT_COLOR, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_CAPTION, true);
                }
                else if (PropGTL.IsInvisible)
                {
                    // In the case of invisible graphics, enable necessary attributes
                    SetReadOnlyAttribute(ref propBag, PROPERTY_USE_CAPTION_ON_ALLIMGS, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_DRAW_BORDER, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_BORDER_COLOR, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_FONT, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_FONT_COLOR, true);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_CAPTION, true);

                    SetReadOnlyAttribute(ref propBag, PROPERTY_RESIZABLE, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_LOCKED, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_SIZE, false);

                }
                else
                {
                    SetReadOnlyAttribute(ref propBag, PROPERTY_USE_CAPTION_ON_ALLIMGS, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_RESIZABLE, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_LOCKED, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_SIZE, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_DRAW_BORDER, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_BORDER_COLOR, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_FONT, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_FONT_COLOR, false);
                    SetReadOnlyAttribute(ref propBag, PROPERTY_IMG_CAPTION, false);
                }
            }
        }
        //___________________________________________________________________ 

        private void AssignPropBag()
        {
            // default
            this.m_selectedPropBag = null;

            // Runs from the list selection handler and again at the end of DisplayPropertyGTL, so
            // SelectedObject is reassigned each time an image is picked.
            if (PropGTL != null)
            {
                switch (PropGTL.GraphicType)
                {
                    case ManagedEnums.GraphicType.GTL_BAR:
                        m_selectedPropBag = m_barPropertyBag;
                        break;

                    case ManagedEnums.GraphicType.GTL_BATTERY_METER:
                        m_selectedPropBag = m_batteryPropertyBag;
                        break;

                    case ManagedEnums.GraphicType.GTL_TEXTBOX:
                        m_selectedPropBag = m_textBoxPropertyBag;
                        break;

                    case ManagedEnums.GraphicType.GTL_IMAGELIST:
                        m_selectedPropBag = m_imgListPropertyBag;
                        break;

                    case ManagedEnums.GraphicType.GTL_BUTTON:
                    // Button and touch-button GTLs share the button bag.
                    case ManagedEnums.GraphicType.GTL_TOUCH_BUTTON:
                    // Any graphic type that is not listed falls back to the button bag.
                    default:
                        m_selectedPropBag = m_buttonPropertyBag;
                        break;
                }
            }

            // A null bag clears the grid when no GTL is set.
            this.propertyGrid.SelectedObject = m_selectedPropBag;
        }
        //___________________________________________________________________ 

        #region -- Image GUI --
        private void InitializeGraphics(GUIGTL GTL)
        {
            // Rebuilds the list from the GTL's graphic list in order, so list index i tags graphic
            // i. btnRemove and ImagedDropped rely on that match.
            lvImages.BeginUpdate();
            // clear everything before starting
            lvImages.Items.Clear();

            // A null GTL, as in page mode, leaves the list empty.
            if (GTL != null)
            {
                // Initialize the graphics
                List<GUIGraphic> graphics = GTL.GetGraphicList();

                if (graphics != null)
                {
                    int index = 1;
                    ListViewItem item;
                    foreach (GUIGraphic graphic in graphics)
                    {
                        // Set up the list item for a particular graphic
                        item = new ListViewItem("Image " + index.ToString());
                        // The label is 1-based while the list index is 0-based, so "Image 1" is
                        // index 0. The Tag carries the graphic reference that
                        // lvImages_SelectedIndexChanged turns back into GUIGraphic.
                        item.Tag = graphic;

                        lvImages.Items.Add(item);
                        ++index;
                    }
                }
            }

            lvImages.EndUpdate();

            // Make sure that the width of the column is properly sized
            lvImages.Columns[0].Width = -1;
        }
        /// <summary>
        /// Unhooks all four drag handlers before hooking the set for the mode, so repeated calls do
        /// not stack duplicates. Removing a handler that is not attached has no effect.
        /// </summary>
        private void InitializeGUI(PropertyType eType)
        {
            // Reset the drag drop events
            this.graphicProperty.DragDrop -= new DragEventHandler(Page_DragDrop);
            this.graphicProperty.DragEnter -= new DragEventHandler(Page_DragEnter);
            this.graphicProperty.DragDrop -= new DragEventHandler(GTL_DragDrop);
            this.graphicProperty.DragEnter -= new DragEventHandler(GTL_DragEnter);

            // If PropGTL or Page is null, the matching branch is skipped. The panel and buttons
            // then stay as the previous call set them.
            if (eType == PropertyType.evPropertyType_GTL && PropGTL != null)
            {
                this.pnlImages.Enabled = true;

                // Only image lists and buttons can add and remove images
                if (PropGTL.GraphicType == ManagedEnums.GraphicType.GTL_IMAGELIST
                    || PropGTL.GraphicType == ManagedEnums.GraphicType.GTL_BUTTON)
                {
                    this.btnAdd.Enabled = true;
                    this.btnRemove.Enabled = true;
                }
                else
                {
                    // Touch buttons are not in the test above, so Add and Remove are disabled for
                    // them.
                    this.btnAdd.Enabled = false;
                    this.btnRemove.Enabled = false;
                }

                // Set the drag drop events for GTL
                this.graphicProperty.DragDrop += new DragEventHandler(GTL_DragDrop);
                this.graphicProperty.DragEnter += new DragEventHandler(GTL_DragEnter);

                // The size buttons act on a GTL, so they show only in GTL mode; the default
                // background button shows only in page mode.
                this.tsBtnSizeToText.Visible = true;
                this.tsBtnOriginalSize.Visible = true;
                this.tsBtnUseDefaultBackground.Visible = false;
            }
            else if (eType == PropertyType.evPropertyType_Page && Page != null)
            {
                // Disabling the panel locks the image list and its buttons while a page is shown.
                this.pnlImages.Enabled = false;

                this.tsBtnSizeToText.Visible = false;
                this.tsBtnOriginalSize.Visible = false;
                this.tsBtnUseDefaultBackground.Visible = true;

                // Set the drag drop events for Page
                this.graphicProperty.DragDrop += new DragEventHandler(Page_DragDrop);
                this.graphicProperty.DragEnter += new DragEventHandler(Page_DragEnter);
            }
        }
        //___________________________________________________________________

        private void Page_DragEnter(object sender, DragEventArgs e)
        {
            // Let the user do what they need
            CImageThumb imgData = e.Data.GetData(typeof(CImageThumb)) as CImageThumb;

            // Background form
            if (imgData != null && imgData.ImageType == ImageType.eImageBackground)
            {
                // While a page is shown, only thumbnails whose type is eImageBackground may be
                // dropped on the preview.
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                // don't allow drop
                e.Effect = DragDropEffects.None;
            }
        }

        //___________________________________________________________________

        private void Page_DragDrop(object sender, DragEventArgs e)
        {
            // Let the user do what they need
            CImageThumb imgData = e.Data.GetData(typeof(CImageThumb)) as CImageThumb;

            // Background form
            if (imgData != null
                && imgData.ImageType == ImageType.eImageBackground
                && null != GUIGraphic)
            {
                // Only the first bitmap of the dropped thumbnail is used as the background.
                Bitmap bmp = imgData.GetBitmap(0);
                if (bmp != null)
                {
                    // The bitmap replaces only the image of the graphic held here. With no current
                    // graphic, for example when neither the page nor the universal page has a
                    // background, the drop is ignored.
                    GUIGraphic.Image = bmp;
                    this.graphicProperty.Image = GUIGraphic.Image;

                    // This flag is what makes ApplyPageChanges write the page background. Without
                    // it, the drop would change only the preview.
                    m_eBackgroundUpdate = BackgroundUpdateType.evUpdate_Change;

                    RaisePropertiesChangeEvent();
                }
            }
        }

        public void DisplayPropertyPage(telvato.marshal.GUIPage page)
        {
            // Make sure that we are initializing to the correct values
            this.GTL = null;

            // Without an SP4 engine the page is not displayed at all, and only the graphic is
            // cleared.
            if (page != null && TxnEngineSP4 != null)
            {
                // Initialize the values
                this.Page = page;

                // Set the page's graphics
                GUIGraphic graphicPage = Page.BackgroundGraphic;
                if (null == graphicPage && null != TxnEngineSP4.UniversalPage)
                {
                    graphicPage = TxnEngineSP4.UniversalPage.BackgroundGraphic;
                }
                // The graphic is cloned, so edits and drops stay local until ApplyPageChanges
                // runs. A page with no background of its own shows a copy of the universal page's
                // background.
                this.GUIGraphic = (graphicPage != null) ? graphicPage.Clone() : null;

                // Hooks the page drag handlers and shows only the default background button.
                // InitializeGraphics(null) then empties the image list.
                InitializeGUI(PropertyType.evPropertyType_Page);

                // Initialize Graphics
                InitializeGraphics(null);

                // Clears any background change left over from an earlier page. Apply on this page
                // then writes only a background chosen here.
                m_eBackgroundUpdate = BackgroundUpdateType.evUpdate_None;

                // Set update delegate
                m_applyChanges = ApplyPageChanges;

                // Pages have no feedback drivers, so the tab is detached. DisplayPropertyGTL adds
                // it back when needed.
                if (this.tabControl.Controls.Contains(tabFeedbackDriver))
                {
                    this.tabControl.Controls.Remove(tabFeedbackDriver);
                }

                m_pagePropertyBag[PROPERTY_NAME] = this.Page.Name;
                // Include Universal is set even when the debug spec is absent, because
                // ApplyPageChanges casts it to bool.
                m_pagePropertyBag[PROPERTY_INCUNIV] = this.Page.IncludeUniversal;
                // The grid shows the page table directly; m_selectedPropBag is not touched.
                propertyGrid.SelectedObject = m_pagePropertyBag;
            }
            else
            {
                this.GUIGraphic = null;
            }
        }
        //___________________________________________________________________
        public void DisplayPropertyGTL(telvato.marshal.GUIGTL sourceGTL, telvato.marshal.GUIGTL propGTL)
        {
            // Make sure that we are initializing to the correct values
            this.Page = null;

            // Initialize the values
            this.m_propGTL = propGTL;

            // Set the gui graphics only when there's a gtl
            if (m_propGTL == null)
                this.GUIGraphic = null;

            // Order matters here. m_propGTL is set before InitializeGUI, InitializeGraphics and
            // the selection, which all read PropGTL. m_GTL is set before the feedback, bank and
            // attribute checks, which test the source GTL.
            this.m_GTL = sourceGTL;


            // Set update delegate
            m_applyChanges = ApplyGTLChanges;


            // Initialize GUI for graphics
            InitializeGUI(PropertyType.evPropertyType_GTL);

            // Initialize the graphic list
            InitializeGraphics(PropGTL);
            // SetCurrentGraphic always selects item 0 whatever index it is given. That selection
            // fires lvImages_SelectedIndexChanged, which sets GUIGraphic and the property bag.
            SetCurrentGraphic(0);


            // Handle the feedback tab
            bool bResetFeedbackTab = true;
            // Feedback support is tested on the source GTL. Without an SP4 engine the tab is
            // always detached.
            if (TxnEngineSP4 != null && TxnEngineSP4.DoesGTLSupportFeedbackDrivers(sourceGTL))
            {
                bResetFeedbackTab = false;
                // Feedback is checked against the source GTL, but the driver control edits the
                // copy (propGTL).
                this.xtDriverFeedback.Initialize(this.m_engine, propGTL);

                if (!this.tabControl.Controls.Contains(tabFeedbackDriver))
                {
                    // The tab is added only if it is missing, so it cannot be added twice.
                    this.tabControl.Controls.Add(tabFeedbackDriver);
                }
            }

            // Get Bank Tracking Value
            if (TxnEngineSP4 != null)
            {
                // With no tracking entry the bank is 0, which is shown as "None".
                GUIBankTrackSP4 bankTrack = TxnEngineSP4.GetGTLBank(sourceGTL);
                // The backing field is written directly, so the value is loaded even when the Bank
                // setter would reject it.
                this.m_bank = (uint)(bankTrack != null ? bankTrack.BankNumber : 0);
            }

            // If we didn't add the feedback tab, make sure it's removed
            if (bResetFeedbackTab)
            {
                if (this.tabControl.Controls.Contains(tabFeedbackDriver))
                {
                    this.tabControl.Controls.Remove(tabFeedbackDriver);
                }
            }

            // Set the attributes for the drivers
            SetPropertyAttributes(ref m_buttonPropertyBag);
            SetPropertyAttributes(ref m_textBoxPropertyBag);
            SetPropertyAttributes(ref m_barPropertyBag);
            SetPropertyAttributes(ref m_imgListPropertyBag);
            SetPropertyAttributes(ref m_batteryPropertyBag);

            // The source name and type are loaded before the bag is shown, so the grid's first
            // read sees them.
            if (Mrc88mOptions != null && m_propGTL != null)
            {
                // Loaded from the options for the edited GTL. The SourceName setter truncates the
                // name to the configured maximum.
                this.SourceName = Mrc88mOptions.GetSourceName(m_propGTL);
                this.SourceType = Mrc88mOptions.GetSourceType(m_propGTL);
            }

            // Display the properties in PropertyGrid
            AssignPropBag();
        }
        //___________________________________________________________________

        private void ResetGTLSize()
        {
            if (PropGTL != null)
            {
                // GTLSize keeps the GTL's position and replaces only the width and height with the
                // original size.
                GTLSize = PropGTL.OriginalSize;

                RaisePropertiesChangeEvent();
            }
        }
        //___________________________________________________________________

        public bool UseCaptionOnAllImages
        {
            get
            {
                return this.m_useCaptionOnAllImages;
            }
            set
            {
                // Only a change from false to true pushes the current caption, font and colour
                // onto every other image. Setting it to false leaves the images as they are.
                if (value != m_useCaptionOnAllImages)
                {
                    m_useCaptionOnAllImages = value;

                    if (value)
                    {
                        ApplyCaptionToAllImages();
                    }
                }
            }
        }
        //___________________________________________________________________

        private void ApplyCaptionToAllImages()
        {
            // Does nothing without a selected graphic, because that graphic is the source copied
            // to the others.
            if (GUIGraphic != null && PropGTL != null)
            {
                CopyTextToAllImages(PropGTL.GetGraphicList());
                CopyFontToAllImages(PropGTL.GetGraphicList());
                CopyColorToAllImages(PropGTL.GetGraphicList());
            }
        }
        //___________________________________________________________________

        private void CopyTextToAllImages(List<GUIGraphic> graphicList)
        {
            if (graphicList != null)
            {
                foreach (GUIGraphic graphic in graphicList)
                {
                    // The selected graphic is the source of the copy and is skipped. The
                    // comparison is by reference.
                    if (graphic != GUIGraphic)
                    {
                        graphic.Caption = this.GUIGraphic.Caption;
                    }
                }
            }
        }
        //___________________________________________________________________

        protected void CopyFontToAllImages(List<GUIGraphic> graphicList)
        {
            if (graphicList != null)
            {
                foreach (GUIGraphic graphic in graphicList)
                {
                    if (graphic != GUIGraphic)
                    {
                        // Font is a reference type, so every graphic ends up holding the same Font
                        // instance as the selected one.
                        graphic.Font = this.GUIGraphic.Font;
                    }
                }
            }
        }
        //___________________________________________________________________

        protected void CopyColorToAllImages(List<GUIGraphic> graphicList)
        {
            if (graphicList != null)
            {
                foreach (GUIGraphic graphic in graphicList)
                {
                    if (graphic != GUIGraphic)
                    {
                        // Color is a value type, so each graphic gets its own copy of the selected
                        // graphic's text colour.
                        graphic.FontColor = this.GUIGraphic.FontColor;
                    }
                }
            }
        }
        //___________________________________________________________________

        private void m_propertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            // Each non-debug case reads through a wrapper property that supplies a fallback when
            // no GTL or graphic is loaded: false, Black, an empty string or a zero size.
            switch (e.Property.Name)
            {
                case PROPERTY_NAME:
                    e.Value = (string)GTLName;
                    break;

                case PROPERTY_SOURCE_NAME:
                    e.Value = (string)SourceName;
                    break;

                case PROPERTY_SOURCE_TYPE:
                    // The enum is turned into its display name so the value matches one of the
                    // converter's strings.
                    e.Value = (string)SourceTypeConverter.GetSourceTypeName(SourceType);
                    break;

                case PROPERTY_USE_CAPTION_ON_ALLIMGS:
                    e.Value = (bool)UseCaptionOnAllImages;
                    break;

                case PROPERTY_DRAW_BORDER:
                    e.Value = (bool)DrawBorder;
                    break;

                case PROPERTY_BORDER_COLOR:
                    e.Value = (Color)BorderColor;
                    break;

                case PROPERTY_RESIZABLE:
                    e.Value = (bool)Resizable;
                    break;

                case PROPERTY_LOCKED:
                    e.Value = (bool)IsLocked;
                    break;

                case PROPERTY_IMG_FONT:
                    e.Value = (Font)ImageFont;
                    break;

                case PROPERTY_IMG_FONT_COLOR:
                    e.Value = (Color)ImageFontColor;
                    break;

                case PROPERTY_BAG_COLOR:
                    e.Value = (Color)GTLColor;
                    break;

                case PROPERTY_IMG_CAPTION:
                // Comments and Caption are both stored in the selected graphic's caption.
                case PROPERTY_COMMENTS:
                    e.Value = (string)ImageCaption;
                    break;

                case PROPERTY_SIZE:
                    // Width and height of the GTL's coordinates, or a zero size when no GTL is
                    // loaded.
                    e.Value = (Size)GTLSize;
                    break;
                case PROPERTY_BANKING:
                    // For example, m_bank 2 shows as "Bank 2".
                    e.Value = GetBankName(Bank);
                    break;

                // The debug entries read m_propGTL and m_GTL without a null check. They assume a
                // GTL is being displayed.
                case PROPERTY_KEY:
                    e.Value = (uint)m_propGTL.Key;
                    break;

                case PROPERTY_ISSTATIC:
                    e.Value = m_propGTL.IsStatic;
                    break;

                case PROPERTY_OBJID:
                    e.Value = (uint)m_GTL.ObjId;
                    break;

                case PROPERTY_MOVEBYDRAGGING:
                    e.Value = (bool)m_propGTL.CanMoveByDragging;
                    break;

                case PROPERTY_ISDEFAULT:
                    e.Value = (bool)m_propGTL.IsDefault;
                    break;

                case PROPERTY_ISTOUCHABLE:
                    e.Value = (bool)m_propGTL.IsTouchable;
                    break;

                case PROPERTY_MRCEMULATIONOBJ:
                    e.Value = (bool)m_propGTL.IsMrc88ObjectEmulation;
                    break;

                case PROPERTY_DRAW_CIRCLE:
                    e.Value = (bool)DrawCircle;
                    break;

                case PROPERTY_CIRCLE_COLOR:
                    e.Value = (Color)CircleColor;
                    break;

                case PROPERTY_CIRCLE_DIMENSIONS:
                    e.Value = (Rectangle)CircleDimensions;
                    break;

                case PROPERTY_KEYWORDS:
                    e.Value = (string[])Keywords;
                    break;

                default:
                    // Any name without a case, such as Display Key, shows this text.
                    e.Value = "Not Supported";
                    break;
            }
        }
        //___________________________________________________________________ 

        private void m_propertyBag_SetValue(object sender, PropertySpecEventArgs e)
        {
            // Writes go to the edited GTL, the selected graphic or this control's own fields. The
            // source GTL and the page are untouched until Apply.
            switch (e.Property.Name)
            {
                case PROPERTY_NAME:
                    GTLName = e.Value as string;
                    break;

                case PROPERTY_SOURCE_NAME:
                    // The setter truncates an over-long name, so the grid can read back a shorter
                    // value than was typed.
                    this.SourceName = e.Value as string;
                    break;

                case PROPERTY_SOURCE_TYPE:
                    // SourceTypeConverter.GetSourceType maps the converter's text back to the
                    // enum.
                    this.SourceType = SourceTypeConverter.GetSourceType(e.Value as string);
                    break;

                case PROPERTY_USE_CAPTION_ON_ALLIMGS:
                    UseCaptionOnAllImages = (bool)e.Value;
                    break;

                case PROPERTY_DRAW_BORDER:
                    DrawBorder = (bool)e.Value;
                    break;

                case PROPERTY_RESIZABLE:
                    // Resizable and Locked set flags on the edited GTL and do nothing when none is
                    // loaded.
                    SetResizable((bool)e.Value);
                    break;

                case PROPERTY_LOCKED:
                    SetLocked((bool)e.Value);
                    break;

                case PROPERTY_IMG_FONT:
                    // A value that is not a Font becomes null, and SetImageFont ignores it.
                    SetImageFont(e.Value as Font);
                    break;

                case PROPERTY_IMG_FONT_COLOR:
                    // On a text box the text colour also drives the GTL colour.
                    SetImageFontColor((Color)e.Value);
                    if (m_propGTL != null
                        && m_propGTL.GraphicType == ManagedEnums.GraphicType.GTL_TEXTBOX)
                    {
                        SetColor((Color)e.Value);
                    }
                    break;

                case PROPERTY_BAG_COLOR:
                    // On a bar the GTL colour also drives the font colour, so the two stay in
                    // step.
                    SetColor((Color)e.Value);
                    if (m_propGTL != null
                        && m_propGTL.GraphicType == ManagedEnums.GraphicType.GTL_BAR)
                    {
                        SetImageFontColor((Color)e.Value);
                    }
                    break;

                case PROPERTY_IMG_CAPTION:
                case PROPERTY_COMMENTS:
                    // Both rows write the selected graphic's caption. When caption sharing is on,
                    // the caption is also copied to the other images.
                    SetImageCaption(e.Value as string);
                    break;

                case PROPERTY_BORDER_COLOR:
                    BorderColor = (Color)e.Value;
                    break;

                case PROPERTY_SIZE:
                    // Only width and height change; the GTL's position stays the same.
                    GTLSize = (Size)e.Value;
                    break;
                case PROPERTY_BANKING:
                    // "Bank 4" becomes 4 and "None" becomes 0. The Bank setter keeps the number
                    // only when the source GTL supports bank tracking.
                    this.Bank = GetBankFromName(e.Value as string);
                    break;

                case PROPERTY_ISSTATIC:
                    // These debug writes set the edited GTL's flags and key directly.
                    m_propGTL.IsStatic = (bool)e.Value;
                    break;

                case PROPERTY_KEY:
                    m_propGTL.Key = (uint)e.Value;
                    break;

                case PROPERTY_MOVEBYDRAGGING:
                    m_propGTL.CanMoveByDragging = (bool)e.Value;
                    break;

                case PROPERTY_ISDEFAULT:
                    m_propGTL.IsDefault = (bool)e.Value;
                    break;

                case PROPERTY_DRAW_CIRCLE:
                    DrawCircle = (bool)e.Value;
                    break;

                case PROPERTY_CIRCLE_COLOR:
                    CircleColor = (Color)e.Value;
                    break;

                case PROPERTY_CIRCLE_DIMENSIONS:
                    CircleDimensions = (Rectangle)e.Value;
                    break;

                case PROPERTY_KEYWORDS:
                    Keywords = e.Value as string[];
                    break;
            }

            // The change event is raised for every property, including names the switch does not
            // handle.
            RaisePropertiesChangeEvent();
        }
        //___________________________________________________________________ 

        public void Apply()
        {
            // Runs whichever apply method the last successful Display call stored.
            if (m_applyChanges != null)
            {
                m_applyChanges.Invoke();
            }
        }
        //___________________________________________________________________ 

        private void ApplyGTLChanges()
        {
            // Feedback changes and bank tracking are applied before the copy's properties are
            // merged into the source GTL. The source name and type are written last, onto the
            // source GTL.
            this.xtDriverFeedback.ApplyChanges();

            // Apply new banking settings
            SaveBankInfo();

            // Send changes back to parent
            if (TxnEngine != null)
            {
                // Apply the changes corresponding to the engine
                TxnEngine.ApplyPropChanges(m_GTL, m_propGTL);
            }

            // Written after the merge, so these are the last values this method sets on m_GTL.
            if (Mrc88mOptions != null)
            {
                Mrc88mOptions.SetSourceName(m_GTL, SourceName);
                Mrc88mOptions.SetSourceType(m_GTL, SourceType);
            }
        }
        //___________________________________________________________________ 

        private void ApplyPageChanges()
        {
            // Name and Include Universal are always written; the background is written only under
            // the conditions below.
            if (this.Page != null)
            {
                // The page values come from the bag, which is filled when the page is displayed
                // and edited through the grid.
                this.Page.Name = m_pagePropertyBag[PROPERTY_NAME] as string;

                this.Page.IncludeUniversal = (bool)m_pagePropertyBag[PROPERTY_INCUNIV];

                // A background is only written when the user dropped an image or chose the
                // default. evUpdate_None leaves the page's current background untouched.
                if (m_eBackgroundUpdate != BackgroundUpdateType.evUpdate_None
                    && GUIGraphic != null
                    && TxnEngineSP4 != null)
                {
                    // bmpBG stays null and szScaleTo stays empty unless a new image was dropped,
                    // so the evUpdate_UseDefault path passes a null bitmap.
                    bool bSetBackground = true;
                    Bitmap bmpBG = null;
                    Size szScaleTo = Size.Empty;

                    // Only update if graphic changed
                    if (m_eBackgroundUpdate == BackgroundUpdateType.evUpdate_Change)
                    {
                        // We rely on the Graphic's size to determine whether the bitmap needs resizing
                        bmpBG = GUIGraphic.Image;
                        // A dropped bitmap is scaled to the engine's droppable region, not to the
                        // size of the image that was dropped.
                        szScaleTo = TxnEngineSP4.DroppableRegion.Size;
                    }
                    else if (m_eBackgroundUpdate == BackgroundUpdateType.evUpdate_UseDefault
                             && Page.Equals(TxnEngineSP4.UniversalPage) // should never be invalid or null, but just in case...  
                        )
                    {
                        // On the universal page itself, the default background is that page's own
                        // background, so nothing is written.
                        bSetBackground = false;
                    }

                    if (bSetBackground)
                    {
                        // Set background for the page (null clears it)
                        Page.SetBackground(bmpBG, szScaleTo);

                        // Update Background
                        BaseTxnEngine.RaiseBackgroundDisplayEvent();

                        // Recalculate the memory usage
                        BaseTxnEngine.CalculateMemory();
                    }
                }
            }
        }
        //___________________________________________________________________ 

        private GUIBankTrackSP4 GetBankTracking(uint bank)
        {
            // Gets the engine's supported entries for the source GTL and returns the first one
            // whose BankNumber matches, or null.
            GUIBankTrackSP4 trackingItem = null;

            if (TxnEngineSP4 != null)
            {
                ArrayList bankTrackList = TxnEngineSP4.GetSupportedBankTracking(GTL);

                if (bankTrackList != null)
                {
                    foreach (GUIBankTrackSP4 item in bankTrackList)
                    {
                        if (item.BankNumber == bank)
                        {
                            trackingItem = item;
                            break;
                        }
                    }
                }
            }

            return trackingItem;
        }
        //___________________________________________________________________ 

        private void SaveBankInfo()
        {
            if (TxnEngineSP4 != null && TxnEngineSP4.DoesGTLSupportBankTracking(GTL))
            {
                // bSet starts true, so only the prompt below can cancel the save.
                bool bSet = true;
                GUIBankTrackSP4 bankTrack = GetBankTracking(Bank);
                // The prompt is shown only when the chosen bank is already held by a different
                // GTL. A free bank, or one held by this GTL, is set without asking.
                if (bankTrack != null
                    && bankTrack.IsBankInUse
                    && !m_GTL.Equals(bankTrack.GTL))
                {

                    // Warn user that the source has already been switched
                    if (DialogResult.Yes == MessageBox.Show(this,
                                                            "Bank track already in use. \nSwitch to this source?",
                                                            PROPERTY_BANKING,
                                                            MessageBoxButtons.YesNo,
                                                            MessageBoxIcon.Question))
                    {
                        bSet = true;
                    }
                    else
                    {
                        // Answering No leaves the current tracking as it is and raises no change
                        // event.
                        bSet = false;
                    }
                }

                if (bSet)
                {
                    // bankTrack is null when the bank is 0 ("None") or not in the supported list.
                    // In that case null is passed to SetBankTracking.
                    TxnEngineSP4.SetBankTracking(m_GTL, bankTrack);

                    // Force the display to redraw
                    RaisePropertiesChangeEvent();
                }
            }
        }
        //___________________________________________________________________ 

        private Size GTLSize
        {
            get
            {
                Size size = new Size();

                if (PropGTL != null)
                {
                    // The argument false is passed to both GetCoordinates and SetCoordinates, so
                    // the read and the write use the same coordinate mode.
                    Rectangle rect = PropGTL.GetCoordinates(false);

                    size.Width = rect.Width;
                    size.Height = rect.Height;
                }

                return size;
            }
            // Only width and height change. For example, coordinates (10, 20, 100, 40) set to
            // Size(150, 60) become (10, 20, 150, 60).
            set
            {
                if (PropGTL != null)
                {
                    Rectangle rect = PropGTL.GetCoordinates(false);

                    rect.Width = value.Width;
                    rect.Height = value.Height;

                    // Set the dimensions back
                    PropGTL.SetCoordinates(rect, false);
                }
            }
        }
        //___________________________________________________________________ 

        private void SetResizable(bool bValue)
        {
            if (PropGTL != null)
            {
                PropGTL.IsResizable = bValue;
            }
        }
        //___________________________________________________________________ 

        private void SetLocked(bool bValue)
        {
            if (PropGTL != null)
            {
                PropGTL.IsLocked = bValue;
            }
        }
        //___________________________________________________________________

        private void SetColor(Color color)
        {
            // The colour goes through AdjustColor before it is stored on the edited GTL.
            if (m_propGTL != null)
            {
                m_propGTL.Color = AdjustColor(color);
            }
        }
        //___________________________________________________________________ 

        private void SetImageFontColor(Color color)
        {
            // The three image setters follow the same pattern. Each changes the selected graphic,
            // then copies that one field to all other graphics when caption sharing is on.
            if (GUIGraphic != null)
            {
                GUIGraphic.FontColor = AdjustColor(color);

                // Sync up other captions
                if (UseCaptionOnAllImages
                    && PropGTL != null)
                {
                    CopyColorToAllImages(PropGTL.GetGraphicList());
                }
            }
        }
        //___________________________________________________________________ 

        private void SetImageFont(Font fnt)
        {
            // A null font is ignored and nothing is copied.
            if (fnt != null && GUIGraphic != null)
            {
                GUIGraphic.Font = fnt;

                // Sync up other captions
                if (UseCaptionOnAllImages
                    && PropGTL != null)
                {
                    CopyFontToAllImages(PropGTL.GetGraphicList());
                }
            }
        }
        //___________________________________________________________________ 

        private void SetImageCaption(string caption)
        {
            if (GUIGraphic != null)
            {
                GUIGraphic.Caption = caption;

                // Sync up other captions
                if (UseCaptionOnAllImages
                    && PropGTL != null)
                {
                    CopyTextToAllImages(PropGTL.GetGraphicList());
                }
            }
        }
        //___________________________________________________________________ 

        private uint GetBankFromName(string name)
        {
            // Skips the first five characters, the length of the "Bank " prefix that GetBankName
            // writes, so "Bank 12" gives 12. "None" has only four characters and gives 0. A tail
            // that does not parse also gives 0, because TryParse sets its out value to 0 on
            // failure.
            uint bank = 0;

            // Exclude the last part of the string
            if (name != string.Empty && name.Length > 5)
            {
                uint.TryParse(name.Substring(5), out bank);
            }

            return bank;
        }
        //___________________________________________________________________ 

        private System.Drawing.Color AdjustColor(Color clr)
        {
            // Pure white is nudged to (255,255,254) and Transparent becomes White, so a chosen
            // colour never equals either exact value. Every colour setter in this control goes
            // through this method.
            Color adjustedClr = clr;
            if (clr == Color.White)
            {
                adjustedClr = Color.FromArgb(255, 255, 254);
            }
            else if (clr == Color.Transparent)
            {
                adjustedClr = Color.White;
            }
            return adjustedClr;
        }
        //___________________________________________________________________ 

        private void xtDriverFeedback_DriverChangedEvent(object sender, EventArgs e)
        {
            // Feedback driver edits mark the control as changed, the same as a grid edit.
            RaisePropertiesChangeEvent();
        }
        //___________________________________________________________________ 

        #endregion // Image GUI
        private void SetCurrentGraphic(int index)
        {
            // Select the first item in the list
            if (index < lvImages.Items.Count)
            {
                // An empty list skips the selection, so GUIGraphic keeps whatever it held before.
                ListViewItem viewItem;
                viewItem = lvImages.Items[0];
                if (viewItem != null)
                {
                    viewItem.Selected = true;
                }
            }
        }
        //___________________________________________________________________ 

        private void RaisePropertiesChangeEvent()
        {
            if (PropertiesChangedEvent != null)
            {
                // The preview is refreshed only when someone is subscribed to the change event.
                if (GUIGraphic != null)
                {
                    // The preview is refreshed from the graphic, because drops and image edits
                    // change the graphic in place.
                    this.graphicProperty.Image = GUIGraphic.Image;
                }

                // Raise the event here.  OK to raise it here because it is
                // supposed to be a "dirty" message anyway.
                PropertiesChangedEvent(this, new EventArgs());
            }
        }
        //___________________________________________________________________ 

        private void lvImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Display the properties of the selected graphic
            int index = GetSelectedGraphicIndex();
            // The list allows only one selection, so the first selected index identifies the
            // graphic. A cleared selection gives -1 and leaves GUIGraphic and the grid unchanged.
            if (index >= 0)
            {
                ListViewItem item = lvImages.Items[index];
                if (item != null)
                {
                    // The Tag set by InitializeGraphics becomes the current graphic, which also
                    // refreshes the preview, before the bag is reassigned.
                    GUIGraphic = item.Tag as GUIGraphic;
                    AssignPropBag();
                }
            }
        }
        //___________________________________________________________________ 

        private void SelectGraphic(int index)
        {
            // Select the item at the given index
            if (index < lvImages.Items.Count)
            {
                // Setting Selected fires lvImages_SelectedIndexChanged, which loads that graphic
                // into GUIGraphic and the grid. An index past the end does nothing.
                lvImages.Items[index].Selected = true;
            }
        }
        //___________________________________________________________________ 

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (PropGTL != null && GUIGraphic != null)
            {
                GUIGraphic graphic = GUIGraphic;
                // For example, moving the graphic at index 2 left puts it at index 1. After the
                // rebuild, slot 2 is selected again and now holds the graphic that was at index 1.
                int iIndex = PropGTL.GetGraphicIndex(graphic);

                PropGTL.MoveGraphicLeft(graphic);
                InitializeGraphics(PropGTL);
                RaisePropertiesChangeEvent();
                // The old index is reselected after the move, so the selection stays on that slot
                // and does not follow the moved graphic.
                if (iIndex >= 0)
                {
                    SelectGraphic(iIndex);
                }
            }
        }
        //___________________________________________________________________ 

        private int GetSelectedGraphicIndex()
        {
            int index = -1;

            if (this.lvImages.SelectedIndices.Count > 0)
            {
                // lvImages allows a single selection, so the first selected index is the only one.
                // -1 means nothing is selected.
                index = this.lvImages.SelectedIndices[0];
            }

            return index;
        }
        //___________________________________________________________________ 

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (PropGTL != null && GUIGraphic != null)
            {
                GUIGraphic graphic = GUIGraphic;
                // Works like moving up, but the graphic moves one slot to the right.
                int iIndex = PropGTL.GetGraphicIndex(graphic);

                PropGTL.MoveGraphicRight(graphic);
                InitializeGraphics(PropGTL);
                RaisePropertiesChangeEvent();
                if (iIndex >= 0)
                {
                    SelectGraphic(iIndex);
                }
            }
        }
        //___________________________________________________________________ 

        private int GetGraphicIndex(GUIGraphic graphic)
        {
            // Returns the graphic's position in the edited GTL's list. Returns -1 when there is no
            // GTL, no list, or the graphic is not in the list.
            int index = -1;

            if (PropGTL != null
                && PropGTL.GetGraphicList() != null
                && PropGTL.GetGraphicList().Contains(graphic))
            {
                index = PropGTL.GetGraphicList().IndexOf(graphic);
            }

            return index;
        }
        //___________________________________________________________________ 

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // At least one image must remain. Remove does nothing when the GTL has only one.
            if (PropGTL != null
                && GUIGraphic != null
                && PropGTL.GetGraphicList().Count > 1)
            {
                int index = GetSelectedGraphicIndex();

                if (index >= 0)
                {
                    // Deletes by list-view index, which matches the GTL's graphic order because
                    // InitializeGraphics builds the list from that order.
                    PropGTL.DeleteGraphic((uint)index);
                    InitializeGraphics(PropGTL);
                    // InitializeGraphics cleared the list, so an item is reselected to restore
                    // GUIGraphic.
                    SelectGraphic(0);

                    RaisePropertiesChangeEvent();
                }
            }
        }
        //___________________________________________________________________ 

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (TxnEngineSP4 != null && PropGTL != null)
            {
                // The blank bitmap comes from the SP4 engine, so Add does nothing without one.
                Bitmap bmp = TxnEngineSP4.CreateBlankImage();

                if (bmp != null)
                {
                    GUIGraphic graphic = PropGTL.AddGraphic(bmp);

                    if (graphic != null)
                    {
                        InitializeGraphics(PropGTL);

                        // GUIGraphic still points to the previous selection, which is the source
                        // used when the caption is copied to all images.
                        if (GUIGraphic != null)
                        {
                            // Set as default label if the captions are available
                            if (UseCaptionOnAllImages)
                            {
                                ApplyCaptionToAllImages();
                            }
                            else
                            {
                                // Without caption sharing, the new image gets the caption "Label".
                                // With no selected graphic, neither branch runs.
                                graphic.Caption = "Label";
                            }
                        }
                        // The new graphic is appended, so the last list item is selected.
                        SelectGraphic(lvImages.Items.Count - 1);
                        RaisePropertiesChangeEvent();
                    }
                }
            }
        }
        //___________________________________________________________________ 

        protected void UpdateImages(List<Bitmap> bmpList, uint startIndex)
        {
            // Initialize each item in the list to be what we need
            if (PropGTL != null)
            {
                // Images are written to consecutive slots from startIndex onwards. Bitmaps beyond
                // the last graphic are ignored because GetGraphic returns null for them.
                uint index = startIndex;
                // For example, startIndex 1 with three bitmaps on a GTL of three graphics updates
                // graphics 1 and 2 and ignores the third bitmap.
                foreach (Bitmap bmp in bmpList)
                {
                    GUIGraphic graphic = PropGTL.GetGraphic(index);

                    if (graphic != null)
                    {
                        // Update the graphic
                        graphic.Image = bmp;

                        // When properties are displayed for the graphic, this 
                        // will automatically be updated.
                    }

                    ++index;
                }
            }

            // Do update
            RaisePropertiesChangeEvent();
        }
        //___________________________________________________________________ 

        protected virtual void ImagedDropped(CImageThumb imgData)
        {
            // Background thumbnails are refused here. The other type checks happen in
            // AllowGTLImageChange when the drag enters.
            if (imgData != null && imgData.ImageType != ImageType.eImageBackground)
            {
                // Initialize the index
                uint index = 0;
                // Check for any selected graphics
                if (lvImages.SelectedIndices.Count > 0)
                {
                    // Collect the item in the list.  
                    index = (uint)lvImages.SelectedIndices[0];
                }

                // Images are placed starting from the selected slot, or from slot 0 when nothing
                // is selected.
                UpdateImages(imgData.GetImageList(), index);
            }
        }

        /// <summary>
        /// Called with the source GTL, not the edited copy. Static and invisible GTLs refuse every
        /// image drop.
        /// </summary>
        private bool AllowGTLImageChange(GUIGTL GTL, CImageThumb imgData)
        {
            bool bResult = false;
            // Make sure that this is an image drop and not a background drop
            if (GTL != null
                && imgData != null
                && imgData.ImageType != ImageType.eImageBackground
                && !GTL.IsStatic
                && !GTL.IsInvisible)
            {
                switch (GTL.GraphicType)
                {
                    // Don't allow anything to change on text boxes, bars and battery meters
                    case ManagedEnums.GraphicType.GTL_TEXTBOX:
                    case ManagedEnums.GraphicType.GTL_BAR:
                    case ManagedEnums.GraphicType.GTL_BATTERY_METER:
                        bResult = false;
                        break;

                    // Allow multi-select for image lists
                    case ManagedEnums.GraphicType.GTL_IMAGELIST:
                        bResult = true;
                        break;

                    // No multi select for anything else
                    default:
                        // Other types accept only single-state or multi-state drops.
                        bResult = (imgData.ImageType == ImageType.eImageSingleState
                                || imgData.ImageType == ImageType.eImagesMultiState);
                        break;
                }
            }

            return bResult;
        }

        private void GTL_DragEnter(object sender, DragEventArgs e)
        {
            // Defaults to no drop, so any data that is not a CImageThumb is refused.
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(CImageThumb)))
            {
                // Let the user do what they need
                CImageThumb imgData = e.Data.GetData(typeof(CImageThumb)) as CImageThumb;

                // Check that image data is appropriate for this list
                if (AllowGTLImageChange(GTL, imgData))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        private void GTL_DragDrop(object sender, DragEventArgs e)
        {
            // The GTL rules are not checked again here; the effect set in GTL_DragEnter already
            // decided whether the drop takes place.
            if (e != null && e.Data.GetDataPresent(typeof(CImageThumb)))
            {
                // Let the user do what they need
                CImageThumb imgData = e.Data.GetData(typeof(CImageThumb)) as CImageThumb;

                ImagedDropped(imgData);
            }
        }

        private void tsBtnSizeToText_Click(object sender, EventArgs e)
        {
            if (m_propGTL != null)
            {
                // Acts on the edited GTL only; the source GTL is changed on Apply.
                m_propGTL.SizeAccordingToText();

                RaisePropertiesChangeEvent();
            }
        }

        private void tsBtnOriginalSize_Click(object sender, EventArgs e)
        {
            ResetGTLSize();
        }

        private void tsBtnUseDefaultBackground_Click(object sender, EventArgs e)
        {
            // Needs a current graphic and a universal page that has a background graphic;
            // otherwise the click does nothing.
            if (BaseTxnEngine != null
                && GUIGraphic != null
                && null != BaseTxnEngine.UniversalPage
                && null != BaseTxnEngine.UniversalPage.BackgroundGraphic)
            {
                m_eBackgroundUpdate = BackgroundUpdateType.evUpdate_UseDefault;
                // A clone is shown here as well. Only m_eBackgroundUpdate is carried into
                // ApplyPageChanges, not this graphic.
                GUIGraphic = BaseTxnEngine.UniversalPage.BackgroundGraphic.Clone();

                RaisePropertiesChangeEvent();
            }
        }


        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabEdit;
        /// <summary>
        /// The Display methods add this tab to tabControl and remove it at run time. This field
        /// keeps the tab and its driver control alive while the tab is detached.
        /// </summary>
        private System.Windows.Forms.TabPage tabFeedbackDriver;
        private DriverCtrl xtDriverFeedback;
        private GraphicPropertyPage graphicProperty;
        protected System.Windows.Forms.ListView lvImages;
        private System.Windows.Forms.ColumnHeader colImages;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ImageList ilsButtons;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip tsGraphic;
        private System.Windows.Forms.ToolStripButton tsBtnSizeToText;
        private System.Windows.Forms.ToolStripButton tsBtnOriginalSize;
        private System.Windows.Forms.Panel pnlImages;
        private System.Windows.Forms.ToolStripButton tsBtnUseDefaultBackground;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Everything in this block runs only when the designer container exists.
            if (disposing && (components != null))
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Remove all event handlers
                m_buttonPropertyBag.GetValue -= new PropertySpecEventHandler(m_propertyBag_GetValue);
                m_buttonPropertyBag.SetValue -= new PropertySpecEventHandler(m_propertyBag_SetValue);

                m_textBoxPropertyBag.GetValue -= new PropertySpecEventHandler(m_propertyBag_GetValue);
                m_textBoxPropertyBag.SetValue -= new PropertySpecEventHandler(m_propertyBag_SetValue);

                m_barPropertyBag.GetValue -= new PropertySpecEventHandler(m_propertyBag_GetValue);
                m_barPropertyBag.SetValue -= new PropertySpecEventHandler(m_propertyBag_SetValue);

                m_barPropertyBag.GetValue -= new PropertySpecEventHandler(m_propertyBag_GetValue);
                m_barPropertyBag.SetValue -= new PropertySpecEventHandler(m_propertyBag_SetValue);

                m_imgListPropertyBag.GetValue -= new PropertySpecEventHandler(m_propertyBag_GetValue);
                m_imgListPropertyBag.SetValue -= new PropertySpecEventHandler(m_propertyBag_SetValue);

                m_batteryPropertyBag.GetValue -= new PropertySpecEventHandler(m_propertyBag_GetValue);
                m_batteryPropertyBag.SetValue -= new PropertySpecEventHandler(m_propertyBag_SetValue);

                // Local variables
                m_page = null;
                // The references are dropped so that the control holds no GTL, page, graphic or
                // engine after disposal.
                m_propGTL = null;
                m_graphic = null;
                m_engine = null;
                m_GTL = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTLViewPropertyGrid));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabEdit = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlImages = new System.Windows.Forms.Panel();
            this.lvImages = new System.Windows.Forms.ListView();
            this.colImages = new System.Windows.Forms.ColumnHeader();
            this.btnDown = new System.Windows.Forms.Button();
            this.ilsButtons = new System.Windows.Forms.ImageList(this.components);
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.graphicProperty = new BaseUnit.GraphicPropertyPage();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.tsGraphic = new System.Windows.Forms.ToolStrip();
            this.tsBtnSizeToText = new System.Windows.Forms.ToolStripButton();
            this.tsBtnOriginalSize = new System.Windows.Forms.ToolStripButton();
            this.tsBtnUseDefaultBackground = new System.Windows.Forms.ToolStripButton();
            this.tabFeedbackDriver = new System.Windows.Forms.TabPage();
            this.xtDriverFeedback = new BaseUnit.DriverCtrl();
            this.tabControl.SuspendLayout();
            this.tabEdit.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlImages.SuspendLayout();
            this.tsGraphic.SuspendLayout();
            this.tabFeedbackDriver.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabEdit);
            this.tabControl.Controls.Add(this.tabFeedbackDriver);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(305, 442);
            this.tabControl.TabIndex = 9;
            // 
            // tabEdit
            // 
            this.tabEdit.Controls.Add(this.splitContainer1);
            this.tabEdit.Location = new System.Drawing.Point(4, 22);
            this.tabEdit.Name = "tabEdit";
            this.tabEdit.Size = new System.Drawing.Size(297, 416);
            this.tabEdit.TabIndex = 2;
            this.tabEdit.Text = "Edit / Graphics";
            this.tabEdit.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlImages);
            this.splitContainer1.Panel1.Controls.Add(this.graphicProperty);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainer1.Panel2.Controls.Add(this.tsGraphic);
            this.splitContainer1.Size = new System.Drawing.Size(297, 416);
            this.splitContainer1.SplitterDistance = 180;
            this.splitContainer1.TabIndex = 10;
            // 
            // pnlImages
            // 
            this.pnlImages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlImages.Controls.Add(this.lvImages);
            this.pnlImages.Controls.Add(this.btnDown);
            this.pnlImages.Controls.Add(this.btnAdd);
            this.pnlImages.Controls.Add(this.btnRemove);
            this.pnlImages.Controls.Add(this.btnMoveUp);
            this.pnlImages.Location = new System.Drawing.Point(15, 9);
            this.pnlImages.Name = "pnlImages";
            this.pnlImages.Size = new System.Drawing.Size(267, 102);
            this.pnlImages.TabIndex = 18;
            // 
            // lvImages
            // 
            this.lvImages.AllowDrop = true;
            this.lvImages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colImages});
            this.lvImages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvImages.HideSelection = false;
            this.lvImages.Location = new System.Drawing.Point(0, 3);
            this.lvImages.MultiSelect = false;
            this.lvImages.Name = "lvImages";
            this.lvImages.Size = new System.Drawing.Size(233, 67);
            this.lvImages.TabIndex = 13;
            this.lvImages.UseCompatibleStateImageBehavior = false;
            this.lvImages.View = System.Windows.Forms.View.Details;
            this.lvImages.SelectedIndexChanged += new System.EventHandler(this.lvImages_SelectedIndexChanged);
            // 
            // colImages
            // 
            this.colImages.Text = "Images";
            this.colImages.Width = 200;
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.ImageIndex = 0;
            this.btnDown.ImageList = this.ilsButtons;
            this.btnDown.Location = new System.Drawing.Point(241, 42);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(23, 28);
            this.btnDown.TabIndex = 17;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // ilsButtons
            // 
            this.ilsButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilsButtons.ImageStream")));
            this.ilsButtons.TransparentColor = System.Drawing.Color.Magenta;
            this.ilsButtons.Images.SetKeyName(0, "double_down_blue16.bmp");
            this.ilsButtons.Images.SetKeyName(1, "double_up_blue16.bmp");
            // 
            // btnAdd
            // 
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Location = new System.Drawing.Point(0, 76);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(80, 25);
            this.btnAdd.TabIndex = 14;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemove.Location = new System.Drawing.Point(184, 76);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(80, 25);
            this.btnRemove.TabIndex = 15;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveUp.ImageIndex = 1;
            this.btnMoveUp.ImageList = this.ilsButtons;
            this.btnMoveUp.Location = new System.Drawing.Point(241, 3);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(23, 28);
            this.btnMoveUp.TabIndex = 16;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // graphicProperty
            // 
            this.graphicProperty.AllowDrop = true;
            this.graphicProperty.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.graphicProperty.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.graphicProperty.Location = new System.Drawing.Point(15, 116);
            this.graphicProperty.Name = "graphicProperty";
            this.graphicProperty.Size = new System.Drawing.Size(267, 54);
            this.graphicProperty.TabIndex = 0;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 25);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(297, 207);
            this.propertyGrid.TabIndex = 0;
            // 
            // tsGraphic
            // 
            this.tsGraphic.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsGraphic.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnSizeToText,
            this.tsBtnOriginalSize,
            this.tsBtnUseDefaultBackground});
            this.tsGraphic.Location = new System.Drawing.Point(0, 0);
            this.tsGraphic.Name = "tsGraphic";
            this.tsGraphic.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsGraphic.Size = new System.Drawing.Size(297, 25);
            this.tsGraphic.TabIndex = 1;
            this.tsGraphic.Text = "toolStrip1";
            // 
            // tsBtnSizeToText
            // 
            this.tsBtnSizeToText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnSizeToText.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSizeToText.Image")));
            this.tsBtnSizeToText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSizeToText.Name = "tsBtnSizeToText";
            this.tsBtnSizeToText.Size = new System.Drawing.Size(101, 22);
            this.tsBtnSizeToText.Text = "Size Image to Text";
            this.tsBtnSizeToText.ToolTipText = "Size image to fit the entire text.";
            this.tsBtnSizeToText.Click += new System.EventHandler(this.tsBtnSizeToText_Click);
            // 
            // tsBtnOriginalSize
            // 
            this.tsBtnOriginalSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnOriginalSize.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnOriginalSize.Image")));
            this.tsBtnOriginalSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnOriginalSize.Name = "tsBtnOriginalSize";
            this.tsBtnOriginalSize.Size = new System.Drawing.Size(69, 22);
            this.tsBtnOriginalSize.Text = "Original Size";
            this.tsBtnOriginalSize.ToolTipText = "Reset size of graphic to original size.";
            this.tsBtnOriginalSize.Click += new System.EventHandler(this.tsBtnOriginalSize_Click);
            // 
            // tsBtnUseDefaultBackground
            // 
            this.tsBtnUseDefaultBackground.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnUseDefaultBackground.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnUseDefaultBackground.Name = "tsBtnUseDefaultBackground";
            this.tsBtnUseDefaultBackground.Size = new System.Drawing.Size(126, 22);
            this.tsBtnUseDefaultBackground.Text = "Use Default Background";
            this.tsBtnUseDefaultBackground.Click += new System.EventHandler(this.tsBtnUseDefaultBackground_Click);
            // 
            // tabFeedbackDriver
            // 
            this.tabFeedbackDriver.Controls.Add(this.xtDriverFeedback);
            this.tabFeedbackDriver.Location = new System.Drawing.Point(4, 22);
            this.tabFeedbackDriver.Name = "tabFeedbackDriver";
            this.tabFeedbackDriver.Padding = new System.Windows.Forms.Padding(3);
            this.tabFeedbackDriver.Size = new System.Drawing.Size(297, 416);
            this.tabFeedbackDriver.TabIndex = 1;
            this.tabFeedbackDriver.Text = "Feedback Driver";
            this.tabFeedbackDriver.UseVisualStyleBackColor = true;
            // 
            // xtDriverFeedback
            // 
            this.xtDriverFeedback.Location = new System.Drawing.Point(6, 6);
            this.xtDriverFeedback.Name = "xtDriverFeedback";
            this.xtDriverFeedback.Size = new System.Drawing.Size(238, 286);
            this.xtDriverFeedback.TabIndex = 11;
            this.xtDriverFeedback.DriverChangedEvent += new System.EventHandler(this.xtDriverFeedback_DriverChangedEvent);
            // 
            // GTLViewPropertyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "GTLViewPropertyGrid";
            this.Size = new System.Drawing.Size(305, 442);
            this.tabControl.ResumeLayout(false);
            this.tabEdit.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.pnlImages.ResumeLayout(false);
            this.tsGraphic.ResumeLayout(false);
            this.tsGraphic.PerformLayout();
            this.tabFeedbackDriver.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Takes no arguments and returns nothing; ApplyGTLChanges and ApplyPageChanges both match
        /// this signature.
        /// </summary>
        private delegate void ApplyChangesDelegate();
    }
}
