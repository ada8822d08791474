/*
 * Queue outcomes numbered from 1; Started shares Run's value, 2.
 */
namespace Zalvitec.ixleVan.Facade.Enumerations.BackgroundScheduler
{
    public enum eTaskQueueStatus
    {
        Defer = 1,
        Run = 2,
        Discard = 3,
        Started = Run,
        Skipped = 4,
        Failed = 5
    }
}
