using System;
using System.Windows.Forms;

namespace DragonGUI
{
    public class StartupEditor
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // This must run before the form is built, or its controls will not use visual styles.
            Application.EnableVisualStyles();
            FrmEditorMain frmMain = new FrmEditorMain();
            frmMain.InitializeApp(args);
            Application.Run(frmMain);
        }
    }
}
