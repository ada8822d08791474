/*
 * Single-bit change states that combine into masks; New and Modified are aliases of ToBeAdded and
 * Changed.
 */
namespace Zalvitec.Common.DTO
{
    public enum DTOState : byte
    {
        Empty = 0x01,
        ToBeAdded = 0x02,
        UnChanged = 0x04,
        Changed = 0x08,
        ToBeDeleted = 0x10,
        Deleted = 0x20,
        New = ToBeAdded,
        Modified = Changed    
    }
}
