/*
 * Asks the user for one line of text in a fixed-size modal dialog and returns whether OK was
 * accepted, together with the text. The static Show builds the form, runs it with ShowDialog, and
 * reads the text box after the dialog closes but before the using block disposes the form. Cancel
 * closes the dialog through the button's DialogResult alone. OK closes it only when btnOK_Click
 * sets DialogResult, which happens after the optional validator accepts the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalveRio
{
    /// <summary>
    /// A modal prompt for one line of text. OK first hands the text to the validator; while it
    /// cancels, its message is shown beside the text box and the prompt stays open.
    /// </summary>
    public class InputBox : Form
    {
        private Label lblPrompt = new Label();
        private TextBox txtInput = new TextBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();
        private ErrorProvider errorProvider = new ErrorProvider();
        /// <summary>
        /// Optional; when it is null, OK accepts any text, including an empty line.
        /// </summary>
        private InputBoxValidatingHandler m_validator;

        private InputBox(string prompt, string title, string defaultText, InputBoxValidatingHandler validator)
        {
            m_validator = validator;

            this.lblPrompt.Location = new Point(9, 9);
            this.lblPrompt.Size = new Size(300, 20);
            this.lblPrompt.Text = prompt;
            this.txtInput.Location = new Point(12, 32);
            this.txtInput.Size = new Size(290, 20);
            this.txtInput.Text = defaultText;
            this.btnOK.Location = new Point(146, 62);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Location = new Point(227, 62);
            this.btnCancel.Text = "Cancel";
            // The DialogResult on the button closes the modal dialog with Cancel without any
            // handler. OK has no DialogResult, which lets the dialog stay open when validation
            // fails.
            this.btnCancel.DialogResult = DialogResult.Cancel;

            // Enter runs btnOK_Click and Escape acts as Cancel, so the keyboard takes the same
            // validation path as the mouse.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 95);
            this.Controls.AddRange(new Control[] { lblPrompt, txtInput, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = title;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_validator != null)
            {
                InputBoxValidatingArgs args = new InputBoxValidatingArgs();
                args.Text = txtInput.Text;
                // The validator runs synchronously and reports back by setting Cancel and Message
                // on this same args object.
                m_validator(this, args);
                if (args.Cancel)
                {
                    errorProvider.SetError(txtInput, args.Message);
                    return;
                }
            }
            // Assigning DialogResult on a modal form closes it, so ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shows the prompt; the result is OK with the text entered, or not OK when cancelled.
        /// </summary>
        public static InputBoxResult Show(string prompt, string title, string defaultText, InputBoxValidatingHandler validator)
        {
            using (InputBox box = new InputBox(prompt, title, defaultText, validator))
            {
                InputBoxResult result = new InputBoxResult();
                result.OK = box.ShowDialog() == DialogResult.OK;
                // Text is read even after Cancel, so callers must check OK before using it.
                result.Text = box.txtInput.Text;
                return result;
            }
        }
    }
}
