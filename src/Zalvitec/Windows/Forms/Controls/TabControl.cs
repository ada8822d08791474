using System.ComponentModel;
using Infragistics.Win.UltraWinTabControl;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's tab control.</summary>
    public class TabControl : UltraTabControl
    {
        public TabControl()
        {
        }

        public TabControl(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
