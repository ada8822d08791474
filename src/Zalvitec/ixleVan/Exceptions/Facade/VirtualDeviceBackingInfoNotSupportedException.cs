/*
 * Signals virtual device backing info that is not supported, naming the object in a fixed English
 * message.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualDeviceBackingInfoNotSupportedException : Exception
    {
        public VirtualDeviceBackingInfoNotSupportedException(string objectname) : base(string.Format("This backing info is not supported: {0}", objectname)) { }
    }
}
