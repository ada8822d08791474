using System;

namespace Zalvitec.Logging
{
    /// <summary>
    /// Logs the entry into and the exit from the method that creates it: using (new Tracer()) { ... }
    /// </summary>
    public class Tracer : IDisposable
    {
        public Tracer()
        {
            Logger.Get().TracerEnterMethod();
        }

        public void Dispose()
        {
            Logger.Get().TracerLeaveMethod();
        }
    }
}
