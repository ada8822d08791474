using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    using Database = Zalvitec.DataAccess.Database;
    /// <summary>
    /// This object represents the properties and methods of a EmailAddress.
    /// </summary>
    public abstract class EmailAddressSqlDAOBase : DAOBase<EmailAddressDTO>
    {
        protected const string EMAILADDRESSID_PARAMETER = "@EmailAddressId";
        protected const string NAME_PARAMETER = "@Name";
        protected const string EMAILADDRESS_PARAMETER = "@EmailAddress";


        protected int emailAddressIdColumn;
        protected int nameColumn;
        protected int emailAddressColumn;


        internal EmailAddressSqlDAOBase()
        {
        }


        /// <summary>
        /// This method performs a INSERT for an object of type 'EmailAddressDTO'.
        /// </summary>
        /// <param name="dto"> Data transfer object to be persisted.</param>
        public override void Insert(EmailAddressDTO dto)
        {
            Database database = this.GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("vz_EmailAddressInsert");


            database.AddInParameter(dbCommand, EMAILADDRESSID_PARAMETER, DbType.Guid, dto.EmailAddressId);
            database.AddInParameter(dbCommand, NAME_PARAMETER, DbType.String, dto.Name);
            database.AddInParameter(dbCommand, EMAILADDRESS_PARAMETER, DbType.String, dto.EmailAddress);

            DbTransaction current = database.GetCurrentTransaction();
            if (current != null)
            {
                database.ExecuteNonQuery(dbCommand, current);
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
        /// This method performs a SELECTBYEMAILADDRESSID for an object of type 'EmailAddressDTO'.
        /// </summary>
        /// <param name="emailAddressId"> Primary Key.</param>
        /// <returns> A type safe collection. </returns>
        public EmailAddressDTO SelectByEmailAddressId(Guid emailAddressId)
        {
            Database database = this.GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_EmailAddressSelectByEmailAddressId");

			database.AddInParameter(dbCommand, EMAILADDRESSID_PARAMETER, DbType.Guid, emailAddressId);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				this.FillGeneratedColumns(dataReader);
				return this.PopulateGeneratedDTO(dataReader);
			}
        }


        /// <summary>
        /// This method performs a SELECTALL for an object of type 'EmailAddressDTO'.
        /// </summary>
        /// <returns> A type safe collection. </returns>
        public List<EmailAddressDTO> SelectAll()
        {
            Database database = this.GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_EmailAddressSelectAll");

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				this.FillGeneratedColumns(dataReader);
				return this.PopulateGeneratedDTOList(dataReader);
			}
        }


        /// <summary>
        /// This method performs a UPDATE for an object of type 'EmailAddressDTO'.
        /// </summary>
        /// <param name="dto"> Data transfer object to be persisted.</param>
        public override void Update(EmailAddressDTO dto)
        {
            Database database = this.GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("vz_EmailAddressUpdate");


			database.AddInParameter(dbCommand, EMAILADDRESSID_PARAMETER, DbType.Guid, dto.EmailAddressId);
			database.AddInParameter(dbCommand, NAME_PARAMETER, DbType.String, dto.Name);
			database.AddInParameter(dbCommand, EMAILADDRESS_PARAMETER, DbType.String, dto.EmailAddress);


			DbTransaction current = database.GetCurrentTransaction();
			if (current != null)
			{
				database.ExecuteNonQuery(dbCommand, current);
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
        /// This method performs a DELETE for an object of type 'EmailAddressDTO'.
        /// </summary>
        /// <param name="dto"> Data transfer object to be deleted from persistence store.</param>
        public override void Delete(EmailAddressDTO dto)
        {
            Database database = this.GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_EmailAddressDelete");

			database.AddInParameter(dbCommand, EMAILADDRESSID_PARAMETER, DbType.Guid, dto.EmailAddressId);

			DbTransaction current = database.GetCurrentTransaction();
			if (current != null)
			{
				database.ExecuteNonQuery(dbCommand, current);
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
		/// This method populates a collection of type 'EmailAddressDTO' from a an 'INullableDataReader'.
		/// </summary>
		/// <param name="rdr">Reader to use when populating the DTO.</param>
		/// <returns>A collection of type 'EmailAddressDTO'.</returns>
		protected List<EmailAddressDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<EmailAddressDTO> dtoCollection = new List<EmailAddressDTO>();
			while (rdr.Read())
			{

				EmailAddressDTO emailAddressDTO = new EmailAddressDTO(
					rdr.GetGuid(this.emailAddressIdColumn),
					rdr.GetString(this.nameColumn),
					rdr.GetString(this.emailAddressColumn)
				);

				emailAddressDTO.MarkOld();
				dtoCollection.Add(emailAddressDTO);
			}
			return dtoCollection;
		}


		/// <summary>
		/// This method populates an object of type 'EmailAddressDTO' from a an 'INullableDataReader'.
		/// </summary>
		/// <param name="rdr">Reader to use when populating the DTO.</param>
		/// <returns>An object of type 'EmailAddressDTO'.</returns>
		protected EmailAddressDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			EmailAddressDTO dto = null;
			if (rdr.Read())
			{
				dto = new EmailAddressDTO(
					rdr.GetGuid(this.emailAddressIdColumn),
					rdr.GetString(this.nameColumn),
					rdr.GetString(this.emailAddressColumn)
				);

				dto.MarkOld();
			}
            return dto;
        }


		/// <summary>
		/// This method uses an 'IDataReader' to fill in the column names.
		/// </summary>
		/// <param name="rdr">Reader to use when populating the column names.</param>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "EmailAddressId":
						this.emailAddressIdColumn = i;
						break;
					case "Name":
						this.nameColumn = i;
						break;
					case "EmailAddress":
						this.emailAddressColumn = i;
						break;
					default:
						break;
				}
			}
		}
    } // End Class

} // End Namespace
