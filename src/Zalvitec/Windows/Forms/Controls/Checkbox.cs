using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's check box.</summary>
    public class Checkbox : UltraCheckEditor
    {
        public Checkbox()
        {
        }

        public Checkbox(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>Whether an ampersand in the text marks the mnemonic key.</summary>
        public bool UseMnemonics
        {
            get { return UseMnemonic; }
            set { UseMnemonic = value; }
        }

        /// <summary>The back colour the designer serializes (the same as BackColor).</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public Color BackColorInternal
        {
            get { return BackColor; }
            set { BackColor = value; }
        }
    }
}
