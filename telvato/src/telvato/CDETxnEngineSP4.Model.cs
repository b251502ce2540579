using System.Collections.Generic;
using System.Drawing;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>The SP4 transaction manager's pages, grid, objects, alignment and option transfers.</summary>
	public partial class CDETxnEngineSP4
	{
		private const string PASSWORD_PAGE_NAME = "Password Entry";

		protected new unsafe CDETxnManagerSP4* GetTxnManager()
		{
			return (CDETxnManagerSP4*)base.GetTxnManager();
		}

		protected static unsafe uint TxnMgrGetGridSpacing(CDETxnManagerSP4* pTxnManager)
		{
			return TxnManager.Of(pTxnManager).GridSpacing;
		}

		protected static unsafe void TxnMgrSetGridSpacing(CDETxnManagerSP4* pTxnManager, uint spacing)
		{
			TxnManager.Of(pTxnManager).GridSpacing = spacing;
		}

		/// <summary>An error status, as the engine reads it: true when the current page has no room for another GTL.</summary>
		protected static unsafe bool TxnMgrSP4CanAddGTL(CDETxnManagerSP4* pTxnManager)
		{
			return !TxnManager.Of(pTxnManager).CanAddGTL();
		}

		protected static unsafe bool TxnMgrSP4CanTransferProject(CDETxnManagerSP4* pTxnManager)
		{
			return TxnManager.Of(pTxnManager).CanTransferProject();
		}

		protected unsafe bool CanPaste()
		{
			Clipboard clipboard = HandleTable.Get(m_clipBoard) as Clipboard;
			return clipboard != null && clipboard.Content != null;
		}

		/// <summary>Room on the page is needed, and a page holds one picture-in-picture window at most.</summary>
		protected unsafe bool CanObjectBeAdded(int gfxType, GfxTextMrcEmulationType eTextEmulation, GfxBarMrcEmulationType eBarEmulation, bool bFlag)
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			bool bStatus = txnMgr != null && txnMgr.CanAddGTL();
			if (bStatus && gfxType == (int)GfxElementTypes.GFX_TYPE_BGPIP)
				bStatus = !txnMgr.CurrentPage.GTLViews.Exists(delegate(GUIGTL gtl) { return gtl.IsPIP; });
			return bStatus;
		}

		/// <summary>The selected GTLs, gathered in the manager's alignment set.</summary>
		protected static unsafe std.GtlAlignmentSet* CreateGTLSelectionArray(CDETxnManagerBase* pTxnManager)
		{
			TxnManager txnMgr = TxnManager.Of(pTxnManager);
			txnMgr.AlignmentSet.Clear();
			foreach (GUIBase item in txnMgr.Selected)
				if (item is GUIGTL)
					txnMgr.AlignmentSet.Add((GUIGTL)item);
			return (std.GtlAlignmentSet*)HandleTable.Add(txnMgr.AlignmentSet);
		}

		protected static unsafe bool GUIGTLArrayIsEmpty(std.GtlAlignmentSet* pGTLs)
		{
			return GUIGTLArraySize(pGTLs) == 0;
		}

		protected static unsafe uint GUIGTLArraySize(std.GtlAlignmentSet* pGTLs)
		{
			List<GUIGTL> gtls = HandleTable.Get(pGTLs) as List<GUIGTL>;
			return gtls != null ? (uint)gtls.Count : 0u;
		}

		/// <summary>Lines the GTLs up on the first one: vertically on its left edge, horizontally on its top edge.</summary>
		protected unsafe void AlignGTLs(AlignMentType eType, std.GtlAlignmentSet* pGTLs)
		{
			List<GUIGTL> gtls = new List<GUIGTL>((List<GUIGTL>)HandleTable.Get(pGTLs));
			Rectangle first = gtls[0].GetCoordinates(false);
			foreach (GUIGTL gtl in gtls)
			{
				Rectangle rect = gtl.GetCoordinates(false);
				if (eType == AlignMentType.AlignVertically)
					rect.X = first.X;
				else
					rect.Y = first.Y;
				gtl.SetCoordinates(rect, false);
			}
			raise_OnGTLPropertiesChange(this, new UpdateGTLDisplayArgs(gtls, false));
		}

		/// <summary>Adds the page on which the unit asks for its password, unless the project has it.</summary>
		private unsafe void AddPasswordEntryPage()
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			if (txnMgr != null && !txnMgr.Pages.Exists(delegate(GUIPage page) { return page.Name == PASSWORD_PAGE_NAME; }))
			{
				GUIPage page = new GUIPage();
				page.Name = PASSWORD_PAGE_NAME;
				page.IncludeUniversal = false;
				txnMgr.Pages.Add(page);
			}
		}

		private unsafe void TransferPasswordOptionsThread()
		{
			if (m_pXfer != null)
				m_pXfer.TransferOptions(TxnManager.Of(GetTxnManager()), true);
		}

		private unsafe void TransferOptionsThread()
		{
			if (m_pXfer != null)
				m_pXfer.TransferOptions(TxnManager.Of(GetTxnManager()), false);
		}
	}
}
