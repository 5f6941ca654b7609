/*
 * Pages through the adapter's source records while applying the adapter's FilterRecord, so only
 * records for which CompareTo returns 0 are returned or counted toward the page offset.
 * GetNextRecord is called first with null, which restarts and skips StartRowIndex matching
 * records, and then with the record it last returned. It stops after MaximumRows unless
 * summarization or a filterable collection needs every record. Along the way it feeds records to
 * CalculateSummaries and, when required, records each field's distinct values in UniqueDataValues.
 * Count and TotalRecordCount cache the filtered and unfiltered counts of one full pass.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Web.UI.Framework.Data
{
	public class FilterableRecordsCollection : PageableRecordsCollection
	{
		/// <summary>
		/// The page position starts at StartRowIndex and rises by one per returned record.
		/// </summary>
		private int currentIndex = 0;
		// Unique field values
		private Dictionary<string, List<object>> _uniqueDataValues;

		/// <summary>
		/// -1 means not yet counted. ResetCount clears only _count, so _totalRecordCount keeps its
		/// last value.
		/// </summary>
		private int _count = -1;
		private int _totalRecordCount = -1;

		// process only records which satisfy filters' conditions
		private bool _summariesFilter = true;

		public FilterableRecordsCollection(DataSourceAdapter adapter)
			: base(adapter)
		{
			_uniqueDataValues = new Dictionary<string, List<object>>();
		}

		public override int Count
		{
			get
			{
				// With no filter, a known base count is returned as is, and neither cached field
				// is filled.
				if (OwnerAdapter.FilterRecord == null && base.Count != -1)
				{
					return base.Count;
				}

				if (_count == -1)
				{
					int count = 0;
					_totalRecordCount = 0;
					IEnumerator keys = GetOriginalEnumerator();
					try
					{
						// IEnumerator.Reset may throw NotSupportedException. That exception and
						// NotImplementedException are ignored, and counting continues from the
						// enumerator's current position.
						keys.Reset();
					}
					catch (NotSupportedException)
					{
					}
					catch (NotImplementedException)
					{
					}
					while (keys.MoveNext())
					{
						DataRecord record = new DataRecord(this, keys.Current);

						// One pass fills both counts: 10 source records with 4 matches give _count
						// 4 and _totalRecordCount 10.
						if (OwnerAdapter.FilterRecord == null || OwnerAdapter.FilterRecord.CompareTo(record) == 0)
						{
							count++;
						}
						_totalRecordCount++;
					}
					_count = count;
				}
				return _count;
			}
		}

		/// <summary>
		/// With reset, the dictionary is replaced. Then, if the adapter requires a filterable
		/// collection, the collection is walked through GetNextRecord from null until it returns
		/// null, so SaveUniqueDataValues sees the records. Without reset the walk runs only when
		/// there are no summaries.
		/// </summary>
		public void EnsureUniqueDataValues(bool reset)
		{
			// reset unique data values. It is requered when the collection is resorted or filtered.
			if (reset)
			{
				_uniqueDataValues = new Dictionary<string, List<object>>();
			}

			if (!HasSummaries || reset)
			{
				if (OwnerAdapter.RequireFilterableCollection)
				{
					DataRecord record = null;
					do
					{
						record = this.GetNextRecord(record);
					} while (record != null);
				}
			}
		}

		public Dictionary<string, List<object>> UniqueDataValues
		{
			get
			{
				return _uniqueDataValues;
			}
		}

		public int TotalRecordCount
		{
			get
			{
				// Reading Count fills _totalRecordCount as a side effect. When Count is answered
				// by the base count, it stays -1.
				if (_totalRecordCount == -1)
				{
					int totalCount = Count;
				}

				return _totalRecordCount;
			}
		}


		/// <summary>
		/// Enables summaries calculation. Default value is true;
		/// </summary>
		public bool EnableSummariesFilter
		{
			get
			{
				return _summariesFilter;
			}
			set
			{
				_summariesFilter = value;
			}
		}

		public void ResetCount()
		{
			_count = -1;
		}

		/// <summary>
		/// Adds each field value to that field's distinct list. DBNull is stored as null. Unless
		/// the owning data source is case sensitive (taken as false if any link in that chain is
		/// null), strings are lower-cased so "A" and "a" count once.
		/// </summary>
		protected void SaveUniqueDataValues(DataRecord record)
		{
			string[] fields = record.GetFieldNames();
			bool isCaseSensitive = this.OwnerAdapter != null && this.OwnerAdapter.OwnerView != null && this.OwnerAdapter.OwnerView.OwnerDataSource != null ? this.OwnerAdapter.OwnerView.OwnerDataSource.CaseSensitive : false;

			foreach (string field in fields)
			{
				object val = record.GetValue(field);
				if (val == DBNull.Value) { val = null; }
				if (!isCaseSensitive && val is string)
					val = ((string)val).ToLower();
				if (!_uniqueDataValues.ContainsKey(field))
				{
					_uniqueDataValues.Add(field, new List<object>());
					_uniqueDataValues[field].Add(val);
				}
				else
				{
					if (!_uniqueDataValues[field].Contains(val))
						_uniqueDataValues[field].Add(val);
				}
			}
		}

		public override DataRecord GetNextRecord(DataRecord record, bool useSumEnum)
		{
			// useSumEnum reads from GetSumEnumerator instead of the original enumerator, and a
			// null enumerator ends the walk.
			IEnumerator keys = useSumEnum ? GetSumEnumerator() : GetOriginalEnumerator();

			if (keys == null)
			{
				return null;
			}
			
			// A null record restarts: reset, set currentIndex to StartRowIndex, then consume that
			// many matching records before the page begins.
			if (record == null)
			{
				try
				{
					keys.Reset();
				}
				catch (NotSupportedException)
				{
				}
				catch (NotImplementedException)
				{
				}
				currentIndex = SelectArguments.StartRowIndex;
				// skip records till StartRowIndex

				if (SelectArguments.StartRowIndex > 0)
				{
					int currentSkip = currentIndex;
					// enumerate records till filter matches
					while (currentSkip > 0 && keys.MoveNext())
					{
						// A record is built only when something consumes it; otherwise Current is
						// not updated and the skipped row is only counted.
						if (OwnerAdapter.FilterRecord != null ||
							OwnerAdapter.EnableDataSummarization || HasSummaries || OwnerAdapter.RequireFilterableCollection)
							this.Current = new DataRecord(this, keys.Current);
						else
						{
							currentSkip--;
							continue;
						}
						
						if (this.Current != null)
						{
							// if filter does not exist then increase rows counter
							if (OwnerAdapter.FilterRecord == null ||
							OwnerAdapter.FilterRecord.CompareTo(this.Current) == 0)
							{
								// Only filter matches count toward the skip, so StartRowIndex
								// counts filtered rows. Rejected rows still reach summaries when
								// EnableSummariesFilter is false.
								currentSkip--;
								CalculateSummaries(this.Current);
							}
							else if (!EnableSummariesFilter)
							{
								CalculateSummaries(this.Current);
							}
							if (OwnerAdapter.RequireFilterableCollection)
							{
								SaveUniqueDataValues(this.Current);
							}
						}
					}
				}
			}
			else if (this.Current != record)
			{
				// A record other than the last one returned ends the walk.
				return null;
			}

			// Page full: StartRowIndex 20 with MaximumRows 10 stops once currentIndex reaches 30.
			// The check is skipped when summarization or a filterable collection needs every
			// record. If summaries exist, the remaining records are still read to complete them.
			if (!OwnerAdapter.EnableDataSummarization && !OwnerAdapter.RequireFilterableCollection && SelectArguments.MaximumRows > 0 &&
				currentIndex - SelectArguments.StartRowIndex >= SelectArguments.MaximumRows)
			{
				if (HasSummaries)
				{
					while (keys.MoveNext())
					{
						this.Current = new DataRecord(this, keys.Current);
						if (OwnerAdapter.FilterRecord == null || OwnerAdapter.FilterRecord.CompareTo(this.Current) == 0 ||
							!EnableSummariesFilter)
						{
							CalculateSummaries(this.Current);
						}
						if (OwnerAdapter.RequireFilterableCollection)
						{
							SaveUniqueDataValues(this.Current);
						}
					}
				}
				return null;
			}

			// Advances to the next match. Every visited record updates unique values, and rejected
			// ones feed summaries only when EnableSummariesFilter is false.
			if (keys.MoveNext())
			{
				bool movenext = true;
				while (movenext)
				{
					this.Current = new DataRecord(this, keys.Current);
					if (OwnerAdapter.RequireFilterableCollection)
					{
						SaveUniqueDataValues(this.Current);
					}

					if (OwnerAdapter.FilterRecord == null ||
						OwnerAdapter.FilterRecord.CompareTo(this.Current) == 0)
					{
						CalculateSummaries(this.Current);
						break;
					}
					else
					{
						if (!EnableSummariesFilter)
						{
							CalculateSummaries(this.Current);
						}
						movenext = keys.MoveNext();
					}
				}
				// filter
				if (movenext)
				{
					// movenext is still true only when the loop broke on a match. Running out of
					// records returns null.
					currentIndex++;
					return Current;
				}
			}
			return null;
		}
	}
}
