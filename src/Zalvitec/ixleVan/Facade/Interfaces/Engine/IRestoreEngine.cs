namespace Zalvitec.ixleVan.Facade.Interfaces.Engine
{
    /// <summary>
    /// An engine that restores a save point.
    /// </summary>
    public interface IRestoreEngine : IEngine
    {
    }
}
