/*
 * Maps report template rows to ReportTemplateDTO objects through stored procedures keyed by a Guid
 * id, with the template body sent as DbType.Xml and read back as a string. Insert, Update and
 * Delete build a command with named parameters, then run it inside the database's current
 * transaction if one exists, or else on a freshly opened connection. The read methods execute a
 * reader and call FillGeneratedColumns to record where each column sits in the result before
 * building DTOs from those ordinals, so that call must come before either populate method. Insert,
 * Update and every populated row end with MarkOld; Delete ends with MarkNew.
 */
#pragma warning disable 1591  // Compensate for missing XML comments

using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;


namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;

	public abstract class ReportTemplateSqlDAOBase : DAOBase<ReportTemplateDTO>
	{
		#region Parameter name literals
		/// <summary>
		/// Parameter names must match those declared by the stored procedures; the same id name
		/// serves insert, update, delete and the by-id select.
		/// </summary>
		protected const string REPORTTEMPLATEID_PARAMETER = "@ReportTemplateId";
		protected const string REPORTTEMPLATEXML_PARAMETER = "@ReportTemplateXml";
		#endregion
		
		#region Column ordinal variables
		/// <summary>
		/// Result-set ordinals written by FillGeneratedColumns on every read; they stay 0, or keep
		/// the last read's value, for any column the result omits.
		/// </summary>
		protected int reportTemplateIdColumn;
		protected int reportTemplateXmlColumn;
		#endregion
		
		#region Constructors
		internal ReportTemplateSqlDAOBase()
		{
		}
		#endregion
		
		public override void Insert(ReportTemplateDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_ReportTemplateInsert");
			
			database.AddInParameter(dbCommand, REPORTTEMPLATEID_PARAMETER, DbType.Guid, dto.ReportTemplateId);
			database.AddInParameter(dbCommand, REPORTTEMPLATEXML_PARAMETER, DbType.Xml, dto.ReportTemplateXml);
			
			// When the caller has an open transaction the command joins it; otherwise the using
			// block opens a connection and disposes it even if the command throws.
			DbTransaction currentTransaction = database.GetCurrentTransaction();
			if (currentTransaction != null)
			{
				database.ExecuteNonQuery(dbCommand, currentTransaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}
			
			// Leaves the DTO in the same state the populate methods give rows read back from the
			// database.
			dto.MarkOld();
		}
		
		public ReportTemplateDTO SelectByReportTemplateId(Guid reportTemplateId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_ReportTemplateSelectByReportTemplateId");
			
			database.AddInParameter(dbCommand, REPORTTEMPLATEID_PARAMETER, DbType.Guid, reportTemplateId);
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}
		
		public List<ReportTemplateDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_ReportTemplateSelectAll");
			
			List<ReportTemplateDTO> returnValues;
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				returnValues = PopulateGeneratedDTOList(rdr);
			}
			
			return returnValues;
		}
		
		public override void Update(ReportTemplateDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_ReportTemplateUpdate");
			
			database.AddInParameter(dbCommand, REPORTTEMPLATEID_PARAMETER, DbType.Guid, dto.ReportTemplateId);
			database.AddInParameter(dbCommand, REPORTTEMPLATEXML_PARAMETER, DbType.Xml, dto.ReportTemplateXml);
			
			DbTransaction currentTransaction = database.GetCurrentTransaction();
			if (currentTransaction != null)
			{
				database.ExecuteNonQuery(dbCommand, currentTransaction);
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
		
		public override void Delete(ReportTemplateDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_ReportTemplateDelete");
			
			database.AddInParameter(dbCommand, REPORTTEMPLATEID_PARAMETER, DbType.Guid, dto.ReportTemplateId);
			
			DbTransaction currentTransaction = database.GetCurrentTransaction();
			if (currentTransaction != null)
			{
				database.ExecuteNonQuery(dbCommand, currentTransaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}
			
			// Delete sends only the id and then marks the DTO with MarkNew rather than MarkOld.
			dto.MarkNew();
		}
		
		#region Generated populate methods
		protected List<ReportTemplateDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<ReportTemplateDTO> returnValues = new List<ReportTemplateDTO>();
			while (rdr.Read())
			{
				ReportTemplateDTO retVal = new ReportTemplateDTO(rdr.GetGuid(reportTemplateIdColumn), rdr.GetString(reportTemplateXmlColumn));
				retVal.MarkOld();
				returnValues.Add(retVal);
			}
			return returnValues;
		}
		
		protected ReportTemplateDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			ReportTemplateDTO retVal = null;
			// Reads at most one row; with an empty result the method returns null, so
			// SelectByReportTemplateId returns null for an unknown id.
			if (rdr.Read())
			{
				retVal = new ReportTemplateDTO(rdr.GetGuid(reportTemplateIdColumn), rdr.GetString(reportTemplateXmlColumn));
				retVal.MarkOld();
			}
			return retVal;
		}
		#endregion
		
		#region Generated Column Ordinal methods
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Matches columns by exact name, e.g. a result ordered ReportTemplateXml,
			// ReportTemplateId sets reportTemplateXmlColumn to 0 and reportTemplateIdColumn to 1;
			// unknown names are ignored.
			for (int index = 0; index < rdr.FieldCount; index++)
			{
				switch (rdr.GetName(index))
				{
					case "ReportTemplateId":
						reportTemplateIdColumn = index;
						break;
					case "ReportTemplateXml":
						reportTemplateXmlColumn = index;
						break;
				}
			}
		}
		#endregion
	}
}
