/*
 * Maps save-point XML rows between stored procedures and SavePointXmlDTO objects. Insert, Update
 * and Delete bind DTO properties to named parameters and run on the database's current transaction
 * when one exists, otherwise on their own. Reads first call FillGeneratedColumns to record where
 * each known column sits in the result set. The populate methods then read by those recorded
 * positions, so the column fields are shared instance state that must be filled from the same
 * reader before any populate call.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;

	public abstract class SavePointXmlSqlDAOBase : DAOBase<SavePointXmlDTO>
	{
		protected const string SAVEPOINTID_PARAMETER = "@SavePointId";
		protected const string MANIFESTXML_PARAMETER = "@ManifestXml";
		protected const string VMCONFIGURATIONXML_PARAMETER = "@VMConfigurationXml";

		/// <summary>
		/// Positions of the columns in the most recent result set, written by FillGeneratedColumns
		/// and read by the populate methods; they are zero until a fill has run.
		/// </summary>
		protected int savePointIdColumn;
		protected int manifestXmlColumn;
		protected int vMConfigurationXmlColumn;

		internal SavePointXmlSqlDAOBase()
		{
			
		}
		
		public override void Insert(SavePointXmlDTO dto)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_SavePointXmlInsert");

			db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
			db.AddInParameter(cmd, MANIFESTXML_PARAMETER, DbType.Xml, dto.ManifestXml);
			db.AddInParameter(cmd, VMCONFIGURATIONXML_PARAMETER, DbType.Xml, dto.VMConfigurationXml);
			// When a transaction is current, the command joins it, so this write commits or rolls
			// back with the rest of that work.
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

			// The DTO is marked old only after the command returns; if execution throws, the DTO
			// keeps its previous state.
			dto.MarkOld();
			return;
		}
		
		public SavePointXmlDTO SelectBySavePointId(Guid savePointId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_SavePointXmlSelectBySavePointId");

			db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, savePointId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				// Returns null when no row matches the id.
				return PopulateGeneratedDTO(rdr);
			}
		}
		
		public List<SavePointXmlDTO> SelectAll()
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_SavePointXmlSelectAll");

			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		public override void Update(SavePointXmlDTO dto)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_SavePointXmlUpdate");

			db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
			db.AddInParameter(cmd, MANIFESTXML_PARAMETER, DbType.Xml, dto.ManifestXml);
			db.AddInParameter(cmd, VMCONFIGURATIONXML_PARAMETER, DbType.Xml, dto.VMConfigurationXml);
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
			
			dto.MarkOld();
			return;
		}

		public override void Delete(SavePointXmlDTO dto)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_SavePointXmlDelete");

			db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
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

			// Delete marks the DTO new, the reverse of what Insert and Update do after their
			// commands.
			dto.MarkNew();
		}

		protected List<SavePointXmlDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<SavePointXmlDTO> result = new List<SavePointXmlDTO>();
			while (rdr.Read())
			{
				SavePointXmlDTO dto = new SavePointXmlDTO(
					rdr.GetGuid(savePointIdColumn), 
					rdr.GetString(manifestXmlColumn), 
					rdr.GetString(vMConfigurationXmlColumn)
				);
				dto.MarkOld();
				result.Add(dto);
			}
			
			return result;
		}
		
		/// <summary>
		/// Reads at most one row: null for an empty reader, otherwise a DTO built from the first
		/// row, with any later rows left unread.
		/// </summary>
		protected SavePointXmlDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			SavePointXmlDTO result = null;
			if (rdr.Read())
			{
				result = new SavePointXmlDTO(
					rdr.GetGuid(savePointIdColumn), 
					rdr.GetString(manifestXmlColumn), 
					rdr.GetString(vMConfigurationXmlColumn)
				);
				result.MarkOld();
			}

			return result;
		}
		
		/// <summary>
		/// Names must match exactly, and unlisted names are ignored. A listed column that is absent
		/// leaves its field at its earlier value. For a result ordered ManifestXml, SavePointId,
		/// VMConfigurationXml, the fields become 1, 0 and 2.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "SavePointId":
						this.savePointIdColumn = i;
						break;
					case "ManifestXml":
						this.manifestXmlColumn = i;
						break;
					case "VMConfigurationXml":
						this.vMConfigurationXmlColumn = i;
						break;
				}	
			}
		}
	}
}
