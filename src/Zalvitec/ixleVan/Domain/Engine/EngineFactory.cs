/*
 * Chooses and builds the backup, restore and cataloging engines for a job task, passing each
 * engine the collaborators it needs. Every collaborator argument is a property of the Factory base
 * class, which resolves it from the Autofac container when the constructor call reads it. Backup
 * engines are picked in two steps: the public entry point maps the backup type to a full,
 * incremental or differential builder, and each builder then picks a physical, non-batch or
 * virtual-machine engine. The non-batch choice rests on IsNonBatchBackup, which reads the
 * operating system version of the host running this process.
 */
using System;
using System.Runtime.InteropServices;
using Autofac;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;

namespace Zalvitec.ixleVan.Domain.Engine
{
	internal class EngineFactory : Factory, IEngineFactory
	{
		public EngineFactory(IComponentContext ctx) : base(ctx)
		{
		}

		#region IEngineFactory Members

		public IEngine BuildBackupEngine(BackupTypes backupType, IBackupJobTaskBE task, Guid targetRepositoryId, IUserLogger logger)
		{
			// Returns null for any backup type other than Full and IncrementalOrDifferential, so
			// callers must check the result before using it.
			switch (backupType)
			{
				case BackupTypes.Full:
					return BuildFullBackupEngine(task, targetRepositoryId, logger);
				case BackupTypes.IncrementalOrDifferential:
					// Only a task whose BackupType is Differential gets a differential engine;
					// every other value, not just an incremental one, goes to the incremental
					// builder.
					return task.BackupType != SpaceSavingTechnologyTypes.Differential ? BuildIncrementalBackupEngine(task, targetRepositoryId, logger) : BuildDifferentialBackupEngine(task, targetRepositoryId, logger);
				default:
					return null;
			}
		}

		/// <summary>
		/// Always builds the ESX3 restore engine, whatever the task holds; the overload taking a
		/// save point checks the save point type first.
		/// </summary>
		public IVirtualRestoreEngine BuildRestoreEngine(IRestoreJobTaskBE task, IUserLogger logger)
		{
			return BuildESX3RestoreEngine(task, logger);
		}

		#region OSVERSIONINFOEX

		/// <summary>
		/// Sequential layout with the automatic character set makes this class match the native
		/// version record that GetVersionEx fills in through its [In, Out] parameter, so field
		/// order and sizes must not change; CSDVersion is marshalled as an inline buffer of 128
		/// characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class OSVERSIONINFOEX
		{
			// The OSVersionInfoSize field must be set to Marshal.SizeOf(this)
			public int OSVersionInfoSize;
			public int MajorVersion;
			public int MinorVersion;
			public int BuildNumber;
			public int PlatformId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string CSDVersion;
			public short ServicePackMajor;
			public short ServicePackMinor;
			public UInt16 SuiteMask;
			public byte ProductType;
			public byte Reserved;

			public OSVERSIONINFOEX()
			{
				// Filled from the marshalled size at construction, so callers do not have to set
				// it before the native call.
				OSVersionInfoSize = Marshal.SizeOf(this);
			}
			private void StopTheCompilerComplaining()
			{
				MajorVersion = 0;
				MinorVersion = 0;
				BuildNumber = 0;
				PlatformId = 0;
				CSDVersion = string.Empty;
				ServicePackMajor = 0;
				ServicePackMinor = 0;
				SuiteMask = 0;
				ProductType = 0;
				Reserved = 0;
			}
		}

		// Dll Import for GetVersionEx
		[DllImport("kernel32.dll", SetLastError = true, CharSet= System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool GetVersionEx([In, Out] OSVERSIONINFOEX osVersionInfoEx);		

		#endregion
		
		/// <summary>
		/// Always builds the Linux physical restore engine, handing it the task, the logger, and
		/// the adapter factory, restore OS manager and dependency managers resolved from the
		/// container.
		/// </summary>
		public IRestoreEngine BuildRestoreEngine(PhysicalSavePointDTO savepoint, IPhysicalRestoreJobTaskBE task, IUserLogger logger)
		{
			return new PmRestoreEngineLinux(task, logger, AdapterFactory, RestoreOSManager, DependencyManagers);
		}

		public IVirtualRestoreEngine BuildRestoreEngine(SavePointDTO savePoint, IRestoreJobTaskBE task, IUserLogger logger)
		{
			// A VMware save point throws NotSupportedException; ESX3 and every other type,
			// including values not named here, get the ESX3 restore engine.
			switch (savePoint.SavePointTypeID)
			{
				case SavePointTypes.VMware:
					throw new NotSupportedException();
				case SavePointTypes.ESX3:
					return BuildESX3RestoreEngine(task, logger);
				default:
					return BuildESX3RestoreEngine(task, logger);
			}
		}

		/// <summary>
		/// Virtual so a derived factory can substitute its own engine; the virtual-machine engine
		/// receives the snapshot name it is to catalog.
		/// </summary>
		public virtual ICatalogEngine BuildCatalogingEngine(IBackupJobTaskBE task, string snapshotName, IUserLogger userLogger)
		{
			return new VmCatalogEngine(task, snapshotName, RepositoryService, LockDescriptorFactory, TargetDeviceFactory, userLogger, AdapterFactory, DependencyManagers);
		}

        public virtual ICatalogEngine BuildCatalogingEngine(IPhysicalBackupJobTaskBE task, IUserLogger userLogger)
		{
			// The physical catalog engine takes the same parameter list as the virtual one, so an
			// empty string fills the snapshot name slot.
			return new PmCatalogEngine(task, "", RepositoryService, LockDescriptorFactory, TargetDeviceFactory, userLogger, AdapterFactory, DependencyManagers);
		}

		#endregion

		#region Builders

		protected virtual IEngine BuildFullBackupEngine(IBackupJobTaskBE task, Guid targetRepositoryId, IUserLogger logger)
		{
			// Physical tasks are checked first, so they get the physical engine, with the extra
			// physical data service, on every host; the OS version test only chooses between the
			// two virtual-machine variants.
			if (task is IPhysicalBackupJobTaskBE)
			{
				return new PmFullBackupEngine(task, targetRepositoryId, logger, 
                                              RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers,
												 PhysicalDataService);
			}
			// On a Win32NT host reporting version 5.2 or 6.2 the non-batch engine is used; any
			// other host gets the standard virtual-machine engine.
			if (IsNonBatchBackup())
			{
				Logger.Get().WriteDebug("EngineFactory::BuildFullBackupEngine-> OS Version is Win2k3");
				return new NonBatchFullBackupEngine(task, targetRepositoryId, logger, 
                                                   RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers);
			}
			return new VmFullBackupEngine(task, targetRepositoryId, logger, 
                                         RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers);
		}
		
		protected virtual IEngine BuildDifferentialBackupEngine(IBackupJobTaskBE task, Guid targetRepositoryId, IUserLogger logger)
		{
			// Same order as the full builder: physical task first, then the host OS check, then
			// the standard virtual-machine engine.
			if (task is IPhysicalBackupJobTaskBE)
			{
				return new PmDifferentialBackupEngine(task, targetRepositoryId, logger, 
                                                     RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers, PhysicalDataService);
			}
			if (IsNonBatchBackup())
			{
				Logger.Get().WriteDebug("EngineFactory::BuildDifferentialBackupEngine-> OS Version is Win2k3");
				return new NonBatchDifferentialBackupEngine(task, targetRepositoryId, logger, 
                                                           RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers);
			}

			return new VmDifferentialBackupEngine(task, targetRepositoryId, logger, 
                                                 RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers);
		}
		
		protected virtual IEngine BuildIncrementalBackupEngine(IBackupJobTaskBE task, Guid targetRepositoryId, IUserLogger logger)
		{
			if (task is IPhysicalBackupJobTaskBE)
			{
				return new PmIncrementalBackupEngine(task, targetRepositoryId, logger, 
                                                    RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers, PhysicalDataService);
			}
			if (IsNonBatchBackup())
			{
				Logger.Get().WriteDebug("EngineFactory::BuildIncrementalBackupEngine-> OS Version is Win2k3");
				return new NonBatchIncrementalBackupEngine(task, targetRepositoryId, logger, 
                                                          RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers);
			}
			return new VmIncrementalBackupEngine(task, targetRepositoryId, logger, 
                                                RepositoryFactory, SavePointFactory, DBTransactionManager, RepositoryFileCleanupData, TargetDeviceFactory, AdapterFactory, SystemLogger, LicenseService, InventoryService, DependencyManagers);
		}
		
		private IVirtualRestoreEngine BuildESX3RestoreEngine(IRestoreJobTaskBE task, IUserLogger logger)
		{
			// Private, so a derived factory cannot replace the restore engine the way it can
			// override the protected virtual backup builders.
			return new Esx3xRestoreEngine(task, logger, 
                                         RepositoryFactory, RepositoryData, TargetPathFactory, TargetDeviceFactory, AdapterFactory, DependencyManagers);
		}



		#endregion

		public static bool IsNonBatchBackup()
		{
			// Starts false, so any non-NT platform and every NT version other than 5.2 and 6.2
			// report false; for example 6.1 gives false and 6.2 gives true.
			bool result = false;
			// Get the Operating System infortmation
			OperatingSystem myOperatingSystem = Environment.OSVersion;
			// Get version info from the Operating System
			Version myOsVersion = myOperatingSystem.Version;

			// Check provided Operating System
			if (myOperatingSystem.Platform == PlatformID.Win32NT)
			{
				if (myOsVersion.Major == 5 && myOsVersion.Minor == 2)
				{
					// This is the case is the OS is Windows 2003					
					result = true;
				}
				if (myOsVersion.Major == 6 && myOsVersion.Minor == 2)
				{
					// This is the case is the OS is Windows 2012					
					result = true;
				}				
			}

			return result;
		}
	}
}
