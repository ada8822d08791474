using System;
using System.IO;
using System.Text.RegularExpressions;
using Zalvitec.Common.Utilities;

namespace Zalvitec.Win32
{
    /// <summary>
    /// Represents a file which when Dispose'd of deletes itself, allowing
    /// you to safely store and retrieve temporary data in this object.
    /// </summary>
    public class DisposableFile : IDisposable
    {
        /// <summary>
        /// Gets or set the filename
        /// </summary>
        public string Filename
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a DisposableFile with the given contents.
        /// </summary>
        /// <param name="contents">Contents of the file.</param>
        public DisposableFile(String contents) : this(contents, String.Empty) { }

        /// <summary>
        /// Creates a disposable file at the given path.
        /// </summary>
        /// <param name="contents">Contents of the file.</param>
        /// <param name="path">A windows path/filename.txt.</param>
        public DisposableFile(String contents, String path)
        {
            string filename;
            Regex regex = RegexLibrary.WindowsFullPath;
            Match match = regex.Match(path);
            if (match.Success)
            {
                string file, folder, drive;
                file = string.IsNullOrEmpty(match.Groups["file"].Value)
                            ? Guid.NewGuid().ToString()
                            : match.Groups["file"].Value;

                folder = string.IsNullOrEmpty(match.Groups["folder"].Value)
                               ? string.Empty
                               : match.Groups["folder"].Value;

                drive = string.IsNullOrEmpty(match.Groups["drive"].Value)
                              ? string.Empty
                              : match.Groups["drive"].Value;

                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(string.IsNullOrEmpty(drive) ? folder : drive + ":\\" + folder))
                {
                    Directory.CreateDirectory(string.IsNullOrEmpty(drive) ? folder : drive + ":\\" + folder);
                }

                filename = folder + file;

                if (!string.IsNullOrEmpty(drive))
                {
                    filename = drive + ":\\" + filename;
                }
            }
            else
            {
                filename = Guid.NewGuid().ToString();
            }

            TextWriter tw = new StreamWriter(filename);
            tw.WriteLine(contents);
            tw.Close();
            Filename = filename;
        }

        /// <summary>
        /// Disposes of the Disposable file, in this case deletes the file we created.
        /// </summary>
        public void Dispose()
        {
            if (string.IsNullOrEmpty(Filename))
                return;

            File.Delete(Filename);
        }
    }
}
