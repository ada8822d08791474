/*
 * Describes a bindable list of repository entities. It has list-style add, insert, remove, index
 * and enumerate members typed to IRepositoryBE. It also has the System.ComponentModel adding-new
 * and list-changed events and the allow-new, allow-edit and allow-remove flags. It converts its
 * contents to DTOs and finds an entity by Guid.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;

    public interface IRepositoryBECollection
    {
        #region public methods

        List<RepositoryDTO> ToDTOs();

        /// <summary>
        /// Lookup by Guid returns the base IBusinessEntity type, so callers must cast it to reach
        /// repository members.
        /// </summary>
        IBusinessEntity GetEntityByGuid(Guid entityGUID);

        #endregion

        #region Overrides

        event AddingNewEventHandler AddingNew;
        event ListChangedEventHandler ListChanged;
        void ResetBindings();
        void ResetItem(int position);
        /// <summary>
        /// CancelNew and EndNew take the index of an item started with AddNew, which follows the
        /// binding-list pattern for discarding or committing a new entry.
        /// </summary>
        void CancelNew(int itemIndex);
        void EndNew(int itemIndex);
        IRepositoryBE AddNew();
        bool RaiseListChangedEvents { get; set; }
        bool AllowNew  { get; set; }
        bool AllowEdit { get; set; }
        bool AllowRemove { get; set; }
        int Count { get; }

        #region IList Methods

        void Add(IRepositoryBE item);
        void Clear();
        void CopyTo(IRepositoryBE[] array, int index);
        bool Contains(IRepositoryBE item);
        IEnumerator<IRepositoryBE> GetEnumerator();
        int IndexOf(IRepositoryBE item);
        void Insert(int index, IRepositoryBE item);
        bool Remove(IRepositoryBE item);
        void RemoveAt(int index);
        IRepositoryBE this[int index] { get; set; }

        #endregion

        #endregion
    }
}
