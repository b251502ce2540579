using System;

namespace CalveRio
{
    /// <summary>
    /// Arguments of a PropertyBag's GetValue and SetValue events: the property and its value.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        private PropertySpec m_property;
        private object m_value;

        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            m_property = property;
            m_value = value;
        }

        public PropertySpec Property
        {
            get { return m_property; }
        }

        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
