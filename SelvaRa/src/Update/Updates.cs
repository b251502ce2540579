using System;
using System.Xml.Serialization;


namespace Update
{
    /// <summary>
    /// Contains the information of both a beta and a release update.
    /// </summary>
    [Serializable]
    public class Updates
    {
        /// <summary>
        /// Either entry may be null. Public get/set properties let both be serialized.
        /// </summary>
        private Update m_beta; 
        private Update m_release;
        
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor.
        /// </summary>
        public Updates()
        {
           
        }

        public Update  Beta
        {
            get{return m_beta;}
            set{m_beta = value;}
        }

        public Update Release
        {
            get{return m_release;}
            set{m_release = value;}
        }

    }
}
