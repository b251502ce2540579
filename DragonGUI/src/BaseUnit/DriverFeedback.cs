/*
 * Lets the user pick one of the feedback drivers supported by a GUIDriver, along with its RS232
 * target port and its frequency. UpdateDriverInfo fills the driver list and turns all three
 * selectors on or off. Choosing a driver stores it in m_feedbackDriver and shows its settings
 * through DisplayDriver. ApplyChanges writes CurrentFeedbackDriver to the GTL, together with the
 * chosen target index and frequency value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using telvato.marshal;
using telvato.BaseOptions;
using ManagedEnums = telvato.ManagedEnums;

namespace BaseUnit
{
	public class DriverFeedback : DriverBase
	{
		private System.Windows.Forms.Label lblFrequency;
		private System.Windows.Forms.ComboBox cmbFrequency;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.ComboBox cmbTarget;
		private System.Windows.Forms.Label lblFeedback;
		private System.Windows.Forms.ComboBox cmbFeedbackType;
		private System.ComponentModel.Container components = null;

		public DriverFeedback()
		{
			InitializeComponent();
		}

		/// <summary>
		/// cmbTarget's port names are added in InitializeComponent, so index 0 ("System Port")
		/// exists here; the frequency list is rebuilt on every call.
		/// </summary>
		public override void Initialize(GUIGTL GTL)
		{
			base.Initialize(GTL);
			cmbTarget.SelectedIndex = 0;
			PopulateFrequencyList();
		}

		/// <summary>
		/// A null driver only clears the list and leaves the enabled states as they were. An empty
		/// or null supported list disables all three selectors.
		/// </summary>
		public override void UpdateDriverInfo(GUIDriver driver)
		{
			cmbFeedbackType.BeginUpdate();
			cmbFeedbackType.Items.Clear();

			if (driver != null)
			{
				List<GUIFeedbackDriver> list = driver.SupportedFeedbackDrivers;

				if (list != null && list.Count > 0)
				{
					cmbFeedbackType.Items.AddRange(list.ToArray());					
					cmbFeedbackType.Enabled = true;
					cmbTarget.Enabled = true;
					cmbFrequency.Enabled = true;
				}
				else
				{
					cmbFeedbackType.Enabled = false;
					cmbTarget.Enabled = false;
					cmbFrequency.Enabled = false;
				}
			}
			cmbFeedbackType.EndUpdate();
		}

		private void PopulateFrequencyList()
		{
			ArrayList list = GUIFeedbackDriver.SupportedFrequencyValues;
			cmbFrequency.BeginUpdate();
			cmbFrequency.Items.Clear();
			cmbFrequency.Items.AddRange((object[])list.ToArray(typeof(object)));		
			cmbFrequency.EndUpdate();
			if (cmbFrequency.Items.Count > 0)
			{
				cmbFrequency.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The target's index in the port list is the Target value itself, so 0 selects "System
		/// Port" and 3 selects "Router Port 3". A frequency or driver text that FindString cannot
		/// match gives -1, which clears that selection. These assignments do not fire
		/// SelectionChangeCommitted, which is raised only for user changes.
		/// </summary>
		protected override void DisplayDriver(GUIFeedbackDriver feedbackDriver)
		{
			if (feedbackDriver != null)
			{
				GUITimeSetting timeSetting = new GUITimeSetting( (int)(feedbackDriver.Frequency) );
				
				cmbFrequency.SelectedIndex = cmbFrequency.FindString(timeSetting.ToString());
				cmbFeedbackType.SelectedIndex = cmbFeedbackType.FindString(feedbackDriver.ToString());
				cmbTarget.SelectedIndex = (int)(feedbackDriver.Target);
				cmbTarget.Enabled = (feedbackDriver.InputType == ManagedEnums.DriverInputType.RS232);
				cmbFrequency.Enabled = feedbackDriver.SupportFrequency;
			}

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFrequency = new System.Windows.Forms.Label();
			this.cmbFrequency = new System.Windows.Forms.ComboBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.cmbTarget = new System.Windows.Forms.ComboBox();
			this.lblFeedback = new System.Windows.Forms.Label();
			this.cmbFeedbackType = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lblFrequency
			// 
			this.lblFrequency.AutoSize = true;
			this.lblFrequency.Location = new System.Drawing.Point(67, 113);
			this.lblFrequency.Name = "lblFrequency";
			this.lblFrequency.Size = new System.Drawing.Size(57, 13);
			this.lblFrequency.TabIndex = 13;
			this.lblFrequency.Text = "Frequency";
			this.lblFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbFrequency
			// 
			this.cmbFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFrequency.Location = new System.Drawing.Point(12, 139);
			this.cmbFrequency.Name = "cmbFrequency";
			this.cmbFrequency.Size = new System.Drawing.Size(173, 21);
			this.cmbFrequency.TabIndex = 12;
			this.cmbFrequency.SelectionChangeCommitted += new System.EventHandler(this.properties_SelectionChangeCommitted);
			// 
			// lblTarget
			// 
			this.lblTarget.AutoSize = true;
			this.lblTarget.Location = new System.Drawing.Point(67, 60);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(62, 13);
			this.lblTarget.TabIndex = 11;
			this.lblTarget.Text = "RS232 Port";
			this.lblTarget.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbTarget
			// 
			this.cmbTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTarget.Items.AddRange(new object[] {
														   "System Port",
														   "Router Port 1",
														   "Router Port 2",
														   "Router Port 3",
														   "Router Port 4",
														   "Router Port 5",
														   "Router Port 6",
														   "Router Port 7",
														   "Router Port 8"});
			this.cmbTarget.Location = new System.Drawing.Point(12, 85);
			this.cmbTarget.Name = "cmbTarget";
			this.cmbTarget.Size = new System.Drawing.Size(173, 21);
			this.cmbTarget.TabIndex = 10;
			this.cmbTarget.SelectionChangeCommitted += new System.EventHandler(this.properties_SelectionChangeCommitted);
			// 
			// lblFeedback
			// 
			this.lblFeedback.AutoSize = true;
			this.lblFeedback.Location = new System.Drawing.Point(67, 7);
			this.lblFeedback.Name = "lblFeedback";
			this.lblFeedback.Size = new System.Drawing.Size(55, 13);
			this.lblFeedback.TabIndex = 9;
			this.lblFeedback.Text = "Feedback";
			this.lblFeedback.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbFeedbackType
			// 
			this.cmbFeedbackType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFeedbackType.Location = new System.Drawing.Point(12, 31);
			this.cmbFeedbackType.Name = "cmbFeedbackType";
			this.cmbFeedbackType.Size = new System.Drawing.Size(173, 21);
			this.cmbFeedbackType.TabIndex = 8;
			this.cmbFeedbackType.SelectionChangeCommitted += new System.EventHandler(this.cmbFeedbackType_SelectionChangeCommitted);
			// 
			// BaseDriverFeedback
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.lblFrequency);
			this.Controls.Add(this.cmbFrequency);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.cmbFeedbackType);
			this.Controls.Add(this.cmbTarget);
			this.Controls.Add(this.lblFeedback);
			this.Name = "BaseDriverFeedback";
			this.Size = new System.Drawing.Size(196, 166);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Base Driver Implementation

		public override void ApplyChanges(GUIGTL GTL)
		{
			if ((GTL != null))
			{
				GTL.FeedbackDriver = this.CurrentFeedbackDriver;

				// With no frequency selected, neither the target nor the frequency is written,
				// even though the driver was already assigned.
				if ((GTL.FeedbackDriver != null) && (cmbFrequency.SelectedIndex != -1))
				{
					GTL.FeedbackDriver.Target = (uint)(cmbTarget.SelectedIndex);
					GUITimeSetting timeSetting = cmbFrequency.Items[cmbFrequency.SelectedIndex] as GUITimeSetting;
					if (timeSetting != null)
					{
						GTL.FeedbackDriver.Frequency = (uint)(timeSetting.Value);
					}
				}
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The change event is raised before m_feedbackDriver is updated, so while it runs
		/// m_feedbackDriver still holds the previous selection. A negative index keeps the old
		/// driver, and that driver is redisplayed.
		/// </summary>
		private void cmbFeedbackType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			properties_SelectionChangeCommitted(sender, e);
			if (cmbFeedbackType.SelectedIndex >= 0)
			{
				m_feedbackDriver = cmbFeedbackType.Items[cmbFeedbackType.SelectedIndex] as GUIFeedbackDriver;
			}
			DisplayDriver(m_feedbackDriver);
		}

		private void properties_SelectionChangeCommitted(object sender, EventArgs e)
		{
			RaiseFeedbackDriverChangedEvent();
		}
		#endregion

	}
}
