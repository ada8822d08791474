// The Windows share browser's view interface (missing in the first commit): its presenter and work item use only the base view's members.
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Interfaces
{
    public interface IBrowseWindowsShareView : IBaseView
    {
    }
}
