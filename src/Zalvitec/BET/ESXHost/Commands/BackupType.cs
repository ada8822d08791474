namespace Zalvitec.BET.ESXHost.Commands
{
    /// <summary>
    /// Stores the available BackupTypes that we support.
    /// </summary>
    public enum BackupTypes
    {
        Full = 1,
        IncrementalOrDifferential = 2,
        VDDK = 4
    }
}
