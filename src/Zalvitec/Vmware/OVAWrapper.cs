/*
 * Reads an OVA package, which is a tar archive, through SharpZipLib's TarInputStream. Each method
 * opens the file again and walks the entries in order, skipping directories. The first .vmdk entry
 * is handed back as a live stream, and the first .ovf entry is read as text. ExtractFiles writes
 * every file entry beneath a target directory, and GetEntryTargetPath keeps each output path
 * inside it.
 */
using System;
using System.IO;
using System.ServiceProcess;
using SharpZipLib = ICSharpCode.SharpZipLib;

namespace Zalvitec.Vmware
{
    public class OVAWrapper
    {
        public string OVAPath
        {
            get;
            set;
        }

        public bool IsValid
        {
            get
            {
                // Checks only that the file exists; its contents are not examined.
                return File.Exists(OVAPath);
            }
        }

        public OVAWrapper(string path)
        {
            OVAPath = path;
        }


        /// <summary>
        /// On a match, the method returns the tar stream itself, positioned at the start of that
        /// entry's data, so the caller reads the disk from it and becomes responsible for closing
        /// it. It returns null when no .vmdk entry exists or when opening or reading fails.
        /// </summary>
        public Stream GetVirtualDiskStream()
        {
            Stream outStream = null;

            SharpZipLib.Tar.TarInputStream tis = null;
            FileStream ifs = null;

            try
            {
                ifs = new FileStream(OVAPath, FileMode.Open, FileAccess.Read);
                tis = new SharpZipLib.Tar.TarInputStream(ifs);

                SharpZipLib.Tar.TarEntry tarEntry;
                while ((tarEntry = tis.GetNextEntry()) != null)
                {
                    if (!tarEntry.IsDirectory)
                    {
                        string name = tarEntry.Name.Replace('/', Path.DirectorySeparatorChar);
                        // ToLower makes the extension match case-insensitive, so DISK.VMDK also
                        // qualifies.
                        if (Path.GetExtension(name).ToLower() == ".vmdk")
                        {
                            outStream = tis;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ifs != null)
                    ifs.Close();

                if (tis != null)
                    tis.Close();

                ex.ToString();
                outStream = null;
            }

            return outStream;
        }
        public string GetOVFContents()
        {
            string outValue = string.Empty;

            try
            {
                using (FileStream fs = new FileStream(OVAPath, FileMode.Open, FileAccess.Read))
                {
                    using (SharpZipLib.Tar.TarInputStream tis = new SharpZipLib.Tar.TarInputStream(fs))
                    {
                        SharpZipLib.Tar.TarEntry tarEntry;
                        while ((tarEntry = tis.GetNextEntry()) != null)
                        {
                            if (!tarEntry.IsDirectory)
                            {
                                string name = tarEntry.Name.Replace('/', Path.DirectorySeparatorChar);

                                if (Path.GetExtension(name).ToLower() == ".ovf")
                                {
                                    // ReadToEnd reads the current entry's data from the tar stream
                                    // as text.
                                    using (StreamReader sr = new StreamReader(tis))
                                    {
                                        outValue = sr.ReadToEnd();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                // Any failure, such as a missing file, yields an empty string, the same result as
                // a package without an .ovf entry.
                outValue = string.Empty;
            }

            return outValue;
        }



        /// <summary>
        /// Existing files with the same path are overwritten because of FileMode.Create, and any
        /// error is rethrown to the caller.
        /// </summary>
        public void ExtractFiles(string targetDir)
        {
            try
            {

                using (FileStream fs = new FileStream(OVAPath, FileMode.Open, FileAccess.Read))
                {
                    using (SharpZipLib.Tar.TarInputStream tis = new SharpZipLib.Tar.TarInputStream(fs))
                    {
                        SharpZipLib.Tar.TarEntry tarEntry;
                        while ((tarEntry = tis.GetNextEntry()) != null)
                        {
                            if (!tarEntry.IsDirectory)
                            {

                                string isName = tarEntry.Name.Replace('/', Path.DirectorySeparatorChar);
                                string targetName = GetEntryTargetPath(targetDir, isName);

                                string targetPath = Path.GetDirectoryName(targetName);
                                // CreateDirectory does nothing when the folder already exists, and
                                // an entry such as a/b/c.vmdk needs its parent folders made first.
                                Directory.CreateDirectory(targetPath);


                                using (FileStream eosFile = new FileStream(targetName, FileMode.Create))
                                {
                                    // Copies only the current entry's bytes, which leaves the
                                    // stream ready for the next GetNextEntry call.
                                    tis.CopyEntryContents(eosFile);
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;

            }
        }

        /// <summary>
        /// Resolves an entry name against the target directory and throws InvalidDataException when
        /// the result lies outside it. With base D:\out\, the entry ..\a.txt resolves to D:\a.txt
        /// and fails the prefix test. A rooted entry name also fails, because Path.Combine then
        /// returns it unchanged.
        /// </summary>
        private static string GetEntryTargetPath(string targetDir, string entryName)
        {
            // A null or empty target means the current directory.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(targetDir) ? "." : targetDir);
            // The trailing separator stops a sibling such as D:\out2 from passing a prefix test
            // against D:\out.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;

            string fullPath = Path.GetFullPath(Path.Combine(baseDir, entryName));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException(string.Format("Entry {0} lies outside the target directory", entryName));

            return fullPath;
        }
    }
}
