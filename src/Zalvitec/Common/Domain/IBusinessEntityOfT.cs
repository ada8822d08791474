namespace Zalvitec.Common.Domain
{
    public interface IBusinessEntity<T> : IBusinessEntity
    {
        void Save();
        void MarkToBeDeleted();

        T GetDTOCopy();
    }
}
