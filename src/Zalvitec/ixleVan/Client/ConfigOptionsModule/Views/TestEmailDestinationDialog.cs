using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    /// <summary>
    /// Asks for the address the mail server page's test e-mail goes to (the sender's address at first).
    /// </summary>
    public class TestEmailDestinationDialog : Zalvitec.Windows.Forms.Form
    {
        private readonly TextBox _sendTo = new TextBox { Location = new Point(90, 20), Width = 260 };

        public TestEmailDestinationDialog()
        {
            Text = ixleVanCommonStrings.TestEmailDescription;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(370, 95);
            Button ok = new Button { Text = ixleVanCommonStrings.OK, DialogResult = DialogResult.OK, Location = new Point(194, 58) };
            Button cancel = new Button { Text = ixleVanCommonStrings.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(275, 58) };
            Controls.AddRange(new Control[] { new Label { Text = ixleVanCommonStrings.SendTo, AutoSize = true, Location = new Point(12, 23) }, _sendTo, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The address the test e-mail goes to.</summary>
        public string SendTo
        {
            get { return _sendTo.Text.Trim(); }
            set { _sendTo.Text = value; }
        }
    }
}
