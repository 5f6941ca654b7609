/*
 * Returns one page of the source items, bounded by the select arguments' StartRowIndex and
 * MaximumRows. A restart skips StartRowIndex items, then each step wraps the next item until
 * MaximumRows records have been returned. A MaximumRows of 0 or less means no limit, and skipping
 * happens only when both values are positive. Example: start 20 and maximum 10 skip 20 items and
 * return items 20 to 29.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Web.UI.Framework.Data
{
    public class PageableRecordsCollection : DataRecordCollection
    {
        public PageableRecordsCollection(DataSourceAdapter adapter)
            : base(adapter)
        {
        }
        /// <summary>
        /// Source position of the next item to read, counting the skipped items.
        /// </summary>
        private int currentIndex;
        public override DataRecord GetNextRecord(DataRecord record, bool useSumEnum)
        {
            // Unlike the base class, this always uses the original enumerator, even when a summary
            // pass asks for the summary enumerator.
            IEnumerator enumerator = GetOriginalEnumerator();
            if (enumerator == null) return null;
            if (record == null)
            {
                try
                {
                    enumerator.Reset();
                }
                catch (NotSupportedException)
                {
                }
                catch (NotImplementedException)
                {
                }

                currentIndex = 0;
                if (SelectArguments.MaximumRows > 0 && SelectArguments.StartRowIndex > 0)
                {
                    currentIndex = SelectArguments.StartRowIndex;
                    int remaining = currentIndex;
                    while (--remaining >= 0)
                    {
                        if (!enumerator.MoveNext())
                            break;
                    }
                }
            }
            else
            {
                if (Current != record) return null;
            }
            if (SelectArguments.MaximumRows > 0 && (currentIndex - SelectArguments.StartRowIndex) >= SelectArguments.MaximumRows)
                return null;
            if (enumerator.MoveNext())
            {
                currentIndex++;
                // Every item is wrapped anew, even one that is already a DataRecord, and no
                // summaries are gathered here.
                return Current = new DataRecord(this, enumerator.Current);
            }
            return null; 
        }

    }
}
