using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Wizard
{
    /// <summary>
    /// The white band at the top of a wizard page or dialog: a bold title, a description under it and an image at the right.
    /// </summary>
    public class Header : UserControl
    {
        private readonly System.Windows.Forms.Label _title = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.Label _description = new System.Windows.Forms.Label();
        private readonly PictureBox _image = new PictureBox();

        public Header()
        {
            BackColor = SystemColors.Window;
            Dock = DockStyle.Top;
            Size = new Size(400, 64);

            _image.Dock = DockStyle.Right;
            _image.Width = 48;
            _image.SizeMode = PictureBoxSizeMode.CenterImage;

            _title.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            _title.Location = new Point(12, 8);
            _title.AutoSize = true;

            _title.BackColor = _description.BackColor = Color.Transparent;
            _description.Location = new Point(24, 26);
            _description.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            _description.Size = new Size(Width - 24 - _image.Width, Height - 30);

            Controls.Add(_title);
            Controls.Add(_description);
            Controls.Add(_image);
            Controls.Add(new System.Windows.Forms.Label { Dock = DockStyle.Bottom, Height = 1, BackColor = SystemColors.ControlDark });
        }

        [DefaultValue("")]
        public string Title
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        [DefaultValue("")]
        public string Description
        {
            get { return _description.Text; }
            set { _description.Text = value; }
        }

        /// <summary>The page count text (not shown).</summary>
        [DefaultValue("")]
        public string PageCount { get; set; }

        [DefaultValue(null)]
        public Image Image
        {
            get { return _image.Image; }
            set { _image.Image = value; }
        }
    }
}
