/*
 * Stores and loads report templates, each an XML text keyed by a Guid. Save copies the business
 * DTO into a database row, writes it inside a transaction and then copies the row back. Get and
 * GetAll read rows and build business DTOs from them. After the data is copied, both directions
 * also pass the DTO through the base class's persistence-state helpers.
 */
using Zalvitec.Common.Exceptions;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Database.DataManager.Interface;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class ReportTemplateXmlDataManager : DataManager, IReportTemplateXmlDataManager
    {
        public ReportTemplateXmlDataManager(SqlDatabase ixleVanMainDatabase) : base(ixleVanMainDatabase)
        {
        }

        /// <summary>
        /// Unlike configuration saving, only this one template row is written and other templates
        /// are left as they are. A RollbackTransactionException is rethrown without a further
        /// rollback call, and any other failure rolls back and rethrows, so the copy back at the
        /// end runs only after a commit.
        /// </summary>
        public void Save(ReportTemplateXmlDTO bizDTO)
        {
            using (ReportTemplateSqlDAO psql = new ReportTemplateSqlDAO())
            {
                ReportTemplateDTO dbReportTemplateDTO;
                TranslateFromBizToDb(bizDTO, out dbReportTemplateDTO);

                //now save all the changes
                try
                {
                    MainDatabase.BeginTransaction();
                    psql.Save(dbReportTemplateDTO);
                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    throw;
                }
                catch
                {
                    MainDatabase.RollbackTransaction();
                    throw;
                }

                TranslateFromDbToBiz(dbReportTemplateDTO, bizDTO);
            }
        }

        /// <summary>
        /// Returns null when no row has this id; otherwise the new DTO is built with the requested
        /// key rather than with the id read from the row.
        /// </summary>
        public ReportTemplateXmlDTO Get(System.Guid key)
        {
            using (ReportTemplateSqlDAO psql = new ReportTemplateSqlDAO())
            {
                ReportTemplateDTO ormDTO = psql.SelectByReportTemplateId(key);
                if (ormDTO == null)
                    return null;

                ReportTemplateXmlDTO objdto = new ReportTemplateXmlDTO(key);
                TranslateFromDbToBiz(ormDTO, objdto);
                return objdto;
            }
        }

        /// <summary>
        /// Builds one DTO per row returned by SelectAll, each keyed by that row's ReportTemplateId;
        /// no rows gives an empty list.
        /// </summary>
        public System.Collections.Generic.List<ReportTemplateXmlDTO> GetAll()
        {
            System.Collections.Generic.List<ReportTemplateXmlDTO> result = new System.Collections.Generic.List<ReportTemplateXmlDTO>();

            using (ReportTemplateSqlDAO psql = new ReportTemplateSqlDAO())
            {
                System.Collections.Generic.List<ReportTemplateDTO> objectList = psql.SelectAll();
                foreach (var dbReportTemplateDTO in objectList)
                {
                    ReportTemplateXmlDTO objreport = new ReportTemplateXmlDTO(dbReportTemplateDTO.ReportTemplateId);
                    TranslateFromDbToBiz(dbReportTemplateDTO, objreport);
                    result.Add(objreport);
                }
            }

            return result;
        }
        #region Private Methods

        private static void TranslateFromDbToBiz(ReportTemplateDTO fromDbReportTemplateDTO,
                                          ReportTemplateXmlDTO toBizReportTemplateXmlDTO)
        {
            toBizReportTemplateXmlDTO.Xml = fromDbReportTemplateDTO.ReportTemplateXml;
            TranslatePersistenceStateFromDbToBiz(toBizReportTemplateXmlDTO);
        }

        private static void TranslateFromBizToDb(ReportTemplateXmlDTO fromBizReportTemplateXmlDTO, 
                                          out ReportTemplateDTO toDbReportTemplateDTO)
        {
            // The business DTO's ID becomes the row's ReportTemplateId, which is the key Get looks
            // up.
            toDbReportTemplateDTO = new ReportTemplateDTO
                                        {
                                            ReportTemplateId = fromBizReportTemplateXmlDTO.ID,
                                            ReportTemplateXml = fromBizReportTemplateXmlDTO.Xml
                                        };
            TranslatePersistenceStateFromBizToDb(fromBizReportTemplateXmlDTO, toDbReportTemplateDTO);
        }
        #endregion Private Methods
    }
}
