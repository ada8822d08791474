// The deployment wizard's first page (missing in the first commit): the welcome text (VADWelcomeHeader, VADIntroHeader,
// VADIntroContent, VADIntroFooter); VADeploymentWizardWorkItem hides its Finish button.
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
    [SmartPart]
    public class IntroView : WizardPage
    {
        public IntroView()
        {
            AccessibleName = ixleVanCommonStrings.VADWelcomeHeader;
            AccessibleDescription = ixleVanCommonStrings.VADIntroHeader;
            var text = new System.Windows.Forms.Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
            text.Text = ixleVanCommonStrings.VADIntroHeader + "\r\n\r\n" + ixleVanCommonStrings.VADIntroContent + "\r\n\r\n" + ixleVanCommonStrings.VADIntroFooter;
            Controls.Add(text);
        }
    }
}
