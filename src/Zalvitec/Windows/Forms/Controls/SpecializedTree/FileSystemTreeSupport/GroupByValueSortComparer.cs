using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinListView;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>Orders the groups of the file list by the value kept in their Tag (e.g. the age or size class).</summary>
    public class GroupByValueSortComparer : IComparer, IComparer<UltraListViewGroup>
    {
        public int Compare(UltraListViewGroup x, UltraListViewGroup y)
        {
            return Compare((object)x, (object)y);
        }

        public int Compare(object x, object y)
        {
            object first = x is UltraListViewGroup ? ((UltraListViewGroup)x).Tag : x;
            object second = y is UltraListViewGroup ? ((UltraListViewGroup)y).Tag : y;
            if (first == null && second == null) return 0;
            if (first == null) return -1;
            if (second == null) return 1;
            if (first.GetType() == second.GetType() && first is IComparable)
                return ((IComparable)first).CompareTo(second);
            return string.Compare(first.ToString(), second.ToString(), StringComparison.CurrentCulture);
        }
    }
}
