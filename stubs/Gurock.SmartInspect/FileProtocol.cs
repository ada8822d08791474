// Stand-in for Gurock SmartInspect: FileProtocol / TextProtocol (connections "file(...)", "text(...)"):
// write the log lines to a file; options filename, append, maxsize (KB), maxparts, level.
using System;
using System.IO;
using System.Text;

namespace Gurock.SmartInspect
{
    public class FileProtocol : Protocol
    {
        private Stream _stream;
        private string _fileName;
        private long _size;
        private long _maxSize;
        private int _maxParts;

        protected virtual string DefaultFileName
        {
            get { return "log.sil"; }
        }

        protected override string Name
        {
            get { return "file"; }
        }

        protected virtual Stream GetStream(Stream stream)
        {
            return stream;
        }

        protected override void InternalConnect()
        {
            _fileName = GetStringOption("filename", DefaultFileName);
            if (Path.DirectorySeparatorChar != '\\')
                _fileName = _fileName.Replace('\\', Path.DirectorySeparatorChar);
            _maxSize = GetSizeOption("maxsize", 0);
            _maxParts = GetIntegerOption("maxparts", 0);
            OpenFile(GetBooleanOption("append", false));
        }

        private void OpenFile(bool append)
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(_fileName));
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            var file = new FileStream(_fileName, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            _size = file.Length;
            _stream = GetStream(file);
        }

        protected override void InternalWriteLine(string line)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(line + Environment.NewLine);
            _stream.Write(bytes, 0, bytes.Length);
            _stream.Flush();
            _size += bytes.Length;
            if (_maxSize > 0 && _size >= _maxSize)
                Rotate();
        }

        private void Rotate()
        {
            _stream.Dispose();
            if (_maxParts > 0)
            {
                // name.ext -> name.1.ext -> name.2.ext ... ; the oldest part beyond maxparts is dropped
                string dir = Path.GetDirectoryName(Path.GetFullPath(_fileName));
                string stem = Path.GetFileNameWithoutExtension(_fileName);
                string ext = Path.GetExtension(_fileName);
                Func<int, string> part = n => Path.Combine(dir, stem + "." + n + ext);
                if (File.Exists(part(_maxParts))) File.Delete(part(_maxParts));
                for (int n = _maxParts - 1; n >= 1; n--)
                    if (File.Exists(part(n))) File.Move(part(n), part(n + 1));
                File.Move(_fileName, part(1));
            }
            OpenFile(false);
        }

        protected override void InternalDisconnect()
        {
            if (_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
        }
    }

    public class TextProtocol : FileProtocol
    {
        protected override string DefaultFileName
        {
            get { return "log.txt"; }
        }

        protected override string Name
        {
            get { return "text"; }
        }
    }
}
