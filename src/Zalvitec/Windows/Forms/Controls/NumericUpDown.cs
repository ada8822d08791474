using System.ComponentModel;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's numeric up-down box.</summary>
    public class NumericUpDown : System.Windows.Forms.NumericUpDown
    {
        public NumericUpDown()
        {
        }

        public NumericUpDown(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
