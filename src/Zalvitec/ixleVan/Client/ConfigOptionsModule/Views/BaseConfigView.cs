/*
 * A base user control that places a header banner above a fill-docked panel, where derived
 * configuration views put their content. BannerVisible shows or hides the header. FindRootParent
 * walks up the parent chain.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Properties;
using Zalvitec.Windows.Forms.Wizard;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    public partial class BaseConfigView : UserControl
    {
        public BaseConfigView()
        {
            InitializeComponent();
        }

        [Browsable(true),
        Description("Determines whether or not the banner is shown at the top of the configuration view.")]
        public bool BannerVisible
        {
            set
            {
                viewHeader.Visible = value;
            }
            get
            {
                return viewHeader.Visible;
            }
        }

        public Header ViewHeader
        {
            get
            {
                return viewHeader;
            }
        }

        /// <summary>
        /// Recurses through Parent until it reaches a control with no parent or a WizardPage, and
        /// returns that control. For a text box on a WizardPage hosted in a form, it returns the
        /// page. If the argument is itself a top-level control, it is returned as is.
        /// </summary>
        public Control FindRootParent(Control control)
        {
            if (control.Parent == null)
            {
                return control;
            }
            if (control is WizardPage)
            {
                return control;
            }
            return FindRootParent(control.Parent);
        }
    }
}
