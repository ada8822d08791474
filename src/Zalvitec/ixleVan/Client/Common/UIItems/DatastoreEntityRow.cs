/*
 * Turns a DatastoreDTO into a grid row. The constructor converts the KB sizes to GB, builds the
 * free and total display strings, and keeps the UUID and the DTO. ColumnHeader attributes give the
 * three text columns and their order. DatastoreEntityFreeSpaceRowComparer sorts those columns by
 * the stored numbers instead of the formatted text.
 */
using ColumnHeader = Zalvitec.Windows.Forms.Controls.ColumnHeaderAttribute;
using Zalvitec.ixleVan.Facade.DTO;

using Zalvitec.ixleVan.Localization.Properties;
using System.Windows.Forms;

namespace Zalvitec.ixleVan.Client.Common.UIItems
{
	public class DatastoreEntityRow
	{
		#region Private Variables
		readonly string _datastoreName = string.Empty;
		readonly string _freeSpace = string.Empty;
		readonly string _totalSpace = string.Empty;
		readonly string _uuid = string.Empty;
		readonly DatastoreDTO _origDto = new DatastoreDTO();
		#endregion

		#region Constructor
		public DatastoreEntityRow( DatastoreDTO dataStoredto )
		{
			// Dividing by 1024 twice converts KB to GB; for example, 52428800 KB gives 50.0.
			// FreeSpaceInKB and CapacityInKB receive these GB values.
			double freeSpace = dataStoredto.FreeSpaceInKB / 1024.0 / 1024.0;
			double capacity = dataStoredto.CapacityInKB / 1024.0 / 1024.0;

			FreeSpaceInKB = freeSpace;
			CapacityInKB = capacity;

			_uuid = dataStoredto.UUID;
			_datastoreName = dataStoredto.Name;
			// A converted value of exactly -1 shows the localized NA text. Otherwise the "00.00"
			// format pads the number to two integer digits, so 5.5 becomes "05.50 GB" followed by
			// the localized word.
			_freeSpace = freeSpace == -1
				// Localizable string below
				// ReSharper disable LocalizableElement
				? ixleVanCommonStrings.NA
				: string.Format( "{0:00.00} GB {1}", freeSpace, ixleVanCommonStrings.free );
			// ReSharper restore LocalizableElement

			_totalSpace = capacity == -1
				// Localizable string below
				// ReSharper disable LocalizableElement
				? ixleVanCommonStrings.NA
				: string.Format( "{0:00.00} GB {1}", capacity, ixleVanCommonStrings.total );
			// ReSharper restore LocalizableElement

			_origDto = dataStoredto;
		}

		#endregion

		#region Public Properties
        #pragma warning disable 618
		/// <summary>
		/// Column name and display order 1 to 3; warning 618, use of an obsolete member, is
		/// suppressed only around each attribute.
		/// </summary>
		[ColumnHeader( "DatastoreName", 1 )]
        #pragma warning restore 618
		public string DatastoreName
		{
			get { return _datastoreName; }
		}

        #pragma warning disable 618
		[ColumnHeader( "FreeSpace", 2 )]
        #pragma warning restore 618
		public string FreeSpace
		{
			get { return _freeSpace; }
		}

        #pragma warning disable 618
        [ColumnHeader("TotalSpace", 3)]
        #pragma warning restore 618
		public string TotalSpace
		{
			get { return _totalSpace; }
		}
		/// <summary>
		/// Numeric GB value kept for the comparer to read by column key.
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

		public string Uuid
		{
			get { return _uuid; }
		}

		#endregion
	}

    /// <summary>
    /// Comparer used for sorting datastore entities in a grid
    /// </summary>
    public class DatastoreEntityFreeSpaceRowComparer : System.Collections.IComparer
    {
        #region IComparer Members

        /// <summary>
        /// Both arguments must be UltraGridCell objects. A cell in the "FreeSpace" column compares
        /// the rows' FreeSpaceInKB values; every other column compares CapacityInKB. The unboxing
        /// throws if the cell value is not a double.
        /// </summary>
        public int Compare(object x, object y)
        {
            Infragistics.Win.UltraWinGrid.UltraGridCell cellX = (Infragistics.Win.UltraWinGrid.UltraGridCell) x;
            Infragistics.Win.UltraWinGrid.UltraGridCell cellY = (Infragistics.Win.UltraWinGrid.UltraGridCell) y;

            if(cellX.Column.Key == "FreeSpace")
            {
                double xFreeSpace = (double) cellX.Row.Cells["FreeSpaceInKB"].Value;
                double yFreeSpace = (double) cellY.Row.Cells["FreeSpaceInKB"].Value;
                return xFreeSpace.CompareTo( yFreeSpace );
            }
            else
            {
                double xCapacity = (double) cellX.Row.Cells["CapacityInKB"].Value;
                double yCapacity = (double) cellY.Row.Cells["CapacityInKB"].Value;
                return xCapacity.CompareTo( yCapacity );
            }
        }

        #endregion
    }
}
