/*
 * Reports a virtual machine in an invalid connection state, with the machine name filled into a
 * localized message.
 */
using System;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class VirtualMachineInvalidConnectionStateException : Exception
    {
        public VirtualMachineInvalidConnectionStateException(string vmName)
            : base(string.Format(ixleVanCommonStrings.ErrorVirtualMachineInvalidConnectionState, vmName)) { }
    }
}
