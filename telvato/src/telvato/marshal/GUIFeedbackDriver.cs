/*
 * Holds the settings of one feedback driver as plain fields that the editor reads and writes
 * through properties, with no checks between them. The whole object is serializable. A fixed table
 * of intervals is turned into GUITimeSetting objects so that a Frequency can be picked from a
 * list, and ToString gives the text the driver is listed under.
 */
using System;
using System.Collections;
using telvato.BaseOptions;
using telvato.ManagedEnums;

namespace telvato.marshal
{
    /// <summary>
    /// How a GTL shows the feedback a driver reads from a device: what it reads (FeedbackType,
    /// Target port, input), how often, its range and its translation.
    /// </summary>
    [Serializable]
    public partial class GUIFeedbackDriver
    {
        /// <summary>
        /// Fixed table behind SupportedFrequencyValues; its order is the order in which the choices
        /// are listed.
        /// </summary>
        private static readonly int[] m_frequencies = new int[] { 1, 2, 5, 10, 30, 60 };

        private uint m_feedbackType;
        private uint m_target;
        /// <summary>
        /// Starts at 1, the first entry of m_frequencies; the setter accepts any value, including
        /// one that is not in the table.
        /// </summary>
        private uint m_frequency = 1;
        /// <summary>
        /// Nothing here keeps m_minValue at or below m_maxValue; both start at 0 and are set
        /// independently.
        /// </summary>
        private int m_minValue;
        private int m_maxValue;
        private DriverInputType m_inputType = DriverInputType.RS232;
        private DriverTranslationType m_translationType = DriverTranslationType.NONE;
        private bool m_supportFrequency = true;

        /// <summary>
        /// The polling intervals offered, as time settings in seconds.
        /// </summary>
        public static ArrayList SupportedFrequencyValues
        {
            get
            {
                // A new list is built on every call, so a caller may change or reorder it without
                // affecting the table or other callers.
                ArrayList list = new ArrayList();
                foreach (int frequency in m_frequencies)
                {
                    list.Add(new GUITimeSetting(frequency));
                }
                return list;
            }
        }

        public uint FeedbackType
        {
            get
            {
                return m_feedbackType;
            }
            set
            {
                m_feedbackType = value;
            }
        }

        public uint Target
        {
            get
            {
                return m_target;
            }
            set
            {
                m_target = value;
            }
        }

        public uint Frequency
        {
            get
            {
                return m_frequency;
            }
            set
            {
                m_frequency = value;
            }
        }

        public int MinValue
        {
            get
            {
                return m_minValue;
            }
            set
            {
                m_minValue = value;
            }
        }

        public int MaxValue
        {
            get
            {
                return m_maxValue;
            }
            set
            {
                m_maxValue = value;
            }
        }

        public DriverInputType InputType
        {
            get
            {
                return m_inputType;
            }
            set
            {
                m_inputType = value;
            }
        }

        public DriverTranslationType TranslationType
        {
            get
            {
                return m_translationType;
            }
            set
            {
                m_translationType = value;
            }
        }

        public bool SupportFrequency
        {
            get
            {
                return m_supportFrequency;
            }
            set
            {
                m_supportFrequency = value;
            }
        }

        /// <summary>
        /// The feedback list finds a driver by this text.
        /// </summary>
        public override string ToString()
        {
            // The number is written in decimal, so a feedback type of 7 gives "7"; two drivers
            // with the same type give the same text.
            return m_feedbackType.ToString();
        }
    }
}
