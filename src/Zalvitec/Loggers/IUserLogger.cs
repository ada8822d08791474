using System;

namespace Zalvitec.Loggers
{
    public interface IUserLogger : IDisposable
    {
        void WriteMessage(string msg);
        void WriteMessage(string stringFormat, params object[] args);
        void WriteError(Exception ex);
        void WriteWarning(string stringFormat, params object[] args);
        void WriteSeparator();
    }
}
