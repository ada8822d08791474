using System.Collections.Generic;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Items;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces
{
    /// <summary>The startup wizard's page for the repository.</summary>
    public interface IRepositoryView : IWizardPageView
    {
        void SetRepositoryTypes(List<RepoItem> supportedTypes);
        void SetComboBox(RepositoryTypes type);
        void InitComboBox();
        void SetHeaderEdit();
        void SetHeaderAdd();
    }
}
