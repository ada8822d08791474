/*
 * Stores and reads records of repository files queued for cleanup; each record holds a repository
 * id, a relative path and a file GUID. Save translates the business RepositoryFileCleanupDTO to
 * its database form and hands it to a per-call RepositoryFileCleanupSqlDAO. No transaction is
 * opened on MainDatabase, and failures are logged and rethrown. The list overload calls Save once
 * per item. Get, GetAll and GetByRepositoryId build new business objects from rows, converting the
 * file GUID between a Guid and its string form.
 */
using Zalvitec.Logging;

using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.DataAccess;

using Zalvitec.ixleVan.Facade.DTO;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using System;
using RepositoryFileCleanupDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryFileCleanupDTO;


namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{

	internal class RepositoryFileCleanupDataManager : DataManager,  IRepositoryFileCleanupDataManager
	{

		public RepositoryFileCleanupDataManager(SqlDatabase ixleVanMainDatabase)
			: base(ixleVanMainDatabase)
		{

		}
		#region Implementation of IRepositoryFileCleanupDataManager

		public void Save(RepositoryFileCleanupDTO bizDTO)
		{
		using (RepositoryFileCleanupSqlDAO RepositoryFileCleanupSqlDAO = new RepositoryFileCleanupSqlDAO())
        {
            DataFacade.RepositoryFileCleanupDTO dbDTO;
            TranslateFromBizToDb(bizDTO, out dbDTO);
            try
            {
                // No BeginTransaction, commit or rollback surrounds this DAO call.
                RepositoryFileCleanupSqlDAO.Save(dbDTO);
            }
            catch (Exception ex)
            {
                // Logs the message and then the full exception before rethrowing it unchanged,
                // which skips the translation below.
                Logger.Get().WriteError("RFCDM save exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }

            TranslateFromDbToBiz(dbDTO, bizDTO);
        }
	}



		/// <summary>
		/// Items are saved one at a time with no surrounding transaction, and an empty list does
		/// nothing. If one item fails, the loop stops: items before it have already gone through
		/// Save, and items after it are never attempted.
		/// </summary>
		public void Save(List<RepositoryFileCleanupDTO> bizDTOs)
		{
			foreach (RepositoryFileCleanupDTO bizDTO in bizDTOs)
			{
				Save(bizDTO);
			}
		}


		public RepositoryFileCleanupDTO Get(Guid repositoryFileCleanupId)
		{
			using (RepositoryFileCleanupSqlDAO repositoryFileCleanupSDAO = new RepositoryFileCleanupSqlDAO())
			{
				// Null means no row matched the id.
				DataFacade.RepositoryFileCleanupDTO dbDTO = repositoryFileCleanupSDAO.SelectByRepositoryFileCleanupId(repositoryFileCleanupId);
				if (dbDTO == null)
					return null;

				// The ID comes from the argument because TranslateFromDbToBiz does not set it.
				RepositoryFileCleanupDTO bizDTO = new RepositoryFileCleanupDTO(repositoryFileCleanupId);
				TranslateFromDbToBiz(dbDTO, bizDTO);
				return bizDTO;
			}
		}  
		
		public List<RepositoryFileCleanupDTO> GetAll()
		{
			using (RepositoryFileCleanupSqlDAO repositoryFileCleanupSDAO = new RepositoryFileCleanupSqlDAO())
			{
				List<DataFacade.RepositoryFileCleanupDTO> dbDTOs = repositoryFileCleanupSDAO.SelectAll();

				List<RepositoryFileCleanupDTO> bizDTOs = new List<RepositoryFileCleanupDTO>();
				foreach (DataFacade.RepositoryFileCleanupDTO dbDTO in dbDTOs)
				{
						RepositoryFileCleanupDTO bizDTO = new RepositoryFileCleanupDTO(dbDTO.RepositoryFileCleanupId);
						TranslateFromDbToBiz(dbDTO, bizDTO);
						bizDTOs.Add(bizDTO);
				}

				return bizDTOs;
			}

		}

		/// <summary>
		/// Works like GetAll but returns only the rows for one repository. With no matches it
		/// returns an empty list.
		/// </summary>
		public List<RepositoryFileCleanupDTO> GetByRepositoryId(Guid repositoryId)
        {
            using (RepositoryFileCleanupSqlDAO repositoryFileCleanupSDAO = new RepositoryFileCleanupSqlDAO())
            {
                List<DataFacade.RepositoryFileCleanupDTO> dbDTOs 
                    = repositoryFileCleanupSDAO.SelectByRepositoryId(repositoryId);

                List<RepositoryFileCleanupDTO> bizDTOs = new List<RepositoryFileCleanupDTO>();
                foreach (DataFacade.RepositoryFileCleanupDTO dbDTO in dbDTOs)
                {
                    RepositoryFileCleanupDTO bizDTO 
                        = new RepositoryFileCleanupDTO(dbDTO.RepositoryFileCleanupId);

                    TranslateFromDbToBiz(dbDTO, bizDTO);
                    bizDTOs.Add(bizDTO);
                }

                return bizDTOs;
            }
        }

		#endregion

		#region Model Translation
		private static void TranslateFromDbToBiz(DataFacade.RepositoryFileCleanupDTO fromDbRepositoryFileCleanupDTO, RepositoryFileCleanupDTO toBizRepositoryFileCleanupDTO)
		{
			// Copy the simple properties
			toBizRepositoryFileCleanupDTO.RepositoryId = fromDbRepositoryFileCleanupDTO.RepositoryId;

			toBizRepositoryFileCleanupDTO.RelativePath = fromDbRepositoryFileCleanupDTO.RelativePath;
			// The stored string is parsed here. A null or malformed string makes the Guid
			// constructor throw, so one bad row fails the whole Get or list call.
			toBizRepositoryFileCleanupDTO.FileGuid = new Guid(fromDbRepositoryFileCleanupDTO.FileGuid);

			TranslatePersistenceStateFromDbToBiz(toBizRepositoryFileCleanupDTO);
		}

		private static void TranslateFromBizToDb(RepositoryFileCleanupDTO fromBizRepositoryFileCleanupDTO, out DataFacade.RepositoryFileCleanupDTO toDbRepositoryFileCleanupDTO)
		{
			// FileGuid is stored as the Guid's default string form: 32 hex digits in hyphenated
			// groups. The Guid constructor in TranslateFromDbToBiz parses that form back.
			toDbRepositoryFileCleanupDTO = new DataFacade.RepositoryFileCleanupDTO
			{
				RepositoryFileCleanupId = fromBizRepositoryFileCleanupDTO.ID,
                RepositoryId = fromBizRepositoryFileCleanupDTO.RepositoryId,

                RelativePath = fromBizRepositoryFileCleanupDTO.RelativePath,
            FileGuid = fromBizRepositoryFileCleanupDTO.FileGuid.ToString()
			};
			
			TranslatePersistenceStateFromBizToDb(fromBizRepositoryFileCleanupDTO, toDbRepositoryFileCleanupDTO);
		}
        #endregion
   } //End of class RepositoryFileCleanupDataManager

} //End of namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
