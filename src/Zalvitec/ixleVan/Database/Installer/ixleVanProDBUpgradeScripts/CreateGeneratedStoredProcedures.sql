DELIMITER GO
GO
USE `ixleVanPro`
GO
DROP PROCEDURE IF EXISTS `vz_CatalogDelete`
GO
CREATE PROCEDURE `vz_CatalogDelete`(IN `SavePointId` CHAR(36), IN `DiskVarId` CHAR(36), IN `PartitionIndex` INT)
BEGIN
  UPDATE `Catalog` t SET t.IsDeleted = 1 WHERE t.`SavePointId` = `SavePointId` AND t.`DiskVarId` = `DiskVarId` AND t.`PartitionIndex` = `PartitionIndex`;
END
GO
DROP PROCEDURE IF EXISTS `vz_CatalogInsert`
GO
CREATE PROCEDURE `vz_CatalogInsert`(IN `SavePointId` CHAR(36), IN `DiskVarId` CHAR(36), IN `PartitionIndex` INT, IN `CatalogId` CHAR(36), IN `Messages` TEXT)
BEGIN
  INSERT INTO `Catalog` (`SavePointId`, `DiskVarId`, `PartitionIndex`, `CatalogId`, `Messages`) VALUES (`SavePointId`, `DiskVarId`, `PartitionIndex`, `CatalogId`, `Messages`);
END
GO
DROP PROCEDURE IF EXISTS `vz_CatalogSelectAll`
GO
CREATE PROCEDURE `vz_CatalogSelectAll`()
BEGIN
  SELECT t.* FROM `Catalog` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_CatalogSelectByCatalogId`
GO
CREATE PROCEDURE `vz_CatalogSelectByCatalogId`(IN `CatalogId` CHAR(36))
BEGIN
  SELECT t.* FROM `Catalog` t WHERE t.`CatalogId` = `CatalogId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_CatalogSelectBySavePointId`
GO
CREATE PROCEDURE `vz_CatalogSelectBySavePointId`(IN `SavePointId` CHAR(36))
BEGIN
  SELECT t.* FROM `Catalog` t WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_CatalogSelectBySavePointIdAndDiskVarIdAndPartitionIndex`
GO
CREATE PROCEDURE `vz_CatalogSelectBySavePointIdAndDiskVarIdAndPartitionIndex`(IN `SavePointId` CHAR(36), IN `DiskVarId` CHAR(36), IN `PartitionIndex` INT)
BEGIN
  SELECT t.* FROM `Catalog` t WHERE t.`SavePointId` = `SavePointId` AND t.`DiskVarId` = `DiskVarId` AND t.`PartitionIndex` = `PartitionIndex`;
END
GO
DROP PROCEDURE IF EXISTS `vz_CatalogUpdate`
GO
CREATE PROCEDURE `vz_CatalogUpdate`(IN `SavePointId` CHAR(36), IN `DiskVarId` CHAR(36), IN `PartitionIndex` INT, IN `CatalogId` CHAR(36), IN `Messages` TEXT)
BEGIN
  UPDATE `Catalog` t SET t.`CatalogId` = `CatalogId`, t.`Messages` = `Messages` WHERE t.`SavePointId` = `SavePointId` AND t.`DiskVarId` = `DiskVarId` AND t.`PartitionIndex` = `PartitionIndex`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskDelete`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskDelete`(IN `BackupTemplateTaskId` CHAR(36))
BEGIN
  DELETE t FROM `BackupTemplateTask` t WHERE t.`BackupTemplateTaskId` = `BackupTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskInsert`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskInsert`(IN `BackupTemplateTaskId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `InventoryNodeVirtualizationObjectId` TEXT, IN `InventoryNodeName` TEXT, IN `RepositoryId` CHAR(36), IN `BackupGroupId` CHAR(36))
BEGIN
  INSERT INTO `BackupTemplateTask` (`BackupTemplateTaskId`, `TemplateVersionId`, `InventorySourceConnectionId`, `InventoryNodeVirtualizationObjectId`, `InventoryNodeName`, `RepositoryId`, `BackupGroupId`) VALUES (`BackupTemplateTaskId`, `TemplateVersionId`, `InventorySourceConnectionId`, `InventoryNodeVirtualizationObjectId`, `InventoryNodeName`, `RepositoryId`, `BackupGroupId`);
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskSelectAll`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskSelectAll`()
BEGIN
  SELECT t.* FROM `BackupTemplateTask` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskSelectByBackupGroupId`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskSelectByBackupGroupId`(IN `BackupGroupId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTemplateTask` t WHERE t.`BackupGroupId` = `BackupGroupId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskSelectByBackupTemplateTaskId`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskSelectByBackupTemplateTaskId`(IN `BackupTemplateTaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTemplateTask` t WHERE t.`BackupTemplateTaskId` = `BackupTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTemplateTask` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTemplateTask` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTemplateTask` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateTaskUpdate`
GO
CREATE PROCEDURE `vz_BackupTemplateTaskUpdate`(IN `BackupTemplateTaskId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `InventoryNodeVirtualizationObjectId` TEXT, IN `InventoryNodeName` TEXT, IN `RepositoryId` CHAR(36), IN `BackupGroupId` CHAR(36))
BEGIN
  UPDATE `BackupTemplateTask` t SET t.`TemplateVersionId` = `TemplateVersionId`, t.`InventorySourceConnectionId` = `InventorySourceConnectionId`, t.`InventoryNodeVirtualizationObjectId` = `InventoryNodeVirtualizationObjectId`, t.`InventoryNodeName` = `InventoryNodeName`, t.`RepositoryId` = `RepositoryId`, t.`BackupGroupId` = `BackupGroupId` WHERE t.`BackupTemplateTaskId` = `BackupTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupMembersDelete`
GO
CREATE PROCEDURE `vz_BackupGroupMembersDelete`(IN `BackupGroupMemberId` CHAR(36))
BEGIN
  UPDATE `BackupGroupMembers` t SET t.IsDeleted = 1 WHERE t.`BackupGroupMemberId` = `BackupGroupMemberId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupMembersInsert`
GO
CREATE PROCEDURE `vz_BackupGroupMembersInsert`(IN `BackupGroupMemberId` CHAR(36), IN `BackupGroupId` CHAR(36), IN `NodeName` TEXT, IN `InventorySourceConnectionId` CHAR(36), IN `InventoryNodeVirtualizationObjectId` TEXT)
BEGIN
  INSERT INTO `BackupGroupMembers` (`BackupGroupMemberId`, `BackupGroupId`, `NodeName`, `InventorySourceConnectionId`, `InventoryNodeVirtualizationObjectId`) VALUES (`BackupGroupMemberId`, `BackupGroupId`, `NodeName`, `InventorySourceConnectionId`, `InventoryNodeVirtualizationObjectId`);
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupMembersSelectAll`
GO
CREATE PROCEDURE `vz_BackupGroupMembersSelectAll`()
BEGIN
  SELECT t.* FROM `BackupGroupMembers` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupMembersSelectByBackupGroupId`
GO
CREATE PROCEDURE `vz_BackupGroupMembersSelectByBackupGroupId`(IN `BackupGroupId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupGroupMembers` t WHERE t.`BackupGroupId` = `BackupGroupId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupMembersSelectByBackupGroupMemberId`
GO
CREATE PROCEDURE `vz_BackupGroupMembersSelectByBackupGroupMemberId`(IN `BackupGroupMemberId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupGroupMembers` t WHERE t.`BackupGroupMemberId` = `BackupGroupMemberId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupMembersSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_BackupGroupMembersSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupGroupMembers` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupMembersUpdate`
GO
CREATE PROCEDURE `vz_BackupGroupMembersUpdate`(IN `BackupGroupMemberId` CHAR(36), IN `BackupGroupId` CHAR(36), IN `NodeName` TEXT, IN `InventorySourceConnectionId` CHAR(36), IN `InventoryNodeVirtualizationObjectId` TEXT)
BEGIN
  UPDATE `BackupGroupMembers` t SET t.`BackupGroupId` = `BackupGroupId`, t.`NodeName` = `NodeName`, t.`InventorySourceConnectionId` = `InventorySourceConnectionId`, t.`InventoryNodeVirtualizationObjectId` = `InventoryNodeVirtualizationObjectId` WHERE t.`BackupGroupMemberId` = `BackupGroupMemberId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateVersionDelete`
GO
CREATE PROCEDURE `vz_TemplateVersionDelete`(IN `TemplateVersionId` CHAR(36))
BEGIN
  DELETE t FROM `TemplateVersion` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateVersionInsert`
GO
CREATE PROCEDURE `vz_TemplateVersionInsert`(IN `TemplateVersionId` CHAR(36), IN `TemplateId` CHAR(36), IN `Name` TEXT, IN `Description` TEXT, IN `IsCurrent` TINYINT(1), IN `CreatedDate` DATETIME(3))
BEGIN
  INSERT INTO `TemplateVersion` (`TemplateVersionId`, `TemplateId`, `Name`, `Description`, `IsCurrent`, `CreatedDate`) VALUES (`TemplateVersionId`, `TemplateId`, `Name`, `Description`, `IsCurrent`, `CreatedDate`);
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateVersionSelectAll`
GO
CREATE PROCEDURE `vz_TemplateVersionSelectAll`()
BEGIN
  SELECT t.* FROM `TemplateVersion` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateVersionSelectByTemplateId`
GO
CREATE PROCEDURE `vz_TemplateVersionSelectByTemplateId`(IN `TemplateId` CHAR(36))
BEGIN
  SELECT t.* FROM `TemplateVersion` t WHERE t.`TemplateId` = `TemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateVersionSelectByTemplateIdAndIsCurrent`
GO
CREATE PROCEDURE `vz_TemplateVersionSelectByTemplateIdAndIsCurrent`(IN `TemplateId` CHAR(36), IN `IsCurrent` TINYINT(1))
BEGIN
  SELECT t.* FROM `TemplateVersion` t WHERE t.`TemplateId` = `TemplateId` AND t.`IsCurrent` = `IsCurrent`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateVersionSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_TemplateVersionSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `TemplateVersion` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateVersionUpdate`
GO
CREATE PROCEDURE `vz_TemplateVersionUpdate`(IN `TemplateVersionId` CHAR(36), IN `TemplateId` CHAR(36), IN `Name` TEXT, IN `Description` TEXT, IN `IsCurrent` TINYINT(1), IN `CreatedDate` DATETIME(3))
BEGIN
  UPDATE `TemplateVersion` t SET t.`TemplateId` = `TemplateId`, t.`Name` = `Name`, t.`Description` = `Description`, t.`IsCurrent` = `IsCurrent`, t.`CreatedDate` = `CreatedDate` WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateDelete`
GO
CREATE PROCEDURE `vz_TemplateDelete`(IN `TemplateId` CHAR(36))
BEGIN
  UPDATE `Template` t SET t.IsDeleted = 1 WHERE t.`TemplateId` = `TemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateInsert`
GO
CREATE PROCEDURE `vz_TemplateInsert`(IN `TemplateId` CHAR(36), IN `IsEnabled` TINYINT(1))
BEGIN
  INSERT INTO `Template` (`TemplateId`, `IsEnabled`) VALUES (`TemplateId`, `IsEnabled`);
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateSelectAll`
GO
CREATE PROCEDURE `vz_TemplateSelectAll`()
BEGIN
  SELECT t.* FROM `Template` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateSelectByTemplateId`
GO
CREATE PROCEDURE `vz_TemplateSelectByTemplateId`(IN `TemplateId` CHAR(36))
BEGIN
  SELECT t.* FROM `Template` t WHERE t.`TemplateId` = `TemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateUpdate`
GO
CREATE PROCEDURE `vz_TemplateUpdate`(IN `TemplateId` CHAR(36), IN `IsEnabled` TINYINT(1))
BEGIN
  UPDATE `Template` t SET t.`IsEnabled` = `IsEnabled` WHERE t.`TemplateId` = `TemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateTransportsDelete`
GO
CREATE PROCEDURE `vz_TemplateTransportsDelete`(IN `TemplateVersionId` CHAR(36), IN `TransportTypeId` TINYINT UNSIGNED)
BEGIN
  DELETE t FROM `TemplateTransports` t WHERE t.`TemplateVersionId` = `TemplateVersionId` AND t.`TransportTypeId` = `TransportTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateTransportsInsert`
GO
CREATE PROCEDURE `vz_TemplateTransportsInsert`(IN `TemplateVersionId` CHAR(36), IN `TransportTypeId` TINYINT UNSIGNED, IN `Rank` INT)
BEGIN
  INSERT INTO `TemplateTransports` (`TemplateVersionId`, `TransportTypeId`, `Rank`) VALUES (`TemplateVersionId`, `TransportTypeId`, `Rank`);
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateTransportsSelectAll`
GO
CREATE PROCEDURE `vz_TemplateTransportsSelectAll`()
BEGIN
  SELECT t.* FROM `TemplateTransports` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateTransportsSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_TemplateTransportsSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `TemplateTransports` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateTransportsSelectByTemplateVersionIdAndTransportTypeId`
GO
CREATE PROCEDURE `vz_TemplateTransportsSelectByTemplateVersionIdAndTransportTypeId`(IN `TemplateVersionId` CHAR(36), IN `TransportTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `TemplateTransports` t WHERE t.`TemplateVersionId` = `TemplateVersionId` AND t.`TransportTypeId` = `TransportTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateTransportsSelectByTransportTypeId`
GO
CREATE PROCEDURE `vz_TemplateTransportsSelectByTransportTypeId`(IN `TransportTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `TemplateTransports` t WHERE t.`TransportTypeId` = `TransportTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TemplateTransportsUpdate`
GO
CREATE PROCEDURE `vz_TemplateTransportsUpdate`(IN `TemplateVersionId` CHAR(36), IN `TransportTypeId` TINYINT UNSIGNED, IN `Rank` INT)
BEGIN
  UPDATE `TemplateTransports` t SET t.`Rank` = `Rank` WHERE t.`TemplateVersionId` = `TemplateVersionId` AND t.`TransportTypeId` = `TransportTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFeatureHostDelete`
GO
CREATE PROCEDURE `vz_LicenseFeatureHostDelete`(IN `LicenseFeatureHostId` INT)
BEGIN
  DELETE t FROM `LicenseFeatureHost` t WHERE t.`LicenseFeatureHostId` = `LicenseFeatureHostId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFeatureHostInsert`
GO
CREATE PROCEDURE `vz_LicenseFeatureHostInsert`(IN `FeatureName` TEXT, IN `Host` TEXT, IN `CpusUsed` LONGBLOB, OUT `LicenseFeatureHostId` INT)
BEGIN
  INSERT INTO `LicenseFeatureHost` (`FeatureName`, `Host`, `CpusUsed`) VALUES (`FeatureName`, `Host`, `CpusUsed`); SET `LicenseFeatureHostId` = LAST_INSERT_ID();
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFeatureHostSelectAll`
GO
CREATE PROCEDURE `vz_LicenseFeatureHostSelectAll`()
BEGIN
  SELECT t.* FROM `LicenseFeatureHost` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFeatureHostSelectByLicenseFeatureHostId`
GO
CREATE PROCEDURE `vz_LicenseFeatureHostSelectByLicenseFeatureHostId`(IN `LicenseFeatureHostId` INT)
BEGIN
  SELECT t.* FROM `LicenseFeatureHost` t WHERE t.`LicenseFeatureHostId` = `LicenseFeatureHostId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFeatureHostUpdate`
GO
CREATE PROCEDURE `vz_LicenseFeatureHostUpdate`(IN `LicenseFeatureHostId` INT, IN `FeatureName` TEXT, IN `Host` TEXT, IN `CpusUsed` LONGBLOB)
BEGIN
  UPDATE `LicenseFeatureHost` t SET t.`FeatureName` = `FeatureName`, t.`Host` = `Host`, t.`CpusUsed` = `CpusUsed` WHERE t.`LicenseFeatureHostId` = `LicenseFeatureHostId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFileDelete`
GO
CREATE PROCEDURE `vz_LicenseFileDelete`(IN `LicenseFileId` CHAR(36))
BEGIN
  DELETE t FROM `LicenseFile` t WHERE t.`LicenseFileId` = `LicenseFileId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFileInsert`
GO
CREATE PROCEDURE `vz_LicenseFileInsert`(IN `LicenseFileId` CHAR(36), IN `LicenseFile` LONGTEXT, IN `ImportedOn` DATETIME(3))
BEGIN
  INSERT INTO `LicenseFile` (`LicenseFileId`, `LicenseFile`, `ImportedOn`) VALUES (`LicenseFileId`, `LicenseFile`, `ImportedOn`);
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFileSelectAll`
GO
CREATE PROCEDURE `vz_LicenseFileSelectAll`()
BEGIN
  SELECT t.* FROM `LicenseFile` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFileSelectByLicenseFileId`
GO
CREATE PROCEDURE `vz_LicenseFileSelectByLicenseFileId`(IN `LicenseFileId` CHAR(36))
BEGIN
  SELECT t.* FROM `LicenseFile` t WHERE t.`LicenseFileId` = `LicenseFileId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseFileUpdate`
GO
CREATE PROCEDURE `vz_LicenseFileUpdate`(IN `LicenseFileId` CHAR(36), IN `LicenseFile` LONGTEXT, IN `ImportedOn` DATETIME(3))
BEGIN
  UPDATE `LicenseFile` t SET t.`LicenseFile` = `LicenseFile`, t.`ImportedOn` = `ImportedOn` WHERE t.`LicenseFileId` = `LicenseFileId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobDelete`
GO
CREATE PROCEDURE `vz_JobDelete`(IN `JobId` CHAR(36))
BEGIN
  DELETE t FROM `Job` t WHERE t.`JobId` = `JobId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobInsert`
GO
CREATE PROCEDURE `vz_JobInsert`(IN `JobId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `JobStateId` TINYINT UNSIGNED, IN `JobStatusId` TINYINT UNSIGNED, IN `JobTypeId` TINYINT UNSIGNED, IN `StartTime` DATETIME(3), IN `EndTime` DATETIME(3), IN `Error` TEXT)
BEGIN
  INSERT INTO `Job` (`JobId`, `TemplateVersionId`, `JobStateId`, `JobStatusId`, `JobTypeId`, `StartTime`, `EndTime`, `Error`) VALUES (`JobId`, `TemplateVersionId`, `JobStateId`, `JobStatusId`, `JobTypeId`, `StartTime`, `EndTime`, `Error`);
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSelectAll`
GO
CREATE PROCEDURE `vz_JobSelectAll`()
BEGIN
  SELECT t.* FROM `Job` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSelectByJobId`
GO
CREATE PROCEDURE `vz_JobSelectByJobId`(IN `JobId` CHAR(36))
BEGIN
  SELECT t.* FROM `Job` t WHERE t.`JobId` = `JobId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSelectByJobStateId`
GO
CREATE PROCEDURE `vz_JobSelectByJobStateId`(IN `JobStateId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Job` t WHERE t.`JobStateId` = `JobStateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSelectByJobStatusId`
GO
CREATE PROCEDURE `vz_JobSelectByJobStatusId`(IN `JobStatusId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Job` t WHERE t.`JobStatusId` = `JobStatusId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSelectByJobTypeId`
GO
CREATE PROCEDURE `vz_JobSelectByJobTypeId`(IN `JobTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Job` t WHERE t.`JobTypeId` = `JobTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSelectByStartTimeAndEndTime`
GO
CREATE PROCEDURE `vz_JobSelectByStartTimeAndEndTime`(IN `StartTime` DATETIME(3), IN `EndTime` DATETIME(3))
BEGIN
  SELECT t.* FROM `Job` t WHERE t.`StartTime` = `StartTime` AND t.`EndTime` = `EndTime`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_JobSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `Job` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobUpdate`
GO
CREATE PROCEDURE `vz_JobUpdate`(IN `JobId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `JobStateId` TINYINT UNSIGNED, IN `JobStatusId` TINYINT UNSIGNED, IN `JobTypeId` TINYINT UNSIGNED, IN `StartTime` DATETIME(3), IN `EndTime` DATETIME(3), IN `Error` TEXT)
BEGIN
  UPDATE `Job` t SET t.`TemplateVersionId` = `TemplateVersionId`, t.`JobStateId` = `JobStateId`, t.`JobStatusId` = `JobStatusId`, t.`JobTypeId` = `JobTypeId`, t.`StartTime` = `StartTime`, t.`EndTime` = `EndTime`, t.`Error` = `Error` WHERE t.`JobId` = `JobId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DeviceMappingDelete`
GO
CREATE PROCEDURE `vz_DeviceMappingDelete`(IN `DeviceMappingId` CHAR(36))
BEGIN
  DELETE t FROM `DeviceMapping` t WHERE t.`DeviceMappingId` = `DeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DeviceMappingInsert`
GO
CREATE PROCEDURE `vz_DeviceMappingInsert`(IN `DeviceMappingId` CHAR(36), IN `DeviceMappingTypeId` TINYINT UNSIGNED, IN `SourceDevice` TEXT, IN `SourceDeviceName` TEXT, IN `TargetDevice` TEXT, IN `TargetDeviceName` TEXT, IN `DeviceIdentifier` TEXT)
BEGIN
  INSERT INTO `DeviceMapping` (`DeviceMappingId`, `DeviceMappingTypeId`, `SourceDevice`, `SourceDeviceName`, `TargetDevice`, `TargetDeviceName`, `DeviceIdentifier`) VALUES (`DeviceMappingId`, `DeviceMappingTypeId`, `SourceDevice`, `SourceDeviceName`, `TargetDevice`, `TargetDeviceName`, `DeviceIdentifier`);
END
GO
DROP PROCEDURE IF EXISTS `vz_DeviceMappingSelectAll`
GO
CREATE PROCEDURE `vz_DeviceMappingSelectAll`()
BEGIN
  SELECT t.* FROM `DeviceMapping` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_DeviceMappingSelectByDeviceMappingId`
GO
CREATE PROCEDURE `vz_DeviceMappingSelectByDeviceMappingId`(IN `DeviceMappingId` CHAR(36))
BEGIN
  SELECT t.* FROM `DeviceMapping` t WHERE t.`DeviceMappingId` = `DeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DeviceMappingSelectByDeviceMappingTypeId`
GO
CREATE PROCEDURE `vz_DeviceMappingSelectByDeviceMappingTypeId`(IN `DeviceMappingTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `DeviceMapping` t WHERE t.`DeviceMappingTypeId` = `DeviceMappingTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DeviceMappingUpdate`
GO
CREATE PROCEDURE `vz_DeviceMappingUpdate`(IN `DeviceMappingId` CHAR(36), IN `DeviceMappingTypeId` TINYINT UNSIGNED, IN `SourceDevice` TEXT, IN `SourceDeviceName` TEXT, IN `TargetDevice` TEXT, IN `TargetDeviceName` TEXT, IN `DeviceIdentifier` TEXT)
BEGIN
  UPDATE `DeviceMapping` t SET t.`DeviceMappingTypeId` = `DeviceMappingTypeId`, t.`SourceDevice` = `SourceDevice`, t.`SourceDeviceName` = `SourceDeviceName`, t.`TargetDevice` = `TargetDevice`, t.`TargetDeviceName` = `TargetDeviceName`, t.`DeviceIdentifier` = `DeviceIdentifier` WHERE t.`DeviceMappingId` = `DeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ConfigurationOptionDelete`
GO
CREATE PROCEDURE `vz_ConfigurationOptionDelete`(IN `ConfigurationOptionId` INT)
BEGIN
  DELETE t FROM `ConfigurationOption` t WHERE t.`ConfigurationOptionId` = `ConfigurationOptionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ConfigurationOptionInsert`
GO
CREATE PROCEDURE `vz_ConfigurationOptionInsert`(IN `Name` TEXT, IN `Value` TEXT, OUT `ConfigurationOptionId` INT)
BEGIN
  INSERT INTO `ConfigurationOption` (`Name`, `Value`) VALUES (`Name`, `Value`); SET `ConfigurationOptionId` = LAST_INSERT_ID();
END
GO
DROP PROCEDURE IF EXISTS `vz_ConfigurationOptionSelectAll`
GO
CREATE PROCEDURE `vz_ConfigurationOptionSelectAll`()
BEGIN
  SELECT t.* FROM `ConfigurationOption` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_ConfigurationOptionSelectByConfigurationOptionId`
GO
CREATE PROCEDURE `vz_ConfigurationOptionSelectByConfigurationOptionId`(IN `ConfigurationOptionId` INT)
BEGIN
  SELECT t.* FROM `ConfigurationOption` t WHERE t.`ConfigurationOptionId` = `ConfigurationOptionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ConfigurationOptionSelectByName`
GO
CREATE PROCEDURE `vz_ConfigurationOptionSelectByName`(IN `Name` TEXT)
BEGIN
  SELECT t.* FROM `ConfigurationOption` t WHERE t.`Name` = `Name`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ConfigurationOptionUpdate`
GO
CREATE PROCEDURE `vz_ConfigurationOptionUpdate`(IN `ConfigurationOptionId` INT, IN `Name` TEXT, IN `Value` TEXT)
BEGIN
  UPDATE `ConfigurationOption` t SET t.`Name` = `Name`, t.`Value` = `Value` WHERE t.`ConfigurationOptionId` = `ConfigurationOptionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceConnectionsDelete`
GO
CREATE PROCEDURE `vz_VirtualApplianceConnectionsDelete`(IN `VirtualApplianceId` CHAR(36))
BEGIN
  UPDATE `VirtualApplianceConnections` t SET t.IsDeleted = 1 WHERE t.`VirtualApplianceId` = `VirtualApplianceId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceConnectionsInsert`
GO
CREATE PROCEDURE `vz_VirtualApplianceConnectionsInsert`(IN `VirtualApplianceId` CHAR(36), IN `HostName` TEXT)
BEGIN
  INSERT INTO `VirtualApplianceConnections` (`VirtualApplianceId`, `HostName`) VALUES (`VirtualApplianceId`, `HostName`);
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceConnectionsSelectAll`
GO
CREATE PROCEDURE `vz_VirtualApplianceConnectionsSelectAll`()
BEGIN
  SELECT t.* FROM `VirtualApplianceConnections` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceConnectionsSelectByHostName`
GO
CREATE PROCEDURE `vz_VirtualApplianceConnectionsSelectByHostName`(IN `HostName` TEXT)
BEGIN
  SELECT t.* FROM `VirtualApplianceConnections` t WHERE t.`HostName` = `HostName`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceConnectionsSelectByVirtualApplianceId`
GO
CREATE PROCEDURE `vz_VirtualApplianceConnectionsSelectByVirtualApplianceId`(IN `VirtualApplianceId` CHAR(36))
BEGIN
  SELECT t.* FROM `VirtualApplianceConnections` t WHERE t.`VirtualApplianceId` = `VirtualApplianceId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceConnectionsUpdate`
GO
CREATE PROCEDURE `vz_VirtualApplianceConnectionsUpdate`(IN `VirtualApplianceId` CHAR(36), IN `HostName` TEXT)
BEGIN
  UPDATE `VirtualApplianceConnections` t SET t.`HostName` = `HostName` WHERE t.`VirtualApplianceId` = `VirtualApplianceId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceDelete`
GO
CREATE PROCEDURE `vz_VirtualApplianceDelete`(IN `VirtualApplianceId` CHAR(36))
BEGIN
  UPDATE `VirtualAppliance` t SET t.IsDeleted = 1 WHERE t.`VirtualApplianceId` = `VirtualApplianceId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceInsert`
GO
CREATE PROCEDURE `vz_VirtualApplianceInsert`(IN `VirtualApplianceId` CHAR(36), IN `VirtualApplianceUUID` VARCHAR(255), IN `Name` TEXT, IN `ShellUser` TEXT, IN `ShellPassword` LONGBLOB, IN `RootPassword` LONGBLOB, IN `IPAddressOverride` TEXT, IN `ClusterDefault` TINYINT(1))
BEGIN
  INSERT INTO `VirtualAppliance` (`VirtualApplianceId`, `VirtualApplianceUUID`, `Name`, `ShellUser`, `ShellPassword`, `RootPassword`, `IPAddressOverride`, `ClusterDefault`) VALUES (`VirtualApplianceId`, `VirtualApplianceUUID`, `Name`, `ShellUser`, `ShellPassword`, `RootPassword`, `IPAddressOverride`, `ClusterDefault`);
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceSelectAll`
GO
CREATE PROCEDURE `vz_VirtualApplianceSelectAll`()
BEGIN
  SELECT t.* FROM `VirtualAppliance` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceSelectByVirtualApplianceId`
GO
CREATE PROCEDURE `vz_VirtualApplianceSelectByVirtualApplianceId`(IN `VirtualApplianceId` CHAR(36))
BEGIN
  SELECT t.* FROM `VirtualAppliance` t WHERE t.`VirtualApplianceId` = `VirtualApplianceId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VirtualApplianceUpdate`
GO
CREATE PROCEDURE `vz_VirtualApplianceUpdate`(IN `VirtualApplianceId` CHAR(36), IN `VirtualApplianceUUID` VARCHAR(255), IN `Name` TEXT, IN `ShellUser` TEXT, IN `ShellPassword` LONGBLOB, IN `RootPassword` LONGBLOB, IN `IPAddressOverride` TEXT, IN `ClusterDefault` TINYINT(1))
BEGIN
  UPDATE `VirtualAppliance` t SET t.`VirtualApplianceUUID` = `VirtualApplianceUUID`, t.`Name` = `Name`, t.`ShellUser` = `ShellUser`, t.`ShellPassword` = `ShellPassword`, t.`RootPassword` = `RootPassword`, t.`IPAddressOverride` = `IPAddressOverride`, t.`ClusterDefault` = `ClusterDefault` WHERE t.`VirtualApplianceId` = `VirtualApplianceId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TransportTypesDelete`
GO
CREATE PROCEDURE `vz_TransportTypesDelete`(IN `TransportTypeId` TINYINT UNSIGNED)
BEGIN
  DELETE t FROM `TransportTypes` t WHERE t.`TransportTypeId` = `TransportTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TransportTypesInsert`
GO
CREATE PROCEDURE `vz_TransportTypesInsert`(IN `TransportTypeId` TINYINT UNSIGNED, IN `Name` VARCHAR(255), IN `Rank` INT)
BEGIN
  INSERT INTO `TransportTypes` (`TransportTypeId`, `Name`, `Rank`) VALUES (`TransportTypeId`, `Name`, `Rank`);
END
GO
DROP PROCEDURE IF EXISTS `vz_TransportTypesSelectAll`
GO
CREATE PROCEDURE `vz_TransportTypesSelectAll`()
BEGIN
  SELECT t.* FROM `TransportTypes` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_TransportTypesSelectByTransportTypeId`
GO
CREATE PROCEDURE `vz_TransportTypesSelectByTransportTypeId`(IN `TransportTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `TransportTypes` t WHERE t.`TransportTypeId` = `TransportTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TransportTypesUpdate`
GO
CREATE PROCEDURE `vz_TransportTypesUpdate`(IN `TransportTypeId` TINYINT UNSIGNED, IN `Name` VARCHAR(255), IN `Rank` INT)
BEGIN
  UPDATE `TransportTypes` t SET t.`Name` = `Name`, t.`Rank` = `Rank` WHERE t.`TransportTypeId` = `TransportTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointTypeDelete`
GO
CREATE PROCEDURE `vz_SavePointTypeDelete`(IN `SavePointTypeId` TINYINT UNSIGNED)
BEGIN
  DELETE t FROM `SavePointType` t WHERE t.`SavePointTypeId` = `SavePointTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointTypeInsert`
GO
CREATE PROCEDURE `vz_SavePointTypeInsert`(IN `SavePointTypeId` TINYINT UNSIGNED, IN `SavePointType` TEXT)
BEGIN
  INSERT INTO `SavePointType` (`SavePointTypeId`, `SavePointType`) VALUES (`SavePointTypeId`, `SavePointType`);
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointTypeSelectAll`
GO
CREATE PROCEDURE `vz_SavePointTypeSelectAll`()
BEGIN
  SELECT t.* FROM `SavePointType` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointTypeSelectBySavePointTypeId`
GO
CREATE PROCEDURE `vz_SavePointTypeSelectBySavePointTypeId`(IN `SavePointTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `SavePointType` t WHERE t.`SavePointTypeId` = `SavePointTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointTypeUpdate`
GO
CREATE PROCEDURE `vz_SavePointTypeUpdate`(IN `SavePointTypeId` TINYINT UNSIGNED, IN `SavePointType` TEXT)
BEGIN
  UPDATE `SavePointType` t SET t.`SavePointType` = `SavePointType` WHERE t.`SavePointTypeId` = `SavePointTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointDelete`
GO
CREATE PROCEDURE `vz_SavePointDelete`(IN `SavePointId` CHAR(36))
BEGIN
  UPDATE `SavePoint` t SET t.IsDeleted = 1 WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointInsert`
GO
CREATE PROCEDURE `vz_SavePointInsert`(IN `SavePointId` CHAR(36), IN `RootSavePointId` CHAR(36), IN `RepositoryId` CHAR(36), IN `TaskId` CHAR(36), IN `SpaceSavingTypeId` TINYINT UNSIGNED, IN `VmUuid` VARCHAR(255), IN `VmPath` TEXT, IN `VmName` TEXT, IN `StartTime` DATETIME(3), IN `EndTime` DATETIME(3), IN `SizeInMbOriginal` INT, IN `SizeInMbStored` INT, IN `InventorySourceConnectionId` CHAR(36), IN `InventorySourceConnectionHostAddress` TEXT, IN `SavePointTypeId` TINYINT UNSIGNED, IN `FileName` TEXT, IN `OriginalSavePointId` CHAR(36), IN `InventoryConnectionType` TINYINT UNSIGNED)
BEGIN
  INSERT INTO `SavePoint` (`SavePointId`, `RootSavePointId`, `RepositoryId`, `TaskId`, `SpaceSavingTypeId`, `VmUuid`, `VmPath`, `VmName`, `StartTime`, `EndTime`, `SizeInMbOriginal`, `SizeInMbStored`, `InventorySourceConnectionId`, `InventorySourceConnectionHostAddress`, `SavePointTypeId`, `FileName`, `OriginalSavePointId`, `InventoryConnectionType`) VALUES (`SavePointId`, `RootSavePointId`, `RepositoryId`, `TaskId`, `SpaceSavingTypeId`, `VmUuid`, `VmPath`, `VmName`, `StartTime`, `EndTime`, `SizeInMbOriginal`, `SizeInMbStored`, `InventorySourceConnectionId`, `InventorySourceConnectionHostAddress`, `SavePointTypeId`, `FileName`, `OriginalSavePointId`, `InventoryConnectionType`);
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectAll`
GO
CREATE PROCEDURE `vz_SavePointSelectAll`()
BEGIN
  SELECT t.* FROM `SavePoint` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_SavePointSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectByInventorySourceConnectionTypeId`
GO
CREATE PROCEDURE `vz_SavePointSelectByInventorySourceConnectionTypeId`(IN `InventoryConnectionType` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`InventoryConnectionType` = `InventoryConnectionType`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_SavePointSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectBySavePointId`
GO
CREATE PROCEDURE `vz_SavePointSelectBySavePointId`(IN `SavePointId` CHAR(36))
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectBySavePointTypeId`
GO
CREATE PROCEDURE `vz_SavePointSelectBySavePointTypeId`(IN `SavePointTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`SavePointTypeId` = `SavePointTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectBySpaceSavingTypeId`
GO
CREATE PROCEDURE `vz_SavePointSelectBySpaceSavingTypeId`(IN `SpaceSavingTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`SpaceSavingTypeId` = `SpaceSavingTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectByTaskId`
GO
CREATE PROCEDURE `vz_SavePointSelectByTaskId`(IN `TaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectByVmUuidAndRepositoryId`
GO
CREATE PROCEDURE `vz_SavePointSelectByVmUuidAndRepositoryId`(IN `VmUuid` VARCHAR(255), IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`VmUuid` = `VmUuid` AND t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointUpdate`
GO
CREATE PROCEDURE `vz_SavePointUpdate`(IN `SavePointId` CHAR(36), IN `RootSavePointId` CHAR(36), IN `RepositoryId` CHAR(36), IN `TaskId` CHAR(36), IN `SpaceSavingTypeId` TINYINT UNSIGNED, IN `VmUuid` VARCHAR(255), IN `VmPath` TEXT, IN `VmName` TEXT, IN `StartTime` DATETIME(3), IN `EndTime` DATETIME(3), IN `SizeInMbOriginal` INT, IN `SizeInMbStored` INT, IN `InventorySourceConnectionId` CHAR(36), IN `InventorySourceConnectionHostAddress` TEXT, IN `SavePointTypeId` TINYINT UNSIGNED, IN `FileName` TEXT, IN `OriginalSavePointId` CHAR(36), IN `InventoryConnectionType` TINYINT UNSIGNED)
BEGIN
  UPDATE `SavePoint` t SET t.`RootSavePointId` = `RootSavePointId`, t.`RepositoryId` = `RepositoryId`, t.`TaskId` = `TaskId`, t.`SpaceSavingTypeId` = `SpaceSavingTypeId`, t.`VmUuid` = `VmUuid`, t.`VmPath` = `VmPath`, t.`VmName` = `VmName`, t.`StartTime` = `StartTime`, t.`EndTime` = `EndTime`, t.`SizeInMbOriginal` = `SizeInMbOriginal`, t.`SizeInMbStored` = `SizeInMbStored`, t.`InventorySourceConnectionId` = `InventorySourceConnectionId`, t.`InventorySourceConnectionHostAddress` = `InventorySourceConnectionHostAddress`, t.`SavePointTypeId` = `SavePointTypeId`, t.`FileName` = `FileName`, t.`OriginalSavePointId` = `OriginalSavePointId`, t.`InventoryConnectionType` = `InventoryConnectionType` WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryDelete`
GO
CREATE PROCEDURE `vz_RepositoryDelete`(IN `RepositoryId` CHAR(36))
BEGIN
  UPDATE `Repository` t SET t.IsDeleted = 1 WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryInsert`
GO
CREATE PROCEDURE `vz_RepositoryInsert`(IN `RepositoryId` CHAR(36), IN `RepositoryTypeId` TINYINT UNSIGNED, IN `DisplayName` TEXT, IN `Description` TEXT, IN `Address` TEXT, IN `TargetDirectory` TEXT, IN `UserName` TEXT, IN `Password` LONGBLOB, IN `CreatedDate` DATETIME(3), IN `UpdatedDate` DATETIME(3), IN `OriginalRepositoryId` CHAR(36), IN `EncryptionKey` LONGBLOB)
BEGIN
  INSERT INTO `Repository` (`RepositoryId`, `RepositoryTypeId`, `DisplayName`, `Description`, `Address`, `TargetDirectory`, `UserName`, `Password`, `CreatedDate`, `UpdatedDate`, `OriginalRepositoryId`, `EncryptionKey`) VALUES (`RepositoryId`, `RepositoryTypeId`, `DisplayName`, `Description`, `Address`, `TargetDirectory`, `UserName`, `Password`, `CreatedDate`, `UpdatedDate`, `OriginalRepositoryId`, `EncryptionKey`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositorySelectAll`
GO
CREATE PROCEDURE `vz_RepositorySelectAll`()
BEGIN
  SELECT t.* FROM `Repository` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositorySelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositorySelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `Repository` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositorySelectByRepositoryTypeId`
GO
CREATE PROCEDURE `vz_RepositorySelectByRepositoryTypeId`(IN `RepositoryTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Repository` t WHERE t.`RepositoryTypeId` = `RepositoryTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryUpdate`
GO
CREATE PROCEDURE `vz_RepositoryUpdate`(IN `RepositoryId` CHAR(36), IN `RepositoryTypeId` TINYINT UNSIGNED, IN `DisplayName` TEXT, IN `Description` TEXT, IN `Address` TEXT, IN `TargetDirectory` TEXT, IN `UserName` TEXT, IN `Password` LONGBLOB, IN `CreatedDate` DATETIME(3), IN `UpdatedDate` DATETIME(3), IN `OriginalRepositoryId` CHAR(36), IN `EncryptionKey` LONGBLOB)
BEGIN
  UPDATE `Repository` t SET t.`RepositoryTypeId` = `RepositoryTypeId`, t.`DisplayName` = `DisplayName`, t.`Description` = `Description`, t.`Address` = `Address`, t.`TargetDirectory` = `TargetDirectory`, t.`UserName` = `UserName`, t.`Password` = `Password`, t.`CreatedDate` = `CreatedDate`, t.`UpdatedDate` = `UpdatedDate`, t.`OriginalRepositoryId` = `OriginalRepositoryId`, t.`EncryptionKey` = `EncryptionKey` WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DiskMountDelete`
GO
CREATE PROCEDURE `vz_DiskMountDelete`(IN `DiskMountId` CHAR(36))
BEGIN
  DELETE t FROM `DiskMount` t WHERE t.`DiskMountId` = `DiskMountId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DiskMountInsert`
GO
CREATE PROCEDURE `vz_DiskMountInsert`(IN `DiskMountId` CHAR(36), IN `AliveTime` DATETIME(3), IN `Port` TEXT, IN `Address` TEXT, IN `StubFileName` TEXT, IN `BaseFlatFileName` TEXT, IN `ConnectionVersion` TEXT, IN `MoRef` TEXT, IN `SnapshotName` TEXT, IN `TransportMethod` INT, IN `VixTmpDir` TEXT, IN `VixTimeoutInSeconds` INT, IN `Username` TEXT, IN `Password` LONGBLOB, IN `DeviceCommandParameter` TEXT, IN `TargetTypeId` TINYINT UNSIGNED, IN `VirtualApplianceUuid` VARCHAR(255))
BEGIN
  INSERT INTO `DiskMount` (`DiskMountId`, `AliveTime`, `Port`, `Address`, `StubFileName`, `BaseFlatFileName`, `ConnectionVersion`, `MoRef`, `SnapshotName`, `TransportMethod`, `VixTmpDir`, `VixTimeoutInSeconds`, `Username`, `Password`, `DeviceCommandParameter`, `TargetTypeId`, `VirtualApplianceUuid`) VALUES (`DiskMountId`, `AliveTime`, `Port`, `Address`, `StubFileName`, `BaseFlatFileName`, `ConnectionVersion`, `MoRef`, `SnapshotName`, `TransportMethod`, `VixTmpDir`, `VixTimeoutInSeconds`, `Username`, `Password`, `DeviceCommandParameter`, `TargetTypeId`, `VirtualApplianceUuid`);
END
GO
DROP PROCEDURE IF EXISTS `vz_DiskMountSelectAll`
GO
CREATE PROCEDURE `vz_DiskMountSelectAll`()
BEGIN
  SELECT t.* FROM `DiskMount` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_DiskMountSelectByDeviceCommandParameter`
GO
CREATE PROCEDURE `vz_DiskMountSelectByDeviceCommandParameter`(IN `DeviceCommandParameter` TEXT)
BEGIN
  SELECT t.* FROM `DiskMount` t WHERE t.`DeviceCommandParameter` = `DeviceCommandParameter`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DiskMountSelectByDiskMountId`
GO
CREATE PROCEDURE `vz_DiskMountSelectByDiskMountId`(IN `DiskMountId` CHAR(36))
BEGIN
  SELECT t.* FROM `DiskMount` t WHERE t.`DiskMountId` = `DiskMountId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DiskMountSelectByTargetTypeId`
GO
CREATE PROCEDURE `vz_DiskMountSelectByTargetTypeId`(IN `TargetTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `DiskMount` t WHERE t.`TargetTypeId` = `TargetTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_DiskMountUpdate`
GO
CREATE PROCEDURE `vz_DiskMountUpdate`(IN `DiskMountId` CHAR(36), IN `AliveTime` DATETIME(3), IN `Port` TEXT, IN `Address` TEXT, IN `StubFileName` TEXT, IN `BaseFlatFileName` TEXT, IN `ConnectionVersion` TEXT, IN `MoRef` TEXT, IN `SnapshotName` TEXT, IN `TransportMethod` INT, IN `VixTmpDir` TEXT, IN `VixTimeoutInSeconds` INT, IN `Username` TEXT, IN `Password` LONGBLOB, IN `DeviceCommandParameter` TEXT, IN `TargetTypeId` TINYINT UNSIGNED, IN `VirtualApplianceUuid` VARCHAR(255))
BEGIN
  UPDATE `DiskMount` t SET t.`AliveTime` = `AliveTime`, t.`Port` = `Port`, t.`Address` = `Address`, t.`StubFileName` = `StubFileName`, t.`BaseFlatFileName` = `BaseFlatFileName`, t.`ConnectionVersion` = `ConnectionVersion`, t.`MoRef` = `MoRef`, t.`SnapshotName` = `SnapshotName`, t.`TransportMethod` = `TransportMethod`, t.`VixTmpDir` = `VixTmpDir`, t.`VixTimeoutInSeconds` = `VixTimeoutInSeconds`, t.`Username` = `Username`, t.`Password` = `Password`, t.`DeviceCommandParameter` = `DeviceCommandParameter`, t.`TargetTypeId` = `TargetTypeId`, t.`VirtualApplianceUuid` = `VirtualApplianceUuid` WHERE t.`DiskMountId` = `DiskMountId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_EmailAddressDelete`
GO
CREATE PROCEDURE `vz_EmailAddressDelete`(IN `EmailAddressId` CHAR(36))
BEGIN
  DELETE t FROM `EmailAddress` t WHERE t.`EmailAddressId` = `EmailAddressId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_EmailAddressInsert`
GO
CREATE PROCEDURE `vz_EmailAddressInsert`(IN `EmailAddressId` CHAR(36), IN `Name` TEXT, IN `EmailAddress` TEXT)
BEGIN
  INSERT INTO `EmailAddress` (`EmailAddressId`, `Name`, `EmailAddress`) VALUES (`EmailAddressId`, `Name`, `EmailAddress`);
END
GO
DROP PROCEDURE IF EXISTS `vz_EmailAddressSelectAll`
GO
CREATE PROCEDURE `vz_EmailAddressSelectAll`()
BEGIN
  SELECT t.* FROM `EmailAddress` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_EmailAddressSelectByEmailAddressId`
GO
CREATE PROCEDURE `vz_EmailAddressSelectByEmailAddressId`(IN `EmailAddressId` CHAR(36))
BEGIN
  SELECT t.* FROM `EmailAddress` t WHERE t.`EmailAddressId` = `EmailAddressId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_EmailAddressUpdate`
GO
CREATE PROCEDURE `vz_EmailAddressUpdate`(IN `EmailAddressId` CHAR(36), IN `Name` TEXT, IN `EmailAddress` TEXT)
BEGIN
  UPDATE `EmailAddress` t SET t.`Name` = `Name`, t.`EmailAddress` = `EmailAddress` WHERE t.`EmailAddressId` = `EmailAddressId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTaskDelete`
GO
CREATE PROCEDURE `vz_RestoreTaskDelete`(IN `TaskId` CHAR(36))
BEGIN
  DELETE t FROM `RestoreTask` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTaskInsert`
GO
CREATE PROCEDURE `vz_RestoreTaskInsert`(IN `TaskId` CHAR(36), IN `SavePointId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `RestoreType` TINYINT UNSIGNED)
BEGIN
  INSERT INTO `RestoreTask` (`TaskId`, `SavePointId`, `InventorySourceConnectionId`, `RestoreType`) VALUES (`TaskId`, `SavePointId`, `InventorySourceConnectionId`, `RestoreType`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTaskSelectAll`
GO
CREATE PROCEDURE `vz_RestoreTaskSelectAll`()
BEGIN
  SELECT t.* FROM `RestoreTask` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTaskSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_RestoreTaskSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `RestoreTask` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTaskSelectBySavePointId`
GO
CREATE PROCEDURE `vz_RestoreTaskSelectBySavePointId`(IN `SavePointId` CHAR(36))
BEGIN
  SELECT t.* FROM `RestoreTask` t WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTaskSelectByTaskId`
GO
CREATE PROCEDURE `vz_RestoreTaskSelectByTaskId`(IN `TaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `RestoreTask` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTaskUpdate`
GO
CREATE PROCEDURE `vz_RestoreTaskUpdate`(IN `TaskId` CHAR(36), IN `SavePointId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `RestoreType` TINYINT UNSIGNED)
BEGIN
  UPDATE `RestoreTask` t SET t.`SavePointId` = `SavePointId`, t.`InventorySourceConnectionId` = `InventorySourceConnectionId`, t.`RestoreType` = `RestoreType` WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositorySFTPDelete`
GO
CREATE PROCEDURE `vz_RepositorySFTPDelete`(IN `RepositoryId` CHAR(36))
BEGIN
  DELETE t FROM `RepositorySFTP` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositorySFTPInsert`
GO
CREATE PROCEDURE `vz_RepositorySFTPInsert`(IN `RepositoryId` CHAR(36), IN `Port` INT, IN `TimeOut` INT)
BEGIN
  INSERT INTO `RepositorySFTP` (`RepositoryId`, `Port`, `TimeOut`) VALUES (`RepositoryId`, `Port`, `TimeOut`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositorySFTPSelectAll`
GO
CREATE PROCEDURE `vz_RepositorySFTPSelectAll`()
BEGIN
  SELECT t.* FROM `RepositorySFTP` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositorySFTPSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositorySFTPSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositorySFTP` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositorySFTPUpdate`
GO
CREATE PROCEDURE `vz_RepositorySFTPUpdate`(IN `RepositoryId` CHAR(36), IN `Port` INT, IN `TimeOut` INT)
BEGIN
  UPDATE `RepositorySFTP` t SET t.`Port` = `Port`, t.`TimeOut` = `TimeOut` WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_InventorySourceConnectionDelete`
GO
CREATE PROCEDURE `vz_InventorySourceConnectionDelete`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  UPDATE `InventorySourceConnection` t SET t.IsDeleted = 1 WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_InventorySourceConnectionInsert`
GO
CREATE PROCEDURE `vz_InventorySourceConnectionInsert`(IN `InventorySourceConnectionId` CHAR(36), IN `InventorySourceConnectionTypeId` TINYINT UNSIGNED, IN `Address` TEXT, IN `ApiUserName` TEXT, IN `ApiPassword` LONGBLOB, IN `ApiPort` INT, IN `SshUserName` TEXT, IN `SshPassword` LONGBLOB, IN `SshPort` INT, IN `RootPassword` LONGBLOB, IN `CreatedDate` DATETIME(3), IN `UpdatedDate` DATETIME(3), IN `AgentInstallDir` TEXT)
BEGIN
  INSERT INTO `InventorySourceConnection` (`InventorySourceConnectionId`, `InventorySourceConnectionTypeId`, `Address`, `ApiUserName`, `ApiPassword`, `ApiPort`, `SshUserName`, `SshPassword`, `SshPort`, `RootPassword`, `CreatedDate`, `UpdatedDate`, `AgentInstallDir`) VALUES (`InventorySourceConnectionId`, `InventorySourceConnectionTypeId`, `Address`, `ApiUserName`, `ApiPassword`, `ApiPort`, `SshUserName`, `SshPassword`, `SshPort`, `RootPassword`, `CreatedDate`, `UpdatedDate`, `AgentInstallDir`);
END
GO
DROP PROCEDURE IF EXISTS `vz_InventorySourceConnectionSelectAll`
GO
CREATE PROCEDURE `vz_InventorySourceConnectionSelectAll`()
BEGIN
  SELECT t.* FROM `InventorySourceConnection` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_InventorySourceConnectionSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_InventorySourceConnectionSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `InventorySourceConnection` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_InventorySourceConnectionSelectByInventorySourceConnectionTyp`
GO
CREATE PROCEDURE `vz_InventorySourceConnectionSelectByInventorySourceConnectionTyp`(IN `InventorySourceConnectionTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `InventorySourceConnection` t WHERE t.`InventorySourceConnectionTypeId` = `InventorySourceConnectionTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_InventorySourceConnectionUpdate`
GO
CREATE PROCEDURE `vz_InventorySourceConnectionUpdate`(IN `InventorySourceConnectionId` CHAR(36), IN `InventorySourceConnectionTypeId` TINYINT UNSIGNED, IN `Address` TEXT, IN `ApiUserName` TEXT, IN `ApiPassword` LONGBLOB, IN `ApiPort` INT, IN `SshUserName` TEXT, IN `SshPassword` LONGBLOB, IN `SshPort` INT, IN `RootPassword` LONGBLOB, IN `CreatedDate` DATETIME(3), IN `UpdatedDate` DATETIME(3), IN `AgentInstallDir` TEXT)
BEGIN
  UPDATE `InventorySourceConnection` t SET t.`InventorySourceConnectionTypeId` = `InventorySourceConnectionTypeId`, t.`Address` = `Address`, t.`ApiUserName` = `ApiUserName`, t.`ApiPassword` = `ApiPassword`, t.`ApiPort` = `ApiPort`, t.`SshUserName` = `SshUserName`, t.`SshPassword` = `SshPassword`, t.`SshPort` = `SshPort`, t.`RootPassword` = `RootPassword`, t.`CreatedDate` = `CreatedDate`, t.`UpdatedDate` = `UpdatedDate`, t.`AgentInstallDir` = `AgentInstallDir` WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateDelete`
GO
CREATE PROCEDURE `vz_JobSearchTemplateDelete`(IN `JobSearchTemplateId` CHAR(36))
BEGIN
  DELETE t FROM `JobSearchTemplate` t WHERE t.`JobSearchTemplateId` = `JobSearchTemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateInsert`
GO
CREATE PROCEDURE `vz_JobSearchTemplateInsert`(IN `JobSearchTemplateId` CHAR(36), IN `Name` TEXT, IN `JobSearchTemplateTypeId` TINYINT UNSIGNED, IN `JobTypeId` TINYINT UNSIGNED, IN `JobStatusId` TINYINT UNSIGNED, IN `TaskStatusId` TINYINT UNSIGNED, IN `FromDate` DATETIME(3), IN `ToDate` DATETIME(3), IN `InventorySourceConnectionId` CHAR(36), IN `VirtualMachineName` TEXT, IN `RepositoryId` CHAR(36))
BEGIN
  INSERT INTO `JobSearchTemplate` (`JobSearchTemplateId`, `Name`, `JobSearchTemplateTypeId`, `JobTypeId`, `JobStatusId`, `TaskStatusId`, `FromDate`, `ToDate`, `InventorySourceConnectionId`, `VirtualMachineName`, `RepositoryId`) VALUES (`JobSearchTemplateId`, `Name`, `JobSearchTemplateTypeId`, `JobTypeId`, `JobStatusId`, `TaskStatusId`, `FromDate`, `ToDate`, `InventorySourceConnectionId`, `VirtualMachineName`, `RepositoryId`);
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateSelectAll`
GO
CREATE PROCEDURE `vz_JobSearchTemplateSelectAll`()
BEGIN
  SELECT t.* FROM `JobSearchTemplate` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_JobSearchTemplateSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `JobSearchTemplate` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateSelectByJobSearchTemplateId`
GO
CREATE PROCEDURE `vz_JobSearchTemplateSelectByJobSearchTemplateId`(IN `JobSearchTemplateId` CHAR(36))
BEGIN
  SELECT t.* FROM `JobSearchTemplate` t WHERE t.`JobSearchTemplateId` = `JobSearchTemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateSelectByJobSearchTemplateTypeId`
GO
CREATE PROCEDURE `vz_JobSearchTemplateSelectByJobSearchTemplateTypeId`(IN `JobSearchTemplateTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `JobSearchTemplate` t WHERE t.`JobSearchTemplateTypeId` = `JobSearchTemplateTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateSelectByJobStatusId`
GO
CREATE PROCEDURE `vz_JobSearchTemplateSelectByJobStatusId`(IN `JobStatusId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `JobSearchTemplate` t WHERE t.`JobStatusId` = `JobStatusId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateSelectByJobTypeId`
GO
CREATE PROCEDURE `vz_JobSearchTemplateSelectByJobTypeId`(IN `JobTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `JobSearchTemplate` t WHERE t.`JobTypeId` = `JobTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_JobSearchTemplateSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `JobSearchTemplate` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateSelectByTaskStatusId`
GO
CREATE PROCEDURE `vz_JobSearchTemplateSelectByTaskStatusId`(IN `TaskStatusId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `JobSearchTemplate` t WHERE t.`TaskStatusId` = `TaskStatusId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_JobSearchTemplateUpdate`
GO
CREATE PROCEDURE `vz_JobSearchTemplateUpdate`(IN `JobSearchTemplateId` CHAR(36), IN `Name` TEXT, IN `JobSearchTemplateTypeId` TINYINT UNSIGNED, IN `JobTypeId` TINYINT UNSIGNED, IN `JobStatusId` TINYINT UNSIGNED, IN `TaskStatusId` TINYINT UNSIGNED, IN `FromDate` DATETIME(3), IN `ToDate` DATETIME(3), IN `InventorySourceConnectionId` CHAR(36), IN `VirtualMachineName` TEXT, IN `RepositoryId` CHAR(36))
BEGIN
  UPDATE `JobSearchTemplate` t SET t.`Name` = `Name`, t.`JobSearchTemplateTypeId` = `JobSearchTemplateTypeId`, t.`JobTypeId` = `JobTypeId`, t.`JobStatusId` = `JobStatusId`, t.`TaskStatusId` = `TaskStatusId`, t.`FromDate` = `FromDate`, t.`ToDate` = `ToDate`, t.`InventorySourceConnectionId` = `InventorySourceConnectionId`, t.`VirtualMachineName` = `VirtualMachineName`, t.`RepositoryId` = `RepositoryId` WHERE t.`JobSearchTemplateId` = `JobSearchTemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateTaskDelete`
GO
CREATE PROCEDURE `vz_RestoreTemplateTaskDelete`(IN `RestoreTemplateTaskId` CHAR(36))
BEGIN
  DELETE t FROM `RestoreTemplateTask` t WHERE t.`RestoreTemplateTaskId` = `RestoreTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateTaskInsert`
GO
CREATE PROCEDURE `vz_RestoreTemplateTaskInsert`(IN `RestoreTemplateTaskId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `SavePointId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `DestinationPrimaryDatastoreVirtualizationObjectId` TEXT, IN `DestinationPrimaryDatastoreName` TEXT, IN `RestoreAsVmName` TEXT, IN `TargetHostVirtualizationObjectId` TEXT, IN `TargetHostName` TEXT)
BEGIN
  INSERT INTO `RestoreTemplateTask` (`RestoreTemplateTaskId`, `TemplateVersionId`, `SavePointId`, `InventorySourceConnectionId`, `DestinationPrimaryDatastoreVirtualizationObjectId`, `DestinationPrimaryDatastoreName`, `RestoreAsVmName`, `TargetHostVirtualizationObjectId`, `TargetHostName`) VALUES (`RestoreTemplateTaskId`, `TemplateVersionId`, `SavePointId`, `InventorySourceConnectionId`, `DestinationPrimaryDatastoreVirtualizationObjectId`, `DestinationPrimaryDatastoreName`, `RestoreAsVmName`, `TargetHostVirtualizationObjectId`, `TargetHostName`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateTaskSelectAll`
GO
CREATE PROCEDURE `vz_RestoreTemplateTaskSelectAll`()
BEGIN
  SELECT t.* FROM `RestoreTemplateTask` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateTaskSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_RestoreTemplateTaskSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `RestoreTemplateTask` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateTaskSelectByRestoreTemplateTaskId`
GO
CREATE PROCEDURE `vz_RestoreTemplateTaskSelectByRestoreTemplateTaskId`(IN `RestoreTemplateTaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `RestoreTemplateTask` t WHERE t.`RestoreTemplateTaskId` = `RestoreTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateTaskSelectBySavePointId`
GO
CREATE PROCEDURE `vz_RestoreTemplateTaskSelectBySavePointId`(IN `SavePointId` CHAR(36))
BEGIN
  SELECT t.* FROM `RestoreTemplateTask` t WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateTaskSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_RestoreTemplateTaskSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `RestoreTemplateTask` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateTaskUpdate`
GO
CREATE PROCEDURE `vz_RestoreTemplateTaskUpdate`(IN `RestoreTemplateTaskId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `SavePointId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `DestinationPrimaryDatastoreVirtualizationObjectId` TEXT, IN `DestinationPrimaryDatastoreName` TEXT, IN `RestoreAsVmName` TEXT, IN `TargetHostVirtualizationObjectId` TEXT, IN `TargetHostName` TEXT)
BEGIN
  UPDATE `RestoreTemplateTask` t SET t.`TemplateVersionId` = `TemplateVersionId`, t.`SavePointId` = `SavePointId`, t.`InventorySourceConnectionId` = `InventorySourceConnectionId`, t.`DestinationPrimaryDatastoreVirtualizationObjectId` = `DestinationPrimaryDatastoreVirtualizationObjectId`, t.`DestinationPrimaryDatastoreName` = `DestinationPrimaryDatastoreName`, t.`RestoreAsVmName` = `RestoreAsVmName`, t.`TargetHostVirtualizationObjectId` = `TargetHostVirtualizationObjectId`, t.`TargetHostName` = `TargetHostName` WHERE t.`RestoreTemplateTaskId` = `RestoreTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateDelete`
GO
CREATE PROCEDURE `vz_RestoreTemplateDelete`(IN `TemplateVersionId` CHAR(36))
BEGIN
  DELETE t FROM `RestoreTemplate` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateInsert`
GO
CREATE PROCEDURE `vz_RestoreTemplateInsert`(IN `TemplateVersionId` CHAR(36), IN `PowerOnAfterRestoreFlag` TINYINT(1), IN `OverwriteVMFlag` TINYINT(1), IN `OverwriteDiskFilesFlag` TINYINT(1), IN `UpdateVMNotesFlag` TINYINT(1), IN `PerformNetworkRestoreOnFailureFlag` TINYINT(1), IN `UseAdvancedTransport` TINYINT(1), IN `AutoSelectTransport` TINYINT(1), IN `UseSSLforLAN` TINYINT(1), IN `RunLocal` TINYINT(1), IN `RestoreType` TINYINT UNSIGNED)
BEGIN
  INSERT INTO `RestoreTemplate` (`TemplateVersionId`, `PowerOnAfterRestoreFlag`, `OverwriteVMFlag`, `OverwriteDiskFilesFlag`, `UpdateVMNotesFlag`, `PerformNetworkRestoreOnFailureFlag`, `UseAdvancedTransport`, `AutoSelectTransport`, `UseSSLforLAN`, `RunLocal`, `RestoreType`) VALUES (`TemplateVersionId`, `PowerOnAfterRestoreFlag`, `OverwriteVMFlag`, `OverwriteDiskFilesFlag`, `UpdateVMNotesFlag`, `PerformNetworkRestoreOnFailureFlag`, `UseAdvancedTransport`, `AutoSelectTransport`, `UseSSLforLAN`, `RunLocal`, `RestoreType`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateSelectAll`
GO
CREATE PROCEDURE `vz_RestoreTemplateSelectAll`()
BEGIN
  SELECT t.* FROM `RestoreTemplate` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_RestoreTemplateSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `RestoreTemplate` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RestoreTemplateUpdate`
GO
CREATE PROCEDURE `vz_RestoreTemplateUpdate`(IN `TemplateVersionId` CHAR(36), IN `PowerOnAfterRestoreFlag` TINYINT(1), IN `OverwriteVMFlag` TINYINT(1), IN `OverwriteDiskFilesFlag` TINYINT(1), IN `UpdateVMNotesFlag` TINYINT(1), IN `PerformNetworkRestoreOnFailureFlag` TINYINT(1), IN `UseAdvancedTransport` TINYINT(1), IN `AutoSelectTransport` TINYINT(1), IN `UseSSLforLAN` TINYINT(1), IN `RunLocal` TINYINT(1), IN `RestoreType` TINYINT UNSIGNED)
BEGIN
  UPDATE `RestoreTemplate` t SET t.`PowerOnAfterRestoreFlag` = `PowerOnAfterRestoreFlag`, t.`OverwriteVMFlag` = `OverwriteVMFlag`, t.`OverwriteDiskFilesFlag` = `OverwriteDiskFilesFlag`, t.`UpdateVMNotesFlag` = `UpdateVMNotesFlag`, t.`PerformNetworkRestoreOnFailureFlag` = `PerformNetworkRestoreOnFailureFlag`, t.`UseAdvancedTransport` = `UseAdvancedTransport`, t.`AutoSelectTransport` = `AutoSelectTransport`, t.`UseSSLforLAN` = `UseSSLforLAN`, t.`RunLocal` = `RunLocal`, t.`RestoreType` = `RestoreType` WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskDelete`
GO
CREATE PROCEDURE `vz_TaskDelete`(IN `TaskId` CHAR(36))
BEGIN
  DELETE t FROM `Task` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskInsert`
GO
CREATE PROCEDURE `vz_TaskInsert`(IN `TaskId` CHAR(36), IN `JobId` CHAR(36), IN `TaskStateId` TINYINT UNSIGNED, IN `TaskStatusId` TINYINT UNSIGNED, IN `TaskTypeId` TINYINT UNSIGNED, IN `VmUuid` VARCHAR(255), IN `VmName` TEXT, IN `StartTime` DATETIME(3), IN `EndTime` DATETIME(3), IN `Error` TEXT, IN `FiberToLanFailover` TINYINT(1), IN `TransportTypeId` TINYINT UNSIGNED, IN `VirtualApplianceId` CHAR(36), IN `BytesRead` DECIMAL(28,4), IN `BytesWritten` DECIMAL(28,4))
BEGIN
  INSERT INTO `Task` (`TaskId`, `JobId`, `TaskStateId`, `TaskStatusId`, `TaskTypeId`, `VmUuid`, `VmName`, `StartTime`, `EndTime`, `Error`, `FiberToLanFailover`, `TransportTypeId`, `VirtualApplianceId`, `BytesRead`, `BytesWritten`) VALUES (`TaskId`, `JobId`, `TaskStateId`, `TaskStatusId`, `TaskTypeId`, `VmUuid`, `VmName`, `StartTime`, `EndTime`, `Error`, `FiberToLanFailover`, `TransportTypeId`, `VirtualApplianceId`, `BytesRead`, `BytesWritten`);
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectAll`
GO
CREATE PROCEDURE `vz_TaskSelectAll`()
BEGIN
  SELECT t.* FROM `Task` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByJobId`
GO
CREATE PROCEDURE `vz_TaskSelectByJobId`(IN `JobId` CHAR(36))
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`JobId` = `JobId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByJobIdAndTaskStatusId`
GO
CREATE PROCEDURE `vz_TaskSelectByJobIdAndTaskStatusId`(IN `JobId` CHAR(36), IN `TaskStatusId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`JobId` = `JobId` AND t.`TaskStatusId` = `TaskStatusId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByJobIdAndTaskTypeId`
GO
CREATE PROCEDURE `vz_TaskSelectByJobIdAndTaskTypeId`(IN `JobId` CHAR(36), IN `TaskTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`JobId` = `JobId` AND t.`TaskTypeId` = `TaskTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByTaskId`
GO
CREATE PROCEDURE `vz_TaskSelectByTaskId`(IN `TaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByTaskStateId`
GO
CREATE PROCEDURE `vz_TaskSelectByTaskStateId`(IN `TaskStateId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`TaskStateId` = `TaskStateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByTaskStatusId`
GO
CREATE PROCEDURE `vz_TaskSelectByTaskStatusId`(IN `TaskStatusId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`TaskStatusId` = `TaskStatusId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByTaskTypeId`
GO
CREATE PROCEDURE `vz_TaskSelectByTaskTypeId`(IN `TaskTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`TaskTypeId` = `TaskTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByTransportTypeId`
GO
CREATE PROCEDURE `vz_TaskSelectByTransportTypeId`(IN `TransportTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`TransportTypeId` = `TransportTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskSelectByVirtualApplianceId`
GO
CREATE PROCEDURE `vz_TaskSelectByVirtualApplianceId`(IN `VirtualApplianceId` CHAR(36))
BEGIN
  SELECT t.* FROM `Task` t WHERE t.`VirtualApplianceId` = `VirtualApplianceId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_TaskUpdate`
GO
CREATE PROCEDURE `vz_TaskUpdate`(IN `TaskId` CHAR(36), IN `JobId` CHAR(36), IN `TaskStateId` TINYINT UNSIGNED, IN `TaskStatusId` TINYINT UNSIGNED, IN `TaskTypeId` TINYINT UNSIGNED, IN `VmUuid` VARCHAR(255), IN `VmName` TEXT, IN `StartTime` DATETIME(3), IN `EndTime` DATETIME(3), IN `Error` TEXT, IN `FiberToLanFailover` TINYINT(1), IN `TransportTypeId` TINYINT UNSIGNED, IN `VirtualApplianceId` CHAR(36), IN `BytesRead` DECIMAL(28,4), IN `BytesWritten` DECIMAL(28,4))
BEGIN
  UPDATE `Task` t SET t.`JobId` = `JobId`, t.`TaskStateId` = `TaskStateId`, t.`TaskStatusId` = `TaskStatusId`, t.`TaskTypeId` = `TaskTypeId`, t.`VmUuid` = `VmUuid`, t.`VmName` = `VmName`, t.`StartTime` = `StartTime`, t.`EndTime` = `EndTime`, t.`Error` = `Error`, t.`FiberToLanFailover` = `FiberToLanFailover`, t.`TransportTypeId` = `TransportTypeId`, t.`VirtualApplianceId` = `VirtualApplianceId`, t.`BytesRead` = `BytesRead`, t.`BytesWritten` = `BytesWritten` WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointXmlDelete`
GO
CREATE PROCEDURE `vz_SavePointXmlDelete`(IN `SavePointId` CHAR(36))
BEGIN
  DELETE t FROM `SavePointXml` t WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointXmlInsert`
GO
CREATE PROCEDURE `vz_SavePointXmlInsert`(IN `SavePointId` CHAR(36), IN `ManifestXml` LONGTEXT, IN `VMConfigurationXml` LONGTEXT)
BEGIN
  INSERT INTO `SavePointXml` (`SavePointId`, `ManifestXml`, `VMConfigurationXml`) VALUES (`SavePointId`, `ManifestXml`, `VMConfigurationXml`);
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointXmlSelectAll`
GO
CREATE PROCEDURE `vz_SavePointXmlSelectAll`()
BEGIN
  SELECT t.* FROM `SavePointXml` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointXmlSelectBySavePointId`
GO
CREATE PROCEDURE `vz_SavePointXmlSelectBySavePointId`(IN `SavePointId` CHAR(36))
BEGIN
  SELECT t.* FROM `SavePointXml` t WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointXmlUpdate`
GO
CREATE PROCEDURE `vz_SavePointXmlUpdate`(IN `SavePointId` CHAR(36), IN `ManifestXml` LONGTEXT, IN `VMConfigurationXml` LONGTEXT)
BEGIN
  UPDATE `SavePointXml` t SET t.`ManifestXml` = `ManifestXml`, t.`VMConfigurationXml` = `VMConfigurationXml` WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmExclusionDelete`
GO
CREATE PROCEDURE `vz_VmExclusionDelete`(IN `VmExclusionId` CHAR(36))
BEGIN
  DELETE t FROM `VmExclusion` t WHERE t.`VmExclusionId` = `VmExclusionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmExclusionInsert`
GO
CREATE PROCEDURE `vz_VmExclusionInsert`(IN `VmExclusionId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `VmUuid` VARCHAR(255), IN `VmName` TEXT)
BEGIN
  INSERT INTO `VmExclusion` (`VmExclusionId`, `TemplateVersionId`, `VmUuid`, `VmName`) VALUES (`VmExclusionId`, `TemplateVersionId`, `VmUuid`, `VmName`);
END
GO
DROP PROCEDURE IF EXISTS `vz_VmExclusionSelectAll`
GO
CREATE PROCEDURE `vz_VmExclusionSelectAll`()
BEGIN
  SELECT t.* FROM `VmExclusion` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmExclusionSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_VmExclusionSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `VmExclusion` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmExclusionSelectByVmExclusionId`
GO
CREATE PROCEDURE `vz_VmExclusionSelectByVmExclusionId`(IN `VmExclusionId` CHAR(36))
BEGIN
  SELECT t.* FROM `VmExclusion` t WHERE t.`VmExclusionId` = `VmExclusionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmExclusionUpdate`
GO
CREATE PROCEDURE `vz_VmExclusionUpdate`(IN `VmExclusionId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `VmUuid` VARCHAR(255), IN `VmName` TEXT)
BEGIN
  UPDATE `VmExclusion` t SET t.`TemplateVersionId` = `TemplateVersionId`, t.`VmUuid` = `VmUuid`, t.`VmName` = `VmName` WHERE t.`VmExclusionId` = `VmExclusionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmIncludedDiskDelete`
GO
CREATE PROCEDURE `vz_VmIncludedDiskDelete`(IN `VmSkippedDiskId` CHAR(36))
BEGIN
  DELETE t FROM `VmIncludedDisk` t WHERE t.`VmSkippedDiskId` = `VmSkippedDiskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmIncludedDiskInsert`
GO
CREATE PROCEDURE `vz_VmIncludedDiskInsert`(IN `VmSkippedDiskId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `DiskAddress` TEXT)
BEGIN
  INSERT INTO `VmIncludedDisk` (`VmSkippedDiskId`, `TemplateVersionId`, `DiskAddress`) VALUES (`VmSkippedDiskId`, `TemplateVersionId`, `DiskAddress`);
END
GO
DROP PROCEDURE IF EXISTS `vz_VmIncludedDiskSelectAll`
GO
CREATE PROCEDURE `vz_VmIncludedDiskSelectAll`()
BEGIN
  SELECT t.* FROM `VmIncludedDisk` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmIncludedDiskSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_VmIncludedDiskSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `VmIncludedDisk` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmIncludedDiskSelectByVmSkippedDiskId`
GO
CREATE PROCEDURE `vz_VmIncludedDiskSelectByVmSkippedDiskId`(IN `VmSkippedDiskId` CHAR(36))
BEGIN
  SELECT t.* FROM `VmIncludedDisk` t WHERE t.`VmSkippedDiskId` = `VmSkippedDiskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmIncludedDiskUpdate`
GO
CREATE PROCEDURE `vz_VmIncludedDiskUpdate`(IN `VmSkippedDiskId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `DiskAddress` TEXT)
BEGIN
  UPDATE `VmIncludedDisk` t SET t.`TemplateVersionId` = `TemplateVersionId`, t.`DiskAddress` = `DiskAddress` WHERE t.`VmSkippedDiskId` = `VmSkippedDiskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmDeviceMappingDelete`
GO
CREATE PROCEDURE `vz_VmDeviceMappingDelete`(IN `VmDeviceMappingId` CHAR(36))
BEGIN
  DELETE t FROM `VmDeviceMapping` t WHERE t.`VmDeviceMappingId` = `VmDeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmDeviceMappingInsert`
GO
CREATE PROCEDURE `vz_VmDeviceMappingInsert`(IN `VmDeviceMappingId` CHAR(36), IN `RestoreTemplateTaskId` CHAR(36), IN `DeviceMappingTypeId` TINYINT UNSIGNED, IN `FromDevice` TEXT, IN `ToDevice` TEXT, IN `ToDeviceName` TEXT)
BEGIN
  INSERT INTO `VmDeviceMapping` (`VmDeviceMappingId`, `RestoreTemplateTaskId`, `DeviceMappingTypeId`, `FromDevice`, `ToDevice`, `ToDeviceName`) VALUES (`VmDeviceMappingId`, `RestoreTemplateTaskId`, `DeviceMappingTypeId`, `FromDevice`, `ToDevice`, `ToDeviceName`);
END
GO
DROP PROCEDURE IF EXISTS `vz_VmDeviceMappingSelectAll`
GO
CREATE PROCEDURE `vz_VmDeviceMappingSelectAll`()
BEGIN
  SELECT t.* FROM `VmDeviceMapping` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmDeviceMappingSelectByDeviceMappingTypeId`
GO
CREATE PROCEDURE `vz_VmDeviceMappingSelectByDeviceMappingTypeId`(IN `DeviceMappingTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `VmDeviceMapping` t WHERE t.`DeviceMappingTypeId` = `DeviceMappingTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmDeviceMappingSelectByRestoreTemplateTaskId`
GO
CREATE PROCEDURE `vz_VmDeviceMappingSelectByRestoreTemplateTaskId`(IN `RestoreTemplateTaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `VmDeviceMapping` t WHERE t.`RestoreTemplateTaskId` = `RestoreTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmDeviceMappingSelectByVmDeviceMappingId`
GO
CREATE PROCEDURE `vz_VmDeviceMappingSelectByVmDeviceMappingId`(IN `VmDeviceMappingId` CHAR(36))
BEGIN
  SELECT t.* FROM `VmDeviceMapping` t WHERE t.`VmDeviceMappingId` = `VmDeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_VmDeviceMappingUpdate`
GO
CREATE PROCEDURE `vz_VmDeviceMappingUpdate`(IN `VmDeviceMappingId` CHAR(36), IN `RestoreTemplateTaskId` CHAR(36), IN `DeviceMappingTypeId` TINYINT UNSIGNED, IN `FromDevice` TEXT, IN `ToDevice` TEXT, IN `ToDeviceName` TEXT)
BEGIN
  UPDATE `VmDeviceMapping` t SET t.`RestoreTemplateTaskId` = `RestoreTemplateTaskId`, t.`DeviceMappingTypeId` = `DeviceMappingTypeId`, t.`FromDevice` = `FromDevice`, t.`ToDevice` = `ToDevice`, t.`ToDeviceName` = `ToDeviceName` WHERE t.`VmDeviceMappingId` = `VmDeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseDelete`
GO
CREATE PROCEDURE `vz_LicenseDelete`(IN `ProductName` TEXT)
BEGIN
  DELETE t FROM `License` t WHERE t.`ProductName` = `ProductName`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseInsert`
GO
CREATE PROCEDURE `vz_LicenseInsert`(IN `ProductName` TEXT, IN `LicenseInfo` LONGBLOB)
BEGIN
  INSERT INTO `License` (`ProductName`, `LicenseInfo`) VALUES (`ProductName`, `LicenseInfo`);
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseSelectAll`
GO
CREATE PROCEDURE `vz_LicenseSelectAll`()
BEGIN
  SELECT t.* FROM `License` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseSelectByProductName`
GO
CREATE PROCEDURE `vz_LicenseSelectByProductName`(IN `ProductName` TEXT)
BEGIN
  SELECT t.* FROM `License` t WHERE t.`ProductName` = `ProductName`;
END
GO
DROP PROCEDURE IF EXISTS `vz_LicenseUpdate`
GO
CREATE PROCEDURE `vz_LicenseUpdate`(IN `ProductName` TEXT, IN `LicenseInfo` LONGBLOB)
BEGIN
  UPDATE `License` t SET t.`LicenseInfo` = `LicenseInfo` WHERE t.`ProductName` = `ProductName`;
END
GO
DROP PROCEDURE IF EXISTS `vz_NotificationDelete`
GO
CREATE PROCEDURE `vz_NotificationDelete`(IN `NotificationId` CHAR(36))
BEGIN
  DELETE t FROM `Notification` t WHERE t.`NotificationId` = `NotificationId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_NotificationInsert`
GO
CREATE PROCEDURE `vz_NotificationInsert`(IN `NotificationId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `EmailAddress` TEXT)
BEGIN
  INSERT INTO `Notification` (`NotificationId`, `TemplateVersionId`, `EmailAddress`) VALUES (`NotificationId`, `TemplateVersionId`, `EmailAddress`);
END
GO
DROP PROCEDURE IF EXISTS `vz_NotificationSelectAll`
GO
CREATE PROCEDURE `vz_NotificationSelectAll`()
BEGIN
  SELECT t.* FROM `Notification` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_NotificationSelectByNotificationId`
GO
CREATE PROCEDURE `vz_NotificationSelectByNotificationId`(IN `NotificationId` CHAR(36))
BEGIN
  SELECT t.* FROM `Notification` t WHERE t.`NotificationId` = `NotificationId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_NotificationSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_NotificationSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `Notification` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_NotificationUpdate`
GO
CREATE PROCEDURE `vz_NotificationUpdate`(IN `NotificationId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `EmailAddress` TEXT)
BEGIN
  UPDATE `Notification` t SET t.`TemplateVersionId` = `TemplateVersionId`, t.`EmailAddress` = `EmailAddress` WHERE t.`NotificationId` = `NotificationId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RecurrenceDelete`
GO
CREATE PROCEDURE `vz_RecurrenceDelete`(IN `TemplateVersionId` CHAR(36))
BEGIN
  DELETE t FROM `Recurrence` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RecurrenceInsert`
GO
CREATE PROCEDURE `vz_RecurrenceInsert`(IN `TemplateVersionId` CHAR(36), IN `StartTime` DATETIME(3), IN `DayOfMonth` TINYINT UNSIGNED, IN `DaysOfWeek` TINYINT UNSIGNED, IN `Frequency` TINYINT UNSIGNED, IN `Interval` INT, IN `MonthOfYear` TINYINT UNSIGNED, IN `OccurenceOfDayInMonth` TINYINT UNSIGNED, IN `ScheduleType` TINYINT(1), IN `RangeEndDate` DATETIME(3), IN `RangeLimit` TINYINT UNSIGNED, IN `RangeMaxOccurrences` INT, IN `RangeStartDate` DATETIME(3), IN `IntervalDay` INT, IN `IntervalHour` INT, IN `IntervalMinute` INT)
BEGIN
  INSERT INTO `Recurrence` (`TemplateVersionId`, `StartTime`, `DayOfMonth`, `DaysOfWeek`, `Frequency`, `Interval`, `MonthOfYear`, `OccurenceOfDayInMonth`, `ScheduleType`, `RangeEndDate`, `RangeLimit`, `RangeMaxOccurrences`, `RangeStartDate`, `IntervalDay`, `IntervalHour`, `IntervalMinute`) VALUES (`TemplateVersionId`, `StartTime`, `DayOfMonth`, `DaysOfWeek`, `Frequency`, `Interval`, `MonthOfYear`, `OccurenceOfDayInMonth`, `ScheduleType`, `RangeEndDate`, `RangeLimit`, `RangeMaxOccurrences`, `RangeStartDate`, `IntervalDay`, `IntervalHour`, `IntervalMinute`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RecurrenceSelectAll`
GO
CREATE PROCEDURE `vz_RecurrenceSelectAll`()
BEGIN
  SELECT t.* FROM `Recurrence` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RecurrenceSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_RecurrenceSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `Recurrence` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RecurrenceUpdate`
GO
CREATE PROCEDURE `vz_RecurrenceUpdate`(IN `TemplateVersionId` CHAR(36), IN `StartTime` DATETIME(3), IN `DayOfMonth` TINYINT UNSIGNED, IN `DaysOfWeek` TINYINT UNSIGNED, IN `Frequency` TINYINT UNSIGNED, IN `Interval` INT, IN `MonthOfYear` TINYINT UNSIGNED, IN `OccurenceOfDayInMonth` TINYINT UNSIGNED, IN `ScheduleType` TINYINT(1), IN `RangeEndDate` DATETIME(3), IN `RangeLimit` TINYINT UNSIGNED, IN `RangeMaxOccurrences` INT, IN `RangeStartDate` DATETIME(3), IN `IntervalDay` INT, IN `IntervalHour` INT, IN `IntervalMinute` INT)
BEGIN
  UPDATE `Recurrence` t SET t.`StartTime` = `StartTime`, t.`DayOfMonth` = `DayOfMonth`, t.`DaysOfWeek` = `DaysOfWeek`, t.`Frequency` = `Frequency`, t.`Interval` = `Interval`, t.`MonthOfYear` = `MonthOfYear`, t.`OccurenceOfDayInMonth` = `OccurenceOfDayInMonth`, t.`ScheduleType` = `ScheduleType`, t.`RangeEndDate` = `RangeEndDate`, t.`RangeLimit` = `RangeLimit`, t.`RangeMaxOccurrences` = `RangeMaxOccurrences`, t.`RangeStartDate` = `RangeStartDate`, t.`IntervalDay` = `IntervalDay`, t.`IntervalHour` = `IntervalHour`, t.`IntervalMinute` = `IntervalMinute` WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateDelete`
GO
CREATE PROCEDURE `vz_BackupTemplateDelete`(IN `TemplateVersionId` CHAR(36))
BEGIN
  DELETE t FROM `BackupTemplate` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateInsert`
GO
CREATE PROCEDURE `vz_BackupTemplateInsert`(IN `TemplateVersionId` CHAR(36), IN `SpaceSavingTypeId` TINYINT UNSIGNED, IN `RetentionPolicyNumberOfSavePoints` INT, IN `SpaceSavingCountThreshold` INT, IN `SpaceSavingPercentSizeThreshold` INT, IN `BackupOnlyIfPoweredOnFlag` TINYINT(1), IN `CheckFreeSpaceOnDestinationFlag` TINYINT(1), IN `UseCompressionFlag` TINYINT(1), IN `UpdateVMNotesFlag` TINYINT(1), IN `EnableGuestQuiescingFlag` TINYINT(1), IN `ForceFullOnNextRun` TINYINT(1), IN `PerformNetworkBackupOnFailureFlag` TINYINT(1), IN `UseAdvancedTransport` TINYINT(1), IN `EnableActiveBlockTracking` TINYINT(1), IN `UseCatalogFlag` TINYINT(1), IN `AutoSelectTransport` TINYINT(1), IN `UseSSLforLAN` TINYINT(1), IN `RunLocal` TINYINT(1), IN `VSSLogTruncate` TINYINT(1), IN `VSSAppQuiescing` TINYINT(1))
BEGIN
  INSERT INTO `BackupTemplate` (`TemplateVersionId`, `SpaceSavingTypeId`, `RetentionPolicyNumberOfSavePoints`, `SpaceSavingCountThreshold`, `SpaceSavingPercentSizeThreshold`, `BackupOnlyIfPoweredOnFlag`, `CheckFreeSpaceOnDestinationFlag`, `UseCompressionFlag`, `UpdateVMNotesFlag`, `EnableGuestQuiescingFlag`, `ForceFullOnNextRun`, `PerformNetworkBackupOnFailureFlag`, `UseAdvancedTransport`, `EnableActiveBlockTracking`, `UseCatalogFlag`, `AutoSelectTransport`, `UseSSLforLAN`, `RunLocal`, `VSSLogTruncate`, `VSSAppQuiescing`) VALUES (`TemplateVersionId`, `SpaceSavingTypeId`, `RetentionPolicyNumberOfSavePoints`, `SpaceSavingCountThreshold`, `SpaceSavingPercentSizeThreshold`, `BackupOnlyIfPoweredOnFlag`, `CheckFreeSpaceOnDestinationFlag`, `UseCompressionFlag`, `UpdateVMNotesFlag`, `EnableGuestQuiescingFlag`, `ForceFullOnNextRun`, `PerformNetworkBackupOnFailureFlag`, `UseAdvancedTransport`, `EnableActiveBlockTracking`, `UseCatalogFlag`, `AutoSelectTransport`, `UseSSLforLAN`, `RunLocal`, `VSSLogTruncate`, `VSSAppQuiescing`);
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateSelectAll`
GO
CREATE PROCEDURE `vz_BackupTemplateSelectAll`()
BEGIN
  SELECT t.* FROM `BackupTemplate` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateSelectBySpaceSavingTypeId`
GO
CREATE PROCEDURE `vz_BackupTemplateSelectBySpaceSavingTypeId`(IN `SpaceSavingTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `BackupTemplate` t WHERE t.`SpaceSavingTypeId` = `SpaceSavingTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_BackupTemplateSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTemplate` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTemplateUpdate`
GO
CREATE PROCEDURE `vz_BackupTemplateUpdate`(IN `TemplateVersionId` CHAR(36), IN `SpaceSavingTypeId` TINYINT UNSIGNED, IN `RetentionPolicyNumberOfSavePoints` INT, IN `SpaceSavingCountThreshold` INT, IN `SpaceSavingPercentSizeThreshold` INT, IN `BackupOnlyIfPoweredOnFlag` TINYINT(1), IN `CheckFreeSpaceOnDestinationFlag` TINYINT(1), IN `UseCompressionFlag` TINYINT(1), IN `UpdateVMNotesFlag` TINYINT(1), IN `EnableGuestQuiescingFlag` TINYINT(1), IN `ForceFullOnNextRun` TINYINT(1), IN `PerformNetworkBackupOnFailureFlag` TINYINT(1), IN `UseAdvancedTransport` TINYINT(1), IN `EnableActiveBlockTracking` TINYINT(1), IN `UseCatalogFlag` TINYINT(1), IN `AutoSelectTransport` TINYINT(1), IN `UseSSLforLAN` TINYINT(1), IN `RunLocal` TINYINT(1), IN `VSSLogTruncate` TINYINT(1), IN `VSSAppQuiescing` TINYINT(1))
BEGIN
  UPDATE `BackupTemplate` t SET t.`SpaceSavingTypeId` = `SpaceSavingTypeId`, t.`RetentionPolicyNumberOfSavePoints` = `RetentionPolicyNumberOfSavePoints`, t.`SpaceSavingCountThreshold` = `SpaceSavingCountThreshold`, t.`SpaceSavingPercentSizeThreshold` = `SpaceSavingPercentSizeThreshold`, t.`BackupOnlyIfPoweredOnFlag` = `BackupOnlyIfPoweredOnFlag`, t.`CheckFreeSpaceOnDestinationFlag` = `CheckFreeSpaceOnDestinationFlag`, t.`UseCompressionFlag` = `UseCompressionFlag`, t.`UpdateVMNotesFlag` = `UpdateVMNotesFlag`, t.`EnableGuestQuiescingFlag` = `EnableGuestQuiescingFlag`, t.`ForceFullOnNextRun` = `ForceFullOnNextRun`, t.`PerformNetworkBackupOnFailureFlag` = `PerformNetworkBackupOnFailureFlag`, t.`UseAdvancedTransport` = `UseAdvancedTransport`, t.`EnableActiveBlockTracking` = `EnableActiveBlockTracking`, t.`UseCatalogFlag` = `UseCatalogFlag`, t.`AutoSelectTransport` = `AutoSelectTransport`, t.`UseSSLforLAN` = `UseSSLforLAN`, t.`RunLocal` = `RunLocal`, t.`VSSLogTruncate` = `VSSLogTruncate`, t.`VSSAppQuiescing` = `VSSAppQuiescing` WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupDelete`
GO
CREATE PROCEDURE `vz_BackupGroupDelete`(IN `BackupGroupId` CHAR(36))
BEGIN
  UPDATE `BackupGroup` t SET t.IsDeleted = 1 WHERE t.`BackupGroupId` = `BackupGroupId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupInsert`
GO
CREATE PROCEDURE `vz_BackupGroupInsert`(IN `BackupGroupId` CHAR(36), IN `BackupGroupName` TEXT, IN `PhysicalGroup` TINYINT(1))
BEGIN
  INSERT INTO `BackupGroup` (`BackupGroupId`, `BackupGroupName`, `PhysicalGroup`) VALUES (`BackupGroupId`, `BackupGroupName`, `PhysicalGroup`);
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupSelectAll`
GO
CREATE PROCEDURE `vz_BackupGroupSelectAll`()
BEGIN
  SELECT t.* FROM `BackupGroup` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupSelectByBackupGroupId`
GO
CREATE PROCEDURE `vz_BackupGroupSelectByBackupGroupId`(IN `BackupGroupId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupGroup` t WHERE t.`BackupGroupId` = `BackupGroupId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupGroupUpdate`
GO
CREATE PROCEDURE `vz_BackupGroupUpdate`(IN `BackupGroupId` CHAR(36), IN `BackupGroupName` TEXT, IN `PhysicalGroup` TINYINT(1))
BEGIN
  UPDATE `BackupGroup` t SET t.`BackupGroupName` = `BackupGroupName`, t.`PhysicalGroup` = `PhysicalGroup` WHERE t.`BackupGroupId` = `BackupGroupId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTaskDelete`
GO
CREATE PROCEDURE `vz_BackupTaskDelete`(IN `TaskId` CHAR(36))
BEGIN
  DELETE t FROM `BackupTask` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTaskInsert`
GO
CREATE PROCEDURE `vz_BackupTaskInsert`(IN `TaskId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `RepositoryId` CHAR(36), IN `SavePointId` CHAR(36))
BEGIN
  INSERT INTO `BackupTask` (`TaskId`, `InventorySourceConnectionId`, `RepositoryId`, `SavePointId`) VALUES (`TaskId`, `InventorySourceConnectionId`, `RepositoryId`, `SavePointId`);
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTaskSelectAll`
GO
CREATE PROCEDURE `vz_BackupTaskSelectAll`()
BEGIN
  SELECT t.* FROM `BackupTask` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTaskSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_BackupTaskSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTask` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTaskSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_BackupTaskSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTask` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTaskSelectBySavePointId`
GO
CREATE PROCEDURE `vz_BackupTaskSelectBySavePointId`(IN `SavePointId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTask` t WHERE t.`SavePointId` = `SavePointId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTaskSelectByTaskId`
GO
CREATE PROCEDURE `vz_BackupTaskSelectByTaskId`(IN `TaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `BackupTask` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_BackupTaskUpdate`
GO
CREATE PROCEDURE `vz_BackupTaskUpdate`(IN `TaskId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `RepositoryId` CHAR(36), IN `SavePointId` CHAR(36))
BEGIN
  UPDATE `BackupTask` t SET t.`InventorySourceConnectionId` = `InventorySourceConnectionId`, t.`RepositoryId` = `RepositoryId`, t.`SavePointId` = `SavePointId` WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFileCleanupDelete`
GO
CREATE PROCEDURE `vz_RepositoryFileCleanupDelete`(IN `RepositoryFileCleanupId` CHAR(36))
BEGIN
  DELETE t FROM `RepositoryFileCleanup` t WHERE t.`RepositoryFileCleanupId` = `RepositoryFileCleanupId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFileCleanupInsert`
GO
CREATE PROCEDURE `vz_RepositoryFileCleanupInsert`(IN `RepositoryFileCleanupId` CHAR(36), IN `RepositoryId` CHAR(36), IN `RelativePath` TEXT, IN `FileGuid` VARCHAR(255))
BEGIN
  INSERT INTO `RepositoryFileCleanup` (`RepositoryFileCleanupId`, `RepositoryId`, `RelativePath`, `FileGuid`) VALUES (`RepositoryFileCleanupId`, `RepositoryId`, `RelativePath`, `FileGuid`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFileCleanupSelectAll`
GO
CREATE PROCEDURE `vz_RepositoryFileCleanupSelectAll`()
BEGIN
  SELECT t.* FROM `RepositoryFileCleanup` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFileCleanupSelectByRepositoryFileCleanupId`
GO
CREATE PROCEDURE `vz_RepositoryFileCleanupSelectByRepositoryFileCleanupId`(IN `RepositoryFileCleanupId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositoryFileCleanup` t WHERE t.`RepositoryFileCleanupId` = `RepositoryFileCleanupId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFileCleanupSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositoryFileCleanupSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositoryFileCleanup` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFileCleanupUpdate`
GO
CREATE PROCEDURE `vz_RepositoryFileCleanupUpdate`(IN `RepositoryFileCleanupId` CHAR(36), IN `RepositoryId` CHAR(36), IN `RelativePath` TEXT, IN `FileGuid` VARCHAR(255))
BEGIN
  UPDATE `RepositoryFileCleanup` t SET t.`RepositoryId` = `RepositoryId`, t.`RelativePath` = `RelativePath`, t.`FileGuid` = `FileGuid` WHERE t.`RepositoryFileCleanupId` = `RepositoryFileCleanupId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReportTemplateDelete`
GO
CREATE PROCEDURE `vz_ReportTemplateDelete`(IN `ReportTemplateId` CHAR(36))
BEGIN
  DELETE t FROM `ReportTemplate` t WHERE t.`ReportTemplateId` = `ReportTemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReportTemplateInsert`
GO
CREATE PROCEDURE `vz_ReportTemplateInsert`(IN `ReportTemplateId` CHAR(36), IN `ReportTemplateXml` LONGTEXT)
BEGIN
  INSERT INTO `ReportTemplate` (`ReportTemplateId`, `ReportTemplateXml`) VALUES (`ReportTemplateId`, `ReportTemplateXml`);
END
GO
DROP PROCEDURE IF EXISTS `vz_ReportTemplateSelectAll`
GO
CREATE PROCEDURE `vz_ReportTemplateSelectAll`()
BEGIN
  SELECT t.* FROM `ReportTemplate` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReportTemplateSelectByReportTemplateId`
GO
CREATE PROCEDURE `vz_ReportTemplateSelectByReportTemplateId`(IN `ReportTemplateId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReportTemplate` t WHERE t.`ReportTemplateId` = `ReportTemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReportTemplateUpdate`
GO
CREATE PROCEDURE `vz_ReportTemplateUpdate`(IN `ReportTemplateId` CHAR(36), IN `ReportTemplateXml` LONGTEXT)
BEGIN
  UPDATE `ReportTemplate` t SET t.`ReportTemplateXml` = `ReportTemplateXml` WHERE t.`ReportTemplateId` = `ReportTemplateId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryCIFSDelete`
GO
CREATE PROCEDURE `vz_RepositoryCIFSDelete`(IN `RepositoryId` CHAR(36))
BEGIN
  DELETE t FROM `RepositoryCIFS` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryCIFSInsert`
GO
CREATE PROCEDURE `vz_RepositoryCIFSInsert`(IN `RepositoryId` CHAR(36), IN `ShareName` TEXT, IN `LoginDomainName` TEXT)
BEGIN
  INSERT INTO `RepositoryCIFS` (`RepositoryId`, `ShareName`, `LoginDomainName`) VALUES (`RepositoryId`, `ShareName`, `LoginDomainName`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryCIFSSelectAll`
GO
CREATE PROCEDURE `vz_RepositoryCIFSSelectAll`()
BEGIN
  SELECT t.* FROM `RepositoryCIFS` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryCIFSSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositoryCIFSSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositoryCIFS` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryCIFSUpdate`
GO
CREATE PROCEDURE `vz_RepositoryCIFSUpdate`(IN `RepositoryId` CHAR(36), IN `ShareName` TEXT, IN `LoginDomainName` TEXT)
BEGIN
  UPDATE `RepositoryCIFS` t SET t.`ShareName` = `ShareName`, t.`LoginDomainName` = `LoginDomainName` WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryDDBoostDelete`
GO
CREATE PROCEDURE `vz_RepositoryDDBoostDelete`(IN `RepositoryId` CHAR(36))
BEGIN
  DELETE t FROM `RepositoryDDBoost` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryDDBoostInsert`
GO
CREATE PROCEDURE `vz_RepositoryDDBoostInsert`(IN `RepositoryId` CHAR(36), IN `StorageUnit` TEXT)
BEGIN
  INSERT INTO `RepositoryDDBoost` (`RepositoryId`, `StorageUnit`) VALUES (`RepositoryId`, `StorageUnit`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryDDBoostSelectAll`
GO
CREATE PROCEDURE `vz_RepositoryDDBoostSelectAll`()
BEGIN
  SELECT t.* FROM `RepositoryDDBoost` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryDDBoostSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositoryDDBoostSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositoryDDBoost` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryDDBoostUpdate`
GO
CREATE PROCEDURE `vz_RepositoryDDBoostUpdate`(IN `RepositoryId` CHAR(36), IN `StorageUnit` TEXT)
BEGIN
  UPDATE `RepositoryDDBoost` t SET t.`StorageUnit` = `StorageUnit` WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateDelete`
GO
CREATE PROCEDURE `vz_ReplicateTemplateDelete`(IN `TemplateVersionId` CHAR(36))
BEGIN
  DELETE t FROM `ReplicateTemplate` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateInsert`
GO
CREATE PROCEDURE `vz_ReplicateTemplateInsert`(IN `TemplateVersionId` CHAR(36), IN `ReplicationTechnologyTypeId` TINYINT UNSIGNED, IN `ReplicatePoweredOnOnly` TINYINT(1), IN `CheckDestinationFreeSpace` TINYINT(1), IN `UseCompression` TINYINT(1), IN `UpdateNotes` TINYINT(1), IN `EnableGuestQuiescing` TINYINT(1), IN `EnableABM` TINYINT(1))
BEGIN
  INSERT INTO `ReplicateTemplate` (`TemplateVersionId`, `ReplicationTechnologyTypeId`, `ReplicatePoweredOnOnly`, `CheckDestinationFreeSpace`, `UseCompression`, `UpdateNotes`, `EnableGuestQuiescing`, `EnableABM`) VALUES (`TemplateVersionId`, `ReplicationTechnologyTypeId`, `ReplicatePoweredOnOnly`, `CheckDestinationFreeSpace`, `UseCompression`, `UpdateNotes`, `EnableGuestQuiescing`, `EnableABM`);
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateSelectAll`
GO
CREATE PROCEDURE `vz_ReplicateTemplateSelectAll`()
BEGIN
  SELECT t.* FROM `ReplicateTemplate` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateSelectByReplicationTechnologyTypeId`
GO
CREATE PROCEDURE `vz_ReplicateTemplateSelectByReplicationTechnologyTypeId`(IN `ReplicationTechnologyTypeId` TINYINT UNSIGNED)
BEGIN
  SELECT t.* FROM `ReplicateTemplate` t WHERE t.`ReplicationTechnologyTypeId` = `ReplicationTechnologyTypeId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_ReplicateTemplateSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTemplate` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateUpdate`
GO
CREATE PROCEDURE `vz_ReplicateTemplateUpdate`(IN `TemplateVersionId` CHAR(36), IN `ReplicationTechnologyTypeId` TINYINT UNSIGNED, IN `ReplicatePoweredOnOnly` TINYINT(1), IN `CheckDestinationFreeSpace` TINYINT(1), IN `UseCompression` TINYINT(1), IN `UpdateNotes` TINYINT(1), IN `EnableGuestQuiescing` TINYINT(1), IN `EnableABM` TINYINT(1))
BEGIN
  UPDATE `ReplicateTemplate` t SET t.`ReplicationTechnologyTypeId` = `ReplicationTechnologyTypeId`, t.`ReplicatePoweredOnOnly` = `ReplicatePoweredOnOnly`, t.`CheckDestinationFreeSpace` = `CheckDestinationFreeSpace`, t.`UseCompression` = `UseCompression`, t.`UpdateNotes` = `UpdateNotes`, t.`EnableGuestQuiescing` = `EnableGuestQuiescing`, t.`EnableABM` = `EnableABM` WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTaskDelete`
GO
CREATE PROCEDURE `vz_ReplicateTaskDelete`(IN `TaskId` CHAR(36))
BEGIN
  DELETE t FROM `ReplicateTask` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTaskInsert`
GO
CREATE PROCEDURE `vz_ReplicateTaskInsert`(IN `TaskId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `TargetVirtualMachineUuid` VARCHAR(255), IN `CIDXml` LONGTEXT, IN `CBTXml` LONGTEXT, IN `FailOver` TINYINT(1), IN `TestFailOver` TINYINT(1), IN `TargetVirtualApplianceId` CHAR(36), IN `TargetHostMoRefId` TEXT)
BEGIN
  INSERT INTO `ReplicateTask` (`TaskId`, `InventorySourceConnectionId`, `TargetVirtualMachineUuid`, `CIDXml`, `CBTXml`, `FailOver`, `TestFailOver`, `TargetVirtualApplianceId`, `TargetHostMoRefId`) VALUES (`TaskId`, `InventorySourceConnectionId`, `TargetVirtualMachineUuid`, `CIDXml`, `CBTXml`, `FailOver`, `TestFailOver`, `TargetVirtualApplianceId`, `TargetHostMoRefId`);
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTaskSelectAll`
GO
CREATE PROCEDURE `vz_ReplicateTaskSelectAll`()
BEGIN
  SELECT t.* FROM `ReplicateTask` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTaskSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_ReplicateTaskSelectByInventorySourceConnectionId`(IN `InventorySourceConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTask` t WHERE t.`InventorySourceConnectionId` = `InventorySourceConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTaskSelectByTaskId`
GO
CREATE PROCEDURE `vz_ReplicateTaskSelectByTaskId`(IN `TaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTask` t WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTaskSelectByVirtualApplianceId`
GO
CREATE PROCEDURE `vz_ReplicateTaskSelectByVirtualApplianceId`(IN `TargetVirtualApplianceId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTask` t WHERE t.`TargetVirtualApplianceId` = `TargetVirtualApplianceId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTaskUpdate`
GO
CREATE PROCEDURE `vz_ReplicateTaskUpdate`(IN `TaskId` CHAR(36), IN `InventorySourceConnectionId` CHAR(36), IN `TargetVirtualMachineUuid` VARCHAR(255), IN `CIDXml` LONGTEXT, IN `CBTXml` LONGTEXT, IN `FailOver` TINYINT(1), IN `TestFailOver` TINYINT(1), IN `TargetVirtualApplianceId` CHAR(36), IN `TargetHostMoRefId` TEXT)
BEGIN
  UPDATE `ReplicateTask` t SET t.`InventorySourceConnectionId` = `InventorySourceConnectionId`, t.`TargetVirtualMachineUuid` = `TargetVirtualMachineUuid`, t.`CIDXml` = `CIDXml`, t.`CBTXml` = `CBTXml`, t.`FailOver` = `FailOver`, t.`TestFailOver` = `TestFailOver`, t.`TargetVirtualApplianceId` = `TargetVirtualApplianceId`, t.`TargetHostMoRefId` = `TargetHostMoRefId` WHERE t.`TaskId` = `TaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskDelete`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskDelete`(IN `ReplicateTemplateTaskId` CHAR(36))
BEGIN
  DELETE t FROM `ReplicateTemplateTask` t WHERE t.`ReplicateTemplateTaskId` = `ReplicateTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskInsert`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskInsert`(IN `ReplicateTemplateTaskId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `SourceConnectionId` CHAR(36), IN `TargetVcConnectionId` CHAR(36), IN `TargetHostConnectionId` CHAR(36), IN `InventoryNodeVirtualizationObjectId` TEXT, IN `InventoryNodeName` TEXT, IN `ReplicaName` TEXT, IN `PrimaryTargetDatastoreUuid` TEXT, IN `SourceVirtualMachineUuid` VARCHAR(255), IN `SeededVirtualMachineUuid` VARCHAR(255), IN `IsFailedOver` TINYINT(1), IN `TargetHostMoRefId` TEXT)
BEGIN
  INSERT INTO `ReplicateTemplateTask` (`ReplicateTemplateTaskId`, `TemplateVersionId`, `SourceConnectionId`, `TargetVcConnectionId`, `TargetHostConnectionId`, `InventoryNodeVirtualizationObjectId`, `InventoryNodeName`, `ReplicaName`, `PrimaryTargetDatastoreUuid`, `SourceVirtualMachineUuid`, `SeededVirtualMachineUuid`, `IsFailedOver`, `TargetHostMoRefId`) VALUES (`ReplicateTemplateTaskId`, `TemplateVersionId`, `SourceConnectionId`, `TargetVcConnectionId`, `TargetHostConnectionId`, `InventoryNodeVirtualizationObjectId`, `InventoryNodeName`, `ReplicaName`, `PrimaryTargetDatastoreUuid`, `SourceVirtualMachineUuid`, `SeededVirtualMachineUuid`, `IsFailedOver`, `TargetHostMoRefId`);
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskSelectAll`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskSelectAll`()
BEGIN
  SELECT t.* FROM `ReplicateTemplateTask` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskSelectByInventorySourceConnectionId`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskSelectByInventorySourceConnectionId`(IN `SourceConnectionId` CHAR(36), IN `TargetVcConnectionId` CHAR(36), IN `TargetHostConnectionId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTemplateTask` t WHERE t.`SourceConnectionId` = `SourceConnectionId` OR t.`TargetVcConnectionId` = `TargetVcConnectionId` OR t.`TargetHostConnectionId` = `TargetHostConnectionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskSelectByReplicateTemplateTaskId`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskSelectByReplicateTemplateTaskId`(IN `ReplicateTemplateTaskId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTemplateTask` t WHERE t.`ReplicateTemplateTaskId` = `ReplicateTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskSelectByTemplateVersionId`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskSelectByTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTemplateTask` t WHERE t.`TemplateVersionId` = `TemplateVersionId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskUpdate`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskUpdate`(IN `ReplicateTemplateTaskId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `SourceConnectionId` CHAR(36), IN `TargetVcConnectionId` CHAR(36), IN `TargetHostConnectionId` CHAR(36), IN `InventoryNodeVirtualizationObjectId` TEXT, IN `InventoryNodeName` TEXT, IN `ReplicaName` TEXT, IN `PrimaryTargetDatastoreUuid` TEXT, IN `SourceVirtualMachineUuid` VARCHAR(255), IN `SeededVirtualMachineUuid` VARCHAR(255), IN `IsFailedOver` TINYINT(1), IN `TargetHostMoRefId` TEXT)
BEGIN
  UPDATE `ReplicateTemplateTask` t SET t.`TemplateVersionId` = `TemplateVersionId`, t.`SourceConnectionId` = `SourceConnectionId`, t.`TargetVcConnectionId` = `TargetVcConnectionId`, t.`TargetHostConnectionId` = `TargetHostConnectionId`, t.`InventoryNodeVirtualizationObjectId` = `InventoryNodeVirtualizationObjectId`, t.`InventoryNodeName` = `InventoryNodeName`, t.`ReplicaName` = `ReplicaName`, t.`PrimaryTargetDatastoreUuid` = `PrimaryTargetDatastoreUuid`, t.`SourceVirtualMachineUuid` = `SourceVirtualMachineUuid`, t.`SeededVirtualMachineUuid` = `SeededVirtualMachineUuid`, t.`IsFailedOver` = `IsFailedOver`, t.`TargetHostMoRefId` = `TargetHostMoRefId` WHERE t.`ReplicateTemplateTaskId` = `ReplicateTemplateTaskId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskDeviceMappingDelete`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskDeviceMappingDelete`(IN `ReplicateTemplateTaskId` CHAR(36), IN `DeviceMappingId` CHAR(36))
BEGIN
  DELETE t FROM `ReplicateTemplateTaskDeviceMapping` t WHERE t.`ReplicateTemplateTaskId` = `ReplicateTemplateTaskId` AND t.`DeviceMappingId` = `DeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskDeviceMappingInsert`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskDeviceMappingInsert`(IN `ReplicateTemplateTaskId` CHAR(36), IN `DeviceMappingId` CHAR(36))
BEGIN
  INSERT INTO `ReplicateTemplateTaskDeviceMapping` (`ReplicateTemplateTaskId`, `DeviceMappingId`) VALUES (`ReplicateTemplateTaskId`, `DeviceMappingId`);
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskDeviceMappingSelectAll`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskDeviceMappingSelectAll`()
BEGIN
  SELECT t.* FROM `ReplicateTemplateTaskDeviceMapping` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskDeviceMappingSelectByDeviceMappingId`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskDeviceMappingSelectByDeviceMappingId`(IN `DeviceMappingId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTemplateTaskDeviceMapping` t WHERE t.`DeviceMappingId` = `DeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskDeviceMappingSelectByReplicateTemplateTa`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskDeviceMappingSelectByReplicateTemplateTa`(IN `ReplicateTemplateTaskId` CHAR(36), IN `DeviceMappingId` CHAR(36))
BEGIN
  SELECT t.* FROM `ReplicateTemplateTaskDeviceMapping` t WHERE t.`ReplicateTemplateTaskId` = `ReplicateTemplateTaskId` AND (`DeviceMappingId` IS NULL OR t.`DeviceMappingId` = `DeviceMappingId`);
END
GO
DROP PROCEDURE IF EXISTS `vz_ReplicateTemplateTaskDeviceMappingUpdate`
GO
CREATE PROCEDURE `vz_ReplicateTemplateTaskDeviceMappingUpdate`(IN `ReplicateTemplateTaskId` CHAR(36), IN `DeviceMappingId` CHAR(36))
BEGIN
  UPDATE `ReplicateTemplateTaskDeviceMapping` t SET t.`ReplicateTemplateTaskId` = `ReplicateTemplateTaskId`, t.`DeviceMappingId` = `DeviceMappingId` WHERE t.`ReplicateTemplateTaskId` = `ReplicateTemplateTaskId` AND t.`DeviceMappingId` = `DeviceMappingId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFTPDelete`
GO
CREATE PROCEDURE `vz_RepositoryFTPDelete`(IN `RepositoryId` CHAR(36))
BEGIN
  DELETE t FROM `RepositoryFTP` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFTPInsert`
GO
CREATE PROCEDURE `vz_RepositoryFTPInsert`(IN `RepositoryId` CHAR(36), IN `Port` INT, IN `TimeOut` INT)
BEGIN
  INSERT INTO `RepositoryFTP` (`RepositoryId`, `Port`, `TimeOut`) VALUES (`RepositoryId`, `Port`, `TimeOut`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFTPSelectAll`
GO
CREATE PROCEDURE `vz_RepositoryFTPSelectAll`()
BEGIN
  SELECT t.* FROM `RepositoryFTP` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFTPSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositoryFTPSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositoryFTP` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryFTPUpdate`
GO
CREATE PROCEDURE `vz_RepositoryFTPUpdate`(IN `RepositoryId` CHAR(36), IN `Port` INT, IN `TimeOut` INT)
BEGIN
  UPDATE `RepositoryFTP` t SET t.`Port` = `Port`, t.`TimeOut` = `TimeOut` WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNFSDelete`
GO
CREATE PROCEDURE `vz_RepositoryNFSDelete`(IN `RepositoryId` CHAR(36))
BEGIN
  DELETE t FROM `RepositoryNFS` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNFSInsert`
GO
CREATE PROCEDURE `vz_RepositoryNFSInsert`(IN `RepositoryId` CHAR(36), IN `ExportDirectory` TEXT)
BEGIN
  INSERT INTO `RepositoryNFS` (`RepositoryId`, `ExportDirectory`) VALUES (`RepositoryId`, `ExportDirectory`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNFSSelectAll`
GO
CREATE PROCEDURE `vz_RepositoryNFSSelectAll`()
BEGIN
  SELECT t.* FROM `RepositoryNFS` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNFSSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositoryNFSSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositoryNFS` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNFSUpdate`
GO
CREATE PROCEDURE `vz_RepositoryNFSUpdate`(IN `RepositoryId` CHAR(36), IN `ExportDirectory` TEXT)
BEGIN
  UPDATE `RepositoryNFS` t SET t.`ExportDirectory` = `ExportDirectory` WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNVSDDelete`
GO
CREATE PROCEDURE `vz_RepositoryNVSDDelete`(IN `RepositoryId` CHAR(36))
BEGIN
  DELETE t FROM `RepositoryNVSD` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNVSDInsert`
GO
CREATE PROCEDURE `vz_RepositoryNVSDInsert`(IN `RepositoryId` CHAR(36), IN `Port` INT, IN `Timeout` SMALLINT)
BEGIN
  INSERT INTO `RepositoryNVSD` (`RepositoryId`, `Port`, `Timeout`) VALUES (`RepositoryId`, `Port`, `Timeout`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNVSDSelectAll`
GO
CREATE PROCEDURE `vz_RepositoryNVSDSelectAll`()
BEGIN
  SELECT t.* FROM `RepositoryNVSD` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNVSDSelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositoryNVSDSelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositoryNVSD` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryNVSDUpdate`
GO
CREATE PROCEDURE `vz_RepositoryNVSDUpdate`(IN `RepositoryId` CHAR(36), IN `Port` INT, IN `Timeout` SMALLINT)
BEGIN
  UPDATE `RepositoryNVSD` t SET t.`Port` = `Port`, t.`Timeout` = `Timeout` WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryS3Delete`
GO
CREATE PROCEDURE `vz_RepositoryS3Delete`(IN `RepositoryId` CHAR(36))
BEGIN
  DELETE t FROM `RepositoryS3` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryS3Insert`
GO
CREATE PROCEDURE `vz_RepositoryS3Insert`(IN `RepositoryId` CHAR(36), IN `AWSAccessIdentifier` TEXT, IN `SecretAccessKey` TEXT)
BEGIN
  INSERT INTO `RepositoryS3` (`RepositoryId`, `AWSAccessIdentifier`, `SecretAccessKey`) VALUES (`RepositoryId`, `AWSAccessIdentifier`, `SecretAccessKey`);
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryS3SelectAll`
GO
CREATE PROCEDURE `vz_RepositoryS3SelectAll`()
BEGIN
  SELECT t.* FROM `RepositoryS3` t;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryS3SelectByRepositoryId`
GO
CREATE PROCEDURE `vz_RepositoryS3SelectByRepositoryId`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT t.* FROM `RepositoryS3` t WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_RepositoryS3Update`
GO
CREATE PROCEDURE `vz_RepositoryS3Update`(IN `RepositoryId` CHAR(36), IN `AWSAccessIdentifier` TEXT, IN `SecretAccessKey` TEXT)
BEGIN
  UPDATE `RepositoryS3` t SET t.`AWSAccessIdentifier` = `AWSAccessIdentifier`, t.`SecretAccessKey` = `SecretAccessKey` WHERE t.`RepositoryId` = `RepositoryId`;
END
GO
DROP PROCEDURE IF EXISTS `vz_SavePointSelectByRootSavePointId`
GO
CREATE PROCEDURE `vz_SavePointSelectByRootSavePointId`(IN `RootSavePointId` CHAR(36))
BEGIN
  SELECT t.* FROM `SavePoint` t WHERE t.`RootSavePointId` = `RootSavePointId`;
END
GO
