namespace telvato.marshal
{
	public partial class GUIGTL
	{
		private uint m_bankNumber;

		/// <summary>The bank a source GTL tracks; 0 for none.</summary>
		internal uint BankNumber
		{
			get
			{
				return m_bankNumber;
			}
			set
			{
				m_bankNumber = value;
			}
		}
	}
}
