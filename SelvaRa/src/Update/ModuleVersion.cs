/*
 * Holds a four-part module version as plain int fields behind get/set properties, and compares two
 * instances by turning each into System.Version, so major decides first, then minor, build and
 * revision.
 */
namespace Update
{
    using System;

    /// <summary>
    /// Version of a module as read from the update file. Public get/set properties let it be
    /// XML-serialized.
    /// </summary>
    [Serializable]
    public class ModuleVersion
    {
        private int m_major;
        private int m_minor;
        private int m_build;
        private int m_revision;

        public ModuleVersion()
        {
        }

        public int Major { get { return m_major; } set { m_major = value; } }
        public int Minor { get { return m_minor; } set { m_minor = value; } }
        public int Build { get { return m_build; } set { m_build = value; } }
        public int Revision { get { return m_revision; } set { m_revision = value; } }

        private Version ToVersion()
        {
            // A negative part makes the Version constructor throw ArgumentOutOfRangeException, so
            // comparing or printing such a version fails.
            return new Version(m_major, m_minor, m_build, m_revision);
        }

        public static bool operator >(ModuleVersion a, ModuleVersion b)
        {
            return a.ToVersion() > b.ToVersion();
        }

        public static bool operator <(ModuleVersion a, ModuleVersion b)
        {
            // Swaps the operands into >, so equal versions give false for both < and >.
            return b > a;
        }

        public override string ToString()
        {
            return ToVersion().ToString();
        }
    }
}
