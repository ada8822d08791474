/*
 * Wraps a file and its metadata, both embedded as manifest resources in an assembly, and defines
 * the metadata text that lists each packaged file by the SHA-1 digest of its content. A Package
 * parses its metadata once, in the constructor. GetFileStream opens a fresh stream of the package
 * file on each call. PackageMetadata either starts empty and gains files through AddFile, or is
 * parsed from text. ToString writes the layout that the parsing constructor reads.
 */
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Zalvitec.Common.FileSystem;
using System.Security.Principal;
using System.Resources;

namespace Zalvitec.Shell.DependencyManagement
{
    [Serializable]
    public abstract class Package
    {
        private readonly Assembly _assembly;
        private readonly PackageMetadata _metadata;

        protected Package(Assembly assembly, string embeddedFileName, string embeddedMetadataFileName)
        {
            // These assignments must come before LoadMetadata, which reads
            // EmbeddedMetadataFileName and _assembly. LoadMetadata is virtual, so an override runs
            // before the derived constructor body.
            EmbeddedFileName = embeddedFileName;
            EmbeddedMetadataFileName = embeddedMetadataFileName;
            _assembly = assembly;
            _metadata = LoadMetadata();
        }

        public string RemoteBasePath { get; protected set; }

        public string RemoteInstalledPath { get; protected set; }

        public string EmbeddedFileName { get; private set; }

        public string EmbeddedMetadataFileName { get; private set; }

        public PackageMetadata Metadata
        {
            get { return _metadata; }
        }

        public Stream GetFileStream()
        {
            return GetStreamFromAssembly(EmbeddedFileName);
        }

        public virtual IEnumerable<FilePermissions> SpecialPermissions
        {
            get { return new List<FilePermissions>(); }
        }

        public class FilePermissions
        {
            public FilePermissions(string filename, string mode)
            {
                FileName = filename;
                Mode = mode;
            }

            public string FileName { get; private set; }

            public string Mode { get; private set; }
        }

        protected virtual PackageMetadata LoadMetadata()
        {
            using (Stream stream = GetStreamFromAssembly(EmbeddedMetadataFileName))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    return new PackageMetadata(sr);
                }
            }
        }

        protected Stream GetStreamFromAssembly(string filename)
        {
            // Resource names are the assembly's simple name, a dot and the file name; for example,
            // "Tools" and "pkg.tar.gz" give "Tools.pkg.tar.gz". A missing resource yields null.
            return _assembly.GetManifestResourceStream(_assembly.GetName().Name + "." + filename);
        }
    }

    [Serializable]
    public class PackageMetadata
    {
        public interface IKeyGenerator
        {
            String CreateKey(FileInfo filename);
        }
        
        /// <summary>
        /// Keyed by content digest, so two files with identical content cannot both be added:
        /// Dictionary.Add throws on the repeated key.
        /// </summary>
        private readonly Dictionary<string, string> content = new Dictionary<string, string>();

        private PackageMetadata()
        {
            KeyGenerator = new SHA1KeyGenerator();
        }

        public PackageMetadata(string sourceURL)
            : this()
        {
            // Twelve digits of local time, which fits the digits-only release pattern used when
            // the text is read back.
            Release = DateTime.Now.ToString("yyyyMMddHHmm");
            SourceURL = sourceURL;
        }

        public PackageMetadata(TextReader sourceStream)
            : this()
        {
            // The Release and SourceURL lines must end in "\r\n" to match, and a missing line
            // leaves the property empty. File lines are 40 lowercase hex characters, a tab and a
            // name without whitespace, which is the shape SHA1KeyGenerator and ToString produce.
            string returner = sourceStream.ReadToEnd();
            Regex releaseRegex = new Regex(@"Release:  (?<release>[0-9]{1,})\r\n");
            Release = releaseRegex.Match(returner).Groups["release"].Value;

            Regex sourceRegex = new Regex(@"SourceURL:  (?<source>[^\r\n]*)\r\n");
            SourceURL = sourceRegex.Match(returner).Groups["source"].Value;

            Regex fileRegex = new Regex(@"(?<digest>[0-9a-f]{40})\t(?<filename>\S*)");
            foreach (Match match in fileRegex.Matches(returner))
            {
                content.Add(match.Groups["digest"].Value, match.Groups["filename"].Value);
            }
        }

        public IKeyGenerator KeyGenerator { get; private set; }

        public string Release { get; private set; }

        public string SourceURL { get; private set; }

        public int FileCount
        {
            get { return content.Keys.Count; }
        }

        public IEnumerable<String> Keys
        {
            get { return content.Keys; }
        }

        public IEnumerable<String> Files
        {
            get { return content.Values; }
        }

        public string this[string key]
        {
            get { return content[key]; }
        }

        public bool TryGetValue(string key, out string value)
        {
            return content.TryGetValue(key, out value);
        }

        public void AddFile(FileInfo fileToAdd, string baseDirectory)
        {
            string key = KeyGenerator.CreateKey(fileToAdd);
            // Removes every occurrence of baseDirectory and then any leading backslashes, so
            // "C:\pkg\bin\tool" with base "C:\pkg" becomes "bin\tool". The name left must not be
            // empty, because the loop reads its first character.
            string fileName = fileToAdd.FullName.Replace(baseDirectory, "");
            while (fileName[0] == '\\')
                fileName = fileName.Substring(1);
            content.Add(key, fileName);
        }

        protected void AddFile(string key, string fileName)
        {
            content.Add(key, fileName);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Release:  {0}{1}", Release, Environment.NewLine);
            sb.AppendFormat("SourceURL:  {0}{1}", SourceURL, Environment.NewLine);

            foreach (string key in content.Keys)
            {
                sb.AppendLine(string.Format("{0}\t{1}", key, content[key]));
            }

            return sb.ToString();
        }

        [Serializable]
        private class SHA1KeyGenerator : IKeyGenerator
        {
            /// <summary>
            /// Hashes the file's full contents and writes each of the 20 digest bytes as two
            /// lowercase hex digits, giving a 40-character key.
            /// </summary>
            public String CreateKey(FileInfo filename)
            {
                string ret = string.Empty;
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                byte[] digest;
                using (FileStream stream = File.OpenRead(filename.FullName))
                {
                    digest = sha1.ComputeHash(stream);
                }

                foreach (byte b in digest)
                    ret += string.Format("{0,2:x2}", b);

                return ret;
            }
        }
    }
}
