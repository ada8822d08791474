/*
 * Supplies the shared steps for producing one filter file for a virtual machine disk, leaving
 * subclasses to decide whether to run, which suffix and readable name to use, and how to write the
 * file. Generate asks ShouldPerfom, builds the full path from a hash of the disk's datastore ID
 * and flat file name plus the subclass suffix, calls GenerateFilterFile, and registers any
 * non-empty result with FilesToClean. Log and FilesToClean are settable properties that callers
 * fill before Generate.
 */
using System;
using System.Text;
using Zalvitec.BET.ESXHost;
using Zalvitec.Common.Types;
using Zalvitec.Cryptography;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    /// <summary>
    /// This object abstracts the common functionalities of generating a filter file.
    /// </summary>
    public abstract class FilterGenerator
    {
        #region Nested Classes

        #endregion

        #region Constants

        private const string _tempExtension = ".vztemp";

        #endregion

        #region Internal Members AndFilterGenerator

        internal FilterFileCleaner FilesToClean
        { get; set; }

        internal IUserLogger Log
        { get; set; }

        protected BitTypes BitType
        { get; set; }
        #endregion

        #region Protected Members

        /// <summary>
        /// This is the file extension of the generated file.
        /// </summary>
        protected abstract string FILTER_EXTENSION { get; }

        protected abstract string ReadableFilterName { get; }


        protected abstract FilterFileData GenerateFilterFile(string filterFileName);

        protected abstract bool ShouldPerfom();

        #endregion

        #region Private Members

        private readonly FilterManager _filterMan;
        private readonly VirtualMachineDisk _disk;
        private readonly int _blockSize;

        #endregion

        #region Protected Constructors

        protected FilterGenerator(FilterManager manager, VirtualMachineDisk disk, int blockSize, BitTypes bitType)
        {

            _filterMan = manager;
            _disk = disk;
            _blockSize = blockSize;
            BitType = bitType;
        }

        /// <summary>
        /// Lets a combining generator share another generator's manager, disk and block size while
        /// choosing its own bit type; Log and FilesToClean are not copied and must be set again.
        /// </summary>
        protected FilterGenerator(FilterGenerator sibling, BitTypes bitType)
            : this(sibling.FilterMan, sibling.Disk, sibling.BlockSize, bitType)
        {
        }

        #endregion

        #region Private Properties

        private string BaseFileName
        {
            get
            {
                return GetBitmapFileName();
            }
        }

        private string FullFileName
        {
            get
            {
                return FilterMan.FileManager.GetFullFileName(BaseFileName);
            }
        }

        private static string TEMP_EXTENSION
        {
            get
            {
                return _tempExtension;
            }
        }

        #endregion


        #region Internal Operations

        /// <summary>
        /// Generates the filter file for the VirtualMachine disk
        /// </summary>
        /// <returns>Returns the data of the generated filter file, empty if none was generated</returns>
        internal FilterFileData Generate(string targetDevicePath)
        {
            FilterFileData returnValue = new FilterFileData();

            try
            {
            // FullFileName is read only when ShouldPerfom returns true, and it reads
            // FILTER_EXTENSION at that moment, so a subclass's suffix reflects its state just
            // before the file is written.
            if (ShouldPerfom())
            {
                returnValue = GenerateFilterFile(FullFileName);
            }

            if (!returnValue.IsEmpty())
            {
                // FilesToClean must be assigned before this call: if it is null the resulting
                // exception is caught below and the generated file is reported as a failure.
                FilesToClean.Add(returnValue.FileName);
            }
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                WriteToLog(String.Format(ixleVanCommonStrings.Thefilterfailedon, ReadableFilterName, targetDevicePath));
                // Every exception, including one from ShouldPerfom or the cleanup registration,
                // ends here: the message goes to the console, a failure line goes to Log if one is
                // set, and the result is cleared to empty.
                returnValue.Clear();
            }
            return returnValue;
        }

        /// <summary>
        /// Hashes the filename so as to not exceed the max length of the file name while preserving uniqueness.
        /// Includes the datastore ID of the disk
        /// </summary>
        /// <returns></returns>
        private string GetBitmapFileName()
        {
            // A null disk yields an empty base name, which is still passed on to the file
            // manager's GetFullFileName.
            if (null == Disk)
            {
                return string.Empty;
            }

            // For example a generator with suffix -abbt names its file <hash>-abbt.vztemp, where
            // the hash input is the datastore ID directly followed by the flat file name.
            var fileName = string.Format("{0}{1}", Disk.DatastoreID, Disk.FlatFileName);
            string hashedDiskPath = GetHashedDiskPath(fileName);
            string bitmapFileName = string.Format("{0}{1}{2}", hashedDiskPath, FILTER_EXTENSION, TEMP_EXTENSION);

            return bitmapFileName;
        }

        private static string GetHashedDiskPath(string diskPath)
        {
            string hash = Sha256.Compute(Encoding.Default.GetBytes(diskPath));
            return hash;
        }

        #endregion

        #region Abstract Properties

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

        #endregion

        #region Shared functionality


        private void WriteToLog(string message)
        {
            // Logging is skipped when Log was never set, so a failure then shows only on the
            // console.
            if (Log != null)
            {
                Log.WriteMessage(message);
            }
        }


        #endregion

        #region Nested Classes

        #endregion
    }
}
