using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell
{
    /// <summary>
    /// Help/Display Support Log: shows the service's support log (and where the client's support log is written).
    /// </summary>
    public class SupportLogBox : Form
    {
        public SupportLogBox()
        {
            Text = ixleVanCommonStrings.DisplaySupportLog.Replace("&", "");
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(800, 500);

            TextBox log = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9F)
            };
            log.Text = String.Format("Client support log: {0}{1}{1}{2}", Logger.LoggerSupportClientPath, Environment.NewLine,
                                     ServiceManager.Get().GetServiceLog());
            Controls.Add(log);
            Show();
        }
    }
}
