/*
 * Reads and writes backup template records through named stored procedures, with each record held
 * in a BackupTemplateDTO. Insert and Update bind all twenty DTO values as typed parameters. Delete
 * binds only the template version id. All three run inside the database's current transaction when
 * there is one, then set the DTO's new/old marker. The select methods first call
 * FillGeneratedColumns to map the reader's column names to ordinals in the shared protected
 * fields. PopulateGeneratedDTO or PopulateGeneratedDTOList then reads each column by those
 * ordinals, so the fill must happen on a reader before any populate call.
 */
namespace Zalvitec.ixleVan.Database.DataAccess
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using Zalvitec.DataAccess;
    using Zalvitec.ixleVan.Database.DataFacade;

    /// <summary>
    ///		This is an abstract base class for the <see cref="BackupTemplateSqlDAO"/> class.
    ///     This class is generated.
    /// </summary>
    public abstract class BackupTemplateSqlDAOBase : Zalvitec.DataAccess.DAOBase<BackupTemplateDTO>
	{
        // General parameters
        protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";
        /// <summary>
        /// Each constant is the exact parameter name a stored procedure expects. Insert and Update
        /// bind every one of them, while the select and delete methods reuse only the template
        /// version id and space saving type id names. Changing a value here changes the contract
        /// with each procedure that uses it.
        /// </summary>
        protected const string SPACESAVINGTYPEID_PARAMETER = "@SpaceSavingTypeId";
        protected const string RETENTIONPOLICYNUMBEROFSAVEPOINTS_PARAMETER = "@RetentionPolicyNumberOfSavePoints";
        protected const string SPACESAVINGCOUNTTHRESHOLD_PARAMETER = "@SpaceSavingCountThreshold";
        protected const string SPACESAVINGPERCENTSIZETHRESHOLD_PARAMETER = "@SpaceSavingPercentSizeThreshold";
        protected const string BACKUPONLYIFPOWEREDONFLAG_PARAMETER = "@BackupOnlyIfPoweredOnFlag";
        protected const string CHECKFREESPACEONDESTINATIONFLAG_PARAMETER = "@CheckFreeSpaceOnDestinationFlag";
        protected const string USECOMPRESSIONFLAG_PARAMETER = "@UseCompressionFlag";
        protected const string UPDATEVMNOTESFLAG_PARAMETER = "@UpdateVMNotesFlag";
        protected const string ENABLEGUESTQUIESCINGFLAG_PARAMETER = "@EnableGuestQuiescingFlag";
        protected const string FORCEFULLONNEXTRUN_PARAMETER = "@ForceFullOnNextRun";
        protected const string PERFORMNETWORKBACKUPONFAILUREFLAG_PARAMETER = "@PerformNetworkBackupOnFailureFlag";
        protected const string USEADVANCEDTRANSPORT_PARAMETER = "@UseAdvancedTransport";
        protected const string ENABLEACTIVEBLOCKTRACKING_PARAMETER = "@EnableActiveBlockTracking";
        protected const string USECATALOGFLAG_PARAMETER = "@UseCatalogFlag";
        protected const string AUTOSELECTTRANSPORT_PARAMETER = "@AutoSelectTransport";
        protected const string USESSLFORLAN_PARAMETER = "@UseSSLforLAN";
        protected const string RUNLOCAL_PARAMETER = "@RunLocal";
        protected const string VSSLOGTRUNCATE_PARAMETER = "@VSSLogTruncate";
        protected const string VSSAPPQUIESCING_PARAMETER = "@VSSAppQuiescing";

        // Generated columns
        protected int templateVersionIdColumn = 0;
        /// <summary>
        /// These ordinals start at 0 and are only overwritten when FillGeneratedColumns finds a
        /// matching column name. A column absent from a result set therefore keeps the ordinal from
        /// an earlier reader on this instance, or 0 if none was ever seen.
        /// </summary>
        protected int spaceSavingTypeIdColumn = 0;
        protected int retentionPolicyNumberOfSavePointsColumn = 0;
        protected int spaceSavingCountThresholdColumn = 0;
        protected int spaceSavingPercentSizeThresholdColumn = 0;
        protected int backupOnlyIfPoweredOnFlagColumn = 0;
        protected int checkFreeSpaceOnDestinationFlagColumn = 0;
        protected int useCompressionFlagColumn = 0;
        protected int updateVMNotesFlagColumn = 0;
        protected int enableGuestQuiescingFlagColumn = 0;
        protected int forceFullOnNextRunColumn = 0;
        protected int performNetworkBackupOnFailureFlagColumn = 0;
        protected int useAdvancedTransportColumn = 0;
        protected int enableActiveBlockTrackingColumn = 0;
        protected int useCatalogFlagColumn = 0;
        protected int autoSelectTransportColumn = 0;
        protected int useSSLforLANColumn = 0;
        protected int runLocalColumn = 0;
        protected int vSSLogTruncateColumn = 0;
        protected int vSSAppQuiescingColumn = 0;

        /// <summary>
        /// Because the constructor is internal, subclasses such as BackupTemplateSqlDAO can only be
        /// declared in this assembly, even though the class itself is public.
        /// </summary>
        internal BackupTemplateSqlDAOBase()
        {
        }

        
        /// <summary>
        /// Binds twenty values in a fixed order. The id is a Guid, the space saving type is a Byte,
        /// the three thresholds and save-point counts are Int32, and the fifteen flags are Boolean.
        /// </summary>
        public override void Insert(BackupTemplateDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            // The procedure name must match one in the database; the command is only built here
            // and is not run until the transaction branch below.
            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateInsert");

            //  Add data parameters
            db.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            db.AddInParameter(cmd, SPACESAVINGTYPEID_PARAMETER, DbType.Byte, dto.SpaceSavingTypeId);
            db.AddInParameter(cmd, RETENTIONPOLICYNUMBEROFSAVEPOINTS_PARAMETER, DbType.Int32, dto.RetentionPolicyNumberOfSavePoints);
            db.AddInParameter(cmd, SPACESAVINGCOUNTTHRESHOLD_PARAMETER, DbType.Int32, dto.SpaceSavingCountThreshold);
            db.AddInParameter(cmd, SPACESAVINGPERCENTSIZETHRESHOLD_PARAMETER, DbType.Int32, dto.SpaceSavingPercentSizeThreshold);
            db.AddInParameter(cmd, BACKUPONLYIFPOWEREDONFLAG_PARAMETER, DbType.Boolean, dto.BackupOnlyIfPoweredOnFlag);
            db.AddInParameter(cmd, CHECKFREESPACEONDESTINATIONFLAG_PARAMETER, DbType.Boolean, dto.CheckFreeSpaceOnDestinationFlag);
            db.AddInParameter(cmd, USECOMPRESSIONFLAG_PARAMETER, DbType.Boolean, dto.UseCompressionFlag);
            db.AddInParameter(cmd, UPDATEVMNOTESFLAG_PARAMETER, DbType.Boolean, dto.UpdateVMNotesFlag);
            db.AddInParameter(cmd, ENABLEGUESTQUIESCINGFLAG_PARAMETER, DbType.Boolean, dto.EnableGuestQuiescingFlag);
            db.AddInParameter(cmd, FORCEFULLONNEXTRUN_PARAMETER, DbType.Boolean, dto.ForceFullOnNextRun);
            db.AddInParameter(cmd, PERFORMNETWORKBACKUPONFAILUREFLAG_PARAMETER, DbType.Boolean, dto.PerformNetworkBackupOnFailureFlag);
            db.AddInParameter(cmd, USEADVANCEDTRANSPORT_PARAMETER, DbType.Boolean, dto.UseAdvancedTransport);
            db.AddInParameter(cmd, ENABLEACTIVEBLOCKTRACKING_PARAMETER, DbType.Boolean, dto.EnableActiveBlockTracking);
            db.AddInParameter(cmd, USECATALOGFLAG_PARAMETER, DbType.Boolean, dto.UseCatalogFlag);
            db.AddInParameter(cmd, AUTOSELECTTRANSPORT_PARAMETER, DbType.Boolean, dto.AutoSelectTransport);
            db.AddInParameter(cmd, USESSLFORLAN_PARAMETER, DbType.Boolean, dto.UseSSLforLAN);
            db.AddInParameter(cmd, RUNLOCAL_PARAMETER, DbType.Boolean, dto.RunLocal);
            db.AddInParameter(cmd, VSSLOGTRUNCATE_PARAMETER, DbType.Boolean, dto.VSSLogTruncate);
            db.AddInParameter(cmd, VSSAPPQUIESCING_PARAMETER, DbType.Boolean, dto.VSSAppQuiescing);

            // When the database object already holds a transaction, the insert joins it so it
            // commits or rolls back with the caller's other work. Otherwise it runs on its own.
            DbTransaction transaction = db.GetCurrentTransaction();
            if (transaction != null)
            {
                db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                // The connection is scoped to this using block and closed when it ends, even if
                // the insert throws.
                using (DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }


            // MarkOld is reached only if ExecuteNonQuery returned without throwing, so a failed
            // insert leaves the DTO's marker as it was.
            dto.MarkOld();
        }

        /// <summary>
        /// Returns the first row for the given id, or null when the procedure returns no rows. Any
        /// further rows are ignored.
        /// </summary>
        public BackupTemplateDTO SelectByTemplateVersionId(Guid templateVersionId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateSelectByTemplateVersionId");

            db.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);

            // The reader is disposed when this block ends, so the DTO must be fully built before
            // returning from inside it.
            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                // Column ordinals must be resolved before reading. For example, if the procedure
                // returns TemplateVersionId as its third column, templateVersionIdColumn becomes 2
                // and GetGuid reads index 2.
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTO(rdr);
            }
        }
        /// <summary>
        /// Takes no parameters and returns a new list, which is empty rather than null when the
        /// procedure returns no rows.
        /// </summary>
        public List<BackupTemplateDTO> SelectAll()
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateSelectAll");

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        /// <summary>
        /// The type id travels as a single byte, matching the DbType.Byte binding used for the same
        /// field in Insert and Update.
        /// </summary>
        public List<BackupTemplateDTO> SelectBySpaceSavingTypeId(byte spaceSavingTypeId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateSelectBySpaceSavingTypeId");

            db.AddInParameter(cmd, SPACESAVINGTYPEID_PARAMETER, DbType.Byte, spaceSavingTypeId);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                // Every row returned is turned into a DTO, so the list length equals the number of
                // rows the procedure yields.
                return PopulateGeneratedDTOList(rdr);
            }
        }

        /// <summary>
        /// Sends the same twenty values as Insert, including TemplateVersionId. Which row changes
        /// depends on how vz_BackupTemplateUpdate uses them.
        /// </summary>
        public override void Update(BackupTemplateDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateUpdate");

            //  Add data parameters
            db.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            db.AddInParameter(cmd, SPACESAVINGTYPEID_PARAMETER, DbType.Byte, dto.SpaceSavingTypeId);
            db.AddInParameter(cmd, RETENTIONPOLICYNUMBEROFSAVEPOINTS_PARAMETER, DbType.Int32, dto.RetentionPolicyNumberOfSavePoints);
            db.AddInParameter(cmd, SPACESAVINGCOUNTTHRESHOLD_PARAMETER, DbType.Int32, dto.SpaceSavingCountThreshold);
            db.AddInParameter(cmd, SPACESAVINGPERCENTSIZETHRESHOLD_PARAMETER, DbType.Int32, dto.SpaceSavingPercentSizeThreshold);
            db.AddInParameter(cmd, BACKUPONLYIFPOWEREDONFLAG_PARAMETER, DbType.Boolean, dto.BackupOnlyIfPoweredOnFlag);
            db.AddInParameter(cmd, CHECKFREESPACEONDESTINATIONFLAG_PARAMETER, DbType.Boolean, dto.CheckFreeSpaceOnDestinationFlag);
            db.AddInParameter(cmd, USECOMPRESSIONFLAG_PARAMETER, DbType.Boolean, dto.UseCompressionFlag);
            db.AddInParameter(cmd, UPDATEVMNOTESFLAG_PARAMETER, DbType.Boolean, dto.UpdateVMNotesFlag);
            db.AddInParameter(cmd, ENABLEGUESTQUIESCINGFLAG_PARAMETER, DbType.Boolean, dto.EnableGuestQuiescingFlag);
            db.AddInParameter(cmd, FORCEFULLONNEXTRUN_PARAMETER, DbType.Boolean, dto.ForceFullOnNextRun);
            db.AddInParameter(cmd, PERFORMNETWORKBACKUPONFAILUREFLAG_PARAMETER, DbType.Boolean, dto.PerformNetworkBackupOnFailureFlag);
            db.AddInParameter(cmd, USEADVANCEDTRANSPORT_PARAMETER, DbType.Boolean, dto.UseAdvancedTransport);
            db.AddInParameter(cmd, ENABLEACTIVEBLOCKTRACKING_PARAMETER, DbType.Boolean, dto.EnableActiveBlockTracking);
            db.AddInParameter(cmd, USECATALOGFLAG_PARAMETER, DbType.Boolean, dto.UseCatalogFlag);
            db.AddInParameter(cmd, AUTOSELECTTRANSPORT_PARAMETER, DbType.Boolean, dto.AutoSelectTransport);
            db.AddInParameter(cmd, USESSLFORLAN_PARAMETER, DbType.Boolean, dto.UseSSLforLAN);
            db.AddInParameter(cmd, RUNLOCAL_PARAMETER, DbType.Boolean, dto.RunLocal);
            db.AddInParameter(cmd, VSSLOGTRUNCATE_PARAMETER, DbType.Boolean, dto.VSSLogTruncate);
            db.AddInParameter(cmd, VSSAPPQUIESCING_PARAMETER, DbType.Boolean, dto.VSSAppQuiescing);

            // Same transaction rule as Insert: join the current transaction if present, else
            // execute standalone.
            DbTransaction transaction = db.GetCurrentTransaction();
            if (transaction != null)
            {
                db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                // The connection is scoped to this using block and closed when it ends, even if
                // the update throws.
                using (DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }

            // The DTO is marked old only after the update call returns without an exception.
            dto.MarkOld();

        }

        
        /// <summary>
        /// Identifies the record solely by TemplateVersionId; none of the other DTO values are
        /// sent.
        /// </summary>
        public override void Delete(BackupTemplateDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateDelete");

            db.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);

            // Same transaction rule as Insert and Update, so a delete inside a caller's
            // transaction is undone if that transaction rolls back.
            DbTransaction transaction = db.GetCurrentTransaction();
            if (transaction != null)
            {
                db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                using (DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }

            // MarkNew runs whenever ExecuteNonQuery returns, whether or not a row matched. The
            // affected-row count is never read.
            dto.MarkNew();

        }

     
        /// <summary>
        /// Advances the reader row by row until Read returns false. Each row becomes one DTO, so an
        /// empty result set gives an empty list.
        /// </summary>
        protected List<BackupTemplateDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            List<BackupTemplateDTO> result = new List<BackupTemplateDTO>();
            while (rdr.Read())
            {
                // Arguments are positional and must follow the BackupTemplateDTO constructor's
                // parameter order. Each getter reads the ordinal found by FillGeneratedColumns.
                BackupTemplateDTO dto = new BackupTemplateDTO(
                     rdr.GetGuid(templateVersionIdColumn), 
                     rdr.GetByte(spaceSavingTypeIdColumn), 
                     rdr.GetInt32(retentionPolicyNumberOfSavePointsColumn), 
                     rdr.GetInt32(spaceSavingCountThresholdColumn), 
                     rdr.GetInt32(spaceSavingPercentSizeThresholdColumn), 
                     rdr.GetBoolean(backupOnlyIfPoweredOnFlagColumn), 
                     rdr.GetBoolean(checkFreeSpaceOnDestinationFlagColumn), 
                     rdr.GetBoolean(useCompressionFlagColumn), 
                     rdr.GetBoolean(updateVMNotesFlagColumn), 
                     rdr.GetBoolean(enableGuestQuiescingFlagColumn), 
                     rdr.GetBoolean(forceFullOnNextRunColumn), 
                     rdr.GetBoolean(performNetworkBackupOnFailureFlagColumn), 
                     rdr.GetBoolean(useAdvancedTransportColumn), 
                     rdr.GetBoolean(enableActiveBlockTrackingColumn), 
                     rdr.GetBoolean(useCatalogFlagColumn), 
                     rdr.GetBoolean(autoSelectTransportColumn), 
                     rdr.GetBoolean(useSSLforLANColumn), 
                     rdr.GetBoolean(runLocalColumn), 
                     rdr.GetBoolean(vSSLogTruncateColumn), 
                     rdr.GetBoolean(vSSAppQuiescingColumn));
                // Rows loaded from the store are marked old, the same state Insert and Update
                // leave behind.
                dto.MarkOld();
                result.Add(dto);
            }
            return result;
        }

        /// <summary>
        /// Calls Read once. A DTO is built only when a row exists, so callers get null for an empty
        /// result.
        /// </summary>
        protected BackupTemplateDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            BackupTemplateDTO dto = null;
            if (rdr.Read())
            {
                // Uses the same column-to-argument mapping as PopulateGeneratedDTOList; a change
                // to either constructor call must be made in both.
                dto = new BackupTemplateDTO(
                     rdr.GetGuid(templateVersionIdColumn), 
                     rdr.GetByte(spaceSavingTypeIdColumn), 
                     rdr.GetInt32(retentionPolicyNumberOfSavePointsColumn), 
                     rdr.GetInt32(spaceSavingCountThresholdColumn), 
                     rdr.GetInt32(spaceSavingPercentSizeThresholdColumn), 
                     rdr.GetBoolean(backupOnlyIfPoweredOnFlagColumn), 
                     rdr.GetBoolean(checkFreeSpaceOnDestinationFlagColumn), 
                     rdr.GetBoolean(useCompressionFlagColumn), 
                     rdr.GetBoolean(updateVMNotesFlagColumn), 
                     rdr.GetBoolean(enableGuestQuiescingFlagColumn), 
                     rdr.GetBoolean(forceFullOnNextRunColumn), 
                     rdr.GetBoolean(performNetworkBackupOnFailureFlagColumn), 
                     rdr.GetBoolean(useAdvancedTransportColumn), 
                     rdr.GetBoolean(enableActiveBlockTrackingColumn), 
                     rdr.GetBoolean(useCatalogFlagColumn), 
                     rdr.GetBoolean(autoSelectTransportColumn), 
                     rdr.GetBoolean(useSSLforLANColumn), 
                     rdr.GetBoolean(runLocalColumn), 
                     rdr.GetBoolean(vSSLogTruncateColumn), 
                     rdr.GetBoolean(vSSAppQuiescingColumn));
                // Marked old because the values came from the store rather than from a caller.
                dto.MarkOld();
            }
            return dto;
        }

        /// <summary>
        /// Scans every column name in the reader's current result set once. It records the ordinal
        /// of each recognised name in the matching field and ignores unknown names. If a name
        /// appears twice, the later ordinal wins because the loop keeps overwriting.
        /// </summary>
        protected void FillGeneratedColumns(IDataReader rdr)
        {
            // Reset the columns ...
            // * Not necessary, the default value set on declaration is also 0. *

            for (int i = 0; i < rdr.FieldCount; i++)
            {
                // The C# string switch compares with exact, case-sensitive matching. A column
                // returned as templateversionid would not match, and its field would keep its
                // earlier value.
                switch (rdr.GetName(i))
                {
                    // Example: for a result set ordered TemplateVersionId, RunLocal, this case
                    // sets templateVersionIdColumn to 0. On the next pass the RunLocal case sets
                    // runLocalColumn to 1.
                    case "TemplateVersionId": templateVersionIdColumn = i; break;
                    case "SpaceSavingTypeId": spaceSavingTypeIdColumn = i; break;
                    case "RetentionPolicyNumberOfSavePoints": retentionPolicyNumberOfSavePointsColumn = i; break;
                    case "SpaceSavingCountThreshold": spaceSavingCountThresholdColumn = i; break;
                    case "SpaceSavingPercentSizeThreshold": spaceSavingPercentSizeThresholdColumn = i; break;
                    case "BackupOnlyIfPoweredOnFlag": backupOnlyIfPoweredOnFlagColumn = i; break;
                    case "CheckFreeSpaceOnDestinationFlag": checkFreeSpaceOnDestinationFlagColumn = i; break;
                    case "UseCompressionFlag": useCompressionFlagColumn = i; break;
                    case "UpdateVMNotesFlag": updateVMNotesFlagColumn = i; break;
                    case "EnableGuestQuiescingFlag": enableGuestQuiescingFlagColumn = i; break;
                    case "ForceFullOnNextRun": forceFullOnNextRunColumn = i; break;
                    case "PerformNetworkBackupOnFailureFlag": performNetworkBackupOnFailureFlagColumn = i; break;
                    case "UseAdvancedTransport": useAdvancedTransportColumn = i; break;
                    case "EnableActiveBlockTracking": enableActiveBlockTrackingColumn = i; break;
                    case "UseCatalogFlag": useCatalogFlagColumn = i; break;
                    case "AutoSelectTransport": autoSelectTransportColumn = i; break;
                    case "UseSSLforLAN": useSSLforLANColumn = i; break;
                    case "RunLocal": runLocalColumn = i; break;
                    case "VSSLogTruncate": vSSLogTruncateColumn = i; break;
                    // This is the last recognised name; any column after it in the result set
                    // falls through the switch without effect.
                    case "VSSAppQuiescing": vSSAppQuiescingColumn = i; break;
                }
            }
        }
    }
}
