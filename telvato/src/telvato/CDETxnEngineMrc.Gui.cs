using System.Collections.Generic;
using System.Drawing;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>What the MRC editors ask of the engine: zones, source icons, RC68 punch, sensors and generic buttons.</summary>
	public partial class CDETxnEngineMrc
	{
		/// <summary>The RC68 key selected; null when none is.</summary>
		public unsafe GUIRC68 CurrentRC68
		{
			get
			{
				TxnManager txnMgr = TxnManager.Of(GetTxnManagerRC68());
				return txnMgr != null && txnMgr.Selected.Count > 0 ? txnMgr.Selected[0] as GUIRC68 : null;
			}
		}

		/// <summary>Selects the zone (1 to the zone count) and announces it with the zones amplifier commands may reach.</summary>
		public unsafe void SelectZone(uint zone)
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			if (txnMgr != null && zone >= 1 && zone <= txnMgr.ZoneCount && zone != txnMgr.SelectedZone)
			{
				txnMgr.SelectedZone = zone;
				raise_ZoneSelectedEvent(zone);
				raise_SupportedZonesForAmpCmdChangedEvent(GetMinZoneSupportedForAmpCmds(), GetMaxZoneSupportedForAmpCmds());
			}
		}

		/// <summary>The key a GTL belongs to: the keys of the project hold no parts, so each is its own.</summary>
		public GUIGTL GetParentGTL(GUIGTL gtl)
		{
			return gtl;
		}

		/// <summary>Source keys carry an icon (an image or a text).</summary>
		public bool DoesGTLSupportIcons(GUIGTL gtl)
		{
			return gtl != null && gtl.IsSource;
		}

		/// <summary>Sets the icon of the selected source key: a Bitmap replaces its image, a string its text.</summary>
		public void ModifySourceIcon(object icon)
		{
			GUIGTL gtl = CurrentGTL;
			if (!DoesGTLSupportIcons(gtl))
				gtl = CurrentSourceGTL;
			if (DoesGTLSupportIcons(gtl) && icon != null)
			{
				GUIGraphic graphic = gtl.GetGraphic(0) ?? gtl.AddGraphic(new Bitmap(gtl.GetCoordinates(false).Width, gtl.GetCoordinates(false).Height));
				if (icon is Bitmap)
					graphic.Image = (Bitmap)icon;
				else
					graphic.Caption = icon.ToString();
				List<GUIGTL> gtls = new List<GUIGTL>();
				gtls.Add(gtl);
				raise_OnGTLPropertiesChange(this, new UpdateGTLDisplayArgs(gtls, false));
				CalculateMemory();
			}
		}

		/// <summary>The sensor power management of the source watches.</summary>
		public unsafe SenseType GetPowerManagementSensorType(uint source)
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			return txnMgr != null ? txnMgr.GetPowerSensorType(source) : SenseType.SenseNone;
		}

		/// <summary>Copies the selected RC68 key's macro of the current zone to every other zone.</summary>
		public void PunchRC68Zone()
		{
			GUIRC68 rc68 = CurrentRC68;
			if (rc68 != null)
			{
				TxnModel.PunchTiers(new GUIBase[] { rc68 }, m_tier);
				CalculateMemory();
			}
		}

		/// <summary>Copies every RC68 macro of the current zone to every other zone.</summary>
		public void PunchRC68System()
		{
			SortedDictionary<uint, GUIBase> rc68s = RC68Objects;
			if (rc68s != null)
			{
				TxnModel.PunchTiers(rc68s.Values, m_tier);
				CalculateMemory();
			}
		}

		/// <summary>The generic buttons, by id.</summary>
		public List<GUIGenericButton> GetGenericButtons()
		{
			List<GUIGenericButton> buttons = new List<GUIGenericButton>();
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null)
				foreach (GUIBase item in txnMgr.GetObjects<GUIGenericButton>(TxnManager.GenericButtonCount, false, null).Values)
					buttons.Add((GUIGenericButton)item);
			return buttons;
		}
	}
}
