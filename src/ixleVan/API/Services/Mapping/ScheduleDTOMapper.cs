/*
 * Converts between the API's Schedule and the facade's RecurrenceDTO, field by field, in both
 * directions. Plain numbers and dates are copied. Each enum is translated by name: the source
 * value is printed with ToString and that text is parsed into the target enum, so paired enums
 * must share member names while their numeric values may differ. Both directions check the source
 * and target types first and throw ArgumentException on a mismatch.
 */
using System;
using ixleVan.API.Types.Job;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace ixleVan.API.Services.Mapping
{
    public class ScheduleDTOMapper : DescriptorDTOMapper
    {
        public override T ToDTO<T>(Object descriptor)
        {
            // GetReturnObject supplies the object that is filled and returned. If T does not give
            // a RecurrenceDTO, the as cast yields null and the check below rejects it.
            T ReturnObject = GetReturnObject<T>();
            RecurrenceDTO RecurrenceDTO = ReturnObject as RecurrenceDTO;
            Schedule schedule = descriptor as Schedule;
            // Both conditions matter: T must give a RecurrenceDTO and the descriptor must be a
            // Schedule. A null descriptor fails the second condition.
            if (RecurrenceDTO == null || schedule == null)
            {
                throw new ArgumentException("Can only convert Schedule to RecurrenceDTO.");
            }
            RecurrenceDTO.DayOfMonth = schedule.DayOfMonth;
            // For example, a source value named Monday becomes the target's Monday. A value with
            // no single name prints as its number, or as a comma list for a flags enum, and
            // Enum.Parse accepts either. A name absent from the target enum throws
            // ArgumentException.
            RecurrenceDTO.DaysOfWeek = (ScheduleDaysOfWeekTypes)Enum.Parse(typeof(ScheduleDaysOfWeekTypes), schedule.ExecutionDays.ToString());
            RecurrenceDTO.FirstDayOfWeek = (FirstDayOfWeekTypes)Enum.Parse(typeof(FirstDayOfWeekTypes), schedule.FirstDayOfWeek.ToString());
            RecurrenceDTO.Frequency = (ScheduleFrequencyTypes)Enum.Parse(typeof(ScheduleFrequencyTypes), schedule.Frequency.ToString());
            RecurrenceDTO.Interval = schedule.Interval;
            RecurrenceDTO.IntervalDay = schedule.IntervalDay;
            RecurrenceDTO.IntervalHour = schedule.IntervalHour;
            RecurrenceDTO.IntervalMinute = schedule.IntervalMinute;
            RecurrenceDTO.MonthOfYear = schedule.MonthOfYear;
            RecurrenceDTO.OccurrenceOfDayInMonth = (ScheduleDayInMonthTypes)Enum.Parse(typeof(ScheduleDayInMonthTypes), schedule.OccurrenceOfDayInMonth.ToString());
            RecurrenceDTO.RangeEndDate = schedule.RangeEndDate;
            RecurrenceDTO.RangeLimit = (ScheduleRangeLimitTypes)Enum.Parse(typeof(ScheduleRangeLimitTypes), schedule.RangeLimit.ToString());
            RecurrenceDTO.RangeMaxOccurrences = schedule.RangeMaxOccurrences;
            RecurrenceDTO.RangeStartDate = schedule.RangeStartDate;
            RecurrenceDTO.StartTime = schedule.StartTime;
            RecurrenceDTO.Type = (ScheduleTypes)Enum.Parse(typeof(ScheduleTypes), schedule.TypeOfSchedule.ToString());
            return ReturnObject;
        }

        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            T ReturnObject = GetReturnObject<T>();
            RecurrenceDTO recurrenceDTO = dto as RecurrenceDTO;
            Schedule schedule = ReturnObject as Schedule;
            if (recurrenceDTO == null || schedule == null)
            {
                throw new ArgumentException("Can only convert RecurrenceDTO to SchduleDescriptor.");
            }

            // This direction also fills Id, NextRecurrence and NextRecurrenceDescription, which
            // ToDTO does not write back, so a Schedule sent through ToDTO loses them.
            schedule.DayOfMonth = recurrenceDTO.DayOfMonth;
            schedule.ExecutionDays = (DaysOfWeek)Enum.Parse(typeof(DaysOfWeek), recurrenceDTO.DaysOfWeek.ToString());
            schedule.FirstDayOfWeek = (FirstDayOfWeekSetting)Enum.Parse(typeof(FirstDayOfWeekSetting), recurrenceDTO.FirstDayOfWeek.ToString());
            schedule.Frequency = (RecurrenceType)Enum.Parse(typeof(RecurrenceType), recurrenceDTO.Frequency.ToString());
            // Id holds the text form of the DTO's ID.
            schedule.Id = recurrenceDTO.ID.ToString();
            schedule.Interval = recurrenceDTO.Interval;
            schedule.IntervalDay = recurrenceDTO.IntervalDay;
            schedule.IntervalHour = recurrenceDTO.IntervalHour;
            schedule.IntervalMinute = recurrenceDTO.IntervalMinute;
            schedule.MonthOfYear = recurrenceDTO.MonthOfYear;
            schedule.NextRecurrence = recurrenceDTO.NextRecurrence;
            schedule.NextRecurrenceDescription = recurrenceDTO.NextRecurrenceDescription;
            schedule.OccurrenceOfDayInMonth = (DaysOfMonth)Enum.Parse(typeof(DaysOfMonth), recurrenceDTO.OccurrenceOfDayInMonth.ToString());
            schedule.RangeEndDate = recurrenceDTO.RangeEndDate;
            schedule.RangeLimit = (ScheduleRangeLimitType)Enum.Parse(typeof(ScheduleRangeLimitType), recurrenceDTO.RangeLimit.ToString());
            schedule.RangeMaxOccurrences = recurrenceDTO.RangeMaxOccurrences;
            schedule.RangeStartDate = recurrenceDTO.RangeStartDate;
            schedule.StartTime = recurrenceDTO.StartTime;
            schedule.TypeOfSchedule = (ScheduleType)Enum.Parse(typeof(ScheduleType), recurrenceDTO.Type.ToString());
            return ReturnObject;
        }
    }
}
