/*
 * Orders UltraListView items for one column, putting every directory-tagged item before every
 * file-tagged item and otherwise comparing the column's values. The column given to the
 * constructor decides whether an item's own value or its sub-item value for that column is read.
 */
using System;
using System.Collections;
using System.IO;
using Infragistics.Win.UltraWinListView;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
  public class FileSystemSortComparer : IComparer
  {
    private readonly UltraListViewColumnBase column;
    public FileSystemSortComparer (UltraListViewColumnBase column)
    {
      this.column = column;
    }
    int IComparer.Compare (object x, object y)
    {
      UltraListViewItem firstItem = x as UltraListViewItem;
      UltraListViewItem secondItem = y as UltraListViewItem;
      // Identical references, including two non-items, compare equal, and a non-item sorts after
      // any item.
      if (firstItem == secondItem) return 0;
      if (firstItem == null) return 1;
      if (secondItem == null) return -1;

      if (firstItem.Tag is DirectoryInfo && secondItem.Tag is FileInfo)
        return -1;
      if (firstItem.Tag is FileInfo && secondItem.Tag is DirectoryInfo)
        return 1;

      int returnValue = 0;
      UltraListViewMainColumn mainColumn = column as UltraListViewMainColumn;
      UltraListViewSubItemColumn subItemColumn = column as UltraListViewSubItemColumn;
      // Any column other than the main column is looked up as a sub-item column.
      object firstValue = mainColumn != null ? firstItem.Value : firstItem.SubItems [subItemColumn].Value;
      object secondValue = mainColumn != null ? secondItem.Value : secondItem.SubItems [subItemColumn].Value;
      // A null value sorts before a non-null one, and values that are not both IComparable compare
      // as equal.
      if (firstValue == null && secondValue == null) returnValue = 0;
      else if (firstValue == null) returnValue = -1;
      else if (secondValue == null) returnValue = 1;
      else if (firstValue is IComparable && secondValue is IComparable)
      {
        IComparable comparableFirstValue = firstValue as IComparable;
        IComparable comparableSecondValue = secondValue as IComparable;
        returnValue = comparableFirstValue.CompareTo (comparableSecondValue);
      }
      return returnValue;
    }
  }
}
