using System.ComponentModel;
using Infragistics.Win.Misc;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's group box.</summary>
    public class GroupBox : UltraGroupBox
    {
        public GroupBox()
        {
        }

        public GroupBox(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>The border style of the header.</summary>
        public Infragistics.Win.UIElementBorderStyle HeaderBorderStyle { get; set; }

        /// <summary>Whether the header text wraps.</summary>
        public bool WrapText { get; set; }
    }
}
