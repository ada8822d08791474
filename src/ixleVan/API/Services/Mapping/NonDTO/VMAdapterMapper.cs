/*
 * Copies a virtual machine network adapter between the facade's VirtualMachineAdapter and the
 * API's VMAdapter. The copied fields are key, address type, label, MAC address, name, and the
 * wake-on-LAN flag with its Specified companion. Each direction is traced through SmartInspect's
 * SiAuto.Main session with enter, message and leave calls, and returns null for null input.
 */
using Gurock.SmartInspect;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Services.Mapping.NonDTO
{
    public static class VMAdapterMapper
    {
        public static VMAdapter ToVapiObject(VirtualMachineAdapter remoteObject)
        {
            SiAuto.Main.EnterMethod("VMAdaptorMapper.ToVapiObject");
            if (remoteObject == null)
                return null;

            SiAuto.Main.LogMessage("Translating to VapiObject VMAdapter.");
            VMAdapter vMAdapter = new VMAdapter();

            // The facade's lowercase key field maps to DeviceKey on the API side, and back again
            // in FromVapiObject.
            vMAdapter.DeviceKey = remoteObject.key;
            vMAdapter.addressType = remoteObject.addressType;
            vMAdapter.Label = remoteObject.Label;
            vMAdapter.macAddress = remoteObject.macAddress;
            vMAdapter.Name = remoteObject.Name;
            vMAdapter.wakeOnLanEnabled = remoteObject.wakeOnLanEnabled;
            // The Specified companion travels with the flag, so whether a wake-on-LAN value was
            // set is kept as well as the value itself.
            vMAdapter.wakeOnLanEnabledSpecified = remoteObject.wakeOnLanEnabledSpecified;

            SiAuto.Main.LeaveMethod("VMAdapterMapper.ToVapiObject");
            return vMAdapter;
        }

        public static VirtualMachineAdapter FromVapiObject(VMAdapter vapiObject)
        {
            SiAuto.Main.EnterMethod("VMAdapterMapper.FromVapiObject");
            if (vapiObject == null)
                return null;

            SiAuto.Main.LogMessage("Translating to VirtualMachineAdapter.");
            // This mirrors ToVapiObject field for field, so a field added in one direction needs
            // adding in the other.
            VirtualMachineAdapter remoteObject = new VirtualMachineAdapter();

            remoteObject.key = vapiObject.DeviceKey;
            remoteObject.addressType = vapiObject.addressType;
            remoteObject.Label = vapiObject.Label;
            remoteObject.macAddress = vapiObject.macAddress;
            remoteObject.Name = vapiObject.Name;
            remoteObject.wakeOnLanEnabled = vapiObject.wakeOnLanEnabled;
            remoteObject.wakeOnLanEnabledSpecified = vapiObject.wakeOnLanEnabledSpecified;
            SiAuto.Main.LeaveMethod("VMAdapterMapper.FromVapiObject");
            return remoteObject;
        }

    }
}
