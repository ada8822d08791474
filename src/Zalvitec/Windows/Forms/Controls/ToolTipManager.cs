using System.ComponentModel;
using Infragistics.Win.UltraWinToolTip;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's tool tip manager.</summary>
    public class ToolTipManager : UltraToolTipManager
    {
        public ToolTipManager()
        {
        }

        public ToolTipManager(IContainer container)
            : base(container)
        {
        }
    }
}
