DELIMITER GO
GO
CREATE PROCEDURE `vzCatCreateCatalog`(IN `catalogCabinetID` CHAR(36), IN `entityName` TEXT, IN `entityItemName` TEXT, OUT `catalogID` INT)
BEGIN
  INSERT INTO `Catalog` (`CatalogCabinetID`, `EntityName`, `EntityItemName`, `IsActive`) VALUES (`catalogCabinetID`, `entityName`, `entityItemName`, 0);
  SET `catalogID` = LAST_INSERT_ID();
END
GO
CREATE PROCEDURE `vzCatDeleteCatalog`(IN `catalogID` INT)
BEGIN
  DELETE FROM `SearchData` WHERE `SearchData`.`CatalogID` = `catalogID`;
  DELETE FROM `PathData` WHERE `PathData`.`CatalogID` = `catalogID`;
  DELETE FROM `Catalog` WHERE `Catalog`.`CatalogID` = `catalogID`;
END
GO
CREATE PROCEDURE `vzCatDeleteCatalogSearchData`(IN `catalogID` INT)
BEGIN
  DELETE FROM `SearchData` WHERE `SearchData`.`CatalogID` = `catalogID`;
END
GO
CREATE PROCEDURE `vzCatDeleteCatalogPathData`(IN `catalogID` INT)
BEGIN
  DELETE FROM `PathData` WHERE `PathData`.`CatalogID` = `catalogID`;
END
GO
CREATE PROCEDURE `vzCatSetActive`(IN `catalogID` INT, IN `active` TINYINT(1))
BEGIN
  UPDATE `Catalog` SET `Catalog`.`IsActive` = `active` WHERE `Catalog`.`CatalogID` = `catalogID`;
END
GO
CREATE PROCEDURE `vzCatIsActive`(IN `cabinetID` CHAR(36))
BEGIN
  SELECT c.`IsActive` FROM `Catalog` c WHERE c.`CatalogCabinetID` = `cabinetID`;
END
GO
CREATE PROCEDURE `vzCatGetCatalog`(IN `cabinetID` CHAR(36))
BEGIN
  SELECT c.`CatalogID` FROM `Catalog` c WHERE c.`CatalogCabinetID` = `cabinetID`;
END
GO
CREATE PROCEDURE `vzCatGetCabinet`(IN `cabinetID` INT)
BEGIN
  SELECT c.`CatalogCabinetID` FROM `Catalog` c WHERE c.`CatalogID` = `cabinetID`;
END
GO
CREATE PROCEDURE `vzCatGetMatches`(IN `catalogCabinetId` TEXT, IN `matchText` TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(TRIM(ExtractValue(`catalogCabinetId`, '//Cat/@ID')), ' ', ',');
  SELECT c.`CatalogCabinetID` AS CatalogID, s.`IsDir`, s.`FileName` AS FileFolderName, s.`LastWriteTime`, s.`DataSize`,
    COALESCE(c.`EntityName`, '') AS EntityCabinetName, COALESCE(c.`EntityItemName`, '') AS EntityCabinetItemName, COALESCE(p.`Path`, '') AS FileFolderPath
  FROM `SearchData` s JOIN `Catalog` c ON c.`CatalogID` = s.`CatalogID`
  LEFT JOIN `PathData` p ON p.`CatalogID` = s.`CatalogID` AND p.`ParentFRN` = s.`ParentFRN`
  WHERE c.`IsActive` = 1 AND FIND_IN_SET(c.`CatalogCabinetID`, ids) > 0 AND s.`FileName` LIKE CONCAT('%', REPLACE(REPLACE(`matchText`, '*', '%'), '?', '_'), '%');
END
GO
CREATE PROCEDURE `vzCatUploadSearchData`()
BEGIN
  INSERT INTO `SearchData` (`CatalogID`, `FRN`, `ParentFRN`, `IsDir`, `FileName`, `LastWriteTime`, `DataSize`)
  SELECT s.`CatalogID`, s.`FRN`, s.`ParentFRN`, s.`IsDir`, s.`FileName`, s.`LastWriteTime`, s.`DataSize` FROM `StageImport` s WHERE s.`CatalogID` IS NOT NULL;
END
GO
CREATE PROCEDURE `vzCatUploadPathData`()
BEGIN
  INSERT INTO `PathData` (`CatalogID`, `ParentFRN`, `Path`) SELECT s.`CatalogID`, s.`ParentFRN`, s.`Path` FROM `StagePath` s WHERE s.`CatalogID` IS NOT NULL;
END
GO
CREATE PROCEDURE `vzCatShrinkDatabase`()
BEGIN
  OPTIMIZE TABLE `Catalog`, `SearchData`, `PathData`;
END
GO
CREATE PROCEDURE `vzCatDefragSearchData`()
BEGIN
  OPTIMIZE TABLE `SearchData`;
END
GO
CREATE PROCEDURE `vzCatDefragPathData`()
BEGIN
  OPTIMIZE TABLE `PathData`;
END
GO
CREATE PROCEDURE `vzStageShrinkDatabase`()
BEGIN
  OPTIMIZE TABLE `StageImport`, `StagePath`;
END
GO
CREATE PROCEDURE `vzStageTruncateImportData`()
BEGIN
  DELETE FROM `StageImport`;
  DELETE FROM `StagePath`;
END
GO
CREATE PROCEDURE `vzStageImportCatalog`(IN `catalogFilePath` TEXT, IN `formatFilePath` TEXT)
BEGIN
  DECLARE txt LONGTEXT;
  DECLARE line LONGTEXT;
  DECLARE pos INT DEFAULT 1;
  DECLARE nl INT;
  SET txt = CONVERT(LOAD_FILE(`catalogFilePath`) USING utf16le);
  IF txt IS NULL THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'vzStageImportCatalog: the server cannot read the catalog file';
  END IF;
  SET txt = REPLACE(REPLACE(txt, CONVERT(CONVERT(UNHEX('FFFE') USING utf16le) USING utf8mb4), ''), '\r', '');
  WHILE pos <= CHAR_LENGTH(txt) DO
    SET nl = LOCATE('\n', txt, pos);
    IF nl = 0 THEN SET nl = CHAR_LENGTH(txt) + 1; END IF;
    SET line = SUBSTRING(txt, pos, nl - pos);
    SET pos = nl + 1;
    IF line <> '' THEN
      INSERT INTO `StageImport` (`FRN`, `ParentFRN`, `IsDir`, `FileName`, `LastWriteTime`, `DataSize`) VALUES (
        SUBSTRING_INDEX(line, '\t', 1),
        SUBSTRING_INDEX(SUBSTRING_INDEX(line, '\t', 2), '\t', -1),
        SUBSTRING_INDEX(SUBSTRING_INDEX(line, '\t', 3), '\t', -1),
        SUBSTRING_INDEX(SUBSTRING_INDEX(line, '\t', 4), '\t', -1),
        NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(line, '\t', 5), '\t', -1), ''),
        SUBSTRING_INDEX(SUBSTRING_INDEX(line, '\t', 6), '\t', -1));
    END IF;
  END WHILE;
END
GO
CREATE PROCEDURE `vzStageSelectDistinctParentFRN`()
BEGIN
  SELECT DISTINCT s.`ParentFRN` FROM `StageImport` s;
END
GO
CREATE PROCEDURE `vzStageDeleteByParentFRN`(IN `parentFRN` INT)
BEGIN
  DELETE FROM `StageImport` WHERE `StageImport`.`ParentFRN` = `parentFRN`;
END
GO
CREATE PROCEDURE `vzStageDeleteByFileToken`(IN `fileToken` TEXT)
BEGIN
  DELETE FROM `StageImport` WHERE `StageImport`.`FileName` LIKE REPLACE(REPLACE(`fileToken`, '*', '%'), '?', '_');
END
GO
CREATE PROCEDURE `vzStageCreatePath`(IN `parentFRN` INT, IN `loopLimit` INT, OUT `path` TEXT)
BEGIN
  DECLARE cur BIGINT DEFAULT `parentFRN`;
  DECLARE par BIGINT;
  DECLARE nm TEXT;
  DECLARE i INT DEFAULT 0;
  SET `path` = '';
  walk: WHILE i < `loopLimit` DO
    SET nm = NULL;
    SELECT s.`FileName`, s.`ParentFRN` INTO nm, par FROM `StageImport` s WHERE s.`FRN` = cur AND s.`IsDir` = 1 LIMIT 1;
    IF nm IS NULL THEN LEAVE walk; END IF;
    SET `path` = CONCAT(nm, '\\', `path`);
    IF par = cur THEN LEAVE walk; END IF;
    SET cur = par;
    SET i = i + 1;
  END WHILE;
END
GO
CREATE PROCEDURE `vzStageSetPath`(IN `catalogID` INT, IN `parentFRN` INT, IN `path` TEXT)
BEGIN
  REPLACE INTO `StagePath` (`ParentFRN`, `Path`, `CatalogID`) VALUES (`parentFRN`, `path`, `catalogID`);
END
GO
CREATE PROCEDURE `vzStageSetCatalogID`(IN `catalogID` INT)
BEGIN
  UPDATE `StageImport` SET `StageImport`.`CatalogID` = `catalogID`;
  UPDATE `StagePath` SET `StagePath`.`CatalogID` = `catalogID`;
END
GO
CREATE PROCEDURE `vzFilterStageDataForIncrementalnDifferential`(IN `catalogCabinetIDs` TEXT)
BEGIN
  DELETE s FROM `StageImport` s WHERE EXISTS (SELECT 1 FROM `SearchData` d JOIN `Catalog` c ON c.`CatalogID` = d.`CatalogID`
    WHERE FIND_IN_SET(c.`CatalogCabinetID`, `catalogCabinetIDs`) > 0 AND d.`FRN` = s.`FRN` AND d.`ParentFRN` = s.`ParentFRN` AND d.`FileName` = s.`FileName`
      AND d.`DataSize` = s.`DataSize` AND d.`LastWriteTime` <=> s.`LastWriteTime`);
END
GO
CREATE PROCEDURE `vzRemoveStageDataDuplicates`(OUT `RowsAffected` INT)
BEGIN
  CREATE TEMPORARY TABLE `vz_dup` AS SELECT DISTINCT `FRN`, `ParentFRN`, `IsDir`, `FileName`, `LastWriteTime`, `DataSize`, `CatalogID` FROM `StageImport`;
  SET `RowsAffected` = (SELECT COUNT(*) FROM `StageImport`) - (SELECT COUNT(*) FROM `vz_dup`);
  DELETE FROM `StageImport`;
  INSERT INTO `StageImport` SELECT * FROM `vz_dup`;
  DROP TEMPORARY TABLE `vz_dup`;
END

GO
