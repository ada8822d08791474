using System;

using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    /// <summary>
    /// Dispose(bool) is public beside IDisposable.Dispose(), so callers can reach the disposing
    /// overload directly.
    /// </summary>
    public interface IBackupGroupBE : IBusinessEntity<BackupGroupDTO>, IDisposable
    {
        void Dispose(bool disposing);


        #region Properties

        /// <summary>
        /// Gets the backup group id.
        /// </summary>
        /// <value>The backup group id.</value>
        Guid BackupGroupID { get; }


        /// <summary>
        /// The name is settable, while BackupGroupID is read-only.
        /// </summary>
        string BackupGroupName { get; set; }



        /// <summary>
        /// Gets the members.
        /// </summary>
        /// <value>The members.</value>
        System.Collections.ObjectModel.ReadOnlyCollection<BackupGroupMemberDTO> Members { get; }


        #endregion


        #region IBusinessEntity Overhead
        /// <summary>
        /// Gets the type of the DTO.
        /// </summary>
        /// <value>The type of the DTO.</value>
        new Type DTOType{ get; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        bool IsEmpty { 
            get; 
        }

        /// <summary>
        /// Gets the sync root.
        /// </summary>
        /// <value>The sync root.</value>
        object SyncRoot { get; }
        #endregion

        /// <summary>
        /// Save is what commits a MarkToBeDeleted call, as that method's note says.
        /// </summary>
        void Save();

        #region Overrides

        /// <summary>
        /// Redeclared only for the contract. Every class already inherits ToString from object.
        /// </summary>
        string ToString();
        #endregion


        /// <summary>
        /// Gets the DTO copy.
        /// </summary>
        /// <returns></returns>
        BackupGroupDTO GetDTOCopy();

        /// <summary>
        /// Marks to be deleted.
        /// DTO won't be physically deleted until it is saved.
        /// </summary>
        new void MarkToBeDeleted();
    }
}
