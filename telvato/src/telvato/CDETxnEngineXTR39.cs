using System.Collections.Generic;
using System.Drawing;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// The engine of the XTR39 remote: an SP4 touch screen with a battery meter, whose background is that of
	/// its universal page, and which routes commands to the RF2IR modules of the project.
	/// </summary>
	public class CDETxnEngineXTR39 : CDETxnEngineSP4
	{
		public delegate void __Delegate_ClientBackgroundImageChanged(Image p0);
		public event __Delegate_ClientBackgroundImageChanged ClientBackgroundImageChanged;

		private Bitmap m_batteryImage;
		private Rectangle m_batteryOffset;

		public CDETxnEngineXTR39(BaseUnitType eBaseUnit, XTServerHandle pServerHandle)
			: base(eBaseUnit, pServerHandle)
		{
		}

		private unsafe TxnManager Model
		{
			get { return TxnManager.Of(GetTxnManager()); }
		}

		/// <summary>An empty project on the XTR39's upright 240x320 screen, with SP4 options.</summary>
		protected override unsafe XTHandle* GetDefaultProjectHandle()
		{
			return Module1.NewHandle(new TxnCreator(m_eBaseUnit, 0, false, new Size(240, 320), typeof(BaseOptions.GUIOptionsSP4)));
		}

		/// <summary>The image of every battery meter added from now on; offset is where the meter's level shows in it.</summary>
		public void SetBatteryInfo(Bitmap image, Rectangle offset)
		{
			m_batteryImage = image;
			m_batteryOffset = offset;
		}

		/// <summary>Adds a battery meter at the point of the current page.</summary>
		public void AddBatteryStatusObject(Point topLeft)
		{
			TxnManager txnMgr = Model;
			GUIGTL gtl = new GUIGTL();
			gtl.Name = "Battery";
			gtl.GraphicType = GraphicType.GTL_BATTERY_METER;
			gtl.LevelOffset = m_batteryOffset;
			if (m_batteryImage != null)
				gtl.AddGraphic(m_batteryImage);
			gtl.SetCoordinates(new Rectangle(topLeft, m_batteryImage != null ? m_batteryImage.Size : Size.Empty));
			if (txnMgr != null && txnMgr.AddGTL(gtl, CurrentPage))
			{
				DisplayGTLs(new List<GUIGTL> { gtl });
				CalculateMemory();
			}
		}

		public GUIRFIrList GetRFIrList()
		{
			TxnManager txnMgr = Model;
			return txnMgr != null ? txnMgr.Main.RFIrList : null;
		}

		/// <summary>Shows the first page and gives the client the background of the universal page.</summary>
		public override void DisplayInitialPage()
		{
			base.DisplayInitialPage();
			GUIPage universal = UniversalPage;
			if (ClientBackgroundImageChanged != null && universal != null)
				ClientBackgroundImageChanged(universal.BackgroundGraphic != null ? universal.BackgroundGraphic.Image : null);
		}
	}
}
