/*
 * Declares a serializable list of Cid maps for one VM, which is identified by its name and uuid.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface ICidsMapping : ISerializable
    {
        string VmName { get; set; }
        string VmUuid { get; set; }
        List<ICidMap> CidMaps { get; set; }
    }
}
