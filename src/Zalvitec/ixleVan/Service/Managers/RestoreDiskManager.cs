/*
 * Forwards restore disk calls to the injected service unchanged. These cover connecting by IP
 * address, reading the disk map and injecting packages.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Service.Managers.Interfaces;

using Zalvitec.ixleVan.Facade.Interfaces.Services;

namespace Zalvitec.ixleVan.Service.Managers
{
	internal class RestoreDiskManager :
		Manager<IRestoreDiskService, IRestoreDiskProvider>, IRestoreDiskManager
	{

		internal RestoreDiskManager(IRestoreDiskService restoreDiskService)
			: base(restoreDiskService)
		{
		}

		#region IManagerProvider Members

		public RestoreDiskConnectionDTO Connect(string ipAddres)
		{
			return Service.Connect(ipAddres);
		}

		/// <summary>
		/// Takes the connection record type that Connect returns; nothing here checks that it came
		/// from a prior call.
		/// </summary>
		public PhysicalDiskMapDTO GetDiskMap(RestoreDiskConnectionDTO connection)
		{
			return Service.GetDiskMap(connection);
		}

		public void InjectPackages(RestoreDiskConnectionDTO connection)
		{
			Service.InjectPackages(connection);
		}
		#endregion

	}

}
