// Stand-in for Gurock SmartInspect: MemoryProtocol (connection "mem(maxsize=...)"): keeps the latest log lines
// in memory; SmartInspect.Dispatch("mem", 0, stream) writes them out to a stream.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Gurock.SmartInspect
{
    public class MemoryProtocol : Protocol
    {
        private readonly LinkedList<string> _lines = new LinkedList<string>();
        private long _size;
        private long _maxSize;

        protected override string Name
        {
            get { return "mem"; }
        }

        protected override void InternalConnect()
        {
            _maxSize = GetSizeOption("maxsize", 2048 * 1024);
        }

        protected override void InternalWriteLine(string line)
        {
            lock (_lines)
            {
                _lines.AddLast(line);
                _size += line.Length;
                while (_size > _maxSize && _lines.Count > 1)
                {
                    _size -= _lines.First.Value.Length;
                    _lines.RemoveFirst();
                }
            }
        }

        protected override void InternalDisconnect()
        {
        }

        internal override void Dispatch(int action, object state)
        {
            var stream = state as Stream;
            if (stream == null) return;
            lock (_lines)
            {
                foreach (string line in _lines)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(line + Environment.NewLine);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            stream.Flush();
        }
    }
}
