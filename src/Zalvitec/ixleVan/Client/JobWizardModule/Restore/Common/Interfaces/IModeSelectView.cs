using System;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Interfaces
{
    /// <summary>
    /// Inherits the validity switch from ISelectView; GetTemplateName reads the name back from the
    /// view.
    /// </summary>
    public interface IModeSelectView : ISelectView
    {
        void UpdateNameField(string name);
        void UpdateDescriptionField(string description);
        void UpdateTemplateType(bool enabled);
        String GetTemplateName();

        /// <summary>
        /// Displays an error on the view.
        /// </summary>
        /// <param name="errorText"></param>
        void DisplayErrorMessage(string errorText);
    }
}
