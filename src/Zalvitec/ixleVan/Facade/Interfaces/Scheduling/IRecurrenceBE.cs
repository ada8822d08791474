/*
 * Declares a schedule recurrence entity backed by RecurrenceDTO. It holds frequency, interval,
 * weekday, month and range-limit settings, computes the next occurrence and the end of the
 * recurrence, and supports save and delete marking. A bindable collection type for these entities
 * follows.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Scheduling
{
    using System;
    using System.ComponentModel;

    using Zalvitec.Common;
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.Scheduling;

    /// <summary>
    /// INotifyPropertyChanged lets binding code observe changes to the settable schedule fields
    /// below.
    /// </summary>
    public interface IRecurrenceBE : IBusinessEntity<RecurrenceDTO>, INotifyPropertyChanged
    {
        DateTime NextRecurrence { get; set; }
        Boolean RemoveRecurrenceSchedule { get; set; }
        Guid RecurrenceID { get; set; }
        DateTime StartTime { get; set; }
        Int32 DayOfMonth { get; set; }
        ScheduleDaysOfWeekTypes DaysOfWeek { get; set; }
        ScheduleFrequencyTypes Frequency { get; set; }
        Int32 Interval { get; set; }
        Int32 IntervalDay { get; set; }
        Int32 IntervalHour { get; set; }
        Int32 IntervalMinute { get; set; }
        Int32 MonthOfYear { get; set; }
        ScheduleDayInMonthTypes OccurrenceOfDayInMonth { get; set; }
        ScheduleTypes ScheduleType { get; set; }
        DateTime RangeEndDate { get; set; }
        ScheduleRangeLimitTypes RangeLimit { get; set; }
        Int32 RangeMaxOccurrences { get; set; }
        DateTime RangeStartDate { get; set; }
        FirstDayOfWeekTypes FirstDayOfWeek {get; set;}
        RestoreRecurrenceTypes RestoreRecurrenceType { get; set; }

        Type DTOType { get; }
        bool IsEmpty { get; }
        /// <summary>
        /// SyncRoot follows the ICollection.SyncRoot pattern of exposing an object for lock
        /// statements.
        /// </summary>
        object SyncRoot { get; }

        /// <summary>
        /// The parameterless overload takes no range start, so its starting point is left to the
        /// implementation; the second overload computes from the rangeStart it is given.
        /// </summary>
        DateTime GetNextOccurrence();
        DateTime GetNextOccurrence(DateTime rangeStart);
        DateTime GetEndOfRecurrence();
        void Save();
        void MarkToBeDeleted();

        RecurrenceDTO GetDTOCopy();
    }

    /// <summary>
    /// Members match the public surface of BindingList&lt;IRecurrenceBE&gt;, so a class deriving
    /// from it can satisfy them; AddingNew is redeclared with new.
    /// </summary>
    public interface IRecurrenceBECollection : IBusinessEntityCollection<IRecurrenceBE>
    {
        new event AddingNewEventHandler AddingNew;
        void ResetBindings();
        void ResetItem(int position);
        void CancelNew(int itemIndex);
        void EndNew(int itemIndex);
        bool RaiseListChangedEvents { get; set; }
        void Add(IRecurrenceBE item);
        void CopyTo(IRecurrenceBE[] array, int index);
        bool Contains(IRecurrenceBE item);
        int IndexOf(IRecurrenceBE item);
        void Insert(int index, IRecurrenceBE item);
        bool Remove(IRecurrenceBE item);
    }
}
