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

        public void WriteLine(string stringFormat, params object[] args)
        {
            if (args.Length == 0)
            {
                Logger.Get().WriteDebug(stringFormat);
            }
            else
            {
                Logger.Get().WriteDebug(stringFormat, args);
            }
        }

        public void Write(Exception ex)
        {
            Logger.Get().WriteError(ex);
        }

        public void Dispose()
        {
            Logger.Get().TracerLeaveMethod();
        }
    }
}
