/*
 * Adapts a DatastoreDTO into a read-only grid row and supplies a comparer that sorts its space
 * columns by number. The constructor converts the DTO's kilobyte figures to gigabytes, keeps the
 * numbers in FreeSpaceInKB and CapacityInKB, and turns them into display text.
 * DatastoreEntityFreeSpaceRowComparer later reads those numeric cells from the grid row, so a
 * column sorts on the figure rather than on the text.
 */
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    public class DatastoreEntityRow
    {
        private readonly string _datastoreName = string.Empty;
        private readonly string _freeSpace = string.Empty;
        private readonly string _totalSpace = string.Empty;
        private readonly string _uuid = string.Empty;

        private readonly DatastoreDTO _origDto = new DatastoreDTO();

        public DatastoreEntityRow(DatastoreDTO dataStoredto)
        {
            // Dividing twice by 1024 turns kilobytes into gigabytes: 5767168 KB becomes 5.5, which
            // the format below renders as "05.50 GB" followed by the localized word, because the
            // 00.00 pattern pads to at least two whole digits.
            double freespace = dataStoredto.FreeSpaceInKB / 1024d / 1024d;
            double totalspace = dataStoredto.CapacityInKB / 1024d / 1024d;

            //This will be used for sorting on the grid.
            FreeSpaceInKB = freespace;
            CapacityInKB = totalspace;
            _uuid = dataStoredto.UUID;
            _datastoreName = dataStoredto.Name;
            // The localized NA text replaces the size only when the converted value equals -1;
            // every other value, zero included, is formatted.
            _freeSpace = freespace == -1 ? ixleVanCommonStrings.NA : string.Format("{0:00.00} GB {1}", freespace, ixleVanCommonStrings.free);
            _totalSpace = totalspace == -1 ? ixleVanCommonStrings.NA : string.Format("{0:00.00} GB {1}", totalspace, ixleVanCommonStrings.total);
            _origDto = dataStoredto;
        }

        [ColumnHeader("DatastoreName", 1)]
        public string DatastoreName
        {
            get { return _datastoreName; }
        }

        [ColumnHeader("FreeSpace", 2)]
        public string FreeSpace
        {
            get { return _freeSpace; }
        }

        [ColumnHeader("TotalSpace", 3)]
        public string TotalSpace
        {
            get { return _totalSpace; }
        }

        /// <summary>
        /// Holds the gigabyte figure computed in the constructor, not kilobytes; the comparer reads
        /// it through the grid cell of the same name.
        /// </summary>
        public double FreeSpaceInKB
        {
            get;
            set;
        }

        public double CapacityInKB
        {
            get;
            set;
        }

        public DatastoreDTO DataStoresDto
        {
            get { return _origDto; }
        }

        #region Hiding elements

        [ColumnHeader("Uuid", 0)]
        internal string Uuid
        {
            get { return _uuid; }
        }

        #endregion
    }

    public class DatastoreEntityFreeSpaceRowComparer : IComparer
    {
        #region IComparer Members

        /// <summary>
        /// Both arguments must be UltraGridCell instances whose rows carry FreeSpaceInKB and
        /// CapacityInKB cells holding boxed doubles, or the casts throw. A cell in the FreeSpace
        /// column sorts by free space and a cell in any other column sorts by capacity. With this,
        /// 100 GB orders after 50 GB even though the text "100.00 GB" sorts before "50.00 GB".
        /// </summary>
        public int Compare(object x, object y)
        {
            UltraGridCell datastoreEntityRowOne = (UltraGridCell)x;
            UltraGridCell datastoreEntityRowTwo = (UltraGridCell)y;

            if (datastoreEntityRowOne.Column.Key == "FreeSpace")
            {
                double freSpaceRowOne = (double) datastoreEntityRowOne.Row.Cells["FreeSpaceInKB"].Value;
                return freSpaceRowOne.CompareTo((double) datastoreEntityRowTwo.Row.Cells["FreeSpaceInKB"].Value);
            }
            else
            {
                double totalSpaceRowOne = (double) datastoreEntityRowOne.Row.Cells["CapacityInKB"].Value;
                return totalSpaceRowOne.CompareTo((double) datastoreEntityRowTwo.Row.Cells["CapacityInKB"].Value);
            }
        }

        #endregion
    }
}
