/*
 * Builds and refreshes recurrence entities from RecurrenceDTO values for the scheduling facade. A
 * new entity comes from the RecurrenceBE constructor, which also recomputes NextRecurrence. An
 * existing entity is refreshed by copying the schedule fields through its setters. A collection
 * holds at most one entity, made from a single DTO.
 */
using System;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;

namespace Zalvitec.ixleVan.Domain.Scheduling
{
    [Serializable]
    public class ScheduleFactory : IScheduleFactory
    {
        #region IScheduleFactory Members

        public IRecurrenceBE CreateRecurrenceEntity(RecurrenceDTO dto)
        {
            return new RecurrenceBE(dto);
        }

        /// <summary>
        /// Returns true only when a new entity was created and stored in the ref parameter. An
        /// existing entity is updated in place and false is returned. NextRecurrence, RecurrenceID,
        /// RemoveRecurrenceSchedule and RestoreRecurrenceType are not copied on that path.
        /// </summary>
        public bool UpdateRecurrenceEntity(RecurrenceDTO dto, ref IRecurrenceBE entity)
        {
            if (entity == null)
            {
                entity = CreateRecurrenceEntity(dto);
                return true;
            }

            MapRecurrenceFromDTOToEntity(dto, entity);
            return false;
        }

        /// <summary>
        /// A null DTO gives an empty collection, and any other gives a collection of exactly one
        /// new RecurrenceBE.
        /// </summary>
        public IRecurrenceBECollection CreateRecurrenceCollection(RecurrenceDTO lists)
        {
            RecurrenceBECollection ret = new RecurrenceBECollection();

            if (lists != null)
            {
                RecurrenceBE recBE = new RecurrenceBE(lists);
                ret.Add(recBE);
            }

            return ret;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// On a RecurrenceBE, each assignment raises a change only when the value differs. The
        /// DTO's Type maps to ScheduleType.
        /// </summary>
        internal static void MapRecurrenceFromDTOToEntity(RecurrenceDTO dto, IRecurrenceBE entity)
        {
            entity.DayOfMonth = dto.DayOfMonth;
            entity.Interval = dto.Interval;
            entity.IntervalDay = dto.IntervalDay;
            entity.IntervalHour = dto.IntervalHour;
            entity.IntervalMinute = dto.IntervalMinute;
            entity.MonthOfYear = dto.MonthOfYear;
            entity.RangeEndDate = dto.RangeEndDate;
            entity.RangeMaxOccurrences = dto.RangeMaxOccurrences;
            entity.RangeStartDate = dto.RangeStartDate;
            entity.StartTime = dto.StartTime;
            entity.DaysOfWeek = dto.DaysOfWeek;
            entity.FirstDayOfWeek = dto.FirstDayOfWeek;
            entity.Frequency = dto.Frequency;
            entity.OccurrenceOfDayInMonth = dto.OccurrenceOfDayInMonth;
            entity.RangeLimit = dto.RangeLimit;
            entity.ScheduleType = dto.Type;
        }

        #endregion
    }
}
