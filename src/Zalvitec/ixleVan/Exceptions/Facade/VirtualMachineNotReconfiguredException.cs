/*
 * Signals a failed reconfiguration of the target virtual machine, putting the error after a fixed
 * English prefix.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualMachineNotReconfiguredException : Exception
    {
        public VirtualMachineNotReconfiguredException(string error) : base(string.Format("Unable to reconfigure target virtual machine. Reason: {0}", error)) { }
    }
}
