namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    /// <summary>
    /// A job template business entity over its own kind of template DTO.
    /// </summary>
    public interface IJobTemplateBE<T> : IJobTemplateBE
    {
        new T GetDTOCopy();
    }
}
