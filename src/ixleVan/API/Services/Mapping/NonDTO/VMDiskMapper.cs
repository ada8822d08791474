/*
 * Translates a single virtual machine disk between the facade VirtualMachineDisk and the API
 * VMDisk, field by field, in either direction, with entry and exit logged through SmartInspect.
 * Disk mode and disk type cross over by name: the value is turned into a string and parsed against
 * an enum type, and the parsed value is then cast to the other side's enum. SavePointDTOMapper
 * uses ToVapiObject for each disk in a save point's machine configuration.
 */
using System;
using Gurock.SmartInspect;
using VirtualMachineDisk = Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk;

namespace ixleVan.API.Services.Mapping.NonDTO
{
    public static class VMDiskMapper
    {
        /// <summary>
        /// Null input gives a null result.
        /// </summary>
        public static Types.Common.VMDisk ToVapiObject(VirtualMachineDisk remoteObject)
        {
            SiAuto.Main.EnterMethod("VMDiskMapper.ToVapiObject");

            if (remoteObject == null)
                return null;

            SiAuto.Main.LogMessage("Translating to VapiObject VMDisk.");
            // For DiskMode and DiskType, the member name is parsed against the facade enum type.
            // The parsed value is then cast to the API enum, and that cast goes by underlying
            // number. A name the facade enum does not define makes Enum.Parse throw
            // ArgumentException.
            Types.Common.VMDisk vapiDisk = new Types.Common.VMDisk()
                                               {
                                                   BusAddress = remoteObject.BusAddress,
                                                   BusNumber = remoteObject.BusNumber,
                                                   UnitNumber = remoteObject.UnitNumber,
                                                   ThinProvisioned = remoteObject.ThinProvisioned,
                                                   DatastoreVirtualizationObjectRefID =
                                                       remoteObject.DatastoreVirtualizationObjectRefID,
                                                   DatastoreID = remoteObject.DatastoreID,
                                                   DeviceKey = remoteObject.DeviceKey,
                                                   CapacityInKB = remoteObject.CapacityInKB,
                                                   DiskMode =
                                                       (Types.Common.VMVirtualDiskMode)
                                                       Enum.Parse(
                                                           typeof (VirtualMachineDisk.VirtualMachineVirtualDiskModes),
                                                           remoteObject.DiskMode.ToString()),
                                                   DiskType = (Types.Common.VMDiskTypes)
                                                              Enum.Parse(
                                                                  typeof (
                                                                      VirtualMachineDisk.VirtualMachineDiskTypes),
                                                                  remoteObject.DiskType.ToString()),
                                                   FlatFileName = remoteObject.FlatFileName,
                                                   FriendlyName = remoteObject.FriendlyName,
                                                   SCSIID = remoteObject.SCSIID,
                                                   StubFileName = remoteObject.StubFileName
                                               };

            SiAuto.Main.LeaveMethod("VMDiskMapper.ToVapiObject");
            return vapiDisk;
        }

        /// <summary>
        /// Null input gives a null result.
        /// </summary>
        public static VirtualMachineDisk FromVapiObject(Types.Common.VMDisk vapiObject)
        {
            SiAuto.Main.EnterMethod("VMDiskMapper.FromVapiObject");

            if (vapiObject == null)
                return null;

            SiAuto.Main.LogMessage("Translating to VirtualMachineDisk.");
            // BusAddress, which ToVapiObject copies, is not set in this direction. Here the enum
            // names are parsed against the API enum types and then cast to the facade enums, the
            // mirror of ToVapiObject.
            VirtualMachineDisk remoteObject = new VirtualMachineDisk
                                                  {
                                                      BusNumber = vapiObject.BusNumber,
                                                      UnitNumber = vapiObject.UnitNumber,
                                                      ThinProvisioned = vapiObject.ThinProvisioned,
                                                      DatastoreVirtualizationObjectRefID =
                                                          vapiObject.DatastoreVirtualizationObjectRefID,
                                                      DatastoreID = vapiObject.DatastoreID,
                                                      DeviceKey = vapiObject.DeviceKey,
                                                      CapacityInKB = vapiObject.CapacityInKB,
                                                      DiskMode =
                                                          (VirtualMachineDisk.VirtualMachineVirtualDiskModes)
                                                          Enum.Parse(
                                                              typeof (Types.Common.VMVirtualDiskMode),
                                                              vapiObject.DiskMode.ToString()),
                                                      DiskType = (VirtualMachineDisk.VirtualMachineDiskTypes)
                                                                 Enum.Parse(
                                                                     typeof (Types.Common.VMDiskTypes),
                                                                     vapiObject.DiskType.ToString()),
                                                      FlatFileName = vapiObject.FlatFileName,
                                                      FriendlyName = vapiObject.FriendlyName,
                                                      SCSIID = vapiObject.SCSIID,
                                                      StubFileName = vapiObject.StubFileName
                                                  };

            SiAuto.Main.LeaveMethod("VMDiskMapper.FromVapiObject");
            return remoteObject;
        }
    }
}
