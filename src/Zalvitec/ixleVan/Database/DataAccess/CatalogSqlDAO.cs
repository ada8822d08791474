using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for Catalogs.
	/// </summary>
	public class CatalogSqlDAO : CatalogSqlDAOBase
	{

		/// <summary>
		/// Runs the undelete procedure for dto.CatalogId, then brings the in-memory DTO into line
		/// with the row.
		/// </summary>
		public void Undelete(CatalogDTO dto)
		{
			var db = GetDatabase();
			var spUnDelete = db.GetStoredProcCommand("vz__CatalogUndelete");
			db.AddInParameter(spUnDelete, CATALOGID_PARAMETER, DbType.Guid, dto.CatalogId);

			// Joining the current transaction lets the undelete roll back together with the
			// caller's other changes.
			var currentTransaction = db.GetCurrentTransaction();
			if (currentTransaction != null)
			{
				db.ExecuteNonQuery(spUnDelete, currentTransaction);
			}
			else
			{
				using (var conn = db.CreateConnection())
				{
					conn.Open();
					db.ExecuteNonQuery(spUnDelete);
				}
			}

			// This row is not deleted in the DB so set IsDeleted appropriately		

			dto.MarkOld();
			// This is reached only after the procedure returns. If ExecuteNonQuery throws, the DTO
			// keeps its deleted state.
			dto.IsDeleted = false;
		}

		/// <summary>
		/// Gets the Catalog for the Savepoint start of a given savepoint.
		/// Can not backup a VM on this catalog, but can use this catalog to start a restore.
		/// Used for Rollback.
		/// </summary>
		/// <param name="catalogId">Catalog that identifies the VM/DiskInfo to restore</param>
		/// <returns>The start SavePoint that has its DiskVar that points to the some point in the right Vz disk
		///			that will work to find the Vz file to restore.
		///			The rest of the Catalog properties are not filled</returns>
		public CatalogDTO GetSavePointStartTime(Guid catalogId)
		{
			// Starts as an empty CatalogDTO, so when there is no row the caller gets a default
			// instance rather than null.
			CatalogDTO catalog = new CatalogDTO();
			var db = GetDatabase();
			var catalogGetSavePointStartTimeProc = db.GetStoredProcCommand("vz__CatalogGetSavePointStartTime");
			db.AddInParameter(catalogGetSavePointStartTimeProc, CATALOGID_PARAMETER, DbType.Guid, catalogId);

			using (var rdr = new NullableDataReader(db.ExecuteReader(catalogGetSavePointStartTimeProc)))
			{
				if (!rdr.IsClosed)
				{
					while (rdr.Read())
					{
						CatalogDTO catalogDto = new CatalogDTO();
						catalogDto.CatalogId = rdr.GetGuid(0);
						catalogDto.BackupTime = rdr.GetDateTime(1);
						catalogDto.PartitionIndex = rdr.GetInt32(2);
						catalogDto.DiskVarId = rdr.GetGuid(3);
						catalogDto.SavePointId = rdr.GetGuid(4);
						// Column 5 is the only one read as nullable. Columns 0 to 4, 6 and 7 must
						// hold values.
						catalogDto.Messages = rdr.GetNullableString(5);
						catalogDto.RepositotyName = rdr.GetString(6);
						catalogDto.VmName = rdr.GetString(7);
					    catalog = catalogDto;
						// Only the first row is used, and any further rows are ignored.
						break;

					}
				}
			}
			return catalog;
		}
	}
}
