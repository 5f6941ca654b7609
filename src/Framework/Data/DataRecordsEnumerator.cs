/*
 * Adapts the collection's GetNextRecord cursor to IEnumerator<DataRecord>, passing its own current
 * record back on each step and numbering records that arrive without a data source index.
 * Numbering starts at the select arguments' StartRowIndex and continues from the previous record's
 * index, so with StartRowIndex 20 the first three unnumbered records get 20, 21 and 22.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Web.UI.Framework.Data
{
    public class DataRecordsEnumerator : IEnumerator<DataRecord>
    {
        public DataRecordsEnumerator(DataRecordCollection owner)
        {
            this.owner = owner;
        }
        private DataRecordCollection owner;
        public DataRecordCollection OwnerCollection
        {
            get
            {
                return owner;
            }
        }
        private DataRecord _current;
        #region IEnumerator<DataRecord> Members

        public DataRecord Current
        {
            get { return _current; }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            get { return _current; }
        }

        /// <summary>
        /// True when another walk has moved the collection's cursor away from this enumerator's
        /// record, in which case the next MoveNext returns false.
        /// </summary>
        public bool EnumeratorNeedsReset
        {
            get
            {
                return Current != null && (Current != OwnerCollection.CurrentRecord);
            }
        }

        public bool MoveNext()
        {
            int next = -1;
            // DETERMINE DATA SOURCE INDEX
            if (Current != null)
            {
                next = Current.DataSourceIndex; 
            }
            else
            {
                next = OwnerCollection.SelectArguments.StartRowIndex - 1; 
            }

            // Passing the current record satisfies the collection's cursor check; after Reset it
            // is null, which restarts the source.
            _current = OwnerCollection.GetNextRecord(Current);
            if (Current != null && Current.DataSourceIndex == -1)
            {
                // not set by the collection: that means that 
                // the implementation does not set the DataSourceIndex and 
                // we have to do this here
                Current.DataSourceIndex = ++next;
            }
            return Current != null;
        }

        /// <summary>
        /// Clearing the record makes the next MoveNext restart both the source and the numbering.
        /// </summary>
        public void Reset()
        {
            _current = null; 
        }

        #endregion
    }
}
