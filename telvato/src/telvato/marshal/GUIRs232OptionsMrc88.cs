/*
 * Holds an MRC88's serial configuration: two system ports, and the port that each driver of each
 * device uses. Each system port keeps its own line settings, a router on/off flag, a default-port
 * flag and number, and a list of router port settings numbered from 1. Settings go in and out only
 * as copies, so a caller's later edits never reach the stored objects. Driver assignments are kept
 * in a list keyed by driver type and device id. SetDriverPort and RemoveDriverPort maintain that
 * list, and GetAvailablePorts reads it to offer only the ports that no other driver already holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using telvato.ManagedEnums;

namespace telvato.marshal
{
    /// <summary>
    /// The RS232 options of an MRC88: for each system port its line settings and its router
    /// (eight router ports with their own settings, a default port), and which port each driver
    /// uses.
    /// </summary>
    [Serializable]
    public partial class GUIRs232OptionsMrc88
    {
        /// <summary>
        /// Per-system-port state. It is marked serializable because the outer class's private
        /// fields hold instances of it.
        /// </summary>
        [Serializable]
        private class SystemPortOptions
        {
            public GUIRs232Settings Settings = new GUIRs232Settings();
            public bool RouterEnabled;
            public bool DefaultPortEnabled;
            public uint DefaultPort;
            /// <summary>
            /// Holds GUIRs232Settings objects only. The constructor fills it, and SetRouterSettings
            /// replaces it with a list of copies.
            /// </summary>
            public ArrayList RouterSettings = new ArrayList();
        }

        /// <summary>
        /// One driver's port assignment, identified by the pair of Driver and DeviceId. At most one
        /// entry exists per pair, because SetDriverPort updates an existing entry instead of adding
        /// a second.
        /// </summary>
        [Serializable]
        private class DriverPort
        {
            public DriverType Driver;
            public int DeviceId;
            /// <summary>
            /// The Used flags say whether the matching number means anything. IsPortUsed compares
            /// RouterPortUsed but reads SystemPort regardless of SystemPortUsed.
            /// </summary>
            public bool SystemPortUsed;
            public int SystemPort;
            public bool RouterPortUsed;
            public int RouterPort;
        }

        /// <summary>
        /// Index 0 is the primary system port and index 1 the secondary; GetSystemPort maps port
        /// numbers onto these two slots.
        /// </summary>
        private SystemPortOptions[] m_systemPorts = new SystemPortOptions[2];
        private List<DriverPort> m_driverPorts = new List<DriverPort>();

        public GUIRs232OptionsMrc88()
        {
            for (int i = 0; i < m_systemPorts.Length; i++)
            {
                m_systemPorts[i] = new SystemPortOptions();
                // Gives each system port's settings a port number equal to its index, which
                // matches PRIMARY_SYSTEM_PORT (0) and SECONDARY_SYSTEM_PORT (1).
                m_systemPorts[i].Settings.Port = (uint)i;
                // Router ports are numbered from 1 up to and including ROUTER_PORT_COUNT.
                // GetAvailablePorts passes these numbers to IsPortUsed as router port numbers.
                for (uint port = 1; port <= BaseOptions.GUIOptionsSP4.ROUTER_PORT_COUNT; port++)
                {
                    GUIRs232Settings settings = new GUIRs232Settings();
                    settings.Port = port;
                    m_systemPorts[i].RouterSettings.Add(settings);
                }
            }
        }

        /// <summary>
        /// The com port; the expanded port is SECONDARY_SYSTEM_PORT.
        /// </summary>
        public static uint PRIMARY_SYSTEM_PORT
        {
            get
            {
                return 0;
            }
        }

        public static uint SECONDARY_SYSTEM_PORT
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Only SECONDARY_SYSTEM_PORT selects slot 1; every other value, such as 0 or 7, selects
        /// the primary slot, so no input can index outside the array.
        /// </summary>
        private SystemPortOptions GetSystemPort(uint systemPort)
        {
            return m_systemPorts[systemPort == SECONDARY_SYSTEM_PORT ? 1 : 0];
        }

        public bool IsRouterEnabled(uint systemPort)
        {
            return GetSystemPort(systemPort).RouterEnabled;
        }

        public void SetRouterEnabled(uint systemPort, bool bEnabled)
        {
            GetSystemPort(systemPort).RouterEnabled = bEnabled;
        }

        public bool IsRouterDefaultPortEnabled(uint systemPort)
        {
            return GetSystemPort(systemPort).DefaultPortEnabled;
        }

        public void EnableRouterDefaultPort(uint systemPort, bool bEnabled)
        {
            GetSystemPort(systemPort).DefaultPortEnabled = bEnabled;
        }

        public uint GetRouterDefaultPort(uint systemPort)
        {
            return GetSystemPort(systemPort).DefaultPort;
        }

        public void SetRouterDefaultPort(uint systemPort, uint port)
        {
            GetSystemPort(systemPort).DefaultPort = port;
        }

        /// <summary>
        /// Copies of the settings of the router ports, so the caller's edits take effect only
        /// through SetRouterSettings.
        /// </summary>
        public ArrayList GetRouterSettings(uint systemPort)
        {
            ArrayList list = new ArrayList();
            foreach (GUIRs232Settings settings in GetSystemPort(systemPort).RouterSettings)
            {
                // Each element is copied, so changing a returned object leaves the stored router
                // settings unchanged.
                list.Add(settings.Copy());
            }
            return list;
        }

        public void SetRouterSettings(uint systemPort, ArrayList settings)
        {
            // The new list replaces the old one wholesale. A null argument leaves the system port
            // with no router settings at all.
            ArrayList list = new ArrayList();
            if (settings != null)
            {
                foreach (object item in settings)
                {
                    // Elements that are not GUIRs232Settings are dropped without error.
                    GUIRs232Settings rs232 = item as GUIRs232Settings;
                    if (rs232 != null)
                    {
                        list.Add(rs232.Copy());
                    }
                }
            }
            GetSystemPort(systemPort).RouterSettings = list;
        }

        public GUIRs232Settings GetRs232Settings(uint systemPort)
        {
            // Returns a copy; a changed copy has to be passed back through SetRs232Settings to
            // take effect.
            return GetSystemPort(systemPort).Settings.Copy();
        }

        public void SetRs232Settings(uint systemPort, GUIRs232Settings settings)
        {
            // Null is ignored and the current settings are kept.
            if (settings != null)
            {
                GetSystemPort(systemPort).Settings = settings.Copy();
            }
        }

        private DriverPort FindDriverPort(DriverType driver, int deviceId)
        {
            // Returns null when no entry matches both the driver type and the device id.
            return m_driverPorts.Find(delegate(DriverPort item) { return item.Driver == driver && item.DeviceId == deviceId; });
        }

        /// <summary>
        /// The port a driver of a device uses; false when none is set.
        /// </summary>
        public bool GetDriverPort(ref bool bSystemPort, ref int systemPort, ref bool bRouterPort, ref int routerPort, DriverType driver, int deviceId)
        {
            DriverPort driverPort = FindDriverPort(driver, deviceId);
            // When no entry exists the ref arguments are left exactly as the caller passed them,
            // so callers must check the return value before reading them.
            if (driverPort != null)
            {
                bSystemPort = driverPort.SystemPortUsed;
                systemPort = driverPort.SystemPort;
                bRouterPort = driverPort.RouterPortUsed;
                routerPort = driverPort.RouterPort;
            }
            return driverPort != null;
        }

        internal void SetDriverPort(DriverType driver, bool bSystemPort, int systemPort, bool bRouterPort, int routerPort, int deviceId)
        {
            // Works as an insert-or-update: an existing entry for this driver and device has every
            // port field overwritten.
            DriverPort driverPort = FindDriverPort(driver, deviceId);
            if (driverPort == null)
            {
                driverPort = new DriverPort();
                driverPort.Driver = driver;
                driverPort.DeviceId = deviceId;
                m_driverPorts.Add(driverPort);
            }
            driverPort.SystemPortUsed = bSystemPort;
            driverPort.SystemPort = systemPort;
            driverPort.RouterPortUsed = bRouterPort;
            driverPort.RouterPort = routerPort;
        }

        internal void RemoveDriverPort(DriverType driver, int deviceId)
        {
            DriverPort driverPort = FindDriverPort(driver, deviceId);
            if (driverPort != null)
            {
                // Removing an entry that is not present does nothing.
                m_driverPorts.Remove(driverPort);
            }
        }

        /// <summary>
        /// The ports of a system port that no other driver uses: its router ports when the
        /// router is enabled, otherwise the system port itself.
        /// </summary>
        public ArrayList GetAvailablePorts(uint systemPort, DriverType driver, int deviceId)
        {
            ArrayList ports = new ArrayList();
            SystemPortOptions options = GetSystemPort(systemPort);
            // With the router on, only router ports are offered and the system port itself is not.
            // With the router off, only the system port itself is offered.
            if (options.RouterEnabled)
            {
                foreach (GUIRs232Settings settings in options.RouterSettings)
                {
                    if (!IsPortUsed(systemPort, true, (int)settings.Port, driver, deviceId))
                    {
                        ports.Add(settings.Copy());
                    }
                }
            }
            else if (!IsPortUsed(systemPort, false, 0, driver, deviceId))
            {
                // The single entry describes the system port itself and is a copy of its line
                // settings.
                ports.Add(options.Settings.Copy());
            }
            return ports;
        }

        private bool IsPortUsed(uint systemPort, bool bRouterPort, int routerPort, DriverType driver, int deviceId)
        {
            foreach (DriverPort driverPort in m_driverPorts)
            {
                // An entry blocks the port only if it belongs to a different driver or device, is
                // on the same system port number and is of the same kind, router or direct. For
                // router ports the router port number must also match. Example: driver A, device 1
                // holds router port 3 on system port 0. A query for driver B finds port 3 used,
                // while a query for A, device 1 finds it free, because a driver's own entry never
                // counts against it.
                if ((driverPort.Driver != driver || driverPort.DeviceId != deviceId)
                    && driverPort.SystemPort == (int)systemPort
                    && driverPort.RouterPortUsed == bRouterPort
                    && (!bRouterPort || driverPort.RouterPort == routerPort))
                {
                    // The first blocking entry is enough to mark the port as used.
                    return true;
                }
            }
            return false;
        }
    }
}
