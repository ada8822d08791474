using System.Drawing;
using System.Windows.Forms;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// Builds the common face of the dialogs and dialog views: a <see cref="Wizard.Header"/> at the top, the content
    /// group box in the middle and the button row (OK / Cancel at the right, in panel1) at the bottom.
    /// </summary>
    internal static class DialogLayout
    {
        internal static void Build(Control owner, out Wizard.Header header, out Controls.GroupBox groupBox,
                                   out System.Windows.Forms.Panel buttons, out System.Windows.Forms.Panel panel1,
                                   out Controls.Button buttonOK, out Controls.Button buttonCancel)
        {
            header = new Wizard.Header { Name = "Header", Dock = DockStyle.Top, Height = 48 };

            groupBox = new Controls.GroupBox { Name = "GroupBox", Dock = DockStyle.Fill };

            buttons = new System.Windows.Forms.Panel { Name = "Buttons", Dock = DockStyle.Bottom, Height = 48 };
            panel1 = new System.Windows.Forms.Panel { Name = "panel1", Dock = DockStyle.Right, Width = 180 };
            buttonOK = new Controls.Button { Name = "buttonOK", Text = "OK", Size = new Size(75, 26), Location = new Point(8, 12), DialogResult = DialogResult.OK };
            buttonCancel = new Controls.Button { Name = "buttonCancel", Text = "Cancel", Size = new Size(75, 26), Location = new Point(92, 12), DialogResult = DialogResult.Cancel };
            panel1.Controls.Add(buttonOK);
            panel1.Controls.Add(buttonCancel);
            buttons.Controls.Add(panel1);

            owner.Controls.Add(groupBox);
            owner.Controls.Add(buttons);
            owner.Controls.Add(header);
        }
    }
}
