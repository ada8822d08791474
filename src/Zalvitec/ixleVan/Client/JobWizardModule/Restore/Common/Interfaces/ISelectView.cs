/*
 * Base contract for restore pages, declaring only parameterless InvalidSettings and ValidSettings.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Interfaces
{
    public interface ISelectView
    {
        void InvalidSettings();
        void ValidSettings();
    }
}
