/*
 * Signals unrecognized virtual device backing info, naming the object in a fixed English message.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualDeviceBackingInfoException : Exception
    {
        public VirtualDeviceBackingInfoException(string objectname) : base(string.Format("Unable to recognize virtual device backing info for: {0}", objectname)) { }
    }
}
