// Stand-in for Gurock SmartInspect: Level (the log levels of sessions and connections).
namespace Gurock.SmartInspect
{
    public enum Level
    {
        Debug,
        Verbose,
        Message,
        Warning,
        Error,
        Fatal,
        Control
    }
}
