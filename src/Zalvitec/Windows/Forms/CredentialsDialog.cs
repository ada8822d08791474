using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms
{
    /// <summary>
    /// Asks the user for a user name and password for a target (a network share ...), with a "remember" box.
    /// Remembered credentials (<see cref="Confirm"/>(true) after they worked) are offered again for the same target
    /// during the session.
    /// </summary>
    public class CredentialsDialog
    {
        private static readonly Dictionary<string, KeyValuePair<string, string>> Saved =
            new Dictionary<string, KeyValuePair<string, string>>(StringComparer.OrdinalIgnoreCase);

        public CredentialsDialog(string target)
        {
            Target = target;
            Caption = target;
            Name = string.Empty;
            Password = string.Empty;
        }

        public string Target { get; private set; }

        public string Caption { get; set; }

        public string Message { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public bool SaveChecked { get; set; }

        /// <summary>Shows the dialog (with <paramref name="name"/> filled in, if given).</summary>
        public DialogResult Show(string name)
        {
            return Show(null, name);
        }

        public DialogResult Show(IWin32Window owner, string name)
        {
            KeyValuePair<string, string> saved;
            if (Saved.TryGetValue(Target, out saved))
            {
                Name = saved.Key;
                Password = saved.Value;
            }
            if (!string.IsNullOrEmpty(name))
                Name = name;

            using (var form = new System.Windows.Forms.Form())
            {
                form.Text = Caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(340, 170);

                var message = new System.Windows.Forms.Label { Text = Message, Location = new Point(12, 9), Size = new Size(316, 36) };
                var userLabel = new System.Windows.Forms.Label { Text = "&User name:", Location = new Point(12, 52), AutoSize = true };
                var user = new System.Windows.Forms.TextBox { Text = Name, Location = new Point(100, 49), Width = 228 };
                var passwordLabel = new System.Windows.Forms.Label { Text = "&Password:", Location = new Point(12, 80), AutoSize = true };
                var password = new System.Windows.Forms.TextBox { Text = Password, Location = new Point(100, 77), Width = 228, UseSystemPasswordChar = true };
                var save = new System.Windows.Forms.CheckBox { Text = "&Remember my password", Location = new Point(100, 104), AutoSize = true, Checked = SaveChecked };
                var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(172, 136), Size = new Size(75, 23) };
                var cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(253, 136), Size = new Size(75, 23) };
                form.Controls.AddRange(new Control[] { message, userLabel, user, passwordLabel, password, save, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                DialogResult result = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    Name = user.Text;
                    Password = password.Text;
                    SaveChecked = save.Checked;
                }
                return result;
            }
        }

        /// <summary>Tells whether the credentials entered worked: remembered if so (and asked for), forgotten if not.</summary>
        public void Confirm(bool value)
        {
            if (value && SaveChecked)
                Saved[Target] = new KeyValuePair<string, string>(Name, Password);
            else if (!value)
                Saved.Remove(Target);
        }
    }
}
