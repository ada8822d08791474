/*
 * Kinds of entity change: one property change, or a collection add, remove, replace, reset or
 * sort.
 */
namespace Zalvitec.Common.Arguments
{
    public enum EntityChangedAction
    {
        PropertyChanged,
        CollectionChangedAdd,
        CollectionChangedRemove,
        CollectionChangedReplace,
        CollectionChangedReset,
        CollectionChangedSort
    }
}
