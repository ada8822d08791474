/*
 * Groups DTOState bit flags into masks; Active is 0x02|0x04|0x08 = 0x0E, and a state may fall in
 * several masks, such as Changed.
 */
namespace Zalvitec.Common.DTO
{
    public enum DTOCompositeState : byte
    {
        Active = DTOState.ToBeAdded | DTOState.UnChanged | DTOState.Changed,
        InActive = DTOState.Empty | DTOState.ToBeDeleted | DTOState.Deleted,
        Dirty = DTOState.ToBeAdded | DTOState.Changed | DTOState.ToBeDeleted,
        Persisted = DTOState.UnChanged | DTOState.Changed | DTOState.ToBeDeleted
    }
}
