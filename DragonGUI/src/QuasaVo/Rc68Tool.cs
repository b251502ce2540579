/*
 * Hosts an RC68 remote canvas and an options tab, and turns picks on that canvas, or a press of
 * Generate, into commands for a script. Each pick is passed to the client's RC68 transaction
 * engine, which builds one command; a non-null result is raised through AddCommandsEvent in a
 * one-item list. The options tab keeps the group code editor, the model combo, the caption and the
 * engine in step. The handlers write a new value across only when it differs from the current one.
 * Initialize must run after construction: it binds the engine, fills the model list, subscribes to
 * engine events and copies the engine's current type and group code into the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using telvato;
using telvato.marshal;
using telvato.ManagedEnums;

namespace QuasaVo
{
	public class Rc68Tool : QuasaVo.Rc68
	{
		#region Events

		/// <summary>
		/// Raised by AddRC68Code; if nothing is subscribed, picks and Generate presses add nothing.
		/// </summary>
		public event telvato.AddCommandsEventDelegate AddCommandsEvent;

		#endregion
		#region Constructor

		public Rc68Tool():
			base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Rc68Tool_Load uses this as the canvas's top offset, so the canvas starts just below the
		/// tab strip.
		/// </summary>
		protected override int BarHeights
		{
			get { return tabCtrl.Height; }
		}

		#endregion

		#region Public_Members

		public override DockStyle PreferredDockStyle
		{
			get { return DockStyle.None; }
		}

		#endregion

		#region Properties

		private CDETxnEngineRc68Remote TxnEngineRC68Tool
		{
			get { return ClientEngine.Rc68ToolTxnEngine; }
		}

		public override ContextMenuStrip GTLContextMenu
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The base selection runs first. A null item only changes the selection and builds no
		/// command.
		/// </summary>
		public override void SelectGTL(GUIGTL parentItem, GUIGTL item, MouseEventArgs mouseArgs, bool bSelectMultiple, bool bNavigate)
		{
			base.SelectGTL(parentItem, item, mouseArgs, bSelectMultiple, bNavigate);

			if (item != null)
			{
				// add the code to the script
				AddRC68Code(item.Key, item.Name);
			}
		}

		/// <summary>
		/// Both a subscriber and an engine are required. The engine may return null for a key, and
		/// then no event is raised.
		/// </summary>
		private void AddRC68Code(uint key, string name)
		{
			if ((AddCommandsEvent != null) &&
				(TxnEngineRC68Tool != null))
			{
				GUICommandRc68 cmdRc68 = TxnEngineRC68Tool.CreateRC68Command(key, name);
				if (cmdRc68 != null)
				{
					List<GUICommand> aCommands = new List<GUICommand>();
					aCommands.Add(cmdRc68);
					AddCommandsEvent(this, new AddCommandsEventArgs(aCommands));
				}
			}
		}

		/// <summary>
		/// The empty body skips both the base class handling and Control.OnResize, so the Resize
		/// event is not raised for this control.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
		}

		#endregion

		#region Initialization

		public override void Initialize()
		{
			m_txnEngine = TxnEngineRC68Tool;

			// init key list
			InitializeModelList();

			// InitializeModelList has already run, so the CurrentKeypadType setter below can find
			// the model's name in the combo.
			InitializeTxnEngine();
			InitializeCanvas();
			InitializePostPrjLoad();

			DisplayInitialPage();

			if (TxnEngineRC68Tool != null)
			{
				// Selecting the combo item raises SelectedValueChanged, but its handler writes
				// back only when the type differs, so this does not write back to the engine.
				CurrentKeypadType = TxnEngineRC68Tool.CurrentRc68Type;
				xtGroupCode.GroupCode = TxnEngineRC68Tool.DisplayGroupCode;
				UpdateCaption();
			}
		}

		protected override void InitializeTxnEngine()
		{
			base.InitializeTxnEngine();

			TxnEngineRC68Tool.GroupcodeChangedEvent += new CDETxnEngineRc68Remote.__Delegate_GroupcodeChangedEvent(m_txnEngRc68Tool_GroupcodeChangedEvent);
			TxnEngineRC68Tool.OverlayChangedEvent += new CDETxnEngineRc68Remote.__Delegate_OverlayChangedEvent(m_txnEngRc68Tool_OverlayChangedEvent);
		}

		/// <summary>
		/// A model combo item. ToString returns the keypad name, which the combo shows and
		/// FindStringExact matches against.
		/// </summary>
		private class TelvatoModel
		{
			private string m_name;

			private Rc68KeypadType m_eType;

			public TelvatoModel(Rc68KeypadType eType)
			{
				m_name = CDETxnEngineRc68Remote.GetRc68KeypadName(eType);
				m_eType = eType;
			}

			public string Name { get { return m_name; } }

			public override string ToString()
			{
				return Name;
			}

			public Rc68KeypadType KeypadType { get { return m_eType; } }
		}

		private Rc68KeypadType CurrentKeypadType
		{
			set
			{
				// see if there is a telvato model definition in the combo
				// that is the same as the keypad type, if so, set index to it
				TelvatoModel telvatoModel = new TelvatoModel(value);
				int iFind = cmbModel.FindStringExact(telvatoModel.ToString());
				// FindStringExact returns -1 when no item has the name, and then the selection is
				// left unchanged.
				if ((0 <= iFind) && (iFind <= cmbModel.Items.Count))
				{
					cmbModel.SelectedIndex = iFind;
				}
			}

			get
			{
				Rc68KeypadType rc68KeypadType = Rc68KeypadType.RC68_KEYPAD_NONE;

				TelvatoModel model = cmbModel.SelectedValue as TelvatoModel;
				if (model != null)
				{
					rc68KeypadType = model.KeypadType;
				}

				return rc68KeypadType;
			}
		}

		private void InitializeModelList()
		{
			//get a list of all the keypad models
			Rc68KeypadType[] aModels = (Rc68KeypadType[])Enum.GetValues(typeof(Rc68KeypadType));

			if (aModels != null)
			{
				cmbModel.SuspendLayout();
				cmbModel.Items.Clear();

				// add the named models to the model combo box to be displayed
				for (long i = 0; i < aModels.Length; ++i)
				{
					Rc68KeypadType rc68KeypadType = (Rc68KeypadType)aModels.GetValue(i);
					TelvatoModel model = new TelvatoModel(rc68KeypadType);
					// Keypad types whose name comes back empty are not added.
					if (model.Name != String.Empty)
					{
						cmbModel.Items.Add(model);
					}
				}

				cmbModel.ResumeLayout();
				// The handler is attached only after the list is filled, so the Clear and Add
				// calls above do not reach the engine.
				cmbModel.SelectedValueChanged += new System.EventHandler(this.cmbModel_SelectedValueChanged);
			}
		}

		#endregion

		#region Clean-up

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabOptions = new DevComponents.DotNetBar.TabItem(this.components);
			this.pnlOptionsTools = new System.Windows.Forms.Panel();
			this.grpOverlay = new System.Windows.Forms.GroupBox();
			this.lblOverlay = new System.Windows.Forms.Label();
			this.xtGroupCode = new SelvaRa.XTGroupCode();
			this.grpModel = new System.Windows.Forms.GroupBox();
			this.cmbModel = new System.Windows.Forms.ComboBox();
			this.btnDefault = new System.Windows.Forms.Button();
			this.tabRc68Remote = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabCtrl = new DevComponents.DotNetBar.TabStrip();
			this.cbExpansion = new System.Windows.Forms.ComboBox();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.pnlOptionsTools.SuspendLayout();
			this.grpOverlay.SuspendLayout();
			this.grpModel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_canvas
			// 
			this.m_canvas.Location = new System.Drawing.Point(-10, 37);
			this.m_canvas.Size = new System.Drawing.Size(212, 372);
			this.m_canvas.WorkRect = new System.Drawing.Rectangle(0, 0, 212, 372);
			// 
			// tabOptions
			// 
			this.tabOptions.AttachedControl = this.pnlOptionsTools;
			this.tabOptions.Name = "tabOptions";
			this.tabOptions.Text = "Options";
			// 
			// pnlOptionsTools
			// 
			this.pnlOptionsTools.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pnlOptionsTools.Controls.Add(this.grpOverlay);
			this.pnlOptionsTools.Controls.Add(this.xtGroupCode);
			this.pnlOptionsTools.Controls.Add(this.grpModel);
			this.pnlOptionsTools.Controls.Add(this.btnDefault);
			this.pnlOptionsTools.Location = new System.Drawing.Point(20, 37);
			this.pnlOptionsTools.Name = "pnlOptionsTools";
			this.pnlOptionsTools.Size = new System.Drawing.Size(152, 288);
			this.pnlOptionsTools.TabIndex = 3;
			this.pnlOptionsTools.Visible = false;
			// 
			// grpOverlay
			// 
			this.grpOverlay.Controls.Add(this.lblOverlay);
			this.grpOverlay.Location = new System.Drawing.Point(6, 96);
			this.grpOverlay.Name = "grpOverlay";
			this.grpOverlay.Size = new System.Drawing.Size(140, 72);
			this.grpOverlay.TabIndex = 1;
			this.grpOverlay.TabStop = false;
			this.grpOverlay.Text = "Overlay";
			// 
			// lblOverlay
			// 
			this.lblOverlay.BackColor = System.Drawing.SystemColors.Control;
			this.lblOverlay.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblOverlay.Location = new System.Drawing.Point(42, 24);
			this.lblOverlay.Name = "lblOverlay";
			this.lblOverlay.Size = new System.Drawing.Size(56, 24);
			this.lblOverlay.TabIndex = 0;
			this.lblOverlay.Text = "A";
			this.lblOverlay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// xtGroupCode
			// 
			this.xtGroupCode.Caption = "Group Code";
			this.xtGroupCode.GroupCode = ((uint)(0u));
			this.xtGroupCode.Location = new System.Drawing.Point(6, 8);
			this.xtGroupCode.Name = "xtGroupCode";
			this.xtGroupCode.Size = new System.Drawing.Size(140, 81);
			this.xtGroupCode.TabIndex = 0;
			this.xtGroupCode.GroupCodeChangedEvent += new SelvaRa.XTGroupCode.Delegate_GroupCode(this.xtGroupCode_GroupCodeChangedEvent);
			// 
			// grpModel
			// 
			this.grpModel.Controls.Add(this.cmbModel);
			this.grpModel.Location = new System.Drawing.Point(6, 176);
			this.grpModel.Name = "grpModel";
			this.grpModel.Size = new System.Drawing.Size(140, 72);
			this.grpModel.TabIndex = 1;
			this.grpModel.TabStop = false;
			this.grpModel.Text = "Telvato Model";
			// 
			// cmbModel
			// 
			this.cmbModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbModel.Location = new System.Drawing.Point(10, 31);
			this.cmbModel.Name = "cmbModel";
			this.cmbModel.Size = new System.Drawing.Size(120, 21);
			this.cmbModel.Sorted = true;
			this.cmbModel.TabIndex = 0;
			// 
			// btnDefault
			// 
			this.btnDefault.Location = new System.Drawing.Point(30, 256);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Size = new System.Drawing.Size(104, 24);
			this.btnDefault.TabIndex = 2;
			this.btnDefault.Text = "Default";
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			// 
			// tabRc68Remote
			// 
			this.tabRc68Remote.AttachedControl = this.m_canvas;
			this.tabRc68Remote.Name = "tabRc68Remote";
			this.tabRc68Remote.Text = "RC68 Remote";
			// 
			// tabCtrl
			// 
			this.tabCtrl.AutoSelectAttachedControl = true;
			this.tabCtrl.CanReorderTabs = true;
			this.tabCtrl.CloseButtonVisible = true;
			this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabCtrl.Location = new System.Drawing.Point(0, 0);
			this.tabCtrl.Name = "tabCtrl";
			this.tabCtrl.SelectedTab = this.tabRc68Remote;
			this.tabCtrl.Size = new System.Drawing.Size(193, 23);
			this.tabCtrl.Style = DevComponents.DotNetBar.eTabStripStyle.SimulatedTheme;
			this.tabCtrl.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Top;
			this.tabCtrl.TabIndex = 6;
			this.tabCtrl.Tabs.Add(this.tabRc68Remote);
			this.tabCtrl.Tabs.Add(this.tabOptions);
			this.tabCtrl.Text = "tabStrip1";
			this.tabCtrl.ThemeAware = true;
			// 
			// cbExpansion
			// 
			this.cbExpansion.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.cbExpansion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExpansion.FormattingEnabled = true;
			this.cbExpansion.Location = new System.Drawing.Point(16, 418);
			this.cbExpansion.Name = "cbExpansion";
			this.cbExpansion.Size = new System.Drawing.Size(79, 21);
			this.cbExpansion.TabIndex = 7;
			// 
			// btnGenerate
			// 
			this.btnGenerate.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnGenerate.Location = new System.Drawing.Point(101, 416);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.Size = new System.Drawing.Size(75, 23);
			this.btnGenerate.TabIndex = 8;
			this.btnGenerate.Text = "Generate";
			this.btnGenerate.UseVisualStyleBackColor = true;
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// Rc68Tool
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.tabCtrl);
			this.Controls.Add(this.btnGenerate);
			this.Controls.Add(this.cbExpansion);
			this.Controls.Add(this.pnlOptionsTools);
			this.Name = "Rc68Tool";
			this.Size = new System.Drawing.Size(193, 465);
			this.Load += new System.EventHandler(this.Rc68Tool_Load);
			this.Controls.SetChildIndex(this.pnlOptionsTools, 0);
			this.Controls.SetChildIndex(this.cbExpansion, 0);
			this.Controls.SetChildIndex(this.btnGenerate, 0);
			this.Controls.SetChildIndex(this.tabCtrl, 0);
			this.Controls.SetChildIndex(this.m_canvas, 0);
			this.pnlOptionsTools.ResumeLayout(false);
			this.grpOverlay.ResumeLayout(false);
			this.grpModel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Event Handlers

		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.TabItem tabOptions;
		private System.Windows.Forms.Panel pnlOptionsTools;
		private System.Windows.Forms.ComboBox cmbModel;
		private System.Windows.Forms.Button btnDefault;
		private SelvaRa.XTGroupCode xtGroupCode;
		private DevComponents.DotNetBar.TabStrip tabCtrl;


		private void Rc68Tool_Load(object sender, System.EventArgs e)
		{
			xtGroupCode.Text = "Group Code";
			// The control takes the full height of its parent's client area.
			Height = Parent.ClientSize.Height;
			Canvas.Location = new Point(0, BarHeights);
			// This loop adds the expansion numbers 0 through 255 as boxed uint values, and index 0
			// is then selected. That is what lets btnGenerate_Click cast SelectedItem straight to
			// uint.
			for (uint i = 0; i < 256; ++i)
			{
				this.cbExpansion.Items.Add(i);
			}
			this.cbExpansion.SelectedIndex = 0;
		}

		#endregion

		private void cmbModel_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (TxnEngineRC68Tool != null)
			{
				TelvatoModel telvatoModel = cmbModel.SelectedItem as TelvatoModel;
				if ((telvatoModel != null) && (TxnEngineRC68Tool.CurrentRc68Type != telvatoModel.KeypadType))
				{
					TxnEngineRC68Tool.CurrentRc68Type = telvatoModel.KeypadType;
					this.UpdateCaption();
				}
			}
		}

		private GroupBox grpOverlay;
		private Label lblOverlay;
		/// <summary>
		/// The overlay text from the engine replaces the label, and the canvas is brought to the
		/// front of its sibling controls.
		/// </summary>
		private void m_txnEngRc68Tool_OverlayChangedEvent(string overlay)
		{
			lblOverlay.Text = overlay;
			this.Canvas.BringToFront();
		}

		private GroupBox grpModel;
		private DevComponents.DotNetBar.TabItem tabRc68Remote;

		private void UpdateCaption()
		{
			if (TxnEngineRC68Tool != null)
			{
				// The group code is written in upper-case hex. For example, type name N and code
				// 26 give "N (Code Group 1A )".
				string caption = CDETxnEngineRc68Remote.GetRc68KeypadName(TxnEngineRC68Tool.CurrentRc68Type) +
					" (Code Group " + Convert.ToString(xtGroupCode.GroupCode, 16).ToUpper() + " )";
				this.Text = caption;
			}
		}

		private void m_txnEngRc68Tool_GroupcodeChangedEvent(uint groupCode)
		{
			// This handler carries engine changes to the editor. The equality check skips the
			// redundant set and caption refresh.
			if (groupCode != xtGroupCode.GroupCode)
			{
				xtGroupCode.GroupCode = groupCode;
				UpdateCaption();
			}
		}

		private void xtGroupCode_GroupCodeChangedEvent(uint code)
		{
			// This handler carries editor changes to the engine, writing only a value that differs
			// from the engine's.
			if ((TxnEngineRC68Tool != null) && (TxnEngineRC68Tool.DisplayGroupCode != code))
			{
				TxnEngineRC68Tool.DisplayGroupCode = code;
				UpdateCaption();
			}
		}

		private void btnDefault_Click(object sender, System.EventArgs e)
		{
			if (TxnEngineRC68Tool != null)
			{
				// The editor and caption are not updated here. They follow only through
				// m_txnEngRc68Tool_GroupcodeChangedEvent, if the engine raises it.
				TxnEngineRC68Tool.DisplayGroupCode = TxnEngineRC68Tool.GetDefaultDisplayGroupCode(TxnEngineRC68Tool.CurrentRc68Type);
			}
		}

		private ComboBox cbExpansion;
		private Button btnGenerate;
		/// <summary>
		/// The expansion number is passed as the key, under the fixed name "Telvato".
		/// </summary>
		private void btnGenerate_Click(object sender, EventArgs e)
		{
			uint iExpansion = (uint)cbExpansion.SelectedItem;
			AddRC68Code(iExpansion, "Telvato");
		}
	}
}
