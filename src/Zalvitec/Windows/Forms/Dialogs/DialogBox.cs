using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// The product's dialog: a header (title, description, image), the content group box and an OK / Cancel row.
    /// Derived dialogs fill <see cref="GroupBox"/> and handle the buttons.
    /// </summary>
    public class DialogBox : Form
    {
        protected Wizard.Header Header;
        protected Zalvitec.Windows.Forms.Controls.GroupBox GroupBox;
        protected System.Windows.Forms.Panel Buttons;
        protected System.Windows.Forms.Panel panel1;
        protected Zalvitec.Windows.Forms.Controls.Button buttonOK;
        protected Zalvitec.Windows.Forms.Controls.Button buttonCancel;
        private System.Windows.Forms.Label _userText;

        public DialogBox()
        {
            SuspendLayout();
            DialogLayout.Build(this, out Header, out GroupBox, out Buttons, out panel1, out buttonOK, out buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ResumeLayout(false);
        }

        /// <summary>Shows a plain message: <paramref name="title"/> and <paramref name="description"/> in the header,
        /// <paramref name="text"/> in the box.</summary>
        public void ShowUserText(string title, string description, string text)
        {
            Text = title;
            Header.Title = title;
            Header.Description = description;
            if (_userText == null)
            {
                _userText = new System.Windows.Forms.Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
                GroupBox.Controls.Add(_userText);
            }
            _userText.Text = text;
        }
    }
}
