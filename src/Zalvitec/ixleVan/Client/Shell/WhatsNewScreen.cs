/*
 * A borderless, parent-centered dialog listing release notes; the constructor swaps the designer's
 * label text for localized strings, and a click on the background or on the first notes label
 * closes it.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

using Infragistics.Win.Misc;

using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.Shell
{
    public partial class WhatsNewScreen : Form
    {
        public WhatsNewScreen()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates these labels and sets the text
            // replaced here; the two version headings keep their designer text.
            labelWhatsNew.Text = ixleVanCommonStrings.WhatsNew;
            labelText60.Text = ixleVanCommonStrings.WhatsNewText60;
            labelText601.Text = ixleVanCommonStrings.WhatsNewText601;            
        }

        private void WhatsNewScreen_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void label_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
