using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's button.</summary>
    public class Button : UltraButton
    {
        public Button()
        {
        }

        public Button(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        private bool _acceptsFocus = true;

        /// <summary>The appearances the button switches between (e.g. collapsed / expanded).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearancesCollection Appearances { get; } = new AppearancesCollection();

        /// <summary>Whether the button takes the focus when clicked or tabbed to.</summary>
        [DefaultValue(true)]
        public bool AcceptsFocus
        {
            get { return _acceptsFocus; }
            set
            {
                _acceptsFocus = value;
                SetStyle(System.Windows.Forms.ControlStyles.Selectable, value);
                TabStop = value;
            }
        }

        /// <summary>Whether the button is the form's default (accept) button.</summary>
        public new bool IsDefault
        {
            get { return base.IsDefault; }
            set { base.IsDefault = value; }
        }

        /// <summary>Whether the button is drawn with the system theme.</summary>
        public new DefaultableBoolean UseOsThemes
        {
            get { return base.UseOsThemes ? DefaultableBoolean.True : DefaultableBoolean.False; }
            set { base.UseOsThemes = value != DefaultableBoolean.False; }
        }
    }
}
