/*
 * Edits a base unit that holds up to three add-on module slots, extending BaseUnitCtrl with one
 * split button per slot above the canvas. After the transaction engine is set up, the control
 * shows as many buttons as the engine reports slots and labels each one with the module in that
 * slot. It fills each dropdown with the module names for the base-unit revision. Opening a
 * dropdown enables only the types the engine supports for that slot. Picking a different type asks
 * for a Yes/No confirmation, then calls AddModule and relabels the button. The MODULE_TEXT
 * constants link menu text to ModuleType values through two matching switch tables. The control
 * also gates image drops onto canvas keys, sizes itself from the module count, and passes
 * context-menu macro commands to the engine.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MinoVel;
using FenvoDor;
using telvato;
using telvato.ManagedEnums;

namespace XTSmartpad3
{
	public partial class SP3 : BaseUnit.BaseUnitCtrl
	{
		public SP3()
		{
			InitializeComponent();
		}

		#region Constants ... BACKWARDCOMPATIBLE

		private const string MODULE_TEXT_CM1 = @"CM1";
		private const string MODULE_TEXT_CM4 = @"CM4";
		private const string MODULE_TEXT_CM6 = @"CM6";
		private const string MODULE_TEXT_KM1 = @"KM1";
		private const string MODULE_TEXT_KM2 = @"KM2";
		private const string MODULE_TEXT_KM4 = @"KM4";
		private const string MODULE_TEXT_KM6 = @"KM6";
		private const string MODULE_TEXT_KM8 = @"KM8";
		private const string MODULE_TEXT_CMD1 = @"CMD1";
		private const string MODULE_TEXT_CMD4 = @"CMD4";
		private const string MODULE_TEXT_CMD6 = @"CMD6";
		private const string MODULE_TEXT_KMD1 = @"KMD1";
		private const string MODULE_TEXT_MMD1 = @"MMD1";
		private const string MODULE_TEXT_MMD2 = @"MMD2";
		private const string MODULE_TEXT_MMD4 = @"MMD4";
		private const string MODULE_TEXT_MMD6 = @"MMD6";
		private const string MODULE_TEXT_MMD8 = @"MMD8";
		private const int MODULEWIDTH = 128;// this needs to be even to avoid round off error with the modules.
		private const int MAXCANVASWIDTH = 384;

		#endregion

		#region overrides

		/// <summary>
		/// Display name of the engine's current base unit: listed cases drop underscores or add a
		/// series label, for example EM110_PM110 becomes "EM110PM110" and Designer_PM110 becomes
		/// "PM110 - (Designer series)".
		/// </summary>
		protected override string BaseUnitName
		{
			get
			{
				string returnValue = string.Empty;
				// Base unit types not listed here are named by their BaseUnitType spelling.
				switch (TxnEngine.BaseUnit)
				{
				case BaseUnitType.LM110:
					returnValue = "LM110";
					break;
				case BaseUnitType.PM110:
					returnValue = "PM110";
					break;
				case BaseUnitType.EM110_PM110:
					returnValue = "EM110PM110";
					break;
				case BaseUnitType.LM1:
					returnValue = "LM1";
					break;
				case BaseUnitType.PM1:
					returnValue = "PM1";
					break;
				case BaseUnitType.PM1ex:
					returnValue = "PM1EX";
					break;
				case BaseUnitType.EM1_PM1:
					returnValue = "EM1PM1";
					break;
				case BaseUnitType.Designer_LM110:
					returnValue = "LM110 - (Designer series)";
					break;
				case BaseUnitType.Designer_PM110:
					returnValue = "PM110 - (Designer series)";
					break;
				case BaseUnitType.Designer_EM110_PM110:
					returnValue = "EM110 - PM110 (Designer series)";
					break;
				default:
					returnValue = TxnEngine.BaseUnit.ToString();
					break;
				}

				return returnValue;
			}
		}

		public override bool MuteRelayEnabled
		{
			get { return true; }
		}

		public override ContextMenuStrip GTLContextMenu
		{
			get
			{
				return this.ctxMnuGTL;
			}
		}

		/// <summary>
		/// The as-cast yields null when no engine is set or the engine is of another type.
		/// </summary>
		CDETxnEngineSP3 TxnEngineSP3
		{
			get
			{
				return TxnEngine as CDETxnEngineSP3;
			}
		}

		#endregion

		protected override BaseUnit.BaseMacroList CreateCommandListControl()
		{
			// The macro list receives this control's client engine as it is created.
			return new MacroListSP3() { ClientEngine = this.ClientEngine };
		}

		public override ArrayList DockableForms
		{
			get
			{
				// Extends the base list with the graphics form, which is created together with
				// this control.
				ArrayList returnValue = base.DockableForms;
				returnValue.Add(m_frmGraphics);
				return returnValue;
			}
		}

		protected override int BarHeights
		{
			get { return m_toolbar.Height; }
		}

		/// <summary>
		/// Base initialization runs first, then the buttons are shown for the engine's slot count
		/// and labeled with the current modules; both steps do nothing when TxnEngineSP3 is null,
		/// and the graphics form gets the engine and base unit only when TxnEngine exists.
		/// </summary>
		protected override void InitializeTxnEngine()
		{
			base.InitializeTxnEngine();
			this.InitializeModuleTools();
			this.UpdateAllModules();
			if (TxnEngine != null)
			{
				this.m_frmGraphics.ClientEngine = this.ClientEngine;
				this.m_frmGraphics.BaseUnit = TxnEngine.BaseUnit;
			}
		}

		/// <summary>
		/// Shared by all three module buttons: it turns the clicked item's text into a ModuleType,
		/// works out the slot from the sender, and changes the engine only after the user confirms.
		/// </summary>
		void tsbtnBank_DropDownItemClicked(
			object sender,
			ToolStripItemClickedEventArgs e
		)
		{
			ToolStripDropDownItem box =
				sender as ToolStripDropDownItem;

			if(box != null && e.ClickedItem != null)
			{
				// Text that matches no MODULE_TEXT constant yields ModuleType.NONE.
				ModuleType moduleType = this.GetModuleType(e.ClickedItem.Text);
				if(moduleType != 0)
				{
					uint moduleNumber = this.GetModuleNumber(box);
					// Slot 0 means the sender is not one of the three buttons; picking the module
					// already in the slot does nothing, so the warning shows only for a real
					// change.
					if(moduleNumber > 0 &&
						moduleType != this.TxnEngineSP3.GetModuleType(moduleNumber))
					{
						// The toolbar is sent back and every dropdown is closed before the modal
						// prompt opens over the parent form.
						m_toolbar.SendToBack();
						tsbtnModule1.HideDropDown();
						tsbtnModule2.HideDropDown();
						tsbtnModule3.HideDropDown();
						DialogResult result = MessageBox.Show(
							this.ParentForm,
							@"Changing modules will clear some of the macros in your project." +
							Environment.NewLine +
							" Are you sure you want to continue?",
							"Module change",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question
						);

						// On Yes the engine gets the module first and then the button label
						// follows; on No neither changes.
						if(result == DialogResult.Yes)
						{
							this.TxnEngineSP3.AddModule(
								moduleNumber,
								moduleType
							);
							this.UpdateModule(
								moduleNumber,
								moduleType
							);
						}
					}
				}

			}
		}

		/// <summary>
		/// Every module button uses the same two handlers, which tell the buttons apart through
		/// GetModuleNumber; the dropdown lists stay empty if TxnEngineSP3 is null at this point.
		/// </summary>
		protected override void InitializeToolbar()
		{
			m_toolbar.GripStyle = ToolStripGripStyle.Hidden;

			tsbtnModule1.DropDownItemClicked += new ToolStripItemClickedEventHandler(tsbtnBank_DropDownItemClicked);
			tsbtnModule2.DropDownItemClicked += new ToolStripItemClickedEventHandler(tsbtnBank_DropDownItemClicked);
			tsbtnModule3.DropDownItemClicked += new ToolStripItemClickedEventHandler(tsbtnBank_DropDownItemClicked);

			tsbtnModule1.DropDownOpened += new EventHandler(tsbtnBank_DropDownOpened);
			tsbtnModule2.DropDownOpened += new EventHandler(tsbtnBank_DropDownOpened);
			tsbtnModule3.DropDownOpened += new EventHandler(tsbtnBank_DropDownOpened);

            this.InitializeModules(this.tsbtnModule1);
            this.InitializeModules(this.tsbtnModule2);
            this.InitializeModules(this.tsbtnModule3);

		}

        /// <summary>
        /// Recomputed each time a dropdown opens: each item is disabled, then re-enabled only if
        /// its text equals GetModuleName of a type the engine supports for that slot. For example,
        /// if slot 2 supports only CMD1 and MMD1, just those two items stay enabled.
        /// </summary>
        void tsbtnBank_DropDownOpened(object sender, EventArgs e)
        {
            ToolStripDropDownItem toolbar = sender as ToolStripDropDownItem;

            if (this.TxnEngineSP3 != null && toolbar != null)
            {
                ModuleType[] moduleTypes =
                    this.TxnEngineSP3.GetSupportedModuleTypes(
                        this.GetModuleNumber(
                            toolbar
                        )
                    );

                foreach (ToolStripItem item in toolbar.DropDownItems)
                {
                    item.Enabled = false;
                    foreach (ModuleType type in moduleTypes)
                    {
                        if (item.Text == GetModuleName(type))
                        {
                            item.Enabled = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Identifies the slot by comparing DropDown instances, giving 1 to 3 for the module
        /// buttons and 0 for any other sender.
        /// </summary>
        private uint GetModuleNumber(ToolStripDropDownItem box)
        {
            uint returnValue = 0;

            if (box.DropDown == this.tsbtnModule1.DropDown)
            {
                returnValue = 1;
            }
            else if (box.DropDown == this.tsbtnModule2.DropDown)
            {
                returnValue = 2;
            }
            else if (box.DropDown == this.tsbtnModule3.DropDown)
            {
                returnValue = 3;
            }

            return returnValue;
        }


        /// <summary>
        /// Revision-2 base units list nine D-suffixed names (CMD1 through MMD8); other units list
        /// eight (CM1 through KM8). The button text becomes "Modules" until UpdateModule replaces
        /// it with the module name.
        /// </summary>
        private void InitializeModules(ToolStripSplitButton box)
		{
            box.Text = "Modules";
            box.AutoSize = false;

            if (this.TxnEngineSP3 != null)
            {
                if (this.TxnEngineSP3.IsBaseUnitRevision2(this.TxnEngineSP3.BaseUnit))
                {
                    box.DropDownItems.Add(MODULE_TEXT_CMD1);
                    box.DropDownItems.Add(MODULE_TEXT_CMD4);
                    box.DropDownItems.Add(MODULE_TEXT_CMD6);
                    box.DropDownItems.Add(MODULE_TEXT_KMD1);
                    box.DropDownItems.Add(MODULE_TEXT_MMD1);
                    box.DropDownItems.Add(MODULE_TEXT_MMD2);
                    box.DropDownItems.Add(MODULE_TEXT_MMD4);
                    box.DropDownItems.Add(MODULE_TEXT_MMD6);
                    box.DropDownItems.Add(MODULE_TEXT_MMD8);
                }
                else
                {
                    box.DropDownItems.Add(MODULE_TEXT_CM1);
                    box.DropDownItems.Add(MODULE_TEXT_CM4);
                    box.DropDownItems.Add(MODULE_TEXT_CM6);
                    box.DropDownItems.Add(MODULE_TEXT_KM1);
                    box.DropDownItems.Add(MODULE_TEXT_KM2);
                    box.DropDownItems.Add(MODULE_TEXT_KM4);
                    box.DropDownItems.Add(MODULE_TEXT_KM6);
                    box.DropDownItems.Add(MODULE_TEXT_KM8);
                }
            }

		}

		/// <summary>
		/// A new OptionsSP3 is built on each get, or null when no client engine is set.
		/// </summary>
		public override BaseUnit.BaseOptions OptionsCtrl
		{
			get
			{
				if(this.m_clientEngine == null)
				{
					return null;
				}

				return new OptionsSP3(this.m_clientEngine);
			}
		}

		/// <summary>
		/// IR images are always refused; for any other type the engine decides for the given key,
		/// told whether the image is an internal source image.
		/// </summary>
		private bool CanBmpChangeOnGTL(ImageType eType, uint GTLKey)
		{
			bool bret = false;
			if(this.TxnEngineSP3 != null && eType != ImageType.IR)
			{
				bret =
					this.TxnEngineSP3.CanBmpChangeOnGTLView(
						GTLKey,
						eType == ImageType.internalSourceImage
						);
			}
			return bret;
		}
		/// <summary>
		/// Applies the drop only when the key under the drop point accepts the image type, the same
		/// test the drag-over check uses.
		/// </summary>
		protected override void ImageDroppedOnCanvas(
			CImageThumb imgData,
			Point topLeft,
			Graphic g)
		{
			if(this.TxnEngineSP3 != null && g != null)
			{
				if(this.CanBmpChangeOnGTL(imgData.ImageType, g.Key) == true)
				{
					this.TxnEngineSP3.UpdateGTLGraphics(
						imgData.GetImageList(),
						g.Key
					);
				}
			}
		}

		/// <summary>
		/// Copy is shown only while hovering over a graphic that accepts the image type; a null
		/// image or an empty spot on the canvas gives None.
		/// </summary>
		protected override DragDropEffects GetAllowImageDragOnCanvas(
			CImageThumb img,
			Point topLeft)
		{
			DragDropEffects returnValue = DragDropEffects.None;

			Graphic g = this.Canvas.GetGraphicAtPoint(topLeft);

			if(img != null && g != null)
			{
				returnValue =
					this.CanBmpChangeOnGTL(img.ImageType, g.Key) == true ?
						DragDropEffects.Copy : DragDropEffects.None;
			}
			return returnValue;
		}

		protected override bool AllowDropOnCanvas
		{
			get { return true; }
		}

		protected override bool ButtonsTransparent
		{
			get { return false; }
		}

		/// <summary>
		/// Slots are numbered from 1 to SupportedModuleCount inclusive, and each button is labeled
		/// from the engine's current type for that slot.
		/// </summary>
		private void UpdateAllModules()
		{
			if(this.TxnEngineSP3 != null)
			{
				uint uiModuleCount = this.TxnEngineSP3.SupportedModuleCount;
				for(uint i = 1;
					i <= uiModuleCount;
					++i)
				{
					this.UpdateModule(
						i,
						this.TxnEngineSP3.GetModuleType(i)
					);
				}
			}
		}

		/// <summary>
		/// Slot numbers outside 1 to 3 are ignored; a type with no name gives an empty label.
		/// </summary>
		private void UpdateModule(
			uint moduleNumber,
			ModuleType eModuleType)
		{
			string text = GetModuleName(eModuleType) ;
			switch(moduleNumber)
			{
				case 1:
					tsbtnModule1.Text = text;
					break;
				case 2:
					tsbtnModule2.Text = text;
					break;
				case 3:
					tsbtnModule3.Text = text;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// With a count of 1 or 2, the trailing buttons are hidden and disabled; any other count,
		/// including 0 or more than 3, falls to the default and shows all three.
		/// </summary>
		private void InitializeModuleTools()
		{
			if(this.TxnEngineSP3 != null)
			{
				switch(this.TxnEngineSP3.SupportedModuleCount)
				{
					case 1:
						tsbtnModule1.Visible = true;
						tsbtnModule2.Visible = false;
						tsbtnModule3.Visible = false;
						tsbtnModule1.Enabled = true;
						tsbtnModule2.Enabled = false;
						tsbtnModule3.Enabled = false;
						break;
					case 2:
						tsbtnModule1.Visible = true;
						tsbtnModule2.Visible = true;
						tsbtnModule3.Visible = false;
						tsbtnModule1.Enabled = true;
						tsbtnModule2.Enabled = true;
						tsbtnModule3.Enabled = false;

						break;
					default:
					case 3:
						tsbtnModule1.Visible = true;
						tsbtnModule2.Visible = true;
						tsbtnModule3.Visible = true;
						tsbtnModule1.Enabled = true;
						tsbtnModule2.Enabled = true;
						tsbtnModule3.Enabled = true;
						break;
				}
			}

		}

		/// <summary>
		/// The graphics form is not registered in components, so it is disposed here separately.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}

				if(this.m_frmGraphics != null)
				{
					this.m_frmGraphics.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region data

		/// <summary>
		/// Given its client engine and base unit in InitializeTxnEngine, and added to
		/// DockableForms.
		/// </summary>
		FenvoDor.FrmGraphics m_frmGraphics =
			new FenvoDor.FrmGraphics();

		#endregion

		#region SetClientSize

		/// <summary>
		/// Height is the canvas client height plus the toolbar plus a 5 px margin; width follows
		/// the canvas except for single-module units. For example, a 384x200 canvas with a 25 px
		/// toolbar gives 384x230, or 256x230 when the unit has one module.
		/// </summary>
		public override void SetClientSize()
		{
			Size size = this.m_canvas.ClientSize;
			size.Height += this.m_toolbar.Height + 5;

			if(this.TxnEngineSP3 != null &&
				this.TxnEngineSP3.SupportedModuleCount == 1)
			{
				size.Width = 256;
			}

			this.ClientSize = size;
		}

		#endregion

		#region Module Conversion functions

		/// <summary>
		/// Inverse of GetModuleType; an unlisted type returns string.Empty, which matches no
		/// dropdown item.
		/// </summary>
		private string GetModuleName(ModuleType eType)
		{
			string returnValue = string.Empty;
			switch (eType)
			{
				case ModuleType.CM1:
					returnValue = MODULE_TEXT_CM1;
					break;
				case ModuleType.CMD1:
					returnValue = MODULE_TEXT_CMD1;
					break;
				case ModuleType.CM4:
					returnValue = MODULE_TEXT_CM4;
					break;
				case ModuleType.CMD4:
					returnValue = MODULE_TEXT_CMD4;
					break;
				case ModuleType.CM6:
					returnValue = MODULE_TEXT_CM6;
					break;
				case ModuleType.CMD6:
					returnValue = MODULE_TEXT_CMD6;
					break;
				case ModuleType.KM1:
					returnValue = MODULE_TEXT_KM1;
					break;
				case ModuleType.KMD1:
					returnValue = MODULE_TEXT_KMD1;
					break;
				case ModuleType.MMD1:
					returnValue = MODULE_TEXT_MMD1;
					break;
				case ModuleType.KM2:
					returnValue = MODULE_TEXT_KM2;
					break;
				case ModuleType.MMD2:
					returnValue = MODULE_TEXT_MMD2;
					break;
				case ModuleType.KM4:
					returnValue = MODULE_TEXT_KM4;
					break;
				case ModuleType.MMD4:
					returnValue = MODULE_TEXT_MMD4;
					break;
				case ModuleType.KM6:
					returnValue = MODULE_TEXT_KM6;
					break;
				case ModuleType.MMD6:
					returnValue = MODULE_TEXT_MMD6;
					break;
				case ModuleType.KM8:
					returnValue = MODULE_TEXT_KM8;
					break;
				case ModuleType.MMD8:
					returnValue = MODULE_TEXT_MMD8;
					break;
                default:
                    break;
			}

			return returnValue;
		}

		/// <summary>
		/// Exact, case-sensitive match against the MODULE_TEXT constants; anything else returns
		/// ModuleType.NONE.
		/// </summary>
		private ModuleType GetModuleType(string strText)
		{
			ModuleType returnValue = ModuleType.NONE;
			switch (strText)
			{
				case MODULE_TEXT_CM1:
					returnValue = ModuleType.CM1;
					break;
				case MODULE_TEXT_CMD1:
					returnValue = ModuleType.CMD1;
					break;
				case MODULE_TEXT_CM4:
					returnValue = ModuleType.CM4;
					break;
				case MODULE_TEXT_CMD4:
					returnValue = ModuleType.CMD4;
					break;
				case MODULE_TEXT_CM6:
					returnValue = ModuleType.CM6;
					break;
				case MODULE_TEXT_CMD6:
					returnValue = ModuleType.CMD6;
					break;
				case MODULE_TEXT_KM1:
					returnValue = ModuleType.KM1;
					break;
				case MODULE_TEXT_KMD1:
					returnValue = ModuleType.KMD1;
					break;
				case MODULE_TEXT_MMD1:
					returnValue = ModuleType.MMD1;
					break;
				case MODULE_TEXT_KM2:
					returnValue = ModuleType.KM2;
					break;
				case MODULE_TEXT_MMD2:
					returnValue = ModuleType.MMD2;
					break;
				case MODULE_TEXT_KM4:
					returnValue = ModuleType.KM4;
					break;
				case MODULE_TEXT_MMD4:
					returnValue = ModuleType.MMD4;
					break;
				case MODULE_TEXT_KM6:
					returnValue = ModuleType.KM6;
					break;
				case MODULE_TEXT_MMD6:
					returnValue = ModuleType.MMD6;
					break;
				case MODULE_TEXT_KM8:
					returnValue = ModuleType.KM8;
					break;
				case MODULE_TEXT_MMD8:
					returnValue = ModuleType.MMD8;
					break;
				default:
					break;
			}

			return returnValue;
		}

		#endregion

		#region Form controls

		/// <summary>
		/// Builds the GTL context menu and the three-button toolbar; m_canvas comes from the base
		/// class and is only repositioned here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ctxMnuGTL = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuGTLCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuGTLPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuGTLPunch = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuGTLDeleteKey = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuGTLDeleteBank = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuGTLDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolbar = new System.Windows.Forms.ToolStrip();
			this.tsbtnModule1 = new System.Windows.Forms.ToolStripSplitButton();
			this.tsbtnModule2 = new System.Windows.Forms.ToolStripSplitButton();
			this.tsbtnModule3 = new System.Windows.Forms.ToolStripSplitButton();
			this.ctxMnuGTL.SuspendLayout();
			this.m_toolbar.SuspendLayout();
			this.SuspendLayout();

			// 
			// m_canvas
			// 
			this.m_canvas.Location = new System.Drawing.Point(84, 89);

			// 
			// ctxMnuGTL
			// 
			this.ctxMnuGTL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuGTLCopy,
            this.mnuGTLPaste,
            this.mnuGTLPunch,
            this.toolStripMenuItem1,
            this.mnuGTLDeleteKey,
            this.mnuGTLDeleteBank,
            this.mnuGTLDeleteAll});
			this.ctxMnuGTL.Name = "ctxMnuGTL";
			this.ctxMnuGTL.Size = new System.Drawing.Size(143, 142);
			// 
			// mnuGTLCopy
			// 
			this.mnuGTLCopy.Name = "mnuGTLCopy";
			this.mnuGTLCopy.Size = new System.Drawing.Size(142, 22);
			this.mnuGTLCopy.Text = "Copy Macro";
			this.mnuGTLCopy.Click += new System.EventHandler(this.mnuGTLCopy_Click);
			// 
			// mnuGTLPaste
			// 
			this.mnuGTLPaste.Name = "mnuGTLPaste";
			this.mnuGTLPaste.Size = new System.Drawing.Size(142, 22);
			this.mnuGTLPaste.Text = "Paste";
			this.mnuGTLPaste.Click += new System.EventHandler(this.mnuGTLPaste_Click);
			// 
			// mnuGTLPunch
			// 
			this.mnuGTLPunch.Name = "mnuGTLPunch";
			this.mnuGTLPunch.Size = new System.Drawing.Size(142, 22);
			this.mnuGTLPunch.Text = "Punch";
			this.mnuGTLPunch.Click += new System.EventHandler(this.mnuGTLPunch_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(139, 6);
			// 
			// mnuGTLDeleteKey
			// 
			this.mnuGTLDeleteKey.Name = "mnuGTLDeleteKey";
			this.mnuGTLDeleteKey.Size = new System.Drawing.Size(142, 22);
			this.mnuGTLDeleteKey.Text = "Delete Key";
			this.mnuGTLDeleteKey.Click += new System.EventHandler(this.mnuGTLDeleteKey_Click);
			// 
			// mnuGTLDeleteBank
			// 
			this.mnuGTLDeleteBank.Name = "mnuGTLDeleteBank";
			this.mnuGTLDeleteBank.Size = new System.Drawing.Size(142, 22);
			this.mnuGTLDeleteBank.Text = "Delete Bank";
			// 
			// mnuGTLDeleteAll
			// 
			this.mnuGTLDeleteAll.Name = "mnuGTLDeleteAll";
			this.mnuGTLDeleteAll.Size = new System.Drawing.Size(142, 22);
			this.mnuGTLDeleteAll.Text = "Delete All";
			this.mnuGTLDeleteAll.Click += new System.EventHandler(this.mnuGTLDeleteAll_Click);
			// 
			// m_toolbar
			// 
			this.m_toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnModule1,
            this.tsbtnModule2,
            this.tsbtnModule3});
			this.m_toolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.m_toolbar.Location = new System.Drawing.Point(0, 0);
			this.m_toolbar.Name = "m_toolbar";
			this.m_toolbar.Size = new System.Drawing.Size(405, 25);
			this.m_toolbar.Stretch = true;
			this.m_toolbar.TabIndex = 7;
			this.m_toolbar.Text = "toolStrip1";
			// 
			// tsbtnModule1
			// 
			this.tsbtnModule1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbtnModule1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnModule1.Name = "tsbtnModule1";
			this.tsbtnModule1.Size = new System.Drawing.Size(121, 22);
			this.tsbtnModule1.Text = "toolStripSplitButton1";
			// 
			// tsbtnModule2
			// 
			this.tsbtnModule2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbtnModule2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnModule2.Name = "tsbtnModule2";
			this.tsbtnModule2.Size = new System.Drawing.Size(121, 22);
			this.tsbtnModule2.Text = "toolStripSplitButton2";
			// 
			// tsbtnModule3
			// 
			this.tsbtnModule3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbtnModule3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnModule3.Name = "tsbtnModule3";
			this.tsbtnModule3.Size = new System.Drawing.Size(121, 22);
			this.tsbtnModule3.Text = "toolStripSplitButton3";

			this.Controls.Add(this.m_toolbar);
			this.DoubleBuffered = true;
			this.Name = "SP3";
			this.Size = new System.Drawing.Size(405, 299);
			this.Resize += new System.EventHandler(this.SP3_Resize);
			this.Controls.SetChildIndex(this.m_canvas, 0);
			this.Controls.SetChildIndex(this.m_toolbar, 0);
			this.ctxMnuGTL.ResumeLayout(false);
			this.m_toolbar.ResumeLayout(false);
			this.m_toolbar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// With one slot, the first button fills the toolbar width minus 2 px. Otherwise each
		/// button gets the canvas width divided by the slot count, minus 2. For example, a 384 px
		/// canvas with 3 slots gives 126 px each, and with 2 slots gives 190 px.
		/// </summary>
		private void SP3_Resize(object sender, EventArgs e)
		{
			if(this.TxnEngineSP3 != null)
			{
				int count =
					(int)this.TxnEngineSP3.SupportedModuleCount;
				if(count == 1)
				{
					this.tsbtnModule1.Width = this.m_toolbar.ClientSize.Width - 2;
					this.m_toolbar.Width = this.m_toolbar.ClientSize.Width - 2;
				}
				else
				{
					this.m_toolbar.Width = this.m_toolbar.ClientSize.Width - 2;
					this.tsbtnModule1.Width = Canvas.Width / count - 2;
					this.tsbtnModule2.Width = Canvas.Width / count - 2;
					this.tsbtnModule3.Width = Canvas.Width / count - 2;
				}
			}
		}

		/// <summary>
		/// Copies from the selected item through the engine, using the base-class helper.
		/// </summary>
		void mnuGTLCopy_Click(object sender, EventArgs e)
		{
			this.CopyMacro(this.TxnEngine, this.SelectedItem);
		}

		void mnuGTLPunch_Click(object sender, EventArgs e)
		{
			this.Punch();
		}

		void mnuGTLDeleteKey_Click(object sender, EventArgs e)
		{
			this.Delete();
		}

		/// <summary>
		/// DeleteAll runs only when an engine exists, but the macro display and symbols are
		/// refreshed either way.
		/// </summary>
		void mnuGTLDeleteAll_Click(object sender, EventArgs e)
		{
			if(this.TxnEngine != null)
			{
				this.TxnEngine.DeleteAll();
			}

			this.UpdateMacroDisplay(this.TxnEngine);
			this.UpdateMacroSymbols(this.Tier, true);
		}

		void mnuGTLPaste_Click(object sender, EventArgs e)
		{
			this.PasteMacro(this.TxnEngine, this.SelectedItem);
		}

		/// <summary>
		/// Punch is enabled only for a non-source GTL and Delete Bank only for a source GTL, so the
		/// two are never enabled together; Paste is enabled when the engine says the selected item
		/// on the current tier can accept it.
		/// </summary>
		protected override void UpdateGTLMenu()
		{
			telvato.marshal.GUIGTL pGTL = this.TxnEngine.CurrentGTL;
			this.mnuGTLPunch.Enabled = !pGTL.IsSource;
			this.mnuGTLPaste.Enabled =
				this.TxnEngine.CanPasteMacro(this.SelectedItem, this.Tier);
			this.mnuGTLDeleteBank.Enabled = pGTL.IsSource;
		}

		#endregion

		#region Generated controls

		private System.Windows.Forms.ContextMenuStrip ctxMnuGTL;
		private System.Windows.Forms.ToolStripMenuItem mnuGTLCopy;
		private System.Windows.Forms.ToolStripMenuItem mnuGTLPunch;
		private System.Windows.Forms.ToolStripMenuItem mnuGTLDeleteKey;
		private System.Windows.Forms.ToolStripMenuItem mnuGTLDeleteAll;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mnuGTLPaste;
		private System.Windows.Forms.ToolStripMenuItem mnuGTLDeleteBank;
		private ToolStrip m_toolbar;
		private ToolStripSplitButton tsbtnModule1;
		private ToolStripSplitButton tsbtnModule2;
		private ToolStripSplitButton tsbtnModule3;
		private IContainer components;

		#endregion
	}
}
