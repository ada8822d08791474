/*
 * Persists template-to-transport rows, each holding a TemplateVersionId, TransportTypeId and Rank,
 * through a TemplateTransportSqlDAO created for each operation. The list overloads of Save and
 * Delete mark every facade DTO changed and pass it to the single-item method. That method
 * translates it to the DB shape, calls the DAO and copies the three fields back.
 * SelectByTemplateVersionId turns each returned row into a new facade DTO. No transaction is
 * opened in this class.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using TemplateTransportDbDTO = Zalvitec.ixleVan.Database.DataFacade.TemplateTransportDTO;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataManager.Helpers;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Enumerations;


namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    class TemplateTransportDataManager : DataManager, ITemplateTransportDataManager
    {
        #region TransportDataManager methods
        public TemplateTransportDataManager(SqlDatabase IxlevanMainDatabase)
            : base(IxlevanMainDatabase)
        {
        }

        /// <summary>
        /// Private, so callers reach it only through the list overload, which marks each item
        /// changed before calling it.
        /// </summary>
        private void Save(TemplateTransportDTO bizDTO)
        {
            using (TemplateTransportSqlDAO transportTemplateSqlDao = new TemplateTransportSqlDAO())
            {
                TemplateTransportDbDTO templateTransportDBDTO;
                TranslateFromBizToDB(bizDTO, out templateTransportDBDTO);
                transportTemplateSqlDao.Save(templateTransportDBDTO);

                // Copies back without null checks, so both DTOs must be non-null by this point.
                TranslateUpdateFromDbToBiz(templateTransportDBDTO, bizDTO);
            }
        }

        public void Save(List<TemplateTransportDTO> bizDto)
        {
            foreach(TemplateTransportDTO dto in bizDto)
            {
                // MarkChanged runs before Save, so the mark is already on the DTO when
                // TranslateFromBizToDB copies its persistence state into the DB DTO. An exception
                // ends the loop and leaves later items unprocessed.
                dto.MarkChanged();
                Save(dto);
            }
        }

        /// <summary>
        /// Public single-item delete that, unlike the list overload, does not call MarkChanged
        /// first.
        /// </summary>
        public void Delete(TemplateTransportDTO bizDTO)
        {
            using(TemplateTransportSqlDAO templateTransportSqlDao = new TemplateTransportSqlDAO())
            {
                TemplateTransportDbDTO templateTransportDBDTO;
                TranslateFromBizToDB(bizDTO, out templateTransportDBDTO);
                templateTransportSqlDao.Delete(templateTransportDBDTO);

                TranslateUpdateFromDbToBiz(templateTransportDBDTO, bizDTO );
            }
        }

        public void Delete(List<TemplateTransportDTO> bizDto)
        {
            foreach (TemplateTransportDTO dto in bizDto)
            {
                // Same order as the list Save: mark first, then delete, item by item, with no
                // shared transaction.
                dto.MarkChanged();
                Delete(dto);
            }
        }

        public List<TemplateTransportDTO> SelectByTemplateVersionId(Guid templateVersionId)
        {
            List<TemplateTransportDTO> result = new List<TemplateTransportDTO>();
            using (TemplateTransportSqlDAO templateTransportSqlDao = new TemplateTransportSqlDAO())
            {
                List<TemplateTransportDbDTO> dbTemplateTransports =
                    templateTransportSqlDao.SelectByTemplateVersionId(templateVersionId);

                // Rows are appended in the order the DAO returned them; an empty row list gives an
                // empty result.
                foreach (TemplateTransportDbDTO dbTemplateTransport in dbTemplateTransports)
                {
                    if (dbTemplateTransports == null)
                        return null;

                    TemplateTransportDTO bizTemplateTransport = new TemplateTransportDTO();
                    TranslateFromDbToBiz(dbTemplateTransport, bizTemplateTransport);
                    result.Add(bizTemplateTransport);
                }
            }

            return result;
        }
        #endregion

        #region Private Methods

        private static void TranslateFromDbToBiz(TemplateTransportDbDTO templateTransportDBDTO, TemplateTransportDTO bizDTO)
        {
            // Returns without touching bizDTO if either argument is null; only the three key
            // fields are copied and no persistence state is translated.
            if (templateTransportDBDTO == null) return;
            if (bizDTO == null) return;

            bizDTO.TemplateVersionId = templateTransportDBDTO.TemplateVersionId;
            bizDTO.TransportTypeId = templateTransportDBDTO.TransportTypeId;
            bizDTO.Rank = templateTransportDBDTO.Rank;
        }

        private static void TranslateFromBizToDB(TemplateTransportDTO bizDto, out TemplateTransportDbDTO templateTransportDBDTO)
        {
            if (bizDto == null) { templateTransportDBDTO = null; return; }

            templateTransportDBDTO = new TemplateTransportDbDTO
                                         {
                                                    TemplateVersionId = bizDto.TemplateVersionId,
                                                    TransportTypeId = bizDto.TransportTypeId,
                                                    Rank = bizDto.Rank,
                
                                          };
            TranslatePersistenceStateFromBizToDb(bizDto, templateTransportDBDTO);
        }

        /// <summary>
        /// Same three-field copy as TranslateFromDbToBiz but without its null guards.
        /// </summary>
        private static void TranslateUpdateFromDbToBiz(TemplateTransportDbDTO fromDbTemplateTransportDTO, TemplateTransportDTO toBizTemplateTransportDTO)
        {
            toBizTemplateTransportDTO.TemplateVersionId = fromDbTemplateTransportDTO.TemplateVersionId;
            toBizTemplateTransportDTO.TransportTypeId = fromDbTemplateTransportDTO.TransportTypeId;
            toBizTemplateTransportDTO.Rank = fromDbTemplateTransportDTO.Rank;
        }
        #endregion
    }
}
