using System;
using telvato.ManagedEnums;

namespace telvato.marshal
{
    /// <summary>
    /// A sense input used as a trigger; its trigger type is also the tier of its macro.
    /// </summary>
    [Serializable]
    public partial class GUISenseTrigger : GUIBase
    {
        private uint m_senseNumber;
        private SenseTriggerType m_triggerType = SenseTriggerType.SENSE_TRIGGER_NONE;

        public uint SenseNumber
        {
            get
            {
                return m_senseNumber;
            }
            set
            {
                m_senseNumber = value;
            }
        }

        public SenseTriggerType TriggerType
        {
            get
            {
                return m_triggerType;
            }
            set
            {
                m_triggerType = value;
            }
        }
    }

    /// <summary>
    /// The power management of one source; its management type is also the tier of its macro.
    /// </summary>
    [Serializable]
    public partial class GUIPowerManagement : GUIBase
    {
        private uint m_sourceNumber;
        private PowerManagementType m_managementType = PowerManagementType.PwrMgtNone;

        public uint SourceNumber
        {
            get
            {
                return m_sourceNumber;
            }
            set
            {
                m_sourceNumber = value;
            }
        }

        public PowerManagementType ManagementType
        {
            get
            {
                return m_managementType;
            }
            set
            {
                m_managementType = value;
            }
        }
    }
}
