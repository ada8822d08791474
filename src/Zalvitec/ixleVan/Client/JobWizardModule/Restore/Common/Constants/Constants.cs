/*
 * Holds the grid column keys and localized placeholder texts shared by the restore wizard's views.
 * The column keys are the property names of the grid item classes, so any rename on either side
 * must be made on both.
 */
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants
{
    class Constants
    {

       /// <summary>
       /// These four keys are property names of GridSavePointDestinationEdit.
       /// </summary>
       internal const string NameColumn = "Name";
       internal const string DestinationColumn = "Destination";
       internal const string PrimaryDatastoreNameColumn = "PrimaryDatastoreName";
       internal const string RestoreAsColumn = "RestoreAs";

       /// <summary>
       /// RestoreToDatastoreName is a GridVMDisk property, and DiskName is a PhysicalRestoreDiskRow
       /// property.
       /// </summary>
       internal const string RestoreToDatastoreNameColumn = "RestoreToDatastoreName";
       internal const string RestoreToDiskNameColumn = "RestoreToDiskName";
       internal const string DiskNameColumn  = "DiskName";

       /// <summary>
       /// These are the GridPhysicalDisk properties RestoreDisk, SizeinGB and Number.
       /// </summary>
       internal const string PhysRestoreDiskColName = "RestoreDisk";
       internal const string PhysBUDiskSizeColName = "SizeinGB";
       internal const string PhyBUDiskIndexColNAme = "Number";

       /// <summary>
       /// These are static rather than const because resource strings are not compile-time
       /// constants. Each is built once, when the class is first used, so a later culture change
       /// does not reach them.
       /// </summary>
       internal static string RESTORE_AS = ixleVanCommonStrings.RestoreAs + "...";
       internal static string SELECT_A_DATASTORE = ixleVanCommonStrings.SelectaDatastore + "...";
       internal static string SELECT_A_HOST = ixleVanCommonStrings.SelectaHost+"...";
       internal static string SKIP_THIS_DISK = ixleVanCommonStrings.SkipthisDisk;
       internal static string WORKITEM_HOSTS = ixleVanCommonStrings.Hosts;
       internal static string SELECT_A_DISK = ixleVanCommonStrings.SelectaDisk + "...";

    }
}
