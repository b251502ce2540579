using System;
using System.Windows.Forms;

using telvato;
using telvato.marshal;

namespace BaseUnit
{
	/// <summary>
	/// The feedback driver of a GTL: which of the unit driver's feedback drivers it uses (above)
	/// and that driver's values (below). ApplyChanges writes both back to the GTL given to
	/// Initialize.
	/// </summary>
	public class DriverCtrl : UserControl
	{
		private DriverFeedback driverFeedback;
		private DriverDictionary driverDictionary;
		private GUIGTL m_GTL;

		public event EventHandler DriverChangedEvent;

		public DriverCtrl()
		{
			InitializeComponent();
		}

		public void Initialize(CDEGlobalEngine engine, GUIGTL GTL)
		{
			m_GTL = GTL;
			GUIDriver driver = null;
			CDETxnEngineSP4 txnEngine = (engine != null) ? engine.TxnEngine as CDETxnEngineSP4 : null;
			if (txnEngine != null && GTL != null)
			{
				driver = txnEngine.GetDriver(GTL);
			}

			GUIFeedbackDriver feedbackDriver = (GTL != null) ? GTL.FeedbackDriver : null;

			driverFeedback.Initialize(GTL);
			driverFeedback.UpdateDriverInfo(driver);
			driverFeedback.CurrentFeedbackDriver = feedbackDriver;

			driverDictionary.Initialize(GTL);
			driverDictionary.UpdateDriverInfo(driver);
			driverDictionary.CurrentFeedbackDriver = feedbackDriver;
		}

		/// <summary>
		/// The feedback driver is chosen first, then its values are written into it.
		/// </summary>
		public void ApplyChanges()
		{
			driverFeedback.ApplyChanges(m_GTL);
			driverDictionary.ApplyChanges(m_GTL);
		}

		private void driverFeedback_FeedbackDriverChangedEvent(object sender, EventArgs e)
		{
			// The values shown below follow the feedback driver picked above, which the panel
			// takes only after it has raised this event.
			MethodInvoker follow = delegate { driverDictionary.CurrentFeedbackDriver = driverFeedback.CurrentFeedbackDriver; };
			if (IsHandleCreated) BeginInvoke(follow);
			else follow();
			RaiseDriverChangedEvent(sender, e);
		}

		private void RaiseDriverChangedEvent(object sender, EventArgs e)
		{
			if (DriverChangedEvent != null)
			{
				DriverChangedEvent(this, e);
			}
		}

		private void InitializeComponent()
		{
			this.driverFeedback = new DriverFeedback();
			this.driverDictionary = new DriverDictionary();
			this.SuspendLayout();
			// 
			// driverFeedback
			// 
			this.driverFeedback.Dock = DockStyle.Top;
			this.driverFeedback.Name = "driverFeedback";
			this.driverFeedback.TabIndex = 0;
			this.driverFeedback.FeedbackDriverChangedEvent += new EventHandler(this.driverFeedback_FeedbackDriverChangedEvent);
			// 
			// driverDictionary
			// 
			this.driverDictionary.Dock = DockStyle.Fill;
			this.driverDictionary.Name = "driverDictionary";
			this.driverDictionary.TabIndex = 1;
			this.driverDictionary.FeedbackDriverChangedEvent += new EventHandler(this.RaiseDriverChangedEvent);
			// 
			// DriverCtrl
			// 
			this.Controls.Add(this.driverDictionary);
			this.Controls.Add(this.driverFeedback);
			this.Name = "DriverCtrl";
			this.Size = new System.Drawing.Size(238, 286);
			this.ResumeLayout(false);
		}
	}
}
