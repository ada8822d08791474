/*
 * Holds save point entities and can arrange a flat list into a tree, with parents as items of the
 * collection and children attached to their parent's DTO. Parent lookup searches only the
 * top-level items by ID, so nested children are reached through each parent's Children. Queries
 * pick the newest save point by StartTime, optionally limited to full ones with no space saving
 * technology. ToDTOs turns the items back into DTOs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    public class SavePointBECollection : BusinessEntityCollection<ISavePointBE, SavePointDTO>, ISavePointBECollection
    {
        #region Constructors
        protected internal SavePointBECollection() : base(true) 
        {
        }
        protected internal SavePointBECollection(IList<ISavePointBE> list) : base(list, true)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// With uniqueonly true, an item whose ID GetEntityByGuid already finds is ignored; with
        /// false, duplicates are added as they come.
        /// </summary>
        public void Add(ISavePointBE item, bool uniqueonly)
        {
            if(uniqueonly)
            {
                if(GetEntityByGuid(item.ID) == null) // does not exist in collection
                    Add (item);
            }
            else
            {
                Add (item);
            }
        }
        public void AddRange(IEnumerable<ISavePointBE> items)
        {
            // Defaults to a flat add, so every item goes in as a top-level entry.
            AddRange(items, false);
        }
        /// <summary>
        /// With nestchildren true, two passes run over items: the first adds parents, the second
        /// attaches each child to a parent found in the collection, so input order does not matter.
        /// For example, [C with root P, P] puts P in the collection and C in P's children. A child
        /// whose root is not found is not added anywhere. The sequence is enumerated twice, once in
        /// each pass.
        /// </summary>
        public void AddRange(IEnumerable<ISavePointBE> items, bool nestchildren)
        {
            if(nestchildren)
            {
                // first, find parents
                foreach(ISavePointBE sp in items)
                {
                    if (sp.IsParent)
                    {
                        Add (sp);
                    }
                }
            }

            // now for children
            foreach(ISavePointBE sp in items)
            {
                if(nestchildren)
                {
                    if(sp.IsChild)
                    {
                        // place as child
                        ISavePointBE parent = FindParent(sp.RootSavePointID);
                        if (parent != null)
                        {
                            parent.AddChild(sp);
                        }
                    }
                }
                else
                {
                    Add(sp);
                }
            }
        }

        public ISavePointBE FindParent(ISavePointBE be)
        {
            return FindParent(be.RootSavePointID);
        }
        /// <summary>
        /// A null id returns null without searching; otherwise only top-level items are compared,
        /// so a parent nested inside another item's Children is not found.
        /// </summary>
        public ISavePointBE FindParent(Guid? id)
        {
            if(id == null)
                return null;

            foreach(ISavePointBE sp in this)
            {
                if (sp.ID == id)
                {
                    return sp;
                }
            }

            // did not find parent
            return null;
        }
        /// <summary>
        /// Returns the siblings under the same parent with a strictly later StartTime. The child
        /// itself never qualifies, because its own StartTime is not later than itself. If the child
        /// is a parent, or its parent is not a top-level item, an empty list is returned.
        /// </summary>
        public IList<ISavePointBE> FindSiblingsCreatedAfterMe(ISavePointBE child)
        {
            IList<ISavePointBE> list = new List<ISavePointBE>();
            ISavePointBE parent = FindParent(child);
            if(parent == null)
                return list;

            // Reading Children rebuilds the sibling collection from the parent's DTO list.
            foreach(ISavePointBE c in parent.Children)
            {
                if(child.StartTime < c.StartTime)
                    list.Add(c);
            }
            
            return list;
        }

        /// <summary>
        /// Translates the collection into a list of <see cref="SavePointDTO"/>'s
        /// </summary>
        /// <returns>A list of SavePointDTOs</returns>
        public List<SavePointDTO> ToDTOs()
        {
            // Capacity is preset to Count, and each entry comes from the item's GetDTOCopy.
            List<SavePointDTO> list = new List<SavePointDTO>(Count);
            foreach(ISavePointBE b in this)
            {
                list.Add(b.GetDTOCopy());
            }
            return list;
        }

        /// <summary>
        /// Gets the <see cref="ISavePointBE"/> in the collection with the latest start time.
        /// </summary>
        /// <returns><see cref="ISavePointBE"/> or null if no savepoints are found</returns>
        public ISavePointBE GetLastSuccessful()
        {
            // Chooses purely by the latest StartTime across all items; an empty collection gives
            // null.
            return this.
                OrderByDescending(s => s.StartTime).
                FirstOrDefault();
        }

        /// <summary>
        /// Gets the full <see cref="ISavePointBE"/> in the collection with the latest start time.
        /// (Only compares against those savepoints with SpaceSavingTechTypeID of "None")
        /// </summary>
        /// <returns><see cref="ISavePointBE"/> or null if no savepoints are found</returns>
        public ISavePointBE GetLastSuccessfulFull()
        {
            // Filters to SpaceSavingTechnologyTypes.None before ordering, so if no item matches
            // the result is null even when the collection is not empty.
            return this.
                Where(s => s.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.None).
                OrderByDescending(s => s.StartTime).
                FirstOrDefault();
        }
        #endregion

        #region Explicit Implementation
        /// <summary>
        /// These explicit members forward the binding list's reset, change-event and AddingNew
        /// members to the base class so the interface exposes them.
        /// </summary>
        void ISavePointBECollection.ResetBindings()
        {
            base.ResetBindings();
        }
        void ISavePointBECollection.ResetItem(int position)
        {
            base.ResetItem(position);
        }
        bool ISavePointBECollection.RaiseListChangedEvents
        {
            get { return base.RaiseListChangedEvents; }
            set { base.RaiseListChangedEvents = value; }
        }
        event AddingNewEventHandler ISavePointBECollection.AddingNew
        {
            add { base.AddingNew += value; }
            remove { base.AddingNew -= value; }
        }
        #endregion
    }
}
