/*
 * A derived zone options control that adds primary and secondary keypad contrast sliders, each
 * limited to 28 through 44. DisplayZone and SaveZoneState call the base versions first to handle
 * the name and group code, then move contrast values between the sliders and the state. Its
 * InitializeComponent runs after the base constructor's, resizes the inherited controls and adds
 * the slider group to the inherited panel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenroRa
{
    /// <summary>
    /// Adds primary and secondary keypad contrast, kept only for states that are
    /// ZoneOptionsStateMrc44.
    /// </summary>
    public class XTZoneOptionsMrc44 : XTZoneOptionsMrc
    {
        private IContainer components;

        private GroupBox grpKeypadContrast;
        private Label lblSecondaryKeypad;
        private TrackBar trkSecondaryContrast;
        private Label lblPrimaryKeypad;
        private TrackBar trkPrimaryContrast;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            this.grpKeypadContrast = new System.Windows.Forms.GroupBox();
            this.lblSecondaryKeypad = new System.Windows.Forms.Label();
            this.trkSecondaryContrast = new System.Windows.Forms.TrackBar();
            this.lblPrimaryKeypad = new System.Windows.Forms.Label();
            this.trkPrimaryContrast = new System.Windows.Forms.TrackBar();
            this.pnlGrouping.SuspendLayout();
            this.grpKeypadContrast.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkSecondaryContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPrimaryContrast)).BeginInit();
            this.SuspendLayout();
            // 
            // xtMrcZones
            // 
            this.xtMrcZones.Size = new System.Drawing.Size(311, 27);
            // 
            // xtGroupCode
            // 
            this.xtGroupCode.Location = new System.Drawing.Point(9, 34);
            this.xtGroupCode.Size = new System.Drawing.Size(273, 71);
            // 
            // pnlGrouping
            // 
            this.pnlGrouping.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlGrouping.Controls.Add(this.grpKeypadContrast);
            this.pnlGrouping.Location = new System.Drawing.Point(8, 29);
            this.pnlGrouping.Size = new System.Drawing.Size(294, 296);
            this.pnlGrouping.Controls.SetChildIndex(this.txtZoneName, 0);
            this.pnlGrouping.Controls.SetChildIndex(this.lblZoneName, 0);
            this.pnlGrouping.Controls.SetChildIndex(this.xtGroupCode, 0);
            this.pnlGrouping.Controls.SetChildIndex(this.grpKeypadContrast, 0);
            // 
            // txtZoneName
            // 
            this.txtZoneName.Size = new System.Drawing.Size(189, 20);
            // 
            // grpKeypadContrast
            // 
            this.grpKeypadContrast.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpKeypadContrast.Controls.Add(this.lblSecondaryKeypad);
            this.grpKeypadContrast.Controls.Add(this.trkSecondaryContrast);
            this.grpKeypadContrast.Controls.Add(this.lblPrimaryKeypad);
            this.grpKeypadContrast.Controls.Add(this.trkPrimaryContrast);
            this.grpKeypadContrast.Location = new System.Drawing.Point(9, 111);
            this.grpKeypadContrast.Name = "grpKeypadContrast";
            this.grpKeypadContrast.Size = new System.Drawing.Size(271, 176);
            this.grpKeypadContrast.TabIndex = 27;
            this.grpKeypadContrast.TabStop = false;
            this.grpKeypadContrast.Text = "Keypad Display Contrast";
            // 
            // lblSecondaryKeypad
            // 
            this.lblSecondaryKeypad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSecondaryKeypad.Location = new System.Drawing.Point(20, 91);
            this.lblSecondaryKeypad.Name = "lblSecondaryKeypad";
            this.lblSecondaryKeypad.Size = new System.Drawing.Size(231, 18);
            this.lblSecondaryKeypad.TabIndex = 3;
            this.lblSecondaryKeypad.Text = "Secondary Keypad";
            this.lblSecondaryKeypad.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkSecondaryContrast
            // 
            this.trkSecondaryContrast.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkSecondaryContrast.AutoSize = false;
            this.trkSecondaryContrast.Location = new System.Drawing.Point(20, 113);
            this.trkSecondaryContrast.Maximum = 44;
            this.trkSecondaryContrast.Minimum = 28;
            this.trkSecondaryContrast.Name = "trkSecondaryContrast";
            this.trkSecondaryContrast.Size = new System.Drawing.Size(231, 46);
            this.trkSecondaryContrast.TabIndex = 2;
            this.trkSecondaryContrast.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trkSecondaryContrast.Value = 28;
            // 
            // lblPrimaryKeypad
            // 
            this.lblPrimaryKeypad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrimaryKeypad.Location = new System.Drawing.Point(20, 18);
            this.lblPrimaryKeypad.Name = "lblPrimaryKeypad";
            this.lblPrimaryKeypad.Size = new System.Drawing.Size(231, 18);
            this.lblPrimaryKeypad.TabIndex = 1;
            this.lblPrimaryKeypad.Text = "Primary Keypad";
            this.lblPrimaryKeypad.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkPrimaryContrast
            // 
            this.trkPrimaryContrast.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkPrimaryContrast.AutoSize = false;
            this.trkPrimaryContrast.Location = new System.Drawing.Point(20, 40);
            this.trkPrimaryContrast.Maximum = 44;
            this.trkPrimaryContrast.Minimum = 28;
            this.trkPrimaryContrast.Name = "trkPrimaryContrast";
            this.trkPrimaryContrast.Size = new System.Drawing.Size(231, 46);
            this.trkPrimaryContrast.TabIndex = 0;
            this.trkPrimaryContrast.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trkPrimaryContrast.Value = 28;
            // 
            // XTZoneOptionsMrc44
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "XTZoneOptionsMrc44";
            this.Size = new System.Drawing.Size(311, 335);
            this.pnlGrouping.ResumeLayout(false);
            this.pnlGrouping.PerformLayout();
            this.grpKeypadContrast.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trkSecondaryContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPrimaryContrast)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public XTZoneOptionsMrc44()
        {
            // The base constructor has already run its own InitializeComponent, so pnlGrouping,
            // xtMrcZones and the other inherited controls exist when this call resizes them and
            // adds the contrast group.
            InitializeComponent();
        }

        public override void DisplayZone(uint zone)
        {
            base.DisplayZone(zone);
            // States of the base type leave both sliders at their last values.
            ZoneOptionsStateMrc44 panelZone = GetZoneState(zone) as ZoneOptionsStateMrc44;

            if (panelZone != null)
            {
                // A TrackBar throws if Value is outside Minimum to Maximum, so stored contrast
                // must lie within 28 to 44.
                CurrentPrimaryKeypadContrast = panelZone.PrimaryKeypadContrast;
                CurrentSecondaryKeypadContrast = panelZone.SecondaryKeypadContrast;
            }
        }

        /// <summary>
        /// Converts between the slider's int value and the state's uint field.
        /// </summary>
        private uint CurrentPrimaryKeypadContrast
        {
            get
            {
                // The slider stays within 28 to 44, so the cast never sees a negative value.
                return (uint)trkPrimaryContrast.Value;
            }
            set
            {
                trkPrimaryContrast.Value = (int)value;
            }
        }

        private uint CurrentSecondaryKeypadContrast
        {
            get
            {
                return (uint)trkSecondaryContrast.Value;
            }
            set
            {
                trkSecondaryContrast.Value = (int)value;
            }
        }

        /// <summary>
        /// The base call saves the name and group code first. For a state of the base type, the
        /// slider values are dropped. For example, saving zone 3 with the primary slider at 35
        /// stores 35 in that zone's PrimaryKeypadContrast.
        /// </summary>
        public override void SaveZoneState(uint zone)
        {
            base.SaveZoneState(zone);

            ZoneOptionsStateMrc44 panelZone = GetZoneState(zone) as ZoneOptionsStateMrc44;

            if (panelZone != null)
            {
                panelZone.PrimaryKeypadContrast = CurrentPrimaryKeypadContrast;
                panelZone.SecondaryKeypadContrast = CurrentSecondaryKeypadContrast;
            }
        }
    }
}
