using System;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    /// <summary>
    /// A report template, stored as its XML.
    /// </summary>
    [Serializable]
    public class ReportTemplateXmlDTO : DTOBase
    {
        public ReportTemplateXmlDTO(Guid id)
            : base(id)
        { }

        public string Xml { get; set; }
    }
}
