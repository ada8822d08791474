/*
 * Describes a file on a VMFS volume as a Unix directory entry plus a VMFS file type, which
 * defaults to RegularFile. Links are not supported here: LinkTo always reads empty and ignores
 * writes. Static helpers turn file-type and device text into values, Clone copies through the
 * virtual CopyTo, and NameSorter orders entries by file name.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Zalvitec.Common.FileSystem.Unix;
using System.ComponentModel;

namespace Zalvitec.Vmware
{
    /// <summary>
    /// Encapsulates metadata about a VMFS file.
    /// </summary>
    [Category("Zalvitec")]
    public class VmfsFileInfo : UnixDirectoryEntry
    {
        private VmfsFileTypes _Type;

        #region Initialize

        public VmfsFileInfo()
        {
            this._Type = VmfsFileTypes.RegularFile;
        }

        public VmfsFileInfo(string fileName)
        {
            this.FileName = fileName;
            this._Type = VmfsFileTypes.RegularFile;
        }

        #endregion Initialize

        public override string LinkTo
        {
            get
            {
                return string.Empty;
            }

            set
            {
                //do nothing
            }
        }

        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>The type.</value>
        public VmfsFileTypes Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        #region Statics

        /// <summary>
        /// Matches exactly and case-sensitively. Any other text, including null, maps to
        /// RegularFile.
        /// </summary>
        public static VmfsFileTypes ParseFileType(string fileType)
        {
            switch (fileType)
            {
                case "disk":
                    return VmfsFileTypes.DiskFile;
                case "swap":
                    return VmfsFileTypes.SwapFile;
                case "redo log":
                    return VmfsFileTypes.RedoLogFile;
                default:
                    return VmfsFileTypes.RegularFile;
            }
        }

        /// <summary>
        /// Extracts the disk file or device name from the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public static string ParseFileName(string value)
        {
            // The first alternative drops an optional prefix and captures text up to .vmdk. The
            // prefix is either a word character followed by text up to a colon, or /vmfs/ plus the
            // next path segment. The second alternative captures a scsiN:M device. For example,
            // /vmfs/volumes/disk1.vmdk yields disk1.vmdk and scsi0:1 yields scsi0:1. Text that
            // matches neither gives an empty string.
            Match regExMatch =
                Regex.Match(value, "(?:(?:\\w.*:|/vmfs/.*?/)?(?<device>.*\\.vmdk)|(?<device>scsi\\d+:\\d+))", RegexOptions.Compiled);

            if (!regExMatch.Success)
            {
                return string.Empty;
            }

            return regExMatch.Groups["device"].Value;
        }

        #endregion Statics

        public override object Clone()
        {
            VmfsFileInfo target = new VmfsFileInfo();

            this.CopyTo(target);

            return target;
        }

        public virtual void CopyTo(VmfsFileInfo target)
        {
            base.CopyTo(target);

            // The file type is copied after the base fields, so a clone keeps both.
            target._Type = this._Type;
        }

        #region Inner Classes

        public class NameSorter : IComparer
        {
            private readonly int _SortingMultiplier;

            public NameSorter(bool ascending)
            {
                // Ascending gives 1 and descending gives -1. The parameterless constructor sorts
                // descending.
                _SortingMultiplier = ascending ? 1 : -1;
            }

            public NameSorter() : this(false)
            {}


            #region IComparer Members

            public virtual int Compare(object x, object y)
            {
                if (x is VmfsFileInfo && y is VmfsFileInfo)
                {
                    // The as-casts give arguments of static type VmfsFileInfo, so this calls the
                    // typed overload rather than itself. Null or non-VmfsFileInfo arguments throw
                    // ArgumentException.
                    return this.Compare(x as VmfsFileInfo, y as VmfsFileInfo);
                }
                else
                {
                    throw new ArgumentException(string.Format("Arguments must be of type {0}", typeof(VmfsFileInfo)));
                }
                
            }

            protected int Compare(VmfsFileInfo x, VmfsFileInfo y)
            {
                // The multiplier flips the sign. For names a and b, CompareTo is negative, so
                // ascending puts a first and descending puts b first.
                return _SortingMultiplier * x.FileName.CompareTo(y.FileName);
            }

            #endregion
        }

        #endregion
    }
}
