using System.ComponentModel;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's link label.</summary>
    public class LinkLabel : UltraFormattedLinkLabel
    {
        public LinkLabel()
        {
        }

        public LinkLabel(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>Whether the label is drawn with the system theme.</summary>
        public DefaultableBoolean UseOsThemes { get; set; }

        /// <summary>When the links are underlined.</summary>
        public UnderlineLink UnderlineLinks
        {
            get { return UnderlineLink.WhenHovered; }
            set { LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline; }
        }

        /// <summary>The space around the text (horizontal, vertical).</summary>
        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new System.Windows.Forms.Padding(value.Width, value.Height, value.Width, value.Height); }
        }
    }
}
