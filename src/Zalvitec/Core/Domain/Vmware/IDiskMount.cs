/*
 * Describes one disk from another VM attached to an appliance: its SCSI bus and unit, device keys,
 * guest mount path, and attach and mount flags, with identifier and JSON forms.
 */
using Newtonsoft.Json;

namespace Zalvitec.Core.Domain.Vmware
{
    public interface IDiskMount
    {
        int BusNumber { get; set; }
        int UnitNumber { get; set; }
        int DeviceKey { get; set; }
        string MountedPath { get; set; }
        int ControllerKey { get; set; }
        bool IsMounted { get; set; }
        bool IsAttached { get; set; }
        int OriginalDeviceKey { get; set; }
        bool IsTarget { get; set; }

        string IdentifierString();
        string ToJson();
    }
}
