DELIMITER GO
GO
USE `ixleVanPro`
GO
INSERT INTO `SavePointType` (`SavePointTypeId`, `SavePointType`) VALUES (0, 'NativeSavePoint'), (1, 'ManifestSavePoint'), (2, 'LegacySavePoint')
GO
INSERT INTO `TransportTypes` (`TransportTypeId`, `Name`, `Rank`) VALUES (0, 'VaBasedHotAtt', 1), (1, 'VaBasedNetwork', 2), (2, 'Cos', 3), (3, 'ProxyBasedSan', 4), (4, 'ProxyBasedHotAdd', 5), (5, 'ProxyBasedNetwork', 6)
GO
INSERT INTO `ConfigurationOption` (`Name`, `Value`) VALUES ('LastUpgradedVersion', '6.0.0.0'), ('NumberTasksIxleVan', '3'), ('NumberTasksLUN', '3'), ('NumberTasksHost', '1'), ('NumberTasksRepository', '3'), ('NumberTasksLocal', '3'), ('NumberTasksVA', '3'), ('TaskTimeout', '24'), ('MinimumSpaceHost', '6'), ('FirstTimeRun', 'True'), ('FirstTimeRunNewFeatures', 'True'), ('Port', '25'), ('LimitEmailNotifications', 'False'), ('CatalogEnabled', 'False')
GO
