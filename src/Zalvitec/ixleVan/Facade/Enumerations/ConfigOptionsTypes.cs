/*
 * Categories of configuration options, valued 0 to 9 in order. The last four members are aliases,
 * for example Cataloging for Catalog.
 */
namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum ConfigOptionsTypes
    {
        Database,
        Email,
        Resources,
        Timeout,
        General,
        License,
        Catalog,
        AddressBook,
        Layout,
        LinuxFileLevelRestore,
        Cataloging = Catalog,
        LinuxFLR = LinuxFileLevelRestore,
        GeneralConfigurationOptions = General,
        EmailSettings = Email
    }
}
