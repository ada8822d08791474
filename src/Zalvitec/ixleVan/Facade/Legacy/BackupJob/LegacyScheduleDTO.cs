/*
 * Carries the settings of one legacy backup schedule as a serializable DTO with value equality:
 * two instances are equal when all twelve properties match, and the hash code is built from the
 * same twelve values so equal instances hash alike. The object overload of Equals filters null,
 * identity and exact runtime type, then hands off to the typed overload, which compares the
 * fields.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Facade.Legacy.BackupJob
{
    [Serializable]
    public class LegacyScheduleDTO : DTOBase
    {
        public string Name { get; set; }
        public LegacyScheduleTypes ScheduleType { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Interval { get; set; }
        public ScheduleDaysOfWeekTypes DaysOfWeek { get; set; }
        public int DayOfMonth { get; set; }
        public ScheduleDayInMonthTypes WhichWeek { get; set; }
        public LegacyMonthTypes Months { get; set; }
        public int RepeatIntervalMinutes { get; set; }
        public int RepeatDurationMinutes { get; set; }
        public override bool Equals(object obj)
        {

            // Checks run in this order: null, then identity, then exact runtime type. A subclass
            // instance therefore never compares equal, even with identical values, and the cast
            // below cannot fail.
            if (ReferenceEquals(null, obj))
                return false;

            else if (ReferenceEquals(this, obj))
                return true;

            else if (obj.GetType() != typeof (LegacyScheduleDTO))
                return false;

            return Equals((LegacyScheduleDTO) obj);
        }
        public bool Equals(LegacyScheduleDTO other)
        {
            // Starts as false for a null argument, which skips the comparison and is returned
            // unchanged.
            var equals = !ReferenceEquals(null, other);

            if(equals)
            {
                if (ReferenceEquals(this, other))
                    equals = true;

                else
                {
                    // DateTime.Equals compares ticks only, so the same clock time with a different
                    // DateTimeKind still counts as equal. Enum properties go through
                    // object.Equals, which boxes both sides.
                    equals = object.Equals(other.Name, Name) && object.Equals(other.ScheduleType, ScheduleType) &&
                             other.StartTime.Equals(StartTime) && other.StartDate.Equals(StartDate) &&
                             other.EndDate.Equals(EndDate) && other.Interval == Interval &&
                             object.Equals(other.DaysOfWeek, DaysOfWeek) && other.DayOfMonth == DayOfMonth &&
                             object.Equals(other.WhichWeek, WhichWeek) && object.Equals(other.Months, Months) &&
                             other.RepeatIntervalMinutes == RepeatIntervalMinutes &&
                             other.RepeatDurationMinutes == RepeatDurationMinutes;
                }
            }
            return equals;
        }
        /// <summary>
        /// Must use exactly the fields that Equals compares, or hashed collections break. A null
        /// Name seeds 0, and each later value is folded in as hash*397 XOR value; for example, hash
        /// 2 with Interval 5 gives 794 ^ 5 = 799. Overflow wraps in the default unchecked context.
        /// The properties are settable, so an instance changed after being put in a set or
        /// dictionary is no longer found there.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = (Name != null ? Name.GetHashCode() : 0);

            hashCode = (hashCode*397) ^ ScheduleType.GetHashCode();
            hashCode = (hashCode*397) ^ StartTime.GetHashCode();
            hashCode = (hashCode*397) ^ StartDate.GetHashCode();
            hashCode = (hashCode*397) ^ EndDate.GetHashCode();
            hashCode = (hashCode*397) ^ Interval;
            hashCode = (hashCode*397) ^ DaysOfWeek.GetHashCode();
            hashCode = (hashCode*397) ^ DayOfMonth;
            hashCode = (hashCode*397) ^ WhichWeek.GetHashCode();
            hashCode = (hashCode*397) ^ Months.GetHashCode();
            hashCode = (hashCode*397) ^ RepeatIntervalMinutes;
            hashCode = (hashCode*397) ^ RepeatDurationMinutes;
            return hashCode;
        }
    }
}
