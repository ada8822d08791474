/*
 * Builds recurrence entities and collections from a RecurrenceDTO; updating takes the entity by
 * ref, so the caller's variable may be replaced.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Scheduling
{
    using Zalvitec.ixleVan.Facade.Scheduling;

    public interface IScheduleFactory
    {
        IRecurrenceBE CreateRecurrenceEntity(RecurrenceDTO dto);
        bool UpdateRecurrenceEntity(RecurrenceDTO dto, ref IRecurrenceBE entity);
        IRecurrenceBECollection CreateRecurrenceCollection(RecurrenceDTO lists);
    }
}
