/*
 * Entity that raises property-change notifications and exposes its ID, its DTOState and flags for
 * being active, dirty or persisted.
 */
namespace Zalvitec.Common.Domain
{
    using System.ComponentModel;
    using Zalvitec.Common.DTO;

    public interface IBusinessEntity : INotifyPropertyChanged
    {
        DTOState ChangeState { get; }
        bool IsActive { get; }
        bool IsDirty { get; }
        bool IsPersisted { get; }
        
        System.Guid ID { get; }
    }
}
