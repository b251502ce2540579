/*
 * Edits the name and RS-232 settings of a list of RF-IR devices one network ID at a time,
 * buffering edits per ID until they are applied. Initialize stores the list and shows the device
 * at the current ID. When the ID changes, the on-screen values are saved into the old ID's buffer
 * and the new ID's buffer is loaded, created from the device on first visit.
 * ApplyChangesToCurrentRFIR writes back only the shown device; ApplyChanges writes back every
 * buffer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelvaRa;
using telvato.ManagedEnums;
using telvato.marshal;


namespace XTXTR39
{
    public partial class XTRFIrSettings : UserControl
    {
        /// <summary>
        /// Edit buffer for one device, stored in m_RFIRStateList under its network ID, which is
        /// fixed at construction.
        /// </summary>
        class RFIRState
        {
            private string m_name;
            private uint m_netId;
            private GUIRs232Settings m_RS232Settings = null;

            public RFIRState(uint netId)
            {
                m_netId = netId;
            }

            public uint NetworkId
            {
                get { return m_netId; }
            }

            public GUIRs232Settings RS232Settings
            {
                get { return m_RS232Settings; }
                set { m_RS232Settings = value; }
            }

            public string Name
            {
                get { return m_name; }
                set { m_name = value; }
            }
        }

        /// <summary>
        /// One entry per device shown; entries are never removed, so ApplyChanges writes back every
        /// device visited since the control was created.
        /// </summary>
        private Dictionary<uint, RFIRState> m_RFIRStateList = new Dictionary<uint, RFIRState>();
        private GUIRFIrList m_RFIRList = null;

        #region constructor/destructor
        public XTRFIrSettings()
        {
            InitializeComponent();
        }
        #endregion /constructor/destructor

        #region methods
        private RFIRState GetRFIRState(uint netId)
        {
            RFIRState state = null;
            // TryGetValue leaves state null when the ID has no entry.
            m_RFIRStateList.TryGetValue(netId, out state);
            return state;
        }

        private void AddRFIrState(RFIRState state)
        {
            // The first state for an ID wins; a later one with the same ID is ignored rather than
            // replacing it.
            if (state != null && !m_RFIRStateList.ContainsKey(state.NetworkId))
            {
                m_RFIRStateList.Add(state.NetworkId, state);
            }
        }

        private RFIRState CreateRFIFState(GUIRFIr rfIr)
        {
            RFIRState state = null;

            if (rfIr != null)
            {
                state = new RFIRState(rfIr.NetworkId);
                state.RS232Settings = rfIr.Rs232Settings;
                state.Name = rfIr.Name;
            }

            return state;
        }
        #endregion /methods

        #region properties
        public telvato.marshal.GUIRFIr CurrentRFIr
        {
            get
            {
                GUIRFIr state = null;

                if (m_RFIRList != null)
                    state = m_RFIRList.GetRFIr(nameId.CurrentID);

                return state;
            }
            set
            {
                if (value != null)
                    nameId.CurrentID = value.NetworkId;
            }
        }
        #endregion /properties

        #region methods
        private void UpdateDisplay(GUIRFIr RF2IR)
        {
            if (RF2IR != null)
            {
                RFIRState state = GetRFIRState(RF2IR.NetworkId);
                if (state == null)
                {
                    // The new buffer is built from the device at nameId.CurrentID.
                    state = CreateRFIFState(CurrentRFIr);
                    if (state != null)
                    {
                        AddRFIrState(state);
                    }
                }

                if (state != null)
                {
                    xtRs232PortSettings.eBaudRate = state.RS232Settings.BaudRate;
                    xtRs232PortSettings.eDataBits = state.RS232Settings.DataBits;
                    xtRs232PortSettings.eStopBits = state.RS232Settings.StopBits;
                    xtRs232PortSettings.eParity = state.RS232Settings.Parity;
                    nameId.CurrentIDName = state.Name;
                }
            }
        }

        /// <summary>
        /// Must be called before use: while the list is null, CurrentRFIr returns null and ID
        /// changes neither save nor load anything.
        /// </summary>
        public void Initialize(GUIRFIrList RF2IRList)
        {
            m_RFIRList = RF2IRList;

            nameId.MaxID = GUIRFIr.MaxNetworkId;
            nameId.MinID = GUIRFIr.MinNetworkId;

            if (m_RFIRList != null)
            {
                UpdateDisplay(m_RFIRList.GetRFIr(nameId.CurrentID));
            }
        }

        /// <summary>
        /// Only updates an existing buffer; a device never displayed has no entry and these values
        /// are not kept. A fresh settings object is built from the controls and assigned to the
        /// buffer.
        /// </summary>
        private void SaveRFIRState(GUIRFIr rfIr)
        {
            if (rfIr != null)
            {
                RFIRState state = GetRFIRState(rfIr.NetworkId);
                if (state != null)
                {
                    GUIRs232Settings RS232Settings = new GUIRs232Settings();
                    RS232Settings.BaudRate = xtRs232PortSettings.eBaudRate;
                    RS232Settings.DataBits = xtRs232PortSettings.eDataBits;
                    RS232Settings.Parity = xtRs232PortSettings.eParity;
                    RS232Settings.StopBits = xtRs232PortSettings.eStopBits;

                    state.RS232Settings = RS232Settings;
                    state.Name = nameId.CurrentIDName;
                }
            }
        }

        /// <summary>
        /// Copies the buffered settings and name onto the device; skipped when either is null.
        /// </summary>
        private void ApplyChanges(RFIRState state, GUIRFIr RF2IR)
        {
            if (state != null && RF2IR != null)
            {
                RF2IR.Rs232Settings = state.RS232Settings;
                RF2IR.Name = state.Name;
            }
        }

        /// <summary>
        /// Saving first makes the write-back use the values now on screen, not those captured at
        /// the last ID change.
        /// </summary>
        public void ApplyChangesToCurrentRFIR()
        {
            // update the state
            SaveRFIRState(CurrentRFIr);

            // apply the current RFIR
            if (CurrentRFIr != null)
            {
                RFIRState state = GetRFIRState(CurrentRFIr.NetworkId);
                ApplyChanges(state, CurrentRFIr);
            }
        }

        /// <summary>
        /// Saves the on-screen values into the current buffer, then writes each buffer to the
        /// device found by its ID; an ID the list no longer returns is skipped by ApplyChanges'
        /// null check.
        /// </summary>
        public void ApplyChanges()
        {
            SaveRFIRState(CurrentRFIr);

            foreach (KeyValuePair<uint, RFIRState> pair in m_RFIRStateList)
            {
                ApplyChanges(pair.Value, m_RFIRList.GetRFIr(pair.Key));
            }
        }
        #endregion /methods

        #region event handlers

        /// <summary>
        /// Save must come before load: loading first would put the new device's values on screen
        /// and then save them into the old device's buffer.
        /// </summary>
        private void nameId_IDChangedEvent(object sender, IDChangedArgs e)
        {
            if (m_RFIRList != null)
            {
                SaveRFIRState(m_RFIRList.GetRFIr(e.OldID));
                UpdateDisplay(m_RFIRList.GetRFIr(e.NewID));
            }
        }

        #endregion /event handlers

        /// <summary>
        /// The data bits box is disabled, so the user cannot change it here; SaveRFIRState still
        /// copies whatever value it holds into the buffer.
        /// </summary>
        private void xtRs232PortSettings_Load(object sender, EventArgs e)
        {
            xtRs232PortSettings.cmbDataBits.Enabled = false;
        }
    }
}
