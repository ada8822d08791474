using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.Shell.Properties;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell
{
    /// <summary>
    /// Help/About: the product's name, version and copyright.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Assembly assembly = typeof(AboutBox).Assembly;
            object[] copyright = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

            Text = String.Format(ixleVanCommonStrings.AboutixleVanPro, ixleVanCommonStrings.ixleVanLongName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 220);

            PictureBox logo = new PictureBox { Image = Properties.Resources.TheRealixleVan126x171, SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Left, Width = 126 };
            Label info = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(12),
                Text = String.Format("{0}{3}{3}Version {1}{3}{3}{2}", ixleVanCommonStrings.ixleVanLongName, assembly.GetName().Version,
                                     copyright.Length > 0 ? ((AssemblyCopyrightAttribute)copyright[0]).Copyright : "Zalvitec, Inc.", Environment.NewLine)
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

            Controls.Add(info);
            Controls.Add(logo);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
