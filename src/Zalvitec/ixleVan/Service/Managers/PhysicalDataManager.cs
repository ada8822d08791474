using System.Collections.Generic;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.ixleVan.Service.Managers
{
	internal class PhysicalDataManager :
		Manager<IPhysicalDataService, IPhysicalDataProvider>, IPhysicalDataManager
	{
		public PhysicalDataManager(IPhysicalDataService service)
			: base(service)
		{
		}

		public void InjectInstallerAndRun(WebServiceConnectionDTO targetConnection, string installPath)
		{
			Service.InjectInstallerAndRun(targetConnection, installPath);
		}

		public bool IsPhysicalAgentInstalled(WebServiceConnectionDTO targetConnection)
		{
			return Service.IsPhysicalAgentInstalled(targetConnection);
		}

		public bool IsPhysicalAgentStarted(WebServiceConnectionDTO targetConnection)
		{
			return Service.IsPhysicalAgentStarted(targetConnection);
		}

		public bool TestConnection(PhysicalMachineConnectionDTO dto)
		{
			return Service.TestConnection(dto);
		}

		public string GetVersion(PhysicalMachineConnectionDTO dto)
		{
			return Service.GetVersion(dto);
		}

		public string GetPhysicalMachineId(PhysicalMachineConnectionDTO dto)
		{
			return Service.GetPhysicalMachineId(dto);
		}

		public string GetInstallPath(PhysicalMachineConnectionDTO dto)
		{
			return Service.GetInstallPath(dto);
		}

		public Dictionary<int, DiskInformation> GetDisks(PhysicalMachineConnectionDTO dto)
		{
			return Service.GetDisks(dto);
		}

		public bool IsIdle(PhysicalMachineConnectionDTO dto)
		{
			return Service.IsIdle(dto);
		}

		public string GetPhysicalAgentPath(WebServiceConnectionDTO targetConnection)
		{
			return Service.GetPhysicalAgentPath(targetConnection);
		}

		public void AddPhysicalConnection(WebServiceConnectionDTO targetConnection)
		{
			Service.AddPhysicalConnection(targetConnection);
		}

		public void UninstallAgent(WebServiceConnectionDTO targetConnection)
		{
			Service.UninstallAgent(targetConnection);
		}

		public bool CanUninstallAgent(WebServiceConnectionDTO targetConnection)
		{
			return Service.CanUninstallAgent(targetConnection);
		}

		public bool CanUninstallAgent(PhysicalMachineConnectionDTO targetConnection)
		{
			return Service.CanUninstallAgent(targetConnection);
		}

		public string GetOsVersion(WebServiceConnectionDTO targetConnection)
		{
			return Service.GetOsVersion(targetConnection);
		}

		public bool IsOsSupported(WebServiceConnectionDTO targetConnection)
		{
			return Service.IsOsSupported(targetConnection);
		}

		public string GetOsDescription(WebServiceConnectionDTO targetConnection)
		{
			return Service.GetOsDescription(targetConnection);
		}

		public void SetPhysicalPort(PhysicalMachineConnectionDTO dto)
		{
			Service.SetPhysicalPort(dto);
		}

		public bool PingPhysicalMachine(PhysicalMachineConnectionDTO dto)
		{
			return Service.PingPhysicalMachine(dto);
		}

		public bool CanLogonPhysicalMachine(WebServiceConnectionDTO dto)
		{
			return Service.CanLogonPhysicalMachine(dto);
		}

		public bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO dto)
		{
			return Service.IsBackingUpPhysicalMachine(dto);
		}

		public bool IsBackingUpPhysicalMachine(string host)
		{
			return Service.IsBackingUpPhysicalMachine(host);
		}

		public bool StartPhysicalService(PhysicalMachineConnectionDTO dto)
		{
			return Service.StartPhysicalService(dto);
		}

		public ICommandAdapter CreateCommandAdapter(PhysicalMachineConnectionDTO dto)
		{
			return Service.CreateCommandAdapter(dto);
		}
	}
}
