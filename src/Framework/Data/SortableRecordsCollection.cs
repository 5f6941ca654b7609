/*
 * Returns records in sort order by loading every source record into a SortableRecordsList on the
 * first GetNextRecord call, then paging over that list instead of the source. SortedRecord holds
 * one parsed sort key, a decoded column name plus a direction, and SortExpression turns a
 * comma-separated expression into these keys. Changing the expression after the list exists marks
 * it unsorted, so the next GetNextRecord sorts again unless the adapter delays sorting. Filtering,
 * StartRowIndex skipping, summaries and unique values follow the same rules as the base
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace Infragistics.Web.UI.Framework.Data
{
	public class SortedRecord
	{
		private string _fieldName;
		private SortDirection _sortDirection;

		public SortedRecord(string fieldName, SortDirection sortDirection)
		{
			_fieldName = SQLDecodeColumnName(fieldName);
			_sortDirection = sortDirection;
		}

		/// <summary>
		/// Same unwrapping as FilterRecord: "[Name]" or "it.[Name]" becomes "Name", and "\]"
		/// becomes "]".
		/// </summary>
		public string SQLDecodeColumnName(string column)
		{
			if (column.StartsWith("[") && column.EndsWith("]"))
			{
				column = column.Substring(1, column.Length - 2);
			}
			if (column.StartsWith("it.[") && column.EndsWith("]"))
			{
				column = column.Substring(4, column.Length - 5);
			}

			column = column.Replace("\\]", "]");

			return column;
		}

		public string FieldName
		{
			get { return _fieldName; }
			// Assigned names are decoded too, so FieldName always holds the bare column name.
			set { _fieldName = SQLDecodeColumnName(value); }
		}

		public SortDirection SortDirection
		{
			get { return _sortDirection; }
			set { _sortDirection = value; }
		}
	}

	public class SortableRecordsCollection : FilterableRecordsCollection
	{
		/// <summary>
		/// Starts true and is set false when SortExpression changes after the list is loaded.
		/// </summary>
		bool _isSorted = true;
		private string _sortExpression;
		private SortableRecordsList recordsList = null;
		private SortedRecord[] _sortedRecords;
		/// <summary>
		/// This class's own page position, separate from the base class's private counter.
		/// </summary>
		private int currentIndex;

		/// <summary>
		/// Sorts the loaded list in place. Before the first GetNextRecord there is no list and
		/// nothing happens.
		/// </summary>
		public void Sort()
		{
			if (RecordsList != null)
				RecordsList.Sort();
		}

		public SortableRecordsCollection(DataSourceAdapter adapter)
			: base(adapter)
		{
		}
		public SortableRecordsCollection(DataSourceAdapter adapter, string sortExpression)
			: base(adapter)
		{
			this.SortExpression = sortExpression;
		}
		private SortableRecordsList RecordsList
		{
			get { return recordsList; }
			set { recordsList = value; }
		}

		public string SortExpression
		{
			get { return _sortExpression; }
			set
			{
				// Only a changed expression with an already loaded list forces a re-sort. The keys
				// below are rebuilt on every assignment.
				if (_sortExpression != value)
				{
					// not sorted already
					if (RecordsList != null)
					{
						_isSorted = false;
					}

				}

				_sortExpression = value;
				_sortedRecords = null;
				// parse
				if (!string.IsNullOrEmpty(_sortExpression))
				{
					string[] fields = _sortExpression.Split(new char[] { ',' });
					_sortedRecords = new SortedRecord[fields.Length];
					for (int i = 0; i < fields.Length; i++)
					{
						string field = fields[i];
						SortDirection sortDirection = SortDirection.Ascending;
						// Suffixes are matched case-sensitively and before trimming, so "Name DESC
						// " keeps "Name DESC" as its field. By contrast, "[Name] DESC, Age" gives
						// Name descending and Age ascending.
						if (field.EndsWith(" ASC"))
						{
							field = field.Substring(0, field.Length - 4);
						}
						if (field.EndsWith(" DESC"))
						{
							field = field.Substring(0, field.Length - 5);
							sortDirection = SortDirection.Descending;
						}
						field = field.Trim();

						_sortedRecords[i] = new SortedRecord(field, sortDirection);
					}

				}
			}
		}

		/// <summary>
		/// Null when the sort expression is null or empty.
		/// </summary>
		public SortedRecord[] SortedRecords
		{
			get { return _sortedRecords; }
		}
		// GetNextRecord with null parameter reset collections
		public override DataRecord GetNextRecord(DataRecord record, bool useSum)
		{
			IEnumerator keys;

			// The first call loads the whole source regardless of paging. Later calls read only
			// the list, so useSum no longer has an effect.
			if (RecordsList == null)
			{
				keys = useSum ? GetSumEnumerator() : GetOriginalEnumerator();

				if (keys == null)
				{
					return null;
				}
				RecordsList = new SortableRecordsList(this);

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
				}

				while (keys.MoveNext())
				{
					RecordsList.Add(new DataRecord(this, keys.Current));
				}

				// With DelaySort, the list keeps source order until Sort is called.
				if (this.OwnerAdapter.DelaySort == false)
				{
					RecordsList.Sort();
				}
			}
			else if (_isSorted == false && !this.OwnerAdapter.DelaySort)
			{
				// Re-sorts once after SortExpression changed.
				_isSorted = true;
				RecordsList.Sort();
			}

			IEnumerator<DataRecord> enumerator = RecordsList.GetEnumerator();

			// A null record restarts at index 0 and skips StartRowIndex matching records, as the
			// base class does.
			if (record == null)
			{
				// reset
				currentIndex = 0;
				enumerator.Reset();

				// skip records till StartRowIndex
				if (SelectArguments.StartRowIndex > 0)
				{
					currentIndex = SelectArguments.StartRowIndex;
					int currentSkip = currentIndex;
					// enumerate records till filter matches
					while (currentSkip > 0 && enumerator.MoveNext())
					{
						this.Current = enumerator.Current;
						if (OwnerAdapter.FilterRecord == null ||
							OwnerAdapter.FilterRecord.CompareTo(this.Current) == 0)
						{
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
			else if (this.Current != record)
			{
				// Unlike the base class, a stale record first runs the rest of the list through
				// summaries before returning null.
				if (HasSummaries)
				{
					// calculate summaries till end
					while (enumerator.MoveNext())
					{
						this.Current = enumerator.Current;
						if (OwnerAdapter.FilterRecord == null ||
							OwnerAdapter.FilterRecord.CompareTo(this.Current) == 0 ||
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

			// Same page limit as the base, also skipped under DelaySort. Here the remaining
			// records are not read for summaries.
			if (!OwnerAdapter.DelaySort && !OwnerAdapter.EnableDataSummarization && !OwnerAdapter.RequireFilterableCollection &&
				SelectArguments.MaximumRows > 0 &&
				currentIndex - SelectArguments.StartRowIndex >= SelectArguments.MaximumRows)
			{
				return null;
			}

			// Advances to the next filter match, with the same summary and unique-value rules as
			// the base class.
			if (enumerator.MoveNext())
			{
				bool movenext = true;
				while (movenext)
				{
					this.Current = enumerator.Current;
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
						movenext = enumerator.MoveNext();
					}
				}
				// filter
				if (movenext)
				{
					currentIndex++;
					return Current;
				}

				return null;
			}
			return null;
		}
	}
}
