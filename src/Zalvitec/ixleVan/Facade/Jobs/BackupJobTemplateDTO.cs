/*
 * Holds the settings of a backup job template: disk and repository selection, excluded VMs,
 * save-point retention, space-saving thresholds, inventory location, backup group and transport
 * settings. Several boolean options are not stored on their own but read as single bits of Flags,
 * so they change only through Flags. The included-disk list is created lazily on first read, and a
 * separate check tells whether the backing list exists yet. Type always reports a backup job, and
 * ToString appends every backup setting to the base description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class BackupJobTemplateDTO : JobTemplateDTO
    {
        private List<int> includedDisks;

          public BackupJobTemplateDTO(Guid id) :base(id)
        {
        }

        /// <summary>
        /// The repository and excluded-VM lists get new List instances holding the same elements,
        /// so adding or removing items on the copy leaves the source's lists unchanged; a null list
        /// stays null.
        /// </summary>
        public BackupJobTemplateDTO(BackupJobTemplateDTO that)
            : base(that)
        {
            // With a null source only the base constructor's work is kept, and every
            // backup-specific property stays at its default.
            if (that == null) return;

            IncludedDisks = null;
            IncludedRepositories = that.IncludedRepositories == null ? null : new List<RepositoryDTO>(that.IncludedRepositories);
            RetentionPolicySavePoints = that.RetentionPolicySavePoints;
            SpaceSavingCountThreshold = that.SpaceSavingCountThreshold;
            SpaceSavingPercentSizeThreshold = that.SpaceSavingPercentSizeThreshold;
            SpaceSavingTechnologyTypes = that.SpaceSavingTechnologyTypes;
            ExcludedVms = that.ExcludedVms == null ? null : new List<string>(that.ExcludedVms);
            InventorySourceId = that.InventorySourceId;
            InventorySourceName = that.InventorySourceName;
            InventoryNodeVirtualizationObjectId = that.InventoryNodeVirtualizationObjectId;
            InventoryNodeName = that.InventoryNodeName;
            // A copy starts with no forced full run, whatever the source held.
            ForceFullOnNextRun = false;
            Flags = that.Flags;
            BackupGroupId = that.BackupGroupId;
            TransportConfiguration = that.TransportConfiguration;
        }

        /// <summary>
        /// The count and percentage arguments land in SpaceSavingCountThreshold and
        /// SpaceSavingPercentSizeThreshold. Inventory fields, BackupGroupId and ForceFullOnNextRun
        /// are not set here and keep their defaults. Passing null for includedDisks leaves
        /// HaveIncludedDisksBeenInitialized false until IncludedDisks is read.
        /// </summary>
        public BackupJobTemplateDTO(bool isEnabled, List<string> notificationList, List<int> includedDisks, List<RepositoryDTO> includedRepositories,
            int retentionPolicySavePoints, int retentionPolicyThresholdCount, int retentionPolicyThresholdPercentage,  BackupFlagTypes backupFlagType, SpaceSavingTechnologyTypes spaceSavingTechnologyTypes, List<string> excludedVMs, TransportConfigurationDTO tcDTO) :
            base(notificationList)
        {
            IncludedDisks = includedDisks;
            IncludedRepositories = includedRepositories;
            RetentionPolicySavePoints = retentionPolicySavePoints;
            SpaceSavingCountThreshold = retentionPolicyThresholdCount;
            SpaceSavingPercentSizeThreshold = retentionPolicyThresholdPercentage;
            Flags = backupFlagType;
            IsEnabled = isEnabled;
            SpaceSavingTechnologyTypes = spaceSavingTechnologyTypes;
            ExcludedVms = excludedVMs;
            TransportConfiguration = tcDTO;
        }

        /// <summary>
        /// Reading never returns null: a null backing field is replaced by a new empty list that is
        /// stored, so later reads return that same list. Assigning null resets it, and the next
        /// read creates a fresh empty list.
        /// </summary>
        public List<int> IncludedDisks
        {
            get { return includedDisks ?? (includedDisks = new List<int>()); } //lazy init
            set { includedDisks = value; }
        }

        /// <summary>
        /// Checks the backing field directly, so it does not trigger the lazy creation in
        /// IncludedDisks. Any read of IncludedDisks, including the one made by ToString, makes this
        /// return true afterwards.
        /// </summary>
        public Boolean HaveIncludedDisksBeenInitialized()
        {
            return includedDisks != null;
        }

        public List<RepositoryDTO> IncludedRepositories { get; set; }

        public Int32 RetentionPolicySavePoints { get; set; }

        public Int32 SpaceSavingCountThreshold { get; set; }

        public Int32 SpaceSavingPercentSizeThreshold { get; set; }

	    public SpaceSavingTechnologyTypes SpaceSavingTechnologyTypes { get; set; }

        public List<string> ExcludedVms { get; set; }

        public Guid InventorySourceId { get; set; }
        public string InventorySourceName { get; set; }
        public string InventoryNodeVirtualizationObjectId { get; set; }
        public string InventoryNodeName { get; set; }
        
        [DefaultValue(false)]
        public Boolean ForceFullOnNextRun { get; set; }

        public BackupFlagTypes Flags { get; set; }

        /// <summary>
        /// Comes from the EnableABM bit alone: Flags holding EnableABM | UseCompression gives
        /// Enabled, and Flags holding only UseCompression gives Disabled. It has no setter, so set
        /// or clear the bit in Flags instead.
        /// </summary>
        public Enumerations.ABMStates ABTState
        {
            get
            {
                return (Flags & BackupFlagTypes.EnableABM) != 0 ? Enumerations.ABMStates.Enabled : Enumerations.ABMStates.Disabled;
            }
        }

        /// <summary>
        /// This and the next three properties each test one bit of Flags and return true when that
        /// bit is set, whatever the other bits hold.
        /// </summary>
        public Boolean UseCompression
        {
            get
            {
                return (Flags & BackupFlagTypes.UseCompression) != 0;
            }
        }

        public Boolean EnableLogTruncation
        {
            get
            {
                return (Flags & BackupFlagTypes.EnableVSSLogTruncation) != 0;
            }
        }

        public Boolean EnableAppQuiescing
        {
            get
            {
                return (Flags & BackupFlagTypes.EnableVSSApplicationLevelQuiescing) != 0;
            }
        }

        public Boolean EnableQuiescing
        {
            get
            {
                return (Flags & BackupFlagTypes.EnableGuestQuiescing) != 0;
            }
        }

        public Guid BackupGroupId { get; set; }

        public TransportConfigurationDTO TransportConfiguration { get; set; }

        /// <summary>
        /// Always Backup for this class.
        /// </summary>
        public override Enumerations.JobTypes Type
        {
            get
            {
                return Enumerations.JobTypes.Backup;
            }
        }

        /// <summary>
        /// Null repository and excluded-VM lists print as empty brackets. The disk list goes
        /// through the IncludedDisks getter, so it is never null here but is created if it did not
        /// exist. Repositories print by Name, and TransportConfiguration prints through its own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + string.Format(" IncludedDisks: [{0}] IncludedRepositories: [{1}] RetentionPolicySavePoints: {2} SpaceSavingCountThreshold: {3} SpaceSavingPercentSizeThreshold: {4} SpaceSavingTechnologyTypes: {5} ExcludedVms: [{6}] InventorySourceId: {7} InventorySourceName {8} InventoryNodeName {9} InventoryNodeVirtualizationObjectId: {10} ForceFullOnNextRun: {11} Flags: {12} ABTState: {13} UseCompression: {14} BackupGroupId: {15} TransportConfig: [{16}]",
                string.Join(", ", IncludedDisks.Select((each) => each.ToString()).ToArray()),
                string.Join(", ", (IncludedRepositories ?? new List<RepositoryDTO>()).Select((each) => each.Name).ToArray()),
                RetentionPolicySavePoints,
                SpaceSavingCountThreshold,
                SpaceSavingPercentSizeThreshold,
                SpaceSavingTechnologyTypes,
                string.Join(", ", (ExcludedVms ?? new List<string>()).ToArray()),
                InventorySourceId,
                InventorySourceName,
                InventoryNodeName,
                InventoryNodeVirtualizationObjectId,
                ForceFullOnNextRun,
                Flags,
                ABTState,
                UseCompression,
                BackupGroupId,
                TransportConfiguration);
        }
    }
}
