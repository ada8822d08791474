using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's set of option (radio) buttons.</summary>
    public class OptionList : UltraOptionSet
    {
        public OptionList()
        {
        }

        public OptionList(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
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
