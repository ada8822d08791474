/*
 * Turns the rows of a query result into VmDeviceMappingDTO objects by reading six columns by
 * position, and calls MarkOld on each object before returning the list.
 */
using System.Collections.Generic;
using System.Data;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class VmDeviceMappingSqlDAO : VmDeviceMappingSqlDAOBase
    {
        #region internal static methods

        internal static List<VmDeviceMappingDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var toReturn = new List<VmDeviceMappingDTO>();

            foreach (DataRow dataRow in dataRowCollection)
            {
                // Columns are read by index, so the query's column order must match this
                // constructor. A DBNull or a differently boxed value makes the cast throw
                // InvalidCastException; for example, column 2 stored as an int rather than a byte
                // will fail.
                var dto = new VmDeviceMappingDTO(
                    (System.Guid)dataRow[0],
                    (System.Guid)dataRow[1],
                    (byte)dataRow[2],
                    (string)dataRow[3],
                    (string)dataRow[4],
                    (string)dataRow[5]);

                dto.MarkOld();
                toReturn.Add(dto);
            }

            return toReturn;
            
        } // TranslateDataRowsToDbDTOs

        #endregion internal static methods

        public VmDeviceMappingSqlDAO() {}

    } // VmDeviceMappingSqlDAO

}
