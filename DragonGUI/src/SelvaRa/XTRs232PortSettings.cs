/*
 * Provides a Windows Forms control with four drop-down lists for choosing RS-232 baud rate, data
 * bits, parity and stop bits. Each list holds small wrapper objects: ToString gives the shown text
 * and a property holds the enum value. Setting a Supported* property rebuilds its list, and the e*
 * properties read or select an entry by enum value. A user's change in a list goes through a
 * SelectedValueChanged handler to an On* method, which raises the matching public event unless
 * m_updating is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using telvato.ManagedEnums;

namespace SelvaRa
{
	public class XTRs232PortSettings : UserControl
	{
		#region constructor and initialization
			public XTRs232PortSettings()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because the combo boxes it fills are created
			// there.
			InitGuiItems();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitGuiItems()
		{
			// In design mode the lists are left empty.
			if(!DesignMode)
			{
				InitGuiBaudRate();
				InitGuiDataBits();
				InitGuiParity();
				InitGuiStopBits();
			}
		}
		private void InitGuiStopBits()
		{
			cmbStopBits.BeginUpdate();
			// Clearing the items also drops the current selection, so the matching e* getter
			// returns its default until a value is selected again. For example, after eStopBits =
			// TWO, setting SupportedStopBits leaves no selection, and eStopBits then reads ONE.
			cmbStopBits.Items.Clear();
			// The getter supplies every enum member when no set was configured, so the list is
			// never built from an empty source.
			foreach(RS232StopBitsType eStopBit in this.SupportedStopBits)
			{
				cmbStopBits.Items.Add(new XTStopBits(eStopBit));
			}
			cmbStopBits.EndUpdate();
		}	
		private void InitGuiDataBits()
		{
			cmbDataBits.BeginUpdate();
			cmbDataBits.Items.Clear();
			foreach(RS232DataBitsType eDataBits in this.SupportedDataBits)
			{
				cmbDataBits.Items.Add(new XTDataBits(eDataBits));
			}
			cmbDataBits.EndUpdate();
		}	
		private void InitGuiParity()
		{
			cmbParity.BeginUpdate();
			cmbParity.Items.Clear();
			foreach(RS232ParityType eParity in this.SupportedParities)
			{
				cmbParity.Items.Add(new XTParity(eParity));
			}
			cmbParity.EndUpdate();
		}
		private void InitGuiBaudRate()
		{
			cmbBaudRate.BeginUpdate();
			cmbBaudRate.Items.Clear();
			foreach(RS232BaudRateType eBaudRate in this.SupportedBaudRates)
			{
				cmbBaudRate.Items.Add(new XTBaudRate(eBaudRate));
			}
			cmbBaudRate.EndUpdate();
		}
		#endregion constructor

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.cmbStopBits = new System.Windows.Forms.ComboBox();
			this.cmbParity = new System.Windows.Forms.ComboBox();
			this.cmbDataBits = new System.Windows.Forms.ComboBox();
			this.cmbBaudRate = new System.Windows.Forms.ComboBox();
			this.lblStopBits = new System.Windows.Forms.Label();
			this.lblParity = new System.Windows.Forms.Label();
			this.lblDataBits = new System.Windows.Forms.Label();
			this.lblBaudRate = new System.Windows.Forms.Label();
			this.gbSettings = new System.Windows.Forms.GroupBox();
			this.gbSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmbStopBits
			// 
			this.cmbStopBits.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cmbStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStopBits.Location = new System.Drawing.Point(85, 122);
			this.cmbStopBits.Name = "cmbStopBits";
			this.cmbStopBits.Size = new System.Drawing.Size(124, 21);
			this.cmbStopBits.TabIndex = 30;
			this.cmbStopBits.SelectedValueChanged += new System.EventHandler(this.cmbStopBits_SelectedValueChanged);
			// 
			// cmbParity
			// 
			this.cmbParity.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cmbParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbParity.Location = new System.Drawing.Point(85, 88);
			this.cmbParity.Name = "cmbParity";
			this.cmbParity.Size = new System.Drawing.Size(124, 21);
			this.cmbParity.TabIndex = 29;
			this.cmbParity.SelectedValueChanged += new System.EventHandler(this.cmbParity_SelectedValueChanged);
			// 
			// cmbDataBits
			// 
			this.cmbDataBits.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cmbDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDataBits.Location = new System.Drawing.Point(85, 54);
			this.cmbDataBits.Name = "cmbDataBits";
			this.cmbDataBits.Size = new System.Drawing.Size(124, 21);
			this.cmbDataBits.TabIndex = 28;
			this.cmbDataBits.SelectedValueChanged += new System.EventHandler(this.cmbDataBits_SelectedValueChanged);
			// 
			// cmbBaudRate
			// 
			this.cmbBaudRate.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBaudRate.Location = new System.Drawing.Point(85, 20);
			this.cmbBaudRate.Name = "cmbBaudRate";
			this.cmbBaudRate.Size = new System.Drawing.Size(124, 21);
			this.cmbBaudRate.TabIndex = 27;
			this.cmbBaudRate.SelectedValueChanged += new System.EventHandler(this.cmbBaudRate_SelectedValueChanged);
			// 
			// lblStopBits
			// 
			this.lblStopBits.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblStopBits.AutoSize = true;
			this.lblStopBits.Location = new System.Drawing.Point(29, 126);
			this.lblStopBits.Name = "lblStopBits";
			this.lblStopBits.Size = new System.Drawing.Size(52, 13);
			this.lblStopBits.TabIndex = 26;
			this.lblStopBits.Text = "Stop Bits:";
			this.lblStopBits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblParity
			// 
			this.lblParity.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblParity.AutoSize = true;
			this.lblParity.Location = new System.Drawing.Point(46, 92);
			this.lblParity.Name = "lblParity";
			this.lblParity.Size = new System.Drawing.Size(36, 13);
			this.lblParity.TabIndex = 25;
			this.lblParity.Text = "Parity:";
			this.lblParity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDataBits
			// 
			this.lblDataBits.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblDataBits.AutoSize = true;
			this.lblDataBits.Location = new System.Drawing.Point(29, 58);
			this.lblDataBits.Name = "lblDataBits";
			this.lblDataBits.Size = new System.Drawing.Size(53, 13);
			this.lblDataBits.TabIndex = 24;
			this.lblDataBits.Text = "Data Bits:";
			this.lblDataBits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblBaudRate
			// 
			this.lblBaudRate.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblBaudRate.AutoSize = true;
			this.lblBaudRate.Location = new System.Drawing.Point(21, 24);
			this.lblBaudRate.Name = "lblBaudRate";
			this.lblBaudRate.Size = new System.Drawing.Size(61, 13);
			this.lblBaudRate.TabIndex = 23;
			this.lblBaudRate.Text = "Baud Rate:";
			this.lblBaudRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// gbSettings
			// 
			this.gbSettings.Controls.Add(this.cmbStopBits);
			this.gbSettings.Controls.Add(this.cmbBaudRate);
			this.gbSettings.Controls.Add(this.cmbParity);
			this.gbSettings.Controls.Add(this.lblBaudRate);
			this.gbSettings.Controls.Add(this.cmbDataBits);
			this.gbSettings.Controls.Add(this.lblDataBits);
			this.gbSettings.Controls.Add(this.lblParity);
			this.gbSettings.Controls.Add(this.lblStopBits);
			this.gbSettings.Location = new System.Drawing.Point(3, 3);
			this.gbSettings.Name = "gbSettings";
			this.gbSettings.Size = new System.Drawing.Size(230, 164);
			this.gbSettings.TabIndex = 31;
			this.gbSettings.TabStop = false;
			this.gbSettings.Text = "Settings";
			// 
			// XTRs232PortSettings
			// 
			this.Controls.Add(this.gbSettings);
			this.Name = "XTRs232PortSettings";
			this.Size = new System.Drawing.Size(238, 173);
			this.gbSettings.ResumeLayout(false);
			this.gbSettings.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region other
		public ComboBox cmbStopBits;
		public ComboBox cmbParity;
		public ComboBox cmbDataBits;
		public ComboBox cmbBaudRate;
		protected Label lblStopBits;
		protected Label lblParity;
		protected Label lblDataBits;
		protected Label lblBaudRate;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set by the eBaudRate and eDataBits setters while they change the selection, so the On*
		/// methods stay silent for those programmatic changes.
		/// </summary>
		protected bool m_updating;
		private RS232ParityType[] m_supportedParities;
		protected GroupBox gbSettings;
		private RS232DataBitsType[] m_supportedDataBits;
		private RS232BaudRateType[] m_supportedBaudRates;
		private RS232StopBitsType[] m_supportedStopBits;
		#endregion other

		#region properties
		[Browsable(false)]
		public RS232DataBitsType[] SupportedDataBits
		{
			get
			{
				RS232DataBitsType[] eVal = m_supportedDataBits;
				// A null or empty array falls back to all values of the enum, in Enum.GetValues
				// order. Assigning an empty array therefore shows the full list, not an empty one.
				if(eVal == null || eVal.Length==0)
				{
					eVal = (RS232DataBitsType[])Enum.GetValues(typeof(RS232DataBitsType));
				}
				return eVal;
			}
			set
			{
				// The array is stored as given, and the list is rebuilt at once from it.
				m_supportedDataBits = value;
				InitGuiDataBits();
			}
		}	
		[Browsable(false)]
		public RS232BaudRateType[] SupportedBaudRates
		{
			get
			{
				RS232BaudRateType[] eVal = m_supportedBaudRates;
				if(eVal == null || eVal.Length==0)
				{
					eVal = (RS232BaudRateType[])Enum.GetValues(typeof(RS232BaudRateType));
				}
				return eVal;
			}
			set
			{
				m_supportedBaudRates = value;
				InitGuiBaudRate();
			}
		}	
		[Browsable(false)]
		public RS232ParityType[] SupportedParities
		{
			get
			{
				RS232ParityType[] eVal = m_supportedParities;
				if(eVal == null || eVal.Length==0)
				{
					eVal = (RS232ParityType[])Enum.GetValues(typeof(RS232ParityType));
				}
				return eVal;
			}
			set
			{
				m_supportedParities = value;
				InitGuiParity();
			}
		}	
		[Browsable(false)]
		public RS232StopBitsType[] SupportedStopBits
		{
			get
			{
				RS232StopBitsType[] eVal = m_supportedStopBits;
				if(eVal == null || eVal.Length==0)
				{
					eVal = (RS232StopBitsType[])Enum.GetValues(typeof(RS232StopBitsType));
				}
				return eVal;
			}
			set
			{
				m_supportedStopBits = value;
				InitGuiStopBits();
			}
		}	

		/// <summary>
		/// The getter and setter work on the selected wrapper, not on the shown text.
		/// </summary>
		[Browsable(false)]
		public RS232BaudRateType eBaudRate
		{
			get 
			{
				// 9600 is returned when nothing is selected, e.g. before the list is filled or
				// right after it was rebuilt.
				RS232BaudRateType result = RS232BaudRateType.BAUD_9600;
				if(cmbBaudRate.SelectedItem != null)
				{
					XTBaudRate baud = cmbBaudRate.SelectedItem as XTBaudRate;
					if(baud != null)
					{
						result = baud.eBaudRate;
					}
				}
				return result; 
			}
			set
			{
				m_updating = true;
				foreach( object item in cmbBaudRate.Items )
				{
					XTBaudRate baud = item as XTBaudRate;
					if(baud!=null && baud.eBaudRate == value) 
					{
						cmbBaudRate.SelectedItem = baud;
						break;
					}
				}
				// If the value is not in the list and something is already selected, that
				// selection stays. Only with no selection does the first entry get chosen. Either
				// way, reading back can give a value other than the one set.
				if(cmbBaudRate.SelectedItem==null && cmbBaudRate.Items.Count>0)
				{
					cmbBaudRate.SelectedIndex=0;
				}
				m_updating = false;
			}
		}
		[Browsable(false)]
		public RS232DataBitsType eDataBits
		{
			
			get 
			{
				// EIGHT is the result when no data-bits entry is selected.
				RS232DataBitsType result = RS232DataBitsType.EIGHT;
				if(cmbDataBits.SelectedItem != null)
				{
					XTDataBits Bits = cmbDataBits.SelectedItem as XTDataBits;
					if(Bits != null)
					{
						result = Bits.eDataBits;
					}
				}
				return result; 
			}
			set
			{
				m_updating = true;
				foreach( object item in cmbDataBits.Items )
				{
					XTDataBits bits = item as XTDataBits;
					if(bits!=null && bits.eDataBits == value) 
					{
						cmbDataBits.SelectedItem = bits;
					}
				}
				// Same fallback as for baud rate: the first entry is taken only when the search
				// left no selection.
				if(cmbDataBits.SelectedItem==null && cmbDataBits.Items.Count>0)
				{
					cmbDataBits.SelectedIndex=0;
				}
				m_updating = false;
			}
		}

		[Browsable(false)]
		public RS232ParityType eParity
		{
			
			get 
			{
				// NONE is the result when no parity entry is selected.
				RS232ParityType result = RS232ParityType.NONE;
				if(cmbParity.SelectedItem != null)
				{
					XTParity parity = cmbParity.SelectedItem as XTParity;
					if(parity != null)
					{
						result = parity.eParity;
					}
				}
				return result; 
			}
			set
			{
				foreach( object item in cmbParity.Items )
				{
					XTParity parity = item as XTParity;
					if(parity!=null && parity.eParity == value) 
					{
						cmbParity.SelectedItem = parity;
						break;
					}
				}
				// When the requested parity is not listed and nothing is selected, the first
				// listed parity becomes the selection.
				if(cmbParity.SelectedItem==null && cmbParity.Items.Count>0)
				{
					cmbParity.SelectedIndex=0;
				}
			}
		}
		[Browsable(false)]
		public RS232StopBitsType eStopBits
		{
			
			get 
			{
				// ONE is the result when no stop-bits entry is selected.
				RS232StopBitsType result = RS232StopBitsType.ONE;

				if(cmbStopBits.SelectedItem != null)
				{
					XTStopBits stopBits = cmbStopBits.SelectedItem as XTStopBits;
					if(stopBits != null)
					{
						result = stopBits.eStopBits;
					}
				}
				return result; 
			}
			set
			{
				foreach( object item in cmbStopBits.Items )
				{
					XTStopBits stopBit = item as XTStopBits;
					if(stopBit!=null && stopBit.eStopBits == value) 
					{
						cmbStopBits.SelectedItem = stopBit;
						break;
					}
				}
				// When the requested stop bits are not listed and nothing is selected, the first
				// listed entry is chosen.
				if(cmbStopBits.SelectedItem==null && cmbStopBits.Items.Count>0)
				{
					cmbStopBits.SelectedIndex=0;
				}
			}
		}
		#endregion properties

		#region Internal class definitions
		/// <summary>
		/// Wraps one data-bits value for the combo box. The list displays ToString, and the getters
		/// read the enum back from the wrapper.
		/// </summary>
		private class XTDataBits
		{
			private RS232DataBitsType m_eDatabits; 
			public XTDataBits(RS232DataBitsType eVal)
			{
				eDataBits = eVal;
			}

			public RS232DataBitsType eDataBits
			{
				get 
				{
					return m_eDatabits; 
				}
				set
				{
					m_eDatabits = value; 
				}
			}

			/// <summary>
			/// Gives the text shown in the list. A value outside the four handled cases shows as an
			/// empty string.
			/// </summary>
			public override string ToString()
			{
				string sResult = string.Empty;
				switch(eDataBits)
				{
					case RS232DataBitsType.FIVE:
						sResult = "5";
						break;
					case RS232DataBitsType.SIX:
						sResult = "6";
						break;
					case RS232DataBitsType.SEVEN:
						sResult = "7";
						break;
					case RS232DataBitsType.EIGHT:
						sResult = "8";
						break;
				}
				return sResult;
			}
		}

		private class XTParity
		{
			private RS232ParityType m_eParity; 
			public XTParity(RS232ParityType eVal)
			{
				eParity = eVal;
			}
			public RS232ParityType eParity
			{
				get 
				{
					return m_eParity; 
				}
				set
				{
					m_eParity = value; 
				}
			}
			/// <summary>
			/// Enum members other than EVEN, NONE and ODD show as an empty string.
			/// </summary>
			public override string ToString()
			{
				string sResult = string.Empty;
				switch(eParity)
				{
					case RS232ParityType.EVEN:
						sResult = "Even";
						break;
					case RS232ParityType.NONE:
						sResult = "None";
						break;
					case RS232ParityType.ODD:
						sResult = "Odd";
						break;
				}
				return sResult;
			}
		}

		private class XTStopBits
		{
			private RS232StopBitsType m_eStopBit; 
			public XTStopBits(RS232StopBitsType eVal)
			{
				eStopBits = eVal;
			}
			public RS232StopBitsType eStopBits
			{
				get 
				{
					return m_eStopBit; 
				}
				set
				{
					m_eStopBit = value; 
				}
			}
			/// <summary>
			/// ONE_AND_HALF is shown as "1.5". An unhandled member shows as an empty string.
			/// </summary>
			public override string ToString()
			{
				string sResult = string.Empty;
				switch(eStopBits)
				{
					case RS232StopBitsType.ONE:
						sResult = "1";
						break;
					case RS232StopBitsType.ONE_AND_HALF:
						sResult = "1.5";
						break;
					case RS232StopBitsType.TWO:
						sResult = "2";
						break;
				}
				return sResult;
			}
		}

		private class XTBaudRate
		{
			private RS232BaudRateType m_eBaudRate; 
			public XTBaudRate(RS232BaudRateType eVal)
			{
				eBaudRate = eVal;
			}
			public RS232BaudRateType eBaudRate
			{
				get 
				{
					return m_eBaudRate; 
				}
				set
				{
					m_eBaudRate = value; 
				}
			}
			/// <summary>
			/// Shows the enum member's underlying integer, so the displayed rate is whatever number
			/// each member is defined with.
			/// </summary>
			public override string ToString()
			{
				return ((int)eBaudRate).ToString();
			}

		}
		#endregion Internal class definitions

		#region events

		/// <summary>
		/// Each event passes the newly selected value to its handlers.
		/// </summary>
		public delegate void Delegate__BaudRateChanged(RS232BaudRateType eBaudRate);
		public event Delegate__BaudRateChanged BaudRateChange;

		public delegate void Delegate_ParityChanged(RS232ParityType eParity);
		public event Delegate_ParityChanged ParityChanged;

		public delegate void Delegate_StopBitChanged(RS232StopBitsType eStopBit);
		public event Delegate_StopBitChanged StopBitChanged;

		public delegate void Delegate_DataBitChanged(RS232DataBitsType eDataBit);
		public event Delegate_DataBitChanged DataBitChanged;

		protected virtual void OnBaudRateChange()
		{
			// Raised only when a handler is attached, m_updating is false, and the selection is a
			// baud-rate wrapper. A change to no selection, such as when the list is cleared,
			// raises nothing.
			if(BaudRateChange != null && !m_updating)
			{
				if(this.cmbBaudRate.SelectedItem != null)
				{
					XTBaudRate baudrate = this.cmbBaudRate.SelectedItem as XTBaudRate;
					if(baudrate != null)
					{
						BaudRateChange(baudrate.eBaudRate);
					}
				}
			}
		}

		/// <summary>
		/// Wired up in InitializeComponent, and every selection change on the box passes through
		/// here.
		/// </summary>
		private void cmbBaudRate_SelectedValueChanged(object sender, System.EventArgs e)
		{
			OnBaudRateChange();
		}
		protected virtual void OnDataBitChanged()
		{
			// Same conditions as the baud-rate case: a handler exists, no update is in progress,
			// and a data-bits wrapper is selected.
			if(DataBitChanged != null && !m_updating)
			{
				if(this.cmbDataBits.SelectedItem != null)
				{
					XTDataBits databits = this.cmbDataBits.SelectedItem as XTDataBits;
					if(databits != null)
					{
						DataBitChanged(databits.eDataBits);
					}
				}
			}
		}
		private void cmbDataBits_SelectedValueChanged(object sender, System.EventArgs e)
		{
			OnDataBitChanged();
		}
		protected virtual void OnParityChanged()
		{
			// Fires only when a handler is attached, m_updating is false, and a parity wrapper is
			// selected.
			if(ParityChanged != null && !m_updating)
			{
				if(this.cmbParity.SelectedItem != null)
				{
					XTParity parity = this.cmbParity.SelectedItem as XTParity;
					if(parity != null)
					{
						ParityChanged(parity.eParity);
					}
				}
			}
		}
		private void cmbParity_SelectedValueChanged(object sender, System.EventArgs e)
		{
			OnParityChanged();
		}
		protected virtual void OnStopBitChanged()
		{
			// Fires only when a handler is attached, m_updating is false, and a stop-bits wrapper
			// is selected.
			if(StopBitChanged != null && !m_updating)
			{
				if(this.cmbStopBits.SelectedItem != null)
				{
					XTStopBits stopbit = this.cmbStopBits.SelectedItem as XTStopBits;
					if(stopbit != null)
					{
						StopBitChanged(stopbit.eStopBits);
					}
				}
			}
		}
		private void cmbStopBits_SelectedValueChanged(object sender, System.EventArgs e)
		{
			OnStopBitChanged();
		}
		#endregion events
	}
}
