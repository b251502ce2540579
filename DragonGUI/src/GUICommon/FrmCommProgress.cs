/*
 * Shows a dialog that tracks a transfer run by a CDEPrjXferBase object. On load it subscribes to
 * seven of the transfer's events, then calls the caller's callback with its parameter to start the
 * work; with no transfer object it goes straight to a failed finished state. Each event handler
 * uses BeginInvoke when called off the UI thread, then updates the label, progress bar, OK and
 * Cancel buttons. Flags set by the finish and message events decide whether OK notifies the
 * transfer, closes the form, or both. Closing unsubscribes the handlers and cancels communication.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using telvato;

namespace GUICommon
{
	/// <summary>
	/// This class encapsulates the Send File/Receive File operation. It shows
	/// progress dialog with progress bar.
	/// </summary>
	public class FrmCommProgress : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar pbStatus;
		/// <summary>
		/// Null here makes Load report an error instead of starting a transfer, and the closing
		/// handler then skips unsubscribing and cancelling.
		/// </summary>
		private telvato.CDEPrjXferBase m_xfer;
		private TransferDelegate m_callback;	// callback handler
		private object m_callBackParam;	// callback handler parameter.
		/// <summary>
		/// OK closes the form only while this is true; it is set by TransferFinished and
		/// overwritten by every TransferShowMessage.
		/// </summary>
		private bool m_closeFormOnOk;
		/// <summary>
		/// When true, OK calls MessageShown on the transfer; only TransferShowMessage sets it.
		/// </summary>
		private bool m_callMessageShownMethod = false;
		/// <summary>
		/// Holds the status from the finish event, so it stays false if no finish event arrives or
		/// the transfer object was null.
		/// </summary>
		private bool m_SendDataSucceeded = false;

        /// <summary>
        /// Gives callers the same visibility switch that the ShowProgressBar event drives.
        /// </summary>
        public bool ShowProgressBar
        {
            get { return pbStatus.Visible; }
            set { pbStatus.Visible = value; }
        }
 

		public bool SendDataSucceeded
		{
			get { return m_SendDataSucceeded; }
		}

		public CDEPrjXferBase Xfer
		{
			get { return m_xfer; }
		}

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="xfer">The file transfer object</param>
		/// <param name="callBackParam">The callback handler parameter</param>
		/// <param name="callback">The callback handler.</param>
		public FrmCommProgress(CDEPrjXferBase xfer, object callBackParam, TransferDelegate callback)
		{
			InitializeComponent();

			m_callBackParam = callBackParam;
			m_callback = callback;

			m_xfer = xfer;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCommProgress));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(113, 124);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 24);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(112, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(8, 8);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(288, 84);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbStatus
            // 
            this.pbStatus.Location = new System.Drawing.Point(9, 95);
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(280, 23);
            this.pbStatus.TabIndex = 2;
            // 
            // FrmCommProgress
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(298, 160);
            this.ControlBox = false;
            this.Controls.Add(this.pbStatus);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCommProgress";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transfer Data";
            this.Load += new System.EventHandler(this.FrmCommProgress_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmPrjTransfer_Closing);
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Disabling OK also switches the form to a wait cursor, and Refresh repaints the reset bar
		/// and label at once.
		/// </summary>
		private void TransferStarted(object obj, System.EventArgs e)
		{
			EnableBtnOk(false);

			lblStatus.Text = "Transferring data...";
			pbStatus.Value = 0;
			this.Refresh();
		}


		/// <summary>
		/// BeginInvoke queues the update without blocking the thread that raised the event.
		/// </summary>
		private void m_xfer_SendDataStartedEvent()
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new EventHandler(TransferStarted));
			else
				TransferStarted(null, null);
		}


		/// <summary>
		/// Arms OK to close the form, hides Cancel, records the status and fills the bar to 100.
		/// </summary>
		private void TransferFinished(bool status, string message)
		{
			lblStatus.Text = message;

			EnableBtnOk(true);

			btnCancel.Visible = false;
			btnCancel.Enabled = false;
			m_closeFormOnOk = true;
			m_SendDataSucceeded = status;

			// 100% finished
			TransferPercentageUpdate(100);
		}


		private void m_xfer_SendDataFinishedEvent(bool status, string message)
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new TransferStatusHandler(TransferFinished), new object[] {status, message});
			else
				TransferFinished(status, message);
		}


		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// If both flags are set, MessageShown runs first, so the transfer hears of it before
			// the closing handler cancels communication.
			if (m_callMessageShownMethod)
				m_xfer.MessageShown();

			if (m_closeFormOnOk)
				Close();
		}


		/// <summary>
		/// Handlers are removed before CancelCommunication, so events the transfer raises while
		/// cancelling no longer reach this closing form. Cancellation is requested on every close,
		/// including after success.
		/// </summary>
		private void FrmPrjTransfer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_xfer != null)
			{
				m_xfer.OnSendDataStarted -= new CDEPrjXferBase.SendDataStartedHandler(this.m_xfer_SendDataStartedEvent);
				m_xfer.OnSendDataFinished -= new CDEPrjXferBase.SendDataFinishedHandler(this.m_xfer_SendDataFinishedEvent);
				m_xfer.OnSendDataPercentage -= new CDEPrjXferBase.SendDataPercentageHandler(this.m_xfer_SendDataPercentageEvent);
				m_xfer.OnShowMessage -= new CDEPrjXferBase.ShowMessageHandler(this.m_xfer_ShowMessageEvent);
				m_xfer.OnShowSendingFile -= new CDEPrjXferBase.ShowSendingFileHandler(this.m_xfer_ShowSendingFileEvent);
				m_xfer.OnEnableCancel -= new CDEPrjXferBase.EnableCancelHandler(this.m_xfer_EnableCancelEvent);
				m_xfer.OnShowProgressBar -= new CDEPrjXferBase.ShowProgressBarHandler(this.m_xfer_ShowProgressBarEvent);

				m_xfer.CancelCommunication();
			}

			this.Cursor = Cursors.Default;
		}


		/// <summary>
		/// Values above Maximum are ignored, not clamped: with the default Maximum of 100, 150
		/// leaves the bar unchanged and 100 fills it.
		/// </summary>
		private void TransferPercentageUpdate(uint percentage)
		{
			if (percentage <= pbStatus.Maximum)
				pbStatus.Value = (int)percentage;
		}


		private void m_xfer_ShowMessageEvent(string message, bool enableOk, bool closeFormOnOk, bool bCallMessageShown)
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new TransferShowMessageHandler(TransferShowMessage),
					new object[] {message, enableOk, closeFormOnOk, bCallMessageShown});
			else
				TransferShowMessage(message, enableOk, closeFormOnOk, bCallMessageShown);
		}


		/// <summary>
		/// Ties the cursor to OK: OK disabled shows the wait cursor, enabled restores the default.
		/// </summary>
		private void EnableBtnOk(bool bVal)
		{
            btnOk.Enabled = bVal;
			if (bVal)
			{
				this.Cursor = Cursors.Default;
			}
			else
			{
                this.Cursor = Cursors.WaitCursor;
			}
			System.Windows.Forms.Cursor.Show();
		}

		/// <summary>
		/// Both flags are replaced on each call, so a later message can turn off closing or
		/// notification armed by an earlier one.
		/// </summary>
		private void TransferShowMessage(string message, bool enableOk, bool closeFormOnOk, bool bCallMessageShown)
		{
			lblStatus.Text = message;
			EnableBtnOk(enableOk);
			m_closeFormOnOk = closeFormOnOk;
            m_callMessageShownMethod = bCallMessageShown;
		}


		private void m_xfer_SendDataPercentageEvent(uint percentage)
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new TransferPercentageHandler(TransferPercentageUpdate), new object[] {percentage});
			else
				TransferPercentageUpdate(percentage);
		}


		/// <summary>
		/// Subscriptions come before the callback, so events raised while the callback starts the
		/// transfer are received. The callback's result is ignored, and with a null callback
		/// nothing starts while OK stays disabled.
		/// </summary>
		private void FrmCommProgress_Load(object sender, System.EventArgs e)
		{
			if (m_xfer != null)
			{
				m_xfer.OnSendDataStarted += new CDEPrjXferBase.SendDataStartedHandler(this.m_xfer_SendDataStartedEvent);
				m_xfer.OnSendDataFinished += new CDEPrjXferBase.SendDataFinishedHandler(this.m_xfer_SendDataFinishedEvent);
				m_xfer.OnSendDataPercentage += new CDEPrjXferBase.SendDataPercentageHandler(this.m_xfer_SendDataPercentageEvent);
				m_xfer.OnShowMessage += new CDEPrjXferBase.ShowMessageHandler(this.m_xfer_ShowMessageEvent);
				m_xfer.OnShowSendingFile += new CDEPrjXferBase.ShowSendingFileHandler(this.m_xfer_ShowSendingFileEvent);
				m_xfer.OnEnableCancel += new CDEPrjXferBase.EnableCancelHandler(this.m_xfer_EnableCancelEvent);
				m_xfer.OnShowProgressBar += new CDEPrjXferBase.ShowProgressBarHandler(this.m_xfer_ShowProgressBarEvent);
				EnableBtnOk(false);

				if (m_callback != null)
					m_callback(m_callBackParam);	// start transfer
			}
			else // m_xfer == null
				TransferFinished(false, "Error while transferring data.");
		}

		private void m_xfer_ShowSendingFileEvent(string fileName)
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new TransferShowSendingFilesHandler(ShowSendingFile), new object[] {fileName});
			else
				ShowSendingFile(fileName);
		}


		private void ShowSendingFile(string filename)
		{
			lblStatus.Text = "Transferring file : " + filename;
		}


		/// <summary>
		/// OK stays disabled here; only a later finish or message event enables it again.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			lblStatus.Text = "Cancelling...";
			m_xfer.CancelCommunication();
			btnCancel.Visible = false;
		}


		private void m_xfer_EnableCancelEvent(bool bEnable)
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new TransferCancelEnableEventHandler(EnableCancel),
					new object[] {bEnable});
			else
				EnableCancel(bEnable);
		}


		/// <summary>
		/// Cancel sits almost exactly over OK, so BringToFront shows it on top and OK is disabled
		/// while cancelling is possible.
		/// </summary>
		private void EnableCancel(bool bEnable)
		{
			btnCancel.Visible = bEnable;
			btnCancel.Enabled = bEnable;

			if (bEnable)
			{
				btnCancel.BringToFront();
				EnableBtnOk(false);
				this.Enabled = true;
				btnCancel.Cursor = Cursors.Arrow;
			}
			else
				btnCancel.SendToBack();
		}


		private void m_xfer_ShowProgressBarEvent(bool bEnable)
		{
			// Reuses the Cancel delegate type because its signature, a single bool, matches
			// EnableProgressBar.
			if (this.InvokeRequired)
				this.BeginInvoke(new TransferCancelEnableEventHandler(EnableProgressBar),
					new object[] {bEnable});
			else
				EnableProgressBar(bEnable);
		}


		private void EnableProgressBar(bool bEnable)
		{
			pbStatus.Visible = bEnable;
		}


		/// <summary>
		/// Signature of the start callback Load invokes; its bool result is not used by this form.
		/// </summary>
		public delegate bool TransferDelegate(object argument);
		private delegate void TransferPercentageHandler(uint percentage);
		private delegate void TransferStatusHandler(bool status, string message);
		private delegate void TransferShowProgressBarEventHandler(bool bEnable);
		private delegate void TransferShowMessageHandler(string message, bool enableOk, bool closeFormOnOk, bool bCallMessageShown);
		private delegate void TransferShowSendingFilesHandler(string filename);
		private delegate void TransferCancelEnableEventHandler(bool bEnable);
	}
}
