/*
 * Builds the main form, hands it the command-line arguments before the message loop starts, and
 * runs it; any exception escaping setup or the loop shows an error box and exits.
 */
using System;
using System.Windows.Forms;

namespace DragonGUI
{
    public class Startup
    {
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                // Must run before any control is created, or those controls keep the unstyled
                // look.
                Application.EnableVisualStyles();
                FrmMain frmMain = new FrmMain();
                frmMain.InitializeApp(args);
                Application.Run(frmMain);
            }
            catch (System.Exception)
            {
                MessageBox.Show("There was a problem with Universal Dragon. Please contact Telvato Technical Support.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Application.Exit();
            }
        }
    }
}
