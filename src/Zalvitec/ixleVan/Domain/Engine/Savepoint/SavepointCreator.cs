/*
 * Creates the savepoint for one backup task in a fixed sequence. It prepares, writes the savepoint
 * into the target repository, records it in the database, renames the source machine, and then
 * ends progress reporting. Preparation stamps the manifest time and picks the machine name that
 * every later step reads from _savepointVmName, so Create must run the steps in this order.
 * Subclasses change only the preparation step, which runs before anything is serialized.
 */
using System;
using Zalvitec.Logging;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Engine.Savepoint
{
	internal class SavepointCreator
	{
		protected SavepointInformation Info { get; private set; }

		private readonly IProgressable _parentTask;
		private Task _progressReporter;
		/// <summary>
		/// Null until PrepareForSavepointCreation runs; the repository savepoint, metadata file
		/// name, database record and source node all take this value.
		/// </summary>
		private string _savepointVmName;

		private readonly ISavePointFactory _savePointFactory;

		public SavepointCreator(IProgressable parentTask, SavepointInformation info, ISavePointFactory savepointFactory)
		{
			_parentTask = parentTask;
			Info = info;
			_savePointFactory = savepointFactory;
		}

		public void Create()
		{
			PrepareForSavepointCreation();
			CreateSavePointInRepository();
			CreateDbSavepoint();
			UpdateSourceVmName();
			ReportFinish();
		}

		protected virtual void PrepareForSavepointCreation()
		{
			InitializeProgressReporting();
			// The stamp is set before CreateSavePointInRepository serializes the manifest with
			// ToXml, so the written XML carries it.
			TimeStampTaskManifest();
			_savepointVmName = GetVmSavepointName();
		}

		private void InitializeProgressReporting()
		{
			_progressReporter = new StampMetadataTask(_parentTask, Info.TargetRepository.RepositoryName);
		}

		private void TimeStampTaskManifest()
		{
			Info.BackupJobTask.TaskManifest.DateTimeStamp = DateTime.Now;
		}

		private string GetVmSavepointName()
		{
			// Compressed chains in a repository that is not black-boxed keep the last savepoint's
			// machine name, so a renamed source still writes under the earlier name. In every
			// other case the current source VM name is used, or the physical machine name when
			// there is no VM.
			if (!Info.TargetRepository.IsBlackBoxed &&
			    (Info.BackupJobTask.TaskSpaceSavingTech == SpaceSavingTechnologyTypes.Compression ||
			     Info.BackupJobTask.TaskSpaceSavingTech == SpaceSavingTechnologyTypes.CompressionAndDeduplication) &&
			    Info.BackupJobTask != null &&
			    Info.BackupJobTask.LastSavePoint != null)
			{
				return Info.BackupJobTask.LastSavePoint.MachineName;
			}

			return Info.SourceVm != null ? Info.SourceVm.Name : Info.SourcePm.Name;
		}

		private void CreateSavePointInRepository()
		{
			// The two branches differ only in the configuration XML: the VM's configuration when
			// SourceVm is set, otherwise the physical machine's.
			if (Info.SourceVm != null)
			{
				Info.TargetRepository.CreateSavepoint(Info.BackupJobTask.ID, _savepointVmName, Info.BackupJobTask.StartedOn,
				                            Info.BackupJobTask.TaskManifest.ToXml(),
				                            Info.SourceVm.VMConfiguration.ToXml(),
				                            Info.BackupJobTask.TaskManifest.SpaceSavingTechnologyType, Info.FriendlyRepoFilePath);
			}
			else
			{
				Info.TargetRepository.CreateSavepoint(Info.BackupJobTask.ID, _savepointVmName, Info.BackupJobTask.StartedOn,
				                            Info.BackupJobTask.TaskManifest.ToXml(),
				                            Info.SourcePm.PMConfiguration.ToXml(),
				                            Info.BackupJobTask.TaskManifest.SpaceSavingTechnologyType, Info.FriendlyRepoFilePath);
			}
		}

		private void CreateDbSavepoint()
		{
			var metaDataFriendlyFileName = Info.TargetRepository.CreateMetaDataFriendlyFileName(_savepointVmName,
			                                                                                    Info.BackupJobTask.StartedOn,
			                                                                                    Info.BackupJobTask.
			                                                                                    	TaskManifest.
			                                                                                    	SpaceSavingTechnologyType);

			new DatabaseSavepoint(Info, _savepointVmName, metaDataFriendlyFileName, _savePointFactory).Create();
		}

		/// <summary>
		/// Writes the chosen name back onto the source node, so it matches the name the savepoint
		/// was stored under.
		/// </summary>
		private void UpdateSourceVmName()
		{
			if (Info.SourceVm != null)
				Info.SourceVm.Name = _savepointVmName;
			else
				Info.SourcePm.Name = _savepointVmName;
		}

		private void ReportFinish()
		{
			_progressReporter.Dispose();
		}
	}
}
