/*
 * Base binding list that adds search and in-place sorting for the job grids. Lookups go through
 * FindCore, which derived lists override to match Guid ids. Find and Remove by DTO go through
 * FindItem, which returns -1 here, so they do nothing until overridden. Sorting reorders the
 * wrapped List with a PropertyComparer and then raises a Reset notification.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Components
{
    public class SortableBindingList<T> : BindingList<T>
    {
        private string _searchName;
        private bool _isJobFlg;

        #region Search section
        // Set the flag that adding searching to the list is supported.
        protected override bool SupportsSearchingCore
        {
            get { return true; }
        }
        
        public BindingListItemBase FindById(Guid id)
        {
            // The descriptor is null because the derived FindCore overrides match the Guid key
            // without it. The BindingList base FindCore throws NotSupportedException.
            int index = FindCore(null, id);
            if (index > -1)
            {
                return this.Items[index] as BindingListItemBase;
            }
            else
            {
                return null;
            }
        }
        #endregion

        public bool isJobFlg
        {
            get { return _isJobFlg; }
            set { _isJobFlg = value; }
        }

        /// <summary>
        /// The default of -1 makes Find return null and Remove do nothing.
        /// </summary>
        protected virtual int FindItem(DTOBase baseDTO)
        {
            return -1;
        }

        public int FindIndex(Guid id)
        {
            int index = FindCore(null, id);
            return index;
        }

        public void Remove(DTOBase baseDTO)
        {
            int index = FindItem(baseDTO);
            if (index > -1)
                RemoveItem(index);
        }

        public BindingListItemBase Find(DTOBase baseDTO)
        {
            int index = FindItem(baseDTO);
            if (index > -1)
            {
                return this.Items[index] as BindingListItemBase;
            }
            else
            {
                return null;
            }
        }

        public string SearchName
        {
            get { return _searchName; }
            set { _searchName = value; }
        }

        #region Sorting section
        // Set the flag that sorting of the list is supported.
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        // Specifies that the list does not remember
        // what the previous sort was.
        protected override void RemoveSortCore()
        {
            ResetBindings();
        }

        // Sorts the underlying items by the given property
        // and notifies bound controls.
        protected override void ApplySortCore(
            PropertyDescriptor prop, ListSortDirection direction)
        {
            // Items is the wrapped list, and only a List<T> gets sorted. The Reset is raised
            // either way.
            List<T> items = this.Items as List<T>;

            if (items != null)
            {
                PropertyComparer<T> pc =
                    new PropertyComparer<T>(prop, direction);
                items.Sort(pc);
            }

            // Reset makes bound controls re-read every row, since a sort can move many items at
            // once.
            OnListChanged(new
            ListChangedEventArgs(ListChangedType.Reset, -1));
        }
        #endregion
    }
}
