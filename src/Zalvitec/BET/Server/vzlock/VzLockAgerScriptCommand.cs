namespace Zalvitec.BET.Server.vzlock
{
    /// <summary>
    /// Commands from the SanControlServer.
    /// </summary>
    public enum AgerScriptCommand
    {
        /// <summary>
        /// Continue with the agening process
        /// </summary>
        Continue,

        /// <summary>
        /// Exit the SAN. This is usually result if one or more
        /// backups is aborted. All data has already been written.
        /// Finial lock updates are saved. 
        /// </summary>
        Exit,
    }
}
