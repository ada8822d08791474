/*
 * Exposes a restore-OS manager to the service layer by turning its connection and physical disk
 * map into DTOs. No connection object is kept between calls: Connect, GetDiskMap and
 * InjectPackages each open a fresh connection from an IP address, so any of them can be called
 * alone and in any order. Connect chains into InjectPackages, so connecting also pushes packages
 * to the target. Disposal releases nothing and only records that it happened.
 */
using Zalvitec.BET.Interfaces;
using Zalvitec.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.RestoreOS;
using Zalvitec.RestoreOS.Interfaces;

namespace Zalvitec.ixleVan.Service.Services
{
    public class RestoreDiskService : IRestoreDiskService, IRestoreDiskProvider, IService
    {
        private bool _isDisposed;

        private readonly IDependencyManagers _dependencyManagers;
        private readonly IInjectionService _injectionService;
        private readonly IRestoreOSManager _restoreOSManager;

        #region IService Members

        public void Initialize()
        {
        }

        public void Reset()
        {
        }

        #endregion

        protected IDependencyManagers DependencyManagers
        {
            get { return _dependencyManagers; }
        }

        protected IInjectionService InjectionService
        {
            get { return _injectionService; }
        }

        protected IRestoreOSManager RestoreOSManager
        {
            get { return _restoreOSManager; }
        }

        /// <summary>
        /// The injection service and dependency managers are only stored and exposed through the
        /// protected properties; every public method works through the restore-OS manager alone.
        /// </summary>
        public RestoreDiskService(IInjectionService injectionService, IDependencyManagers dependencyManagers, IRestoreOSManager restoreDiskManager)
        {
            _injectionService = injectionService;
            _dependencyManagers = dependencyManagers;

            _restoreOSManager = restoreDiskManager;
            _isDisposed = false;
        }

        public void Dispose()
        {
            Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag; a second call leaves the object as it was.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed == false)
            {
                
            }

            _isDisposed = true;
        }

        #region IRestoreDiskService Members

        /// <summary>
        /// One call reaches RestoreOSManager.Connect twice: once here and once inside
        /// InjectPackages, which reconnects from the DTO's IpAddress.
        /// </summary>
        public RestoreDiskConnectionDTO Connect(string ipAddress)
        {
            RestoreOSConnection conn = RestoreOSManager.Connect(ipAddress);
            RestoreDiskConnectionDTO dto = TranslateToDTO(conn);

            InjectPackages(dto);

            return dto;
        }

        public PhysicalDiskMapDTO GetDiskMap(RestoreDiskConnectionDTO connection)
        {
            // Only IpAddress is taken from the DTO; its AdapterContext and Version are not passed
            // back to the manager.
            RestoreOSConnection conn = RestoreOSManager.Connect(connection.IpAddress);
            PhysicalDiskMap map = RestoreOSManager.GetDiskMap(conn);
            return TranslateToDTO(map);
        }

        public void InjectPackages(RestoreDiskConnectionDTO connection)
        {
            RestoreOSConnection conn = RestoreOSManager.Connect(connection.IpAddress);
            RestoreOSManager.InjectPackages(conn);
        }

        #endregion

        /// <summary>
        /// Copies exactly three fields; anything else on the connection is not carried into the
        /// DTO.
        /// </summary>
        protected RestoreDiskConnectionDTO TranslateToDTO(RestoreOSConnection conn)
        {
            RestoreDiskConnectionDTO dto = new RestoreDiskConnectionDTO
                                               {
                                                   AdapterContext = conn.AdapterContext,
                                                   IpAddress = conn.IpAddress,
                                                   Version = conn.Version
                                               };

            return dto;
        }

        /// <summary>
        /// The map reaches the DTO as XML text, so anything ToXml leaves out cannot appear in the
        /// DTO.
        /// </summary>
        protected PhysicalDiskMapDTO TranslateToDTO(PhysicalDiskMap map)
        {
            string xml = map.ToXml();
            return PhysicalDiskMapDTO.Build(xml);
        }
    }
}
