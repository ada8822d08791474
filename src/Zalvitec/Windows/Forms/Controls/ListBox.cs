/*
 * Extends the standard list box so that its protected AllowSelection value comes from a flag set
 * through SetAllowSelection rather than from the base class. The flag starts true, so selection is
 * reported as allowed until SetAllowSelection(false) is called.
 */
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Controls
{
    public class ListBox : System.Windows.Forms.ListBox
    {
        private System.ComponentModel.IContainer components;

        public ListBox()
        {
            InitializeComponent();
        }

        public ListBox(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private bool _allowSelection = true;
        /// <summary>
        /// The base implementation is never consulted, so SelectionMode no longer affects the value
        /// this property returns.
        /// </summary>
        protected override bool AllowSelection
        {
            get { return _allowSelection; }
        }

        public void SetAllowSelection(bool allowSelection)
        {
            _allowSelection = allowSelection;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
