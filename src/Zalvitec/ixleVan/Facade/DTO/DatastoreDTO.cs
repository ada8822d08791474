using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class DatastoreDTO : VirtualizationDTO
    {
        private List<string> _hostSystemVirtualizationObjectRefIDs = new List<string>();
        private List<string> _virtualMachineVirtualizationObjectRefIDs = new List<string>();

        public long CapacityInKB { get; set; }

        public long FreeSpaceInKB { get; set; }

        public bool IsNas { get; set; }

        public bool IsVmfs { get; set; }

        public string Path { get; set; }

        public string URL { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Reference of the datastore's HostDatastoreBrowser.
        /// </summary>
        public string BrowserRefId { get; set; }

        /// <summary>
        /// The datastore's unique id as the disks of virtual machines name it (VirtualMachineDisk.DatastoreID):
        /// what follows /vmfs/volumes/ in its URL; for other URLs (sanfs://vmfs_uuid:id/) the last part, else its name.
        /// </summary>
        public string UUID
        {
            get
            {
                if (string.IsNullOrEmpty(URL))
                {
                    return Name;
                }
                Match match = VolumesUrl.Match(URL);
                if (match.Success)
                {
                    return match.Groups["refid"].Value.TrimEnd('/');
                }
                string[] parts = URL.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                string last = parts[parts.Length - 1];
                return last.Substring(last.LastIndexOf(':') + 1);
            }
        }

        private static readonly Regex VolumesUrl = new Regex(@"(/vmfs/volumes/)(?<refid>.*)", RegexOptions.IgnoreCase);

        public List<string> HostSystemVirtualizationObjectRefIDs
        {
            get { return _hostSystemVirtualizationObjectRefIDs; }
            set { _hostSystemVirtualizationObjectRefIDs = value; }
        }

        public List<string> VirtualMachineVirtualizationObjectRefIDs
        {
            get { return _virtualMachineVirtualizationObjectRefIDs; }
            set { _virtualMachineVirtualizationObjectRefIDs = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
