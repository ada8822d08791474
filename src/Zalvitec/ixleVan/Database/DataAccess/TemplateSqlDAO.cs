/*
 * Runs the template search and converts its result sets into DTO lists. Search sends filter values
 * from a JobSearchTemplateDTO to one stored procedure and loads every result set into a single
 * DataSet under fixed table names. It then hands each table to the static
 * TranslateDataRowsToDbDTOs of the matching DAO, such as the SavePoint, SavePointXml,
 * TemplateVersion and TemplateTransport helpers shown in the other files. This class's own
 * translator converts the Template table. Nothing is cached, and each Search call executes the
 * procedure once.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    using Database = Zalvitec.DataAccess.Database;
    public class TemplateSqlDAO : TemplateSqlDAOBase
    {

        #region Search
        /// <summary>
        /// Returns 24 lists through out parameters, one for each result set. Templates come back
        /// together with related rows such as versions, notifications, repositories and save
        /// points. Every out list is assigned, and a table with no rows yields an empty list.
        /// </summary>
        public void Search(JobSearchTemplateDTO jobSearchTemplateDTO,
                            out List<TemplateDTO> templateDTOs,
                            out List<TemplateVersionDTO> templateVersionDTOs,
                            out List<NotificationDTO> notificationDTOs,
                            out List<RecurrenceDTO> recurrenceDTOs,
                            out List<RestoreTemplateDTO> restoreTemplateDTOs,
                            out List<BackupTemplateDTO> backupTemplateDTOs,
                            out List<ReplicateTemplateDTO> replicateTemplateDTOs,
                            out List<RestoreTemplateTaskDTO> restoreTemplateTaskDTOs,
                            out List<BackupTemplateTaskDTO> backupTemplateTaskDTOs,
                            out List<ReplicateTemplateTaskDTO> replicateTemplateTaskDTOs,
                            out List<RepositoryDTO> repositoryDTOs,
                            out List<RepositorySFTPDTO> repositorySFTPDTOs,
                            out List<RepositoryFTPDTO> repositoryFTPDTOs,
                            out List<RepositoryCIFSDTO> repositoryCIFSDTOs,
                            out List<RepositoryNFSDTO> repositoryNFSDTOs,
                            out List<RepositoryNVSDDTO> repositoryNVSDDTOs,
                            out List<RepositoryDDBoostDTO> repositoryDDBDTOs,
                            out List<VmDeviceMappingDTO> vmDeviceMappingDTOs,
                            out List<VmExclusionDTO> vmExclusionDTOs,
                            out List<VmIncludedDiskDTO> vmIncludedDiskDTOs,
                            out List<SavePointDTO> savePointDTOs,
                            out List<SavePointXmlDTO> savePointXmlDTOs,
                            out List<DeviceMappingDTO> deviceMappingDTOs,
                            out List<TemplateTransportDTO> templateTransportDTOS)
        {
            Database db = GetDatabase();
            // This one command feeds every result set loaded below.
            DbCommand cmd = db.GetStoredProcCommand("vz__TemplateSearch");

            // Every parameter uses the overload with a size argument of 0, and each takes its
            // value straight from a JobSearchTemplateDTO property. How an unset value filters is
            // up to the procedure.
            db.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, 0, jobSearchTemplateDTO.TemplateId);
            db.AddInParameter(cmd, "@TemplateVersionId", DbType.Guid, 0, jobSearchTemplateDTO.TemplateVersionId);
            db.AddInParameter(cmd, "@JobTypeId", DbType.Byte, 0, jobSearchTemplateDTO.JobTypeId);
            db.AddInParameter(cmd, "@FromDate", DbType.DateTime, 0, jobSearchTemplateDTO.FromDate);
            db.AddInParameter(cmd, "@ToDate", DbType.DateTime, 0, jobSearchTemplateDTO.ToDate);
            db.AddInParameter(cmd, "@InventorySourceConnectionId", DbType.Guid, 0, jobSearchTemplateDTO.InventorySourceConnectionId);
            db.AddInParameter(cmd, "@VirtualMachineName", DbType.String, 0, jobSearchTemplateDTO.VirtualMachineName);
            db.AddInParameter(cmd, "@RepositoryId", DbType.Guid, 0, jobSearchTemplateDTO.RepositoryId);
            db.AddInParameter(cmd, "@HasRecurrence", DbType.Boolean, 0, jobSearchTemplateDTO.HasRecurrence);
            db.AddInParameter(cmd, ISENABLED_PARAMETER, DbType.Boolean, 0, jobSearchTemplateDTO.IsEnabled);
            db.AddInParameter(cmd, ISDELETED_PARAMETER, DbType.Boolean, 0, jobSearchTemplateDTO.IsDeleted);
            db.AddInParameter(cmd, "@IsCurrent", DbType.Boolean, 0, jobSearchTemplateDTO.IsCurrent);
            db.AddInParameter(cmd, "@BackupGroupID", DbType.Guid, 0, jobSearchTemplateDTO.BackupGroupID);

            DataSet ds = new DataSet();
            // LoadDataSet names the result sets in the order given, so the procedure must return
            // these 24 result sets in exactly this order. If the order differs, rows land in the
            // wrong table, and the positional casts in the translators throw or read the wrong
            // columns.
            db.LoadDataSet(cmd, ds, "Template",
                                     "TemplateVersion",
                                     "Notification",
                                     "Recurrence",
                                     "RestoreTemplate",
                                     "BackupTemplate",
                                     "ReplicateTemplate",
                                     "RestoreTemplateTask",
                                     "BackupTemplateTask",
                                     "ReplicateTemplateTask",
                                     "Repository",
                                     "RepositorySFTP",
                                     "RepositoryFTP",
                                     "RepositoryCIFS",
                                     "RepositoryNFS",
                                     "RepositoryNVSD",
                                     "RepositoryDDB",
                                     "VmDeviceMapping",
                                     "VmExclusion",
                                     "VmIncludedDisk",
                                     "SavePoint",
                                     "SavePointXml",
                                     "DeviceMapping",
                                     "TemplateTransports"
                                     );

            // Tables are looked up by name, so these assignments need not follow the load order
            // above. The names used here, such as RepositoryDDB and TemplateTransports, must match
            // the load list exactly, not the DAO class names.
            templateDTOs = TranslateDataRowsToDbDTOs(ds.Tables["Template"].Rows);
            templateVersionDTOs = TemplateVersionSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["TemplateVersion"].Rows);
            notificationDTOs = NotificationSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["Notification"].Rows);
            recurrenceDTOs = RecurrenceSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["Recurrence"].Rows);
            restoreTemplateDTOs = RestoreTemplateSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["RestoreTemplate"].Rows);
            backupTemplateDTOs = BackupTemplateSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["BackupTemplate"].Rows);
            restoreTemplateTaskDTOs = RestoreTemplateTaskSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["RestoreTemplateTask"].Rows);
            backupTemplateTaskDTOs = BackupTemplateTaskSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["BackupTemplateTask"].Rows);
            repositoryDTOs = RepositorySqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["Repository"].Rows);
            repositorySFTPDTOs = RepositorySFTPSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["RepositorySFTP"].Rows);
            repositoryCIFSDTOs = RepositoryCIFSSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["RepositoryCIFS"].Rows);
            vmDeviceMappingDTOs = VmDeviceMappingSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["VmDeviceMapping"].Rows);
            vmExclusionDTOs = VmExclusionSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["VmExclusion"].Rows);
            vmIncludedDiskDTOs = VmIncludedDiskSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["VmIncludedDisk"].Rows);
            savePointDTOs = SavePointSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["SavePoint"].Rows);
            savePointXmlDTOs = SavePointXmlSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["SavePointXml"].Rows);
            repositoryFTPDTOs = RepositoryFTPSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["RepositoryFTP"].Rows);
            repositoryNFSDTOs = RepositoryNFSSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["RepositoryNFS"].Rows);
            repositoryNVSDDTOs = RepositoryNVSDSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["RepositoryNVSD"].Rows);
            repositoryDDBDTOs = RepositoryDDBoostSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["RepositoryDDB"].Rows);
            replicateTemplateDTOs = ReplicateTemplateSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["ReplicateTemplate"].Rows);
            replicateTemplateTaskDTOs = ReplicateTemplateTaskSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["ReplicateTemplateTask"].Rows);
            deviceMappingDTOs = DeviceMappingSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["DeviceMapping"].Rows);
           templateTransportDTOS = TemplateTransportSqlDAO.TranslateDataRowsToDbDTOs(ds.Tables["TemplateTransports"].Rows);

        }

        #endregion Search

        /// <summary>
        /// Converts rows of the Template table by position. Column 0 is a Guid and columns 1 and 2
        /// are booleans; all three are unboxed directly, so none may be DBNull. Columns 3 to 5 go
        /// through DAOBase.GetValue and are cast to Guid?.
        /// </summary>
        internal static List<TemplateDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            List<TemplateDTO> s = new List<TemplateDTO>();
            TemplateDTO templateDTO;

            foreach (DataRow dataRow in dataRowCollection)
            {
                templateDTO = new TemplateDTO((Guid)dataRow[0],
                    (Boolean)dataRow[1], (Boolean)dataRow[2], (Guid?)DAOBase<TemplateDTO>.GetValue(dataRow[3]),
                   (Guid?)DAOBase<TemplateDTO>.GetValue(dataRow[4]), (Guid?)DAOBase<TemplateDTO>.GetValue(dataRow[5]));


                templateDTO.MarkOld();
                s.Add(templateDTO);
            }
            return s;
        }
    }
}
