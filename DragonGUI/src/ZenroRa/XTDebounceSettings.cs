/*
 * Shows four debounce trackbars (range 1 to 5, starting at 3), each with a paired label, inside a
 * panel that is re-placed on every layout pass. Each control is tied to a sense number by the
 * digits after the underscore in its Name, so "trkDebounce_2" and "lblDebounce_2" both belong to
 * sense 2. ReadDebounceSettings copies values from a GUIOptionsMrc into the trackbars and
 * subscribes a ValueChanged handler that rewrites the paired label. SaveDebounceSettings writes
 * the current trackbar values back to the options object. Each call to ReadDebounceSettings adds
 * one more ValueChanged subscription per trackbar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalveRio;
using telvato.BaseOptions;

namespace ZenroRa
{
    public class XTDebounceSettings : UserControl
    {
        #region Private Data
        /// <summary>
        /// Holds all eight sense controls; every lookup and the read and save loops below enumerate
        /// only this panel's Controls, so a sense control placed elsewhere is never found.
        /// </summary>
        protected System.Windows.Forms.Panel pnlDebouncesettings;
        protected System.Windows.Forms.Label lblDebounce_4;
        /// <summary>
        /// Each trackbar's number suffix is its sense number, which GetDebounceSenseFromControl
        /// parses from the Name at runtime, so renaming a control changes which setting it reads
        /// and writes.
        /// </summary>
        protected System.Windows.Forms.TrackBar trkDebounce_4;
        protected System.Windows.Forms.Label lblDebounce_3;
        protected System.Windows.Forms.TrackBar trkDebounce_3;
        protected System.Windows.Forms.Label lblDebounce_2;
        protected System.Windows.Forms.TrackBar trkDebounce_2;
        protected System.Windows.Forms.Label lblDebounce_1;
        protected System.Windows.Forms.TrackBar trkDebounce_1;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructors and (Dis)Posers
        public XTDebounceSettings ( )
        {
            InitializeComponent ( );
        }

        /// <summary>
        /// The child controls belong to the Controls collection and are disposed by the base
        /// Control; only the designer container needs handling here.
        /// </summary>
        protected override void Dispose ( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose ( );
            }

            base.Dispose ( disposing );
        }
        #endregion


        #region Designer Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ( )
        {
            this.pnlDebouncesettings = new System.Windows.Forms.Panel();
            this.lblDebounce_4 = new System.Windows.Forms.Label();
            this.trkDebounce_4 = new System.Windows.Forms.TrackBar();
            this.lblDebounce_3 = new System.Windows.Forms.Label();
            this.trkDebounce_3 = new System.Windows.Forms.TrackBar();
            this.lblDebounce_2 = new System.Windows.Forms.Label();
            this.trkDebounce_2 = new System.Windows.Forms.TrackBar();
            this.lblDebounce_1 = new System.Windows.Forms.Label();
            this.trkDebounce_1 = new System.Windows.Forms.TrackBar();
            // Layout and trackbar initialization stay suspended while properties are set, and they
            // are resumed in reverse order at the end of this method.
            this.pnlDebouncesettings.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.trkDebounce_4 ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.trkDebounce_3 ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.trkDebounce_2 ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.trkDebounce_1 ) ).BeginInit();
            this.SuspendLayout();
            // 
            // pnlDebouncesettings
            // 
            this.pnlDebouncesettings.Controls.Add(this.lblDebounce_4);
            // The order of Add calls sets the enumeration order of the later foreach loops: label
            // 4, trackbar 4, label 3 and so on, so senses are read and saved from 4 down to 1.
            this.pnlDebouncesettings.Controls.Add(this.trkDebounce_4);
            this.pnlDebouncesettings.Controls.Add(this.lblDebounce_3);
            this.pnlDebouncesettings.Controls.Add(this.trkDebounce_3);
            this.pnlDebouncesettings.Controls.Add(this.lblDebounce_2);
            this.pnlDebouncesettings.Controls.Add(this.trkDebounce_2);
            this.pnlDebouncesettings.Controls.Add(this.lblDebounce_1);
            this.pnlDebouncesettings.Controls.Add(this.trkDebounce_1);
            this.pnlDebouncesettings.Location = new System.Drawing.Point(3, 3);
            this.pnlDebouncesettings.Name = "pnlDebouncesettings";
            this.pnlDebouncesettings.Size = new System.Drawing.Size(213, 176);
            this.pnlDebouncesettings.TabIndex = 26;
            // 
            // lblDebounce_4
            // 
            this.lblDebounce_4.AutoSize = true;
            this.lblDebounce_4.Location = new System.Drawing.Point(136, 94);
            this.lblDebounce_4.Name = "lblDebounce_4";
            this.lblDebounce_4.Size = new System.Drawing.Size(46, 13);
            this.lblDebounce_4.TabIndex = 8;
            this.lblDebounce_4.Text = "Sense 4";
            this.lblDebounce_4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkDebounce_4
            // 
            this.trkDebounce_4.LargeChange = 2;
            this.trkDebounce_4.Location = new System.Drawing.Point(109, 118);
            this.trkDebounce_4.Maximum = 5;
            this.trkDebounce_4.Minimum = 1;
            this.trkDebounce_4.Name = "trkDebounce_4";
            this.trkDebounce_4.Size = new System.Drawing.Size(100, 45);
            this.trkDebounce_4.TabIndex = 7;
            this.trkDebounce_4.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            // This is only the starting position. The label keeps its plain "Sense 4" text until
            // ReadDebounceSettings runs or the value changes.
            this.trkDebounce_4.Value = 3;
            // 
            // lblDebounce_3
            // 
            this.lblDebounce_3.AutoSize = true;
            this.lblDebounce_3.Location = new System.Drawing.Point(30, 94);
            this.lblDebounce_3.Name = "lblDebounce_3";
            this.lblDebounce_3.Size = new System.Drawing.Size(46, 13);
            this.lblDebounce_3.TabIndex = 6;
            this.lblDebounce_3.Text = "Sense 3";
            this.lblDebounce_3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkDebounce_3
            // 
            this.trkDebounce_3.LargeChange = 2;
            this.trkDebounce_3.Location = new System.Drawing.Point(3, 118);
            this.trkDebounce_3.Maximum = 5;
            this.trkDebounce_3.Minimum = 1;
            this.trkDebounce_3.Name = "trkDebounce_3";
            this.trkDebounce_3.Size = new System.Drawing.Size(100, 45);
            this.trkDebounce_3.TabIndex = 5;
            this.trkDebounce_3.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkDebounce_3.Value = 3;
            // 
            // lblDebounce_2
            // 
            this.lblDebounce_2.AutoSize = true;
            this.lblDebounce_2.Location = new System.Drawing.Point(136, 6);
            this.lblDebounce_2.Name = "lblDebounce_2";
            this.lblDebounce_2.Size = new System.Drawing.Size(46, 13);
            this.lblDebounce_2.TabIndex = 4;
            this.lblDebounce_2.Text = "Sense 2";
            this.lblDebounce_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkDebounce_2
            // 
            this.trkDebounce_2.LargeChange = 2;
            this.trkDebounce_2.Location = new System.Drawing.Point(109, 22);
            this.trkDebounce_2.Maximum = 5;
            this.trkDebounce_2.Minimum = 1;
            this.trkDebounce_2.Name = "trkDebounce_2";
            this.trkDebounce_2.Size = new System.Drawing.Size(100, 45);
            this.trkDebounce_2.TabIndex = 3;
            this.trkDebounce_2.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkDebounce_2.Value = 3;
            // 
            // lblDebounce_1
            // 
            this.lblDebounce_1.AutoSize = true;
            this.lblDebounce_1.Location = new System.Drawing.Point(30, 6);
            this.lblDebounce_1.Name = "lblDebounce_1";
            this.lblDebounce_1.Size = new System.Drawing.Size(46, 13);
            this.lblDebounce_1.TabIndex = 2;
            this.lblDebounce_1.Text = "Sense 1";
            this.lblDebounce_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkDebounce_1
            // 
            this.trkDebounce_1.LargeChange = 2;
            this.trkDebounce_1.Location = new System.Drawing.Point(3, 22);
            this.trkDebounce_1.Maximum = 5;
            this.trkDebounce_1.Minimum = 1;
            this.trkDebounce_1.Name = "trkDebounce_1";
            this.trkDebounce_1.Size = new System.Drawing.Size(100, 45);
            this.trkDebounce_1.TabIndex = 1;
            this.trkDebounce_1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkDebounce_1.Value = 3;
            // 
            // XTDebounceSettings
            // 
            this.Controls.Add(this.pnlDebouncesettings);
            this.Name = "XTDebounceSettings";
            this.Size = new System.Drawing.Size(224, 185);
            // Hooks the handler below so that the panel is placed again whenever this control lays
            // itself out, for example after a resize.
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.XTDebounceSettings_Layout);
            this.pnlDebouncesettings.ResumeLayout(false);
            this.pnlDebouncesettings.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.trkDebounce_4 ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.trkDebounce_3 ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.trkDebounce_2 ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.trkDebounce_1 ) ).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Layouts

        private void XTDebounceSettings_Layout(object sender, LayoutEventArgs e)
        {
            // Runs on every layout pass, so the panel's position is recomputed from this control's
            // current size.
            ControlUtilities.CenterControl(pnlDebouncesettings, this);
        }
        #endregion

        #region Private Methods
        ///<summary>
        ///Given a sense value, get its debounce label. 
        ///</summary>
        private Label GetDebounceLabel(uint sense)
        {
            // Stays null when no label in the panel carries the requested sense number.
            Label lblDebounce = null;
            bool found;

            foreach (Control control in pnlDebouncesettings.Controls)
            {
                // Only labels are considered, so trackbar 2 is never returned for sense 2 even
                // though its name parses to the same number.
                if(control is Label)
                {
                    found = false;

                    // The number alone is not enough, because a failed parse returns 0. Without
                    // the found check, a request for sense 0 would match any label whose name has
                    // no parsable suffix.
                    if (GetDebounceSenseFromControl(control, ref found) == sense)
                        if (found)
                        {
                            lblDebounce = control as Label;
                            break;
                        }
                }
            }

            return lblDebounce;
        }

        /// <summary>
        /// Splits the Name on '_' and parses only the second part. For "trkDebounce_3" the parts
        /// are "trkDebounce" and "3", so it returns 3 with found true, and "x_2_y" also gives 2. A
        /// name with no underscore, a suffix such as "ab", or a negative suffix such as "-1" all
        /// return 0 with found false.
        /// </summary>
        private uint GetDebounceSenseFromControl(Control control, ref bool found)
        {
            uint controlSenseValue = 0;

            found = false;

            // A null control returns 0 with found false.
            if (control != null)
            {
                string[] parts = control.Name.Split('_');

                if (parts != null && parts.Length > 1)
                {
                    try
                    {
                        // found is set only after the parse succeeds, so a FormatException or
                        // OverflowException leaves it false. Both are swallowed by the empty
                        // catch.
                        controlSenseValue = uint.Parse(parts[1]);

                        found = true;
                    }
                    catch
                    {
                    }
                }
            }

            return controlSenseValue;
        }

        /// <summary>
        ///Save the settings to the passed in options object. 
        /// </summary>
        /// <param name="optionsMrc">Write the settings to the passed in options object</param>
        public void SaveDebounceSettings(GUIOptionsMrc optionsMrc)
        {
            // With a null options object, nothing is written.
            if (optionsMrc != null)
            {
                TrackBar trackBar;
                bool found;
                uint canSenseValue;

                foreach (Control control in pnlDebouncesettings.Controls)
                {
                    // Labels give a null here and are skipped, so only trackbars are saved.
                    trackBar = control as TrackBar;

                    if (trackBar != null)
                    {
                        found = false;
                        canSenseValue = GetDebounceSenseFromControl(trackBar, ref found);

                        if (found)
                            optionsMrc.SetSenseDebounceSetting(canSenseValue, (uint)trackBar.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Loads each trackbar from the options object and attaches the label-updating handler.
        /// Every call adds another subscription, so after two calls each change rewrites the label
        /// twice. A null options object does nothing.
        /// </summary>
        public void ReadDebounceSettings(GUIOptionsMrc optionsMrc)
        {
            if (optionsMrc != null)
            {
                TrackBar trackBar;
                bool found;
                uint canSenseValue;
                uint debounceValue;

                foreach (Control control in pnlDebouncesettings.Controls)
                {
                    trackBar = control as TrackBar;

                    if (trackBar != null)
                    {
                        found = false;
                        canSenseValue = GetDebounceSenseFromControl(trackBar, ref found);

                        if (found)
                        {
                            //Handle the track bar's onchange event. 
                            trackBar.ValueChanged += new System.EventHandler(trkDebounce_ValueChanged);
                            // This is a uint and is cast to int for the comparison below. A stored
                            // value of 5 becomes 5, but a value above int.MaxValue becomes
                            // negative.
                            debounceValue = optionsMrc.GetSenseDebounceSetting(canSenseValue);

                            //If the track bar does not have the current debounce setting, set it, and onchange
                            //will fire. Otherwise, manually fire the onchange to display the current debounce
                            //setting. 
                            if((int)debounceValue != trackBar.Value)
                                trackBar.Value = (int)debounceValue;
                            else
                                trkDebounce_ValueChanged(trackBar, new EventArgs());
                        }
                    }
                }
            }
        }
        #endregion

        #region OnChange Events
        /// <summary>
        /// Rewrites the label paired with the trackbar that changed. Moving trkDebounce_2 to 5
        /// makes lblDebounce_2 read "Sense 2 - ( 5 )".
        /// </summary>
        private void trkDebounce_ValueChanged(object sender, EventArgs e)
        {
            // The handler is also called directly from ReadDebounceSettings, so sender is always
            // the trackbar and never the control itself.
            TrackBar trackBar = sender as TrackBar;

            if (trackBar != null)
            {
                bool found = false;

                uint canSenseValue = GetDebounceSenseFromControl(trackBar, ref found);

                if (found)
                {
                    Label debounceLabel = GetDebounceLabel(canSenseValue);

                    // When no label shares the trackbar's number, the change is not displayed.
                    if (debounceLabel != null)
                        debounceLabel.Text = "Sense " + canSenseValue.ToString() + " - ( " + trackBar.Value.ToString() + " )";
                }
            }
        }
        #endregion

        #region Properties
        ///<summary>
        ///Given a sense value, get its debounce trackbar. 
        ///</summary>
        private TrackBar GetDebounceTrackBar(uint sense)
        {
            TrackBar trkDebounce = null;
            bool found;

            foreach (Control control in pnlDebouncesettings.Controls)
            {
                if (control is TrackBar)
                {
                    found = false;
                    // As in GetDebounceLabel, found guards against a failed parse matching a
                    // request for sense 0.
                    if (GetDebounceSenseFromControl(control, ref found) == sense)
                        if (found)
                        {
                            trkDebounce = control as TrackBar;
                            break;
                        }
                }
            }

            return trkDebounce;
        }
        #endregion
    }
}
