namespace ixleVan.API.PowerShell.vAPIService {
    
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupFlags", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    [System.FlagsAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BackupFlags : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoFlags = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BackupPoweredOnOnly = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckDestinationFreeSpace = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UseCompression = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateNotes = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnableGuestQuiescing = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnableABM = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UseFiber = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PerformNetworkBackupOnFailure = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UseCataloging = 256,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnableVSSApplicationLevelQuiescing = 512,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnableVSSLogTruncation = 1024,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllFlags = 1855,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="CatalogMatchType", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common.Enumerations")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute()]
    public enum CatalogMatchType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        File = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Folder = 1,
    }
    
    [System.FlagsAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsTypes", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common.Enumerations")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ConfigOptionsTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Database = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Email = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Resources = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Timeout = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        License = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddressBook = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cataloging = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Layout = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LinuxFileLevelRestore = 9,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectableType", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Common")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ConnectableType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EsxHost = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualCenter = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 2,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfMonth", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum DaysOfMonth : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        First = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Second = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Third = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fourth = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Last = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfWeek", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    public enum DaysOfWeek : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 127,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllWeekdays = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllWeekendDays = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Friday = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monday = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Saturday = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sunday = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thursday = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tuesday = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wednesday = 8,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityType", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Inventory")]
    public enum EntityType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClusterComputeResource = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComputeResource = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataCenter = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Folder = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EsxHost = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ResourcePool = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualCenter = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualMachine = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualApp = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BackupGroup = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Physical = 12,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FirstDayOfWeekSetting", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    public enum FirstDayOfWeekSetting : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sunday = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monday = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tuesday = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wednesday = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thursday = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Friday = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Saturday = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 7,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="HostConnectionStates", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Common")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum HostConnectionStates : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotResponding = 3,
    }
}
