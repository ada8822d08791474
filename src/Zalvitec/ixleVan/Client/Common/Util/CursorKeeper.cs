using System;
using System.Windows.Forms;

namespace Zalvitec.ixleVan.Client.Common.Util
{
    /// <summary>
    /// Shows a cursor while it lives (using block) and puts the previous cursor back when disposed.
    /// </summary>
    public sealed class CursorKeeper : IDisposable
    {
        private readonly Cursor _previous;

        public CursorKeeper(Cursor cursor)
        {
            _previous = Cursor.Current;
            Cursor.Current = cursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previous;
        }
    }
}
