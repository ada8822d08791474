/*
 * Unit for a daily repeat interval value: minutes or hours.
 */
namespace Zalvitec.Common.DTO.Scheduling
{
    [System.Serializable()]
    public enum DailyTimeSelectionTypes
        : int
    {
        Minutes = 0,
        Hours = 1
    }
}
