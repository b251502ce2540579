using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using telvato.marshal;
using telvato.ManagedEnums;

namespace telvato
{
    /// <summary>
    /// The palette: the IR and RS232 command database of brands, their components and the
    /// components' commands. It is kept in one XML file in the PALETTE_FILES folder, the same form
    /// that .xml palettes are imported from and exported to. Commands handed out are copies; a copy
    /// stored again (AddCommand, ModifyIR) updates the entry it was read from. Learning and tests go
    /// through the DevicePort that DevicePort.DefaultName names.
    /// </summary>
    public partial class CDEBCI
    {
        public delegate void __Delegate_DisplayErrorMsgEvent(string msg);
        public delegate void __Delegate_ImportBCIProgressEvent(string filename, uint pct, bool success);
        public delegate void __Delegate_ImportedComponentEvent(string brand, string component);
        public delegate void __Delegate_ImportBCIFinishEvent();

        public event __Delegate_DisplayErrorMsgEvent DisplayErrorMsgEvent;
        public event __Delegate_ImportBCIProgressEvent ImportBCIProgressEvent;
        public event __Delegate_ImportedComponentEvent ImportedComponentEvent;
        public event __Delegate_ImportBCIFinishEvent ImportBCIFinishEvent;

        public const string PALETTE_FILE = "Palette.xml";

        /// <summary>
        /// What every learning device takes: IR learned plain or as a toggle, and hex IR and RS232
        /// entered by hand and sent by the device.
        /// </summary>
        private static readonly CommandDataType[] LEARNABLE_TYPES = new CommandDataType[] {
            CommandDataType.IR, CommandDataType.TOGGLEIR, CommandDataType.HEXIR, CommandDataType.SerialData };

        private readonly string m_file;
        private readonly SortedDictionary<string, SortedDictionary<string, List<GUIBCICommand>>> m_brands =
            new SortedDictionary<string, SortedDictionary<string, List<GUIBCICommand>>>(StringComparer.OrdinalIgnoreCase);
        private uint m_lastId;
        private ConnectedDeviceType m_learningDevice = ConnectedDeviceType.PCIR;
        private List<GUIBCICommand> m_clipCommands = new List<GUIBCICommand>();
        private string m_clipComponent;

        /// <summary>
        /// Opens the palette kept in paletteFolder (the PALETTE_FILES folder); a missing file is an
        /// empty palette.
        /// </summary>
        public CDEBCI(string paletteFolder)
        {
            Directory.CreateDirectory(paletteFolder);
            m_file = Path.Combine(paletteFolder, PALETTE_FILE);
            if (File.Exists(m_file))
            {
                Merge(ReadXml(m_file), null);
            }
        }

        #region learning device

        /// <summary>
        /// The chosen learning device, as far as the palette asks: the command types it learns.
        /// </summary>
        public class ConnectedDevice
        {
            public CommandDataType[] SupportedCommandsForLearning
            {
                get { return (CommandDataType[])LEARNABLE_TYPES.Clone(); }
            }
        }

        public ConnectedDeviceType LearningDevice
        {
            get { return m_learningDevice; }
            set { m_learningDevice = value; }
        }

        /// <summary>
        /// Null while no learning device is chosen.
        /// </summary>
        public ConnectedDevice CurrentConnectedDevice
        {
            get { return m_learningDevice == ConnectedDeviceType.None ? null : new ConnectedDevice(); }
        }

        public bool get_CanDeviceLearnCmdType(ConnectedDeviceType device, CommandDataType type)
        {
            return device != ConnectedDeviceType.None && Array.IndexOf(LEARNABLE_TYPES, type) >= 0;
        }

        /// <summary>
        /// The unit that learns for a base unit of that family; the PC's own IR learner for the rest.
        /// </summary>
        public ConnectedDeviceType GetLearningDeviceFromBaseUnit(BaseUnitType eBaseUnit)
        {
            string name = eBaseUnit.ToString();
            if (eBaseUnit == BaseUnitType.evMRC44)
                return ConnectedDeviceType.MRC44;
            if (eBaseUnit == BaseUnitType.evMRC88)
                return ConnectedDeviceType.MRC88;
            if (eBaseUnit == BaseUnitType.evMRC88m || eBaseUnit == BaseUnitType.evMRC88mBridge)
                return ConnectedDeviceType.MRC88m;
            if (name.Contains("XTR39") || eBaseUnit == BaseUnitType.evXTR)
                return ConnectedDeviceType.XTR39;
            if (name.Contains("SPLCD") || name.StartsWith("Gen") || name.StartsWith("evLCD"))
                return ConnectedDeviceType.SPLCD;
            if (name.Contains("M110") || name.EndsWith("M1") || eBaseUnit == BaseUnitType.PM1ex)
                return ConnectedDeviceType.PM110;
            return ConnectedDeviceType.PCIR;
        }

        /// <summary>
        /// Learns the command's code from the learning device and stores it; false, with the error
        /// shown, when the device gives none.
        /// </summary>
        public bool LearnIR(GUIBCICommand cmd, BciToggleRecordType toggleMode)
        {
            byte[] code = Exchange("LEARN", cmd.Type + " " + toggleMode, new byte[0]);
            if (code == null || code.Length == 0)
            {
                return false;
            }
            cmd.IR = code;
            ModifyIR(cmd);
            return true;
        }

        /// <summary>
        /// Has the learning device send the command: an RF2IR (XTR39) through the receiver rfIr with
        /// its serial settings, any other device with rs232. Failures are shown, not thrown.
        /// </summary>
        public void TestCommand(GUIBCICommand cmd, GUIRs232Settings rs232, GUIRFIr rfIr)
        {
            if (cmd == null || !cmd.IRExists)
            {
                RaiseError("The command has no code to test.");
                return;
            }
            string how = cmd.Type.ToString();
            if (m_learningDevice == ConnectedDeviceType.XTR39 && rfIr != null)
                how += " " + rfIr.Rs232Settings.SettingsString + " NET=" + rfIr.NetworkId;
            else if (rs232 != null)
                how += " " + rs232.SettingsString;
            Exchange("TEST", how, cmd.IR);
        }

        private byte[] Exchange(string command, string header, byte[] code)
        {
            byte[] head = Encoding.ASCII.GetBytes(header + "\n");
            byte[] data = new byte[head.Length + code.Length];
            head.CopyTo(data, 0);
            code.CopyTo(data, head.Length);
            try
            {
                using (DevicePort port = new DevicePort(DevicePort.DefaultName))
                {
                    port.Open();
                    return port.Request(command, data);
                }
            }
            catch (Exception e)
            {
                if (!CDEPrjXferBase.IsPortError(e))
                    throw;
                RaiseError("The learning device failed: " + e.Message);
                return null;
            }
        }

        private void RaiseError(string msg)
        {
            if (DisplayErrorMsgEvent != null)
                DisplayErrorMsgEvent(msg);
        }

        #endregion

        #region brands and components

        private static bool IsValidName(string name)
        {
            return name != null && name.Trim().Length > 0;
        }

        private static bool IsUEI(CommandDataType type)
        {
            return type == CommandDataType.UEI_SIMPLE || type == CommandDataType.UEI_SIMPLE_V2;
        }

        /// <summary>
        /// A command counts for a list of types when its type is listed (any type for null) and,
        /// in palette mode, when it has a code.
        /// </summary>
        private static bool Counts(GUIBCICommand cmd, CommandDataType[] types, bool bPalette)
        {
            return (types == null || Array.IndexOf(types, cmd.Type) >= 0) && (!bPalette || cmd.IRExists);
        }

        private SortedDictionary<string, List<GUIBCICommand>> FindBrand(string brand)
        {
            SortedDictionary<string, List<GUIBCICommand>> components = null;
            if (brand != null)
                m_brands.TryGetValue(brand, out components);
            return components;
        }

        private List<GUIBCICommand> FindComponent(string brand, string component)
        {
            SortedDictionary<string, List<GUIBCICommand>> components = FindBrand(brand);
            List<GUIBCICommand> commands = null;
            if (components != null && component != null)
                components.TryGetValue(component, out commands);
            return commands;
        }

        /// <summary>
        /// Brands with a command of the types; outside palette mode also brands with no command
        /// yet, so that they can be filled.
        /// </summary>
        public ArrayList GetBrands(CommandDataType[] types, bool bPalette)
        {
            ArrayList brands = new ArrayList();
            foreach (KeyValuePair<string, SortedDictionary<string, List<GUIBCICommand>>> brand in m_brands)
            {
                bool empty = true, counts = false;
                foreach (List<GUIBCICommand> commands in brand.Value.Values)
                {
                    empty &= commands.Count == 0;
                    counts |= commands.Exists(delegate(GUIBCICommand c) { return Counts(c, types, bPalette); });
                }
                if (counts || (empty && !bPalette))
                    brands.Add(brand.Key);
            }
            return brands;
        }

        public ArrayList GetComponents(string brand, CommandDataType[] types, bool bPalette)
        {
            ArrayList list = new ArrayList();
            SortedDictionary<string, List<GUIBCICommand>> components = FindBrand(brand);
            if (components != null)
            {
                foreach (KeyValuePair<string, List<GUIBCICommand>> component in components)
                {
                    if ((component.Value.Count == 0 && !bPalette) ||
                        component.Value.Exists(delegate(GUIBCICommand c) { return Counts(c, types, bPalette); }))
                        list.Add(component.Key);
                }
            }
            return list;
        }

        /// <summary>
        /// One bucket for each type and code group the component's commands have; outside palette
        /// mode also an empty bucket (code group 0) for each listed type it has no command of.
        /// </summary>
        public List<GUICommandBucket> GetCommandBuckets(string brand, string component, CommandDataType[] types, bool bPalette)
        {
            List<GUICommandBucket> buckets = new List<GUICommandBucket>();
            List<GUIBCICommand> commands = FindComponent(brand, component);
            if (commands != null)
            {
                List<GUIBCICommand> sorted = commands.FindAll(delegate(GUIBCICommand c) { return Counts(c, types, bPalette); });
                sorted.Sort(delegate(GUIBCICommand a, GUIBCICommand b)
                {
                    return a.Type != b.Type ? a.Type.CompareTo(b.Type) : a.GroupCode.CompareTo(b.GroupCode);
                });
                foreach (GUIBCICommand cmd in sorted)
                {
                    AddBucket(buckets, cmd.Type, cmd.GroupCode);
                }
                if (!bPalette && types != null)
                {
                    foreach (CommandDataType type in types)
                    {
                        if (!buckets.Exists(delegate(GUICommandBucket b) { return b.DataType == type; }))
                            AddBucket(buckets, type, 0);
                    }
                }
            }
            return buckets;
        }

        private static void AddBucket(List<GUICommandBucket> buckets, CommandDataType type, uint group)
        {
            if (!buckets.Exists(delegate(GUICommandBucket b) { return b.DataType == type && b.CodeGroup == group; }))
            {
                GUICommandBucket bucket = new GUICommandBucket();
                bucket.DataType = type;
                bucket.CodeGroup = group;
                buckets.Add(bucket);
            }
        }

        public bool DoesComponentExist(string brand, string component)
        {
            return FindComponent(brand, component) != null;
        }

        public bool AddBrand(string brand)
        {
            if (!IsValidName(brand) || FindBrand(brand) != null)
                return false;
            m_brands.Add(brand, new SortedDictionary<string, List<GUIBCICommand>>(StringComparer.OrdinalIgnoreCase));
            Save();
            return true;
        }

        public bool AddComponent(string brand, string component)
        {
            SortedDictionary<string, List<GUIBCICommand>> components = FindBrand(brand);
            if (components == null || !IsValidName(component) || components.ContainsKey(component))
                return false;
            components.Add(component, new List<GUIBCICommand>());
            Save();
            return true;
        }

        /// <summary>
        /// Note the order: the new name first.
        /// </summary>
        public bool RenameBrand(string newName, string brand)
        {
            SortedDictionary<string, List<GUIBCICommand>> components = FindBrand(brand);
            SortedDictionary<string, List<GUIBCICommand>> other = FindBrand(newName);
            if (components == null || !IsValidName(newName) || (other != null && other != components))
                return false;
            m_brands.Remove(brand);
            m_brands.Add(newName, components);
            foreach (List<GUIBCICommand> commands in components.Values)
            {
                commands.ForEach(delegate(GUIBCICommand c) { c.Brand = newName; });
            }
            Save();
            return true;
        }

        public bool RenameComponent(string brand, string newName, string component)
        {
            SortedDictionary<string, List<GUIBCICommand>> components = FindBrand(brand);
            List<GUIBCICommand> commands = FindComponent(brand, component);
            List<GUIBCICommand> other = FindComponent(brand, newName);
            if (commands == null || !IsValidName(newName) || (other != null && other != commands))
                return false;
            components.Remove(component);
            components.Add(newName, commands);
            commands.ForEach(delegate(GUIBCICommand c) { c.Component = newName; });
            Save();
            return true;
        }

        public void DeleteBrand(string brand)
        {
            if (brand != null && m_brands.Remove(brand))
                Save();
        }

        public void DeleteComponent(string brand, string component)
        {
            SortedDictionary<string, List<GUIBCICommand>> components = FindBrand(brand);
            if (components != null && component != null && components.Remove(component))
                Save();
        }

        #endregion

        #region commands

        /// <summary>
        /// A new command for the component, not stored until AddCommand.
        /// </summary>
        public GUIBCICommand CreateCommand(string brand, string component, string name, CommandDataType type, uint groupCode)
        {
            GUIBCICommand cmd = new GUIBCICommand();
            cmd.Brand = brand;
            cmd.Component = component;
            cmd.Name = name;
            cmd.Type = type;
            cmd.GroupCode = groupCode;
            return cmd;
        }

        /// <summary>
        /// Copies of the component's commands of one type and code group; with bAll false only
        /// those that have a code.
        /// </summary>
        public List<GUIBCICommand> GetCommands(string brand, string component, CommandDataType type, uint groupCode, bool bAll)
        {
            List<GUIBCICommand> list = new List<GUIBCICommand>();
            List<GUIBCICommand> commands = FindComponent(brand, component);
            if (commands != null)
            {
                foreach (GUIBCICommand cmd in commands)
                {
                    if (cmd.Type == type && cmd.GroupCode == groupCode && (bAll || cmd.IRExists))
                        list.Add((GUIBCICommand)cmd.Clone());
                }
            }
            return list;
        }

        private static GUIBCICommand Find(List<GUIBCICommand> commands, GUIBCICommand cmd)
        {
            return commands == null ? null : commands.Find(delegate(GUIBCICommand c)
            {
                return c.Type == cmd.Type && c.GroupCode == cmd.GroupCode &&
                    String.Equals(c.Name, cmd.Name, StringComparison.OrdinalIgnoreCase);
            });
        }

        /// <summary>
        /// Stores the command under its brand and component. A command of the same name, type and
        /// code group is updated when it is the entry this command was read from; any other one
        /// makes the call fail.
        /// </summary>
        public bool AddCommand(GUIBCICommand cmd)
        {
            List<GUIBCICommand> commands = FindComponent(cmd.Brand, cmd.Component);
            if (commands == null || !IsValidName(cmd.Name))
                return false;
            GUIBCICommand stored = Find(commands, cmd);
            if (stored != null)
            {
                if (stored.BciId != cmd.BciId)
                    return false;
                stored.Codes = ((GUIBCICommand)cmd.Clone()).Codes;
            }
            else
            {
                Store(commands, cmd);
            }
            Save();
            return true;
        }

        private void Store(List<GUIBCICommand> commands, GUIBCICommand cmd)
        {
            GUIBCICommand stored = (GUIBCICommand)cmd.Clone();
            stored.BciId = cmd.BciId = ++m_lastId;
            commands.Add(stored);
        }

        /// <summary>
        /// Stores the command's new code in its entry; false when it has none.
        /// </summary>
        public bool ModifyIR(GUIBCICommand cmd)
        {
            GUIBCICommand stored = Find(FindComponent(cmd.Brand, cmd.Component), cmd);
            if (stored == null)
                return false;
            stored.Codes = ((GUIBCICommand)cmd.Clone()).Codes;
            Save();
            return true;
        }

        /// <summary>
        /// Renames the command under every type it has in its component.
        /// </summary>
        public bool RenameCommand(GUIBCICommand cmd, string newName)
        {
            List<GUIBCICommand> commands = FindComponent(cmd.Brand, cmd.Component);
            if (commands == null || !IsValidName(newName) ||
                (!String.Equals(newName, cmd.Name, StringComparison.OrdinalIgnoreCase) &&
                 commands.Exists(delegate(GUIBCICommand c) { return String.Equals(c.Name, newName, StringComparison.OrdinalIgnoreCase); })))
                return false;
            List<GUIBCICommand> same = commands.FindAll(delegate(GUIBCICommand c)
            {
                return String.Equals(c.Name, cmd.Name, StringComparison.OrdinalIgnoreCase);
            });
            if (same.Count == 0)
                return false;
            same.ForEach(delegate(GUIBCICommand c) { c.Name = newName; });
            cmd.Name = newName;
            Save();
            return true;
        }

        /// <summary>
        /// Deletes the command of its type and code group only.
        /// </summary>
        public bool DeleteCommand(GUIBCICommand cmd)
        {
            List<GUIBCICommand> commands = FindComponent(cmd.Brand, cmd.Component);
            GUIBCICommand stored = Find(commands, cmd);
            if (stored == null)
                return false;
            commands.Remove(stored);
            Save();
            return true;
        }

        #endregion

        #region copy and paste

        public void Copy(List<GUIBCICommand> commands)
        {
            m_clipComponent = null;
            m_clipCommands = commands.ConvertAll(delegate(GUIBCICommand c) { return (GUIBCICommand)c.Clone(); });
        }

        /// <summary>
        /// Copies a whole component, to be pasted into a brand.
        /// </summary>
        public void Copy(string brand, string component)
        {
            List<GUIBCICommand> commands = FindComponent(brand, component);
            if (commands != null)
            {
                Copy(commands);
                m_clipComponent = component;
            }
        }

        /// <summary>
        /// Named by where the paste lands: commands of a type into a command bucket (eCommands), a
        /// copied component into a brand (eBrand). Nothing is copied to land on a component.
        /// </summary>
        public bool CanPaste(BCIPasteSourceType eSource, CommandDataType type)
        {
            switch (eSource)
            {
                case BCIPasteSourceType.eCommands:
                    return m_clipCommands.Exists(delegate(GUIBCICommand c) { return c.Type == type; });
                case BCIPasteSourceType.eBrand:
                    return m_clipComponent != null;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Commands replace those of the same name, type and code group.
        /// </summary>
        public bool Paste(BCIPasteSourceType eSource, string brand, string component, CommandDataType type)
        {
            if (!CanPaste(eSource, type))
                return false;
            if (eSource == BCIPasteSourceType.eBrand)
            {
                component = m_clipComponent;
                if (FindBrand(brand) == null)
                    return false;
                if (FindComponent(brand, component) == null)
                    AddComponent(brand, component);
            }
            List<GUIBCICommand> commands = FindComponent(brand, component);
            if (commands == null)
                return false;
            foreach (GUIBCICommand clip in m_clipCommands)
            {
                if (eSource == BCIPasteSourceType.eBrand || clip.Type == type)
                    Put(commands, brand, component, clip);
            }
            Save();
            return true;
        }

        /// <summary>
        /// A command into a component: its code replaces that of the entry of the same name, type
        /// and code group, or it becomes a new entry.
        /// </summary>
        private void Put(List<GUIBCICommand> commands, string brand, string component, GUIBCICommand cmd)
        {
            GUIBCICommand copy = (GUIBCICommand)cmd.Clone();
            copy.Brand = brand;
            copy.Component = component;
            GUIBCICommand stored = Find(commands, copy);
            if (stored != null)
                stored.Codes = copy.Codes;
            else
                Store(commands, copy);
        }

        #endregion
    }
}
