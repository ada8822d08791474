using System.ComponentModel;
using Infragistics.Win.Misc;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's group box.</summary>
    public class GroupBox : UltraGroupBox
    {
        public GroupBox()
        {
        }

        public GroupBox(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
