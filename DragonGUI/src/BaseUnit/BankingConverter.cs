using System.ComponentModel;
using telvato.BaseOptions;

namespace BaseUnit
{
	/// <summary>
	/// Offers "None" and the banks as a fixed list in the property grid, in the text the grid
	/// reads back ("Bank n").
	/// </summary>
	public class BankingConverter : StringConverter
	{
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
			string[] names = new string[GUIBank.BankCount + 1];
			names[0] = "None";
			for (uint bank = 1; bank <= GUIBank.BankCount; bank++)
			{
				names[bank] = "Bank " + bank;
			}
			return new StandardValuesCollection(names);
		}
	}
}
