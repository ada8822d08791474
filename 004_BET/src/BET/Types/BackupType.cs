namespace Zalvitec.BET.ESXHost.Commands
{
    /// <summary>
    /// Stores the available BackupTypes that we support.
    /// </summary>
    public enum BackupTypes
    {
        Full = 1,
        IncrementalOrDifferential = 2,
        Incremental = IncrementalOrDifferential,
        Partial = 3,
        VDDK = 4
    }
}
