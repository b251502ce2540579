using System.Collections.Generic;
using telvato.ManagedEnums;

namespace GarneTro
{
	/// <summary>
	/// An MRC88 zone also keeps its preamp volume, IR loopback and the keypads that control it as
	/// sub-zones.
	/// </summary>
	public class ZoneOptionsStateMrc88 : ZenroRa.ZoneOptionsStateMrc
	{
		private PreampVolumeType m_preampVolumeType;
		private bool m_irLoopbackEnabled;
		private List<uint> m_subZoneKeypads;

		public ZoneOptionsStateMrc88( uint zoneNumber ) : base( zoneNumber )
		{
		}

		public PreampVolumeType PreampVolumeType
		{
			set
			{
				m_preampVolumeType = value;
			}
			get
			{
				return m_preampVolumeType;
			}
		}

		public bool IrLoopbackEnabled
		{
			set
			{
				m_irLoopbackEnabled = value;
			}
			get
			{
				return m_irLoopbackEnabled;
			}
		}

		public List<uint> SubZoneKeypads
		{
			set
			{
				m_subZoneKeypads = value;
			}
			get
			{
				return m_subZoneKeypads;
			}
		}
	}
}
