/*
 * Carries the moved column and its earlier visible index to ColumnMoved handlers.
 */
using System;

namespace Infragistics.Web.UI.GridControls
{
    public class ColumnMovingEventArgs : EventArgs
    {
        ControlDataField _column;
        /// <summary>
        /// ColumnMoving.OnAction passes the client's OriginalIndex here, before the column's
        /// VisibleIndex is changed.
        /// </summary>
        int _previousVisibleIndex;

        /// <param name="column"></param>
        /// <param name="previousVisibleIndex"></param>
        public ColumnMovingEventArgs(ControlDataField column, int previousVisibleIndex)
        {
            _column = column;
            _previousVisibleIndex = previousVisibleIndex;
        }

        public ControlDataField Column
        {
            get { return _column; }
        }

        public int PreviousVisibleIndex
        {
            get { return _previousVisibleIndex; }
        }
    }
}
