/*
 * Reads and writes restore-template settings through stored procedures, converting between
 * RestoreTemplateDTO objects and rows made of a TemplateVersionId GUID, nine Boolean flags and a
 * RestoreType byte. Insert, Update and Delete each build a stored-procedure command and bind
 * values from the DTO. They run it inside the database's current transaction when one exists,
 * otherwise on its own, and then set the DTO's new/old mark. Both Select methods execute a query
 * and call FillGeneratedColumns to record where each named column sits in the result. They then
 * pass the same reader to a Populate method that builds DTOs from those recorded ordinals.
 */
namespace Zalvitec.ixleVan.Database.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics.CodeAnalysis;
    using Zalvitec.DataAccess;
    using Zalvitec.ixleVan.Database.DataFacade;

    /// <summary>
    /// Base for the RestoreTemplate data access object. The int fields hold result-set ordinals
    /// that every read rewrites, so all reads made through one instance share them.
    /// </summary>
    public abstract class RestoreTemplateSqlDAOBase : DAOBase<RestoreTemplateDTO>
    {
        // Fields
        protected const string AUTOSELECTTRANSPORT_PARAMETER = "@AutoSelectTransport";
        /// <summary>
        /// Each ordinal field starts at 0 and is set only by FillGeneratedColumns, when the result
        /// set has a column with the matching name.
        /// </summary>
        protected int autoSelectTransportColumn;
        protected const string OVERWRITEDISKFILESFLAG_PARAMETER = "@OverwriteDiskFilesFlag";
        protected const string OVERWRITEVMFLAG_PARAMETER = "@OverwriteVMFlag";
        protected int overwriteDiskFilesFlagColumn;
        protected int overwriteVMFlagColumn;
        protected const string PERFORMNETWORKRESTOREONFAILUREFLAG_PARAMETER = "@PerformNetworkRestoreOnFailureFlag";
        protected const string POWERONAFTERRESTOREFLAG_PARAMETER = "@PowerOnAfterRestoreFlag";
        protected int performNetworkRestoreOnFailureFlagColumn;
        protected int powerOnAfterRestoreFlagColumn;
        protected const string RESTORETYPE_PARAMETER = "@RestoreType";
        protected int restoreTypeColumn;
        protected const string RUNLOCAL_PARAMETER = "@RunLocal";
        protected int runLocalColumn;
        protected int templateVersionIdColumn;
        protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";
        protected const string UPDATEVMNOTESFLAG_PARAMETER = "@UpdateVMNotesFlag";
        protected int updateVMNotesFlagColumn;
        protected const string USEADVANCEDTRANSPORT_PARAMETER = "@UseAdvancedTransport";
        protected int useAdvancedTransportColumn;
        protected const string USESSLFORLAN_PARAMETER = "@UseSSLforLAN";
        protected int useSSLforLANColumn;

        /// <summary>
        /// Internal, so only types in this assembly can derive from the class.
        /// </summary>
        internal RestoreTemplateSqlDAOBase()
        {
        }

        // Methods
        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public override void Delete(RestoreTemplateDTO dto)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateDelete");
            // Delete needs only the key, so TemplateVersionId is the sole parameter bound.
            database.AddInParameter(storedProcCommand, "@TemplateVersionId", DbType.Guid, dto.TemplateVersionId);
            // With an open transaction the command joins it, so the delete commits or rolls back
            // together with the caller's other work. Without one it runs by itself.
            DbTransaction transaction = database.GetCurrentTransaction();
            if (transaction == null)
            {
                // The using block disposes the connection at its end, even when ExecuteNonQuery
                // throws.
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(storedProcCommand);
                }
            }
            else
            {
                database.ExecuteNonQuery(storedProcCommand, transaction);
            }
            // Reached only if the procedure did not throw, so a failed delete leaves the mark
            // unchanged. Marking the DTO new is the reverse of Insert and Update, which mark it
            // old.
            dto.MarkNew();
        }

        /// <summary>
        /// Maps column names to ordinals by scanning the reader's schema. It reads no rows, so it
        /// must run before a Populate method advances the reader. Names are compared exactly and
        /// case-sensitively, and unknown columns are skipped. A column absent from the result
        /// leaves its field at the previous value, which is 0 on a new instance. Example: eleven
        /// columns with TemplateVersionId first and RestoreType last set templateVersionIdColumn to
        /// 0 and restoreTypeColumn to 10.
        /// </summary>
        protected void FillGeneratedColumns(IDataReader rdr)
        {
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                string name = rdr.GetName(i);
                switch (name)
                {
                    case "TemplateVersionId":
                        this.templateVersionIdColumn = i;
                        break;

                    case "PowerOnAfterRestoreFlag":
                        this.powerOnAfterRestoreFlagColumn = i;
                        break;

                    case "OverwriteVMFlag":
                        this.overwriteVMFlagColumn = i;
                        break;

                    case "OverwriteDiskFilesFlag":
                        this.overwriteDiskFilesFlagColumn = i;
                        break;

                    case "UpdateVMNotesFlag":
                        this.updateVMNotesFlagColumn = i;
                        break;

                    case "PerformNetworkRestoreOnFailureFlag":
                        this.performNetworkRestoreOnFailureFlagColumn = i;
                        break;

                    case "UseAdvancedTransport":
                        this.useAdvancedTransportColumn = i;
                        break;

                    case "AutoSelectTransport":
                        this.autoSelectTransportColumn = i;
                        break;

                    case "UseSSLforLAN":
                        this.useSSLforLANColumn = i;
                        break;

                    case "RunLocal":
                        this.runLocalColumn = i;
                        break;

                    case "RestoreType":
                        this.restoreTypeColumn = i;
                        break;
                }
            }
        }

        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public override void Insert(RestoreTemplateDTO dto)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateInsert");
            // Insert binds eleven parameters, with each of the nine flags bound as DbType.Boolean.
            database.AddInParameter(storedProcCommand, "@TemplateVersionId", DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(storedProcCommand, "@PowerOnAfterRestoreFlag", DbType.Boolean, dto.PowerOnAfterRestoreFlag);
            database.AddInParameter(storedProcCommand, "@OverwriteVMFlag", DbType.Boolean, dto.OverwriteVMFlag);
            database.AddInParameter(storedProcCommand, "@OverwriteDiskFilesFlag", DbType.Boolean, dto.OverwriteDiskFilesFlag);
            database.AddInParameter(storedProcCommand, "@UpdateVMNotesFlag", DbType.Boolean, dto.UpdateVMNotesFlag);
            database.AddInParameter(storedProcCommand, "@PerformNetworkRestoreOnFailureFlag", DbType.Boolean, dto.PerformNetworkRestoreOnFailureFlag);
            database.AddInParameter(storedProcCommand, "@UseAdvancedTransport", DbType.Boolean, dto.UseAdvancedTransport);
            database.AddInParameter(storedProcCommand, "@AutoSelectTransport", DbType.Boolean, dto.AutoSelectTransport);
            database.AddInParameter(storedProcCommand, "@UseSSLforLAN", DbType.Boolean, dto.UseSSLforLAN);
            database.AddInParameter(storedProcCommand, "@RunLocal", DbType.Boolean, dto.RunLocal);
            // RestoreType is sent as DbType.Byte and read back with GetByte, so stored values lie
            // between 0 and 255.
            database.AddInParameter(storedProcCommand, "@RestoreType", DbType.Byte, dto.RestoreType);
            // Same transaction rule as Delete: join the current transaction if there is one,
            // otherwise run alone.
            DbTransaction transaction = database.GetCurrentTransaction();
            if (transaction == null)
            {
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(storedProcCommand);
                }
            }
            else
            {
                database.ExecuteNonQuery(storedProcCommand, transaction);
            }
            // Set only after the procedure succeeds. It gives the DTO the same old mark that rows
            // loaded by the Populate methods get.
            dto.MarkOld();
        }

        /// <summary>
        /// Builds one DTO for each row left in the reader, using the ordinals from
        /// FillGeneratedColumns. An empty result gives an empty list, not null.
        /// </summary>
        protected List<RestoreTemplateDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            List<RestoreTemplateDTO> list = new List<RestoreTemplateDTO>();
            while (rdr.Read())
            {
                // Constructor arguments are positional: the GUID key, then the nine flags in
                // declaration order, then RestoreType. A change to that order must be made here
                // and in PopulateGeneratedDTO alike.
                RestoreTemplateDTO item = new RestoreTemplateDTO(rdr.GetGuid(this.templateVersionIdColumn), rdr.GetBoolean(this.powerOnAfterRestoreFlagColumn), rdr.GetBoolean(this.overwriteVMFlagColumn), rdr.GetBoolean(this.overwriteDiskFilesFlagColumn), rdr.GetBoolean(this.updateVMNotesFlagColumn), rdr.GetBoolean(this.performNetworkRestoreOnFailureFlagColumn), rdr.GetBoolean(this.useAdvancedTransportColumn), rdr.GetBoolean(this.autoSelectTransportColumn), rdr.GetBoolean(this.useSSLforLANColumn), rdr.GetBoolean(this.runLocalColumn), rdr.GetByte(this.restoreTypeColumn));
                // The row came from the database, so the DTO is marked old rather than new.
                item.MarkOld();
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Reads at most one row. It returns null when the result is empty and ignores any rows
        /// after the first.
        /// </summary>
        protected RestoreTemplateDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            RestoreTemplateDTO dto = null;
            if (rdr.Read())
            {
                dto = new RestoreTemplateDTO(rdr.GetGuid(this.templateVersionIdColumn), rdr.GetBoolean(this.powerOnAfterRestoreFlagColumn), rdr.GetBoolean(this.overwriteVMFlagColumn), rdr.GetBoolean(this.overwriteDiskFilesFlagColumn), rdr.GetBoolean(this.updateVMNotesFlagColumn), rdr.GetBoolean(this.performNetworkRestoreOnFailureFlagColumn), rdr.GetBoolean(this.useAdvancedTransportColumn), rdr.GetBoolean(this.autoSelectTransportColumn), rdr.GetBoolean(this.useSSLforLANColumn), rdr.GetBoolean(this.runLocalColumn), rdr.GetByte(this.restoreTypeColumn));
                dto.MarkOld();
            }
            return dto;
        }

        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public RestoreTemplateDTO SelectByTemplateVersionId(Guid templateVersionId)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateSelectByTemplateVersionId");
            database.AddInParameter(storedProcCommand, "@TemplateVersionId", DbType.Guid, templateVersionId);
            // The wrapper is disposed when the block ends, after the DTO has been built from the
            // row's values.
            using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                // Must come before PopulateGeneratedDTO, which reads by the ordinals this call
                // sets.
                this.FillGeneratedColumns(reader);
                // Null when no row matches templateVersionId.
                return this.PopulateGeneratedDTO(reader);
            }
        }

        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public List<RestoreTemplateDTO> SelectAll()
        {
            Database database = base.GetDatabase();
            // Takes no parameters. Every row the procedure returns becomes a DTO.
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateSelectAll");
            using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                this.FillGeneratedColumns(reader);
                return this.PopulateGeneratedDTOList(reader);
            }
        }

        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public override void Update(RestoreTemplateDTO dto)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateUpdate");
            // Binds the same eleven parameters, with the same names, types and order, as Insert.
            database.AddInParameter(storedProcCommand, "@TemplateVersionId", DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(storedProcCommand, "@PowerOnAfterRestoreFlag", DbType.Boolean, dto.PowerOnAfterRestoreFlag);
            database.AddInParameter(storedProcCommand, "@OverwriteVMFlag", DbType.Boolean, dto.OverwriteVMFlag);
            database.AddInParameter(storedProcCommand, "@OverwriteDiskFilesFlag", DbType.Boolean, dto.OverwriteDiskFilesFlag);
            database.AddInParameter(storedProcCommand, "@UpdateVMNotesFlag", DbType.Boolean, dto.UpdateVMNotesFlag);
            database.AddInParameter(storedProcCommand, "@PerformNetworkRestoreOnFailureFlag", DbType.Boolean, dto.PerformNetworkRestoreOnFailureFlag);
            database.AddInParameter(storedProcCommand, "@UseAdvancedTransport", DbType.Boolean, dto.UseAdvancedTransport);
            database.AddInParameter(storedProcCommand, "@AutoSelectTransport", DbType.Boolean, dto.AutoSelectTransport);
            database.AddInParameter(storedProcCommand, "@UseSSLforLAN", DbType.Boolean, dto.UseSSLforLAN);
            database.AddInParameter(storedProcCommand, "@RunLocal", DbType.Boolean, dto.RunLocal);
            database.AddInParameter(storedProcCommand, "@RestoreType", DbType.Byte, dto.RestoreType);
            // Same transaction rule as Insert and Delete.
            DbTransaction transaction = database.GetCurrentTransaction();
            if (transaction == null)
            {
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(storedProcCommand);
                }
            }
            else
            {
                database.ExecuteNonQuery(storedProcCommand, transaction);
            }
            // The DTO stays marked old after a successful update.
            dto.MarkOld();
        }
    }
}
