/*
 * Recovers a project from a connected base unit and reports the result through
 * ProjectRecoveredEvent. RecoverProject picks a transfer object for a supported base unit type and
 * shows a modal progress form that runs the recovery callback. When the form closes, the recovered
 * file name is stored in m_filename. When the form is disposed, the event is raised with success
 * true only if that name is non-empty. RecoverProject resets m_filename on each call, so the
 * result reflects only the latest run.
 */
using System;
using telvato;
using telvato.ManagedEnums;
using DragonGUI;
using System.Windows.Forms;

namespace GUICommon
{
    public class ProjectRecovery
    {
        private CDEGlobalEngine m_engine = null;
        public CDEGlobalEngine ClientEngine{ get{ return m_engine; } set { m_engine = value; } }
        private string m_filename = string.Empty;

        public delegate void ProjectRecoveredDelegate(object sender, bool bSuccess, string filename);
        public event ProjectRecoveredDelegate ProjectRecoveredEvent;

        public ProjectRecovery()
        {

        }

        public void RecoverProject(CDEGlobalEngine engine, BaseUnitType baseunit)
        {
            ClientEngine = engine;
            m_filename = string.Empty;
            if (ClientEngine != null)
            {
                CDEPrjXferMrc xfer = null;
                // Only SSP, the two forward-compatible types and X9 get a transfer object; any
                // other type shows no form and raises no event.
                if (baseunit == BaseUnitType.SSP || baseunit == BaseUnitType.HTD2_Forward_Compatible
                   || baseunit == BaseUnitType.X11_Forward_Compatible)
                {
                    xfer = (m_engine.TransferObject(baseunit) as CDEPrjXferMrc);
                }
                else if (baseunit == BaseUnitType.X9)
                {
                    xfer = (m_engine.TransferObject(BaseUnitType.X9) as CDEPrjXferMrc);
                }

                // Also null when the engine's transfer object is not a CDEPrjXferMrc.
                if (xfer != null)
                {
                    FrmCommProgress.TransferDelegate t = new FrmCommProgress.TransferDelegate(xfer.RecoverProjectFromBaseUnit);
                    ShowPrjXferForm(xfer, t);
                }
            }
        }

        private void ShowPrjXferForm(CDEPrjXferBase xfer, FrmCommProgress.TransferDelegate callback)
        {
            FrmCommProgress frmPrjXfer = new FrmCommProgress(xfer, string.Empty, callback);
            frmPrjXfer.Closing += new System.ComponentModel.CancelEventHandler(frmPrjXfer_Closing);
            frmPrjXfer.Disposed += new EventHandler(frmPrjXfer_Disposed);
            frmPrjXfer.TopLevel = true;
            frmPrjXfer.Text = "Project Recovery";
            frmPrjXfer.ShowDialog();
            // Disposing here triggers frmPrjXfer_Disposed, which raises the event after Closing
            // has already captured the file name.
            frmPrjXfer.Dispose();
        }

        void frmPrjXfer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FrmCommProgress frm = sender as FrmCommProgress;
            if (frm != null)
            {
                frm.Closing -= new System.ComponentModel.CancelEventHandler(frmPrjXfer_Closing);
                if (frm.Xfer != null && frm.Xfer.RecoveredFilename.Length > 0)
                {
                    m_filename = frm.Xfer.RecoveredFilename;
                }
            }
        }

        void frmPrjXfer_Disposed(object sender, EventArgs e)
        {
            FrmCommProgress frm = sender as FrmCommProgress;
            if (frm != null)
            {
                frm.Disposed -= new EventHandler(frmPrjXfer_Disposed);
            }
            if (ProjectRecoveredEvent != null)
            {
                // If RecoveredFilename was empty, m_filename stays empty, so subscribers receive
                // false with an empty name.
                ProjectRecoveredEvent(this, m_filename != null && m_filename.Length > 0, m_filename);
            }
        }
    }
}
