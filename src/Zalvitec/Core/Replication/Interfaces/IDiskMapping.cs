/*
 * Declares a serializable link from an integer key to a target datastore uuid.
 */
using System.Runtime.Serialization;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface IDiskMapping : ISerializable
    {
        int Key { get; set; }
        string TargetDatastoreUuid { get; set; }
    }
}
