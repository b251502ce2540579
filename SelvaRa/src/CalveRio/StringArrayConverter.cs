/*
 * Converts between string arrays and their comma-separated text for a property grid. ConvertTo
 * joins the items with a comma and a space, and ConvertFrom splits on commas and trims each item.
 * Any other source or target type goes to the TypeConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace CalveRio
{
    /// <summary>
    /// Shows a string array in a PropertyGrid as one comma-separated line and reads it back from
    /// that line, each item trimmed.
    /// </summary>
    public class StringArrayConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // Input that is not a string goes to the base, which throws NotSupportedException.
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            // Example: " a, b ,,c" gives "a", "b", "", "c". Empty items are kept, and an empty
            // string gives one empty item.
            string[] items = text.Split(',');
            for (int i = 0; i < items.Length; i++)
                items[i] = items[i].Trim();
            return items;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                string[] items = value as string[];
                // A null or non-array value shows as an empty line, and {"a","b"} shows as "a, b".
                return items == null ? string.Empty : string.Join(", ", items);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
