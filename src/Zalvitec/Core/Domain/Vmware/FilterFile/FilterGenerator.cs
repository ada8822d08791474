/*
 * Defines the steps each filter type follows: Generate asks the subclass whether to run, builds
 * the output path, lets the subclass write the file, and registers the file for cleanup. The
 * output name is derived from the disk, so repeat runs for the same disk and filter type reuse one
 * path. Any exception in that sequence is logged and ends in an emptied result, so one failing
 * filter does not stop the others.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.Types;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    /// <summary>
    /// Handles the process of creating a filter file and naming it.
    /// </summary>
    public abstract class FilterGenerator
    {
        private const string TempExtension = ".vztemp";
        private readonly FilterManager _filterMan;
        private readonly VirtualMachineDisk _disk;
        private readonly int _blockSize ;

        /// <summary>
        /// Matches a hyphen, six digits and .vmdk, such as disk-000001.vmdk; subclasses test the
        /// stub file name with it to detect a snapshot disk.
        /// </summary>
        protected static readonly Regex SnapshotRegex = new Regex(@"-\d{6}\.vmdk");

        protected abstract string FilterExtension { get; }
        protected abstract string ReadableFilterName { get; }

        protected abstract BET.ESXHost.FilterFileData GenerateFilterFile(string filterFileName);
        protected abstract bool ShouldPerfom();

        protected BitTypes BitType { get; set; }

        private string BaseFileName
        {
            get { return GetBitmapFileName(); }
        }

        private string FullFileName
        {
            get { return FilterMan.FileManager.GetFullFileName(BaseFileName); }
        }

        internal FilterManager FilterMan
        {
            get { return _filterMan; }
        }

        internal VirtualMachineDisk Disk
        {
            get { return _disk; }
        }

        internal int BlockSize
        {
            get { return _blockSize; }
        }

        internal FilterFileCleaner FilesToClean { get; set; }

        internal IUserLogger Log { get; set; }

        protected FilterGenerator(FilterManager manager, VirtualMachineDisk disk, int blockSize, BitTypes bitType)
        {
            _filterMan = manager;
            _disk = disk;
            _blockSize = blockSize;
            BitType = bitType;
        }

        /// <summary>
        /// Copies manager, disk and block size from an existing generator, so the AND step writes
        /// where that generator writes and hashes the same disk into its name.
        /// </summary>
        protected FilterGenerator(FilterGenerator sibling, BitTypes bitType)
            : this(sibling.FilterMan, sibling.Disk, sibling.BlockSize, bitType)
        {
        }

        /// <summary>
        /// FilesToClean must be set before this runs; FilterFileGenerator assigns it to every
        /// generator and to its AND generator.
        /// </summary>
        internal BET.ESXHost.FilterFileData Generate(string targetDevicePath)
        {
            BET.ESXHost.FilterFileData file = new BET.ESXHost.FilterFileData();
            try
            {
                if (ShouldPerfom())
                {
                    file = GenerateFilterFile(FullFileName);
                }

                // An empty result, whether the filter was skipped or the subclass produced
                // nothing, is not registered for cleanup.
                if (!file.IsEmpty())
                {
                    FilesToClean.Add(file.FileName);
                }
            }
            catch (Exception e)
            {
                //Only for debug, we do not need to insert the trace into production logs.
                Logger.Get().WriteDebug("FilterGenerator: {0}", e.Message);
                Logger.Get().WriteError(e);
                WriteToLog(string.Format(ixleVanCommonStrings.Thefilterfailedon, ReadableFilterName,
                                         targetDevicePath));
                file.Clear();
            }
            return file;
        }

        private string GetBitmapFileName()
        {
            if (Disk == null)
            {
                return string.Empty;
            }
            // The name hashes the datastore ID joined to the flat file name, then appends the
            // filter extension and .vztemp, for example <hash>-abbt.vztemp for the active map
            // filter. A null Disk gives an empty name.
            string filenameBase = string.Format("{0}{1}", Disk.DatastoreId, Disk.FlatFileName);
            string base_shaOfFileName = GetHashedDiskPath(filenameBase);

            string file_name = string.Format("{0}{1}{2}", base_shaOfFileName, FilterExtension, TempExtension);
            return file_name;
        }

        private static string GetHashedDiskPath(string diskPath)
        {
            // The bytes come from Encoding.Default, so for non-ASCII names the hash depends on the
            // system's default encoding.
            return Cryptography.Sha256.Compute(Encoding.Default.GetBytes(diskPath));
        }

        private void WriteToLog(string message)
        {
            if (Log != null)
            {
                Log.WriteMessage(message);
            }
        }
    }
}
