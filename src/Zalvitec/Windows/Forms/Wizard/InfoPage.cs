using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Wizard
{
    /// <summary>
    /// The welcome / finish face of a wizard page: an image band at the left, a large title and the page text.
    /// </summary>
    public class InfoPage : UserControl
    {
        private readonly PictureBox _image = new PictureBox();
        private readonly System.Windows.Forms.Label _title = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.Label _text = new System.Windows.Forms.Label();

        public InfoPage()
        {
            BackColor = SystemColors.Window;

            _image.Dock = DockStyle.Left;
            _image.Width = 164;
            _image.SizeMode = PictureBoxSizeMode.StretchImage;
            _image.BackColor = SystemColors.ActiveCaption;

            _title.Font = new Font("Verdana", 12F, FontStyle.Bold);
            _title.Location = new Point(176, 16);
            _title.Size = new Size(300, 48);
            _title.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            _text.Location = new Point(176, 72);
            _text.Size = new Size(300, 200);
            _text.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

            Controls.Add(_text);
            Controls.Add(_title);
            Controls.Add(_image);
        }

        [DefaultValue("")]
        public string PageTitle
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        [DefaultValue("")]
        public string PageText
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        [DefaultValue(null)]
        public Image Image
        {
            get { return _image.Image; }
            set { _image.Image = value; }
        }
    }
}
