namespace ZenroRa
{
	/// <summary>
	/// An MRC44 zone also keeps the display contrast of its primary and secondary keypads.
	/// </summary>
	public class ZoneOptionsStateMrc44 : ZoneOptionsStateMrc
	{
		private uint m_primaryKeypadContrast;
		private uint m_secondaryKeypadContrast;

		public ZoneOptionsStateMrc44( uint zoneNumber ) : base( zoneNumber )
		{
		}

		public uint PrimaryKeypadContrast
		{
			set
			{
				m_primaryKeypadContrast = value;
			}
			get
			{
				return m_primaryKeypadContrast;
			}
		}

		public uint SecondaryKeypadContrast
		{
			set
			{
				m_secondaryKeypadContrast = value;
			}
			get
			{
				return m_secondaryKeypadContrast;
			}
		}
	}
}
