using System.Runtime.Remoting;
using System.Runtime.Remoting.Services;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Facade.MarshalledObjects
{
    /// <summary>
    /// Logs the objects the service marshals, unmarshals and disconnects over Remoting (App.config TrackMarshalledObjects).
    /// </summary>
    internal class MarshalledByRefObjectTracker : ITrackingHandler
    {
        public void MarshaledObject(object obj, ObjRef or)
        {
            Logger.Get().WriteDebug("Marshaled: {0} at {1}", obj.GetType().FullName, or.URI);
        }

        public void UnmarshaledObject(object obj, ObjRef or)
        {
            Logger.Get().WriteDebug("Unmarshaled: {0} at {1}", obj.GetType().FullName, or.URI);
        }

        public void DisconnectedObject(object obj)
        {
            Logger.Get().WriteDebug("Disconnected: {0}", obj.GetType().FullName);
        }
    }
}
