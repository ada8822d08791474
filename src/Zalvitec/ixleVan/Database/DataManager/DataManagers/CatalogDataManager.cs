/*
 * Moves catalog records between the database DTO shape and the facade DTO shape, and runs each
 * read or write through a CatalogSqlDAO created for that call. Reads translate each row with
 * TranslateDBToBiz. Writes translate with TranslateBizToDB and run the DAO inside a MainDatabase
 * transaction. Save then copies the DB DTO back into the caller's object. Save rethrows failures,
 * while Delete and Undelete report them as a false return. RollbackTransactionException is handled
 * apart from other errors: RollbackTransaction is called for every other exception but not for
 * that one.
 */
using System;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using DiskVarDbDTO=Zalvitec.ixleVan.Database.DataFacade.CatalogDTO;
using Zalvitec.ixleVan.Database.DataManager.Helpers;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Common.Exceptions;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    /// Built on the DataManager base, which is handed the database in the constructor and supplies
    /// MainDatabase and the persistence-state helpers called below.
    /// </summary>
    class CatalogDataManager : DataManager, ICatalogDataManager
    {
        #region CatalogDataManager methods

        public CatalogDataManager(SqlDatabase ixleVanMainDatabase)
            : base(ixleVanMainDatabase)
        {
        }

        public Zalvitec.ixleVan.Facade.DTO.CatalogDTO GetCatalogById(Guid catalogId)
        {
            Zalvitec.ixleVan.Facade.DTO.CatalogDTO result = new Zalvitec.ixleVan.Facade.DTO.CatalogDTO();
            using (CatalogSqlDAO catalogSqlDao = new CatalogSqlDAO())
            {
                List<CatalogDTO> tmpCatalogList = catalogSqlDao.SelectByCatalogId(catalogId);
                // A facade DTO is returned even when nothing matches: unless the DAO yields
                // exactly one row, the freshly constructed object comes back untranslated. With
                // zero rows or with two rows, for example, the caller gets an object with default
                // field values rather than null.
                if (tmpCatalogList != null && tmpCatalogList.Count.Equals(1))
                {
                    TranslateDBToBiz(tmpCatalogList[0], result);
                }
            }

            return result;
        }

        public Dictionary<Guid, List<Zalvitec.ixleVan.Facade.DTO.CatalogDTO>> GetCatalogDataForSavePoints(List<Guid> savePointIds)
        {
            Dictionary<Guid, List<Zalvitec.ixleVan.Facade.DTO.CatalogDTO>> savepList = new Dictionary<Guid, List<Zalvitec.ixleVan.Facade.DTO.CatalogDTO>>();
            
            foreach (Guid spId in savePointIds)
            {
                // Guid.Empty entries are skipped and get no key; each other id is queried on its
                // own DAO. A repeated non-empty id makes Dictionary.Add throw ArgumentException on
                // its second occurrence.
                if (!spId.Equals(Guid.Empty))
                    savepList.Add(spId, GetCatalogIdBySavePoint(spId));
            }
            return savepList;   
        }

        /// <summary>Returns a list of CatalogDTO based on a SavePoint Id
        /// </summary>
        public List<Zalvitec.ixleVan.Facade.DTO.CatalogDTO> GetCatalogIdBySavePoint(Guid savePointId)
        {
            List<Zalvitec.ixleVan.Facade.DTO.CatalogDTO> result = new List<Zalvitec.ixleVan.Facade.DTO.CatalogDTO>();
            using (CatalogSqlDAO catalogSqlDao = new CatalogSqlDAO())
            {
                List<CatalogDTO> tmpCatalogList = catalogSqlDao.SelectBySavePointId(savePointId);
                // Each row becomes a new facade DTO, appended in the order the DAO returned it; an
                // empty row list yields an empty result.
                foreach (CatalogDTO dbCatalog in tmpCatalogList)
                {
                    Zalvitec.ixleVan.Facade.DTO.CatalogDTO bizCatalog = new Zalvitec.ixleVan.Facade.DTO.CatalogDTO();
                    TranslateDBToBiz(dbCatalog, bizCatalog);
                    result.Add(bizCatalog);
                }
            }

            return result;
        }

        /// <summary>
        /// The result is keyed by the CatalogId of each translated row, not by the requested id, so
        /// a row whose CatalogId is null lands under Guid.Empty.
        /// </summary>
        public Dictionary<Guid, Zalvitec.ixleVan.Facade.DTO.CatalogDTO> GetSavePointStartTime(Guid[] catalogIds)
        {
            Dictionary<Guid, Zalvitec.ixleVan.Facade.DTO.CatalogDTO> retVal =
                new Dictionary<Guid, Zalvitec.ixleVan.Facade.DTO.CatalogDTO>();
            using (CatalogSqlDAO catalogSqlDao = new CatalogSqlDAO())
            {

                try
                {
                    foreach (Guid catalogId in catalogIds)
                    {
                        CatalogDTO dbDisk = catalogSqlDao.GetSavePointStartTime(catalogId);
                        // Ids for which the DAO returns null are left out of the dictionary.
                        if (dbDisk != null)
                        {
                            Zalvitec.ixleVan.Facade.DTO.CatalogDTO bizDiskVar =
                                new Zalvitec.ixleVan.Facade.DTO.CatalogDTO();
                            TranslateDBToBiz(dbDisk, bizDiskVar);

                            retVal.Add(bizDiskVar.CatalogId, bizDiskVar);
                        }
                    }
                }
                catch
                {
                    // Any exception, including a duplicate key from Add, ends the loop and returns
                    // only the entries gathered before it, without rethrowing. For ids A, B, C
                    // with B failing, only A's entry comes back.
                    return retVal;
                }
            }

            return retVal;
        }


        public void Save(Zalvitec.ixleVan.Facade.DTO.CatalogDTO bizDto)
        {
            using (CatalogSqlDAO catalogDirSqlDao = new CatalogSqlDAO())
            {
                CatalogDTO catalogDBDTO;
                // Translation happens before the try block, so a failure here propagates without
                // any transaction having been started.
                TranslateBizToDB(bizDto, out catalogDBDTO);

                try
                {
                    MainDatabase.BeginTransaction();
                    catalogDirSqlDao.Save(catalogDBDTO);
                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    throw;
                }

                catch 
                {
                    // Every other failure rolls back the open transaction, then rethrows with
                    // throw, so the caller sees the original exception and stack.
                    MainDatabase.RollbackTransaction();
                    throw;
                }


                // Reached only after a commit; copies the DB DTO back so whatever the DAO's Save
                // left in it reaches the caller's object.
                TranslateDBToBiz(catalogDBDTO, bizDto);
            }
        }

        public bool Delete(List<Zalvitec.ixleVan.Facade.DTO.CatalogDTO> catalogBizDTOs)
        {
            bool deleted = true;
            // All DTOs are translated before the transaction starts; a null entry becomes a null
            // DB DTO.
            List<CatalogDTO> catalogDBDtoList = catalogBizDTOs.ConvertAll(
                (bizDTO) => { return TranslateBizToDB(bizDTO); });

            using (CatalogSqlDAO catalogSqlDAO = new CatalogSqlDAO())
            {
                try
                {
                    // One transaction covers the whole batch, so either all deletes commit or the
                    // batch fails as one; an empty list commits an empty transaction and returns
                    // true.
                    MainDatabase.BeginTransaction();
                    foreach (CatalogDTO catalogDTO in catalogDBDtoList)
                    {
                        catalogSqlDAO.Delete(catalogDTO);
                    }
                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    // Failures are reported only as false; no exception detail reaches the caller.
                    deleted = false;
                }
                catch 
                {
                    MainDatabase.RollbackTransaction();
                    deleted = false;
                }
                
            }

            return deleted;
        }

        public bool Undelete(List<Zalvitec.ixleVan.Facade.DTO.CatalogDTO> catalogBizDTOs)
        {
            bool result = true;
            List<CatalogDTO> catalogDBDtoList = catalogBizDTOs.ConvertAll(
                (bizDTO) => { return TranslateBizToDB(bizDTO); });

            using (CatalogSqlDAO catalogSqlDAO = new CatalogSqlDAO())
            {
                try
                {
                    MainDatabase.BeginTransaction();
                    foreach (CatalogDTO catalogDTO in catalogDBDtoList)
                    {
                        // IsDeleted is cleared on each DB DTO right before the DAO call, whatever
                        // TranslateBizToDB copied from the facade object.
                        catalogDTO.IsDeleted = false;
                        catalogSqlDAO.Undelete(catalogDTO);
                    }
                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    result = false;
                }
                catch 
                {
                    MainDatabase.RollbackTransaction();
                    result = false;
                }

            }

            return result;
        }
        #endregion

        #region Private Methods

        private static void TranslateDBToBiz(CatalogDTO catalogDBDTO, Zalvitec.ixleVan.Facade.DTO.CatalogDTO bizDTO)
        {
            // Does nothing if either argument is null, leaving bizDTO unchanged.
            if (catalogDBDTO == null) return;
            if (bizDTO == null) return;

            
            // A null CatalogId becomes Guid.Empty on the facade side.
            bizDTO.CatalogId = catalogDBDTO.CatalogId ?? Guid.Empty;
            bizDTO.DiskVarId = catalogDBDTO.DiskVarId;
            bizDTO.SavePointId = catalogDBDTO.SavePointId;
            bizDTO.PartitionIndex = catalogDBDTO.PartitionIndex;
            bizDTO.Messages = catalogDBDTO.Messages;

            bizDTO.BackupTime = catalogDBDTO.BackupTime;
            bizDTO.RepositoryName = catalogDBDTO.RepositotyName;
            bizDTO.VmName = catalogDBDTO.VmName;
            TranslatePersistenceStateFromDbToBiz(catalogDBDTO.IsDeleted, bizDTO);
        }

        /// <summary>
        /// Copies only CatalogId, DiskVarId, SavePointId, PartitionIndex and Messages, plus the
        /// persistence state; a null input gives a null output instead of throwing.
        /// </summary>
        private static void TranslateBizToDB(Zalvitec.ixleVan.Facade.DTO.CatalogDTO bizDto, out CatalogDTO catalogDBDTO)
        {
            if (bizDto == null)
            {
                catalogDBDTO = null;
                return;
            }
            // Lets Create DBDTO
            catalogDBDTO = new CatalogDTO
                               {
                                   CatalogId = bizDto.CatalogId ,
                                   DiskVarId = bizDto.DiskVarId,
                                   SavePointId = bizDto.SavePointId,
                                   PartitionIndex = bizDto.PartitionIndex,
                                   Messages = bizDto.Messages
                               };
            TranslatePersistenceStateFromBizToDb(bizDto, catalogDBDTO);
        }

        /// <summary>
        /// Non-out wrapper so the translation can serve as the ConvertAll lambda in Delete and
        /// Undelete.
        /// </summary>
        private static CatalogDTO TranslateBizToDB(Zalvitec.ixleVan.Facade.DTO.CatalogDTO bizDto)
        {
            CatalogDTO catalogDBDTO;
            TranslateBizToDB(bizDto, out catalogDBDTO);
            return catalogDBDTO;
        }

        #endregion
    }
}
