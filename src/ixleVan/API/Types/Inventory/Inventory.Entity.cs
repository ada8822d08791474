namespace ixleVan.API.Types.Inventory
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Defines the list of allowable entity types within the inventory.
    /// Note that for now Unknown will default to VirtualMachine.
    /// </summary>
    [DataContract]
    public enum EntityType
    {
        /// <summary>
        /// A ClusterComputeResource type
        /// </summary>
        [EnumMember]
        ClusterComputeResource = 0,


        /// <summary>
        /// A ComputeResource type
        /// </summary>
        [EnumMember]
        ComputeResource,


        /// <summary>
        /// A DataCenter type
        /// </summary>
        [EnumMember]
        DataCenter,


        /// <summary>
        /// A Folder type
        /// </summary>
        [EnumMember]
        Folder,


        /// <summary>
        /// A EsxHost type
        /// </summary>
        [EnumMember]
        EsxHost,


        /// <summary>
        /// A ResourcePool type
        /// </summary>
        [EnumMember]
        ResourcePool,


        /// <summary>
        /// A VirtualCenter type
        /// </summary>
        [EnumMember]
        VirtualCenter,


        /// <summary>
        /// A VirtualMachine type
        /// </summary>
        [EnumMember]
        VirtualMachine,


        /// <summary>
        /// A VirtualApp type
        /// </summary>
        [EnumMember]
        VirtualApp,


        /// <summary>
        /// A BackupGroup type
        /// </summary>
        [EnumMember]
        BackupGroup,


        /// <summary>
        /// An Unknown type
        /// </summary>
        [EnumMember]
        Unknown,


        /// <summary>
        /// Any type
        /// </summary>
        [EnumMember]
        All,


        /// <summary>
        /// A Physical type
        /// </summary>
        [EnumMember]
        Physical
    }
}
