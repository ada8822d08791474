using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;
	public abstract class VmExclusionSqlDAOBase : DAOBase<VmExclusionDTO>
	{
		protected const string VMEXCLUSIONID_PARAMETER = "@VmExclusionId";
		protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";
		protected const string VMUUID_PARAMETER = "@VmUuid";
		protected const string VMNAME_PARAMETER = "@VmName";

		protected int vmExclusionIdColumn;
		protected int templateVersionIdColumn;
		protected int vmUuidColumn;
		protected int vmNameColumn;

		#region Constructors
		internal VmExclusionSqlDAOBase()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Inserts a new row in the VmExclusion table.
		/// </summary>
		/// <param name="dto">VmExclusionDTO object to insert.</param>
		public override void Insert(VmExclusionDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmExclusionInsert");

			database.AddInParameter(dbCommand, VMEXCLUSIONID_PARAMETER, DbType.Guid, dto.VmExclusionId);
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
			database.AddInParameter(dbCommand, VMUUID_PARAMETER, DbType.StringFixedLength, dto.VmUuid);
			database.AddInParameter(dbCommand, VMNAME_PARAMETER, DbType.String, dto.VmName);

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
		/// Selects a single row from the VmExclusion table.
		/// </summary>
		/// <param name="vmExclusionId">A <see cref="System.Guid"/> instance.</param>
		/// <returns>A single VmExclusionDTO instance.</returns>
		public VmExclusionDTO SelectByVmExclusionId(Guid vmExclusionId)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmExclusionSelectByVmExclusionId");
			database.AddInParameter(dbCommand, VMEXCLUSIONID_PARAMETER, DbType.Guid, vmExclusionId);

			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				return PopulateGeneratedDTO(reader);
			}
		}

		/// <summary>
		/// Selects a all rows from the VmExclusion table.
		/// </summary>
		/// <returns>A VmExclusionDTO collection.</returns>
		public List<VmExclusionDTO> SelectAll()
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmExclusionSelectAll");

			List<VmExclusionDTO> vmExclusionCollection;
			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				vmExclusionCollection = PopulateGeneratedDTOList(reader);
			}

			return vmExclusionCollection;
		}

		/// <summary>
		/// Selects rows from the VmExclusion table.
		/// </summary>
		/// <param name="templateVersionId">A <see cref="System.Guid"/> instance.</param>
		/// <returns>A VmExclusionDTO collection.</returns>
		public List<VmExclusionDTO> SelectByTemplateVersionId(Guid templateVersionId)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmExclusionSelectByTemplateVersionId");
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);

			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				return PopulateGeneratedDTOList(reader);
			}
		}

		/// <summary>
		/// Updates a row in the VmExclusion table.
		/// </summary>
		/// <param name="dto">VmExclusionDTO object to update.</param>
		public override void Update(VmExclusionDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmExclusionUpdate");

			database.AddInParameter(dbCommand, VMEXCLUSIONID_PARAMETER, DbType.Guid, dto.VmExclusionId);
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
			database.AddInParameter(dbCommand, VMUUID_PARAMETER, DbType.StringFixedLength, dto.VmUuid);
			database.AddInParameter(dbCommand, VMNAME_PARAMETER, DbType.String, dto.VmName);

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
		/// Deletes a row from the VmExclusion table.
		/// </summary>
		/// <param name="dto">VmExclusionDTO object to delete.</param>
		public override void Delete(VmExclusionDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmExclusionDelete");

			database.AddInParameter(dbCommand, VMEXCLUSIONID_PARAMETER, DbType.Guid, dto.VmExclusionId);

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
		/// Creates a <see cref="VmExclusionDTO"/> collection from a <see cref="System.Data.IDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">A <see cref="NullableDataReader"/> instance.</param>
		/// <returns>A VmExclusionDTO collection.</returns>
		protected List<VmExclusionDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<VmExclusionDTO> vmExclusionCollection = new List<VmExclusionDTO>();

			while(rdr.Read())
			{
				VmExclusionDTO vmExclusion = new VmExclusionDTO(
					rdr.GetGuid(vmExclusionIdColumn), 
					rdr.GetGuid(templateVersionIdColumn), 
					rdr.GetString(vmUuidColumn), 
					rdr.GetString(vmNameColumn));

				//mark this DTO old since it is populated from the database
				vmExclusion.MarkOld();

				vmExclusionCollection.Add(vmExclusion);
			}

			return vmExclusionCollection;
		}

		/// <summary>
		/// Creates a new <see cref="VmExclusionDTO"/> instance from a <see cref="System.Data.IDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">A <see cref="NullableDataReader"/> instance.</param>
		/// <returns>A VmExclusionDTO instance.</returns>
		protected VmExclusionDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			VmExclusionDTO vmExclusion = null;

			if (rdr.Read())
			{
				vmExclusion = new VmExclusionDTO(
					rdr.GetGuid(vmExclusionIdColumn),
					rdr.GetGuid(templateVersionIdColumn),
					rdr.GetString(vmUuidColumn),
					rdr.GetString(vmNameColumn));
				
				//mark this DTO old since it is populated from the database
				vmExclusion.MarkOld();
			}

			return vmExclusion;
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
					case "VmExclusionId" :
						vmExclusionIdColumn = i;
						continue;

					case "TemplateVersionId" :
						templateVersionIdColumn = i;
						continue;

					case "VmUuid" :
						vmUuidColumn = i;
						continue;

					case "VmName" :
						vmNameColumn = i;
						continue;

                    default:
                        continue;
                }
            }
		}


		#endregion
	}
}
