/*
 * Presents a paging configuration editor as a WinForms user control: an Enabled checkbox,
 * drop-downs for control source, A/V audio source and page duration, Audio versus Audio-and-Video
 * switch-type radio buttons, and sixteen per-zone action drop-downs. ReadOptions fills every list
 * and then pushes the values from a GUIPagingOptions object into the controls, and SaveOptions
 * reads the controls back into such an object. Each list holds small private wrapper objects whose
 * ToString text is both the displayed label and the key used to find an item again. Changing the
 * audio source reshapes the other controls: the external source removes the switch types and
 * narrows zone actions to None and Mute Only, and the music server allows audio switching only.
 * ExpandedSystem and PagingEnabled together decide whether zones 9 to 16 can be edited.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using telvato.BaseOptions;
using telvato.ManagedEnums;

namespace GarneTro
{
	public class XTPagingOptionsMrc88 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Holds every option except the Enabled checkbox, so disabling this one panel greys out
		/// the whole editor at once.
		/// </summary>
		private System.Windows.Forms.Panel pnlPagingOptions;
		private System.Windows.Forms.GroupBox grpPagingSource;
		private System.Windows.Forms.ComboBox cmbPagingSource;
		private System.Windows.Forms.GroupBox grpPagingLength;
		private System.Windows.Forms.ComboBox cmbPagingLength;
		private System.Windows.Forms.GroupBox grpPagingSwitchType;
		private System.Windows.Forms.RadioButton optPagingSwitchAudio;
		private System.Windows.Forms.RadioButton optPagingSwitchAudioVideo;
		private System.Windows.Forms.GroupBox grpPagingControlSource;
		private System.Windows.Forms.ComboBox cmbPagingControlSource;
		private System.Windows.Forms.GroupBox grpPagingZone;
		/// <summary>
		/// Holds the drop-downs and labels for zones 1 to 8, which stay editable whenever paging is
		/// enabled.
		/// </summary>
		private System.Windows.Forms.Panel pnlPrimaryPagingZones;
		private System.Windows.Forms.ComboBox cmbPagingZone6;
		private System.Windows.Forms.ComboBox cmbPagingZone4;
		private System.Windows.Forms.ComboBox cmbPagingZone7;
		private System.Windows.Forms.Label lblPagingZone7;
		private System.Windows.Forms.ComboBox cmbPagingZone5;
		private System.Windows.Forms.Label lblPagingZone5;
		private System.Windows.Forms.Label lblPagingZone1;
		private System.Windows.Forms.Label lblPagingZone2;
		private System.Windows.Forms.ComboBox cmbPagingZone8;
		private System.Windows.Forms.Label lblPagingZone3;
		private System.Windows.Forms.ComboBox cmbPagingZone3;
		private System.Windows.Forms.ComboBox cmbPagingZone2;
		private System.Windows.Forms.ComboBox cmbPagingZone1;
		private System.Windows.Forms.Label lblPagingZone8;
		private System.Windows.Forms.Label lblPagingZone6;
		private System.Windows.Forms.Label lblPagingZone4;
		/// <summary>
		/// Holds zones 9 to 16, which are editable only on an expanded system.
		/// </summary>
		private System.Windows.Forms.Panel pnlSecondaryPagingZones;
		private System.Windows.Forms.ComboBox cmbPagingZone12;
		private System.Windows.Forms.ComboBox cmbPagingZone14;
		private System.Windows.Forms.ComboBox cmbPagingZone13;
		private System.Windows.Forms.Label lblPagingZone14;
		private System.Windows.Forms.ComboBox cmbPagingZone15;
		private System.Windows.Forms.Label lblPagingZone12;
		private System.Windows.Forms.ComboBox cmbPagingZone11;
		private System.Windows.Forms.Label lblPagingZone15;
		private System.Windows.Forms.ComboBox cmbPagingZone16;
		private System.Windows.Forms.Label lblPagingZone16;
		private System.Windows.Forms.Label lblPagingZone9;
		private System.Windows.Forms.Label lblPagingZone10;
		private System.Windows.Forms.ComboBox cmbPagingZone9;
		private System.Windows.Forms.Label lblPagingZone13;
		private System.Windows.Forms.ComboBox cmbPagingZone10;
		private System.Windows.Forms.Label lblPagingZone11;
		private System.Windows.Forms.CheckBox chkPagingEnabled;

	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	/// <summary>
	/// Backing value for ExpandedSystem; it decides whether the secondary zone panel is enabled and
	/// whether zones 9 to 16 are forced to None.
	/// </summary>
	private bool m_expandedSystem;
	/// <summary>
	/// Last audio source applied through the PagingAudioSourceType setter; the setter compares it
	/// against the incoming value as the old source before overwriting it.
	/// </summary>
	private PagingAudioSourceType    m_audioSourceType;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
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
			this.pnlPagingOptions = new System.Windows.Forms.Panel();
			this.grpPagingSource = new System.Windows.Forms.GroupBox();
			this.cmbPagingSource = new System.Windows.Forms.ComboBox();
			this.grpPagingLength = new System.Windows.Forms.GroupBox();
			this.cmbPagingLength = new System.Windows.Forms.ComboBox();
			this.grpPagingSwitchType = new System.Windows.Forms.GroupBox();
			this.optPagingSwitchAudio = new System.Windows.Forms.RadioButton();
			this.optPagingSwitchAudioVideo = new System.Windows.Forms.RadioButton();
			this.grpPagingControlSource = new System.Windows.Forms.GroupBox();
			this.cmbPagingControlSource = new System.Windows.Forms.ComboBox();
			this.grpPagingZone = new System.Windows.Forms.GroupBox();
			this.pnlPrimaryPagingZones = new System.Windows.Forms.Panel();
			this.cmbPagingZone6 = new System.Windows.Forms.ComboBox();
			this.cmbPagingZone4 = new System.Windows.Forms.ComboBox();
			this.cmbPagingZone7 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone7 = new System.Windows.Forms.Label();
			this.cmbPagingZone5 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone5 = new System.Windows.Forms.Label();
			this.lblPagingZone1 = new System.Windows.Forms.Label();
			this.lblPagingZone2 = new System.Windows.Forms.Label();
			this.cmbPagingZone8 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone3 = new System.Windows.Forms.Label();
			this.cmbPagingZone3 = new System.Windows.Forms.ComboBox();
			this.cmbPagingZone2 = new System.Windows.Forms.ComboBox();
			this.cmbPagingZone1 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone8 = new System.Windows.Forms.Label();
			this.lblPagingZone6 = new System.Windows.Forms.Label();
			this.lblPagingZone4 = new System.Windows.Forms.Label();
			this.pnlSecondaryPagingZones = new System.Windows.Forms.Panel();
			this.cmbPagingZone12 = new System.Windows.Forms.ComboBox();
			this.cmbPagingZone14 = new System.Windows.Forms.ComboBox();
			this.cmbPagingZone13 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone14 = new System.Windows.Forms.Label();
			this.cmbPagingZone15 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone12 = new System.Windows.Forms.Label();
			this.cmbPagingZone11 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone15 = new System.Windows.Forms.Label();
			this.cmbPagingZone16 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone16 = new System.Windows.Forms.Label();
			this.lblPagingZone9 = new System.Windows.Forms.Label();
			this.lblPagingZone10 = new System.Windows.Forms.Label();
			this.cmbPagingZone9 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone13 = new System.Windows.Forms.Label();
			this.cmbPagingZone10 = new System.Windows.Forms.ComboBox();
			this.lblPagingZone11 = new System.Windows.Forms.Label();
			this.chkPagingEnabled = new System.Windows.Forms.CheckBox();
			this.pnlPagingOptions.SuspendLayout();
			this.grpPagingSource.SuspendLayout();
			this.grpPagingLength.SuspendLayout();
			this.grpPagingSwitchType.SuspendLayout();
			this.grpPagingControlSource.SuspendLayout();
			this.grpPagingZone.SuspendLayout();
			this.pnlPrimaryPagingZones.SuspendLayout();
			this.pnlSecondaryPagingZones.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlPagingOptions
			// 
			this.pnlPagingOptions.Controls.Add(this.grpPagingSource);
			this.pnlPagingOptions.Controls.Add(this.grpPagingLength);
			this.pnlPagingOptions.Controls.Add(this.grpPagingSwitchType);
			this.pnlPagingOptions.Controls.Add(this.grpPagingControlSource);
			this.pnlPagingOptions.Controls.Add(this.grpPagingZone);
			this.pnlPagingOptions.Location = new System.Drawing.Point(3, 26);
			this.pnlPagingOptions.Name = "pnlPagingOptions";
			this.pnlPagingOptions.Size = new System.Drawing.Size(449, 373);
			this.pnlPagingOptions.TabIndex = 5;
			// 
			// grpPagingSource
			// 
			this.grpPagingSource.Controls.Add(this.cmbPagingSource);
			this.grpPagingSource.Location = new System.Drawing.Point(225, 65);
			this.grpPagingSource.Name = "grpPagingSource";
			this.grpPagingSource.Size = new System.Drawing.Size(216, 56);
			this.grpPagingSource.TabIndex = 6;
			this.grpPagingSource.TabStop = false;
			this.grpPagingSource.Text = "A/V Source";
			// 
			// cmbPagingSource
			// 
			this.cmbPagingSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingSource.Location = new System.Drawing.Point(32, 20);
			this.cmbPagingSource.Name = "cmbPagingSource";
			this.cmbPagingSource.Size = new System.Drawing.Size(152, 21);
			this.cmbPagingSource.TabIndex = 2;
			this.cmbPagingSource.SelectedIndexChanged += new System.EventHandler(this.cmbPagingSource_SelectedIndexChanged);
			// 
			// grpPagingLength
			// 
			this.grpPagingLength.Controls.Add(this.cmbPagingLength);
			this.grpPagingLength.Location = new System.Drawing.Point(3, 65);
			this.grpPagingLength.Name = "grpPagingLength";
			this.grpPagingLength.Size = new System.Drawing.Size(216, 56);
			this.grpPagingLength.TabIndex = 5;
			this.grpPagingLength.TabStop = false;
			this.grpPagingLength.Text = "Page Duration";
			// 
			// cmbPagingLength
			// 
			this.cmbPagingLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingLength.Location = new System.Drawing.Point(22, 20);
			this.cmbPagingLength.Name = "cmbPagingLength";
			this.cmbPagingLength.Size = new System.Drawing.Size(162, 21);
			this.cmbPagingLength.TabIndex = 1;
			// 
			// grpPagingSwitchType
			// 
			this.grpPagingSwitchType.Controls.Add(this.optPagingSwitchAudio);
			this.grpPagingSwitchType.Controls.Add(this.optPagingSwitchAudioVideo);
			this.grpPagingSwitchType.Location = new System.Drawing.Point(225, 3);
			this.grpPagingSwitchType.Name = "grpPagingSwitchType";
			this.grpPagingSwitchType.Size = new System.Drawing.Size(216, 56);
			this.grpPagingSwitchType.TabIndex = 4;
			this.grpPagingSwitchType.TabStop = false;
			this.grpPagingSwitchType.Text = "Switch Type";
			// 
			// optPagingSwitchAudio
			// 
			this.optPagingSwitchAudio.Location = new System.Drawing.Point(12, 22);
			this.optPagingSwitchAudio.Name = "optPagingSwitchAudio";
			this.optPagingSwitchAudio.Size = new System.Drawing.Size(72, 16);
			this.optPagingSwitchAudio.TabIndex = 0;
			this.optPagingSwitchAudio.Text = "Audio";
			// 
			// optPagingSwitchAudioVideo
			// 
			this.optPagingSwitchAudioVideo.Location = new System.Drawing.Point(96, 22);
			this.optPagingSwitchAudioVideo.Name = "optPagingSwitchAudioVideo";
			this.optPagingSwitchAudioVideo.Size = new System.Drawing.Size(109, 16);
			this.optPagingSwitchAudioVideo.TabIndex = 0;
			this.optPagingSwitchAudioVideo.Text = "Audio and Video";
			// 
			// grpPagingControlSource
			// 
			this.grpPagingControlSource.Controls.Add(this.cmbPagingControlSource);
			this.grpPagingControlSource.Location = new System.Drawing.Point(3, 3);
			this.grpPagingControlSource.Name = "grpPagingControlSource";
			this.grpPagingControlSource.Size = new System.Drawing.Size(216, 56);
			this.grpPagingControlSource.TabIndex = 3;
			this.grpPagingControlSource.TabStop = false;
			this.grpPagingControlSource.Text = "Control Source";
			// 
			// cmbPagingControlSource
			// 
			this.cmbPagingControlSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingControlSource.Location = new System.Drawing.Point(32, 20);
			this.cmbPagingControlSource.Name = "cmbPagingControlSource";
			this.cmbPagingControlSource.Size = new System.Drawing.Size(152, 21);
			this.cmbPagingControlSource.TabIndex = 1;
			// 
			// grpPagingZone
			// 
			this.grpPagingZone.Controls.Add(this.pnlPrimaryPagingZones);
			this.grpPagingZone.Controls.Add(this.pnlSecondaryPagingZones);
			this.grpPagingZone.Location = new System.Drawing.Point(3, 127);
			this.grpPagingZone.Name = "grpPagingZone";
			this.grpPagingZone.Size = new System.Drawing.Size(438, 239);
			this.grpPagingZone.TabIndex = 2;
			this.grpPagingZone.TabStop = false;
			this.grpPagingZone.Text = "Zone Action Configuration";
			// 
			// pnlPrimaryPagingZones
			// 
			this.pnlPrimaryPagingZones.Controls.Add(this.cmbPagingZone6);
			this.pnlPrimaryPagingZones.Controls.Add(this.cmbPagingZone4);
			this.pnlPrimaryPagingZones.Controls.Add(this.cmbPagingZone7);
			this.pnlPrimaryPagingZones.Controls.Add(this.lblPagingZone7);
			this.pnlPrimaryPagingZones.Controls.Add(this.cmbPagingZone5);
			this.pnlPrimaryPagingZones.Controls.Add(this.lblPagingZone5);
			this.pnlPrimaryPagingZones.Controls.Add(this.lblPagingZone1);
			this.pnlPrimaryPagingZones.Controls.Add(this.lblPagingZone2);
			this.pnlPrimaryPagingZones.Controls.Add(this.cmbPagingZone8);
			this.pnlPrimaryPagingZones.Controls.Add(this.lblPagingZone3);
			this.pnlPrimaryPagingZones.Controls.Add(this.cmbPagingZone3);
			this.pnlPrimaryPagingZones.Controls.Add(this.cmbPagingZone2);
			this.pnlPrimaryPagingZones.Controls.Add(this.cmbPagingZone1);
			this.pnlPrimaryPagingZones.Controls.Add(this.lblPagingZone8);
			this.pnlPrimaryPagingZones.Controls.Add(this.lblPagingZone6);
			this.pnlPrimaryPagingZones.Controls.Add(this.lblPagingZone4);
			this.pnlPrimaryPagingZones.Location = new System.Drawing.Point(6, 19);
			this.pnlPrimaryPagingZones.Name = "pnlPrimaryPagingZones";
			this.pnlPrimaryPagingZones.Size = new System.Drawing.Size(208, 208);
			this.pnlPrimaryPagingZones.TabIndex = 3;
			// 
			// cmbPagingZone6
			// 
			this.cmbPagingZone6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone6.Location = new System.Drawing.Point(112, 78);
			this.cmbPagingZone6.Name = "cmbPagingZone6";
			this.cmbPagingZone6.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone6.TabIndex = 10;
			// 
			// cmbPagingZone4
			// 
			this.cmbPagingZone4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone4.Location = new System.Drawing.Point(8, 174);
			this.cmbPagingZone4.Name = "cmbPagingZone4";
			this.cmbPagingZone4.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone4.TabIndex = 6;
			// 
			// cmbPagingZone7
			// 
			this.cmbPagingZone7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone7.Location = new System.Drawing.Point(112, 126);
			this.cmbPagingZone7.Name = "cmbPagingZone7";
			this.cmbPagingZone7.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone7.TabIndex = 12;
			// 
			// lblPagingZone7
			// 
			this.lblPagingZone7.Location = new System.Drawing.Point(112, 110);
			this.lblPagingZone7.Name = "lblPagingZone7";
			this.lblPagingZone7.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone7.TabIndex = 13;
			this.lblPagingZone7.Text = "Zone 7";
			this.lblPagingZone7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbPagingZone5
			// 
			this.cmbPagingZone5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone5.Location = new System.Drawing.Point(112, 30);
			this.cmbPagingZone5.Name = "cmbPagingZone5";
			this.cmbPagingZone5.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone5.TabIndex = 8;
			// 
			// lblPagingZone5
			// 
			this.lblPagingZone5.Location = new System.Drawing.Point(112, 14);
			this.lblPagingZone5.Name = "lblPagingZone5";
			this.lblPagingZone5.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone5.TabIndex = 9;
			this.lblPagingZone5.Text = "Zone 5";
			this.lblPagingZone5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPagingZone1
			// 
			this.lblPagingZone1.Location = new System.Drawing.Point(8, 14);
			this.lblPagingZone1.Name = "lblPagingZone1";
			this.lblPagingZone1.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone1.TabIndex = 1;
			this.lblPagingZone1.Text = "Zone 1";
			this.lblPagingZone1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPagingZone2
			// 
			this.lblPagingZone2.Location = new System.Drawing.Point(8, 62);
			this.lblPagingZone2.Name = "lblPagingZone2";
			this.lblPagingZone2.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone2.TabIndex = 3;
			this.lblPagingZone2.Text = "Zone 2";
			this.lblPagingZone2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbPagingZone8
			// 
			this.cmbPagingZone8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone8.Location = new System.Drawing.Point(112, 174);
			this.cmbPagingZone8.Name = "cmbPagingZone8";
			this.cmbPagingZone8.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone8.TabIndex = 14;
			// 
			// lblPagingZone3
			// 
			this.lblPagingZone3.Location = new System.Drawing.Point(8, 110);
			this.lblPagingZone3.Name = "lblPagingZone3";
			this.lblPagingZone3.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone3.TabIndex = 5;
			this.lblPagingZone3.Text = "Zone 3";
			this.lblPagingZone3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbPagingZone3
			// 
			this.cmbPagingZone3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone3.Location = new System.Drawing.Point(8, 126);
			this.cmbPagingZone3.Name = "cmbPagingZone3";
			this.cmbPagingZone3.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone3.TabIndex = 4;
			// 
			// cmbPagingZone2
			// 
			this.cmbPagingZone2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone2.Location = new System.Drawing.Point(8, 78);
			this.cmbPagingZone2.Name = "cmbPagingZone2";
			this.cmbPagingZone2.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone2.TabIndex = 2;
			// 
			// cmbPagingZone1
			// 
			this.cmbPagingZone1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone1.Location = new System.Drawing.Point(8, 30);
			this.cmbPagingZone1.Name = "cmbPagingZone1";
			this.cmbPagingZone1.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone1.TabIndex = 0;
			// 
			// lblPagingZone8
			// 
			this.lblPagingZone8.Location = new System.Drawing.Point(112, 158);
			this.lblPagingZone8.Name = "lblPagingZone8";
			this.lblPagingZone8.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone8.TabIndex = 15;
			this.lblPagingZone8.Text = "Zone 8";
			this.lblPagingZone8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPagingZone6
			// 
			this.lblPagingZone6.Location = new System.Drawing.Point(112, 62);
			this.lblPagingZone6.Name = "lblPagingZone6";
			this.lblPagingZone6.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone6.TabIndex = 11;
			this.lblPagingZone6.Text = "Zone 6";
			this.lblPagingZone6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPagingZone4
			// 
			this.lblPagingZone4.Location = new System.Drawing.Point(8, 158);
			this.lblPagingZone4.Name = "lblPagingZone4";
			this.lblPagingZone4.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone4.TabIndex = 7;
			this.lblPagingZone4.Text = "Zone 4";
			this.lblPagingZone4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlSecondaryPagingZones
			// 
			this.pnlSecondaryPagingZones.Controls.Add(this.cmbPagingZone12);
			this.pnlSecondaryPagingZones.Controls.Add(this.cmbPagingZone14);
			this.pnlSecondaryPagingZones.Controls.Add(this.cmbPagingZone13);
			this.pnlSecondaryPagingZones.Controls.Add(this.lblPagingZone14);
			this.pnlSecondaryPagingZones.Controls.Add(this.cmbPagingZone15);
			this.pnlSecondaryPagingZones.Controls.Add(this.lblPagingZone12);
			this.pnlSecondaryPagingZones.Controls.Add(this.cmbPagingZone11);
			this.pnlSecondaryPagingZones.Controls.Add(this.lblPagingZone15);
			this.pnlSecondaryPagingZones.Controls.Add(this.cmbPagingZone16);
			this.pnlSecondaryPagingZones.Controls.Add(this.lblPagingZone16);
			this.pnlSecondaryPagingZones.Controls.Add(this.lblPagingZone9);
			this.pnlSecondaryPagingZones.Controls.Add(this.lblPagingZone10);
			this.pnlSecondaryPagingZones.Controls.Add(this.cmbPagingZone9);
			this.pnlSecondaryPagingZones.Controls.Add(this.lblPagingZone13);
			this.pnlSecondaryPagingZones.Controls.Add(this.cmbPagingZone10);
			this.pnlSecondaryPagingZones.Controls.Add(this.lblPagingZone11);
			this.pnlSecondaryPagingZones.Location = new System.Drawing.Point(220, 19);
			this.pnlSecondaryPagingZones.Name = "pnlSecondaryPagingZones";
			this.pnlSecondaryPagingZones.Size = new System.Drawing.Size(208, 208);
			this.pnlSecondaryPagingZones.TabIndex = 3;
			// 
			// cmbPagingZone12
			// 
			this.cmbPagingZone12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone12.Location = new System.Drawing.Point(4, 174);
			this.cmbPagingZone12.Name = "cmbPagingZone12";
			this.cmbPagingZone12.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone12.TabIndex = 22;
			// 
			// cmbPagingZone14
			// 
			this.cmbPagingZone14.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone14.Location = new System.Drawing.Point(116, 78);
			this.cmbPagingZone14.Name = "cmbPagingZone14";
			this.cmbPagingZone14.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone14.TabIndex = 26;
			// 
			// cmbPagingZone13
			// 
			this.cmbPagingZone13.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone13.Location = new System.Drawing.Point(116, 30);
			this.cmbPagingZone13.Name = "cmbPagingZone13";
			this.cmbPagingZone13.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone13.TabIndex = 24;
			// 
			// lblPagingZone14
			// 
			this.lblPagingZone14.Location = new System.Drawing.Point(116, 62);
			this.lblPagingZone14.Name = "lblPagingZone14";
			this.lblPagingZone14.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone14.TabIndex = 27;
			this.lblPagingZone14.Text = "Zone 14";
			this.lblPagingZone14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbPagingZone15
			// 
			this.cmbPagingZone15.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone15.Location = new System.Drawing.Point(116, 126);
			this.cmbPagingZone15.Name = "cmbPagingZone15";
			this.cmbPagingZone15.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone15.TabIndex = 28;
			// 
			// lblPagingZone12
			// 
			this.lblPagingZone12.Location = new System.Drawing.Point(4, 158);
			this.lblPagingZone12.Name = "lblPagingZone12";
			this.lblPagingZone12.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone12.TabIndex = 23;
			this.lblPagingZone12.Text = "Zone 12";
			this.lblPagingZone12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbPagingZone11
			// 
			this.cmbPagingZone11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone11.Location = new System.Drawing.Point(4, 126);
			this.cmbPagingZone11.Name = "cmbPagingZone11";
			this.cmbPagingZone11.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone11.TabIndex = 20;
			// 
			// lblPagingZone15
			// 
			this.lblPagingZone15.Location = new System.Drawing.Point(116, 110);
			this.lblPagingZone15.Name = "lblPagingZone15";
			this.lblPagingZone15.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone15.TabIndex = 29;
			this.lblPagingZone15.Text = "Zone 15";
			this.lblPagingZone15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbPagingZone16
			// 
			this.cmbPagingZone16.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone16.Location = new System.Drawing.Point(116, 174);
			this.cmbPagingZone16.Name = "cmbPagingZone16";
			this.cmbPagingZone16.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone16.TabIndex = 30;
			// 
			// lblPagingZone16
			// 
			this.lblPagingZone16.Location = new System.Drawing.Point(116, 158);
			this.lblPagingZone16.Name = "lblPagingZone16";
			this.lblPagingZone16.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone16.TabIndex = 31;
			this.lblPagingZone16.Text = "Zone 16";
			this.lblPagingZone16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPagingZone9
			// 
			this.lblPagingZone9.Location = new System.Drawing.Point(4, 14);
			this.lblPagingZone9.Name = "lblPagingZone9";
			this.lblPagingZone9.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone9.TabIndex = 17;
			this.lblPagingZone9.Text = "Zone 9";
			this.lblPagingZone9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPagingZone10
			// 
			this.lblPagingZone10.Location = new System.Drawing.Point(4, 62);
			this.lblPagingZone10.Name = "lblPagingZone10";
			this.lblPagingZone10.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone10.TabIndex = 19;
			this.lblPagingZone10.Text = "Zone 10";
			this.lblPagingZone10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbPagingZone9
			// 
			this.cmbPagingZone9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone9.Location = new System.Drawing.Point(4, 30);
			this.cmbPagingZone9.Name = "cmbPagingZone9";
			this.cmbPagingZone9.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone9.TabIndex = 16;
			// 
			// lblPagingZone13
			// 
			this.lblPagingZone13.Location = new System.Drawing.Point(116, 14);
			this.lblPagingZone13.Name = "lblPagingZone13";
			this.lblPagingZone13.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone13.TabIndex = 25;
			this.lblPagingZone13.Text = "Zone 13";
			this.lblPagingZone13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbPagingZone10
			// 
			this.cmbPagingZone10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPagingZone10.Location = new System.Drawing.Point(4, 78);
			this.cmbPagingZone10.Name = "cmbPagingZone10";
			this.cmbPagingZone10.Size = new System.Drawing.Size(88, 21);
			this.cmbPagingZone10.TabIndex = 18;
			// 
			// lblPagingZone11
			// 
			this.lblPagingZone11.Location = new System.Drawing.Point(4, 110);
			this.lblPagingZone11.Name = "lblPagingZone11";
			this.lblPagingZone11.Size = new System.Drawing.Size(88, 16);
			this.lblPagingZone11.TabIndex = 21;
			this.lblPagingZone11.Text = "Zone 11";
			this.lblPagingZone11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chkPagingEnabled
			// 
			this.chkPagingEnabled.AutoSize = true;
			this.chkPagingEnabled.Location = new System.Drawing.Point(3, 3);
			this.chkPagingEnabled.Name = "chkPagingEnabled";
			this.chkPagingEnabled.Size = new System.Drawing.Size(65, 17);
			this.chkPagingEnabled.TabIndex = 4;
			this.chkPagingEnabled.Text = "Enabled";
			this.chkPagingEnabled.Click += new System.EventHandler(this.chkPagingEnabled_Click);
			// 
			// XTPagingOptionsMrc88
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlPagingOptions);
			this.Controls.Add(this.chkPagingEnabled);
			this.Name = "XTPagingOptionsMrc88";
			this.Size = new System.Drawing.Size(458, 408);
			this.pnlPagingOptions.ResumeLayout(false);
			this.grpPagingSource.ResumeLayout(false);
			this.grpPagingLength.ResumeLayout(false);
			this.grpPagingSwitchType.ResumeLayout(false);
			this.grpPagingControlSource.ResumeLayout(false);
			this.grpPagingZone.ResumeLayout(false);
			this.pnlPrimaryPagingZones.ResumeLayout(false);
			this.pnlSecondaryPagingZones.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Only builds the controls; every drop-down starts empty and is filled by ReadOptions.
		/// </summary>
		public XTPagingOptionsMrc88()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting this re-runs EnablePagingOptionSettings immediately, so on a non-expanded system
		/// with paging enabled zones 9 to 16 are reset to None at that moment.
		/// </summary>
		public bool ExpandedSystem
		{
			get { return m_expandedSystem; }
			set
			{
				m_expandedSystem = value;
				EnablePagingOptionSettings();
			}
		}

		/*
		The paging options that are controlled by this GUI are: Enabled, SwitchType, 
		Length, ControlSourceType, AudioSourceType, and ZonePagingActionType.
		*/

		public bool ReadOptions( GUIPagingOptions pagingOptions )
		{
			// Returns false and unchecks Enabled when no options object is given; in that case the
			// lists are not filled.
			bool retVal = false;
			if( pagingOptions != null )
			{
				retVal = true;
				PopulatePagingAudioSources();
				// List contents are built before any value is selected; the zone lists are shaped
				// by the stored audio source, so a stored zone action that the External source
				// does not offer finds no match and reads back as None.
				PopulatePagingControlSources(GetSupportedPagingControlSourceType());
				
				PopulatePagingDuration(pagingOptions);
				PopulateZonePagingOptions(GetSupportedZoneActionTypes(pagingOptions.AudioSourceType));
				
				// Update the GUI according to the new audio source type...
				UpdateAudioSourceTypeGUI(PagingAudioSourceType.Source1, pagingOptions.AudioSourceType);
				
				// Stored values are applied only after the lists are filled, since each setter
				// selects by display text and would find nothing in an empty list. The
				// PagingSwitchType assignment follows the audio source's, so it overrides the
				// default that either source update chose.
				PagingEnabled = pagingOptions.Enabled;
				// This setter also selects the matching item in cmbPagingSource, which raises its
				// SelectedIndexChanged handler and calls this setter once more with the same
				// value.
				PagingAudioSourceType = pagingOptions.AudioSourceType;
				PagingSwitchType = pagingOptions.SwitchType;
				PagingDuration = pagingOptions.Length;
				PagingControlSourceType = pagingOptions.ControlSourceType;

				// Zones 9 to 16 are written after PagingEnabled, so stored values replace the None
				// that EnablePagingOptionSettings writes on a non-expanded system; setting
				// ExpandedSystem to false later clears them again.
				for (uint i = 1; i <= 16; ++i)
				{
					SetZonePagingAction(i, pagingOptions.GetZonePagingActionType(i));
				}
			}
			else
			{
				PagingEnabled = false;
			}

			return retVal;
		}

		/// <summary>
		/// Copies the current control state into the given object and returns false only for null.
		/// Drop-downs with no selection save their defaults: zone action None, duration 0 and
		/// control source One; the audio source comes from the field, not the combo box.
		/// </summary>
		public bool SaveOptions( GUIPagingOptions pagingOptions )
		{
			bool retVal = false;
			if( pagingOptions != null )
			{
				retVal = true;
				pagingOptions.Enabled = PagingEnabled;
				pagingOptions.SwitchType = PagingSwitchType;
				pagingOptions.Length = PagingDuration;
				pagingOptions.ControlSourceType = PagingControlSourceType;
				pagingOptions.AudioSourceType = PagingAudioSourceType;

				for (uint i = 1; i <= 16; ++i)
				{
					pagingOptions.SetZonePagingActionType(i, GetZonePagingAction(i));
				}
			}

			return retVal;
		}

		/// <summary>
		/// Builds the zone action choices for an audio source: None and Mute Only for External, and
		/// None, Mute Only, When On and Always for every other source.
		/// </summary>
		List<ZonePagingAction> GetSupportedZoneActionTypes(PagingAudioSourceType eAudioSourceType)
		{
			List<ZonePagingAction> zonePagingActions = new List<ZonePagingAction>();

			// An external audio source is not muted in response to the activation of a single 
			// Zone paging action input.  Therefore our GUI reflects this by constraining the
			// Zone paging action options that may be applied.
			//
			if(eAudioSourceType == PagingAudioSourceType.External)
			{
				zonePagingActions.Add( new ZonePagingAction(PagingActionType.None) );
				zonePagingActions.Add( new ZonePagingAction(PagingActionType.MuteOnly) );
			}
			else
			{
				zonePagingActions.Add( new ZonePagingAction(PagingActionType.None) );
				zonePagingActions.Add( new ZonePagingAction(PagingActionType.MuteOnly) );
				zonePagingActions.Add( new ZonePagingAction(PagingActionType.WhenOn) );
				zonePagingActions.Add( new ZonePagingAction(PagingActionType.Always) );
			}

			return zonePagingActions;
		}

		/// <summary>
		/// Reads the action shown for a zone from 1 to 16; an out-of-range zone, an empty selection
		/// or a non-ZonePagingAction item all yield None.
		/// </summary>
		public PagingActionType GetZonePagingAction(uint zone)
		{
			PagingActionType eType = PagingActionType.None;
			ComboBox combo = GetZonePagingOptionsControl(zone);
			if(combo != null && combo.SelectedIndex >= 0)
			{
				ZonePagingAction zpa = combo.Items[combo.SelectedIndex] as ZonePagingAction;
				if(zpa != null)
				{
					eType = zpa.PagingActionType;
				}
			}
			return eType;
		}

		/// <summary>
		/// Selects the item whose label starts with the action's text; because no one of the four
		/// labels is a prefix of another, this lands on the matching action, and an action absent
		/// from the current list sets the index to -1, clearing the selection.
		/// </summary>
		public void SetZonePagingAction(uint zone, PagingActionType eType)
		{
			ComboBox combo = GetZonePagingOptionsControl(zone);
			if(combo != null)
			{
				ZonePagingAction zpa = new ZonePagingAction(eType);
				combo.SelectedIndex = combo.FindString(zpa.ToString());
			}
		}

		/// <summary>
		/// Maps a 1-based zone number to its drop-down; any zone outside 1 to 16 gives null, which
		/// every caller checks before use.
		/// </summary>
		private ComboBox GetZonePagingOptionsControl(uint zone)
		{
			ComboBox combo = null;
			switch( zone )
			{
				case 1:
					combo = cmbPagingZone1;
					break;
				case 2:
					combo = cmbPagingZone2;
					break;
				case 3:
					combo = cmbPagingZone3;
					break;
				case 4:
					combo = cmbPagingZone4;
					break;
				case 5:
					combo = cmbPagingZone5;
					break;
				case 6:
					combo = cmbPagingZone6;
					break;
				case 7:
					combo = cmbPagingZone7;
					break;
				case 8:
					combo = cmbPagingZone8;
					break;
				case 9:
					combo = cmbPagingZone9;
					break;
				case 10:
					combo = cmbPagingZone10;
					break;
				case 11:
					combo = cmbPagingZone11;
					break;
				case 12:
					combo = cmbPagingZone12;
					break;
				case 13:
					combo = cmbPagingZone13;
					break;
				case 14:
					combo = cmbPagingZone14;
					break;
				case 15:
					combo = cmbPagingZone15;
					break;
				case 16:
					combo = cmbPagingZone16;
					break;
			}
			return combo;
		}

		/// <summary>
		/// Reapplies a snapshot in which array element i-1 belongs to zone i, so element 0 sets
		/// zone 1 and element 15 sets zone 16.
		/// </summary>
		private void DisplayZonePagingActionState(PagingActionType[] zonePagingActions)
		{
			if(zonePagingActions != null)
			{
				for(uint i=1; i <= zonePagingActions.Length; ++i)
				{
					SetZonePagingAction(i, zonePagingActions[i-1]);
				}
			}
		}

		/// <summary>
		/// Captures all sixteen zone actions in one array so they survive the list clear done by
		/// PopulateZonePagingOptions.
		/// </summary>
		private PagingActionType[] GetZonesPagingActionState()
		{
			PagingActionType[] zonePagingActions = new PagingActionType[16];
			for(uint i=1; i <= zonePagingActions.Length; ++i)
			{
				zonePagingActions[i-1] = GetZonePagingAction(i);
			}
			return zonePagingActions;
		}

		/// <summary>
		/// Replaces the item list in all sixteen zone drop-downs; clearing the items also drops
		/// each current selection, so callers must reapply values afterwards.
		/// </summary>
		private void PopulateZonePagingOptions(List<ZonePagingAction> supportedOptions)
		{
			if(supportedOptions != null)
			{
				for(uint i=1; i <= 16; ++i)
				{
					ComboBox combo = GetZonePagingOptionsControl(i);
					if(combo != null)
					{
						combo.SuspendLayout();
						combo.Items.Clear();
						combo.Items.AddRange(supportedOptions.ToArray() as ZonePagingAction[]);
						combo.ResumeLayout(false);
					}
				}
			}
		}

		/// <summary>
		/// Changes the dependent controls first, while the field still holds the old source, then
		/// stores the new source and selects its label in the A/V Source list.
		/// </summary>
		public PagingAudioSourceType PagingAudioSourceType
		{
			get
			{
				return m_audioSourceType;
			}
			set
			{
				UpdateAudioSourceTypeGUI(m_audioSourceType, value);

				m_audioSourceType = value;
				PagingAudioSource pas = new PagingAudioSource(value);
				cmbPagingSource.SelectedIndex = cmbPagingSource.FindStringExact(pas.ToString());
			}
		}
		
		/// <summary>
		/// Rebuilds the A/V Source list from scratch; the selection is lost and must be reapplied
		/// through PagingAudioSourceType.
		/// </summary>
		private void PopulatePagingAudioSources()
		{
			cmbPagingSource.SuspendLayout();
			cmbPagingSource.Items.Clear();
			List<PagingAudioSource> eTypes = GetSupportedPagingAudioSourceTypes();
			if( eTypes != null &&
				eTypes.Count > 0 )
			{
				cmbPagingSource.Items.AddRange( eTypes.ToArray() );
			}
			cmbPagingSource.ResumeLayout(false);
		}

		/// <summary>
		/// Offers ten audio sources: Source 1 to Source 8, the music server and the external
		/// source.
		/// </summary>
		List<PagingAudioSource> GetSupportedPagingAudioSourceTypes()
		{
			return new List<PagingAudioSource>{new PagingAudioSource(PagingAudioSourceType.Source1), 
											   new PagingAudioSource(PagingAudioSourceType.Source2), 
											   new PagingAudioSource(PagingAudioSourceType.Source3), 
											   new PagingAudioSource(PagingAudioSourceType.Source4), 
											   new PagingAudioSource(PagingAudioSourceType.Source5), 
											   new PagingAudioSource(PagingAudioSourceType.Source6),
											   new PagingAudioSource(PagingAudioSourceType.Source7),
											   new PagingAudioSource(PagingAudioSourceType.Source8),
											   new PagingAudioSource(PagingAudioSourceType.Server),
											   new PagingAudioSource(PagingAudioSourceType.External)};
		}
		
		/// <summary>
		/// Snapshots the zone actions, narrows them if needed, rebuilds the zone lists for the new
		/// source and reapplies the snapshot. For example, moving to External turns a zone set to
		/// Always into Mute Only, while a zone set to None stays None; moving away from External
		/// widens the lists and keeps each value unchanged.
		/// </summary>
		private void UpdateZonePagingActionsForNewAudioSourceType(PagingAudioSourceType sourceType)
		{
			// Store the configured zone paging actions so that they may be preserved
			// in the instance where the zone actions supported under the new source type
			// includes those of the old source type
			PagingActionType[] zonePagingActions = GetZonesPagingActionState();
			
			if(zonePagingActions != null)
			{
				// When a paging source of external is selected, then the paging zone action
				// options must be constrained to avoid enabling paging from zone actions that
				// are not supported with such a configuration.  Therefore, we limit the available 
				// paging zone options to those that do not place any restrictions
				// on the paging functionality when a Zone action is set to 'On'
				//
				if(sourceType == PagingAudioSourceType.External)
				{
					for(uint i=0; i < zonePagingActions.Length; ++i)
					{
						if(zonePagingActions[i] != PagingActionType.None)
						{
							zonePagingActions[i] = PagingActionType.MuteOnly;
						}
					}
				}

				// Update the GUI to reflect the new zone paging actions that are available
				PopulateZonePagingOptions( GetSupportedZoneActionTypes( sourceType ) );

				// Now, update the GUI to reflect the correct zone paging configuration
				DisplayZonePagingActionState(zonePagingActions);
			}
		}

		/// <summary>
		/// The switch type is updated before the zone actions; the two steps touch separate
		/// controls.
		/// </summary>
		private void UpdateAudioSourceTypeGUI(PagingAudioSourceType oldSourceType, 
											  PagingAudioSourceType newSourceType)
		{
			UpdateSwitchTypeAccordingToNewSourceType(oldSourceType, newSourceType);
			UpdateZoneActionsAccordingToNewSourceType(oldSourceType, newSourceType);
		}

		/// <summary>
		/// Zone lists are rebuilt only when External is on either side, since every other source
		/// offers the same four actions and needs no change.
		/// </summary>
		private void UpdateZoneActionsAccordingToNewSourceType(PagingAudioSourceType oldSourceType, PagingAudioSourceType newSourceType)
		{
			// Update the zone paging actions according to a different audio source type
			if(oldSourceType == PagingAudioSourceType.External ||
			   newSourceType == PagingAudioSourceType.External)
			{
				UpdateZonePagingActionsForNewAudioSourceType(newSourceType);
			}
		}

		/// <summary>
		/// First enables only the radio buttons the new source supports, then chooses a default.
		/// Server, or any move away from External, forces Audio because the radios may have been
		/// cleared; a move to External clears both and disables the group; any other change keeps
		/// the current choice.
		/// </summary>
		private void UpdateSwitchTypeAccordingToNewSourceType(PagingAudioSourceType oldSourceType, PagingAudioSourceType newSourceType)
		{
			UpdatePagingSwitchTypeGUI( GetSupportedSwitchTypes(newSourceType) );

			// When the Music Server is selected, only Audio switching is possible. Therefore
			// We default this setting to Audio only switching.
			if(newSourceType == PagingAudioSourceType.Server || 
			   oldSourceType == PagingAudioSourceType.External)
			{
				PagingSwitchType = PagingSwitchType.Audio;
			}
			// When the External source is selected, no switching type is supported.
			else if(newSourceType == PagingAudioSourceType.External)
			{
				PagingSwitchType = PagingSwitchType.None;
			}
		}

		/// <summary>
		/// Getter gives AudioVideo priority, then Audio, and returns None when neither radio is
		/// checked. The setter's Audio and AudioVideo cases only check a radio, which unchecks its
		/// partner in the same group, and leave re-enabling the group to UpdatePagingSwitchTypeGUI.
		/// </summary>
		private PagingSwitchType PagingSwitchType
		{
			get 
			{
				PagingSwitchType type = PagingSwitchType.None;

				if( optPagingSwitchAudioVideo.Checked )
				{
					type = PagingSwitchType.AudioVideo;
				}
				else if( optPagingSwitchAudio.Checked )
				{
					type = PagingSwitchType.Audio;
				}
				else // default option
				{
					type = PagingSwitchType.None;
				}

				return type;
			}
			set
			{
				switch( value )
				{
					case PagingSwitchType.Audio:
						optPagingSwitchAudio.Checked = true;
						break;
					case PagingSwitchType.AudioVideo:
						optPagingSwitchAudioVideo.Checked = true;
						break;
					case PagingSwitchType.None:
						grpPagingSwitchType.Enabled = false;
						optPagingSwitchAudioVideo.Checked = false;
						optPagingSwitchAudio.Checked = false;
						break;
				}
			}
		}

		/// <summary>
		/// Routes a user's pick through the PagingAudioSourceType setter so the switch type and
		/// zone lists follow it; with no selection or a non-PagingAudioSource item nothing changes.
		/// </summary>
		private void cmbPagingSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PagingAudioSourceType eType = PagingAudioSourceType.Source1;
			if(cmbPagingSource.SelectedIndex >= 0)
			{
				PagingAudioSource pas = cmbPagingSource.Items[cmbPagingSource.SelectedIndex] as PagingAudioSource;
				if(pas != null)
				{
					eType = pas.AudioSourceType;
					PagingAudioSourceType = eType;
				}
			}
		}

		/// <summary>
		/// Rebuilds the Page Duration list from the limits in the given options; the previous
		/// selection is lost until PagingDuration is set.
		/// </summary>
		private void PopulatePagingDuration(GUIPagingOptions pagingOptions)
		{
			cmbPagingLength.SuspendLayout();
			cmbPagingLength.Items.Clear();
			List<PageLength> eLengthValues = GetSupportedPageLengthValues(pagingOptions);
			if( eLengthValues != null &&
				eLengthValues.Count > 0 )
			{
				cmbPagingLength.Items.AddRange( eLengthValues.ToArray() );
			}
			cmbPagingLength.ResumeLayout(false);
		}

		/// <summary>
		/// Steps from MinPageLength to MaxPageLength in increments of 5, including the maximum only
		/// when it falls on a step. For example, a minimum of 5 and a maximum of 22 gives 5, 10, 15
		/// and 20; a null argument gives an empty list.
		/// </summary>
		List<PageLength> GetSupportedPageLengthValues(GUIPagingOptions pagingOptions)
		{
			List<PageLength> supportedLengths = new List<PageLength>();
			if(pagingOptions != null)
			{
				for(uint i=pagingOptions.MinPageLength; i <= pagingOptions.MaxPageLength; i += 5)
				{
					supportedLengths.Add( new PageLength(i) );
				}
			}
			return supportedLengths;
		}

		/// <summary>
		/// Getter returns 0 when nothing is selected. The setter matches the exact label, so a
		/// value not offered by the list leaves no selection and the getter then reports 0.
		/// </summary>
		public uint PagingDuration
		{
			get
			{
				uint nPageLength = 0;
				if(cmbPagingLength.SelectedIndex >= 0)
				{
					PageLength pageLength = cmbPagingLength.Items[cmbPagingLength.SelectedIndex] as PageLength;
					if(pageLength != null)
					{
						nPageLength = pageLength.Value;
					}
				}
				return nPageLength;
			}
			set
			{
				cmbPagingLength.SelectedIndex = cmbPagingLength.FindStringExact(new PageLength(value).ToString());
			}
		}

		/// <summary>
		/// A null list disables the whole Switch Type group; otherwise the group is enabled and
		/// each radio button is enabled only if its type is in the list.
		/// </summary>
		private void UpdatePagingSwitchTypeGUI(List<PagingSwitchType> types)
		{
			if(types != null)
			{
				grpPagingSwitchType.Enabled = true;
				optPagingSwitchAudio.Enabled = types.IndexOf(PagingSwitchType.Audio) != -1;
				optPagingSwitchAudioVideo.Enabled = types.IndexOf(PagingSwitchType.AudioVideo) != -1;
			}
			else
			{
				grpPagingSwitchType.Enabled = false;
			}
		}

		/// <summary>
		/// Returns null for External, Audio alone for the music server and both Audio and
		/// AudioVideo for the eight numbered sources.
		/// </summary>
		private List<PagingSwitchType> GetSupportedSwitchTypes(PagingAudioSourceType eAudioSource)
		{
			List<PagingSwitchType> switchTypes = null;
			// The External source supports no switching at all
			if(eAudioSource != PagingAudioSourceType.External)
			{
				switchTypes = new List<PagingSwitchType>();
				if(eAudioSource == PagingAudioSourceType.Server)
				{
					switchTypes.Add(PagingSwitchType.Audio);
				}
				else
				{
					switchTypes.Add(PagingSwitchType.Audio);
					switchTypes.Add(PagingSwitchType.AudioVideo);
				}
			}
			return switchTypes;
		}

		#region Paging Page Length
		/// <summary>
		/// Wraps a duration in seconds for the Page Duration list; its label is also the lookup key
		/// used by PagingDuration.
		/// </summary>
		private class PageLength
		{
			uint m_value;

			public PageLength(uint value)
			{
				m_value = value;
			}

			public uint Value
			{
				get
				{
					return m_value;
				}
			}
			public override string ToString()
			{
				string strValue = string.Empty;
				// The special PageLengthControl value gets a fixed label instead of a number of
				// seconds; any other value shows as, for example, "15 Second(s)".
				if( m_value == GUIPagingOptions.PageLengthControl )
				{
					strValue = "Control Source Dependant";
				}
				else
				{
					strValue = m_value.ToString() + " Second(s)";
				}
				return strValue;
			}
		}
		#endregion

		#region Zone Paging Actions
		/// <summary>
		/// Wraps one zone action for the zone drop-downs; SetZonePagingAction finds items by this
		/// label, so the four labels must stay distinct.
		/// </summary>
		private class ZonePagingAction
		{
			private PagingActionType m_ePagingActionType;

			public ZonePagingAction(PagingActionType eType)
			{
				m_ePagingActionType = eType;
			}

			public PagingActionType PagingActionType
			{
				get { return m_ePagingActionType; }
			}

			public override string ToString()
			{
				string strMode = string.Empty;
				switch(m_ePagingActionType)
				{
					case PagingActionType.None:
						strMode = "None";
						break;
					case PagingActionType.MuteOnly:
						strMode = "Mute Only";
						break;
					case PagingActionType.WhenOn:
						strMode = "When On";
						break;
					case PagingActionType.Always:
						strMode = "Always";
						break;
				}

				return strMode;
			}
		}
		#endregion

		#region Paging Control Source
		/// <summary>
		/// Wraps one control source; its label such as "Control 3" is what the
		/// PagingControlSourceType setter searches for.
		/// </summary>
		private class PagingControlSource
		{
			PagingControlSourceType m_eType;

			public PagingControlSource(PagingControlSourceType eType)
			{
				m_eType = eType;
			}

			public PagingControlSourceType ControlType
			{
				get
				{
					return m_eType;
				}
			}

			public override string ToString()
			{
				string retVal = "Control ";
				switch( m_eType )
				{
					case PagingControlSourceType.One:
						retVal += "1";
						break;
					case PagingControlSourceType.Two:
						retVal += "2";
						break;
					case PagingControlSourceType.Three:
						retVal += "3";
						break;
					case PagingControlSourceType.Four:
						retVal += "4";
						break;
					case PagingControlSourceType.Five:
						retVal += "5";
						break;
					case PagingControlSourceType.Six:
						retVal += "6";
						break;
					case PagingControlSourceType.Seven:
						retVal += "7";
						break;
					case PagingControlSourceType.Eight:
						retVal += "8";
						break;
				}
				return retVal;
			}
		}
		#endregion
		
		#region Paging Audio Source
		/// <summary>
		/// Wraps one audio source; its label is the key the PagingAudioSourceType setter uses to
		/// select an item in cmbPagingSource.
		/// </summary>
		private class PagingAudioSource
		{
			PagingAudioSourceType m_eType;
			public PagingAudioSource(PagingAudioSourceType eType)
			{
				m_eType = eType;
			}
			public PagingAudioSourceType AudioSourceType
			{
				get { return m_eType; }
			}
			public override string ToString()
			{
				string retVal = string.Empty;
				switch( AudioSourceType )
				{
					case PagingAudioSourceType.Source1:
						retVal = "Source 1";
						break;
					case PagingAudioSourceType.Source2:
						retVal = "Source 2";
						break;
					case PagingAudioSourceType.Source3:
						retVal = "Source 3";
						break;
					case PagingAudioSourceType.Source4:
						retVal = "Source 4";
						break;
					case PagingAudioSourceType.Source5:
						retVal = "Source 5";
						break;
					case PagingAudioSourceType.Source6:
						retVal = "Source 6";
						break;
					case PagingAudioSourceType.Source7:
						retVal = "Source 7";
						break;
					case PagingAudioSourceType.Source8:
						retVal = "Source 8";
						break;
					case PagingAudioSourceType.Server:
						retVal = "Music Server";
						break;
					case PagingAudioSourceType.External:
						retVal = "External (Mute Only)";
						break;
				}
				return retVal;
			}
		}
		#endregion

		/// <summary>
		/// Offers the eight control sources One to Eight.
		/// </summary>
		List<PagingControlSource> GetSupportedPagingControlSourceType()
		{
			return new List<PagingControlSource>{new PagingControlSource(PagingControlSourceType.One), 
					 new PagingControlSource(PagingControlSourceType.Two), 
					 new PagingControlSource(PagingControlSourceType.Three), 
					 new PagingControlSource(PagingControlSourceType.Four), 
					 new PagingControlSource(PagingControlSourceType.Five), 
					 new PagingControlSource(PagingControlSourceType.Six),
					 new PagingControlSource(PagingControlSourceType.Seven),
					 new PagingControlSource(PagingControlSourceType.Eight)};
		}

		private void PopulatePagingControlSources(List<PagingControlSource> list)
		{
			cmbPagingControlSource.SuspendLayout();
			cmbPagingControlSource.Items.Clear();
			if( list != null &&
				list.Count > 0 )
			{
				cmbPagingControlSource.Items.AddRange( list.ToArray() );
			}
			cmbPagingControlSource.ResumeLayout(false);
		}

		/// <summary>
		/// Getter falls back to One when nothing is selected; the setter matches the exact label,
		/// so an unlisted value leaves no selection.
		/// </summary>
		public PagingControlSourceType PagingControlSourceType
		{
			get 
			{ 
				PagingControlSourceType eType = PagingControlSourceType.One;
				if(cmbPagingControlSource.SelectedIndex >= 0)
				{
					PagingControlSource pas = cmbPagingControlSource.Items[cmbPagingControlSource.SelectedIndex] as PagingControlSource;
					if(pas != null)
					{
						eType = pas.ControlType;
					}
				}
				return eType;
			}
			set 
			{
				PagingControlSource pas = new PagingControlSource(value);
				cmbPagingControlSource.SelectedIndex = cmbPagingControlSource.FindStringExact(pas.ToString());
			}
		}

		/// <summary>
		/// Setting this also re-evaluates which panels are enabled, matching what a user's click
		/// does through chkPagingEnabled_Click.
		/// </summary>
		public bool PagingEnabled
		{
			get { return chkPagingEnabled.Checked; }
			set 
			{ 
				chkPagingEnabled.Checked = value;
				EnablePagingOptionSettings();
			}
		}

		/// <summary>
		/// With paging off only the outer panel is disabled and zone values are left alone. With
		/// paging on, the secondary panel follows ExpandedSystem, and a non-expanded system has
		/// zones 9 to 16 reset to None each time this runs.
		/// </summary>
		private void EnablePagingOptionSettings()
		{
			pnlPagingOptions.Enabled = PagingEnabled;

			if(PagingEnabled)
			{
				// If this is an expanded system, allow setting of secondary paging zones
				pnlSecondaryPagingZones.Enabled = ExpandedSystem;
				// If the expanded system option is not enabled, then set all secondary zone 
				// paging options to be None.  This informs the user that since the system is not
				// configured for an expanded system, that the hardware is not present to respond
				// to paging action on these zones.
				if(!ExpandedSystem)
				{
					for(uint i=9; i <= 16; ++i)
					{
						SetZonePagingAction(i, PagingActionType.None);
					}
				}
			}
		}

		/// <summary>
		/// Re-applies panel enablement from the checkbox's current state after a click.
		/// </summary>
		private void chkPagingEnabled_Click( object sender, System.EventArgs e)
		{
			EnablePagingOptionSettings();
		}
	}
}
