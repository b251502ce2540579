/*
 * Serializable record for one available update: its ModuleVersion, a URL, whether it is a beta or
 * a release, and an optional note. Each property is a plain get and set over its field.
 */
namespace Update
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class Update
    {
        public enum StatusType
        {
            evBeta,
            evRelease
        }

        private ModuleVersion m_version;
        private string m_url;
        private Update.StatusType m_status;
        /// <summary>
        /// OptionalField with VersionAdded = 2 lets data serialized before m_note existed still
        /// deserialize, leaving the note null.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private string m_note;

        public string Note
        {
            get
            {
                return this.m_note;
            }
            set
            {
                this.m_note = value;
            }
        }

        public Update.StatusType Status
        {
            get
            {
                return this.m_status;
            }
            set
            {
                this.m_status = value;
            }
        }

        public string URL
        {
            get
            {
                return this.m_url;
            }
            set
            {
                this.m_url = value;
            }
        }

        public ModuleVersion Version
        {
            get
            {
                return this.m_version;
            }
            set
            {
                this.m_version = value;
            }
        }
    }
}
