/*
 * Declares a bindable save-point collection that adds items with optional uniqueness or child
 * nesting, finds a parent by entity or by nullable id, lists later-created siblings, picks the
 * last successful or last full successful point, and converts back to a SavePointDTO list.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;

    public interface ISavePointBECollection : IBusinessEntityCollection<ISavePointBE>
    {
        void Add(ISavePointBE item, bool uniqueonly);
        void AddRange(IEnumerable<ISavePointBE> items);
        void AddRange(IEnumerable<ISavePointBE> items, bool nestchildren);
        ISavePointBE FindParent(ISavePointBE be);
        ISavePointBE FindParent(Guid? id);
        IList<ISavePointBE> FindSiblingsCreatedAfterMe(ISavePointBE child);
        List<SavePointDTO> ToDTOs();
        ISavePointBE GetLastSuccessful();
        ISavePointBE GetLastSuccessfulFull();

        /// <summary>
        /// These list members match the public surface of BindingList&lt;T&gt;; the new modifier
        /// marks AddingNew as hiding any same-named member of the base interface.
        /// </summary>
        new event AddingNewEventHandler AddingNew;
        void ResetBindings();
        void ResetItem(int position);
        void CancelNew(int itemIndex);
        void EndNew(int itemIndex);
        bool RaiseListChangedEvents { get; set; }
        void Add(ISavePointBE item);
        void CopyTo(ISavePointBE[] array, int index);
        bool Contains(ISavePointBE item);
        int IndexOf(ISavePointBE item);
        void Insert(int index, ISavePointBE item);
        bool Remove(ISavePointBE item);
    }
}
