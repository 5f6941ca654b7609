/*
 * Keeps DataRecord objects in an ArrayList for order and index access, and in a Hashtable keyed by
 * each record's DataKey for key lookup. The record-taking add, insert and remove members, the two
 * indexer setters and Clear update both stores, while records with a null DataKey live only in the
 * list. Generic enumeration uses one shared enumerator that walks the list by index; the
 * non-generic GetEnumerator returns the owner collection's enumerator instead. Sort uses
 * ArrayList.Sort, which relies on the records' own IComparable.
 */
using System;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework.Data
{
	#region SortableRecordsList

	internal class SortableRecordsList : IList<DataRecord>, ICollection<DataRecord>, IEnumerable<DataRecord>, IDictionary<object[], DataRecord>, ICollection<KeyValuePair<object[], DataRecord>>, IEnumerable<KeyValuePair<object[], DataRecord>>
	{
		private class SortableRecordsEnumerator : IEnumerator<DataRecord>, IDisposable, IEnumerator
		{
			private SortableRecordsList owner;

			private DataRecord current;

			/// <summary>
			/// -1 means before the first record, and MoveNext pre-increments. With Count 3 it reads
			/// indexes 0, 1 and 2; the fourth call fails because 2 &lt; 2 is false.
			/// </summary>
			private int index = -1;

			public object Current
			{
				get
				{
					return this.current;
				}
			}

			DataRecord IEnumerator<DataRecord>.Current
			{
				get
				{
					return this.current;
				}
			}

			public SortableRecordsEnumerator(SortableRecordsList owner)
			{
				this.owner = owner;
			}

			public bool MoveNext()
			{
				if (this.index < this.owner.Count - 1)
				{
					this.current = this.owner[++this.index];
					return true;
				}
				return false;
			}

			public void Reset()
			{
				this.index = -1;
				this.current = null;
			}

			public void Dispose()
			{
			}
		}

		private SortableRecordsCollection owner;

		/// <summary>
		/// One enumerator instance is shared and GetEnumerator hands it out where it stands, so the
		/// owner collection walks it one record per GetNextRecord call and resets it itself.
		/// </summary>
		private SortableRecordsList.SortableRecordsEnumerator enumerator;

		/// <summary>
		/// Arrays do not override Equals, so the Hashtable compares object[] keys by reference. A
		/// lookup finds a record only with the same array instance it was stored under.
		/// </summary>
		private Hashtable _recordsByKey = new Hashtable();

		private ArrayList _arrayList = new ArrayList();

		public SortableRecordsCollection Owner
		{
			get
			{
				return this.owner;
			}
		}

		public int Count
		{
			get
			{
				return this._arrayList.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public DataRecord this[int index]
		{
			get
			{
				return this._arrayList[index] as DataRecord;
			}
			set
			{
				// The old record's key is removed before the new one is added, so a replacement
				// under the same key array does not hit Hashtable.Add's duplicate-key exception.
				object[] dataKey = this[index].DataKey;
				if (dataKey != null)
				{
					this._recordsByKey.Remove(dataKey);
				}
				this._arrayList[index] = value;
				dataKey = value.DataKey;
				if (dataKey != null)
				{
					this._recordsByKey.Add(dataKey, value);
				}
			}
		}

		public DataRecord this[object[] key]
		{
			get
			{
				return this._recordsByKey[key] as DataRecord;
			}
			set
			{
				// Puts the new record at the position of the one stored under key. A key with no
				// record gives index -1, and the list assignment then throws.
				int index = this._arrayList.IndexOf(this._recordsByKey[key]);
				this._recordsByKey[key] = value;
				this._arrayList[index] = value;
			}
		}

		public ICollection<object[]> Keys
		{
			get
			{
				return null;
			}
		}

		public ICollection<DataRecord> Values
		{
			get
			{
				return null;
			}
		}

		public SortableRecordsList(SortableRecordsCollection owner)
		{
			this.owner = owner;
		}

		public void Sort()
		{
			// Sorts only when the owner's SortedRecords is non-null.
			if (this.Owner.SortedRecords != null)
			{
				this._arrayList.Sort();
			}
		}

		public int IndexOf(DataRecord item)
		{
			return this._arrayList.IndexOf(item);
		}

		public void Insert(int index, DataRecord item)
		{
			this._arrayList.Insert(index, item);
			if (item.DataKey != null)
			{
				// Hashtable.Add throws on a key already present, so two records sharing one key
				// array cannot both be inserted.
				this._recordsByKey.Add(item.DataKey, item);
			}
		}

		public void RemoveAt(int index)
		{
			if (this[index].DataKey != null)
			{
				this._recordsByKey.Remove(this[index].DataKey);
			}
			this._arrayList.RemoveAt(index);
		}

		public void Add(DataRecord item)
		{
			this._arrayList.Add(item);
			if (item.DataKey != null)
			{
				this._recordsByKey.Add(item.DataKey, item);
			}
		}

		public void Clear()
		{
			this._arrayList.Clear();
			this._recordsByKey.Clear();
		}

		public bool Contains(DataRecord item)
		{
			// Membership is checked by key alone, so a keyless record counts as absent even when
			// it is in the list.
			return item.DataKey != null && this._recordsByKey.Contains(item.DataKey);
		}

		public void CopyTo(DataRecord[] array, int arrayIndex)
		{
		}

		public bool Remove(DataRecord item)
		{
			this._arrayList.Remove(item);
			if (item.DataKey != null)
			{
				this._recordsByKey.Remove(item.DataKey);
			}
			return true;
		}

		public IEnumerator<DataRecord> GetEnumerator()
		{
			if (this.enumerator == null)
			{
				this.enumerator = new SortableRecordsList.SortableRecordsEnumerator(this);
			}
			return this.enumerator;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.Owner.GetEnumerator();
		}

		public void Add(object[] key, DataRecord value)
		{
		}

		public bool ContainsKey(object[] key)
		{
			return this._recordsByKey.ContainsKey(key);
		}

		public bool Remove(object[] key)
		{
			// The record is fetched before its key entry is dropped, so it can still be found and
			// removed from the list.
			DataRecord record = this[key];
			if (key != null)
			{
				this._recordsByKey.Remove(key);
			}
			this._arrayList.Remove(record);
			return true;
		}

		public bool TryGetValue(object[] key, out DataRecord value)
		{
			value = null;
			return false;
		}

		public void Add(KeyValuePair<object[], DataRecord> item)
		{
		}

		public bool Contains(KeyValuePair<object[], DataRecord> item)
		{
			return false;
		}

		public void CopyTo(KeyValuePair<object[], DataRecord>[] array, int arrayIndex)
		{
		}

		public bool Remove(KeyValuePair<object[], DataRecord> item)
		{
			return false;
		}

		IEnumerator<KeyValuePair<object[], DataRecord>> IEnumerable<KeyValuePair<object[], DataRecord>>.GetEnumerator()
		{
			return null;
		}
	}

	#endregion
}
