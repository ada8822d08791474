/*
 * Declares a serializable record that ties a Cid and a path to an integer key.
 */
using System.Runtime.Serialization;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface ICidMap : ISerializable
    {
        string Cid { get; set; }
        string Path { get; set; }
        int Key { get; set; }
    }
}
