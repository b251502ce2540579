/*
 * Holds per-zone option values: a zone number fixed at construction, plus a settable zone name and
 * RC68 group code, which start as null and 0.
 */
namespace ZenroRa
{
	public class ZoneOptionsStateMrc
	{
		private uint m_zoneNumber;
		private string m_zoneName;
		private uint m_rc68GroupCode;

		public ZoneOptionsStateMrc( uint zoneNumber )
		{
			m_zoneNumber = zoneNumber;
		}

		public uint ZoneNumber
		{
			get
			{
				return m_zoneNumber;
			}
		}

		public string ZoneName
		{
			set
			{
				m_zoneName = value;
			}
			get
			{
				return m_zoneName;
			}
		}

		public uint RC68GroupCode
		{
			set
			{
				m_rc68GroupCode = value;
			}
			get
			{
				return m_rc68GroupCode;
			}
		}
	}
}
