/*
 * Declares the data-contract enums and the per-feature record that a license carries: a feature
 * kind, CPU and machine counts, optional trial or term details, an edition and an installation
 * date. Several enum names are aliases of one numeric value, so Enum.Parse of any alias gives the
 * same value, while ToString on that value returns only one of the names.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Licensing.CoreLibrary.WCF
{
    [DataContract]
    public enum FeatureTypes
    {
        [EnumMember]
        EsxBackup =0,
        /// <summary>
        /// Takes 1, and Backup below takes 2, by counting on from EsxBackup's 0.
        /// </summary>
        [EnumMember]
        EsxReplication,
        [EnumMember]
        Backup,
        [EnumMember]
        Replication = 4,
        [EnumMember]
        PhysicalBackup = 8,
        [EnumMember]
        ReplicationEnabled = Replication,
        [EnumMember]
        ixleVanReplication = EsxReplication,
        /// <summary>
        /// From here down members carry no EnumMember, so the data contract covers only those that
        /// share a value with a marked member, such as CpuSockets with EsxBackup's 0.
        /// </summary>
        ixleVanResources = 16,
        SqlServerPluginAgent = 32,
        ixleVanBackupReplicate = 64,
        ixleVanPro_Machine = 128,
        // names that other versions of the callers use
        CpuSockets = EsxBackup,
        LinuxSockets = 256,
        MachinesVm = 2048,
        PhysicalMachine = PhysicalBackup,
        PhysicalMachines = PhysicalBackup,
        MachinesPm = PhysicalBackup,
        VirtualMachineReplication = EsxReplication,
        RestoreVm = Replication,
        EnterpriseReplication = Replication,
        EntVMExpress = 512,
        EntVirtualCheckpoint = 1024,
        /// <summary>
        /// From 1025 on values count up by one instead of being single bits.
        /// </summary>
        Conversion = 1025,
        None = 1026,
        ixleVan_Core_Product = 1027,
        ixleVanVMExplorer = 1028,
        BaseEdition = 1029,
        AdvancedEdition = 1030,
        BackUpVm = 1031,
    }

    [DataContract]
    public enum LengthTypes
    {
        [EnumMember]
        Ongoing,
        [EnumMember]
        Single,
        [EnumMember]
        Trial,
        [EnumMember]
        Term,
        [EnumMember]
        Permanent
    }

    [DataContract]
    public enum VersionTypes
    {
        [EnumMember]
        Enterprise,
        [EnumMember]
        Professional,
        [EnumMember]
        Standard,
        [EnumMember]        
        VReplicator,
        [EnumMember]
        ENT = Enterprise,
        [EnumMember]
        ixleVanPro = Professional,
        Retail = 4,
        // names that other versions of the callers use
        Full = Enterprise,
        LinuxEdition = 5,
        VMwareEdition = 6
    }

    [DataContract]
    public class FeatureDescriptor
    {
        [DataMember]
        public FeatureTypes FeatureType { get; set; }

        [DataMember]
        public int CpuCount { get; set; }

        [DataMember]
        public int MachineCount { get; set; }

        [DataMember]
        public TrialDescriptor Trial { get; set; }

        [DataMember]
        public TermDescriptor Term { get; set; }

        [DataMember]
        public VersionTypes Version { get; set; }

        [DataMember]
        public DateTime InstallationDate { get; set; }
    }
}
