using System.Windows.Forms;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
    public class CustomLayoutPanel : TableLayoutPanel
    {
        public CustomLayoutPanel()
        {
            // Paints through an off-screen buffer, so redrawing this table flickers less.
            DoubleBuffered = true;
        }
    }
}
