/*
 * A WinForms control that edits where a command router sends its output: either the IR port, or RF
 * to a remote module chosen by network ID, with the checked list entries as numbered outputs.
 * Initialize must run before the control loads, because the Load handler reads Router and
 * CommandType to fill the radio buttons, ID picker and list. ApplyChanges writes the screen back
 * into the router. EnsureValidRFOutput keeps at least one output checked while RF is chosen,
 * unless the command type is DEFAULT_IR.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using telvato;
using telvato.marshal;
using telvato.ManagedEnums;

namespace XTXTR39
{
    public class XTRFIrCmdRouting : UserControl
    {
        public XTRFIrCmdRouting()
        {
            InitializeComponent();
        }

        GUIRFIrList m_RF2IRList;
        GUICommandRouter m_router;

        private System.ComponentModel.IContainer components;
        private GroupBox grpIrOutputType;
        private RadioButton optIr;
        private RadioButton OptRf;
        private GroupBox grpRFIrModule;
        private Label lblOutput;
        private ListView lstIrOutput;
        private SelvaRa.XTNameId nameId;

		public GUICommandRouter Router
		{
			get { return m_router; }
		}
		
		public CommandDataType CommandType
		{
			get { return m_eCmdType; }
		}
		
		private void XTRFIrCmdRouting_Load(object sender, EventArgs e)
		{
			UpdateDisplay(CommandType);
		}

        CommandDataType m_eCmdType = CommandDataType.AUDIO;
        /// <summary>
        /// The RF module list is only fetched when the engine is a CDETxnEngineXTR39. Otherwise
        /// m_RF2IRList stays null, CurrentRF2IR always returns null, and module names are never
        /// shown.
        /// </summary>
        public virtual void Initialize(CBaseTxnEngine txnEngine, GUICommandRouter router, CommandDataType eCmdType)
        {
            m_router = router;
            CDETxnEngineXTR39 xTxnEngine = txnEngine as CDETxnEngineXTR39;
            if (xTxnEngine != null)
            {
                m_RF2IRList = xTxnEngine.GetRFIrList();
            }
			nameId.MinID = GUIRFIr.MinNetworkId;
			nameId.MaxID = GUIRFIr.BroadCastId;
			
			m_eCmdType = eCmdType;
        }

		List<ListViewItem> GetCheckedListItems()
		{
            List<ListViewItem> lstCheckedItems = new List<ListViewItem>();
            foreach (ListViewItem item in lstIrOutput.Items)
            {
                if (item != null && item.Checked)
                {
                    lstCheckedItems.Add(item);
                }
            }
            return lstCheckedItems;
        }

        /// <summary>
        /// Looks up the module whose ID the picker currently shows. Returns null when there is no
        /// list or no module with that ID.
        /// </summary>
        GUIRFIr CurrentRF2IR
		{
			get 
            {
                GUIRFIr curRF2IR = null;
                if (m_RF2IRList != null)
                {
                    curRF2IR = m_RF2IRList.GetRFIr(nameId.CurrentID);
                }
                return curRF2IR;
            }
			set
            {
                if (value != null)
                {
                    nameId.CurrentID = value.NetworkId;
                }
            }
		}
		
		public void ApplyChanges()
        {
            if (Router != null)
            {
                // Clearing first stops outputs from an earlier apply from building up.
                Router.ClearOutputList();
                if (OptRf.Checked)
                {
                    Router.RoutingType = CmdRoutingOutputType.REMOTE_RF;
                    // With no module found for the picked ID, the system port falls back to 1.
                    Router.SystemPort = CurrentRF2IR == null ? 1 : CurrentRF2IR.NetworkId;
					List<ListViewItem> lstCheckedItems = GetCheckedListItems();
		            foreach (ListViewItem item in lstCheckedItems)
		            {
		            	// Outputs are 1-based list positions. For example, checking "2" and
		            	// "Blaster" adds outputs 2 and 5.
		            	Router.AddOutput((uint)lstIrOutput.Items.IndexOf(item) + 1);
		            }
                }
				else
				{
					Router.RoutingType = CmdRoutingOutputType.IR_PORT;
					// IR routing uses port 0 and leaves the output list empty.
					Router.SystemPort = 0;
                }
			}
        }
        
        private void UpdateIrOutputDisplay()
        {
			lstIrOutput.SelectedIndices.Clear();
            if (Router != null)
            {
                for (uint i = 0; i < Router.OutputCount; i++)
                {
                    // Reverses the numbering used by ApplyChanges: output 5 maps to index 4
                    // (Blaster). Output 0, or anything above 5, falls outside the list and is
                    // skipped.
                    int listIndex = (int)Router.GetOutput(i) - 1;
                    if (0 <= listIndex && listIndex < lstIrOutput.Items.Count)
                    {
                        ListViewItem item = lstIrOutput.Items[listIndex];
                        if (item != null)
                        {
                            item.Selected = true;
                            item.Checked = true;
                        }
                    }
                }
            }
        }
        
        private void UpdateDisplay(CommandDataType eCmdType)
        {
            if (Router != null)
            {
				if (eCmdType == CommandDataType.DEFAULT_IR)
                {
                    optIr.Enabled = false;
					lstIrOutput.Enabled = false;
				}
				else
				{
                    optIr.Enabled = true;
					lstIrOutput.Enabled = true;
				}				
            	if (Router.RoutingType == CmdRoutingOutputType.REMOTE_RF)
            	{
            		OptRf.Checked = true;
					grpRFIrModule.Enabled = true;
            		nameId.CurrentID = Router.SystemPort;
            	}
            	else
            	{
            		optIr.Checked = true;
					grpRFIrModule.Enabled = false;
					// For IR routing the picker is reset to ID 1, since no RF port is stored.
					nameId.CurrentID = 1;
				}				
                UpdateRF2IRName(CurrentRF2IR);
			}
            UpdateIrOutputDisplay();            
			// These two steps run even when there is no router.
			EnsureValidRFOutput();
        }

        /// <summary>
        /// Shared Click handler for both radio buttons. Only the RF choice needs an output check.
        /// </summary>
        private void OptRf_Click(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            if (radio != null)
            {
                if (radio == OptRf && radio.Checked)
                {
					grpRFIrModule.Enabled = true;
					EnsureValidRFOutput();
                    return;
                }
                else if (radio == optIr && radio.Checked)
                {
					grpRFIrModule.Enabled = false;
                    return;
                }

            }
        }
		
		void EnsureValidRFOutput()
		{
			if (OptRf.Checked && CommandType != CommandDataType.DEFAULT_IR)
			{
				List<ListViewItem> items = GetCheckedListItems();
				if (items == null || items.Count == 0)
				{
					// Items[0] exists because InitializeComponent always adds five items. Checking
					// it raises ItemChecked, which re-enters this method, but one item is then
					// checked, so it stops.
					ListViewItem item = lstIrOutput.Items[0];
					item.Checked = true;
				}
			}
		}

        private void lstIrOutput_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
			EnsureValidRFOutput();
		}
        
        void UpdateRF2IRName(GUIRFIr RF2IR)
        {
            if (RF2IR != null)
            {
				nameId.CurrentIDName = RF2IR.Name;
			}
		}
		
        /// <summary>
        /// Refreshes the module name whenever the picker's ID changes, if a module list is loaded.
        /// </summary>
        private void nameId_IDChangedEvent(object sender, SelvaRa.IDChangedArgs e)
        {
			if (m_RF2IRList != null)
			{
				UpdateRF2IRName(m_RF2IRList.GetRFIr(e.NewID));
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list items are added in the order 1, 2, 3, 4, Blaster, and their positions define
        /// the output numbers used by ApplyChanges.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewItem listItem1 = new ListViewItem("1");
            ListViewItem listItem2 = new ListViewItem("2");
            ListViewItem listItem3 = new ListViewItem("3");
            ListViewItem listItem4 = new ListViewItem("4");
            ListViewItem listItemBlaster = new ListViewItem("Blaster");
            this.grpIrOutputType = new GroupBox();
            this.OptRf = new RadioButton();
            this.optIr = new RadioButton();
            this.grpRFIrModule = new GroupBox();
            this.lstIrOutput = new ListView();
            this.lblOutput = new Label();
            this.nameId = new SelvaRa.XTNameId();
            this.grpIrOutputType.SuspendLayout();
            this.grpRFIrModule.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpIrOutputType
            // 
            this.grpIrOutputType.Controls.Add(this.OptRf);
            this.grpIrOutputType.Controls.Add(this.optIr);
            this.grpIrOutputType.Location = new System.Drawing.Point(19, 11);
            this.grpIrOutputType.Name = "grpIrOutputType";
            this.grpIrOutputType.Size = new System.Drawing.Size(219, 53);
            this.grpIrOutputType.TabIndex = 3;
            this.grpIrOutputType.TabStop = false;
            this.grpIrOutputType.Text = "Command Output Type";
            // 
            // OptRf
            // 
            this.OptRf.AutoSize = true;
            this.OptRf.Location = new System.Drawing.Point(135, 25);
            this.OptRf.Name = "OptRf";
            this.OptRf.Size = new System.Drawing.Size(39, 17);
            this.OptRf.TabIndex = 1;
            this.OptRf.TabStop = true;
            this.OptRf.Text = "RF";
            this.OptRf.UseVisualStyleBackColor = true;
            this.OptRf.Click += new EventHandler(this.OptRf_Click);
            // 
            // optIr
            // 
            this.optIr.AutoSize = true;
            this.optIr.Location = new System.Drawing.Point(45, 24);
            this.optIr.Name = "optIr";
            this.optIr.Size = new System.Drawing.Size(36, 17);
            this.optIr.TabIndex = 0;
            this.optIr.TabStop = true;
            this.optIr.Text = "IR";
            this.optIr.UseVisualStyleBackColor = true;
            this.optIr.Click += new EventHandler(this.OptRf_Click);
            // 
            // grpRFIrModule
            // 
            this.grpRFIrModule.Controls.Add(this.nameId);
            this.grpRFIrModule.Controls.Add(this.lstIrOutput);
            this.grpRFIrModule.Controls.Add(this.lblOutput);
            this.grpRFIrModule.Location = new System.Drawing.Point(19, 77);
            this.grpRFIrModule.Name = "grpRFIrModule";
            this.grpRFIrModule.Size = new System.Drawing.Size(219, 224);
            this.grpRFIrModule.TabIndex = 4;
            this.grpRFIrModule.TabStop = false;
            this.grpRFIrModule.Text = "RF2IR Module";
            // 
            // lstIrOutput
            // 
            this.lstIrOutput.Activation = ItemActivation.OneClick;
            this.lstIrOutput.CheckBoxes = true;
            listItem1.StateImageIndex = 0;
            listItem2.StateImageIndex = 0;
            listItem3.StateImageIndex = 0;
            listItem4.StateImageIndex = 0;
            listItemBlaster.StateImageIndex = 0;
            this.lstIrOutput.Items.AddRange(new ListViewItem[] {
                listItem1,
                listItem2,
                listItem3,
                listItem4,
                listItemBlaster});
            this.lstIrOutput.Location = new System.Drawing.Point(61, 118);
            this.lstIrOutput.Name = "lstIrOutput";
            this.lstIrOutput.ShowGroups = false;
            this.lstIrOutput.Size = new System.Drawing.Size(97, 95);
            this.lstIrOutput.TabIndex = 6;
            this.lstIrOutput.UseCompatibleStateImageBehavior = false;
            this.lstIrOutput.View = View.SmallIcon;
            this.lstIrOutput.ItemChecked += new ItemCheckedEventHandler(this.lstIrOutput_ItemChecked);
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(65, 94);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(89, 13);
            this.lblOutput.TabIndex = 5;
            this.lblOutput.Text = "Command Output";
            this.lblOutput.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nameId
            // 
            this.nameId.Anchor = AnchorStyles.None;
            this.nameId.CurrentID = 1;
            this.nameId.CurrentIDName = "";
            this.nameId.IDLabel = "Network ID:";
            this.nameId.Location = new System.Drawing.Point(6, 18);
            this.nameId.MaxID = 254;
            this.nameId.MinID = 1;
            this.nameId.Name = "nameId";
            this.nameId.ReadOnly = true;
            this.nameId.Size = new System.Drawing.Size(207, 63);
            this.nameId.TabIndex = 30;
            this.nameId.IDChangedEvent += new SelvaRa.XTNameId.Delegate_IDChanged(this.nameId_IDChangedEvent);
            // 
            // XTRFIrCmdRouting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grpRFIrModule);
            this.Controls.Add(this.grpIrOutputType);
            this.Name = "XTRFIrCmdRouting";
            this.Size = new System.Drawing.Size(257, 309);
            this.Load += new EventHandler(this.XTRFIrCmdRouting_Load);
            this.grpIrOutputType.ResumeLayout(false);
            this.grpIrOutputType.PerformLayout();
            this.grpRFIrModule.ResumeLayout(false);
            this.grpRFIrModule.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
