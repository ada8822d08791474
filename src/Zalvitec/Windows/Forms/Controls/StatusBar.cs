using System.ComponentModel;
using Infragistics.Win.UltraWinStatusBar;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's status bar.</summary>
    public class StatusBar : UltraStatusBar
    {
        public StatusBar()
        {
        }

        public StatusBar(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
