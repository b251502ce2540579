using System;

namespace CalveRio
{
    /// <summary>
    /// Describes one property that a <see cref="PropertyBag"/> shows in a PropertyGrid: its name,
    /// type, category, description, extra attributes and type converter.
    /// </summary>
    public class PropertySpec
    {
        private string m_name;
        private Type m_type;
        private string m_category;
        private string m_description;
        private Attribute[] m_attributes;
        private string m_converterTypeName;

        public PropertySpec(string name, Type type)
            : this(name, type, null, null)
        {
        }

        public PropertySpec(string name, Type type, string category)
            : this(name, type, category, null)
        {
        }

        public PropertySpec(string name, Type type, string category, string description)
        {
            m_name = name;
            m_type = type;
            m_category = category;
            m_description = description;
        }

        public string Name
        {
            get { return m_name; }
        }

        public Type Type
        {
            get { return m_type; }
        }

        public string Category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Attributes added to the property (for example ReadOnlyAttribute.Yes); null for none.
        /// </summary>
        public Attribute[] Attributes
        {
            get { return m_attributes; }
            set { m_attributes = value; }
        }

        /// <summary>
        /// Assembly-qualified name of the TypeConverter the grid uses for the value; null for the
        /// type's own converter.
        /// </summary>
        public string ConverterTypeName
        {
            get { return m_converterTypeName; }
            set { m_converterTypeName = value; }
        }
    }
}
