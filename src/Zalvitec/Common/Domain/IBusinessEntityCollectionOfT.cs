namespace Zalvitec.Common.Domain
{
    using System.Collections.Generic;

    public interface IBusinessEntityCollection<T> : IBusinessEntityCollection, IEnumerable<T>
    {
        new T this[int index] { get; }
    }
}
