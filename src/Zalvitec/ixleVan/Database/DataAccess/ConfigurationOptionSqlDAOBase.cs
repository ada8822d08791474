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
	/// Data access layer for <see cref="ConfigurationOptionDTO"/> instances stored in the "dbo.ConfigurationOption" table.
	/// </summary>
	/// <remarks>
	/// Note: This class has not been implemented beyond it's automatically generated data access methods.  To make use of this
	/// class, extend it and implement the extended functionality in the extended class.
	/// </remarks>
	public abstract class ConfigurationOptionSqlDAOBase : DAOBase<ConfigurationOptionDTO>
	{
		#region Constants

		protected const string CONFIGURATIONOPTIONID_PARAMETER				= "@ConfigurationOptionId";
		protected const string NAME_PARAMETER								= "@Name";
		protected const string VALUE_PARAMETER								= "@Value";

		#endregion

		#region Members

		protected Int32 configurationOptionIdColumn;
		protected Int32 nameColumn;
		protected Int32 valueColumn;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationOptionSqlDAOBase"/> class.  Internal constructor to prevent public instantiation.
		/// </summary>
		internal ConfigurationOptionSqlDAOBase()
		{
		}

		#endregion

		#region Operations

		/// <summary>
		/// This method will insert a new "ConfigurationOption" record into the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="dto">The <see cref="ConfigurationOptionDTO"/> to insert as a database record.</param>
		public override void Insert(ConfigurationOptionDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_ConfigurationOptionInsert");

			database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, dto.Name);
			database.AddInParameter(cmd, VALUE_PARAMETER, DbType.String, dto.Value);
			
			database.AddOutParameter(cmd, CONFIGURATIONOPTIONID_PARAMETER, DbType.Int32, 4);

			DbTransaction transaction = database.GetCurrentTransaction();

			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection cnn = database.CreateConnection())
				{
					cnn.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			
			dto.ConfigurationOptionId = (Int32)database.GetParameterValue(cmd, CONFIGURATIONOPTIONID_PARAMETER);
			dto.MarkOld();
		}

		/// <summary>
		/// This method will reads an existing "ConfigurationOption" record from the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="configurationOptionId">The value for the "ConfigurationOptionId" column used to find the corresponding record.</param>
		public ConfigurationOptionDTO SelectByConfigurationOptionId(Int32 configurationOptionId)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_ConfigurationOptionSelectByConfigurationOptionId");
			database.AddInParameter(cmd, CONFIGURATIONOPTIONID_PARAMETER, DbType.Int32, configurationOptionId);

			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}

		/// <summary>
		/// This method will retrieve all rows in the "ConfigurationOption" table.
		/// </summary>
		public List<ConfigurationOptionDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_ConfigurationOptionSelectAll");

			List<ConfigurationOptionDTO> results;
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				results = PopulateGeneratedDTOList(rdr);
			}

			return results;
		}

		/// <summary>
		/// This method will reads an existing "ConfigurationOption" record from the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="name">The value for the "Name" column used to find the corresponding record.</param>
		public ConfigurationOptionDTO SelectByName(String name)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_ConfigurationOptionSelectByName");
			database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, name);

			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}

		/// <summary>
		/// This method will updated an existing "ConfigurationOption" record from the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="dto">The <see cref="ConfigurationOptionDTO"/> to update as a database record.</param>
		public override void Update(ConfigurationOptionDTO dto)
		{
			Database database = GetDatabase();

			DbCommand cmd = database.GetStoredProcCommand("vz_ConfigurationOptionUpdate");

			database.AddInParameter(cmd, CONFIGURATIONOPTIONID_PARAMETER, DbType.Int32, dto.ConfigurationOptionId);
			database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, dto.Name);
			database.AddInParameter(cmd, VALUE_PARAMETER, DbType.String, dto.Value);
			
			DbTransaction transaction = database.GetCurrentTransaction();

			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection cnn = database.CreateConnection())
				{
					cnn.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			dto.MarkOld();
		}

		/// <summary>
		/// This method will delete an existing "ConfigurationOption" record from the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="dto">The <see cref="ConfigurationOptionDTO"/> to delete.</param>
		public override void Delete(ConfigurationOptionDTO dto)
		{
			Database database = GetDatabase();

			DbCommand cmd = database.GetStoredProcCommand("vz_ConfigurationOptionDelete");

			database.AddInParameter(cmd, CONFIGURATIONOPTIONID_PARAMETER, DbType.Int32, dto.ConfigurationOptionId);

			DbTransaction transaction = database.GetCurrentTransaction();

			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection cnn = database.CreateConnection())
				{
					cnn.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			dto.MarkNew();
		}
		#endregion

		#region Protected Utility methods

		/// <summary>
		/// Populates a new collection of <see cref="ConfigurationOptionDTO"/> instances
		/// with the records provided by the <see cref="INullableDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">An <see cref="INullableDataReader"/> containing records so select statements.</param>
		/// <returns>A collection of <see cref="ConfigurationOptionDTO"/> instances.</returns>
		protected List<ConfigurationOptionDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<ConfigurationOptionDTO> results = new List<ConfigurationOptionDTO>();

			while (rdr.Read())
			{
				ConfigurationOptionDTO dto = new ConfigurationOptionDTO(
					rdr.GetInt32(configurationOptionIdColumn),
					rdr.GetString(nameColumn),
					rdr.GetString(valueColumn)
					);

				dto.MarkOld();
				results.Add(dto);
			}
			return results;
		}

		/// <summary>
		/// Populates a single <see cref="ConfigurationOptionDTO"/> instance
		/// with the records provided by the <see cref="INullableDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">An <see cref="INullableDataReader"/> containing records from a select statement.</param>
		/// <returns>A single populated <see cref="ConfigurationOptionDTO"/> instance, or null if the IDataReader has no records.</returns>
		protected ConfigurationOptionDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			ConfigurationOptionDTO dto = null;

			if (rdr.Read())
			{
				dto = new ConfigurationOptionDTO(
					rdr.GetInt32(configurationOptionIdColumn),
					rdr.GetString(nameColumn),
					rdr.GetString(valueColumn)
					);

				dto.MarkOld();
			}
			return dto;
		}

		/// <summary>
		/// Sets the internal position variables to match the columns contained in the passed reader.
		/// </summary>
		/// <param name="rdr">The reader to investigate.</param>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (Int32 i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "ConfigurationOptionId" :
						configurationOptionIdColumn = i;
						break;
					case "Name" :
						nameColumn = i;
						break;
					case "Value" :
						valueColumn = i;
						break;
				}
			}
		}
		#endregion
	}
}
