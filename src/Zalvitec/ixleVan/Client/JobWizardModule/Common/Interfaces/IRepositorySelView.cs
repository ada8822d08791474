/*
 * Internal contract for repository selection: validity calls, refreshing repository details,
 * selecting repositories from a BindingList of RepositoryDTO, and showing error text.
 */
#region using
using System.ComponentModel;
using Zalvitec.ixleVan.Facade.DTO;

#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    internal interface IRepositorySelView
    {
        void InvalidSettings();

        void ValidSettings();

        void UpdateRepositoryDetails();

        void SelectRepositories(BindingList<RepositoryDTO> repositories);

        void DisplayErrorMessage(string errorText);
    }
}
