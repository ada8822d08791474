using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's drop-down list of values.</summary>
    public class ComboBoxEditor : UltraComboEditor
    {
        public ComboBoxEditor()
        {
        }

        public ComboBoxEditor(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
