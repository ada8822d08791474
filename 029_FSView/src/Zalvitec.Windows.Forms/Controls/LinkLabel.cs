using System.ComponentModel;
using Infragistics.Win.FormattedLinkLabel;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's link label.</summary>
    public class LinkLabel : UltraFormattedLinkLabel
    {
        public LinkLabel()
        {
        }

        public LinkLabel(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
