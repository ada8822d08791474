/*
 * Restore name and description page: ISelectView's validity calls plus the two field updates.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Interfaces
{
    public interface INameDescView : ISelectView
    {

        void UpdateNameField(string name);
        void UpdateDescriptionField(string description);

    }
}
