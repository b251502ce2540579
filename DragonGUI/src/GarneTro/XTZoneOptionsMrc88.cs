/*
 * Extends the MRC zone options panel with an IR loopback check box and a preamp volume list filled
 * from every PreampVolumeType value. DisplayZone and SaveZoneState let the base class handle its
 * own fields first, then copy these two values between the controls and the zone's stored state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using telvato.ManagedEnums;
using ZenroRa;

namespace GarneTro
{
    /// <summary>
    /// Adds the preamp volume and IR loopback of each zone, kept only for states that are
    /// ZoneOptionsStateMrc88.
    /// </summary>
    public class XTZoneOptionsMrc88 : XTZoneOptionsMrc
    {
        private CheckBox chkIrLoopback;
        private Label lblPreampVolume;
        private ComboBox cmbPreampVolume;

        #region Designer generated code

        private void InitializeComponent()
        {
            this.chkIrLoopback = new System.Windows.Forms.CheckBox();
            this.lblPreampVolume = new System.Windows.Forms.Label();
            this.cmbPreampVolume = new System.Windows.Forms.ComboBox();
            this.pnlGrouping.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlGrouping
            // 
            this.pnlGrouping.Controls.Add(this.chkIrLoopback);
            this.pnlGrouping.Controls.Add(this.lblPreampVolume);
            this.pnlGrouping.Controls.Add(this.cmbPreampVolume);
            this.pnlGrouping.Size = new System.Drawing.Size(230, 170);
            // 
            // lblPreampVolume
            // 
            this.lblPreampVolume.AutoSize = true;
            this.lblPreampVolume.Location = new System.Drawing.Point(19, 112);
            this.lblPreampVolume.Name = "lblPreampVolume";
            this.lblPreampVolume.Text = "Preamp:";
            // 
            // cmbPreampVolume
            // 
            this.cmbPreampVolume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPreampVolume.Location = new System.Drawing.Point(91, 108);
            this.cmbPreampVolume.Name = "cmbPreampVolume";
            this.cmbPreampVolume.Size = new System.Drawing.Size(131, 21);
            this.cmbPreampVolume.TabIndex = 28;
            foreach (PreampVolumeType type in Enum.GetValues(typeof(PreampVolumeType)))
            {
                this.cmbPreampVolume.Items.Add(type);
            }
            // 
            // chkIrLoopback
            // 
            this.chkIrLoopback.AutoSize = true;
            this.chkIrLoopback.Location = new System.Drawing.Point(22, 138);
            this.chkIrLoopback.Name = "chkIrLoopback";
            this.chkIrLoopback.TabIndex = 29;
            this.chkIrLoopback.Text = "IR Loopback";
            // 
            // XTZoneOptionsMrc88
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "XTZoneOptionsMrc88";
            this.Size = new System.Drawing.Size(236, 210);
            this.pnlGrouping.ResumeLayout(false);
            this.pnlGrouping.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public XTZoneOptionsMrc88()
        {
            InitializeComponent();
        }

        public bool IrLoopbackEnabled
        {
            get
            {
                return chkIrLoopback.Checked;
            }
            set
            {
                chkIrLoopback.Checked = value;
            }
        }

        public PreampVolumeType PreampVolumeType
        {
            get
            {
                // With no selection SelectedItem is null, so the default enum value is returned
                // instead of a failed cast.
                return (cmbPreampVolume.SelectedItem is PreampVolumeType) ? (PreampVolumeType)cmbPreampVolume.SelectedItem : default(PreampVolumeType);
            }
            set
            {
                // The list holds boxed enum values, so a value matches its item by equality.
                cmbPreampVolume.SelectedItem = value;
            }
        }

        public override void DisplayZone(uint zone)
        {
            base.DisplayZone(zone);
            // States of the base type leave both controls at their last values.
            ZoneOptionsStateMrc88 panelZone = GetZoneState(zone) as ZoneOptionsStateMrc88;

            if (panelZone != null)
            {
                IrLoopbackEnabled = panelZone.IrLoopbackEnabled;
                PreampVolumeType = panelZone.PreampVolumeType;
            }
        }

        public override void SaveZoneState(uint zone)
        {
            base.SaveZoneState(zone);

            // Base-type states are skipped, so the controls' values are not stored for them.
            ZoneOptionsStateMrc88 panelZone = GetZoneState(zone) as ZoneOptionsStateMrc88;

            if (panelZone != null)
            {
                panelZone.IrLoopbackEnabled = IrLoopbackEnabled;
                panelZone.PreampVolumeType = PreampVolumeType;
            }
        }
    }
}
