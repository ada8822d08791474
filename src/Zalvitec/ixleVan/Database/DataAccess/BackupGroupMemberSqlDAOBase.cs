/*
 * Maps backup group member rows to and from the database through one stored procedure per
 * operation. Insert, Update and Delete bind DTO properties to named parameters. They pass the
 * database's current transaction to ExecuteNonQuery when one exists, and otherwise open a
 * connection for the call. Reads run a select procedure and call FillGeneratedColumns to record
 * where each named column sits in the result, then build DTOs from those ordinals. The six
 * column-index fields are therefore instance state that every read refreshes before use. Each DTO
 * that is written or read without an exception has MarkOld called on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// The constructor is internal, so only types in this assembly can derive from this abstract
    /// class and provide the concrete DAO.
    /// </summary>
    public abstract class BackupGroupMemberSqlDAOBase : DAOBase<BackupGroupMemberDTO>
    {
        /// <summary>
        ///  Parameter name used in calling the insert, select, update and delete stored procedures
        /// </summary>
        protected const string BACKUPGROUPMEMBERID_PARAMETER = "@BackupGroupMemberId";
	
        /// <summary>
        ///  Parameter name used in calling the insert, select, update and delete stored procedures
        /// </summary>
        protected const string BACKUPGROUPID_PARAMETER = "@BackupGroupId";
	
        /// <summary>
        ///  Parameter name used in calling the insert, select, update and delete stored procedures
        /// </summary>
        protected const string NODENAME_PARAMETER = "@NodeName";
	
        /// <summary>
        ///  Parameter name used in calling the insert, select, update and delete stored procedures
        /// </summary>
        protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
	
        /// <summary>
        ///  Parameter name used in calling the insert, select, update and delete stored procedures
        /// </summary>
        protected const string INVENTORYNODEVIRTUALIZATIONOBJECTID_PARAMETER = "@InventoryNodeVirtualizationObjectId";
	
        /// <summary>
        ///  Parameter name used in calling the insert, select, update and delete stored procedures
        /// </summary>
        protected const string ISDELETED_PARAMETER = "@IsDeleted";
	

        /// <summary>
        /// Default constructor
        /// </summary>
        internal BackupGroupMemberSqlDAOBase()
        {
        }


        /// <summary>
        /// Inserts the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Insert(BackupGroupMemberDTO dto )
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand(
                "vz_BackupGroupMembersInsert");

            // Five parameters are bound, one for every mapped column except IsDeleted, and the
            // order of these calls does not matter because parameters are matched by name.
            db.AddInParameter(cmd, BACKUPGROUPMEMBERID_PARAMETER, DbType.Guid, dto.BackupGroupMemberId);
            db.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, dto.BackupGroupId);
            db.AddInParameter(cmd, NODENAME_PARAMETER, DbType.String, dto.NodeName);
            db.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            db.AddInParameter(cmd, INVENTORYNODEVIRTUALIZATIONOBJECTID_PARAMETER, DbType.String, dto.InventoryNodeVirtualizationObjectId);
            

            // With an open transaction the command is executed through it, so the insert takes
            // part in that surrounding work. Without one the command is executed on its own.
            DbTransaction transaction = db.GetCurrentTransaction();
            if(transaction != null)
            {
                 db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                // The using block disposes the connection when the command returns or throws.
                using(DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }
            // This line is reached only if the command did not throw, so a failed insert leaves
            // the DTO's state unchanged.
            dto.MarkOld();
        }

        /// <summary>
        /// Selects by BackupGroupMemberID.
        /// </summary>
        /// <param name="backupGroupMemberId">The backup group member id.</param>
        public BackupGroupMemberDTO SelectByBackupGroupMemberId(Guid backupGroupMemberId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand(
                "vz_BackupGroupMembersSelectByBackupGroupMemberId");

            db.AddInParameter(cmd, BACKUPGROUPMEMBERID_PARAMETER, DbType.Guid, backupGroupMemberId);
            // FillGeneratedColumns must run first because PopulateGeneratedDTO reads by the
            // ordinals it records. The reader is disposed when the block exits, including on the
            // early return.
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                // Returns null when the procedure yields no row, and only the first row is read if
                // several come back.
                return PopulateGeneratedDTO(rdr);
            }
        }

        /// <summary>
        /// Selects All.
        /// </summary>
        public List<BackupGroupMemberDTO> SelectAll()
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand(
                "vz_BackupGroupMembersSelectAll");

            List<BackupGroupMemberDTO> result;
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                // The result is an empty list, not null, when the procedure returns no rows.
                result = PopulateGeneratedDTOList(rdr);
            }
            return result;
        }

        /// <summary>
        /// Selects by BackupGroupID.
        /// </summary>
        /// <param name="backupGroupId">The backup group id.</param>
        public List<BackupGroupMemberDTO> SelectByBackupGroupId(Guid backupGroupId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand(
                "vz_BackupGroupMembersSelectByBackupGroupId");

            // Only the group id is sent. Every returned row is turned into a DTO, so a group with
            // no members gives an empty list.
            db.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, backupGroupId);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        /// <summary>
        /// Selects by InventorySourceConnectionID.
        /// </summary>
        /// <param name="inventorySourceConnectionId">The inventory source connection id.</param>
        public List<BackupGroupMemberDTO> SelectByInventorySourceConnectionId(Guid inventorySourceConnectionId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand(
                "vz_BackupGroupMembersSelectByInventorySourceConnectionId");

            db.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, inventorySourceConnectionId);
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        /// <summary>
        /// Updates the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Update(BackupGroupMemberDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand(
                "vz_BackupGroupMembersUpdate");

            // Sends the same five values as Insert, with BackupGroupMemberId identifying the row.
            db.AddInParameter(cmd, BACKUPGROUPMEMBERID_PARAMETER, DbType.Guid, dto.BackupGroupMemberId);
            db.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, dto.BackupGroupId);
            db.AddInParameter(cmd, NODENAME_PARAMETER, DbType.String, dto.NodeName);
            db.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            db.AddInParameter(cmd, INVENTORYNODEVIRTUALIZATIONOBJECTID_PARAMETER, DbType.String, dto.InventoryNodeVirtualizationObjectId);

            DbTransaction transaction = db.GetCurrentTransaction();
            if(transaction != null)
            {
                 db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                using(DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }
            dto.MarkOld();
        }

        /// <summary>
        /// Deletes the specified DTO.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        public override void Delete(BackupGroupMemberDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand(
                "vz_BackupGroupMembersDelete");

            // Only the id is bound, and the rest of the DTO's values are not sent.
            db.AddInParameter(cmd, BACKUPGROUPMEMBERID_PARAMETER, DbType.Guid, dto.BackupGroupMemberId);

            DbTransaction transaction = db.GetCurrentTransaction();
            if(transaction != null)
            {
                 db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                using(DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }
            // After a successful delete the DTO is marked old and its IsDeleted flag is set
            // locally, so the object itself shows that the delete ran.
            dto.MarkOld();
            dto.IsDeleted = true;
        }

        /// <summary>
        /// Populates the generated DTO list.
        /// </summary>
        /// <param name="rdr">The RDR.</param>
        protected List<BackupGroupMemberDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // Builds one DTO per row in reader order, and an empty list when there are no rows.
            List<BackupGroupMemberDTO> result = new List<BackupGroupMemberDTO>();
            while(rdr.Read())
            {
                // Arguments follow the DTO constructor's order: member id, group id, node name,
                // connection id, virtualization object id, deleted flag.
                BackupGroupMemberDTO dto = new BackupGroupMemberDTO(
                    rdr.GetGuid(backupGroupMemberIdColumn), 
                    rdr.GetGuid(backupGroupIdColumn), 
                    rdr.GetString(nodeNameColumn), 
                    rdr.GetGuid(inventorySourceConnectionIdColumn), 
                    rdr.GetString(inventoryNodeVirtualizationObjectIdColumn), 
                    rdr.GetBoolean(isDeletedColumn) );
                dto.MarkOld();

                result.Add(dto);
            }
            return result;
        }

        /// <summary>
        /// Populates the generated DTO.
        /// </summary>
        /// <param name="rdr">The RDR.</param>
        protected BackupGroupMemberDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            BackupGroupMemberDTO dto = null;
            if(rdr.Read())
            {
                dto = new BackupGroupMemberDTO(
                    rdr.GetGuid(backupGroupMemberIdColumn), 
                    rdr.GetGuid(backupGroupIdColumn), 
                    rdr.GetString(nodeNameColumn), 
                    rdr.GetGuid(inventorySourceConnectionIdColumn), 
                    rdr.GetString(inventoryNodeVirtualizationObjectIdColumn), 
                    rdr.GetBoolean(isDeletedColumn) );
                dto.MarkOld();
            }
            return dto;
        }

        /// <summary>
        /// Ordinals of each named column in the most recent result set, written by
        /// FillGeneratedColumns. They start at 0. A column missing from a result keeps the ordinal
        /// recorded by an earlier read.
        /// </summary>
        protected int backupGroupMemberIdColumn;
        protected int backupGroupIdColumn;
        protected int nodeNameColumn;
        protected int inventorySourceConnectionIdColumn;
        protected int inventoryNodeVirtualizationObjectIdColumn;
        protected int isDeletedColumn;
        /// <summary>
        /// Fills the generated columns.
        /// </summary>
        /// <param name="rdr">The RDR.</param>
        protected void FillGeneratedColumns(IDataReader rdr)
        {
            // Example: a result with columns IsDeleted, NodeName, BackupGroupMemberId sets
            // isDeletedColumn to 0, nodeNameColumn to 1 and backupGroupMemberIdColumn to 2.
            for(int i = 0; i < rdr.FieldCount; i++)
            {
                // The switch compares names exactly and case-sensitively. Columns with other names
                // are ignored.
                switch(rdr.GetName(i))
                {
                    case "BackupGroupMemberId":
                        backupGroupMemberIdColumn = i;
                        break;
                    case "BackupGroupId":
                        backupGroupIdColumn = i;
                        break;
                    case "NodeName":
                        nodeNameColumn = i;
                        break;
                    case "InventorySourceConnectionId":
                        inventorySourceConnectionIdColumn = i;
                        break;
                    case "InventoryNodeVirtualizationObjectId":
                        inventoryNodeVirtualizationObjectIdColumn = i;
                        break;
                    case "IsDeleted":
                        isDeletedColumn = i;
                        break;
                }
            }
        }
    }
}
