/*
 * Describes a snapshot's files, maps disk files to device keys, and orders layouts by the trailing
 * number of their key.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class SnapshotLayoutDTO : VirtualizationDTO
    {
        public string keyVirtualizationId { get; set; }

        public string[] SnapshotFiles { get; set; }

        private Dictionary<string, int> DisksForFiles = new Dictionary<string, int>();

        /// <summary>
        /// A file with no entry returns 0, the same as a stored key of 0.
        /// </summary>
        public int GetDiskDeviceKey(string diskFile)
        {
            int deviceKey;
            DisksForFiles.TryGetValue(diskFile, out deviceKey);
            return deviceKey;
        }

        public void SetDiskDeviceKey(string diskFile, int deviceKey)
        {
            DisksForFiles[diskFile] = deviceKey;
        }

        /// <summary>
        /// Parses the digits after the last hyphen: keys ending -12 and -5 give 12 - 5 = 7, so the
        /// first sorts after the second. A key with no hyphen is parsed whole. A null or
        /// non-numeric key makes the pair compare as equal.
        /// </summary>
        public static int Compare(SnapshotLayoutDTO dto1, SnapshotLayoutDTO dto2)
        {
            try
            {
                int i = int.Parse(dto1.keyVirtualizationId.Substring(dto1.keyVirtualizationId.LastIndexOf('-') + 1));
                int j = int.Parse(dto2.keyVirtualizationId.Substring(dto2.keyVirtualizationId.LastIndexOf('-') + 1));
                return i - j;
            }
            catch (Exception) { return 0; }
        }
    }
}
