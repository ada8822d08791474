/*
 * Holds a backup job's settings as a serializable data object derived from JobDTO. The settings
 * are selected disk indexes, excluded machines, target repositories, retention limits, backup
 * flags, space-saving and transport settings, and the inventory node the job was built from. The
 * job type is fixed to Backup by override. ToString folds the retention values, every virtual
 * machine path, the first repository and the base job's text into one line for logging.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class BackupJobDTO : JobDTO
    {
        /// <summary>
        /// The capacity of 64 only presizes the list. The setter can replace the whole list, null
        /// included.
        /// </summary>
        private List<int> includedDisks = new List<int>(64);
        private List<string> excludedVMs = new List<string>();
        /// <summary>
        /// Repositories and VirtualMachines expose these read-only references through getters
        /// alone, so callers fill the existing collections instead of assigning new ones.
        /// </summary>
        private readonly List<RepositoryDTO> includedRepositories = new List<RepositoryDTO>();
        private readonly Dictionary<String, String> _virtualMachines = new Dictionary<String, String>();

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BackupJobDTO()
        { }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BackupJobDTO(Guid id) : base(id)
        { }

        public List<int> IncludedDisks
        {
            get { return includedDisks; }
            set { includedDisks = value; }
        }

        public List<string> ExcludedVMs
        {
            get { return excludedVMs; }
            set { excludedVMs = value; }
        }

        public List<RepositoryDTO> Repositories
        {
            get { return includedRepositories; }
        }

        /// <summary>
        /// Nullable, so null means no save-point count was given; ToString prints that case as -1.
        /// </summary>
        public int? RetentionPolicySavePoints
        {
            get;
            set;
        }

        public int RetentionPolicyThresholdCount
        {
            get;
            set;
        }

        public int RetentionPolicyThresholdPercentage
        {
            get;
            set;
        }

        public BackupFlagTypes BackupFlagType
        {
            get;
            set;
        }

        public TransportConfigurationDTO TransportConfiguration
        {
            get;
            set;
        }

        public Dictionary<String, String> VirtualMachines
        {
            get { return _virtualMachines; }
        }

        #region space saving
        public SpaceSavingTechnologyTypes SpaceSavingTechnologyType
        {
            get;
            set;
        }
        #endregion
        public Guid InventorySourceId
        {
            get;
            set;
        }

        public string InventorySourceName
        {
            get;
            set;
        }

        public string InventoryNodeVirtualizationObjectId
        {
            get;
            set;
        }

        public string InventoryNodeName
        {
            get;
            set;
        }

        public Guid BackupGroupID
        {
            get;
            set;
        }

        /// <summary>
        /// Overridden so that every instance of this class reports Backup, whatever its other
        /// settings hold.
        /// </summary>
        public override JobTypes JobType
        {
            get { return JobTypes.Backup; }
        }

        public override string ToString()
        {
            // -1 is what the summary shows when RetentionPolicySavePoints is null; otherwise the
            // stored count is printed.
            int retentionSavePoint = -1;
            if (RetentionPolicySavePoints != null)
            {
                retentionSavePoint = RetentionPolicySavePoints.Value;
            }

            StringBuilder sb = new StringBuilder("[VirtualMachines-> ");
            // Only dictionary values are printed, never the keys, and they are joined with no
            // separator: values "a" and "b" give "[VirtualMachines-> ab]".
            foreach (String virtualMachinePath in VirtualMachines.Values)
            {
                sb.Append(virtualMachinePath);
            }
            sb.Append("]");

            string firstRepo = String.Empty;
            // Only the first repository appears in the summary. An empty list leaves an empty
            // string in that slot.
            if (Repositories != null && Repositories.Count > 0)
            {
                firstRepo = Repositories[0].ToString();
            }

            // The base job's own ToString text is appended last, after the first repository.
            return string.Format("[BackupJob-> RetentionPolicySavePoints:{0}, RetentionPolicyThresholdCount:{1}, RetentionPolicyThresholdPercentage:{2}, SpaceSavingTechnologyType:{3}, VirtualMachines:{4}, InventoryNode:{5}, {6}, {7}]", retentionSavePoint, RetentionPolicyThresholdCount, RetentionPolicyThresholdPercentage, SpaceSavingTechnologyType, sb, InventoryNodeName, firstRepo, base.ToString());
        }

    }
}
