using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// A panel that tells the user to wait: its <see cref="Text"/> above a running (marquee) progress bar.
    /// </summary>
    public class WaitPanel : System.Windows.Forms.UserControl
    {
        private readonly System.Windows.Forms.Label _message = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.ProgressBar _progress = new System.Windows.Forms.ProgressBar();

        public WaitPanel()
        {
            _message.Dock = DockStyle.Fill;
            _message.TextAlign = ContentAlignment.MiddleCenter;
            _message.Text = "Please wait...";

            _progress.Dock = DockStyle.Bottom;
            _progress.Height = 18;
            _progress.Style = ProgressBarStyle.Marquee;
            _progress.MarqueeAnimationSpeed = 30;

            Padding = new Padding(12);
            Controls.Add(_message);
            Controls.Add(_progress);
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }
    }
}
