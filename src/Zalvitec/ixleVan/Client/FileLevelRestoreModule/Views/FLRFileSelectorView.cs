using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views
{
    /// <summary>
    /// The rest of the file-level restore window: the restore status grid's tool tips.
    /// </summary>
    public partial class FLRFileSelectorView
    {
        /// <summary>
        /// Shows a cell's whole text as a tool tip when the mouse is over it.
        /// </summary>
        private void GridRestoreStatusMouseEnter(object sender, UIElementEventArgs e)
        {
            CellUIElement cellElement = e.Element as CellUIElement;
            if (cellElement != null && !string.IsNullOrEmpty(cellElement.Cell.Text.Trim()))
            {
                UltraToolTipInfo tipInfo = new UltraToolTipInfo(cellElement.Cell.Text, ToolTipImage.Info, string.Empty, DefaultableBoolean.True);
                toolTipManager1.SetUltraToolTip(gridRestoreStatus, tipInfo);
                toolTipManager1.ShowToolTip(gridRestoreStatus);
            }
        }
    }
}
