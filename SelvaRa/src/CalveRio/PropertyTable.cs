using System.Collections;

namespace CalveRio
{
    /// <summary>
    /// A <see cref="PropertyBag"/> that keeps the values itself, by property name. The grid reads
    /// and writes them through the bag; the code through the indexer. SetValue is still raised
    /// after the grid writes a value.
    /// </summary>
    public class PropertyTable : PropertyBag
    {
        private Hashtable m_values = new Hashtable();

        public object this[string key]
        {
            get { return m_values[key]; }
            set { m_values[key] = value; }
        }

        protected override void OnGetValue(PropertySpecEventArgs e)
        {
            e.Value = m_values[e.Property.Name];
            base.OnGetValue(e);
        }

        protected override void OnSetValue(PropertySpecEventArgs e)
        {
            m_values[e.Property.Name] = e.Value;
            base.OnSetValue(e);
        }
    }
}
