/*
 * Dialog input pairing a repository DTO with add or edit mode; it only forwards both to
 * AddEditInputArgs.
 */
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class AddRepositoryInputArgs : AddEditInputArgs<RepositoryDTO>
    {
        #region Constructors
        public AddRepositoryInputArgs(RepositoryDTO dto, AddEditMode mode): base (dto, mode)
        {
        }
        #endregion
    }
}
