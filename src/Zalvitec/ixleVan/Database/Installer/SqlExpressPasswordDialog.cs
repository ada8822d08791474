using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvitec.ixleVan.Database.Installer
{
    /// <summary>
    /// Asks for the system administrator (sa) password of the database server the installer sets up, entered twice.
    /// </summary>
    public class SqlExpressPasswordDialog : System.Windows.Forms.Form
    {
        private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true, Location = new Point(150, 20), Width = 180 };
        private readonly TextBox _confirm = new TextBox { UseSystemPasswordChar = true, Location = new Point(150, 50), Width = 180 };

        public SqlExpressPasswordDialog()
        {
            Text = "Database Administrator Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(350, 125);
            Button ok = new Button { Text = "OK", Location = new Point(174, 88) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(255, 88) };
            ok.Click += OkClick;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "sa password:", Location = new Point(12, 23), AutoSize = true }, _password,
                new Label { Text = "Confirm password:", Location = new Point(12, 53), AutoSize = true }, _confirm, ok, cancel
            });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Password
        {
            get { return _password.Text; }
        }

        private void OkClick(object sender, EventArgs e)
        {
            if (_password.Text.Length == 0 || _password.Text != _confirm.Text)
            {
                MessageBox.Show(this, "Enter the same password in both boxes.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
