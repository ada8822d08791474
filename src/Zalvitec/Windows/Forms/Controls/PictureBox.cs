using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's picture box.</summary>
    public class PictureBox : UltraPictureBox
    {
        public PictureBox()
        {
        }

        public PictureBox(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
