/*
 * Small enums for service actions, service states and the two run modes; Startup picks
 * ServiceWinMode from the command-line arguments.
 */
namespace Zalvitec.ixleVan.Service.ConstantsEnums
{
    enum ServiceAction
    {
        Start = 1,
        Stop = 2
    }

    enum ServiceStatus
    {
        Started = 1,
        Stopped = 2
    }

    enum ServiceWinMode
    {
        WinApplication = 1,
        WinService = 2
    }
}
