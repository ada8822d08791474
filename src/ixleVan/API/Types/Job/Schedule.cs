/*
 * Data contract holding a job's recurrence settings. ScheduleDTOMapper copies it to and from
 * RecurrenceDTO, matching enum members by name. Every member is serialized, including Id and the
 * NextRecurrence fields, which only the DTO-to-Schedule direction fills.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Job
{
    [DataContract]
    public class Schedule
    {
        [DataMember]
        public DateTime StartTime { get; set; }
        [DataMember]
        public int DayOfMonth { get; set; }
        [DataMember]
        public DaysOfWeek ExecutionDays { get; set; }
        [DataMember]
        public RecurrenceType Frequency { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public int IntervalDay { get; set; }
        [DataMember]
        public int IntervalHour { get; set; }
        [DataMember]
        public int IntervalMinute { get; set; }
        [DataMember]
        public int MonthOfYear { get; set; }
        [DataMember]
        public DaysOfMonth OccurrenceOfDayInMonth { get; set; }
        [DataMember]
        public ScheduleType TypeOfSchedule { get; set; }
        [DataMember]
        public DateTime RangeEndDate { get; set; }
        [DataMember]
        public ScheduleRangeLimitType RangeLimit { get; set; }
        [DataMember]
        public int RangeMaxOccurrences { get; set; }
        [DataMember]
        public DateTime RangeStartDate { get; set; }

        /// <summary>
        /// The initializer runs only for instances created with new. DataContractSerializer builds
        /// objects without running initializers, so a payload lacking FirstDayOfWeek leaves the
        /// enum's zero value, which is not necessarily Default.
        /// </summary>
        private FirstDayOfWeekSetting firstDayOfWeek = FirstDayOfWeekSetting.Default;
        [DataMember]
        public FirstDayOfWeekSetting FirstDayOfWeek
        {
            get
            {
                return firstDayOfWeek;
            }
            set
            {
                firstDayOfWeek = value;
            }
        }

        [DataMember]
        public DateTime NextRecurrence { get; set; }

        [DataMember]
        public string NextRecurrenceDescription { get; set; }

        [DataMember]
        public string Id { get; set; }
    }
}
