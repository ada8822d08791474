// The remove-repository confirmation's view interface (missing in the first commit): its presenter calls Initialize only.
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Interfaces
{
    public interface IRemoveRepositoryView : IBaseView
    {
    }
}
