/*
 * Moves the selected row of a grid of transport list items up or down by one place. A static
 * creator caches one up-behavior and one down-behavior, each bound to the grid it was first asked
 * for. Move reads the selected row, lets the subclass compute the target index, checks that index
 * against the grid bounds and then moves the row. Initialize clears both cached objects.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobModule.UIItems
{
    public static class TransportBehaviorCreator
    {
        private static TransportItemBehavior _moveListItemDown;
        private static TransportItemBehavior _moveListItemUp;
        private static readonly object Objlock = new object();

        #region Methods

        /// <summary>
        /// The grid argument is used only when no cached object exists, so later calls with a
        /// different grid still get the object bound to the first grid until Initialize runs.
        /// </summary>
        public static TransportItemBehavior GetMoveListItemDownObj(Grid dataGrid)
        {
            // This prevents multiple threads from 
            // simultaneously executing this method
            lock (Objlock)
            {
                if (_moveListItemDown == null)
                {
                    _moveListItemDown = new MoveListItemDown(dataGrid);
                }
                return _moveListItemDown;
            }
        }

        public static TransportItemBehavior GetMoveListItemUpObj(Grid dataGrid)
        {
            // This prevents multiple threads from 
            // simultaneously executing this method
            lock (Objlock)
            {
                if (_moveListItemUp == null)
                {
                    _moveListItemUp = new MoveListItemUp(dataGrid);
                }
                return _moveListItemUp;
            }
        }

        /// <summary>
        /// Clears both cached objects so that the next Get call builds a fresh behavior for
        /// whatever grid it is passed.
        /// </summary>
        public static void Initialize()
        {
            _moveListItemDown = null;
            _moveListItemUp = null;
        }

        #endregion Methods
    }

    public abstract class TransportItemBehavior
    {
        protected TransportItemBehavior(Grid grid)
        {
            FailoverGrid = grid;
        }

        protected object Item { get; set; }
        protected int NewIndex { get; set; }
        protected bool IsChecked { get; set; }
        protected int SelectedIndex { get; set; }

        protected Grid FailoverGrid { get; set; }

        /// <summary>
        /// Takes the first selected row, so with no selection the Rows[0] access throws and Move
        /// logs the exception instead of moving anything. The cast expects every row's ListObject
        /// to be a TransportListItem. SetItemState must run last because it computes the target
        /// from SelectedIndex.
        /// </summary>
        private void UpdateObjectState()
        {
            SelectedIndex = FailoverGrid.Selected.Rows[0].Index;
            TransportListItem failoverItem = (TransportListItem)FailoverGrid.Rows[SelectedIndex].ListObject;
            IsChecked = failoverItem.Checked;
            SetItemState();
        }

        public abstract bool ItemIsSafeToMove();
        public abstract void SetItemState();

        /// <summary>
        /// Failures are logged and not rethrown, so a caller gets no sign that the move did not
        /// happen.
        /// </summary>
        public void Move()
        {
            try
            {
                //update the state depending on command type
                UpdateObjectState();

                //tell the command to move
                if (ItemIsSafeToMove())
                {
                    FailoverGrid.Rows.Move(FailoverGrid.Rows[SelectedIndex], NewIndex);
                }
            }
            catch(Exception ex)
            {
                Logger.Get().WriteError("TIB move exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }
    }

    public class MoveListItemUp : TransportItemBehavior
    {
        public MoveListItemUp(Grid grid) : base(grid) { }

        public override bool ItemIsSafeToMove()
        {
            // With the first row selected, SelectedIndex 0 gives NewIndex -1, so the move is
            // refused.
            bool retval =
                NewIndex >= 0 &&
                SelectedIndex != -1;
            return retval;
        }

        public override void SetItemState()
        {
            NewIndex = SelectedIndex - 1;
        }
    }

    public class MoveListItemDown : TransportItemBehavior
    {
        public MoveListItemDown(Grid grid) : base(grid) { }

        public override bool ItemIsSafeToMove()
        {
            // With 5 rows and the last one selected, SelectedIndex 4 gives NewIndex 5, which is
            // above the limit of 4, so the move is refused.
            bool retval =
                NewIndex <= (FailoverGrid.Rows.Count - 1) &&
                SelectedIndex != -1;
            return retval;
        }

        public override void SetItemState()
        {
            NewIndex = SelectedIndex + 1;
        }
    }
    
    public class TransportListItem
    {
        public const string ColumnName = "Name";
        public const string ColumnChecked = "Checked";

        [ColumnHeader("", 1, 200, Infragistics.Win.HAlign.Left)]
        public string Name { get; set; }

        [ColumnHeader("", 0, 20, Infragistics.Win.HAlign.Center)]
        public bool Checked { get; set; }

        public byte TransportTypeId { get; set; }

        public int? Rank { get; set; }

        /// <summary>
        /// Returning Name makes the item show its name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
