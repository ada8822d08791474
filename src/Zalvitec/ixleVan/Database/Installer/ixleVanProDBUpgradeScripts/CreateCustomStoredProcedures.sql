DELIMITER GO
GO
USE `ixleVanPro`
GO
DROP PROCEDURE IF EXISTS `vz__BackupTaskSelectByJobIdAndTaskTypeIdAndTaskStatusId`
GO
CREATE PROCEDURE `vz__BackupTaskSelectByJobIdAndTaskTypeIdAndTaskStatusId`(IN `JobId` CHAR(36), IN `TaskTypeId` INT, IN `TaskStatusId` INT)
BEGIN
  SELECT bt.*, t.*, r.DisplayName AS RepositoryName FROM `BackupTask` bt JOIN `Task` t ON t.TaskId = bt.TaskId JOIN `Repository` r ON r.RepositoryId = bt.RepositoryId
  WHERE t.JobId = JobId AND t.TaskTypeId = TaskTypeId AND (TaskStatusId = 4 OR t.TaskStatusId = TaskStatusId);
END
GO
DROP PROCEDURE IF EXISTS `vz__TaskSelectByJobIdAndTaskTypeIdAndTaskStatusId`
GO
CREATE PROCEDURE `vz__TaskSelectByJobIdAndTaskTypeIdAndTaskStatusId`(IN `JobId` CHAR(36), IN `TaskTypeId` INT, IN `TaskStatusId` INT)
BEGIN
  SELECT t.* FROM `Task` t WHERE t.JobId = JobId AND t.TaskTypeId = TaskTypeId AND (TaskStatusId = 4 OR t.TaskStatusId = TaskStatusId);
END
GO
DROP PROCEDURE IF EXISTS `vz__BackupTemplateUpdateForceFullOnNextRun`
GO
CREATE PROCEDURE `vz__BackupTemplateUpdateForceFullOnNextRun`(IN `TemplateVersionId` CHAR(36), IN `ForceFullOnNextRun` TINYINT(1))
BEGIN
  UPDATE `BackupTemplate` b SET b.ForceFullOnNextRun = ForceFullOnNextRun WHERE b.TemplateVersionId = TemplateVersionId;
END
GO
DROP PROCEDURE IF EXISTS `vz__CatalogGetSavePointStartTime`
GO
CREATE PROCEDURE `vz__CatalogGetSavePointStartTime`(IN `CatalogId` CHAR(36))
BEGIN
  SELECT c.CatalogId, sp.StartTime AS BackupTime, c.PartitionIndex, c.DiskVarId, c.SavePointId, c.Messages, r.DisplayName AS RepositoryName, sp.VmName
  FROM `Catalog` c JOIN `SavePoint` sp ON sp.SavePointId = c.SavePointId JOIN `Repository` r ON r.RepositoryId = sp.RepositoryId
  WHERE c.CatalogId = CatalogId;
END
GO
DROP PROCEDURE IF EXISTS `vz__CatalogUndelete`
GO
CREATE PROCEDURE `vz__CatalogUndelete`(IN `CatalogId` CHAR(36))
BEGIN
  UPDATE `Catalog` c SET c.IsDeleted = 0 WHERE c.CatalogId = CatalogId;
END
GO
DROP PROCEDURE IF EXISTS `vz__VirtualApplianceUndelete`
GO
CREATE PROCEDURE `vz__VirtualApplianceUndelete`(IN `VirtualApplianceId` CHAR(36))
BEGIN
  UPDATE `VirtualAppliance` v SET v.IsDeleted = 0 WHERE v.VirtualApplianceId = VirtualApplianceId;
  UPDATE `VirtualApplianceConnections` v SET v.IsDeleted = 0 WHERE v.VirtualApplianceId = VirtualApplianceId;
END
GO
DROP PROCEDURE IF EXISTS `vz__CleanUpStrandedJobs`
GO
CREATE PROCEDURE `vz__CleanUpStrandedJobs`()
BEGIN
  UPDATE `Task` t SET t.TaskStateId = 3, t.TaskStatusId = 2, t.EndTime = COALESCE(t.EndTime, NOW(3)) WHERE t.TaskStateId IN (0, 1, 2, 5);
  UPDATE `Job` j SET j.JobStateId = 2, j.JobStatusId = 2, j.EndTime = COALESCE(j.EndTime, NOW(3)) WHERE j.JobStateId IN (0, 1);
END
GO
DROP PROCEDURE IF EXISTS `vz__ConfigurationOptionDeleteAll`
GO
CREATE PROCEDURE `vz__ConfigurationOptionDeleteAll`()
BEGIN
  DELETE FROM `ConfigurationOption` WHERE `Name` <> 'LastUpgradedVersion';
END
GO
DROP PROCEDURE IF EXISTS `vz__FirstSavePointSelectByName`
GO
CREATE PROCEDURE `vz__FirstSavePointSelectByName`(IN `Name` TEXT)
BEGIN
  SELECT sp.* FROM `SavePoint` sp WHERE sp.InventorySourceConnectionHostAddress = Name AND sp.IsDeleted = 0 ORDER BY sp.StartTime LIMIT 1;
END
GO
DROP PROCEDURE IF EXISTS `vz__FirstSavePointSelectByNodeID`
GO
CREATE PROCEDURE `vz__FirstSavePointSelectByNodeID`(IN `NodeID` CHAR(36))
BEGIN
  SELECT sp.* FROM `SavePoint` sp WHERE sp.VmUuid = NodeID AND sp.IsDeleted = 0 ORDER BY sp.StartTime LIMIT 1;
END
GO
DROP PROCEDURE IF EXISTS `vz__FirstSavePointSelectByRepoID`
GO
CREATE PROCEDURE `vz__FirstSavePointSelectByRepoID`(IN `NodeID` CHAR(36))
BEGIN
  SELECT sp.* FROM `SavePoint` sp WHERE sp.RepositoryId = NodeID AND sp.IsDeleted = 0 ORDER BY sp.StartTime LIMIT 1;
END
GO
DROP PROCEDURE IF EXISTS `vz__InventorySourceConnectionSelectByAddress`
GO
CREATE PROCEDURE `vz__InventorySourceConnectionSelectByAddress`(IN `Address` TEXT)
BEGIN
  SELECT i.* FROM `InventorySourceConnection` i WHERE i.Address = Address;
END
GO
DROP PROCEDURE IF EXISTS `vz__InventorySourceConnectionUpdate`
GO
CREATE PROCEDURE `vz__InventorySourceConnectionUpdate`(IN `InventorySourceConnectionId` CHAR(36), IN `InventorySourceConnectionTypeId` TINYINT UNSIGNED, IN `Address` TEXT, IN `ApiUserName` TEXT, IN `ApiPassword` LONGBLOB, IN `ApiPort` INT, IN `SshUserName` TEXT, IN `SshPassword` LONGBLOB, IN `SshPort` INT, IN `RootPassword` LONGBLOB, IN `CreatedDate` DATETIME(3), IN `UpdatedDate` DATETIME(3), IN `IsDeleted` TINYINT(1), IN `AgentInstallDir` TEXT)
BEGIN
  UPDATE `InventorySourceConnection` i SET i.InventorySourceConnectionTypeId = InventorySourceConnectionTypeId, i.Address = Address, i.ApiUserName = ApiUserName, i.ApiPassword = ApiPassword, i.ApiPort = ApiPort,
    i.SshUserName = SshUserName, i.SshPassword = SshPassword, i.SshPort = SshPort, i.RootPassword = RootPassword, i.CreatedDate = CreatedDate, i.UpdatedDate = UpdatedDate, i.IsDeleted = IsDeleted, i.AgentInstallDir = AgentInstallDir
  WHERE i.InventorySourceConnectionId = InventorySourceConnectionId;
END
GO
DROP PROCEDURE IF EXISTS `vz__RepositoryUpdate`
GO
CREATE PROCEDURE `vz__RepositoryUpdate`(IN `RepositoryId` CHAR(36), IN `RepositoryTypeId` TINYINT UNSIGNED, IN `DisplayName` TEXT, IN `Description` TEXT, IN `Address` TEXT, IN `TargetDirectory` TEXT, IN `UserName` TEXT, IN `Password` LONGBLOB, IN `CreatedDate` DATETIME(3), IN `UpdatedDate` DATETIME(3), IN `IsDeleted` TINYINT(1), IN `EncryptionKey` LONGBLOB)
BEGIN
  UPDATE `Repository` r SET r.RepositoryTypeId = RepositoryTypeId, r.DisplayName = DisplayName, r.Description = Description, r.Address = Address, r.TargetDirectory = TargetDirectory, r.UserName = UserName,
    r.Password = Password, r.CreatedDate = CreatedDate, r.UpdatedDate = UpdatedDate, r.IsDeleted = IsDeleted, r.EncryptionKey = EncryptionKey
  WHERE r.RepositoryId = RepositoryId;
END
GO
DROP PROCEDURE IF EXISTS `vz__RepositorySelectByRepositoryIdAndIsDeleted`
GO
CREATE PROCEDURE `vz__RepositorySelectByRepositoryIdAndIsDeleted`(IN `RepositoryId` CHAR(36), IN `IsDeleted` TINYINT(1))
BEGIN
  SELECT r.* FROM `Repository` r WHERE r.RepositoryId = RepositoryId AND r.IsDeleted = IsDeleted;
END
GO
DROP PROCEDURE IF EXISTS `vz__SelectNonLegacyRepositories`
GO
CREATE PROCEDURE `vz__SelectNonLegacyRepositories`()
BEGIN
  SELECT r.* FROM `Repository` r WHERE r.IsDeleted = 0 AND NOT EXISTS (SELECT 1 FROM `SavePoint` sp WHERE sp.RepositoryId = r.RepositoryId AND sp.SavePointTypeId = 2);
END
GO
DROP PROCEDURE IF EXISTS `vz__SavePointDeleteByRepositoryID`
GO
CREATE PROCEDURE `vz__SavePointDeleteByRepositoryID`(IN `RepositoryId` CHAR(36))
BEGIN
  UPDATE `SavePoint` sp SET sp.IsDeleted = 1 WHERE sp.RepositoryId = RepositoryId;
END
GO
DROP PROCEDURE IF EXISTS `vz__SavePointSelectByRepositoryIdIsDeleted`
GO
CREATE PROCEDURE `vz__SavePointSelectByRepositoryIdIsDeleted`(IN `RepositoryId` CHAR(36), IN `IsDeleted` TINYINT(1))
BEGIN
  SELECT sp.* FROM `SavePoint` sp WHERE sp.RepositoryId = RepositoryId AND sp.IsDeleted = IsDeleted;
END
GO
DROP PROCEDURE IF EXISTS `vz__SavePointSelectByVmUuidAndRepositoryIdAndIsDeleted`
GO
CREATE PROCEDURE `vz__SavePointSelectByVmUuidAndRepositoryIdAndIsDeleted`(IN `VmUuid` VARCHAR(255), IN `RepositoryId` CHAR(36), IN `IsDeleted` TINYINT(1))
BEGIN
  SELECT sp.* FROM `SavePoint` sp WHERE sp.VmUuid = VmUuid AND sp.RepositoryId = RepositoryId AND sp.IsDeleted = IsDeleted;
END
GO
DROP PROCEDURE IF EXISTS `vz__SavePointSelectByTemplateIDAndVmUuidAndIsDeleted`
GO
CREATE PROCEDURE `vz__SavePointSelectByTemplateIDAndVmUuidAndIsDeleted`(IN `TemplateID` CHAR(36), IN `VmUuid` VARCHAR(255), IN `IncludeDeleted` TINYINT(1))
BEGIN
  SELECT sp.* FROM `SavePoint` sp JOIN `BackupTask` bt ON bt.SavePointId = sp.SavePointId JOIN `Task` t ON t.TaskId = bt.TaskId JOIN `Job` j ON j.JobId = t.JobId JOIN `TemplateVersion` tv ON tv.TemplateVersionId = j.TemplateVersionId
  WHERE tv.TemplateId = TemplateID AND sp.VmUuid = VmUuid AND (IncludeDeleted = 1 OR sp.IsDeleted = 0);
END
GO
DROP PROCEDURE IF EXISTS `vz__SavePointVMSelectByRepositoryID`
GO
CREATE PROCEDURE `vz__SavePointVMSelectByRepositoryID`(IN `RepositoryId` CHAR(36))
BEGIN
  SELECT sp.RepositoryId, sp.VmUuid, MAX(sp.VmName) AS VmName, COUNT(*) AS Total FROM `SavePoint` sp
  WHERE sp.RepositoryId = RepositoryId AND sp.IsDeleted = 0 GROUP BY sp.RepositoryId, sp.VmUuid;
END
GO
DROP PROCEDURE IF EXISTS `vz__TaskVMSelect`
GO
CREATE PROCEDURE `vz__TaskVMSelect`()
BEGIN
  SELECT t.VmUuid, MAX(t.VmName) AS VmName, i.Address AS SourceAddress, r.Address AS TargetAddress, COUNT(*) AS Total, i.InventorySourceConnectionTypeId
  FROM `Task` t
  LEFT JOIN `BackupTask` bt ON bt.TaskId = t.TaskId LEFT JOIN `RestoreTask` rs ON rs.TaskId = t.TaskId LEFT JOIN `ReplicateTask` rp ON rp.TaskId = t.TaskId
  JOIN `InventorySourceConnection` i ON i.InventorySourceConnectionId = COALESCE(bt.InventorySourceConnectionId, rs.InventorySourceConnectionId, rp.InventorySourceConnectionId)
  LEFT JOIN `Repository` r ON r.RepositoryId = bt.RepositoryId
  GROUP BY t.VmUuid, i.Address, r.Address, i.InventorySourceConnectionTypeId;
END
GO
DROP PROCEDURE IF EXISTS `vz__SelectLastGoodTaskDataByTemplateId`
GO
CREATE PROCEDURE `vz__SelectLastGoodTaskDataByTemplateId`(IN `TemplateID` CHAR(36))
BEGIN
  SELECT rt.* FROM `ReplicateTask` rt JOIN `Task` t ON t.TaskId = rt.TaskId JOIN `Job` j ON j.JobId = t.JobId JOIN `TemplateVersion` tv ON tv.TemplateVersionId = j.TemplateVersionId
  WHERE tv.TemplateId = TemplateID AND t.TaskStatusId = 0 ORDER BY t.EndTime DESC LIMIT 1;
END
GO
DROP PROCEDURE IF EXISTS `vz__JobSelectByStartTimeAndEndTime`
GO
CREATE PROCEDURE `vz__JobSelectByStartTimeAndEndTime`(IN `StartTime` DATETIME(3), IN `EndTime` DATETIME(3))
BEGIN
  SELECT j.* FROM `Job` j WHERE j.StartTime >= StartTime AND j.StartTime <= EndTime;
END
GO
DROP PROCEDURE IF EXISTS `vz__JobSelectByStartTimeAndErrored`
GO
CREATE PROCEDURE `vz__JobSelectByStartTimeAndErrored`(IN `StartTime` DATETIME(3))
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM `Job` j WHERE j.StartTime >= StartTime AND j.JobStatusId = 1;
  SELECT n;
END
GO
DROP PROCEDURE IF EXISTS `vz__TaskSelectByStartTimeAndErrored`
GO
CREATE PROCEDURE `vz__TaskSelectByStartTimeAndErrored`(IN `StartTime` DATETIME(3))
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM `Task` t WHERE t.StartTime >= StartTime AND t.TaskStatusId = 1;
  SELECT n;
END
GO
DROP PROCEDURE IF EXISTS `vz__TaskSelectAbortedTasksSince`
GO
CREATE PROCEDURE `vz__TaskSelectAbortedTasksSince`(IN `SinceDateTime` DATETIME(3))
BEGIN
  SELECT t.* FROM `Task` t WHERE t.TaskStatusId = 2 AND COALESCE(t.EndTime, t.StartTime) >= SinceDateTime;
END
GO
DROP PROCEDURE IF EXISTS `vz__PurgeData`
GO
CREATE PROCEDURE `vz__PurgeData`(IN `CutoffDate` DATETIME(3))
BEGIN
  DELETE bt FROM `BackupTask` bt JOIN `Task` t ON t.TaskId = bt.TaskId JOIN `Job` j ON j.JobId = t.JobId WHERE j.StartTime < CutoffDate AND j.JobStateId >= 2;
  DELETE rs FROM `RestoreTask` rs JOIN `Task` t ON t.TaskId = rs.TaskId JOIN `Job` j ON j.JobId = t.JobId WHERE j.StartTime < CutoffDate AND j.JobStateId >= 2;
  DELETE rp FROM `ReplicateTask` rp JOIN `Task` t ON t.TaskId = rp.TaskId JOIN `Job` j ON j.JobId = t.JobId WHERE j.StartTime < CutoffDate AND j.JobStateId >= 2;
  DELETE t FROM `Task` t JOIN `Job` j ON j.JobId = t.JobId WHERE j.StartTime < CutoffDate AND j.JobStateId >= 2;
  DELETE j FROM `Job` j WHERE j.StartTime < CutoffDate AND j.JobStateId >= 2;
END
GO
DROP PROCEDURE IF EXISTS `vz__TemplateSelectAllBackupTemplates_CurrentWithDeleteFlag`
GO
CREATE PROCEDURE `vz__TemplateSelectAllBackupTemplates_CurrentWithDeleteFlag`(IN `IncludeDeleted` TINYINT(1))
BEGIN
  SELECT tv.* FROM `TemplateVersion` tv JOIN `Template` t ON t.TemplateId = tv.TemplateId JOIN `BackupTemplate` b ON b.TemplateVersionId = tv.TemplateVersionId
  WHERE tv.IsCurrent = 1 AND (IncludeDeleted = 1 OR t.IsDeleted = 0);
END
GO
DROP PROCEDURE IF EXISTS `vz__TemplateSelectAllRestoreTemplates_CurrentWithDeleteFlag`
GO
CREATE PROCEDURE `vz__TemplateSelectAllRestoreTemplates_CurrentWithDeleteFlag`(IN `IncludeDeleted` TINYINT(1))
BEGIN
  SELECT tv.* FROM `TemplateVersion` tv JOIN `Template` t ON t.TemplateId = tv.TemplateId JOIN `RestoreTemplate` b ON b.TemplateVersionId = tv.TemplateVersionId
  WHERE tv.IsCurrent = 1 AND (IncludeDeleted = 1 OR t.IsDeleted = 0);
END
GO
DROP PROCEDURE IF EXISTS `vz__TemplateVersionIdFromLatestSavepointFromParentTemplateId`
GO
CREATE PROCEDURE `vz__TemplateVersionIdFromLatestSavepointFromParentTemplateId`(IN `TemplateId` CHAR(36))
BEGIN
  SELECT tv.TemplateVersionId FROM `SavePoint` sp JOIN `BackupTask` bt ON bt.SavePointId = sp.SavePointId JOIN `Task` t ON t.TaskId = bt.TaskId JOIN `Job` j ON j.JobId = t.JobId JOIN `TemplateVersion` tv ON tv.TemplateVersionId = j.TemplateVersionId
  WHERE tv.TemplateId = TemplateId ORDER BY sp.StartTime DESC LIMIT 1;
END
GO
DROP PROCEDURE IF EXISTS `vz__TemplateVersionSelectCurrentTemplateVersionId`
GO
CREATE PROCEDURE `vz__TemplateVersionSelectCurrentTemplateVersionId`(IN `TemplateVersionId` CHAR(36))
BEGIN
  SELECT cur.TemplateVersionId FROM `TemplateVersion` tv JOIN `TemplateVersion` cur ON cur.TemplateId = tv.TemplateId AND cur.IsCurrent = 1
  WHERE tv.TemplateVersionId = TemplateVersionId LIMIT 1;
END
GO
DROP PROCEDURE IF EXISTS `vz__JobSearch`
GO
CREATE PROCEDURE `vz__JobSearch`(IN `TemplateId` CHAR(36), IN `JobTypeId` TINYINT UNSIGNED, IN `JobStatusId` TINYINT UNSIGNED, IN `TaskStatusId` TINYINT UNSIGNED, IN `FromDate` DATETIME(3), IN `ToDate` DATETIME(3), IN `InventorySourceConnectionId` CHAR(36), IN `VirtualMachineName` TEXT, IN `RepositoryId` CHAR(36))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS `vz_js`;
  CREATE TEMPORARY TABLE `vz_js` (`JobId` CHAR(36) NOT NULL PRIMARY KEY);
  INSERT INTO `vz_js` SELECT j.JobId FROM `Job` j JOIN `TemplateVersion` tv ON tv.TemplateVersionId = j.TemplateVersionId
  WHERE (TemplateId IS NULL OR j.TemplateVersionId = TemplateId OR tv.TemplateId = TemplateId)
    AND (JobTypeId IS NULL OR j.JobTypeId = JobTypeId)
    AND (JobStatusId IS NULL OR j.JobStatusId = JobStatusId)
    AND (FromDate IS NULL OR j.StartTime >= FromDate)
    AND (ToDate IS NULL OR j.StartTime <= ToDate)
    AND (TaskStatusId IS NULL OR EXISTS (SELECT 1 FROM `Task` t WHERE t.JobId = j.JobId AND t.TaskStatusId = TaskStatusId))
    AND (VirtualMachineName IS NULL OR VirtualMachineName = '' OR EXISTS (SELECT 1 FROM `Task` t WHERE t.JobId = j.JobId AND t.VmName LIKE CONCAT('%', VirtualMachineName, '%')))
    AND (RepositoryId IS NULL OR EXISTS (SELECT 1 FROM `Task` t JOIN `BackupTask` bt ON bt.TaskId = t.TaskId WHERE t.JobId = j.JobId AND bt.RepositoryId = RepositoryId))
    AND (InventorySourceConnectionId IS NULL OR EXISTS (SELECT 1 FROM `Task` t LEFT JOIN `BackupTask` bt ON bt.TaskId = t.TaskId LEFT JOIN `RestoreTask` rs ON rs.TaskId = t.TaskId LEFT JOIN `ReplicateTask` rp ON rp.TaskId = t.TaskId
      WHERE t.JobId = j.JobId AND InventorySourceConnectionId IN (bt.InventorySourceConnectionId, rs.InventorySourceConnectionId, rp.InventorySourceConnectionId)));
  SELECT j.* FROM `Job` j JOIN `vz_js` s ON s.JobId = j.JobId ORDER BY j.StartTime DESC;
  SELECT t.*, bt.InventorySourceConnectionId AS backuptask_inventorysourceconnectionid, bt.RepositoryId, bt.SavePointId AS backuptask_savepointid, r.DisplayName AS backuptask_repositorydisplayname,
    rs.SavePointId AS restoretask_savepointid, rs.InventorySourceConnectionId AS restoretask_inventorysourceconnectionid, rs.RestoreType AS restoretask_restoretype,
    rp.InventorySourceConnectionId AS replicationtask_inventorysourceconnectionid, rp.TargetVirtualMachineUuid AS replicatetask_targetvirtualmachineuuid, rp.TargetHostMoRefId AS replicatetemplatetask_targetHostMoRefId
  FROM `Task` t JOIN `vz_js` s ON s.JobId = t.JobId
  LEFT JOIN `BackupTask` bt ON bt.TaskId = t.TaskId LEFT JOIN `Repository` r ON r.RepositoryId = bt.RepositoryId
  LEFT JOIN `RestoreTask` rs ON rs.TaskId = t.TaskId LEFT JOIN `ReplicateTask` rp ON rp.TaskId = t.TaskId;
  DROP TEMPORARY TABLE `vz_js`;
END
GO
DROP PROCEDURE IF EXISTS `vz__TemplateSearch`
GO
CREATE PROCEDURE `vz__TemplateSearch`(IN `TemplateId` CHAR(36), IN `TemplateVersionId` CHAR(36), IN `JobTypeId` TINYINT UNSIGNED, IN `FromDate` DATETIME(3), IN `ToDate` DATETIME(3), IN `InventorySourceConnectionId` CHAR(36), IN `VirtualMachineName` TEXT, IN `RepositoryId` CHAR(36), IN `HasRecurrence` TINYINT(1), IN `IsEnabled` TINYINT(1), IN `IsDeleted` TINYINT(1), IN `IsCurrent` TINYINT(1), IN `BackupGroupID` CHAR(36))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS `vz_ts`;
  CREATE TEMPORARY TABLE `vz_ts` (`TemplateVersionId` CHAR(36) NOT NULL PRIMARY KEY, `TemplateId` CHAR(36) NOT NULL);
  INSERT INTO `vz_ts` SELECT tv.TemplateVersionId, tv.TemplateId FROM `TemplateVersion` tv JOIN `Template` t ON t.TemplateId = tv.TemplateId
  WHERE (TemplateId IS NULL OR tv.TemplateId = TemplateId)
    AND (TemplateVersionId IS NULL OR tv.TemplateVersionId = TemplateVersionId)
    AND (JobTypeId IS NULL OR (JobTypeId = 0 AND EXISTS (SELECT 1 FROM `BackupTemplate` x WHERE x.TemplateVersionId = tv.TemplateVersionId))
      OR (JobTypeId = 1 AND EXISTS (SELECT 1 FROM `ReplicateTemplate` x WHERE x.TemplateVersionId = tv.TemplateVersionId))
      OR (JobTypeId = 2 AND EXISTS (SELECT 1 FROM `RestoreTemplate` x WHERE x.TemplateVersionId = tv.TemplateVersionId)))
    AND (FromDate IS NULL OR tv.CreatedDate >= FromDate)
    AND (ToDate IS NULL OR tv.CreatedDate <= ToDate)
    AND (IsEnabled IS NULL OR t.IsEnabled = IsEnabled)
    AND (IsDeleted IS NULL OR t.IsDeleted = IsDeleted)
    AND (IsCurrent IS NULL OR tv.IsCurrent = IsCurrent)
    AND (HasRecurrence IS NULL OR HasRecurrence = EXISTS (SELECT 1 FROM `Recurrence` x WHERE x.TemplateVersionId = tv.TemplateVersionId))
    AND (RepositoryId IS NULL OR EXISTS (SELECT 1 FROM `BackupTemplateTask` x WHERE x.TemplateVersionId = tv.TemplateVersionId AND x.RepositoryId = RepositoryId))
    AND (BackupGroupID IS NULL OR EXISTS (SELECT 1 FROM `BackupTemplateTask` x WHERE x.TemplateVersionId = tv.TemplateVersionId AND x.BackupGroupId = BackupGroupID))
    AND (InventorySourceConnectionId IS NULL OR EXISTS (SELECT 1 FROM `BackupTemplateTask` x WHERE x.TemplateVersionId = tv.TemplateVersionId AND x.InventorySourceConnectionId = InventorySourceConnectionId)
      OR EXISTS (SELECT 1 FROM `RestoreTemplateTask` x WHERE x.TemplateVersionId = tv.TemplateVersionId AND x.InventorySourceConnectionId = InventorySourceConnectionId)
      OR EXISTS (SELECT 1 FROM `ReplicateTemplateTask` x WHERE x.TemplateVersionId = tv.TemplateVersionId AND InventorySourceConnectionId IN (x.SourceConnectionId, x.TargetVcConnectionId, x.TargetHostConnectionId)))
    AND (VirtualMachineName IS NULL OR VirtualMachineName = '' OR EXISTS (SELECT 1 FROM `BackupTemplateTask` x WHERE x.TemplateVersionId = tv.TemplateVersionId AND x.InventoryNodeName LIKE CONCAT('%', VirtualMachineName, '%'))
      OR EXISTS (SELECT 1 FROM `RestoreTemplateTask` x JOIN `SavePoint` sp ON sp.SavePointId = x.SavePointId WHERE x.TemplateVersionId = tv.TemplateVersionId AND sp.VmName LIKE CONCAT('%', VirtualMachineName, '%'))
      OR EXISTS (SELECT 1 FROM `ReplicateTemplateTask` x WHERE x.TemplateVersionId = tv.TemplateVersionId AND x.InventoryNodeName LIKE CONCAT('%', VirtualMachineName, '%')));
  SELECT t.*, (SELECT MAX(x.TemplateVersionId) FROM `BackupTemplate` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId WHERE s.TemplateId = t.TemplateId) AS IsBackup,
    (SELECT MAX(x.TemplateVersionId) FROM `RestoreTemplate` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId WHERE s.TemplateId = t.TemplateId) AS IsRestore,
    (SELECT MAX(x.TemplateVersionId) FROM `ReplicateTemplate` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId WHERE s.TemplateId = t.TemplateId) AS IsReplicate
  FROM `vz_ts` s JOIN `Template` t ON t.TemplateId = s.TemplateId;
  SELECT x.* FROM `TemplateVersion` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `Notification` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `Recurrence` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `RestoreTemplate` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `BackupTemplate` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `ReplicateTemplate` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `RestoreTemplateTask` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `BackupTemplateTask` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `ReplicateTemplateTask` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  DROP TEMPORARY TABLE IF EXISTS `vz_tsr`;
  CREATE TEMPORARY TABLE `vz_tsr` (`RepositoryId` CHAR(36) NOT NULL PRIMARY KEY);
  INSERT IGNORE INTO `vz_tsr` SELECT x.RepositoryId FROM `BackupTemplateTask` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId WHERE x.RepositoryId IS NOT NULL;
  INSERT IGNORE INTO `vz_tsr` SELECT sp.RepositoryId FROM `RestoreTemplateTask` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId JOIN `SavePoint` sp ON sp.SavePointId = x.SavePointId;
  SELECT x.* FROM `Repository` x JOIN `vz_tsr` r ON r.RepositoryId = x.RepositoryId;
  SELECT x.* FROM `RepositorySFTP` x JOIN `vz_tsr` r ON r.RepositoryId = x.RepositoryId;
  SELECT x.* FROM `RepositoryFTP` x JOIN `vz_tsr` r ON r.RepositoryId = x.RepositoryId;
  SELECT x.* FROM `RepositoryCIFS` x JOIN `vz_tsr` r ON r.RepositoryId = x.RepositoryId;
  SELECT x.* FROM `RepositoryNFS` x JOIN `vz_tsr` r ON r.RepositoryId = x.RepositoryId;
  SELECT x.* FROM `RepositoryNVSD` x JOIN `vz_tsr` r ON r.RepositoryId = x.RepositoryId;
  SELECT x.* FROM `RepositoryDDBoost` x JOIN `vz_tsr` r ON r.RepositoryId = x.RepositoryId;
  SELECT x.* FROM `VmDeviceMapping` x JOIN `RestoreTemplateTask` rt ON rt.RestoreTemplateTaskId = x.RestoreTemplateTaskId JOIN `vz_ts` s ON s.TemplateVersionId = rt.TemplateVersionId;
  SELECT x.* FROM `VmExclusion` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT x.* FROM `VmIncludedDisk` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  SELECT sp.* FROM `SavePoint` sp WHERE sp.SavePointId IN (SELECT x.SavePointId FROM `RestoreTemplateTask` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId);
  SELECT sx.* FROM `SavePointXml` sx WHERE sx.SavePointId IN (SELECT x.SavePointId FROM `RestoreTemplateTask` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId);
  SELECT rtt.TemplateVersionId, dm.* FROM `DeviceMapping` dm JOIN `ReplicateTemplateTaskDeviceMapping` m ON m.DeviceMappingId = dm.DeviceMappingId
    JOIN `ReplicateTemplateTask` rtt ON rtt.ReplicateTemplateTaskId = m.ReplicateTemplateTaskId JOIN `vz_ts` s ON s.TemplateVersionId = rtt.TemplateVersionId;
  SELECT x.* FROM `TemplateTransports` x JOIN `vz_ts` s ON s.TemplateVersionId = x.TemplateVersionId;
  DROP TEMPORARY TABLE `vz_tsr`;
  DROP TEMPORARY TABLE `vz_ts`;
END
GO
