/*
 * Holds the records of one data source adapter as a forward-only sequence built from an underlying
 * enumerator, with optional running summaries and a view-state round trip. GetNextRecord is the
 * single step that advances the source enumerator, wraps each item in a DataRecord and, when
 * summarization is on, feeds its fields into the Summaries table. DataRecordsEnumerator and
 * EnsureSummaries both walk the data through it and share the one Current cursor, so only one walk
 * can make progress at a time. On save, each record's state, the select arguments and the
 * summaries are stored. On load, the records are rebuilt into InnerList, which then becomes the
 * source enumerator and supports key lookup, add and remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;

namespace Infragistics.Web.UI.Framework.Data {
 
	public class DataRecordCollection : IEnumerable<DataRecord>, IEnumerable, IStateManager
	{
        public DataRecordCollection(DataSourceAdapter owner)
        {
            this.owner = owner; 
        }
        private DataSourceAdapter owner;
        public DataSourceAdapter OwnerAdapter
        {
            get
            {
                return owner;
            }
        }
        /// <summary>
        /// Created only by LoadViewState; until then it is null, and the key lookup, add and remove
        /// helpers find nothing and change nothing.
        /// </summary>
        private List<DataRecord> _innerList;
        internal List<DataRecord> InnerList
        {
            get
            {
                return _innerList;
            }
        }

        /// <summary>
        /// Finds the position of the first record whose DataKey matches. An object[] key must match
        /// element by element and have the same length, so {5, "A"} matches only two-field keys;
        /// any other key matches only single-field keys. An InvalidCastException from a comparison
        /// ends the whole search with -1 instead of trying later records.
        /// </summary>
        private int InnerKeyIndex(object key)
        {
            if (InnerList == null) return -1;
            int index = -1;
            foreach (DataRecord record in InnerList)
            {
                index++; 
                // DataKey is recomputed from the record's field values on each read, so the lookup
                // sees the record's current key.
                object[] innerKey = record.DataKey;

                if (key is object[])
                {
                    object[] testInnerKey = (object[])key;

                    if (innerKey == null || innerKey.Length != testInnerKey.Length)
                        continue;
                    int i = 0;
                    for (; i < innerKey.Length; i++)
                    {
                        try
                        {
                            if (DataBot.Compare(innerKey[i], testInnerKey[i]) != 0)
                                break;
                        }
                        catch (InvalidCastException)
                        {
                            return -1;
                        }
                    }
                    // The loop reaches the full length only when every element compared equal.
                    if (i != innerKey.Length)
                        continue;
                    else
                        return index;
                }
                else if (innerKey != null && innerKey.Length == 1)
                {
                    try
                    {
                        if (DataBot.Compare(innerKey[0], key) == 0)
                            return index;
                    }
                    catch (InvalidCastException)
                    {
                        return -1;
                    }
                }
            }
            return -1;
        }

        // Some places in the grid rely on
        // the internals when looking-up a record here from its key
        internal DataRecord FromKeyInner(object key)
        {
            if (InnerList == null) return null;
            int index = InnerKeyIndex(key);
            if (index >= 0)
            {
                return InnerList[index];
            }
            return null;
        }
        /// <summary>
        /// The new record starts with no data item and no bag; when tracking, TrackViewState gives
        /// it an empty bag, so later SetValue calls land there.
        /// </summary>
        internal DataRecord AddNewInner()
        {
            if (InnerList == null) return null;
            DataRecord record = new DataRecord(this);

            if (((IStateManager)this).IsTrackingViewState)
                ((IStateManager)record).TrackViewState();

            InnerList.Add(record);
            return record;
        }

        internal void RemoveInner(object key)
        {
            int index = InnerKeyIndex(key);
            if (index >= 0)
            {
                InnerList.RemoveAt(index);
            }
        }
        /// <summary>
        /// Reports the select arguments' TotalRowCount rather than the number of records held or
        /// enumerated, so SelectArguments must be set before this is read.
        /// </summary>
        public virtual int Count
        {
            get 
            {
                return SelectArguments.TotalRowCount;
            }
        }
        DataSourceSelectArguments selectArguments;
        public virtual DataSourceSelectArguments SelectArguments
        {
            get
            {
                return selectArguments;
            }
            set
            {
                selectArguments = value;
            }
        }

        #region Core Members
        /// <summary>
        /// The source enumerator behind the records, and an optional separate one used for summary
        /// passes.
        /// </summary>
        IEnumerator enumerator;
        IEnumerator sumEnumerator;



        /// <summary>
        /// The record last returned by GetNextRecord; callers must pass it back to advance.
        /// </summary>
        DataRecord current;
        protected DataRecord Current
        {
            get
            {
                return current;
            }
            set
            {
                current = value;
            }
        }
        public DataRecord CurrentRecord
        {
            get
            {
                return Current;
            }
        }
        public virtual IEnumerator GetOriginalEnumerator()
        {
            return enumerator; 
        }
        /// <summary>
        /// GetEnumerator hands out the DataRecordsEnumerator created here, so this must run before
        /// the collection is enumerated.
        /// </summary>
        protected internal virtual void SetOriginalEnumerator(IEnumerator enumerator)
        {
            this.enumerator = enumerator; 
            recordsEnum = new DataRecordsEnumerator(this);
        }
        public virtual IEnumerator GetSumEnumerator()
        {
            return sumEnumerator;
        }
        protected internal virtual void SetSummaryEnumerator(IEnumerator enumerator)
        {
            sumEnumerator = enumerator;
        }
        public virtual DataRecord GetNextRecord(DataRecord record)
        {
            return GetNextRecord(record, false);
        }
        /// <summary>
        /// Passing null restarts the walk by resetting the chosen enumerator. Passing anything
        /// other than the last returned record gives null, so each result must be fed back in.
        /// Items that are already DataRecords are returned as they are; other items are wrapped in
        /// a new record on every pass.
        /// </summary>
        public virtual DataRecord GetNextRecord(DataRecord record, bool useSumEnum)
        {
            
            IEnumerator enumerator = useSumEnum ? sumEnumerator : this.enumerator;
            if (enumerator == null) return null;
            if (record ==null)
            {
                try
                {
                    // Sources that cannot reset are left where they are, and the walk continues
                    // from their current position.
                    enumerator.Reset();
                }
                catch (NotSupportedException)
                {
                }
                catch (NotImplementedException)
                {
                }
            }
            else
            {
                if (Current != record) return null;
            }
            if (enumerator.MoveNext())
            {
                Current = (enumerator.Current is DataRecord) ? (DataRecord)enumerator.Current : new DataRecord(this, enumerator.Current);
                // Values are fed on every walk that passes through here, but NewSummaryValue
                // ignores them once EnsureSummaries has marked the totals as calculated.
                if (summariesOn) CalculateSummaries(Current);
                return Current;
            }
            return null;
        }
        #endregion

        #region Data Summarization

        

        /// <summary>
        /// Keys inside each field's own summary table.
        /// </summary>
        private const string _countKey = "Count";
        private const string _sumKey = "Sum";
        private const string _minKey = "Min";
        private const string _maxKey = "Max";
        protected bool HasSummaries
        {
            get
            {
                return _summaries != null; 
            }
        }
        /// <summary>
        /// Maps each summary field name to its own Hashtable of Count, Sum, Min and Max, created on
        /// first read.
        /// </summary>
        protected Hashtable Summaries
        {
            get
            {
                if (_summaries == null)
                    _summaries = new Hashtable();
                return _summaries; 
            }
        }
        public bool IsSummaryField(string fieldName)
        {
            return HasSummaries && Summaries.ContainsKey(fieldName);
        }
        /// <summary>
        /// Registers the field with an empty table; values are collected only while summariesOn is
        /// set, which this class sets only in LoadViewState.
        /// </summary>
        public void AddSummaryField(string fieldName)
        {
            SummaryField(fieldName);
        }
        private Hashtable SummaryField(string fieldName)
        {
            Hashtable field = Summaries[fieldName] as Hashtable;
            if (field == null)
            {
                field = new Hashtable();
                Summaries[fieldName] = field;
            }
            return field;
        }
        /// <summary>
        /// Count includes every value, nulls too; nulls, strings, Guids and booleans stop after
        /// counting. DateTimes update only Min and Max. Anything else is converted to double: Min
        /// and Max keep the original value, while Sum is kept as a double. Example: 3, null and 5,
        /// if both numbers convert, give Count 3, Min 3, Max 5 and Sum 8.0.
        /// </summary>
        protected void NewSummaryValue(string fieldName, object value)
        {
            // if the summaries are already calculated we don't have to continue
            if (_summariesCalculated)
                return;

            Hashtable summary = SummaryField(fieldName);

            if (!summary.ContainsKey(_countKey))
                summary[_countKey] = 1;
            else
                summary[_countKey] = (int)summary[_countKey] + 1;

            // if the object is a string, Guid or bool we don't have to calculate Min, Max and Sum
            if (value == null || typeof(string).IsInstanceOfType(value) || typeof(Guid).IsInstanceOfType(value) || typeof(bool).IsInstanceOfType(value))
                return;

            // if the object is a DateTime type, we only set Min and Max and return
            if (typeof(DateTime).IsInstanceOfType(value))
            {
                if (!summary.ContainsKey(_minKey))
                {
                    summary[_minKey] = value;
                }
                else
                {
                    DateTime dtMin = (DateTime)summary[_minKey];
                    if (dtMin > (DateTime)value)
                        summary[_minKey] = value;
                }
                if (!summary.ContainsKey(_maxKey))
                {
                    summary[_maxKey] = value;
                }
                else
                {
                    DateTime dtMax = (DateTime)summary[_maxKey];
                    if (dtMax < (DateTime)value)
                        summary[_maxKey] = value;
                }
                return;
            }

            // if the object is numeric we set Min, Max and Sum
            try
            {
                // A failed conversion is swallowed by the catch below, so a value that cannot
                // become a double is counted but takes no part in Min, Max or Sum.
                double dt = DataBot.ChangeType<double>(value);
                // NaN is counted but left out of Min, Max and Sum.
                if (double.IsNaN(dt))
                    return;
                if (!summary.ContainsKey(_minKey))
                {
                    summary[_minKey] = value;
                }
                else
                {
                    double dtMin = DataBot.ChangeType<double>(summary[_minKey]);
                    if (dtMin > dt)
                        summary[_minKey] = value;
                }

                if (!summary.ContainsKey(_maxKey))
                {
                    summary[_maxKey] = value;
                }
                else
                {
                    double currMax = DataBot.ChangeType<double>(summary[_maxKey]);
                    if (currMax < dt)
                        summary[_maxKey] = value;
                }

                if (!summary.ContainsKey(_sumKey))
                {
                    summary[_sumKey] = dt;
                }
                else
                {
                    summary[_sumKey] = DataBot.ChangeType<double>(summary[_sumKey]) + dt;
                }
                
            }
            catch (Exception)
            {
            }
        }

        protected void CalculateSummaries(DataRecord record)
        {
            // Only field names that the record reports and that are also registered summary fields
            // are fed in.
            string[] names = record.GetFieldNames();
            foreach (string name in names)
            {
                if (IsSummaryField(name))
                {
                    NewSummaryValue(name, record.GetValue(name));    
                }
            }
        }
        /// <summary>
        /// _summaries holds the totals; summariesOn switches collection on in GetNextRecord;
        /// _summariesCalculated freezes the totals once a full pass has run.
        /// </summary>
        Hashtable _summaries;
        bool summariesOn;
        bool _summariesCalculated;

        /// <summary>
        /// Just calculates summaries if needed
        /// </summary>
        private void EnsureSummaries()
        {
            // avoids several unnecessary checks
            if (!HasSummaries || _summariesCalculated)
                return;

            // Every registered field's table is emptied before the pass, so values gathered during
            // earlier walks are discarded and the totals are recounted from the start.
            IEnumerator dienum = Summaries.Keys.GetEnumerator();
            bool fieldsCleared = false;
            while (dienum.MoveNext())
            {
                Hashtable summary = (Hashtable)Summaries[(string)dienum.Current];
                summary.Clear();
                fieldsCleared = true;
            }
            // if there's something to be calculated
            if (fieldsCleared)
            {
                // The null first argument resets the walk, and the summary enumerator is used when
                // one is set. This pass moves Current, so an enumeration in progress gets no
                // further records. Values are only gathered if summariesOn is set; otherwise the
                // tables stay empty and the getters return their defaults.
                DataRecord record = null;
                while ((record = GetNextRecord(record, sumEnumerator != null)) != null) ;
                // Set after the pass, so later getters reuse the totals and later walks no longer
                // add to them.
                _summariesCalculated = true;
            }
        }
        /// <summary>
        /// Throws for a field not registered with AddSummaryField; otherwise it runs the summary
        /// pass if needed and returns 0 when nothing was counted.
        /// </summary>
        public virtual int GetCount(string fieldName)
        {
            if (!IsSummaryField(fieldName))
            {
                throw new InvalidOperationException(SR.GetString("DF_InvalidSummary"));
            }
            EnsureSummaries();
            object oVal = SummaryField(fieldName)[_countKey];
            if (oVal == null) return 0;
            return (int)oVal;      
        }
        /// <summary>
        /// With no numeric values recorded, returns 0 converted to T.
        /// </summary>
        public virtual T GetSum<T>(string fieldName)
        {
            if (!IsSummaryField(fieldName))
            {
                throw new InvalidOperationException(SR.GetString("DF_InvalidSummary")); 
            }
            EnsureSummaries(); 
            object oVal = SummaryField(fieldName)[_sumKey];
            if (oVal == null) return DataBot.ChangeType<T>(0);
            return DataBot.ChangeType<T>(oVal); 
        }
        /// <summary>
        /// Divides the double sum by Count, which also counts nulls and non-numeric values, so 4,
        /// null and 6 average to 10/3 rather than 5.
        /// </summary>
        public virtual double GetAverage(string fieldName)
        {
            if (!IsSummaryField(fieldName))
            {
                throw new InvalidOperationException(SR.GetString("DF_InvalidSummary"));
            }
            EnsureSummaries();
            object oVal = SummaryField(fieldName)[_sumKey];
            if (oVal == null) return 0D;
            return (double)oVal / (double)GetCount(fieldName); 
        }
        /// <summary>
        /// Returns the stored original value converted to T, or default(T) when no value was
        /// recorded.
        /// </summary>
        public virtual T GetMin<T>(string fieldName)
        {
            if (!IsSummaryField(fieldName))
            {
                throw new InvalidOperationException(SR.GetString("DF_InvalidSummary"));
            }
            EnsureSummaries();
            object oVal = SummaryField(fieldName)[_minKey];
            if (oVal == null) return default(T);
            return DataBot.ChangeType<T>(oVal);
        }

        public virtual T GetMax<T>(string fieldName)
        {
            if (!IsSummaryField(fieldName))
            {
                throw new InvalidOperationException(SR.GetString("DF_InvalidSummary"));
            }
            EnsureSummaries();
            object oVal = SummaryField(fieldName)[_maxKey];
            if (oVal == null) return default(T);
            return DataBot.ChangeType<T>(SummaryField(fieldName)[_maxKey]); 
        }
        #endregion

        #region IEnumerable<DataRecord> Members

        /// <summary>
        /// Each call resets and returns the same DataRecordsEnumerator, so two loops over the
        /// collection share one position, and a later call restarts an earlier loop.
        /// </summary>
        public virtual IEnumerator<DataRecord> GetEnumerator()
        {
            recordsEnum.Reset(); 
            return recordsEnum;
        }
        private IEnumerator<DataRecord> recordsEnum;

        #endregion

        #region IEnumerable Members
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            recordsEnum.Reset();
            return recordsEnum; 
        }

        #endregion


        #region IStateManager Members

        bool IStateManager.IsTrackingViewState
        {
            // Tracking follows the owning adapter; this collection's own TrackViewState does
            // nothing.
            get { return OwnerAdapter != null && ((IStateManager)OwnerAdapter).IsTrackingViewState; }
        }

        void IStateManager.LoadViewState(object state)
        {
              LoadViewState(state);
        }

        object IStateManager.SaveViewState()
        {
            return SaveViewState();
        }
        /// <summary>
        /// Expects the four-slot array made by SaveViewState: slot 0 holds the per-record states,
        /// slot 1 the serialized select arguments, slot 2 the summaries table and slot 3 the
        /// summarization flag.
        /// </summary>
        public virtual void LoadViewState(object state)     
        {
            object[] st = (object[])state;
            if (st[0] != null)
            {
                ArrayList list = st[0] as ArrayList;
                _innerList = new List<DataRecord>(list.Count);

                foreach (object o in list)
                {
                    // Each record is created empty and then filled from its saved bag, so restored
                    // records have no data item and read every field from view state.
                    DataRecord record = new DataRecord(this);

                    if (((IStateManager)this).IsTrackingViewState)
                        ((IStateManager)record).TrackViewState();

                    InnerList.Add(record);
                    ((IStateManager)record).LoadViewState(o);
                }
                // The restored list becomes the source enumerator, which also replaces the
                // DataRecordsEnumerator.
                SetOriginalEnumerator(new InnerListEnumerator(InnerList));
            }
            if (st[2] != null)
            {
                // _summariesCalculated is left unchanged, so on a fresh collection the next getter
                // recomputes the totals from the restored records.
                _summaries = st[2] as Hashtable;
            }
            if(st[3] != null)
            {
                summariesOn = (bool)st[3]; 
            }
            // Slot 1 is always read, so the select arguments are replaced even when none were
            // saved.
            SelectArguments = ViewStateSerializer.DeserializeSimple(st[1]) as DataSourceSelectArguments;
        }

        /// <summary>
        /// Record states are saved only while the adapter tracks view state. Walking the collection
        /// pulls each record from the source, starts its tracking and saves it, which for records
        /// holding a data item copies their fields into the bag.
        /// </summary>
        public virtual object SaveViewState()
        {
            
            object[] state = new object[4];

            if (((IStateManager)this).IsTrackingViewState)
            {
                // Count only sets the list's starting capacity here.
                ArrayList list = new ArrayList(this.Count); 
                foreach (DataRecord rec in this)
                {
                    // process items loaded from the real enum.
                    ((IStateManager)rec).TrackViewState();
                    list.Add(((IStateManager)rec).SaveViewState());
                }
                state[0] = list; 
            }
            state[1] = ViewStateSerializer.SerializeSimple(SelectArguments);
            state[2] = HasSummaries ? Summaries : null;
            // The flag comes from the adapter, and LoadViewState turns it back into summariesOn.
            state[3] = OwnerAdapter.EnableDataSummarization; 
            return state; 
        }
        void IStateManager.TrackViewState()
        {
            
        }
        #endregion

        // Walks the restored records by position, so records added or removed later are still walked.
        private class InnerListEnumerator : IEnumerator
        {
            private readonly List<DataRecord> list;
            private int index = -1;
            public InnerListEnumerator(List<DataRecord> list)
            {
                this.list = list;
            }
            /// <summary>
            /// Valid only after MoveNext has returned true; before that the index is -1.
            /// </summary>
            public object Current
            {
                get { return list[index]; }
            }
            /// <summary>
            /// The index stops one past the end, so calls after the end keep returning false.
            /// </summary>
            public bool MoveNext()
            {
                if (index < list.Count) index++;
                return index < list.Count;
            }
            public void Reset()
            {
                index = -1;
            }
        }
    }
}
