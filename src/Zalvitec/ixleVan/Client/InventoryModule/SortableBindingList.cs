// The binding list the backup group tree sorts by a property name (missing in the first commit; the
// MyJobsModule.Components.SortableBindingList searches job items and has no ApplySort by name).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zalvitec.ixleVan.Client.InventoryModule
{
    public class SortableBindingList<T> : BindingList<T>
    {
        /// <summary>Sorts the list by the value of <paramref name="propertyName"/>.</summary>
        public void ApplySort(string propertyName, ListSortDirection direction)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(T))[propertyName];
            List<T> items = direction == ListSortDirection.Ascending
                ? Items.OrderBy(x => property.GetValue(x)).ToList()
                : Items.OrderByDescending(x => property.GetValue(x)).ToList();
            RaiseListChangedEvents = false;
            ClearItems();
            foreach (T item in items)
            {
                Add(item);
            }
            RaiseListChangedEvents = true;
            ResetBindings();
        }
    }
}
