/*
 * Carries a caller-supplied message for a virtual machine disk failure.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualMachineDiskException : Exception
    {
        public VirtualMachineDiskException(string msg) : base(msg) { }
    }
}
