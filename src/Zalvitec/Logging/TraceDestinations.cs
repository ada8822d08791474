using System;
using System.IO;
using System.Threading;
using Gurock.SmartInspect;

namespace Zalvitec.Logging
{
    /// <summary>
    /// A place the Logger writes to: one SmartInspect instance with its own connection and level.
    /// </summary>
    public abstract class SmartInspectTraceDestination : IDisposable
    {
        private readonly SmartInspect _smartInspect;

        static SmartInspectTraceDestination()
        {
            ProtocolFactory.RegisterProtocol(EncryptedFileProtocol.PROTOCOL_NAME, typeof(EncryptedFileProtocol));
        }

        protected SmartInspectTraceDestination(LogLevel level, string connections)
        {
            _smartInspect = new SmartInspect(GetType().Name);
            _smartInspect.Level = level == LogLevel.Debug ? Level.Debug : level == LogLevel.Sporadic ? Level.Message : Level.Error;
            _smartInspect.Connections = connections;
            _smartInspect.Enabled = true;
            ThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        public bool IsUserDestination { get; protected set; }

        public bool LogThreadOnly { get; protected set; }

        public int ThreadId { get; private set; }

        public virtual bool IsMemoryDestination { get { return false; } }

        public void GetLogContents(Stream stream)
        {
            _smartInspect.Dispatch("mem", 0, stream);
        }

        public Session Session(string sessionName)
        {
            return _smartInspect.GetSession(sessionName) ?? _smartInspect.AddSession(sessionName, true);
        }

        public void Dispose()
        {
            _smartInspect.Dispose();
        }

        protected static string FileOptions(string fileName, int maxSizeMB, int maxParts)
        {
            return string.Format("filename=\"{0}\", append=true, maxsize={1}, maxparts={2}", fileName, maxSizeMB * 1024, maxParts);
        }
    }

    /// <summary>
    /// Support log: the lines are written encrypted (BlackBoxStream).
    /// </summary>
    public class EncryptedFileTraceDestination : SmartInspectTraceDestination
    {
        public EncryptedFileTraceDestination(string fileName)
            : this(LogLevel.Debug, fileName, 10, 10) { }

        public EncryptedFileTraceDestination(LogLevel level, string fileName, int maxSizeMB, int maxParts)
            : base(level, EncryptedFileProtocol.PROTOCOL_NAME + "(" + FileOptions(fileName, maxSizeMB, maxParts) + ")") { }
    }

    public class UnecryptedFileTraceDestination : SmartInspectTraceDestination
    {
        public UnecryptedFileTraceDestination(LogLevel level, string fileName)
            : base(level, "file(" + FileOptions(fileName, 10, 10) + ")") { }
    }

    public class TextFileTraceDestination : SmartInspectTraceDestination
    {
        public TextFileTraceDestination(LogLevel level, string fileName, bool isUserDestination, bool logThreadOnly)
            : base(level, "text(" + FileOptions(fileName, 10, 10) + ")")
        {
            IsUserDestination = isUserDestination;
            LogThreadOnly = logThreadOnly;
        }
    }

    /// <summary>
    /// The SmartInspect viewer on this machine.
    /// </summary>
    public class ViewerTraceDestination : SmartInspectTraceDestination
    {
        public ViewerTraceDestination(LogLevel level)
            : base(level, "tcp(host=\"localhost\")") { }
    }

    /// <summary>
    /// Keeps the last lines in memory.
    /// </summary>
    public class MemoryTraceDestination : SmartInspectTraceDestination
    {
        public MemoryTraceDestination(LogLevel level, int maxSize)
            : base(level, "mem(maxsize=" + maxSize + ")") { }

        public override bool IsMemoryDestination { get { return true; } }
    }
}
