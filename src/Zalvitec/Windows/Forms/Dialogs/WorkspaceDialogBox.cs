using System.Drawing;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// A modal window that hosts one view (a <see cref="BaseView"/> shown on its own): it takes the view's title,
    /// icon and size and closes when the view closes.
    /// </summary>
    public class WorkspaceDialogBox : Form
    {
        public WorkspaceDialogBox(Control view)
        {
            View = view;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(view.Width, view.Height);
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }

        public Control View { get; private set; }
    }
}
