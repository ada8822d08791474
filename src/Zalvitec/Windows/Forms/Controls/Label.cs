using System.ComponentModel;
using System.Drawing;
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

        /// <summary>The space between the border and the text (horizontal, vertical): the same as Padding.</summary>
        public Size InnerBorderPadding
        {
            get { return Padding; }
            set { Padding = value; }
        }
    }
}
