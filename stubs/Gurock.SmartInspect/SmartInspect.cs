// Stand-in for Gurock SmartInspect: SmartInspect (one logging instance: its connections, level and sessions).
using System;
using System.Collections.Generic;
using System.Text;

namespace Gurock.SmartInspect
{
    public class SmartInspect : IDisposable
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>(StringComparer.OrdinalIgnoreCase);
        private List<Protocol> _protocols = new List<Protocol>();
        private string _connections = string.Empty;
        private bool _enabled;

        public SmartInspect(string appName)
        {
            AppName = appName;
            HostName = Environment.MachineName;
            Level = Level.Debug;
            DefaultLevel = Level.Message;
        }

        public string AppName { get; set; }

        public string HostName { get; set; }

        public Level Level { get; set; }

        public Level DefaultLevel { get; set; }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                lock (_lock)
                {
                    if (value == _enabled) return;
                    _enabled = value;
                    if (!value) DisconnectAll();
                }
            }
        }

        /// <summary>Connections string, e.g. file(filename="c:\log.sil", append=true, maxsize=1024), mem(), tcp().</summary>
        public string Connections
        {
            get { return _connections; }
            set
            {
                var protocols = Parse(value ?? string.Empty);
                lock (_lock)
                {
                    DisconnectAll();
                    _protocols = protocols;
                    _connections = value ?? string.Empty;
                }
            }
        }

        private static List<Protocol> Parse(string connections)
        {
            var result = new List<Protocol>();
            int i = 0;
            while (i < connections.Length)
            {
                while (i < connections.Length && (char.IsWhiteSpace(connections[i]) || connections[i] == ',')) i++;
                if (i >= connections.Length) break;
                int start = i;
                while (i < connections.Length && connections[i] != '(') i++;
                string name = connections.Substring(start, i - start).Trim().ToLowerInvariant();
                if (i >= connections.Length) throw new SmartInspectException("Missing \"(\" in connections: " + connections);
                i++;
                var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var token = new StringBuilder();
                string key = null;
                bool quoted = false;
                for (; i < connections.Length; i++)
                {
                    char c = connections[i];
                    if (quoted)
                    {
                        if (c == '"' && i + 1 < connections.Length && connections[i + 1] == '"') { token.Append('"'); i++; }
                        else if (c == '"') quoted = false;
                        else token.Append(c);
                    }
                    else if (c == '"') quoted = true;
                    else if (c == '=' && key == null) { key = token.ToString().Trim(); token.Length = 0; }
                    else if (c == ',' || c == ')')
                    {
                        if (key != null) options[key] = token.ToString().Trim();
                        key = null;
                        token.Length = 0;
                        if (c == ')') { i++; break; }
                    }
                    else token.Append(c);
                }
                result.Add(ProtocolFactory.GetProtocol(name, options));
            }
            return result;
        }

        private void DisconnectAll()
        {
            foreach (Protocol protocol in _protocols)
            {
                try { protocol.Disconnect(); }
                catch (Exception) { }
            }
        }

        public Session AddSession(string sessionName)
        {
            return AddSession(sessionName, false);
        }

        public Session AddSession(string sessionName, bool store)
        {
            var session = new Session(this, sessionName);
            if (store)
            {
                lock (_sessions) { _sessions[sessionName] = session; }
            }
            return session;
        }

        public void AddSession(Session session)
        {
            lock (_sessions) { _sessions[session.Name] = session; }
        }

        public Session GetSession(string sessionName)
        {
            Session session;
            lock (_sessions) { _sessions.TryGetValue(sessionName, out session); }
            return session;
        }

        public Session this[string sessionName]
        {
            get { return GetSession(sessionName); }
        }

        public void DeleteSession(Session session)
        {
            lock (_sessions) { _sessions.Remove(session.Name); }
        }

        /// <summary>Hands a custom action to the connection of the given protocol name (mem: writes its lines to the Stream state).</summary>
        public void Dispatch(string caption, int action, object state)
        {
            lock (_lock)
            {
                foreach (Protocol protocol in _protocols)
                    if (string.Equals(protocol.ProtocolName, caption, StringComparison.OrdinalIgnoreCase))
                        protocol.Dispatch(action, state);
            }
        }

        internal void Write(Session session, Level level, string title)
        {
            if (!_enabled || (level < Level && level != Level.Control)) return;
            var thread = System.Threading.Thread.CurrentThread;
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}\t{3}\t{4}\t{5}",
                DateTime.Now, level, session.Name, thread.Name ?? thread.ManagedThreadId.ToString(), AppName, title);
            lock (_lock)
            {
                if (!_enabled) return;
                foreach (Protocol protocol in _protocols)
                {
                    try { protocol.Write(level, line); }
                    catch (Exception) { }
                }
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _enabled = false;
                DisconnectAll();
            }
        }
    }
}
