using System;
using System.IO;
using Zalvitec.BET.Windows;
using Zalvitec.ixleVan.Client.Common.RepositoryHelpers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Shell;

namespace Zalvitec.ixleVan.Service.Managers
{
	/// <summary>
	/// Save points from legacy (.info) manifests: the .info file holds the legacy file's XML (LegacyFileDTO: the VM's
	/// .vmx text, its name, size, dates and file maps); its save point carries the VMWareLegacyConfig read from that
	/// .vmx, as SavePointDataManager reads a LegacySavePoint back.
	/// </summary>
	internal class LegacyRestoreManager :
		Manager<IRepositoryService, ILegacyRestoreProvider>, ILegacyRestoreManager
	{
		private readonly IRepositoryFactory _repositoryFactory;

		internal LegacyRestoreManager(IRepositoryFactory repositoryFactory)
		{
			_repositoryFactory = repositoryFactory;
		}

		#region ILegacyRestoreProvider Members

		public void RunLegacyRestore(RestoreSavePointDTO restoreSavePointDTO, bool powerOn, bool overWrite,
			EventHandler<LegacyRestoreArgs> taskProgress, EventHandler<LegacyRestoreArgs> subTaskProgress,
			EventHandler<LegacyRestoreArgs> taskFailed, EventHandler<LegacyRestoreArgs> taskExecuting)
		{
			// a legacy save point (UpdateLegacySavePoint) is restored by a restore job, as every other save point
			throw new NotSupportedException("Legacy save points are restored by restore jobs.");
		}

		public IVirtualMachineConfig GetLegacyConfigFromConfigFile(LegacyFileDTO legacyFileDTO)
		{
			return new VMWareLegacyConfig(legacyFileDTO);
		}

		public LegacyFileDTO GetLegacyFileDTO(string infoFile, string userName, string passWord, string domain)
		{
			// the file (\\host\share\folder\name.info) is read through the repository tools, as an entry of its folder's CIFS repository
			string fileName;
			RepositoryDTO folder = ManifestRepositoryFactory.CreateRepository(infoFile, string.IsNullOrEmpty(domain) ? userName : domain + "\\" + userName, passWord, out fileName);
			ITargetPath target = ((ITargetPathBuildable)_repositoryFactory.CreateRepository(folder)).BuildTargetPath();
			var read = new CommandMetadataRead(false) { TargetPath = target.BuildCommandParameter(), IsGlobal = true, GlobalFilename = fileName };
			read.EnvironmentVariables.AddRange(target.GetEnvironmentVariables());
			using (var shell = new WinShellAdapter())
			{
				return (LegacyFileDTO)new LegacyFileDTO().FromXml((string)shell.Execute(read));
			}
		}

		public SavePointDTO UpdateLegacySavePoint(string infoFile, string userName, string passWord, string domain)
		{
			LegacyFileDTO legacyFile = GetLegacyFileDTO(infoFile, userName, passWord, domain);
			var config = (VMWareLegacyConfig)GetLegacyConfigFromConfigFile(legacyFile);

			return new VirtualSavePointDTO(Guid.NewGuid())
			{
				SavePointTypeID = SavePointTypes.LegacySavePoint,
				ManifestFileDTO = legacyFile,
				VirtualMachineConfig = config,
				VMUUID = config.Uuid,
				VMPath = legacyFile.VmConfigPath ?? string.Empty,
				MachineName = legacyFile.VmName,
				FileName = Path.GetFileName(infoFile),
				InventorySourceName = legacyFile.VmSourceHost,
				InventorySourceType = legacyFile.InventorySourceType,
				SpaceSavingTechTypeID = legacyFile.SpaceSavingTechnologyType,
				StartTime = legacyFile.VmCreatedOn,
				EndTime = legacyFile.VmEndedOn,
				SizeInMbOriginal = (int)(legacyFile.VmSize >> 20),
				SizeInMbStored = (int)(legacyFile.VmSize >> 20),
			};
		}

		#endregion
	}
}
