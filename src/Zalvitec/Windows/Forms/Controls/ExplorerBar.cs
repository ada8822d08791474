using System.ComponentModel;
using Infragistics.Win.UltraWinExplorerBar;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's explorer bar (the shell's navigation pane).</summary>
    public class ExplorerBar : UltraExplorerBar
    {
        public ExplorerBar()
        {
        }

        public ExplorerBar(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
