/*
 * Signals a failed virtual machine creation, putting the given reason after a fixed English
 * prefix.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    
    [Serializable]
    public class VirtualMachineNotCreatedException : Exception
    {
        public VirtualMachineNotCreatedException(string reason) : base(string.Format("Unable to create virtual machine. Reason: {0}", reason)) { }
    }
}
