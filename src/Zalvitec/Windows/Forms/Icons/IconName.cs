namespace Zalvitec.Windows.Forms.Icons
{
    /// <summary>The icons <see cref="IconManager"/> loads (embedded resource [IconName].ICO).</summary>
    public enum IconName
    {
        FolderSmall = 0,
        FolderMedium,
        FolderLarge,
        FolderOpenSmall,
        FolderOpenMedium,
        FolderOpenLarge,
        FileSmall,
        FileMedium,
        FileLarge,
        DriveSmall,
        NetworkSmall
    }
}
