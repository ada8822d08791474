using System.ComponentModel;
using Infragistics.Win.UltraWinProgressBar;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's progress bar.</summary>
    public class ProgressBar : UltraProgressBar
    {
        public ProgressBar()
        {
        }

        public ProgressBar(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
