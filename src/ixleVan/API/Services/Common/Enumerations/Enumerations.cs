/*
 * Declares the enumerations that cross the WCF boundary: catalog match kinds, repository import
 * modes and configuration option groups. DataContract plus EnumMember on each member makes the
 * DataContractSerializer send values by member name.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Services.Common.Enumerations
{
    [DataContract]
    [System.Flags]
    public enum CatalogMatchType { [EnumMember]File, [EnumMember]Folder }

    /// <summary>
    /// Each Add...Repository operation of the service contract takes one of these values as its
    /// importoption parameter.
    /// </summary>
    [DataContract]
    public enum ImportOptions { [EnumMember]ReadWrite, [EnumMember]ReadOnly, [EnumMember]None, [EnumMember]PointToExistingLocation }
   
    [DataContract]
    [System.Flags]
    public enum ConfigOptionsTypes
    {
        [EnumMember]
        Database,
        [EnumMember]
        Email,
        [EnumMember]
        Resources,
        [EnumMember]
        Timeout,        
        [EnumMember]
        General,
        [EnumMember]
        License,
        [EnumMember]
        AddressBook, 
        [EnumMember]
        Cataloging,
        [EnumMember]
        Layout,
        [EnumMember]
        LinuxFileLevelRestore
    }
}
