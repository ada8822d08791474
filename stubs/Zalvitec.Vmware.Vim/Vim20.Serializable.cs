// Stands in for VMware's vSphere API (Zalvitec.Vmware.Vim20): the generated proxy types are [Serializable], as the
// devices of a legacy save point's configuration (052 VMWareLegacyConfig) that the service sends to the client.
using System;

namespace Zalvitec.Vmware.Vim20
{
    [Serializable] public partial class ManagedObjectReference { }
    [Serializable] public partial class DynamicData { }
    [Serializable] public partial class DynamicProperty { }
    [Serializable] public partial class SharesInfo { }
    [Serializable] public partial class Description { }
    [Serializable] public partial class VirtualDeviceConnectInfo { }
    [Serializable] public partial class VirtualDeviceBackingInfo { }
    [Serializable] public partial class VirtualDeviceDeviceBackingInfo { }
    [Serializable] public partial class VirtualDeviceFileBackingInfo { }
    [Serializable] public partial class VirtualDevice { }
    [Serializable] public partial class VirtualDisk { }
    [Serializable] public partial class VirtualDiskFlatVer2BackingInfo { }
    [Serializable] public partial class VirtualEthernetCard { }
    [Serializable] public partial class VirtualPCNet32 { }
}
