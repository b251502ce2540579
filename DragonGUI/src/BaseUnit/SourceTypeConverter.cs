using System;
using System.ComponentModel;
using telvato.ManagedEnums;

namespace BaseUnit
{
	/// <summary>
	/// Offers the source types as a fixed list of names in the property grid.
	/// </summary>
	public class SourceTypeConverter : StringConverter
	{
		public static string GetSourceTypeName(SourceTypes type)
		{
			return Enum.GetName(typeof(SourceTypes), type);
		}

		/// <summary>
		/// A name that is no source type gives the type's default value.
		/// </summary>
		public static SourceTypes GetSourceType(string name)
		{
			SourceTypes type = default(SourceTypes);
			if (name != null && Enum.IsDefined(typeof(SourceTypes), name))
			{
				type = (SourceTypes)Enum.Parse(typeof(SourceTypes), name);
			}
			return type;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Enum.GetNames(typeof(SourceTypes)));
		}
	}
}
