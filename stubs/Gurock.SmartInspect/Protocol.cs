// Stand-in for Gurock SmartInspect: Protocol (one connection of a SmartInspect instance), ProtocolFactory,
// and the built-in "tcp"/"pipe" protocols, which write nowhere (there is no SmartInspect Console here).
using System;
using System.Collections.Generic;

namespace Gurock.SmartInspect
{
    public abstract class Protocol : IDisposable
    {
        private Dictionary<string, string> _options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private bool _connected;

        protected abstract string Name { get; }

        internal string ProtocolName { get { return Name; } }

        internal Level Level { get; private set; }

        internal void Initialize(Dictionary<string, string> options)
        {
            _options = options;
            Level = (Level)Enum.Parse(typeof(Level), GetStringOption("level", "debug"), true);
        }

        protected string GetStringOption(string key, string defaultValue)
        {
            string value;
            return _options.TryGetValue(key, out value) ? value : defaultValue;
        }

        protected bool GetBooleanOption(string key, bool defaultValue)
        {
            string value = GetStringOption(key, null);
            if (value == null) return defaultValue;
            value = value.ToLowerInvariant();
            return value == "true" || value == "1" || value == "yes";
        }

        protected long GetSizeOption(string key, long defaultValue)
        {
            // sizes are in kilobytes unless suffixed with kb, mb or gb
            string value = GetStringOption(key, null);
            if (value == null) return defaultValue;
            value = value.Trim().ToLowerInvariant();
            long factor = 1024;
            if (value.EndsWith("kb")) { value = value.Substring(0, value.Length - 2); }
            else if (value.EndsWith("mb")) { factor = 1024 * 1024; value = value.Substring(0, value.Length - 2); }
            else if (value.EndsWith("gb")) { factor = 1024L * 1024 * 1024; value = value.Substring(0, value.Length - 2); }
            long number;
            return long.TryParse(value.Trim(), out number) ? number * factor : defaultValue;
        }

        protected int GetIntegerOption(string key, int defaultValue)
        {
            int number;
            return int.TryParse(GetStringOption(key, null), out number) ? number : defaultValue;
        }

        internal void Connect()
        {
            if (!_connected)
            {
                InternalConnect();
                _connected = true;
            }
        }

        internal void Disconnect()
        {
            if (_connected)
            {
                _connected = false;
                InternalDisconnect();
            }
        }

        internal void Write(Level level, string line)
        {
            if (level < Level && level != Level.Control) return;
            Connect();
            InternalWriteLine(line);
        }

        internal virtual void Dispatch(int action, object state)
        {
        }

        protected abstract void InternalConnect();

        protected abstract void InternalWriteLine(string line);

        protected abstract void InternalDisconnect();

        public void Dispose()
        {
            Disconnect();
        }
    }

    /// <summary>Writes nowhere: stands for the viewer connections (tcp, pipe) that have no viewer here.</summary>
    internal class NullProtocol : Protocol
    {
        private readonly string _name;
        public NullProtocol() : this("tcp") { }
        public NullProtocol(string name) { _name = name; }
        protected override string Name { get { return _name; } }
        protected override void InternalConnect() { }
        protected override void InternalWriteLine(string line) { }
        protected override void InternalDisconnect() { }
    }

    public static class ProtocolFactory
    {
        private static readonly Dictionary<string, Type> _protocols = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "file", typeof(FileProtocol) },
            { "text", typeof(TextProtocol) },
            { "mem", typeof(MemoryProtocol) },
        };

        public static void RegisterProtocol(string name, Type impl)
        {
            if (!typeof(Protocol).IsAssignableFrom(impl))
                throw new SmartInspectException("Protocol type expected: " + impl);
            lock (_protocols) { _protocols[name] = impl; }
        }

        public static Protocol GetProtocol(string name, Dictionary<string, string> options)
        {
            Type type;
            lock (_protocols) { _protocols.TryGetValue(name, out type); }
            Protocol protocol;
            if (type != null)
                protocol = (Protocol)Activator.CreateInstance(type, true);
            else if (name == "tcp" || name == "pipe")
                protocol = new NullProtocol(name);
            else
                throw new SmartInspectException("Protocol \"" + name + "\" not found");
            protocol.Initialize(options);
            return protocol;
        }
    }

    public class SmartInspectException : Exception
    {
        public SmartInspectException(string message) : base(message) { }
    }
}
