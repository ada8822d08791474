/*
 * Job template rows in a sortable binding list, found by template version and sorted by a property
 * named at run time.
 */
using System;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Components
{
    public class JobTemplateBindingList<B> : SortableBindingList<B>
    {

        protected override int FindItem(DTOBase baseDTO)
        { 
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(baseDTO as JobTemplateDTO);
            PropertyDescriptor properyDescriptor = properties.Find("TemplateId", false);
            // baseDTO must be a JobTemplateDTO or this cast throws. Its TemplateVersionId, not its
            // ID, is the key.
            return FindCore(properyDescriptor, ((JobTemplateDTO)baseDTO).TemplateVersionId);
        }

        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            for (int i = 0; i < Count; ++i)
            {
                if (Items != null && Items[i] is BindingListItemBase && 
                    (Items[i] as BindingListItemBase).JobTemplateId == (Guid)key)
                {
                        return i;
                }                
            }
            return -1;
        }

        public void Sort(string inSearchName, ListSortDirection listSortDirection)
        {
            isJobFlg = true;
            // As in the job list, inSearchName must name a public property of B.
            PropertyDescriptor searchProperty = TypeDescriptor.GetProperties(typeof(B))[inSearchName];
            ApplySortCore(searchProperty, listSortDirection);
        }
    }
}
