/*
 * Signals a virtual device that is not supported, naming the object in a fixed message.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
 
    [Serializable]
    public class VirtualDeviceNotSupportedException : Exception
    {
        public VirtualDeviceNotSupportedException(string objectname) : base(string.Format("This device is not supported: {0}", objectname)) { }
    }
}
