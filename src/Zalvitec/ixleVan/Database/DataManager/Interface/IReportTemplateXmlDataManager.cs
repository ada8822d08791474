/*
 * Saves ReportTemplateXmlDTO records and loads them by Guid key or all at once.
 */
namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    using System;
    using System.Collections.Generic;

    using Zalvitec.ixleVan.Facade.Jobs;


    public interface IReportTemplateXmlDataManager
    {
        void Save(ReportTemplateXmlDTO bizDto);

        ReportTemplateXmlDTO Get(Guid key);

        List<ReportTemplateXmlDTO> GetAll();
    }
}
