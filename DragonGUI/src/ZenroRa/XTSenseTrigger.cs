/*
 * A user control for one sense input, showing On and Off buttons for current and for video in a
 * group box titled with the sense number. TriggerType maps the checked button to a
 * SenseTriggerType and back. When any button changes state and a GUISenseTrigger is attached, the
 * current trigger type is written into that object and ItemsClickEvent is raised with it.
 * Selection by the base class bolds the group title, and unselecting clears every button.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using telvato;
using telvato.marshal;
using telvato.ManagedEnums;
using GUICommon;
using SelvaRa;

namespace ZenroRa
{
	public class XTSenseTrigger : XTMutualExclusive
	{
		#region Members
		private System.Windows.Forms.GroupBox grpSenseTrigger;
		private System.Windows.Forms.Label lblVideo;
		private System.Windows.Forms.Label lblCurrent;
		private System.Windows.Forms.RadioButton optVideoOff;
		private System.Windows.Forms.RadioButton optVideoOn;
		private System.Windows.Forms.RadioButton optCurrentOff;
		private System.Windows.Forms.RadioButton optCurrentOn;
		private telvato.CDETxnEngine m_projectTxnEngine;
		private GUISenseTrigger m_senseOject;
		private uint m_sense;
		private ItemsClickDelegate m_itemClicked;

		#endregion

		#region Properties
		public CDETxnEngine ProjectTxnEngine
		{
			set { m_projectTxnEngine = value; }
			get { return m_projectTxnEngine; }
		}

		public event ItemsClickDelegate ItemsClickEvent
		{
			add { m_itemClicked += value; }
			remove { m_itemClicked -= value; }
		}
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public XTSenseTrigger()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so the control starts unbolded with no button
			// checked, overriding the designer's checked Video On; no SenseObject is attached yet,
			// so nothing is raised.
			UnSelectControl();
		}

		public bool IsSelected
		{
			get { return Selected; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}

				if ( null != m_senseOject )
				{
					m_senseOject = null;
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
			this.grpSenseTrigger = new System.Windows.Forms.GroupBox();
			this.optCurrentOn = new System.Windows.Forms.RadioButton();
			this.optCurrentOff = new System.Windows.Forms.RadioButton();
			this.optVideoOff = new System.Windows.Forms.RadioButton();
			this.optVideoOn = new System.Windows.Forms.RadioButton();
			this.lblCurrent = new System.Windows.Forms.Label();
			this.lblVideo = new System.Windows.Forms.Label();
			this.grpSenseTrigger.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSenseTrigger
			// 
			this.grpSenseTrigger.Controls.Add(this.optCurrentOn);
			this.grpSenseTrigger.Controls.Add(this.optCurrentOff);
			this.grpSenseTrigger.Controls.Add(this.optVideoOff);
			this.grpSenseTrigger.Controls.Add(this.optVideoOn);
			this.grpSenseTrigger.Controls.Add(this.lblCurrent);
			this.grpSenseTrigger.Controls.Add(this.lblVideo);
			this.grpSenseTrigger.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpSenseTrigger.Location = new System.Drawing.Point(0, 0);
			this.grpSenseTrigger.Name = "grpSenseTrigger";
			this.grpSenseTrigger.Size = new System.Drawing.Size(96, 116);
			this.grpSenseTrigger.TabIndex = 0;
			this.grpSenseTrigger.TabStop = false;
			this.grpSenseTrigger.Text = "Sense 1";
			// 
			// optCurrentOn
			// 
			this.optCurrentOn.Appearance = System.Windows.Forms.Appearance.Button;
			this.optCurrentOn.CausesValidation = false;
			this.optCurrentOn.Location = new System.Drawing.Point(12, 38);
			this.optCurrentOn.Name = "optCurrentOn";
			this.optCurrentOn.Size = new System.Drawing.Size(32, 24);
			this.optCurrentOn.TabIndex = 7;
			this.optCurrentOn.Text = "On";
			this.optCurrentOn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.optCurrentOn.CheckedChanged += new System.EventHandler(this.optSenseStatus_CheckedChanged);
			// 
			// optCurrentOff
			// 
			this.optCurrentOff.Appearance = System.Windows.Forms.Appearance.Button;
			this.optCurrentOff.CausesValidation = false;
			this.optCurrentOff.Location = new System.Drawing.Point(49, 38);
			this.optCurrentOff.Name = "optCurrentOff";
			this.optCurrentOff.Size = new System.Drawing.Size(32, 24);
			this.optCurrentOff.TabIndex = 6;
			this.optCurrentOff.Text = "Off";
			this.optCurrentOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.optCurrentOff.CheckedChanged += new System.EventHandler(this.optSenseStatus_CheckedChanged);
			// 
			// optVideoOff
			// 
			this.optVideoOff.Appearance = System.Windows.Forms.Appearance.Button;
			this.optVideoOff.CausesValidation = false;
			this.optVideoOff.Location = new System.Drawing.Point(49, 90);
			this.optVideoOff.Name = "optVideoOff";
			this.optVideoOff.Size = new System.Drawing.Size(32, 24);
			this.optVideoOff.TabIndex = 4;
			this.optVideoOff.Text = "Off";
			this.optVideoOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.optVideoOff.CheckedChanged += new System.EventHandler(this.optSenseStatus_CheckedChanged);
			// 
			// optVideoOn
			// 
			this.optVideoOn.Appearance = System.Windows.Forms.Appearance.Button;
			this.optVideoOn.CausesValidation = false;
			this.optVideoOn.Checked = true;
			this.optVideoOn.Location = new System.Drawing.Point(12, 90);
			this.optVideoOn.Name = "optVideoOn";
			this.optVideoOn.Size = new System.Drawing.Size(32, 24);
			this.optVideoOn.TabIndex = 3;
			this.optVideoOn.TabStop = true;
			this.optVideoOn.Text = "On";
			this.optVideoOn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.optVideoOn.CheckedChanged += new System.EventHandler(this.optSenseStatus_CheckedChanged);
			// 
			// lblCurrent
			// 
			this.lblCurrent.Location = new System.Drawing.Point(12, 18);
			this.lblCurrent.Name = "lblCurrent";
			this.lblCurrent.Size = new System.Drawing.Size(72, 16);
			this.lblCurrent.TabIndex = 1;
			this.lblCurrent.Text = "Current:";
			this.lblCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblVideo
			// 
			this.lblVideo.Location = new System.Drawing.Point(12, 72);
			this.lblVideo.Name = "lblVideo";
			this.lblVideo.Size = new System.Drawing.Size(72, 16);
			this.lblVideo.TabIndex = 0;
			this.lblVideo.Text = "Video:";
			this.lblVideo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// XTSenseTrigger
			// 
			this.Controls.Add(this.grpSenseTrigger);
			this.Name = "XTSenseTrigger";
			this.Size = new System.Drawing.Size(96, 116);
			this.grpSenseTrigger.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		public telvato.marshal.GUISenseTrigger SenseObject
		{
			set { m_senseOject = value; }
			get { return m_senseOject; }
		}
		public uint Sense
		{
			get
			{
				return m_sense;
			}
			set
			{
				m_sense = value;
				// For example, setting Sense to 3 titles the group "Sense 3".
				grpSenseTrigger.Text = "Sense " + m_sense;
			}
		}

		/// <summary>
		/// All four buttons share one group box, so checking one unchecks the others. The getter
		/// tests them in the order Current On, Current Off, Video On, Video Off, and gives NONE
		/// when none is checked.
		/// </summary>
		public SenseTriggerType TriggerType
		{
			get
			{
				SenseTriggerType type = SenseTriggerType.SENSE_TRIGGER_NONE;
				if ( true == this.optCurrentOn.Checked )
				{
					type = SenseTriggerType.SENSE_TRIGGER_CURRENT_ON;
				}
				else if ( true == this.optCurrentOff.Checked )
				{
					type = SenseTriggerType.SENSE_TRIGGER_CURRENT_OFF;
				}
				else if ( true == this.optVideoOn.Checked )
				{
					type = SenseTriggerType.SENSE_TRIGGER_VIDEO_ON;
				}
				else if ( true == this.optVideoOff.Checked )
				{
					type = SenseTriggerType.SENSE_TRIGGER_VIDEO_OFF;
				}
				return type;
			}
			set
			{
				// Values other than the five cases leave the buttons as they are. Each button
				// whose state changes fires the change handler, so with a SenseObject attached
				// this setter also raises ItemsClickEvent.
				switch ( value )
				{
					case SenseTriggerType.SENSE_TRIGGER_CURRENT_ON :
					{
						this.optCurrentOn.Checked = true;
						break;
					}
					case SenseTriggerType.SENSE_TRIGGER_CURRENT_OFF :
					{
						this.optCurrentOff.Checked = true;
						break;
					}
					case SenseTriggerType.SENSE_TRIGGER_VIDEO_ON :
					{
						this.optVideoOn.Checked = true;
						break;
					}
					case SenseTriggerType.SENSE_TRIGGER_VIDEO_OFF :
					{
						this.optVideoOff.Checked = true;
						break;
					}
					case SenseTriggerType.SENSE_TRIGGER_NONE :
					{
						this.optCurrentOn.Checked = false;
						this.optCurrentOff.Checked = false;
						this.optVideoOn.Checked = false;
						this.optVideoOff.Checked = false;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Disabling a sense type also unchecks its two buttons, so TriggerType can no longer
		/// report that type; enabling restores no earlier choice. Other SenseType values are
		/// ignored.
		/// </summary>
		public void EnableSenseType( SenseType eType, bool enable )
		{
			switch ( eType )
			{
				case SenseType.SENSE_TYPE_CURRENT :
				{
					this.optCurrentOn.Enabled = enable;
					this.optCurrentOff.Enabled = enable;
					if ( false == enable )
					{
						this.optCurrentOn.Checked = false;
						this.optCurrentOff.Checked = false;
					}
					break;
				}
				case SenseType.SENSE_TYPE_VIDEO :
				{
					this.optVideoOff.Enabled = enable;
					this.optVideoOn.Enabled = enable;
					if ( false == enable )
					{
						this.optVideoOff.Checked = false;
						this.optVideoOn.Checked = false;
					}
					break;
				}
			}
		}
		#endregion
		/// <summary>
		/// Shared by all four buttons. Checking one button unchecks its sibling, and both changes
		/// land here, so one click can raise ItemsClickEvent twice. The event carries a one-item
		/// list holding the sense object.
		/// </summary>
		private void optSenseStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( null != SenseObject )
			{
				SenseObject.TriggerType = TriggerType;
				List<GUIBase> objectList = new List<GUIBase>();
				objectList.Add( SenseObject );
				if( m_itemClicked != null )
					m_itemClicked( this, new ItemClickEventArgs( objectList, typeof( GUISenseTrigger ), null ) );
			}
		}

		#region Overridden
		protected override void SelectControl()
		{
			// The font is rebuilt with only the style changed, keeping family and size.
			grpSenseTrigger.Font = new System.Drawing.Font( grpSenseTrigger.Font.FontFamily.Name, grpSenseTrigger.Font.Size, System.Drawing.FontStyle.Bold );
		}
		protected override void UnSelectControl()
		{
			grpSenseTrigger.Font = new System.Drawing.Font( grpSenseTrigger.Font.FontFamily.Name, grpSenseTrigger.Font.Size, System.Drawing.FontStyle.Regular );
			// With a SenseObject attached, each cleared button fires the change handler.
			optCurrentOff.Checked = false;
			optCurrentOn.Checked = false;
			optVideoOn.Checked = false;
			optVideoOff.Checked = false;
		}
		#endregion
	}
}
