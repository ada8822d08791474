/*
 * Reads and writes inventory source connection rows through stored procedures, converting each row
 * to and from an InventorySourceConnectionDTO. Insert, Update and Delete bind DTO values as named
 * parameters, run the command inside the database's current transaction when there is one, and
 * then mark the DTO old. The select methods run a reader in three steps. FillGeneratedColumns
 * first records each column's ordinal in instance fields. PopulateGeneratedDTO or
 * PopulateGeneratedDTOList then build DTOs by reading those ordinals, so the two calls must be
 * made in that order on the same reader.
 */
namespace Zalvitec.ixleVan.Database.DataAccess {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using Zalvitec.DataAccess;
    using Zalvitec.ixleVan.Database.DataFacade;
    
    
    /// <summary>
    /// Implements the DAOBase write operations for InventorySourceConnectionDTO and adds key, type
    /// and full-table queries; subclasses inherit the parameter names and the ordinal fields below.
    /// </summary>
    public abstract class InventorySourceConnectionSqlDAOBase : DAOBase<InventorySourceConnectionDTO> {
        
        /// <summary>
        /// Each constant is the named parameter the stored procedures receive, so a change here
        /// must match the procedure's own parameter name; the key and type id names are also used
        /// alone by the lookup methods.
        /// </summary>
        protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
        
        protected const string INVENTORYSOURCECONNECTIONTYPEID_PARAMETER = "@InventorySourceConnectionTypeId";
        
        protected const string ADDRESS_PARAMETER = "@Address";
        
        protected const string APIUSERNAME_PARAMETER = "@ApiUserName";
        
        protected const string APIPASSWORD_PARAMETER = "@ApiPassword";
        
        protected const string APIPORT_PARAMETER = "@ApiPort";
        
        protected const string SSHUSERNAME_PARAMETER = "@SshUserName";
        
        protected const string SSHPASSWORD_PARAMETER = "@SshPassword";
        
        protected const string SSHPORT_PARAMETER = "@SshPort";
        
        protected const string ROOTPASSWORD_PARAMETER = "@RootPassword";
        
        protected const string CREATEDDATE_PARAMETER = "@CreatedDate";
        
        protected const string UPDATEDDATE_PARAMETER = "@UpdatedDate";
        
        protected const string ISDELETED_PARAMETER = "@IsDeleted";
        
        protected const string AGENTINSTALLDIR_PARAMETER = "@AgentInstallDir";
        
        /// <summary>
        /// The ordinal fields are written by FillGeneratedColumns from the current result set and
        /// read by the Populate methods; each stays 0 on a new instance until a result set contains
        /// its column, and otherwise keeps the value from the last query that did.
        /// </summary>
        protected int inventorySourceConnectionIdColumn;
        
        protected int inventorySourceConnectionTypeIdColumn;
        
        protected int addressColumn;
        
        protected int apiUserNameColumn;
        
        protected int apiPasswordColumn;
        
        protected int apiPortColumn;
        
        protected int sshUserNameColumn;
        
        protected int sshPasswordColumn;
        
        protected int sshPortColumn;
        
        protected int rootPasswordColumn;
        
        protected int createdDateColumn;
        
        protected int updatedDateColumn;
        
        protected int isDeletedColumn;
        
        protected int agentInstallDirColumn;
        
        /// <summary>
        /// The internal constructor means only types in this assembly can derive from this abstract
        /// class.
        /// </summary>
        internal InventorySourceConnectionSqlDAOBase() {
        }
        
        /// <summary>
        /// Sends the key, type id, address, credentials, ports, both dates and install directory to
        /// the insert procedure, binding the three passwords as Binary to match the GetBinary reads
        /// in the Populate methods.
        /// </summary>
        public override void Insert(InventorySourceConnectionDTO dto) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_InventorySourceConnectionInsert");
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONTYPEID_PARAMETER, DbType.Byte, dto.InventorySourceConnectionTypeId);
            database.AddInParameter(cmd, ADDRESS_PARAMETER, DbType.String, dto.Address);
            database.AddInParameter(cmd, APIUSERNAME_PARAMETER, DbType.String, dto.ApiUserName);
            database.AddInParameter(cmd, APIPASSWORD_PARAMETER, DbType.Binary, dto.ApiPassword);
            database.AddInParameter(cmd, APIPORT_PARAMETER, DbType.Int32, dto.ApiPort);
            database.AddInParameter(cmd, SSHUSERNAME_PARAMETER, DbType.String, dto.SshUserName);
            database.AddInParameter(cmd, SSHPASSWORD_PARAMETER, DbType.Binary, dto.SshPassword);
            database.AddInParameter(cmd, SSHPORT_PARAMETER, DbType.Int32, dto.SshPort);
            database.AddInParameter(cmd, ROOTPASSWORD_PARAMETER, DbType.Binary, dto.RootPassword);
            database.AddInParameter(cmd, CREATEDDATE_PARAMETER, DbType.DateTime, dto.CreatedDate);
            database.AddInParameter(cmd, UPDATEDDATE_PARAMETER, DbType.DateTime, dto.UpdatedDate);
            database.AddInParameter(cmd, AGENTINSTALLDIR_PARAMETER, DbType.String, dto.AgentInstallDir);
            // When GetCurrentTransaction returns a transaction, the command runs on it so the
            // write commits or rolls back with the rest of that unit of work; otherwise it runs
            // without one.
            DbTransaction transaction = database.GetCurrentTransaction();
            if ((transaction != null)) {
                database.ExecuteNonQuery(cmd, transaction);
            }
            else {
                // Without a transaction, the using block disposes the connection when the call
                // ends or throws.
                using (DbConnection connection = database.CreateConnection()) {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            // Reached only when the write did not throw, so a failed insert leaves the DTO in its
            // earlier state; MarkOld gives it the same state the Populate methods give loaded
            // rows.
            dto.MarkOld();
        }
        
        /// <summary>
        /// Returns the row with the given key, or null when the procedure returns no rows; if
        /// several rows come back, only the first is read.
        /// </summary>
        public InventorySourceConnectionDTO SelectByInventorySourceConnectionId(System.Guid inventorySourceConnectionId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_InventorySourceConnectionSelectByInventorySourceConnectionId");
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, inventorySourceConnectionId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                // The procedure decides the column order, so ordinals must be recorded from this
                // reader before any row is turned into a DTO.
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTO(rdr);
            }
        }
        
        /// <summary>
        /// Returns every row the procedure yields, or an empty list when there are none; the result
        /// is held in a local so the reader is disposed before the list is returned.
        /// </summary>
        public System.Collections.Generic.List<InventorySourceConnectionDTO> SelectAll() {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_InventorySourceConnectionSelectAll");
            System.Collections.Generic.List<InventorySourceConnectionDTO> functionReturnValue;
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                functionReturnValue = this.PopulateGeneratedDTOList(rdr);
            }
            return functionReturnValue;
        }
        
        /// <summary>
        /// Returns all connections whose type id matches, as a list that is empty when none match.
        /// </summary>
        public System.Collections.Generic.List<InventorySourceConnectionDTO> SelectByInventorySourceConnectionTypeId(byte inventorySourceConnectionTypeId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_InventorySourceConnectionSelectByInventorySourceConnectionTypeId");
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONTYPEID_PARAMETER, DbType.Byte, inventorySourceConnectionTypeId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTOList(rdr);
            }
        }
        
        /// <summary>
        /// Binds the same thirteen values as Insert, with InventorySourceConnectionId as the key
        /// the update procedure matches on, and follows the same transaction and MarkOld steps.
        /// </summary>
        public override void Update(InventorySourceConnectionDTO dto) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_InventorySourceConnectionUpdate");
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONTYPEID_PARAMETER, DbType.Byte, dto.InventorySourceConnectionTypeId);
            database.AddInParameter(cmd, ADDRESS_PARAMETER, DbType.String, dto.Address);
            database.AddInParameter(cmd, APIUSERNAME_PARAMETER, DbType.String, dto.ApiUserName);
            database.AddInParameter(cmd, APIPASSWORD_PARAMETER, DbType.Binary, dto.ApiPassword);
            database.AddInParameter(cmd, APIPORT_PARAMETER, DbType.Int32, dto.ApiPort);
            database.AddInParameter(cmd, SSHUSERNAME_PARAMETER, DbType.String, dto.SshUserName);
            database.AddInParameter(cmd, SSHPASSWORD_PARAMETER, DbType.Binary, dto.SshPassword);
            database.AddInParameter(cmd, SSHPORT_PARAMETER, DbType.Int32, dto.SshPort);
            database.AddInParameter(cmd, ROOTPASSWORD_PARAMETER, DbType.Binary, dto.RootPassword);
            database.AddInParameter(cmd, CREATEDDATE_PARAMETER, DbType.DateTime, dto.CreatedDate);
            database.AddInParameter(cmd, UPDATEDDATE_PARAMETER, DbType.DateTime, dto.UpdatedDate);
            database.AddInParameter(cmd, AGENTINSTALLDIR_PARAMETER, DbType.String, dto.AgentInstallDir);
            DbTransaction transaction = database.GetCurrentTransaction();
            if ((transaction != null)) {
                database.ExecuteNonQuery(cmd, transaction);
            }
            else {
                using (DbConnection connection = database.CreateConnection()) {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            dto.MarkOld();
        }
        
        /// <summary>
        /// Passes only the key to the delete procedure; once that succeeds, the DTO is marked old
        /// and its IsDeleted flag is set on the object itself.
        /// </summary>
        public override void Delete(InventorySourceConnectionDTO dto) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_InventorySourceConnectionDelete");
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            DbTransaction transaction = database.GetCurrentTransaction();
            if ((transaction != null)) {
                database.ExecuteNonQuery(cmd, transaction);
            }
            else {
                using (DbConnection connection = database.CreateConnection()) {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            dto.MarkOld();
            dto.IsDeleted = true;
        }
        
        /// <summary>
        /// Reads the rows one by one until Read returns false, building and marking old one DTO per
        /// row, so an empty result gives an empty list rather than null.
        /// </summary>
        protected System.Collections.Generic.List<InventorySourceConnectionDTO> PopulateGeneratedDTOList(INullableDataReader rdr) {
            System.Collections.Generic.List<InventorySourceConnectionDTO> list = new System.Collections.Generic.List<InventorySourceConnectionDTO>();
            while (rdr.Read()) {
                // The key, type id, address, API user name, API password, created date and
                // IsDeleted columns are read with non-nullable getters; the ports, SSH values,
                // root password, updated date and install directory may be null.
                InventorySourceConnectionDTO item = new InventorySourceConnectionDTO(rdr.GetGuid(this.inventorySourceConnectionIdColumn), rdr.GetByte(this.inventorySourceConnectionTypeIdColumn), rdr.GetString(this.addressColumn), rdr.GetString(this.apiUserNameColumn), rdr.GetBinary(this.apiPasswordColumn), rdr.GetNullableInt32(this.apiPortColumn), rdr.GetNullableString(this.sshUserNameColumn), rdr.GetNullableBinary(this.sshPasswordColumn), rdr.GetNullableInt32(this.sshPortColumn), rdr.GetNullableBinary(this.rootPasswordColumn), rdr.GetDateTime(this.createdDateColumn), rdr.GetNullableDateTime(this.updatedDateColumn), rdr.GetBoolean(this.isDeletedColumn), rdr.GetNullableString(this.agentInstallDirColumn));
                item.MarkOld();
                list.Add(item);
            }
            return list;
        }
        
        /// <summary>
        /// Reads at most one row: returns null when the reader has no row, and otherwise builds a
        /// DTO from the first row and leaves any further rows unread.
        /// </summary>
        protected InventorySourceConnectionDTO PopulateGeneratedDTO(INullableDataReader rdr) {
            InventorySourceConnectionDTO dto = null;
            if (rdr.Read()) {
                dto = new InventorySourceConnectionDTO(rdr.GetGuid(this.inventorySourceConnectionIdColumn), rdr.GetByte(this.inventorySourceConnectionTypeIdColumn), rdr.GetString(this.addressColumn), rdr.GetString(this.apiUserNameColumn), rdr.GetBinary(this.apiPasswordColumn), rdr.GetNullableInt32(this.apiPortColumn), rdr.GetNullableString(this.sshUserNameColumn), rdr.GetNullableBinary(this.sshPasswordColumn), rdr.GetNullableInt32(this.sshPortColumn), rdr.GetNullableBinary(this.rootPasswordColumn), rdr.GetDateTime(this.createdDateColumn), rdr.GetNullableDateTime(this.updatedDateColumn), rdr.GetBoolean(this.isDeletedColumn), rdr.GetNullableString(this.agentInstallDirColumn));
                dto.MarkOld();
            }
            return dto;
        }
        
        /// <summary>
        /// Maps result set column names to ordinals by walking every field; for example, a result
        /// set of InventorySourceConnectionId, Address, ApiUserName sets the three matching fields
        /// to 0, 1 and 2.
        /// </summary>
        protected void FillGeneratedColumns(IDataReader rdr) {
            for (int i = 0; (i < rdr.FieldCount); i++) {
                // Names are matched exactly and case-sensitively; a column with any other name is
                // ignored, and a column that is not returned leaves its field unchanged.
                switch (rdr.GetName(i)) {
                    case "InventorySourceConnectionId":
                        this.inventorySourceConnectionIdColumn = i;
                        break;
                    case "InventorySourceConnectionTypeId":
                        this.inventorySourceConnectionTypeIdColumn = i;
                        break;
                    case "Address":
                        this.addressColumn = i;
                        break;
                    case "ApiUserName":
                        this.apiUserNameColumn = i;
                        break;
                    case "ApiPassword":
                        this.apiPasswordColumn = i;
                        break;
                    case "ApiPort":
                        this.apiPortColumn = i;
                        break;
                    case "SshUserName":
                        this.sshUserNameColumn = i;
                        break;
                    case "SshPassword":
                        this.sshPasswordColumn = i;
                        break;
                    case "SshPort":
                        this.sshPortColumn = i;
                        break;
                    case "RootPassword":
                        this.rootPasswordColumn = i;
                        break;
                    case "CreatedDate":
                        this.createdDateColumn = i;
                        break;
                    case "UpdatedDate":
                        this.updatedDateColumn = i;
                        break;
                    case "IsDeleted":
                        this.isDeletedColumn = i;
                        break;
                    case "AgentInstallDir":
                        this.agentInstallDirColumn = i;
                        break;
                }
            }
        }
    }
}
