DELIMITER GO
GO
USE `ixleVanPro`
GO
CREATE TABLE `Catalog` (
  `SavePointId` CHAR(36) NOT NULL,
  `DiskVarId` CHAR(36) NOT NULL,
  `PartitionIndex` INT NOT NULL,
  `CatalogId` CHAR(36) NULL,
  `Messages` TEXT NULL,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`SavePointId`, `DiskVarId`, `PartitionIndex`)
) ENGINE=InnoDB
GO
CREATE TABLE `BackupTemplateTask` (
  `BackupTemplateTaskId` CHAR(36) NOT NULL,
  `TemplateVersionId` CHAR(36) NULL,
  `InventorySourceConnectionId` CHAR(36) NULL,
  `InventoryNodeVirtualizationObjectId` TEXT NULL,
  `InventoryNodeName` TEXT NULL,
  `RepositoryId` CHAR(36) NULL,
  `BackupGroupId` CHAR(36) NULL,
  PRIMARY KEY (`BackupTemplateTaskId`)
) ENGINE=InnoDB
GO
CREATE TABLE `BackupGroupMembers` (
  `BackupGroupMemberId` CHAR(36) NOT NULL,
  `BackupGroupId` CHAR(36) NULL,
  `NodeName` TEXT NULL,
  `InventorySourceConnectionId` CHAR(36) NULL,
  `InventoryNodeVirtualizationObjectId` TEXT NULL,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`BackupGroupMemberId`)
) ENGINE=InnoDB
GO
CREATE TABLE `TemplateVersion` (
  `TemplateVersionId` CHAR(36) NOT NULL,
  `TemplateId` CHAR(36) NULL,
  `Name` TEXT NULL,
  `Description` TEXT NULL,
  `IsCurrent` TINYINT(1) NOT NULL DEFAULT 0,
  `CreatedDate` DATETIME(3) NULL,
  PRIMARY KEY (`TemplateVersionId`)
) ENGINE=InnoDB
GO
CREATE TABLE `Template` (
  `TemplateId` CHAR(36) NOT NULL,
  `IsEnabled` TINYINT(1) NOT NULL DEFAULT 0,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`TemplateId`)
) ENGINE=InnoDB
GO
CREATE TABLE `TemplateTransports` (
  `TemplateVersionId` CHAR(36) NOT NULL,
  `TransportTypeId` TINYINT UNSIGNED NOT NULL,
  `Rank` INT NULL,
  PRIMARY KEY (`TemplateVersionId`, `TransportTypeId`)
) ENGINE=InnoDB
GO
CREATE TABLE `LicenseFeatureHost` (
  `LicenseFeatureHostId` INT NOT NULL AUTO_INCREMENT,
  `FeatureName` TEXT NULL,
  `Host` TEXT NULL,
  `CpusUsed` LONGBLOB NULL,
  PRIMARY KEY (`LicenseFeatureHostId`)
) ENGINE=InnoDB
GO
CREATE TABLE `LicenseFile` (
  `LicenseFileId` CHAR(36) NOT NULL,
  `LicenseFile` TEXT NULL,
  `ImportedOn` DATETIME(3) NULL,
  PRIMARY KEY (`LicenseFileId`)
) ENGINE=InnoDB
GO
CREATE TABLE `Job` (
  `JobId` CHAR(36) NOT NULL,
  `TemplateVersionId` CHAR(36) NULL,
  `JobStateId` TINYINT UNSIGNED NULL,
  `JobStatusId` TINYINT UNSIGNED NULL,
  `JobTypeId` TINYINT UNSIGNED NULL,
  `StartTime` DATETIME(3) NULL,
  `EndTime` DATETIME(3) NULL,
  `Error` TEXT NULL,
  PRIMARY KEY (`JobId`)
) ENGINE=InnoDB
GO
CREATE TABLE `DeviceMapping` (
  `DeviceMappingId` CHAR(36) NOT NULL,
  `DeviceMappingTypeId` TINYINT UNSIGNED NULL,
  `SourceDevice` TEXT NULL,
  `SourceDeviceName` TEXT NULL,
  `TargetDevice` TEXT NULL,
  `TargetDeviceName` TEXT NULL,
  `DeviceIdentifier` TEXT NULL,
  PRIMARY KEY (`DeviceMappingId`)
) ENGINE=InnoDB
GO
CREATE TABLE `ConfigurationOption` (
  `ConfigurationOptionId` INT NOT NULL AUTO_INCREMENT,
  `Name` TEXT NULL,
  `Value` TEXT NULL,
  PRIMARY KEY (`ConfigurationOptionId`)
) ENGINE=InnoDB
GO
CREATE TABLE `VirtualApplianceConnections` (
  `VirtualApplianceId` CHAR(36) NOT NULL,
  `HostName` TEXT NULL,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  KEY (`VirtualApplianceId`)
) ENGINE=InnoDB
GO
CREATE TABLE `VirtualAppliance` (
  `VirtualApplianceId` CHAR(36) NOT NULL,
  `VirtualApplianceUUID` VARCHAR(255) NULL,
  `Name` TEXT NULL,
  `ShellUser` TEXT NULL,
  `ShellPassword` LONGBLOB NULL,
  `RootPassword` LONGBLOB NULL,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  `IPAddressOverride` TEXT NULL,
  `ClusterDefault` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`VirtualApplianceId`)
) ENGINE=InnoDB
GO
CREATE TABLE `TransportTypes` (
  `TransportTypeId` TINYINT UNSIGNED NOT NULL,
  `Name` VARCHAR(255) NULL,
  `Rank` INT NULL,
  PRIMARY KEY (`TransportTypeId`)
) ENGINE=InnoDB
GO
CREATE TABLE `SavePointType` (
  `SavePointTypeId` TINYINT UNSIGNED NOT NULL,
  `SavePointType` TEXT NULL,
  PRIMARY KEY (`SavePointTypeId`)
) ENGINE=InnoDB
GO
CREATE TABLE `SavePoint` (
  `SavePointId` CHAR(36) NOT NULL,
  `RootSavePointId` CHAR(36) NULL,
  `RepositoryId` CHAR(36) NULL,
  `TaskId` CHAR(36) NULL,
  `SpaceSavingTypeId` TINYINT UNSIGNED NULL,
  `VmUuid` VARCHAR(255) NULL,
  `VmPath` TEXT NULL,
  `VmName` TEXT NULL,
  `StartTime` DATETIME(3) NULL,
  `EndTime` DATETIME(3) NULL,
  `SizeInMbOriginal` INT NULL,
  `SizeInMbStored` INT NULL,
  `InventorySourceConnectionId` CHAR(36) NULL,
  `InventorySourceConnectionHostAddress` TEXT NULL,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  `SavePointTypeId` TINYINT UNSIGNED NULL,
  `FileName` TEXT NULL,
  `OriginalSavePointId` CHAR(36) NULL,
  `InventoryConnectionType` TINYINT UNSIGNED NULL,
  PRIMARY KEY (`SavePointId`)
) ENGINE=InnoDB
GO
CREATE TABLE `Repository` (
  `RepositoryId` CHAR(36) NOT NULL,
  `RepositoryTypeId` TINYINT UNSIGNED NULL,
  `DisplayName` TEXT NULL,
  `Description` TEXT NULL,
  `Address` TEXT NULL,
  `TargetDirectory` TEXT NULL,
  `UserName` TEXT NULL,
  `Password` LONGBLOB NULL,
  `CreatedDate` DATETIME(3) NULL,
  `UpdatedDate` DATETIME(3) NULL,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  `OriginalRepositoryId` CHAR(36) NULL,
  `EncryptionKey` LONGBLOB NULL,
  PRIMARY KEY (`RepositoryId`)
) ENGINE=InnoDB
GO
CREATE TABLE `DiskMount` (
  `DiskMountId` CHAR(36) NOT NULL,
  `AliveTime` DATETIME(3) NULL,
  `Port` TEXT NULL,
  `Address` TEXT NULL,
  `StubFileName` TEXT NULL,
  `BaseFlatFileName` TEXT NULL,
  `ConnectionVersion` TEXT NULL,
  `MoRef` TEXT NULL,
  `SnapshotName` TEXT NULL,
  `TransportMethod` INT NULL,
  `VixTmpDir` TEXT NULL,
  `VixTimeoutInSeconds` INT NULL,
  `Username` TEXT NULL,
  `Password` LONGBLOB NULL,
  `DeviceCommandParameter` TEXT NULL,
  `TargetTypeId` TINYINT UNSIGNED NULL,
  `VirtualApplianceUuid` VARCHAR(255) NULL,
  PRIMARY KEY (`DiskMountId`)
) ENGINE=InnoDB
GO
CREATE TABLE `EmailAddress` (
  `EmailAddressId` CHAR(36) NOT NULL,
  `Name` TEXT NULL,
  `EmailAddress` TEXT NULL,
  PRIMARY KEY (`EmailAddressId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RestoreTask` (
  `TaskId` CHAR(36) NOT NULL,
  `SavePointId` CHAR(36) NULL,
  `InventorySourceConnectionId` CHAR(36) NULL,
  `RestoreType` TINYINT UNSIGNED NULL,
  PRIMARY KEY (`TaskId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RepositorySFTP` (
  `RepositoryId` CHAR(36) NOT NULL,
  `Port` INT NULL,
  `TimeOut` INT NULL,
  PRIMARY KEY (`RepositoryId`)
) ENGINE=InnoDB
GO
CREATE TABLE `InventorySourceConnection` (
  `InventorySourceConnectionId` CHAR(36) NOT NULL,
  `InventorySourceConnectionTypeId` TINYINT UNSIGNED NULL,
  `Address` TEXT NULL,
  `ApiUserName` TEXT NULL,
  `ApiPassword` LONGBLOB NULL,
  `ApiPort` INT NULL,
  `SshUserName` TEXT NULL,
  `SshPassword` LONGBLOB NULL,
  `SshPort` INT NULL,
  `RootPassword` LONGBLOB NULL,
  `CreatedDate` DATETIME(3) NULL,
  `UpdatedDate` DATETIME(3) NULL,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  `AgentInstallDir` TEXT NULL,
  PRIMARY KEY (`InventorySourceConnectionId`)
) ENGINE=InnoDB
GO
CREATE TABLE `JobSearchTemplate` (
  `JobSearchTemplateId` CHAR(36) NOT NULL,
  `Name` TEXT NULL,
  `JobSearchTemplateTypeId` TINYINT UNSIGNED NULL,
  `JobTypeId` TINYINT UNSIGNED NULL,
  `JobStatusId` TINYINT UNSIGNED NULL,
  `TaskStatusId` TINYINT UNSIGNED NULL,
  `FromDate` DATETIME(3) NULL,
  `ToDate` DATETIME(3) NULL,
  `InventorySourceConnectionId` CHAR(36) NULL,
  `VirtualMachineName` TEXT NULL,
  `RepositoryId` CHAR(36) NULL,
  PRIMARY KEY (`JobSearchTemplateId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RestoreTemplateTask` (
  `RestoreTemplateTaskId` CHAR(36) NOT NULL,
  `TemplateVersionId` CHAR(36) NULL,
  `SavePointId` CHAR(36) NULL,
  `InventorySourceConnectionId` CHAR(36) NULL,
  `DestinationPrimaryDatastoreVirtualizationObjectId` TEXT NULL,
  `DestinationPrimaryDatastoreName` TEXT NULL,
  `RestoreAsVmName` TEXT NULL,
  `TargetHostVirtualizationObjectId` TEXT NULL,
  `TargetHostName` TEXT NULL,
  PRIMARY KEY (`RestoreTemplateTaskId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RestoreTemplate` (
  `TemplateVersionId` CHAR(36) NOT NULL,
  `PowerOnAfterRestoreFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `OverwriteVMFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `OverwriteDiskFilesFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `UpdateVMNotesFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `PerformNetworkRestoreOnFailureFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `UseAdvancedTransport` TINYINT(1) NOT NULL DEFAULT 0,
  `AutoSelectTransport` TINYINT(1) NOT NULL DEFAULT 0,
  `UseSSLforLAN` TINYINT(1) NOT NULL DEFAULT 0,
  `RunLocal` TINYINT(1) NOT NULL DEFAULT 0,
  `RestoreType` TINYINT UNSIGNED NULL,
  PRIMARY KEY (`TemplateVersionId`)
) ENGINE=InnoDB
GO
CREATE TABLE `Task` (
  `TaskId` CHAR(36) NOT NULL,
  `JobId` CHAR(36) NULL,
  `TaskStateId` TINYINT UNSIGNED NULL,
  `TaskStatusId` TINYINT UNSIGNED NULL,
  `TaskTypeId` TINYINT UNSIGNED NULL,
  `VmUuid` VARCHAR(255) NULL,
  `VmName` TEXT NULL,
  `StartTime` DATETIME(3) NULL,
  `EndTime` DATETIME(3) NULL,
  `Error` TEXT NULL,
  `FiberToLanFailover` TINYINT(1) NOT NULL DEFAULT 0,
  `TransportTypeId` TINYINT UNSIGNED NULL,
  `VirtualApplianceId` CHAR(36) NULL,
  `BytesRead` DECIMAL(28,4) NULL,
  `BytesWritten` DECIMAL(28,4) NULL,
  PRIMARY KEY (`TaskId`)
) ENGINE=InnoDB
GO
CREATE TABLE `SavePointXml` (
  `SavePointId` CHAR(36) NOT NULL,
  `ManifestXml` TEXT NULL,
  `VMConfigurationXml` TEXT NULL,
  PRIMARY KEY (`SavePointId`)
) ENGINE=InnoDB
GO
CREATE TABLE `VmExclusion` (
  `VmExclusionId` CHAR(36) NOT NULL,
  `TemplateVersionId` CHAR(36) NULL,
  `VmUuid` VARCHAR(255) NULL,
  `VmName` TEXT NULL,
  PRIMARY KEY (`VmExclusionId`)
) ENGINE=InnoDB
GO
CREATE TABLE `VmIncludedDisk` (
  `VmSkippedDiskId` CHAR(36) NOT NULL,
  `TemplateVersionId` CHAR(36) NULL,
  `DiskAddress` TEXT NULL,
  PRIMARY KEY (`VmSkippedDiskId`)
) ENGINE=InnoDB
GO
CREATE TABLE `VmDeviceMapping` (
  `VmDeviceMappingId` CHAR(36) NOT NULL,
  `RestoreTemplateTaskId` CHAR(36) NULL,
  `DeviceMappingTypeId` TINYINT UNSIGNED NULL,
  `FromDevice` TEXT NULL,
  `ToDevice` TEXT NULL,
  `ToDeviceName` TEXT NULL,
  PRIMARY KEY (`VmDeviceMappingId`)
) ENGINE=InnoDB
GO
CREATE TABLE `License` (
  `ProductName` VARCHAR(255) NOT NULL,
  `LicenseInfo` LONGBLOB NULL,
  PRIMARY KEY (`ProductName`)
) ENGINE=InnoDB
GO
CREATE TABLE `Notification` (
  `NotificationId` CHAR(36) NOT NULL,
  `TemplateVersionId` CHAR(36) NULL,
  `EmailAddress` TEXT NULL,
  PRIMARY KEY (`NotificationId`)
) ENGINE=InnoDB
GO
CREATE TABLE `Recurrence` (
  `TemplateVersionId` CHAR(36) NOT NULL,
  `StartTime` DATETIME(3) NULL,
  `DayOfMonth` TINYINT UNSIGNED NULL,
  `DaysOfWeek` TINYINT UNSIGNED NULL,
  `Frequency` TINYINT UNSIGNED NULL,
  `Interval` INT NULL,
  `MonthOfYear` TINYINT UNSIGNED NULL,
  `OccurenceOfDayInMonth` TINYINT UNSIGNED NULL,
  `ScheduleType` TINYINT(1) NOT NULL DEFAULT 0,
  `RangeEndDate` DATETIME(3) NULL,
  `RangeLimit` TINYINT UNSIGNED NULL,
  `RangeMaxOccurrences` INT NULL,
  `RangeStartDate` DATETIME(3) NULL,
  `IntervalDay` INT NULL,
  `IntervalHour` INT NULL,
  `IntervalMinute` INT NULL,
  PRIMARY KEY (`TemplateVersionId`)
) ENGINE=InnoDB
GO
CREATE TABLE `BackupTemplate` (
  `TemplateVersionId` CHAR(36) NOT NULL,
  `SpaceSavingTypeId` TINYINT UNSIGNED NULL,
  `RetentionPolicyNumberOfSavePoints` INT NULL,
  `SpaceSavingCountThreshold` INT NULL,
  `SpaceSavingPercentSizeThreshold` INT NULL,
  `BackupOnlyIfPoweredOnFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `CheckFreeSpaceOnDestinationFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `UseCompressionFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `UpdateVMNotesFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `EnableGuestQuiescingFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `ForceFullOnNextRun` TINYINT(1) NOT NULL DEFAULT 0,
  `PerformNetworkBackupOnFailureFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `UseAdvancedTransport` TINYINT(1) NOT NULL DEFAULT 0,
  `EnableActiveBlockTracking` TINYINT(1) NOT NULL DEFAULT 0,
  `UseCatalogFlag` TINYINT(1) NOT NULL DEFAULT 0,
  `AutoSelectTransport` TINYINT(1) NOT NULL DEFAULT 0,
  `UseSSLforLAN` TINYINT(1) NOT NULL DEFAULT 0,
  `RunLocal` TINYINT(1) NOT NULL DEFAULT 0,
  `VSSLogTruncate` TINYINT(1) NOT NULL DEFAULT 0,
  `VSSAppQuiescing` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`TemplateVersionId`)
) ENGINE=InnoDB
GO
CREATE TABLE `BackupGroup` (
  `BackupGroupId` CHAR(36) NOT NULL,
  `BackupGroupName` TEXT NULL,
  `IsDeleted` TINYINT(1) NOT NULL DEFAULT 0,
  `PhysicalGroup` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`BackupGroupId`)
) ENGINE=InnoDB
GO
CREATE TABLE `BackupTask` (
  `TaskId` CHAR(36) NOT NULL,
  `InventorySourceConnectionId` CHAR(36) NULL,
  `RepositoryId` CHAR(36) NULL,
  `SavePointId` CHAR(36) NULL,
  PRIMARY KEY (`TaskId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RepositoryFileCleanup` (
  `RepositoryFileCleanupId` CHAR(36) NOT NULL,
  `RepositoryId` CHAR(36) NULL,
  `RelativePath` TEXT NULL,
  `FileGuid` VARCHAR(255) NULL,
  PRIMARY KEY (`RepositoryFileCleanupId`)
) ENGINE=InnoDB
GO
CREATE TABLE `ReportTemplate` (
  `ReportTemplateId` CHAR(36) NOT NULL,
  `ReportTemplateXml` TEXT NULL,
  PRIMARY KEY (`ReportTemplateId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RepositoryCIFS` (
  `RepositoryId` CHAR(36) NOT NULL,
  `ShareName` TEXT NULL,
  `LoginDomainName` TEXT NULL,
  PRIMARY KEY (`RepositoryId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RepositoryDDBoost` (
  `RepositoryId` CHAR(36) NOT NULL,
  `StorageUnit` TEXT NULL,
  PRIMARY KEY (`RepositoryId`)
) ENGINE=InnoDB
GO
CREATE TABLE `ReplicateTemplate` (
  `TemplateVersionId` CHAR(36) NOT NULL,
  `ReplicationTechnologyTypeId` TINYINT UNSIGNED NULL,
  `ReplicatePoweredOnOnly` TINYINT(1) NOT NULL DEFAULT 0,
  `CheckDestinationFreeSpace` TINYINT(1) NOT NULL DEFAULT 0,
  `UseCompression` TINYINT(1) NOT NULL DEFAULT 0,
  `UpdateNotes` TINYINT(1) NOT NULL DEFAULT 0,
  `EnableGuestQuiescing` TINYINT(1) NOT NULL DEFAULT 0,
  `EnableABM` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`TemplateVersionId`)
) ENGINE=InnoDB
GO
CREATE TABLE `ReplicateTask` (
  `TaskId` CHAR(36) NOT NULL,
  `InventorySourceConnectionId` CHAR(36) NULL,
  `TargetVirtualMachineUuid` VARCHAR(255) NULL,
  `CIDXml` TEXT NULL,
  `CBTXml` TEXT NULL,
  `FailOver` TINYINT(1) NOT NULL DEFAULT 0,
  `TestFailOver` TINYINT(1) NOT NULL DEFAULT 0,
  `TargetVirtualApplianceId` CHAR(36) NULL,
  `TargetHostMoRefId` TEXT NULL,
  PRIMARY KEY (`TaskId`)
) ENGINE=InnoDB
GO
CREATE TABLE `ReplicateTemplateTask` (
  `ReplicateTemplateTaskId` CHAR(36) NOT NULL,
  `TemplateVersionId` CHAR(36) NULL,
  `SourceConnectionId` CHAR(36) NULL,
  `TargetVcConnectionId` CHAR(36) NULL,
  `TargetHostConnectionId` CHAR(36) NULL,
  `InventoryNodeVirtualizationObjectId` TEXT NULL,
  `InventoryNodeName` TEXT NULL,
  `ReplicaName` TEXT NULL,
  `PrimaryTargetDatastoreUuid` TEXT NULL,
  `SourceVirtualMachineUuid` VARCHAR(255) NULL,
  `SeededVirtualMachineUuid` VARCHAR(255) NULL,
  `IsFailedOver` TINYINT(1) NOT NULL DEFAULT 0,
  `TargetHostMoRefId` TEXT NULL,
  PRIMARY KEY (`ReplicateTemplateTaskId`)
) ENGINE=InnoDB
GO
CREATE TABLE `ReplicateTemplateTaskDeviceMapping` (
  `ReplicateTemplateTaskId` CHAR(36) NOT NULL,
  `DeviceMappingId` CHAR(36) NOT NULL,
  PRIMARY KEY (`ReplicateTemplateTaskId`, `DeviceMappingId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RepositoryFTP` (
  `RepositoryId` CHAR(36) NOT NULL,
  `Port` INT NULL,
  `TimeOut` INT NULL,
  PRIMARY KEY (`RepositoryId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RepositoryNFS` (
  `RepositoryId` CHAR(36) NOT NULL,
  `ExportDirectory` TEXT NULL,
  PRIMARY KEY (`RepositoryId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RepositoryNVSD` (
  `RepositoryId` CHAR(36) NOT NULL,
  `Port` INT NULL,
  `Timeout` SMALLINT NULL,
  PRIMARY KEY (`RepositoryId`)
) ENGINE=InnoDB
GO
CREATE TABLE `RepositoryS3` (
  `RepositoryId` CHAR(36) NOT NULL,
  `AWSAccessIdentifier` TEXT NULL,
  `SecretAccessKey` TEXT NULL,
  PRIMARY KEY (`RepositoryId`)
) ENGINE=InnoDB
GO
