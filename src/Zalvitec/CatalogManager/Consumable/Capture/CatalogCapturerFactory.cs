/*
 * Creates CatalogCapturer instances that share one adapter factory, working directory and filter
 * file, and keeps the latest capturer per key for later lookup. Disk capturers are keyed by
 * TargetPath and save-point capturers by StubFileUUID. Both kinds go into the same dictionary, so
 * GetCatalogCapture accepts either kind of key. Creating a capturer for a key that is already
 * present replaces the stored one.
 */
using System.Collections.Generic;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.CatalogManager.Consumable.Capture
{
    /// <summary>
    /// returns catalog capturers which are used to get file/folder level information from disks. 
    /// </summary>
    internal class CatalogCapturerFactory : ICatalogCapturerFactory
    {
        private IAdapterFactory adapterFactory;
        private string workingDirectory;
        private string pathTokensFilterFilePath;

        /// <summary>
        /// Not synchronized, and a null TargetPath or StubFileUUID makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        readonly Dictionary<string, ICatalogCapturer> _captures = new Dictionary<string, ICatalogCapturer>();

        public CatalogCapturerFactory(IAdapterFactory adapterFactory, 
            string workingDirectory, string pathTokensFilterFilePath)
        {
            this.adapterFactory = adapterFactory;
            this.workingDirectory = workingDirectory;
            this.pathTokensFilterFilePath = pathTokensFilterFilePath;
        }

        #region ICatalogCapturerFactory Members

        public ICatalogCapturer CreateCatalogCapturer(VDDKDiskMountInfo diskInfo)
        {
            var newCapture = new CatalogCapturer(diskInfo,
                                                    this.workingDirectory,
                                                    this.adapterFactory,
                                                    this.pathTokensFilterFilePath);
            if (!this._captures.ContainsKey(diskInfo.TargetPath))
            {
                this._captures.Add(diskInfo.TargetPath, newCapture);
            }
            else
            {
                // Replacing only drops the factory's reference to the earlier capturer; that
                // capturer is not cancelled or otherwise touched.
                this._captures[diskInfo.TargetPath] = newCapture; //replace
            }
            return newCapture;
        }
        public ICatalogCapturer CreateCatalogCapturer(SavePointInfo spInfo)
        {
            var newCapture = new CatalogCapturer(spInfo,
                                                    this.workingDirectory,
                                                    this.adapterFactory,
                                                    this.pathTokensFilterFilePath);
            if (!this._captures.ContainsKey(spInfo.StubFileUUID))
            {
                this._captures.Add(spInfo.StubFileUUID, newCapture);
            }
            else
            {
                this._captures[spInfo.StubFileUUID] = newCapture; //replace
            }
            return newCapture;
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown key; matching uses the dictionary's
        /// default case-sensitive string comparison.
        /// </summary>
        public ICatalogCapturer GetCatalogCapture(string targetPath)
        {
            if (this._captures.ContainsKey(targetPath))
            {
                return this._captures[targetPath];
            }
            else
            {
                return null;
            }
        } 

        #endregion
    }
}
