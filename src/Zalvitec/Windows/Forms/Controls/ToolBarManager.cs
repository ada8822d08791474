using System.ComponentModel;
using Infragistics.Win.UltraWinToolbars;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's toolbars and menus manager.</summary>
    public class ToolBarManager : UltraToolbarsManager
    {
        public ToolBarManager()
        {
        }

        public ToolBarManager(IContainer container)
            : base(container)
        {
        }

        private bool _visible = true;

        /// <summary>Shows or hides all the toolbars.</summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                foreach (UltraToolbar toolbar in Toolbars)
                    toolbar.Visible = value;
            }
        }

        /// <summary>The settings of the mini toolbar.</summary>
        public MiniToolbarSettings MiniToolbar { get; } = new MiniToolbarSettings();

        public class MiniToolbarSettings
        {
            public int ToolRowCount { get; set; }
        }
    }
}
