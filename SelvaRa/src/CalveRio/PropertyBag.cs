/*
 * Exposes a set of properties defined at run time to anything that reads objects through
 * ICustomTypeDescriptor, such as a PropertyGrid. GetProperties builds one PropertySpecDescriptor
 * per spec on every call, turning the spec's category, description, converter name and extra
 * attributes into descriptor attributes. Those descriptors route each read and write back into the
 * bag's OnGetValue and OnSetValue, which raise the GetValue and SetValue events. A subclass can
 * override these hooks to store values itself, as PropertyTable does. The other
 * ICustomTypeDescriptor members defer to TypeDescriptor's default handling for the bag's own type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace CalveRio
{
    /// <summary>
    /// An object whose properties are the <see cref="PropertySpec"/>s in <see cref="Properties"/>,
    /// for a PropertyGrid. The values are not kept here: reading a property raises
    /// <see cref="GetValue"/> and writing one raises <see cref="SetValue"/>.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        /// <summary>
        /// The specs of a bag, in the order they were added.
        /// </summary>
        public class PropertySpecCollection : IEnumerable
        {
            /// <summary>
            /// Duplicate names are not rejected; enumeration and GetByName both follow insertion
            /// order.
            /// </summary>
            private List<PropertySpec> m_specs = new List<PropertySpec>();

            public void Add(PropertySpec spec)
            {
                m_specs.Add(spec);
            }

            /// <summary>
            /// The first spec with the name, or null.
            /// </summary>
            public PropertySpec GetByName(string name)
            {
                // String == compares ordinally and case-sensitively, so "Size" does not find
                // "size".
                return m_specs.Find(delegate(PropertySpec spec) { return spec.Name == name; });
            }

            public IEnumerator GetEnumerator()
            {
                return m_specs.GetEnumerator();
            }
        }

        /// <summary>
        /// Shows one spec of the bag in the grid and reads and writes it through the bag.
        /// </summary>
        private class PropertySpecDescriptor : PropertyDescriptor
        {
            private PropertyBag m_bag;
            private PropertySpec m_spec;

            public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attrs)
                : base(spec.Name, attrs)
            {
                m_bag = bag;
                m_spec = spec;
            }

            public override Type ComponentType
            {
                // The component is always the bag, which matches what GetPropertyOwner returns.
                get { return m_bag.GetType(); }
            }

            public override bool IsReadOnly
            {
                // True only when the spec's Attributes include ReadOnlyAttribute.Yes, because
                // Matches checks the attribute of that type in this descriptor's collection.
                get { return Attributes.Matches(ReadOnlyAttribute.Yes); }
            }

            public override Type PropertyType
            {
                get { return m_spec.Type; }
            }

            public override bool CanResetValue(object component)
            {
                // Values live outside the descriptor, so there is nothing to reset to: the grid's
                // Reset stays unavailable and ResetValue does nothing.
                return false;
            }

            public override object GetValue(object component)
            {
                // Value starts as null and the bag's handlers fill it in. If none does, the grid
                // shows null.
                PropertySpecEventArgs e = new PropertySpecEventArgs(m_spec, null);
                m_bag.OnGetValue(e);
                return e.Value;
            }

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                m_bag.OnSetValue(new PropertySpecEventArgs(m_spec, value));
                // Raised after the bag's SetValue handlers have run, so listeners on the
                // descriptor see the stored value.
                OnValueChanged(component, EventArgs.Empty);
            }

            public override bool ShouldSerializeValue(object component)
            {
                // False for every value, so the grid never shows a value in bold as changed from
                // its default.
                return false;
            }
        }

        private PropertySpecCollection m_properties = new PropertySpecCollection();

        public event PropertySpecEventHandler GetValue;
        public event PropertySpecEventHandler SetValue;

        public PropertySpecCollection Properties
        {
            get { return m_properties; }
        }

        protected virtual void OnGetValue(PropertySpecEventArgs e)
        {
            // With no subscriber, the event args keep whatever Value they already hold; from a
            // descriptor read, that is null.
            if (GetValue != null)
                GetValue(this, e);
        }

        protected virtual void OnSetValue(PropertySpecEventArgs e)
        {
            if (SetValue != null)
                SetValue(this, e);
        }

        #region ICustomTypeDescriptor
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            // The grid gets no default property to select first.
            return null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // Both overloads end up in the one below, which builds a descriptor for every spec
            // whatever attributes are passed.
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            // Built anew on each call, so specs added later appear the next time the grid reads
            // the bag.
            List<PropertyDescriptor> props = new List<PropertyDescriptor>();
            foreach (PropertySpec spec in m_properties)
            {
                List<Attribute> attrs = new List<Attribute>();
                if (spec.Category != null)
                    attrs.Add(new CategoryAttribute(spec.Category));
                if (spec.Description != null)
                    attrs.Add(new DescriptionAttribute(spec.Description));
                // The converter is given by name, and TypeConverterAttribute resolves it when the
                // grid asks for the converter.
                if (spec.ConverterTypeName != null)
                    attrs.Add(new TypeConverterAttribute(spec.ConverterTypeName));
                // Extra attributes come last; for example, ReadOnlyAttribute.Yes here makes the
                // descriptor's IsReadOnly true.
                if (spec.Attributes != null)
                    attrs.AddRange(spec.Attributes);
                props.Add(new PropertySpecDescriptor(spec, this, attrs.ToArray()));
            }
            return new PropertyDescriptorCollection(props.ToArray());
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // Descriptor calls therefore receive the bag itself as their component.
            return this;
        }
        #endregion
    }
}
