/*
 * Days of the week as bit flags, so several can be combined; All is 127, AllWeekdays 62,
 * AllWeekendDays 65, and None 0 means no day.
 */
namespace Zalvitec.Common.DTO.Scheduling
{
    [System.Serializable()]
    [System.Flags()]
    public enum DaysOfWeekTypes
        : int
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        All = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday,
        AllWeekdays = Monday | Tuesday | Wednesday | Thursday | Friday,
        AllWeekendDays = Sunday | Saturday,
        None = 0
    }
}
