using System.ComponentModel;
using Infragistics.Win.Misc;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's button.</summary>
    public class Button : UltraButton
    {
        public Button()
        {
        }

        public Button(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
