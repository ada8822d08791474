using System.ComponentModel;
using Infragistics.Win.Misc;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's label.</summary>
    public class Label : UltraLabel
    {
        public Label()
        {
        }

        public Label(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
