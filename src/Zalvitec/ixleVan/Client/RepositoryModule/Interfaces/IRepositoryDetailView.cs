/*
 * Declares a view that shows one repository's DTO or clears the display.
 */
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Interfaces
{
    public interface IRepositoryDetailView
    {
        void UpdateDisplay(RepositoryDTO repositoryDTO);
        void ClearDisplay();
    }
}
