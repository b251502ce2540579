/*
 * Edits one feedback driver's identifier, formatting (translation) type, minimum/maximum range and
 * bar type, enabling only the fields that suit the graphic type in m_eGTLGraphicType. Initialize
 * fills the combo boxes and sets which controls are enabled. DisplayDriver loads a driver's values
 * into the controls, and ApplyChanges checks the range and writes the control values back to
 * m_feedbackDriver and the GTL. Each edit in any field raises RaiseFeedbackDriverChangedEvent.
 */
using System;
using System.Windows.Forms;

using telvato.marshal;
using telvato.ManagedEnums;
using telvato.BaseOptions;
using ManagedEnums = telvato.ManagedEnums;

namespace BaseUnit
{
	public class DriverDictionary : DriverBase
	{
		private System.Windows.Forms.Label lblMinimum;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.ComboBox cmbTranslation;
		private System.Windows.Forms.Label lblIdentifier;
		private System.Windows.Forms.NumericUpDown udIdentifier;
		private System.Windows.Forms.Label lblMaximum;
		private System.Windows.Forms.NumericUpDown udMaximum;
		private System.Windows.Forms.NumericUpDown udMinimum;
		private System.Windows.Forms.Label lblBarType;
		private System.Windows.Forms.ComboBox cmbBarType;
		private System.ComponentModel.Container components = null;

		public DriverDictionary()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Narrows the identifier spinner to the driver's cell range, replacing the designer range
		/// of 1 to 1023, so DisplayDriver can only show identifiers inside that range; a null
		/// driver leaves the range unchanged.
		/// </summary>
		public override void UpdateDriverInfo(GUIDriver driver)
		{
			if (driver != null)
			{
				udIdentifier.Minimum = driver.MinCellValue;
				udIdentifier.Maximum = driver.MaxCellValue;		
			}
		}

		/// <summary>
		/// The lists must be filled before CurrentBarType is set, because its setter looks the bar
		/// type up among existing items. Filling the lists sets SelectedIndex, which fires
		/// SelectedIndexChanged and so raises the change event during setup.
		/// </summary>
		public override void Initialize(GUIGTL GTL)
		{
			base.Initialize(GTL);
			PopulateTranslationTypeList();
			PopulateBarTypeList();
			UpdateGUIByGraphicType();
			if ((m_eGTLGraphicType == ManagedEnums.GraphicType.SV_GTL_GRAPHIC_TYPE_BAR) && (GTL != null))
			{
				this.CurrentBarType = (ManagedEnums.GfxBarType) GTL.BarType;
			}
		}

		/// <summary>
		/// Assigning Value on each spinner fires ValueChanged, so showing a driver raises the
		/// change event once for each field that actually changes.
		/// </summary>
		protected override void DisplayDriver(GUIFeedbackDriver feedbackDriver)
		{
			if (m_feedbackDriver != null)
			{
				SetSelectedTranslationType(feedbackDriver.TranslationType);
				udMaximum.Value = (decimal)feedbackDriver.MaxValue;
				udMinimum.Value = (decimal)feedbackDriver.MinValue;
				udIdentifier.Value = (decimal)(feedbackDriver.FeedbackType);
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
			this.lblBarType = new System.Windows.Forms.Label();
			this.cmbBarType = new System.Windows.Forms.ComboBox();
			this.udMaximum = new System.Windows.Forms.NumericUpDown();
			this.udMinimum = new System.Windows.Forms.NumericUpDown();
			this.lblMaximum = new System.Windows.Forms.Label();
			this.udIdentifier = new System.Windows.Forms.NumericUpDown();
			this.lblMinimum = new System.Windows.Forms.Label();
			this.lblTarget = new System.Windows.Forms.Label();
			this.cmbTranslation = new System.Windows.Forms.ComboBox();
			this.lblIdentifier = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.udMaximum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udMinimum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udIdentifier)).BeginInit();
			this.SuspendLayout();
			// 
			// lblBarType
			// 
			this.lblBarType.Location = new System.Drawing.Point(15, 129);
			this.lblBarType.Name = "lblBarType";
			this.lblBarType.Size = new System.Drawing.Size(66, 16);
			this.lblBarType.TabIndex = 19;
			this.lblBarType.Text = "Bar Type:";
			this.lblBarType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbBarType
			// 
			this.cmbBarType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBarType.Location = new System.Drawing.Point(85, 129);
			this.cmbBarType.Name = "cmbBarType";
			this.cmbBarType.Size = new System.Drawing.Size(104, 21);
			this.cmbBarType.TabIndex = 18;
			this.cmbBarType.SelectedIndexChanged += new System.EventHandler(this.cmbBarType_SelectedIndexChanged);
			// 
			// udMaximum
			// 
			this.udMaximum.Location = new System.Drawing.Point(85, 99);
			this.udMaximum.Maximum = new System.Decimal(new int[] {
																	  32767,
																	  0,
																	  0,
																	  0});
			this.udMaximum.Minimum = new System.Decimal(new int[] {
																	  32768,
																	  0,
																	  0,
																	  -2147483648});
			this.udMaximum.Name = "udMaximum";
			this.udMaximum.Size = new System.Drawing.Size(104, 20);
			this.udMaximum.TabIndex = 17;
			this.udMaximum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.udMaximum.ValueChanged += new System.EventHandler(this.udMaximum_ValueChanged);
			// 
			// udMinimum
			// 
			this.udMinimum.Location = new System.Drawing.Point(85, 69);
			this.udMinimum.Maximum = new System.Decimal(new int[] {
																	  32767,
																	  0,
																	  0,
																	  0});
			this.udMinimum.Minimum = new System.Decimal(new int[] {
																	  32768,
																	  0,
																	  0,
																	  -2147483648});
			this.udMinimum.Name = "udMinimum";
			this.udMinimum.Size = new System.Drawing.Size(104, 20);
			this.udMinimum.TabIndex = 16;
			this.udMinimum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.udMinimum.ValueChanged += new System.EventHandler(this.udMinimum_ValueChanged);
			// 
			// lblMaximum
			// 
			this.lblMaximum.Location = new System.Drawing.Point(15, 99);
			this.lblMaximum.Name = "lblMaximum";
			this.lblMaximum.Size = new System.Drawing.Size(66, 16);
			this.lblMaximum.TabIndex = 15;
			this.lblMaximum.Text = "Maximum:";
			this.lblMaximum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// udIdentifier
			// 
			this.udIdentifier.Location = new System.Drawing.Point(85, 8);
			this.udIdentifier.Maximum = new System.Decimal(new int[] {
																		 1023,
																		 0,
																		 0,
																		 0});
			this.udIdentifier.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.udIdentifier.Name = "udIdentifier";
			this.udIdentifier.Size = new System.Drawing.Size(104, 20);
			this.udIdentifier.TabIndex = 14;
			this.udIdentifier.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.udIdentifier.Value = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.udIdentifier.ValueChanged += new System.EventHandler(this.udIdentifier_ValueChanged);
			// 
			// lblMinimum
			// 
			this.lblMinimum.Location = new System.Drawing.Point(15, 69);
			this.lblMinimum.Name = "lblMinimum";
			this.lblMinimum.Size = new System.Drawing.Size(66, 16);
			this.lblMinimum.TabIndex = 13;
			this.lblMinimum.Text = "Minimum:";
			this.lblMinimum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTarget
			// 
			this.lblTarget.Location = new System.Drawing.Point(15, 39);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(66, 16);
			this.lblTarget.TabIndex = 11;
			this.lblTarget.Text = "Formatting:";
			this.lblTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbTranslation
			// 
			this.cmbTranslation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTranslation.Location = new System.Drawing.Point(85, 38);
			this.cmbTranslation.Name = "cmbTranslation";
			this.cmbTranslation.Size = new System.Drawing.Size(104, 21);
			this.cmbTranslation.TabIndex = 10;
			this.cmbTranslation.SelectedIndexChanged += new System.EventHandler(this.cmbTranslation_SelectedIndexChanged);
			// 
			// lblIdentifier
			// 
			this.lblIdentifier.Location = new System.Drawing.Point(15, 9);
			this.lblIdentifier.Name = "lblIdentifier";
			this.lblIdentifier.Size = new System.Drawing.Size(66, 16);
			this.lblIdentifier.TabIndex = 9;
			this.lblIdentifier.Text = "Identifier:";
			this.lblIdentifier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BaseDriverDictionary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.lblBarType);
			this.Controls.Add(this.cmbBarType);
			this.Controls.Add(this.udMaximum);
			this.Controls.Add(this.lblIdentifier);
			this.Controls.Add(this.udMinimum);
			this.Controls.Add(this.cmbTranslation);
			this.Controls.Add(this.lblMaximum);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.udIdentifier);
			this.Controls.Add(this.lblMinimum);
			this.Name = "BaseDriverDictionary";
			this.Size = new System.Drawing.Size(200, 159);
			((System.ComponentModel.ISupportInitialize)(this.udMaximum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udMinimum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udIdentifier)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		private void cmbTranslation_SelectedIndexChanged(object sender, EventArgs e)
		{
			RaiseFeedbackDriverChangedEvent();
		}

		#endregion 

		#region Utility Methods

		/// <summary>
		/// Falls back to NONE when nothing is selected or the selected item is not a
		/// CTranslationType.
		/// </summary>
		private ManagedEnums.DriverTranslationType GetSelectedTranslationType()
		{
			ManagedEnums.DriverTranslationType retType = ManagedEnums.DriverTranslationType.NONE;
			if (cmbTranslation.SelectedIndex >= 0)
			{
				DriverBase.CTranslationType dispTrans = cmbTranslation.Items[cmbTranslation.SelectedIndex] as DriverBase.CTranslationType;
				if (dispTrans != null)
				{
					retType = dispTrans.TranslationType;
				}
			}

			return retType;
		}

		/// <summary>
		/// UNIT_TYPE and NONE have no entry in the list, so they keep the current selection. Other
		/// types are matched by display text; ComboBox.FindString picks the first item whose text
		/// starts with that string, ignoring case, and a miss leaves the selection unchanged.
		/// </summary>
		private void SetSelectedTranslationType(ManagedEnums.DriverTranslationType eType)
		{
			switch (eType)
			{
				case ManagedEnums.DriverTranslationType.UNIT_TYPE :
				case ManagedEnums.DriverTranslationType.NONE :
					return;
				default :
					DriverBase.CTranslationType searchItem = new DriverBase.CTranslationType(eType);
					int index = cmbTranslation.FindString(searchItem.ToString());
					if (index >= 0)
					{
						cmbTranslation.SelectedIndex = index;
					}
					break;
			}

		}

		#endregion 

		#region Populate GUI Methods

		/// <summary>
		/// Offers only None and SolidBar, and selects None by default.
		/// </summary>
		private void PopulateBarTypeList()
		{
			cmbBarType.BeginUpdate();
			cmbBarType.Items.Clear();
			//add the barType_none
			DriverBase.CBarType item = new DriverBase.CBarType(ManagedEnums.GfxBarType.BarType_None);
			cmbBarType.Items.Add(item);
			//add the barType_solidBar
			item = new DriverBase.CBarType(ManagedEnums.GfxBarType.BarType_SolidBar);
			cmbBarType.Items.Add(item);
			//set the default barType_none
			cmbBarType.SelectedIndex = 0;
			cmbBarType.EndUpdate();
		}

		/// <summary>
		/// The four entries are matched by text in SetSelectedTranslationType, so their ToString
		/// values must stay distinct. The first entry is selected by default.
		/// </summary>
		private void PopulateTranslationTypeList()
		{
			cmbTranslation.BeginUpdate();
			cmbTranslation.Items.Clear();
			// populate 'Ascii - Input/Output' option
			DriverBase.CTranslationType translate = new DriverBase.CTranslationType(ManagedEnums.DriverTranslationType.ASCII_IO);
			cmbTranslation.Items.Add(translate);
			// populate 'Ascii - Surpress Output' option
			translate = new DriverBase.CTranslationType(ManagedEnums.DriverTranslationType.ASCII_SUPRESS_OUTPUT);
			cmbTranslation.Items.Add(translate);
			// populate 'Binary' option
			translate = new DriverBase.CTranslationType(ManagedEnums.DriverTranslationType.BINARY);
			cmbTranslation.Items.Add(translate);
			// populat 'Binary - Surpress Output' option
			translate = new DriverBase.CTranslationType(ManagedEnums.DriverTranslationType.BINARY_SUPRESS_OUTPUT);
			cmbTranslation.Items.Add(translate);

			cmbTranslation.SelectedIndex = 0;
			cmbTranslation.EndUpdate();
		}

		/// <summary>
		/// Identifier is never disabled here. List graphics edit only the translation, bar graphics
		/// edit the range and bar type, and NONE disables all of them. Any other graphic type
		/// leaves the enabled states as they were.
		/// </summary>
		protected void UpdateGUIByGraphicType()
		{
			switch (m_eGTLGraphicType)
			{
				case GraphicType.SV_GTL_GRAPHIC_TYPE_LIST :
					udMaximum.Enabled = false;
					udMinimum.Enabled = false;
					cmbTranslation.Enabled = true;
					cmbBarType.Enabled = false;
					break;
				case GraphicType.SV_GTL_GRAPHIC_TYPE_BAR :
					udMaximum.Enabled = true;
					udMinimum.Enabled = true;
					cmbTranslation.Enabled = false;
					cmbBarType.Enabled = true;
					break;
				case GraphicType.SV_GTL_GRAPHIC_TYPE_NONE :
					udMaximum.Enabled = false;
					udMinimum.Enabled = false;
					cmbTranslation.Enabled = false;
					cmbBarType.Enabled = false;
					break;
				default :
					break;
			}
		}
		#endregion 

		#region Property

		/// <summary>
		/// The getter returns BarType_None when nothing is selected. The setter selects the item
		/// whose text matches the value, and leaves the selection unchanged when there is no match.
		/// </summary>
		private ManagedEnums.GfxBarType CurrentBarType
		{
			get
			{
				ManagedEnums.GfxBarType CurrentBarType = ManagedEnums.GfxBarType.BarType_None;
				if (cmbBarType.SelectedIndex >= 0)
				{
					DriverBase.CBarType barItem = cmbBarType.Items[cmbBarType.SelectedIndex] as DriverBase.CBarType;
					if (barItem != null)
					{
						CurrentBarType = barItem.BarType;
					}
				}
				return CurrentBarType;
			}
			set
			{
				DriverBase.CBarType barItem = new DriverBase.CBarType(value);
				if (barItem != null)
				{
					int index = cmbBarType.FindString(barItem.ToString());
					if (index >= 0)
					{
						cmbBarType.SelectedIndex = index;
					}
				}
			}
		}

		#endregion 

		#region Base Driver Implementation
		/// <summary>
		/// Nothing is written unless the minimum is less than or equal to the maximum. For example,
		/// minimum 10 and maximum 5 shows the error and leaves both the GTL and the driver
		/// untouched, while 5 and 5 passes.
		/// </summary>
		public override void ApplyChanges(GUIGTL GTL)
		{
			bool isValidate = true;
			if (udMinimum.Value > udMaximum.Value)
			{
				isValidate = false;
				System.Windows.Forms.MessageBox.Show("Please reset the maximum and minimum values.", "Error");
			}

			if (isValidate && (GTL != null) && (m_feedbackDriver != null))
			{
				GTL.FeedbackDriver = m_feedbackDriver;
				// Only bar graphics carry a bar type, so other graphic types keep their stored
				// BarType.
				if (GTL.GraphicType == ManagedEnums.GraphicType.SV_GTL_GRAPHIC_TYPE_BAR)
				{
					GTL.BarType = this.CurrentBarType;
				}

				// The designer limits both spinners to -32768..32767 with no decimal places, so
				// these int casts cannot overflow. The uint cast for the identifier is safe
				// because its range comes from UpdateDriverInfo or the designer default of 1.
				m_feedbackDriver.MinValue = (int) (udMinimum.Value);
				m_feedbackDriver.MaxValue = (int) (udMaximum.Value);
				m_feedbackDriver.TranslationType = GetSelectedTranslationType();
				m_feedbackDriver.FeedbackType = (uint) (udIdentifier.Value);
			}
		}
		#endregion 

		#region Event Handlers 
		/// <summary>
		/// Every editable field raises the same change event and passes no details, so listeners
		/// must read the current state themselves.
		/// </summary>
		private void udMaximum_ValueChanged(object sender, System.EventArgs e)
		{
			RaiseFeedbackDriverChangedEvent();
		}

		private void udMinimum_ValueChanged(object sender, System.EventArgs e)
		{
			RaiseFeedbackDriverChangedEvent();
		}

		private void udIdentifier_ValueChanged(object sender, System.EventArgs e)
		{
			RaiseFeedbackDriverChangedEvent();
		}

		private void cmbBarType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RaiseFeedbackDriverChangedEvent();	
		}

		#endregion 
	}
}
