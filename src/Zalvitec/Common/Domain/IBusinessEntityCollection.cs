/*
 * Bindable entity list that can look up a member by its Guid.
 */
namespace Zalvitec.Common.Domain
{
    using System.ComponentModel;
    using System;

    public interface IBusinessEntityCollection : IBindingList
    {
        IBusinessEntity GetEntityByGuid(System.Guid entityGUID);
    }
}
