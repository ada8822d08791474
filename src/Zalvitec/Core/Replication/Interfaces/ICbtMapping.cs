/*
 * Declares a serializable list of change-id maps for one VM, which is identified by its name and
 * uuid.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface ICbtMapping : ISerializable
    {
        string VmName { get; set; }
        string VmUuid { get; set; }
        List<ICbtMap> CbtMaps { get; set; }
    }
}
