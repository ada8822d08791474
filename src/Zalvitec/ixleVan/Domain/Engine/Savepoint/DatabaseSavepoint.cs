/*
 * Builds the database record for a finished backup savepoint and saves it through the savepoint
 * factory. Create puts together a virtual or physical DTO from the shared SavepointInformation. It
 * then fills in sizes summed from the task manifest's file maps and the root savepoint link, saves
 * the record, and stores the saved ID on the backup job task. The machine name and metadata file
 * name are fixed by the caller before construction.
 */
using System;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Engine.Savepoint
{
	internal class DatabaseSavepoint
	{
		protected SavepointInformation Info { get; private set; }
		protected string VmName { get; private set; }

		private readonly string _metadataFileName;

		private readonly ISavePointFactory _savePointFactory;

		public DatabaseSavepoint(SavepointInformation savepointInfo, string savepointVmName, string metadataFileName, ISavePointFactory savepointFactory)
		{
			Info = savepointInfo;
			VmName = savepointVmName;
			_metadataFileName = metadataFileName;
			_savePointFactory = savepointFactory;
		}

		/// <summary>
		/// The order matters: SaveToDb replaces the DTO's freshly generated ID with the saved
		/// entity's ID, so SavePointId must be read only after the save.
		/// </summary>
		public void Create()
		{
			var savePoint = CreateSavePointDto();
			SetSavePointSizes(savePoint);
			savePoint.RootSavePointID = GetSavePointRootSavePointId();
			savePoint.SaveToDb(_savePointFactory);

			Info.BackupJobTask.SavePointId = savePoint.ID;
		}

		private SavePointDTO CreateSavePointDto()
		{
			var id = Guid.NewGuid();
			// A non-null SourceVm selects the virtual record; otherwise SourcePm is read, so it
			// must be set.
			var savePoint = Info.SourceVm != null 
				? (SavePointDTO)CreateVirtualSavePointDto(id) 
				: CreatePhysicalSavePointDto(id);

			savePoint.StartTime = Info.BackupJobTask.StartedOn;
			// EndTime is the local clock at the moment this record is built.
			savePoint.EndTime = DateTime.Now;
			savePoint.SourceBackUpTaskID = null;
			savePoint.RepositoryID = Info.TargetRepository.ID;
			savePoint.SpaceSavingTechTypeID = Info.BackupJobTask.TaskManifest.SpaceSavingTechnologyType;
			savePoint.FileName = _metadataFileName;
			savePoint.ManifestFileDTO = Info.BackupJobTask.TaskManifest.GetDTOCopy();
			savePoint.MachineName = VmName;

			return savePoint;
		}

		private SavePointDTO CreatePhysicalSavePointDto(Guid id)
		{
			var savePoint = new PhysicalSavePointDTO(id);
			savePoint.InventorySourceConnectionID = Info.SourcePm.ConnectionId;
			savePoint.InventorySourceName = Info.SourcePm.Name;
			savePoint.InventorySourceType = InventorySourceTypes.PhysicalMachine;

			savePoint.PMUUID = Info.SourcePm.UUID;
			savePoint.PhysicalMachineConfig = Info.SourcePm.PMConfiguration;

			return savePoint;
		}

		private SavePointDTO CreateVirtualSavePointDto(Guid id)
		{
			var savePoint = new VirtualSavePointDTO(id);
			savePoint.VMUUID = Info.SourceVm.UUID;
			savePoint.VMPath = Info.SourceVm.VMPathName;
			savePoint.InventorySourceConnectionID = Info.SourceVm.PreferredConnection.ID;
			savePoint.InventorySourceName = Info.SourceVm.ParentHostSystemNodeBE.Name;
			savePoint.VirtualMachineConfig = Info.SourceVm.VMConfiguration;
			
			// Any connection type other than a direct host connection is recorded as a virtual
			// center source.
			savePoint.InventorySourceType = Info.SourceVm.PreferredConnection is Zalvitec.Common.DTO.Authorization.Vmware.HostConnectionDTO
			                                	? InventorySourceTypes.Host
			                                	: InventorySourceTypes.VirtualCenter;

			return savePoint;
		}

		private void SetSavePointSizes(SavePointDTO savePoint)
		{
			var sizes = CalculateSizes();
			savePoint.SizeInMbStored = sizes.Stored;
			savePoint.SizeInMbOriginal = sizes.Original;
		}

		/// <summary>
		/// Sums output (stored) and original byte counts over all file maps; a manifest with no
		/// file maps yields zero for both.
		/// </summary>
		private SavepointSizeInMb CalculateSizes()
		{
			var stored = new SavepointSizeInMb();

			long compressedSize = 0;
			long originalSize = 0;

			foreach (var fileMap in Info.BackupJobTask.TaskManifest.FileMaps)
			{
				compressedSize += fileMap.OutputSizeInBytes;
				originalSize += fileMap.OriginalSizeInBytes;
			}

			stored.Stored = ConvertSizeToMb(compressedSize);
			stored.Original = ConvertSizeToMb(originalSize);

			return stored;
		}

		/// <summary>
		/// Integer division truncates twice: 5,767,168 bytes gives 5,632 KB and then 5 MB, so
		/// anything under 1 MB reports 0. Convert.ToInt32 throws OverflowException once the MB
		/// count exceeds int.MaxValue.
		/// </summary>
		private static int ConvertSizeToMb(long fromBytes)
		{
			return Convert.ToInt32((fromBytes / 1024) / 1024);
		}

		/// <summary>
		/// With any space-saving technology the new savepoint is chained to the task's last
		/// savepoint as its root; with None it gets no root.
		/// </summary>
		private Guid? GetSavePointRootSavePointId()
		{
			if (Info.BackupJobTask.TaskSpaceSavingTech != SpaceSavingTechnologyTypes.None)
			{
				return Info.BackupJobTask.LastSavePoint.ID;
			}
			return null;
		}

		private struct SavepointSizeInMb
		{
			public int Stored;
			public int Original;
		}
	}
}
