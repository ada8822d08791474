/*
 * Converts rows of the SavePointXml result set loaded by TemplateSqlDAO.Search into
 * SavePointXmlDTO objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class SavePointXmlSqlDAO : SavePointXmlSqlDAOBase
    {

        internal static List<SavePointXmlDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            List<SavePointXmlDTO> s = new List<SavePointXmlDTO>();
            SavePointXmlDTO savePointXmlDTO;

            foreach (DataRow dataRow in dataRowCollection)
            {
                // Column 0 is unboxed as a Guid and columns 1 and 2 are cast to string, so a
                // DBNull in any of them throws InvalidCastException.
                savePointXmlDTO = new SavePointXmlDTO((Guid)dataRow[0],
                    (String)dataRow[1], (String)dataRow[2]);


                savePointXmlDTO.MarkOld();
                s.Add(savePointXmlDTO);
            }
            return s;
        }

    }

}
