/*
 * Declares a virtual disk's settable fields: device and controller keys, unit number, label,
 * summary, backing file name, change id, thin-provisioning flag and mode.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines
{
    public interface IVirtualMachineDiskConfig
    {
        int DeviceKey { get; set; }
        int ControllerKey { get; set; }
        int ControllerUnitNumber { get; set; }
        string Label { get; set; }
        string Summary { get; set; }
        string FileName { get; set; }
        string ChangeID { get; set; }
        bool ThinProvisioned { get; set; }
        string Mode { get; set; }
    }
}
