namespace Zalvitec.ixleVan.Facade.Interfaces
{
    /// <summary>
    /// The configuration of a backed up physical machine (PhysConfig).
    /// </summary>
    public interface IPhysicalMachineConfig : IMachineConfig
    {
    }
}
