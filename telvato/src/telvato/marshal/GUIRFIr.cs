using System;
using System.Collections.Generic;

namespace telvato.marshal
{
    /// <summary>
    /// An RF-to-IR receiver, known by its network id, with its name and serial settings.
    /// </summary>
    [Serializable]
    public partial class GUIRFIr
    {
        private uint m_networkId;
        private string m_name = String.Empty;
        private GUIRs232Settings m_rs232Settings = new GUIRs232Settings();

        public GUIRFIr(uint networkId)
        {
            m_networkId = networkId;
        }

        public static uint MinNetworkId
        {
            get
            {
                return 1;
            }
        }

        public static uint MaxNetworkId
        {
            get
            {
                return 15;
            }
        }

        /// <summary>
        /// The id that addresses every receiver at once, one past the last network id.
        /// </summary>
        public static uint BroadCastId
        {
            get
            {
                return MaxNetworkId + 1;
            }
        }

        public uint NetworkId
        {
            get
            {
                return m_networkId;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public GUIRs232Settings Rs232Settings
        {
            get
            {
                return m_rs232Settings;
            }
            set
            {
                m_rs232Settings = value;
            }
        }
    }

    /// <summary>
    /// The receivers of a project, one for each network id, made when first asked for.
    /// </summary>
    [Serializable]
    public partial class GUIRFIrList
    {
        private SortedDictionary<uint, GUIRFIr> m_list = new SortedDictionary<uint, GUIRFIr>();

        public GUIRFIrList()
        {
        }

        /// <summary>
        /// Null for an id outside MinNetworkId..MaxNetworkId.
        /// </summary>
        public GUIRFIr GetRFIr(uint networkId)
        {
            GUIRFIr rfIr = null;
            if (networkId >= GUIRFIr.MinNetworkId && networkId <= GUIRFIr.MaxNetworkId)
            {
                if (!m_list.TryGetValue(networkId, out rfIr))
                {
                    rfIr = new GUIRFIr(networkId);
                    m_list.Add(networkId, rfIr);
                }
            }
            return rfIr;
        }
    }
}
