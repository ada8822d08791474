using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;
	public abstract class VmIncludedDiskSqlDAOBase : DAOBase<VmIncludedDiskDTO>
	{
		protected const string VMSKIPPEDDISKID_PARAMETER = "@VmSkippedDiskId";
		protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";
		protected const string DISKADDRESS_PARAMETER = "@DiskAddress";

		protected int vmSkippedDiskIdColumn;
		protected int templateVersionIdColumn;
		protected int diskAddressColumn;

		#region Constructors
		internal VmIncludedDiskSqlDAOBase()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Inserts a new row in the VmIncludedDisk table.
		/// </summary>
		/// <param name="dto">VmIncludedDiskDTO object to insert.</param>
		public override void Insert(VmIncludedDiskDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmIncludedDiskInsert");

			database.AddInParameter(dbCommand, VMSKIPPEDDISKID_PARAMETER, DbType.Guid, dto.VmSkippedDiskId);
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
			database.AddInParameter(dbCommand, DISKADDRESS_PARAMETER, DbType.String, dto.DiskAddress);

			DbTransaction transaction = database.GetCurrentTransaction();

			//if current transaction was not found then use a new local connection
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}

			dto.MarkOld();
		}

		/// <summary>
		/// Selects a single row from the VmIncludedDisk table.
		/// </summary>
		/// <param name="vmSkippedDiskId">A <see cref="System.Guid"/> instance.</param>
		/// <returns>A single VmIncludedDiskDTO instance.</returns>
		public VmIncludedDiskDTO SelectByVmSkippedDiskId(Guid vmSkippedDiskId)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmIncludedDiskSelectByVmSkippedDiskId");
			database.AddInParameter(dbCommand, VMSKIPPEDDISKID_PARAMETER, DbType.Guid, vmSkippedDiskId);

			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				return PopulateGeneratedDTO(reader);
			}
		}

		/// <summary>
		/// Selects a all rows from the VmIncludedDisk table.
		/// </summary>
		/// <returns>A VmIncludedDiskDTO collection.</returns>
		public List<VmIncludedDiskDTO> SelectAll()
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmIncludedDiskSelectAll");

			List<VmIncludedDiskDTO> vmIncludedDiskCollection;
			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				vmIncludedDiskCollection = PopulateGeneratedDTOList(reader);
			}

			return vmIncludedDiskCollection;
		}

		/// <summary>
		/// Selects rows from the VmIncludedDisk table.
		/// </summary>
		/// <param name="templateVersionId">A <see cref="System.Guid"/> instance.</param>
		/// <returns>A VmIncludedDiskDTO collection.</returns>
		public List<VmIncludedDiskDTO> SelectByTemplateVersionId(Guid templateVersionId)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmIncludedDiskSelectByTemplateVersionId");
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);

			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				return PopulateGeneratedDTOList(reader);
			}
		}

		/// <summary>
		/// Updates a row in the VmIncludedDisk table.
		/// </summary>
		/// <param name="dto">VmIncludedDiskDTO object to update.</param>
		public override void Update(VmIncludedDiskDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmIncludedDiskUpdate");

			database.AddInParameter(dbCommand, VMSKIPPEDDISKID_PARAMETER, DbType.Guid, dto.VmSkippedDiskId);
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
			database.AddInParameter(dbCommand, DISKADDRESS_PARAMETER, DbType.String, dto.DiskAddress);

			DbTransaction transaction = database.GetCurrentTransaction();

			//if current transaction was not found then use a new local connection
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}

			dto.MarkOld();
		}

		/// <summary>
		/// Deletes a row from the VmIncludedDisk table.
		/// </summary>
		/// <param name="dto">VmIncludedDiskDTO object to delete.</param>
		public override void Delete(VmIncludedDiskDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmIncludedDiskDelete");

			database.AddInParameter(dbCommand, VMSKIPPEDDISKID_PARAMETER, DbType.Guid, dto.VmSkippedDiskId);

			DbTransaction transaction = database.GetCurrentTransaction();

			//if current transaction was not found then use a new local connection
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}

			dto.MarkNew();
		}

		/// <summary>
		/// Creates a <see cref="VmIncludedDiskDTO"/> collection from a <see cref="System.Data.IDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">A <see cref="NullableDataReader"/> instance.</param>
		/// <returns>A VmIncludedDiskDTO collection.</returns>
		protected List<VmIncludedDiskDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<VmIncludedDiskDTO> vmIncludedDiskCollection = new List<VmIncludedDiskDTO>();

			while(rdr.Read())
			{
				VmIncludedDiskDTO vmIncludedDisk = new VmIncludedDiskDTO(
					rdr.GetGuid(vmSkippedDiskIdColumn), 
					rdr.GetGuid(templateVersionIdColumn), 
					rdr.GetString(diskAddressColumn));

				//mark this DTO old since it is populated from the database
				vmIncludedDisk.MarkOld();

				vmIncludedDiskCollection.Add(vmIncludedDisk);
			}

			return vmIncludedDiskCollection;
		}

		/// <summary>
		/// Creates a new <see cref="VmIncludedDiskDTO"/> instance from a <see cref="System.Data.IDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">A <see cref="NullableDataReader"/> instance.</param>
		/// <returns>A VmIncludedDiskDTO instance.</returns>
		protected VmIncludedDiskDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			VmIncludedDiskDTO vmIncludedDisk = null;

			if (rdr.Read())
			{
				vmIncludedDisk = new VmIncludedDiskDTO(
					rdr.GetGuid(vmSkippedDiskIdColumn),
					rdr.GetGuid(templateVersionIdColumn),
					rdr.GetString(diskAddressColumn));
				
				//mark this DTO old since it is populated from the database
				vmIncludedDisk.MarkOld();
			}

			return vmIncludedDisk;
		}

		/// <summary>
		/// Fills the private ordinal column variables from the <see cref="IDataReader"/> instance
		/// when a SELECT * style procedure or InlineQuery is used.
		/// </summary>
		/// <param name="rdr">A <see cref="IDataReader"/> instance.</param>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                switch (rdr.GetName(i))
                {
					case "VmSkippedDiskId" :
						vmSkippedDiskIdColumn = i;
						continue;

					case "TemplateVersionId" :
						templateVersionIdColumn = i;
						continue;

					case "DiskAddress" :
						diskAddressColumn = i;
						continue;

                    default:
                        continue;
                }
            }
		}
		#endregion
	}
}
