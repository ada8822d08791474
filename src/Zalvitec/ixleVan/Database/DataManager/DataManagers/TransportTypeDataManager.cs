/*
 * Reads and updates transport type records, each with an id, rank and name, through a
 * TransportTypeSqlDAO created for each call. Update translates the facade DTO to the DB shape,
 * lets the DAO update it, and copies the three fields back into the caller's object. SelectAll
 * turns every row into a new facade DTO.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using TransportTypeDbDTO = Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataManager.Helpers;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Enumerations;


namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    class TransportTypeDataManager : DataManager, ITransportTypeDataManager
    {
        #region TransportDataManager methods
        public TransportTypeDataManager(SqlDatabase IxlevanMainDatabase) : base(IxlevanMainDatabase)
        {
        }

        /// <summary>
        /// Updates a single record with no transaction and no error handling, so DAO exceptions
        /// reach the caller unchanged.
        /// </summary>
        public void Update(TransportTypeDTO bizDTO)
        {
            using(TransportTypeSqlDAO transportTypeSqlDao = new TransportTypeSqlDAO())
            {
                TransportTypeDbDTO transportTypeDBDTO;
                TranslateFromBizToDB(bizDTO, out transportTypeDBDTO);
                transportTypeSqlDao.Update(transportTypeDBDTO);

                TranslateUpdateFromDbToBiz(transportTypeDBDTO, bizDTO);
            }
        }

        public List<TransportTypeDTO> SelectAll()
        {
            List<TransportTypeDTO> result = new List<TransportTypeDTO>();
            using(TransportTypeSqlDAO transportTypeSqlDao = new TransportTypeSqlDAO())
            {
                List<TransportTypeDbDTO> dbTransportTypes = transportTypeSqlDao.SelectAll();
                foreach (TransportTypeDbDTO dbTransportType in dbTransportTypes)
                {
                    // A null row makes the whole method return null and discards the rows already
                    // translated: with rows A, null, C the caller gets null, not a list holding A.
                    if (dbTransportType == null) return null;

                    TransportTypeDTO bizTransportType = new TransportTypeDTO();
                    TranslateFromDbToBiz(dbTransportType, bizTransportType);
                    result.Add(bizTransportType);
                }  
            }
            
            return result;
        }
        #endregion

        #region Private Methods

        private static void TranslateFromDbToBiz(TransportTypeDbDTO virtualAppDBDTO, TransportTypeDTO bizDTO)
        {
            // Returns without changes if either argument is null; otherwise copies id, rank and
            // name.
            if (virtualAppDBDTO == null) return;
            if (bizDTO == null) return;
            // Translate ID
            bizDTO.TransportTypeId = virtualAppDBDTO.TransportTypeId;
            bizDTO.Rank = virtualAppDBDTO.Rank;
            bizDTO.Name = virtualAppDBDTO.Name;
        }

        private static void TranslateFromBizToDB(TransportTypeDTO bizDto, out TransportTypeDbDTO dbTransportTypeDTO)
        {
            // A null input gives a null DB DTO; otherwise the three fields are copied, and the
            // persistence state is copied by the base-class helper.
            if (bizDto == null) { dbTransportTypeDTO = null; return;}
            
            dbTransportTypeDTO = new TransportTypeDbDTO
                                     {
                                         TransportTypeId = bizDto.TransportTypeId,
                                         Rank = bizDto.Rank,
                                         Name = bizDto.Name};
            TranslatePersistenceStateFromBizToDb(bizDto, dbTransportTypeDTO);
        }

        /// <summary>
        /// Unguarded copy of the same three fields, so both arguments must be non-null.
        /// </summary>
        private static void TranslateUpdateFromDbToBiz(TransportTypeDbDTO fromDbTransportTypeDTO, TransportTypeDTO toBizTransportTypeDTO)
        {
            toBizTransportTypeDTO.TransportTypeId = fromDbTransportTypeDTO.TransportTypeId;
            toBizTransportTypeDTO.Rank = fromDbTransportTypeDTO.Rank;
            toBizTransportTypeDTO.Name = fromDbTransportTypeDTO.Name;
        }

        #endregion
    }
}
