/*
 * Template rows shown in a grid, paired with a hidden snapshot list so edits can be undone. Each
 * add stores the visible item plus a separate object built from its DTO, and the undo methods rely
 * on snapshot i belonging to visible row i. CancelChange and cancelUnsavedChanges rebuild visible
 * rows from snapshots. updateOrigBindList commits a row by copying it back into its snapshot.
 * FindByName supplies the index these methods take.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Components
{
    public class JobSearchTemplateBindingList<P> : BindingList<P> where P : SearchTemplateListingItem
    {
        #region AddItemToBindingList
        public void AddItemToBindingList(P jobSearchTemplateListingItem) 
        {
            Add(jobSearchTemplateListingItem);
            // The snapshot is a new listing object, distinct from the visible one, built from the
            // same DTO.
            SearchTemplateListingItem searchTemplate = new SearchTemplateListingItem(jobSearchTemplateListingItem.JobSearchtemplateDTO);
            // Only the first snapshot gets its filters reset: a blank name, All types and
            // statuses, Local template type, and no dates, text, connection, repository or
            // template. The visible item keeps its own values.
            if (originalBindingList.Count == 0)
            {
                searchTemplate.Name = "";
                searchTemplate.JobType = Constants.JobSearchJobTypes.All;
                searchTemplate.JobStatusType = Constants.JobSearchJobStatusTypes.All;
                searchTemplate.JobSearchTemplateType = Zalvitec.ixleVan.Facade.Enumerations.JobSearchTemplateType.Local;
                searchTemplate.TaskStatusType = Constants.JobSearchTaskStatusTypes.All;
                searchTemplate.FromDate = null;
                searchTemplate.ToDate = null;
                searchTemplate.TxtSearchName = null;
                searchTemplate.InventorySourceConnectionId = null;
                searchTemplate.RepositoryId = null;
                searchTemplate.TemplateId = null;
            }
            // The cast to P succeeds only when P is SearchTemplateListingItem itself, since the
            // object is created as that exact type.
            originalBindingList.Add((P)searchTemplate); 
        }
        #endregion

        #region RemoveItemFromBindingList
        public void RemoveItemFromBindingList(P jobSearchTemplateListingItem)
        {
            // Visible rows are removed by the list's own equality, while snapshots are matched by
            // Name.
            Remove(jobSearchTemplateListingItem);
            for (int i = 0; i < originalBindingList.Count; i++)
            {
                P searchTemplate = originalBindingList[i];
                if (searchTemplate.Name == jobSearchTemplateListingItem.Name)
                {
                    originalBindingList.RemoveAt(i);
                }
            }
        }
        #endregion

        #region ClearBindingList
        public void ClearBindingList()
        {
            // Both lists are cleared together so their indexes stay aligned.
            Clear();
            originalBindingList.Clear();
        }
        #endregion

        #region CancelChange
        public void CancelChange(int index)
        {
            // -1 is FindByName's not-found result, so callers can pass it straight through.
            if (index == -1)
            {
                return;
            }
            SearchTemplateListingItem oItem;
            P searchTemplate = originalBindingList[index];
            
            oItem = new SearchTemplateListingItem(searchTemplate.JobSearchtemplateDTO);
            
            // SetItem replaces the row and raises an ItemChanged notification, so bound grids
            // redraw it.
            SetItem(index, (P)oItem);
        }
        #endregion

        #region cancelUnsavedChanges
        public void cancelUnsavedChanges()
        {
            // The loop runs over the snapshot count, so the visible list must hold at least that
            // many rows.
            for (int i = 0; i < originalBindingList.Count; i++)
            {
                SearchTemplateListingItem oItem;
                P searchTemplate = originalBindingList[i];

                oItem = new SearchTemplateListingItem(searchTemplate.JobSearchtemplateDTO);

                SetItem(i, (P)oItem);
            }
        }
        #endregion

        #region updateOrigBindList
        public void updateOrigBindList(int index)
        {
            if (index == -1)
            {
                return;
            }
            // Removing and inserting at the same index replaces the snapshot with a copy of the
            // current row, which becomes the new baseline for later cancels.
            originalBindingList.RemoveAt(index);
            SearchTemplateListingItem oItem;
            P searchTemplate = this.Items[index];

            oItem = new SearchTemplateListingItem(searchTemplate.JobSearchtemplateDTO);

            originalBindingList.Insert(index, (P)oItem);
        }
        #endregion

        readonly BindingList<P> originalBindingList = new BindingList<P>();

        #region FindByName
        public int FindByName(P jobSearchTemplateListingItem)
        {
            // The descriptor only fills FindCore's signature, because matching reads Name
            // directly.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(Items);
            PropertyDescriptor properyDescriptor = properties.Find("Name", false);
            int index = FindCore(properyDescriptor, jobSearchTemplateListingItem.Name);
            if (index > -1)
            {
                return index;
            }
            else
            {
                return -1;
            }
        }
        #endregion

        #region FindByTxtSearchName
        public int FindByTxtSearchName(P jobSearchTemplateListingItem)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(Items);
            PropertyDescriptor properyDescriptor = properties.Find("Name", false);
            // The argument's TxtSearchName is compared against each row's Name, not against the
            // row's TxtSearchName.
            int index = FindCore(properyDescriptor, jobSearchTemplateListingItem.TxtSearchName);
            if (index > -1)
            {
                return index;
            }
            else
            {
                return -1;
            }
        }
        #endregion

        #region FindCore
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            // A linear scan returns the first row whose Name equals key. Null rows are skipped,
            // and key must be a string or null because of the cast.
            for (int i = 0; i < base.Count; ++i)
            {
                if (Items != null)
                {
                    if (Items[i] != null)
                    {
                        P jobSearchTemplateListItem = Items[i];
                        P existingValue;
                        existingValue = jobSearchTemplateListItem;
                        if (existingValue.Name == (string)key)
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }
        #endregion
    }
}
