/*
 * Converts rows of the TemplateTransports result set from TemplateSqlDAO.Search into
 * TemplateTransportDTO objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class TemplateTransportSqlDAO : TemplateTransportSqlDAOBase
    {
        internal static List<TemplateTransportDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            List<TemplateTransportDTO> s = new List<TemplateTransportDTO>();
            TemplateTransportDTO dto;

            foreach (DataRow dataRow in dataRowCollection)
            {
                // Columns are read by position and unboxed directly. Column 0 must be a Guid, 1 a
                // byte and 2 an int, and none may be DBNull, or the cast throws.
                dto = new TemplateTransportDTO((Guid)dataRow[0],
                    (Byte)dataRow[1], (Int32)dataRow[2]);

                dto.MarkOld();
                s.Add(dto);
            }
            return s;
        }
    }
}
