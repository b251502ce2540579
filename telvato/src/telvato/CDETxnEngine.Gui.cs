using System;
using System.Collections.Generic;
using System.Drawing;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// What the editors ask of the engines with pages, RC68, RS232 and sense objects: moving GTLs, the status bar,
	/// auto-fill of the current page and the objects beside the pages.
	/// </summary>
	public partial class CDETxnEngine
	{
		/// <summary>The RS232 trigger objects.</summary>
		public List<GUIRs232> RS232Objects
		{
			get
			{
				TxnManager txnMgr = TxnModel;
				List<GUIRs232> objects = new List<GUIRs232>();
				if (txnMgr != null)
					foreach (GUIBase item in txnMgr.GetObjects<GUIRs232>(TxnManager.Rs232ObjectCount, false, null).Values)
						objects.Add((GUIRs232)item);
				return objects;
			}
		}

		/// <summary>The power management object of each source.</summary>
		public SortedDictionary<uint, GUIBase> PowerManagementObjects
		{
			get
			{
				TxnManager txnMgr = TxnModel;
				return txnMgr != null ? txnMgr.GetObjects<GUIPowerManagement>(Math.Max(1u, txnMgr.ZonesPerSystem), false, delegate(GUIPowerManagement power, uint source) { power.SourceNumber = source; }) : null;
			}
		}

		/// <summary>The trigger object of each sense input.</summary>
		public SortedDictionary<uint, GUIBase> SenseTriggersObjects
		{
			get
			{
				TxnManager txnMgr = TxnModel;
				return txnMgr != null ? txnMgr.GetObjects<GUISenseTrigger>(Math.Max(1u, txnMgr.ZonesPerSystem), false, delegate(GUISenseTrigger trigger, uint sense) { trigger.SenseNumber = sense; }) : null;
			}
		}

		/// <summary>Puts each GTL's top left at the point of the same index and redraws them.</summary>
		public void MoveGTL(List<GUIGTL> gtls, Point[] topLeftPoints)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null && gtls != null && topLeftPoints != null)
			{
				List<GUIGTL> moved = new List<GUIGTL>();
				lock (txnMgr.Main)
				{
					for (int i = 0; i < gtls.Count && i < topLeftPoints.Length; i++)
					{
						Rectangle rect = gtls[i].GetCoordinates(false);
						if (rect.Location != topLeftPoints[i])
							moved.Add(gtls[i]);
						rect.Location = topLeftPoints[i];
						gtls[i].SetCoordinates(rect, false);
					}
				}
				raise_OnGTLPropertiesChange(this, new UpdateGTLDisplayArgs(gtls, false));
				WarnOnOverlap(moved);
			}
		}

		/// <summary>While the overlap warning is on, warns when one of the GTLs covers another GTL shown on the current page.</summary>
		protected void WarnOnOverlap(List<GUIGTL> gtls)
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr == null || txnMgr.CurrentPage == null || !m_pServerHandle.WarnOnButtonOverlap)
				return;
			List<GUIGTL> shown = new List<GUIGTL>(txnMgr.CurrentPage.GTLViews);
			shown.AddRange(txnMgr.UniversalPage.GTLViews);
			foreach (GUIGTL gtl in gtls)
				foreach (GUIGTL other in shown)
					if (!gtls.Contains(other) && gtl.GetCoordinates(false).IntersectsWith(other.GetCoordinates(false)))
					{
						RaiseOnDisplayWarning("The button " + gtl.Name + " overlaps the button " + other.Name + ".");
						return;
					}
		}

		/// <summary>Shows the GTL's kind and position on the status bar.</summary>
		public void DisplayGTLPropsOnStatusBar(GUIGTL gtl)
		{
			if (gtl != null)
				RaiseUpdateStatusBar(gtl.IsPIP ? "PIP" : gtl.GraphicType.ToString(), gtl.get_TopLeft(false));
		}

		/// <summary>Fills the current page's GTLs from the palette commands; returns how many commands were added.</summary>
		public uint AutoFillCurrentPage(List<GUIBCICommand> commands)
		{
			TxnManager txnMgr = TxnModel;
			uint inserts = 0;
			if (txnMgr != null && txnMgr.CurrentPage != null)
			{
				inserts = txnMgr.AutoFill(new List<GUIGTL>(txnMgr.CurrentPage.GTLViews), commands, m_tier);
				if (inserts > 0)
					CalculateMemory();
			}
			return inserts;
		}
	}
}
