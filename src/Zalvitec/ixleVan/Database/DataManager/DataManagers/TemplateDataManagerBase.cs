/*
 * Converts job templates between the business JobTemplateDTO and their database records. These are
 * a template record, a version record, one notification record per e-mail address, and an optional
 * recurrence record. Reading copies flags, version fields and the schedule onto an existing
 * business object and rebuilds its notification list. Writing never reuses a version: it creates a
 * new version id, attaches the version, notifications and recurrence to it, marks them new, and
 * returns that id. Both helpers are protected and static, for the template data managers that
 * derive from this class.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.DataAccess;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    ///   Shared methods for the Templates DataManagers.
    /// </summary>
    internal class TemplateDataManagerBase : DataManager
    {
        public TemplateDataManagerBase(SqlDatabase ixleVanMainDatabase) : 
            base(ixleVanMainDatabase)
        {
        }

        /// <summary>
        /// Fills an existing business template from records the caller already loaded. The
        /// template, version and notification list must be non-null. A null recurrence leaves
        /// RecurrenceSchedule as it was rather than clearing it.
        /// </summary>
        protected static void TranslateFromDbToBiz(
            TemplateDTO fromDbTemplateDTO, 
            TemplateVersionDTO fromDbTemplateVersionDTO,
            List<NotificationDTO> fromDbNotificationDTOs, 
            DataFacade.RecurrenceDTO fromDbRecurrenceDTO,
            JobTemplateDTO toBizJobTemplateDTO)
        {
            toBizJobTemplateDTO.IsEnabled = fromDbTemplateDTO.IsEnabled;
            toBizJobTemplateDTO.IsDeleted = fromDbTemplateDTO.IsDeleted;

            toBizJobTemplateDTO.TemplateVersionId = fromDbTemplateVersionDTO.TemplateVersionId;
            toBizJobTemplateDTO.Name = fromDbTemplateVersionDTO.Name;
            toBizJobTemplateDTO.Description = fromDbTemplateVersionDTO.Description;
            toBizJobTemplateDTO.IsCurrent = fromDbTemplateVersionDTO.IsCurrent;
            toBizJobTemplateDTO.CreatedDate = fromDbTemplateVersionDTO.CreatedDate;

            // The list is cleared first, so repeated calls replace the addresses instead of
            // appending duplicates. An empty notification input leaves the list empty.
            toBizJobTemplateDTO.NotificationList.Clear();
            
            foreach (NotificationDTO notificationDTO in fromDbNotificationDTOs)
            {
                toBizJobTemplateDTO.NotificationList.Add(notificationDTO.EmailAddress);
            }

            if (fromDbRecurrenceDTO != null)
            {
                Facade.Scheduling.RecurrenceDTO recurrenceDto = new Facade.Scheduling.RecurrenceDTO();
                toBizJobTemplateDTO.RecurrenceSchedule = recurrenceDto;

                // The schedule's ID is the template version id, because the recurrence record is
                // keyed by TemplateVersionId when it is written.
                recurrenceDto.ID = fromDbRecurrenceDTO.TemplateVersionId;
                recurrenceDto.StartTime = fromDbRecurrenceDTO.StartTime;
                recurrenceDto.DayOfMonth = fromDbRecurrenceDTO.DayOfMonth;
                recurrenceDto.DaysOfWeek = (ScheduleDaysOfWeekTypes) fromDbRecurrenceDTO.DaysOfWeek;
                recurrenceDto.Frequency = (ScheduleFrequencyTypes) fromDbRecurrenceDTO.Frequency;
                recurrenceDto.Interval = fromDbRecurrenceDTO.Interval;
                recurrenceDto.IntervalDay = fromDbRecurrenceDTO.IntervalDay;
                recurrenceDto.IntervalHour = fromDbRecurrenceDTO.IntervalHour;
                recurrenceDto.IntervalMinute = fromDbRecurrenceDTO.IntervalMinute;
                recurrenceDto.MonthOfYear = fromDbRecurrenceDTO.MonthOfYear;
                recurrenceDto.OccurrenceOfDayInMonth = (ScheduleDayInMonthTypes) fromDbRecurrenceDTO.OccurenceOfDayInMonth;
                // ScheduleType is stored as a bool. Convert.ToInt32 turns false into 0 and true
                // into 1 before the enum cast, so only schedule types with values 0 and 1 can come
                // back.
                recurrenceDto.Type = (ScheduleTypes) Convert.ToInt32(fromDbRecurrenceDTO.ScheduleType);
                recurrenceDto.RangeEndDate = fromDbRecurrenceDTO.RangeEndDate;
                recurrenceDto.RangeLimit = (ScheduleRangeLimitTypes) fromDbRecurrenceDTO.RangeLimit;
                recurrenceDto.RangeMaxOccurrences = fromDbRecurrenceDTO.RangeMaxOccurrences;
                recurrenceDto.RangeStartDate = fromDbRecurrenceDTO.RangeStartDate;
            }

            // Persistence state is derived from the template's IsDeleted flag alone, not from the
            // version or child records.
            TranslatePersistenceStateFromDbToBiz(fromDbTemplateDTO.IsDeleted, toBizJobTemplateDTO);
        }

        /// <summary>
        /// Splits a business template into records for saving and returns the id of the version it
        /// creates.
        /// </summary>
        protected static Guid TranslateFromBizToDb(
            JobTemplateDTO fromBizJobTemplateDTO,
            out TemplateDTO toDbTemplateDTO, out TemplateVersionDTO toDbTemplateVersionDTO,
            out List<NotificationDTO> toDbNotificationDTOs, out DataFacade.RecurrenceDTO toDbRecurrenceDTO)
        {
            toDbTemplateDTO = new TemplateDTO();
            toDbTemplateVersionDTO = new TemplateVersionDTO();
            toDbNotificationDTOs = new List<NotificationDTO>();
            toDbRecurrenceDTO = null;

            toDbTemplateDTO.TemplateId = fromBizJobTemplateDTO.ID;
            toDbTemplateDTO.IsEnabled = fromBizJobTemplateDTO.IsEnabled;
            toDbTemplateDTO.IsDeleted = fromBizJobTemplateDTO.IsDeleted;

            // Every save gets a new version id. The version record, every notification and the
            // recurrence all point to it, and the version is marked current.
            Guid newTemplateVersionId = Guid.NewGuid(); 

            toDbTemplateVersionDTO.TemplateId = fromBizJobTemplateDTO.ID;
            toDbTemplateVersionDTO.TemplateVersionId = newTemplateVersionId; 
            toDbTemplateVersionDTO.Name = fromBizJobTemplateDTO.Name;
            toDbTemplateVersionDTO.Description = fromBizJobTemplateDTO.Description;
            toDbTemplateVersionDTO.IsCurrent = true;
            // DateTime.Now gives local time, not UTC.
            toDbTemplateVersionDTO.CreatedDate = DateTime.Now;

            foreach (string notificationEmailAddress in fromBizJobTemplateDTO.NotificationList)
            {
                // Each notification gets its own new id, so saving the same address list twice
                // produces distinct notification records.
                NotificationDTO notificationDTO = new NotificationDTO()
                                                      {
                                                          NotificationId = Guid.NewGuid(),
                                                          TemplateVersionId = newTemplateVersionId, 
                                                          EmailAddress = notificationEmailAddress
                                                      };
                toDbNotificationDTOs.Add(notificationDTO);
            }

            if (fromBizJobTemplateDTO.RecurrenceSchedule != null)
            {
                // Convert.ToBoolean maps a schedule type with value 0 to false and any other value
                // to true. For example, a type with value 2 is stored as true and read back as 1.
                toDbRecurrenceDTO = new DataFacade.RecurrenceDTO
                                        {
                                            TemplateVersionId = newTemplateVersionId, 
                                            StartTime = fromBizJobTemplateDTO.RecurrenceSchedule.StartTime,
                                            DayOfMonth = (byte) fromBizJobTemplateDTO.RecurrenceSchedule.DayOfMonth,
                                            DaysOfWeek = (byte) fromBizJobTemplateDTO.RecurrenceSchedule.DaysOfWeek,
                                            Frequency = (byte) fromBizJobTemplateDTO.RecurrenceSchedule.Frequency,
                                            Interval = fromBizJobTemplateDTO.RecurrenceSchedule.Interval,
                                            IntervalDay = fromBizJobTemplateDTO.RecurrenceSchedule.IntervalDay,
                                            IntervalHour = fromBizJobTemplateDTO.RecurrenceSchedule.IntervalHour,
                                            IntervalMinute = fromBizJobTemplateDTO.RecurrenceSchedule.IntervalMinute,
                                            MonthOfYear = (byte) fromBizJobTemplateDTO.RecurrenceSchedule.MonthOfYear,
                                            OccurenceOfDayInMonth =
                                                (byte) fromBizJobTemplateDTO.RecurrenceSchedule.
                                                                         OccurrenceOfDayInMonth,
                                            ScheduleType = Convert.ToBoolean(fromBizJobTemplateDTO.RecurrenceSchedule.
                                                                                 Type)
                                        };
                // An unset end date (DateTime.MinValue) is replaced by the fixed date in the code.
                // Reading the record back therefore yields that date, not MinValue.
                var rangeEndDate =
                    fromBizJobTemplateDTO.RecurrenceSchedule.RangeEndDate == DateTime.MinValue
                        ? new DateTime(2000, 1, 1, 12, 0, 0)
                        : fromBizJobTemplateDTO.RecurrenceSchedule.RangeEndDate;
                toDbRecurrenceDTO.RangeEndDate = rangeEndDate;
                toDbRecurrenceDTO.RangeLimit = (byte)fromBizJobTemplateDTO.RecurrenceSchedule.RangeLimit;
                toDbRecurrenceDTO.RangeMaxOccurrences = fromBizJobTemplateDTO.RecurrenceSchedule.RangeMaxOccurrences;
                toDbRecurrenceDTO.RangeStartDate = fromBizJobTemplateDTO.RecurrenceSchedule.RangeStartDate;
            }

            // The template record takes its state from the business object. The version,
            // notification and recurrence records are always marked new, because their ids were
            // just created.
            TranslatePersistenceStateFromBizToDb(fromBizJobTemplateDTO, toDbTemplateDTO);
            TranslatePersistenceStateFromBizToDbNew(toDbTemplateVersionDTO);
            TranslatePersistenceStateFromBizToDbNew(toDbNotificationDTOs);
            // The recurrence is marked only when a schedule exists, since toDbRecurrenceDTO stays
            // null otherwise.
            if (fromBizJobTemplateDTO.RecurrenceSchedule != null)
                TranslatePersistenceStateFromBizToDbNew(toDbRecurrenceDTO);

            return newTemplateVersionId;
        }
    }
}
