using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's numeric box with a mask and limits.</summary>
    public class NumericTextBox : UltraNumericEditor
    {
        public NumericTextBox()
        {
        }

        public NumericTextBox(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>The character shown in the empty places of the mask.</summary>
        [DefaultValue('_')]
        public char PromptChar { get; set; } = '_';
    }
}
