/*
 * Extends the serial-settings control so one set of four boxes edits several settings objects in
 * turn. Settings come in through Rs232Settings and Rs232RouterSettings. UpdateDisplay rebuilds the
 * port list, and ShowActiveSetting binds the boxes to one object held in m_shownSettings, which
 * SaveShownSettings writes back into. The base class's m_updating flag is shared here and also
 * silences the driver list's handler. Nothing is bound until one of the settings properties is set
 * or the router box is toggled, because m_shownSettings starts null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using telvato.ManagedEnums;
using telvato.marshal;

namespace SelvaRa
{
	/// <summary>
	/// The serial settings of a unit's RS232 port and of the ports of an RS232 router behind it.
	/// The port list picks which settings the serial boxes show: the port itself or, while the
	/// router is enabled, one of the router's ports. The boxes' values are written back into the
	/// shown settings when another port is picked and whenever the settings are read.
	/// </summary>
	public class XTRs232RouterSettings : XTRs232PortSettings
	{
		private Label lblDriver;
		private ComboBox cmbDriver;
		private CheckBox chkRouterEnabled;
		private Label lblPort;
		private ComboBox cmbPort;
		private CheckBox chkDefaultPort;
		private NumericUpDown numDefaultPort;

		/// <summary>
		/// The port's own settings. GetActiveSetting creates an empty one when this is null, so it
		/// never returns null.
		/// </summary>
		private GUIRs232Settings m_rs232Settings;
		private ArrayList m_routerSettings = new ArrayList();
		/// <summary>
		/// The object the boxes are bound to, or null while unbound. While it is null, saving does
		/// nothing and port-list changes do not rebind.
		/// </summary>
		private GUIRs232Settings m_shownSettings;
		private DriverType m_currentDriver;
		private IEnumerable m_supportedDrivers;
		private uint m_systemPort;

		/// <summary>
		/// Raised when another driver is chosen, so the owner can narrow the serial choices.
		/// </summary>
		public event EventHandler DriverChangedEvent;

		/// <summary>
		/// The base constructor has already built and filled the serial boxes, so the router
		/// controls are added below them.
		/// </summary>
		public XTRs232RouterSettings()
		{
			InitializeRouterComponent();
		}

		#region properties
		/// <summary>
		/// The unit's system port these settings belong to; the owner keys its reads and saves on it.
		/// </summary>
		public uint SystemPort
		{
			get { return m_systemPort; }
			set { m_systemPort = value; }
		}

		[Browsable(false)]
		public IEnumerable SupportedDrivers
		{
			get { return m_supportedDrivers; }
			set
			{
				m_supportedDrivers = value;
				// Raising the flag keeps cmbDriver_SelectedIndexChanged from treating the refill
				// as a user choice. It also silences the base class's change events meanwhile.
				m_updating = true;
				cmbDriver.Items.Clear();
				if (value != null)
				{
					foreach (object driver in value)
					{
						cmbDriver.Items.Add(driver);
					}
				}
				// The stored driver is picked again after the refill, and no DriverChangedEvent is
				// raised here.
				cmbDriver.SelectedItem = m_currentDriver;
				m_updating = false;
			}
		}

		public bool ShowDriverList
		{
			get { return cmbDriver.Visible; }
			set
			{
				lblDriver.Visible = value;
				cmbDriver.Visible = value;
			}
		}

		public DriverType CurrentDriver
		{
			get { return m_currentDriver; }
			set
			{
				// The flag stops the combo's handler from calling SetDriver first. SetDriver then
				// raises DriverChangedEvent only when the value really differs, so setting the
				// current driver again raises nothing.
				m_updating = true;
				cmbDriver.SelectedItem = value;
				m_updating = false;
				SetDriver(value);
			}
		}

		public bool RouterEnabled
		{
			get { return chkRouterEnabled.Checked; }
			// Changing Checked runs chkRouterEnabled_CheckedChanged, which saves and rebuilds the
			// port list. Assigning the value it already has does nothing.
			set { chkRouterEnabled.Checked = value; }
		}

		public bool RouterDefaultPortEnabled
		{
			get { return chkDefaultPort.Checked; }
			set { chkDefaultPort.Checked = value; }
		}

		public uint DefaultPort
		{
			get { return (uint)numDefaultPort.Value; }
			// The value is clamped into the spin box's 1 to 8 range, so 0 becomes 1 and 12 becomes
			// 8.
			set { numDefaultPort.Value = Math.Max(numDefaultPort.Minimum, Math.Min(numDefaultPort.Maximum, value)); }
		}

		/// <summary>
		/// The settings of the router's ports (GUIRs232Settings, each with its port number).
		/// </summary>
		[Browsable(false)]
		public ArrayList Rs232RouterSettings
		{
			get
			{
				SaveShownSettings();
				// The list itself is returned, and after the save above its entries hold the
				// boxes' latest values.
				return m_routerSettings;
			}
			set
			{
				// A null list is replaced by an empty one so UpdateDisplay can enumerate it.
				m_routerSettings = (value != null) ? value : new ArrayList();
				m_shownSettings = null;
				UpdateDisplay();
			}
		}

		/// <summary>
		/// The settings of the port itself, with the driver chosen for it.
		/// </summary>
		[Browsable(false)]
		public GUIRs232Settings Rs232Settings
		{
			get
			{
				SaveShownSettings();
				// The driver is stamped into the settings on every read, so it follows the driver
				// list rather than the value first passed in.
				if (m_rs232Settings != null) m_rs232Settings.PortDriverType = m_currentDriver;
				return m_rs232Settings;
			}
			set
			{
				// Values still in the boxes are not saved before the settings are replaced. With a
				// null value, GetActiveSetting creates a fresh object when UpdateDisplay shows the
				// port itself.
				m_rs232Settings = value;
				m_shownSettings = null;
				UpdateDisplay();
				// The port's settings name the driver that uses the port.
				if (value != null) CurrentDriver = value.PortDriverType;
			}
		}
		#endregion properties

		#region methods
		/// <summary>
		/// The settings the serial boxes stand for: the chosen router port, or else the port itself.
		/// </summary>
		public GUIRs232Settings GetActiveSetting()
		{
			GUIRs232Settings settings = null;
			// Entry 0 is the string "Port", so the as-cast yields null for it and the port's own
			// settings are used. With the router disabled, the port's own settings are used every
			// time.
			if (RouterEnabled)
			{
				settings = cmbPort.SelectedItem as GUIRs232Settings;
			}
			if (settings == null)
			{
				if (m_rs232Settings == null)
				{
					m_rs232Settings = new GUIRs232Settings();
				}
				settings = m_rs232Settings;
			}
			return settings;
		}

		/// <summary>
		/// Fills the port list and the serial boxes from the settings held.
		/// </summary>
		public void UpdateDisplay()
		{
			GUIRs232Settings selected = cmbPort.SelectedItem as GUIRs232Settings;
			// Unbinding before the list is cleared keeps cmbPort_SelectedIndexChanged from saving
			// the boxes or rebinding while entries come and go; ShowActiveSetting binds again
			// below. Callers who want the boxes' edits kept must save before calling this.
			m_shownSettings = null;
			cmbPort.BeginUpdate();
			cmbPort.Items.Clear();
			cmbPort.Items.Add("Port");
			if (RouterEnabled)
			{
				foreach (object settings in m_routerSettings)
				{
					// Entries of any other type are skipped.
					if (settings is GUIRs232Settings)
					{
						cmbPort.Items.Add(settings);
					}
				}
			}
			cmbPort.EndUpdate();
			// The previous router port stays chosen if it is still listed; otherwise the port
			// itself is chosen. For example, with router port 2 chosen, clearing the router box
			// leaves only "Port", so index 0 is chosen.
			cmbPort.SelectedIndex = (selected != null && cmbPort.Items.Contains(selected)) ? cmbPort.Items.IndexOf(selected) : 0;
			ShowActiveSetting();
			numDefaultPort.Enabled = RouterEnabled && RouterDefaultPortEnabled;
			chkDefaultPort.Enabled = RouterEnabled;
		}

		private void ShowActiveSetting()
		{
			m_shownSettings = GetActiveSetting();
			// A value missing from the offered list makes the box fall back to its first entry,
			// and the next save writes that entry into the settings. In the base class only the
			// baud rate and data bits setters raise m_updating, so parity and stop bits changes
			// can raise their events here.
			eBaudRate = m_shownSettings.BaudRate;
			eDataBits = m_shownSettings.DataBits;
			eParity = m_shownSettings.Parity;
			eStopBits = m_shownSettings.StopBits;
		}

		private void SaveShownSettings()
		{
			if (m_shownSettings != null)
			{
				m_shownSettings.BaudRate = eBaudRate;
				m_shownSettings.DataBits = eDataBits;
				m_shownSettings.Parity = eParity;
				m_shownSettings.StopBits = eStopBits;
			}
		}

		private void SetDriver(DriverType driver)
		{
			if (driver != m_currentDriver)
			{
				m_currentDriver = driver;
				if (DriverChangedEvent != null)
				{
					DriverChangedEvent(this, EventArgs.Empty);
				}
			}
		}
		#endregion methods

		#region event handlers
		private void cmbDriver_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Items that are not DriverType values are ignored, as is any change made while
			// m_updating is set.
			if (!m_updating && cmbDriver.SelectedItem is DriverType)
			{
				SetDriver((DriverType)cmbDriver.SelectedItem);
			}
		}

		private void cmbPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_shownSettings != null)
			{
				// The boxes are saved into the old object before rebinding. The other order would
				// write the new object's own values back and lose the edits made for the old port.
				SaveShownSettings();
				ShowActiveSetting();
			}
		}

		private void cmbPort_Format(object sender, ListControlConvertEventArgs e)
		{
			GUIRs232Settings settings = e.ListItem as GUIRs232Settings;
			if (settings != null)
			{
				// Only router entries are reworded, and the "Port" string shows as it is. Format
				// fires only because FormattingEnabled is set below.
				e.Value = "Router Port " + settings.Port;
			}
		}

		private void chkRouterEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// The boxes are saved first because UpdateDisplay unbinds them.
			SaveShownSettings();
			UpdateDisplay();
		}

		private void chkDefaultPort_CheckedChanged(object sender, EventArgs e)
		{
			// The default port can be edited only while both the router box and the default port
			// box are checked.
			numDefaultPort.Enabled = RouterEnabled && RouterDefaultPortEnabled;
		}
		#endregion event handlers

		private void InitializeRouterComponent()
		{
			this.lblDriver = new Label();
			this.cmbDriver = new ComboBox();
			this.chkRouterEnabled = new CheckBox();
			this.lblPort = new Label();
			this.cmbPort = new ComboBox();
			this.chkDefaultPort = new CheckBox();
			this.numDefaultPort = new NumericUpDown();
			((ISupportInitialize)(this.numDefaultPort)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDriver
			// 
			this.lblDriver.AutoSize = true;
			// These controls sit below the base group box, which ends at y 167.
			this.lblDriver.Location = new System.Drawing.Point(6, 178);
			this.lblDriver.Name = "lblDriver";
			this.lblDriver.Text = "Driver:";
			this.lblDriver.Visible = false;
			// 
			// cmbDriver
			// 
			this.cmbDriver.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbDriver.Location = new System.Drawing.Point(88, 174);
			this.cmbDriver.Name = "cmbDriver";
			this.cmbDriver.Size = new System.Drawing.Size(145, 21);
			this.cmbDriver.TabIndex = 32;
			this.cmbDriver.Visible = false;
			this.cmbDriver.SelectedIndexChanged += new EventHandler(this.cmbDriver_SelectedIndexChanged);
			// 
			// chkRouterEnabled
			// 
			this.chkRouterEnabled.AutoSize = true;
			this.chkRouterEnabled.Location = new System.Drawing.Point(9, 204);
			this.chkRouterEnabled.Name = "chkRouterEnabled";
			this.chkRouterEnabled.TabIndex = 33;
			this.chkRouterEnabled.Text = "RS232 Router";
			this.chkRouterEnabled.CheckedChanged += new EventHandler(this.chkRouterEnabled_CheckedChanged);
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Location = new System.Drawing.Point(6, 234);
			this.lblPort.Name = "lblPort";
			this.lblPort.Text = "Settings of:";
			// 
			// cmbPort
			// 
			this.cmbPort.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbPort.FormattingEnabled = true;
			this.cmbPort.Format += new ListControlConvertEventHandler(this.cmbPort_Format);
			this.cmbPort.Location = new System.Drawing.Point(88, 230);
			this.cmbPort.Name = "cmbPort";
			this.cmbPort.Size = new System.Drawing.Size(145, 21);
			this.cmbPort.TabIndex = 34;
			this.cmbPort.SelectedIndexChanged += new EventHandler(this.cmbPort_SelectedIndexChanged);
			// 
			// chkDefaultPort
			// 
			this.chkDefaultPort.AutoSize = true;
			this.chkDefaultPort.Location = new System.Drawing.Point(9, 262);
			this.chkDefaultPort.Name = "chkDefaultPort";
			this.chkDefaultPort.TabIndex = 35;
			this.chkDefaultPort.Text = "Default Port:";
			this.chkDefaultPort.CheckedChanged += new EventHandler(this.chkDefaultPort_CheckedChanged);
			// 
			// numDefaultPort
			// 
			this.numDefaultPort.Location = new System.Drawing.Point(130, 260);
			// DefaultPort clamps against these limits.
			this.numDefaultPort.Maximum = 8;
			this.numDefaultPort.Minimum = 1;
			this.numDefaultPort.Name = "numDefaultPort";
			this.numDefaultPort.Size = new System.Drawing.Size(50, 20);
			this.numDefaultPort.TabIndex = 36;
			this.numDefaultPort.Value = 1;
			// 
			// XTRs232RouterSettings
			// 
			this.Controls.Add(this.lblDriver);
			this.Controls.Add(this.cmbDriver);
			this.Controls.Add(this.chkRouterEnabled);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.cmbPort);
			this.Controls.Add(this.chkDefaultPort);
			this.Controls.Add(this.numDefaultPort);
			this.Name = "XTRs232RouterSettings";
			this.Size = new System.Drawing.Size(245, 290);
			((ISupportInitialize)(this.numDefaultPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
