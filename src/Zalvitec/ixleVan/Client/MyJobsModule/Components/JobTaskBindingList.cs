/*
 * Task rows in a sortable binding list, found by the item's JobTaskId and sorted by a property
 * named at run time. This list marks itself as not a job list before sorting.
 */
using System;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Components
{
    public class JobTaskBindingList<B> : SortableBindingList<B>
    {
        protected override int FindItem(DTOBase baseDTO)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(baseDTO as JobTaskDTO);
            PropertyDescriptor properyDescriptor = properties.Find("TaskId", false);

            // FindCore ignores the TaskId descriptor, so the DTO's ID is the only key.
            return FindCore(properyDescriptor, baseDTO.ID);

        }

        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            for (int i = 0; i < Count; ++i)
            {
                // Items that aren't BindingListItemBase are skipped, and key must be a boxed Guid.
                if (Items != null && Items[i] is BindingListItemBase &&
                    (Items[i] as BindingListItemBase).JobTaskId == (Guid)key)
                {
                    return i;
                }
            }
            return -1;
        }

        public void Sort(string inSearchName, ListSortDirection listSortDirection)
        {
            isJobFlg = false;
            PropertyDescriptor searchProperty = TypeDescriptor.GetProperties(typeof(B))[inSearchName];
            // An unknown property name leaves the order unchanged and never reaches the comparer.
            if (searchProperty == null)
            {
                return;
            }
            ApplySortCore(searchProperty, listSortDirection);
        }
    }
}
