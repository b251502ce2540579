using System.ComponentModel;

namespace BaseUnit
{
	/// <summary>
	/// Offers "None" and the banks as a fixed list in the property grid, in the text the grid
	/// reads back ("Bank n").
	/// </summary>
	public class BankingConverter : StringConverter
	{
		private const uint BankCount = 8;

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
			string[] names = new string[BankCount + 1];
			names[0] = "None";
			for (uint bank = 1; bank <= BankCount; bank++)
			{
				names[bank] = "Bank " + bank;
			}
			return new StandardValuesCollection(names);
		}
	}
}
