// The designer base of VAPropertiesView (missing in the first commit), like the other views' designer bases, with the
// members the view calls on it: the header switch, the error message box, and the layout reset before it fills.
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.Presenters;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.UserControls
{
    internal class VAViewPropertyDesigner : GenericBaseView<VAPropertiesPresenter, IVAProperties>
    {
        protected bool ShowHeader
        {
            get { return Header.Visible; }
            set { Header.Visible = value; }
        }

        protected void ShowError(string message)
        {
            MessageBox.Show(this, message, ixleVanCommonStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected void InitializeLayout()
        {
            PerformLayout();
        }
    }
}
