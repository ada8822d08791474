using System.ComponentModel;
using Infragistics.Win.Misc;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's group box that the user can collapse.</summary>
    public class ExpandableGroupBox : UltraExpandableGroupBox
    {
        public ExpandableGroupBox()
        {
        }

        public ExpandableGroupBox(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
