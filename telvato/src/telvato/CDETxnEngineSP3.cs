using System;
using System.Collections.Generic;
using System.Drawing;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// The engine of the SP3 keypads: up to three module slots side by side, each module a column of as many keys
	/// (GTLs of the page) as its name counts, and unit options for each keypad address.
	/// </summary>
	public class CDETxnEngineSP3 : CDETxnEngine
	{
		private const int MODULE_WIDTH = 128;
		private const int MODULE_HEIGHT = 256;

		private static readonly ModuleType[] MODULES = { ModuleType.CM1, ModuleType.CM4, ModuleType.CM6, ModuleType.KM1,
			ModuleType.KM2, ModuleType.KM4, ModuleType.KM6, ModuleType.KM8 };
		private static readonly ModuleType[] MODULES_REVISION2 = { ModuleType.CMD1, ModuleType.CMD4, ModuleType.CMD6,
			ModuleType.KMD1, ModuleType.MMD1, ModuleType.MMD2, ModuleType.MMD4, ModuleType.MMD6, ModuleType.MMD8 };

		public CDETxnEngineSP3(BaseUnitType eBaseUnit, XTServerHandle pServerHandle)
			: base(eBaseUnit, pServerHandle)
		{
		}

		private unsafe TxnManager Model
		{
			get { return TxnManager.Of(GetTxnManager()); }
		}

		/// <summary>An empty project: a keypad as wide as its module slots, with SP3 options.</summary>
		protected override unsafe XTHandle* GetDefaultProjectHandle()
		{
			Size keypad = new Size(MODULE_WIDTH * (int)SupportedModuleCount, MODULE_HEIGHT);
			return Module1.NewHandle(new TxnCreator(m_eBaseUnit, 0, false, keypad, typeof(GUIOptionsSP3)));
		}

		/// <summary>One slot for a lone LM or PM keypad, two with an expansion module (EM), three for the rest.</summary>
		public uint SupportedModuleCount
		{
			get
			{
				string name = m_eBaseUnit.ToString();
				if (name.Contains("EM1"))
					return 2;
				return name.Contains("LM1") || name.Contains("PM1") ? 1u : 3u;
			}
		}

		/// <summary>The Designer series and the units sharing its icons take the CMD/KMD/MMD modules.</summary>
		public bool IsBaseUnitRevision2(BaseUnitType eBaseUnit)
		{
			return eBaseUnit.ToString().StartsWith("Designer_") || eBaseUnit == BaseUnitType.HMCP400 ||
				eBaseUnit == BaseUnitType.HMCP500 || eBaseUnit == BaseUnitType.Magnum8;
		}

		/// <summary>The modules the slot takes; none for a slot the unit lacks.</summary>
		public ModuleType[] GetSupportedModuleTypes(uint moduleNumber)
		{
			if (moduleNumber < 1 || moduleNumber > SupportedModuleCount)
				return new ModuleType[0];
			return IsBaseUnitRevision2(m_eBaseUnit) ? MODULES_REVISION2 : MODULES;
		}

		public ModuleType GetModuleType(uint moduleNumber)
		{
			TxnManager txnMgr = Model;
			return txnMgr != null && moduleNumber >= 1 && moduleNumber <= txnMgr.Modules.Length ? txnMgr.Modules[moduleNumber - 1] : ModuleType.NONE;
		}

		/// <summary>Puts the module in the slot: the keys of the module there before go, with their macros.</summary>
		public void AddModule(uint moduleNumber, ModuleType eModuleType)
		{
			TxnManager txnMgr = Model;
			if (txnMgr == null || Array.IndexOf(GetSupportedModuleTypes(moduleNumber), eModuleType) < 0)
				return;
			List<GUIGTL> removed = new List<GUIGTL>();
			lock (txnMgr.Main)
			{
				GUIPage page = txnMgr.Pages[0];
				int left = (int)(moduleNumber - 1) * MODULE_WIDTH;
				foreach (GUIGTL gtl in page.GTLViews)
				{
					int x = gtl.GetCoordinates(false).X;
					if (x >= left && x < left + MODULE_WIDTH)
						removed.Add(gtl);
				}
				foreach (GUIGTL gtl in removed)
				{
					page.GTLViews.Remove(gtl);
					txnMgr.Items.Remove(gtl);
				}
				txnMgr.Modules[moduleNumber - 1] = eModuleType;
				int keys = Int32.Parse(eModuleType.ToString().Substring(eModuleType.ToString().Length - 1));
				for (int i = 0; i < keys; i++)
				{
					GUIGTL key = new GUIGTL();
					key.SetCoordinates(new Rectangle(left, i * MODULE_HEIGHT / keys, MODULE_WIDTH, MODULE_HEIGHT / keys));
					key.Page = page;
					key.AddGraphic(new Bitmap(MODULE_WIDTH, MODULE_HEIGHT / keys));
					txnMgr.AddGTL(key, page);
				}
			}
			RaiseOnRemoveGTLsEvent(removed);
			DisplayInitialPage();
			CalculateMemory();
		}

		/// <summary>An internal source image goes on a source key only.</summary>
		public bool CanBmpChangeOnGTLView(uint GTLKey, bool bInternalSourceImage)
		{
			GUIGTL gtl = FindKey(GTLKey);
			return gtl != null && (!bInternalSourceImage || gtl.IsSource);
		}

		/// <summary>Gives the key the images in place of its own.</summary>
		public void UpdateGTLGraphics(List<Bitmap> images, uint GTLKey)
		{
			GUIGTL gtl = FindKey(GTLKey);
			if (gtl != null && images != null)
			{
				lock (Model.Main)
				{
					while (gtl.GetGraphicList().Count > 0)
						gtl.DeleteGraphic(0);
					foreach (Bitmap image in images)
						gtl.AddGraphic(image);
				}
				DisplayGTLs(new List<GUIGTL> { gtl });
				CalculateMemory();
			}
		}

		/// <summary>The options of the keypad address; null outside GUIOptionsSP3.FirstKeypadAddress..LastKeypadAddress.</summary>
		public GUIOptionsSP3 GetGUIOptions(uint address)
		{
			TxnManager txnMgr = Model;
			if (txnMgr == null || address < GUIOptionsSP3.FirstKeypadAddress || address > GUIOptionsSP3.LastKeypadAddress)
				return null;
			GUIOptionsSP3 options;
			lock (txnMgr.Main)
				if (!txnMgr.KeypadOptions.TryGetValue(address, out options))
					txnMgr.KeypadOptions.Add(address, options = new GUIOptionsSP3());
			return options;
		}

		private GUIGTL FindKey(uint key)
		{
			TxnManager txnMgr = Model;
			return txnMgr != null ? txnMgr.Pages[0].GTLViews.Find(delegate(GUIGTL gtl) { return gtl.Key == key; }) : null;
		}
	}
}
