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

            // a list of the log's lines: the whole log (up to 4 MB) in one TextBox is measured on the UI thread for minutes under Mono
            ListBox log = new ListBox
            {
                IntegralHeight = false,
                HorizontalScrollbar = true,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9F)
            };
            string[] lines = String.Format("Client support log: {0}{1}{1}{2}", Logger.LoggerSupportClientPath, Environment.NewLine,
                                           ServiceManager.Get().GetServiceLog()).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            string longest = String.Empty;
            foreach (string line in lines)
                if (line.Length > longest.Length)
                    longest = line;
            log.Items.AddRange(lines);
            log.HorizontalExtent = TextRenderer.MeasureText(longest, log.Font).Width;
            Controls.Add(log);
            Show();
        }
    }
}
