namespace Zalvitec.Interfaces
{
    /// <summary>
    /// A service the ixleVan service's managers start (Initialize) and stop (Reset).
    /// </summary>
    public interface IService
    {
        void Initialize();

        void Reset();
    }
}
