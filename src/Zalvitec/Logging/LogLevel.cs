namespace Zalvitec.Logging
{
    /// <summary>
    /// The lowest level a trace destination writes.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Sporadic,
        Error
    }
}
