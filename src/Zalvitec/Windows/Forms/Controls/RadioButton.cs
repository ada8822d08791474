using System.ComponentModel;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's radio button.</summary>
    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public RadioButton()
        {
        }

        public RadioButton(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
