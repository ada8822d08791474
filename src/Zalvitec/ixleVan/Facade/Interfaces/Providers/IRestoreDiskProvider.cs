/*
 * Connect takes an IP address and returns a connection DTO, which GetDiskMap and InjectPackages
 * then take to read the disk map and push packages.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    using Zalvitec.ixleVan.Facade.DTO;

    public interface IRestoreDiskProvider
    {
        RestoreDiskConnectionDTO Connect(string ipAddres);
        PhysicalDiskMapDTO GetDiskMap(RestoreDiskConnectionDTO connection);
        void InjectPackages(RestoreDiskConnectionDTO connection);
    }
}
