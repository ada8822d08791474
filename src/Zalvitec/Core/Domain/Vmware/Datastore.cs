using System;
using System.Collections.Generic;
using Zalvitec.Common.Utilities;

namespace Zalvitec.Core.Domain.Vmware
{
    /// <summary>
    /// Domain class to describe a VmWare VMFS datastore
    /// </summary>
    public class Datastore
    {
        /// <summary>
        /// A friendly description suitible for a drop-down menu.
        /// </summary>
        private const string DatastoreDescriptionTemplate = "{0} ({1} of {2} GB free)";
        /// <summary>
        /// 1024 × 1024 KB per GB.
        /// </summary>
        private const double KB_PER_GB = 1048576d;
        /// <summary>
        /// Gets or sets the managed objects's refernce ID.
        /// </summary>
        /// <value>The managed object reference ID.</value>
        public string MoRefId { get; set; }
        /// <summary>
        /// Gets or sets the name of this Datastore
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <value>The capacity in KB.</value>
        public long CapacityInKB { get; set; }
        /// <value>The free space in KB.</value>
        public long FreeSpaceInKB { get; set; }

        /// <summary>
        /// Gets a value indicating whether a <see cref="Datastore"/>
        /// is backed by NAS storage.
        /// </summary>
        /// <value><c>true</c> if this instance is NAS; otherwise, <c>false</c>.</value>
        public bool IsNas { get; set; }

        /// <summary>
        /// Gets a value indicating whether a <see cref="Datastore"/>
        /// is backed by VMFS storage.
        /// </summary>
        /// <value><c>true</c> if this instance is VMFS; otherwise, <c>false</c>.</value>
        public bool IsVmfs { get; set; }

        /// <summary>
        /// Description of this <see cref="Datastore"/>, suitable for displaying
        /// in a dropdown.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                // Divides in double, then rounds to 2 decimals with decimal's default to-even
                // rounding. Example: capacity 104857600 KB, free 1572864 KB and name "ds1" give
                // "ds1 (1.5 of 100 GB free)". Free space comes first.
                decimal capgigs = Math.Round((decimal)(CapacityInKB / KB_PER_GB), 2);
                decimal freegigs = Math.Round((decimal)(FreeSpaceInKB / KB_PER_GB), 2);
                return string.Format(DatastoreDescriptionTemplate, Name, freegigs,
                                     capgigs);
            }
        }

        /// <summary>
        /// Gets a value representing the unique ID of this VMFS <see cref="Datastore"/>.
        /// </summary>
        /// <value>The uuid.</value>
        public string Uuid
        {
            get
            {
                // VMFS is tested first, so a datastore flagged as both VMFS and NAS is read from
                // Url. One with neither flag gives an empty string.
                if (IsVmfs)
                {
                    return RegexLibrary.Uuid88412.Match(this.Url).Value;
                }
                else if (IsNas)
                {
                    return RegexLibrary.UuidPart88.Match(this.Path).Value;
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <value>The url.</value>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path { get; set; }

        public string BrowserRefId { get; set; }

        // Related ESX Hosts
        private readonly List<string> _associatedHostIds = new List<string>();

        /// <summary>
        /// Not initialised here, so these lists are null until assigned.
        /// </summary>
        public List<string> VirtualMachineMoRefIds { get; set; }
        public List<string> HostSystemMoRefIds { get; set; }

        /// <summary>
        /// Reads Uuid and Description, so it fails wherever they would. Name is argument {9} but is
        /// printed first.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format(
                    "[Datastore: {9} UUID:{0}, URL:{1}, Path:{2}, CapacityInKB:{3}, FreeSpaceInKB:{4}, IsNas:{5}, IsVmfs{6}, Description:{7}, BrowserRefId:{8}]",
                    Uuid, Url, Path, CapacityInKB, FreeSpaceInKB, IsNas, IsVmfs, Description, BrowserRefId, Name);
        }
    }
}
