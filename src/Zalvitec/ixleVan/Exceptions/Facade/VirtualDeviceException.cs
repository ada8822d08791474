/*
 * Signals a virtual device that cannot be recognized, naming the object in the message.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualDeviceException : Exception
    {
        public VirtualDeviceException(string objectname) : base(string.Format("Unable to recognize virtual device: {0}", objectname)) { }
    }
}
