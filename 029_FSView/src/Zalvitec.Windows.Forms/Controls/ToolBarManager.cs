using System.ComponentModel;
using Infragistics.Win.UltraWinToolbars;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's toolbars and menus manager.</summary>
    public class ToolBarManager : UltraToolbarsManager
    {
        public ToolBarManager()
        {
        }

        public ToolBarManager(IContainer container)
            : base(container)
        {
        }
    }
}
