#region using
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    /// <summary>
    /// State interface for the name and descrition view
    /// </summary>
    internal interface IName_DescView : IWizardPageView
    {
        /// <summary>
        /// These setters push values into the fields; errors arrive as text that is ready to show.
        /// </summary>
        void UpdateNameField(string name);
        void UpdateDescriptionField(string description);
        void InvalidSettings();
        void ValidSettings();
        void DisplayErrorMessage(string errorText);
    }
}
