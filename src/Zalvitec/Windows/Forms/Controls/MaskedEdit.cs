using System.ComponentModel;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's masked edit box.</summary>
    public class MaskedEdit : UltraMaskedEdit
    {
        public MaskedEdit()
        {
        }

        public MaskedEdit(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
