/*
 * Typed collection of repository entities backed by RepositoryDTO and usable through
 * IRepositoryBECollection. The constructors either start an empty list or wrap a given one, and
 * ToDTOs turns the contents back into DTOs. Every explicit interface member only forwards to the
 * inherited member of the same name. As a result, list-change notifications, the Allow flags and
 * AddingNew behave exactly as the base collection defines them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    public class RepositoryBECollection : BusinessEntityCollection<IRepositoryBE, RepositoryDTO>, IRepositoryBECollection
    {
        #region Constructors

        protected internal RepositoryBECollection() : base(true)
        {
        }

        /// <summary>
        /// Wraps the supplied list of entities instead of starting empty.
        /// </summary>
        protected internal RepositoryBECollection(IList<IRepositoryBE> list)
            : base(list, true)
        {
        }
        #endregion

        /// <summary>
        /// Builds one DTO per entity through GetDTOCopy, in collection order. The list is pre-sized
        /// to Count, and an empty collection yields an empty list.
        /// </summary>
        public List<RepositoryDTO> ToDTOs()
        {
            List<RepositoryDTO> dtos = new List<RepositoryDTO>(this.Count);

            foreach (IRepositoryBE item in this)
            {
                dtos.Add(item.GetDTOCopy());
            }
            return dtos;
        }

        #region Explicit interface implementations

        void IRepositoryBECollection.ResetBindings()
        {
            ResetBindings();
        }

        void IRepositoryBECollection.ResetItem(int index)
        {
            ResetItem(index);
        }

        /// <summary>
        /// Creates the new item through the inherited AddNew and returns it typed as IRepositoryBE.
        /// </summary>
        IRepositoryBE IRepositoryBECollection.AddNew()
        {
            return base.AddNew();
        }

        bool IRepositoryBECollection.RaiseListChangedEvents
        {
            get { return RaiseListChangedEvents; }
            set { RaiseListChangedEvents = value; }
        }

        bool IRepositoryBECollection.AllowNew
        {
            get { return AllowNew; }
            set { AllowNew = value; }
        }

        bool IRepositoryBECollection.AllowEdit
        {
            get { return AllowEdit; }
            set { AllowEdit = value; }
        }

        bool IRepositoryBECollection.AllowRemove
        {
            get { return AllowRemove; }
            set { AllowRemove = value; }
        }

        /// <summary>
        /// Handlers attached through the interface are added to, and removed from, the base
        /// AddingNew event, so both routes share one subscriber list.
        /// </summary>
        event AddingNewEventHandler IRepositoryBECollection.AddingNew
        {
            add { base.AddingNew += value; }
            remove { base.AddingNew -= value; }
        }
        #endregion
    }
}
