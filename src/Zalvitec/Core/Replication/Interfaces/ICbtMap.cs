/*
 * Declares a serializable pairing of a change id with an integer key.
 */
using System.Runtime.Serialization;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface ICbtMap : ISerializable
    {
        string ChangeId { get; set; }
        int Key { get; set; }
    }
}
