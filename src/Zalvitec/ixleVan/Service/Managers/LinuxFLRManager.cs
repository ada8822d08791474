/*
 * Forwards Linux file-level restore calls to the injected service without changing arguments or
 * results. These cover licensing, appliance setup, tool injection, mounting and unmounting.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Service.Managers.Interfaces;

namespace Zalvitec.ixleVan.Service.Managers
{
	internal class LinuxFLRManager :
		Manager<ILinuxFLRService, ILinuxFLRProvider>, ILinuxFLRManager
	{

		internal LinuxFLRManager(ILinuxFLRService service)
			: base(service)
		{
		}

		#region ILinuxFLRProvider Members

		/// <summary>
		/// Returns the service's answer directly; nothing here caches it, so each call asks again.
		/// </summary>
		public bool IsLicensed()
		{
			return Service.IsLicensed();
		}




		public void SetLinuxVirtualApplianceInfo(ConfigOptionsLinuxFLRDTO dto)
		{
			Service.SetLinuxVirtualApplianceInfo(dto);
		}

		public void InjectToolsToVirtualAppliance(ConfigOptionsLinuxFLRDTO dto)
		{
			Service.InjectToolsToVirtualAppliance(dto);
		}

		public string GetVirtualApplianceSharePath()
		{
			return Service.GetVirtualApplianceSharePath();
		}

		/// <summary>
		/// The two string arrays and the repository credentials go to the service as given; no
		/// length match or null check happens here.
		/// </summary>
		public void Mount(string[] varFileUuid, string[] varFilePath, RepositoryDTO repo, string repoPassword)
		{
			Service.Mount(varFileUuid, varFilePath, repo, repoPassword);
		}

		public void UnmountAll()
		{
			Service.UnmountAll();
		}
		
		public VirtualApplianceDTO GetLinuxFLRVirtualAppliance()
		{
			return Service.GetLinuxFLRVirtualAppliance();
		}
		#endregion
	}

}
