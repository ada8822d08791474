using System.ComponentModel;
using Infragistics.Win.UltraWinListView;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's list view.</summary>
    public class ListView : UltraListView
    {
        public ListView()
        {
        }

        public ListView(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
