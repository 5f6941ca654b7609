#region Using directives
using System;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using System.Collections.Generic;
#endregion //Using directives

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A collection of ColumnFilter objects.
	/// </summary>
	public class ColumnFilters : Infragistics.Web.UI.Framework.ObjectCollection
	{
		#region Fields

		private IBand	_band;
		private WebDataGrid _grid;


		/// <summary>
		/// When true, Add and Insert first remove any filter with the same column key, so each key
		/// appears at most once.
		/// </summary>
		private bool _ensureUniqueKey = true;

		#endregion //Fields

		#region Constructor
		/// <summary>
		/// ColumnFilters constructor.
		/// </summary>
		/// <param name="grid">Reference to the associated grid.</param>
		public ColumnFilters(WebDataGrid grid) 		{
			this._grid = grid;
		}

        /// <summary>
        /// ColumnFilters constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ensureUniqueKey"></param>
        public ColumnFilters(WebDataGrid grid, bool ensureUniqueKey)
        {
            this._grid = grid;
            this._ensureUniqueKey = ensureUniqueKey;
        }
		#endregion //Constructor

		#region Methods
		/// <summary>
		/// Invoked by the base class when a new instance of ColumnFilter object must be created.
		/// </summary>
		/// <param name="objectType">A unique identifier of the object that the collection manages.</param>
		/// <returns></returns>
		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			// Allow this, since we need it to deserialize..            
			return new ColumnFilter(this._grid);
		}

		#region Add
		/// <summary>
		/// Appends a new ColumnFilters element to the end of the collection.
		/// </summary>
		/// <param name="item">The ColumnFilters element that is to be appended to the end of the collection.</param>
		public void Add(ColumnFilter item)
		{
            // Replacing happens before the add, so the new filter ends up at the end and the old
            // one is gone.
            if (this._ensureUniqueKey)
                DeleteColumnFilterIfExists(item);

			base.InternalAdd(item);
			// The collection is marked dirty only while tracking, so it is saved in full.
			if (((IStateManager)this).IsTrackingViewState)
				base.SetDirty();
		}
		#endregion //Add

		#region IndexOf
		/// <summary>
		/// Retrieves the index of the specified item in the collection.
		/// </summary>
		/// <param name="item">The ColumnFilters item whose index should be retrieved.</param>
		/// <returns>An integer representing the index of the specified ColumnFilters in the collection.</returns>
		public int IndexOf(ColumnFilter item)
		{
			return base.IndexOf(item);
		}
		#endregion //IndexOf

		#region GetFilter
		/// <summary>
		/// Returns a specified ColumnFilter from the collection.
		/// </summary>
		/// <param name="key">A string value indicating the relative filter in the collection</param>
		/// <returns></returns>
		public ColumnFilter GetFilter(string key)
		{
			foreach (ColumnFilter filter in this.List)
			{
				// Key match is ordinal and case-sensitive, unlike ColumnFilteringSettings, which
				// ignores case.
				if (string.Equals(filter.ColumnKey, key)) return filter;
			}
			return null;
		}
		#endregion //GetFilter

		#region Insert
		/// <summary>
		/// Inserts an item in the collection at the specified index.
		/// </summary>
		/// <param name="index">An int representing the index used to insert the new item at.</param>
		/// <param name="item">The element to insert in the collection.</param>
		public void Insert(int index, ColumnFilter item)
		{
            // The given index refers to the list before the old filter is removed, so it is shifted
            // down when the old filter sits before it.
            if (this._ensureUniqueKey)
            {
                ColumnFilter existing = GetFilter(item.ColumnKey);
                if (existing != null && IndexOf(existing) < index)
                    index--;
                DeleteColumnFilterIfExists(item);
            }
			// Unlike Add, Insert does not mark the collection dirty.
			base.InternalInsert(index, item);
		}
		#endregion //Insert

        #region Contains
        /// <summary>
        /// Determines whether the collection contains the specified ColumnFilter item.
        /// </summary>
        /// <param name="item">The ColumnFilters item.</param>
        /// <returns>True if the collection contains the specified item, otherwise False.</returns>
        public bool Contains(ColumnFilter item)
        {
            return base.Contains(item);
        }
        #endregion //Contains

		#region Contains - KEY
		/// <summary>
		/// Determines whether the collection contains the specifieid ColumnFilter item.
		/// </summary>
		/// <param name="key">The ColumnKey to check the collection for.</param>
		/// <returns>True if the collection contains the specified item, otherwise False.</returns>
		public bool Contains(string key)
		{
			foreach (ColumnFilter filter in this.List)
			{
				if (string.Equals(filter.ColumnKey, key)) return true;
			}
			return false;
		}
		#endregion //Contains - KEY

		#region Remove
		/// <summary>
		/// Removes the specified element from the collection.
		/// </summary>
		/// <param name="item">The element to remove from the collection.</param>
		public void Remove(ColumnFilter item)
		{
			base.InternalRemove(item);
		}
		#endregion //Remove

		#endregion

		#region Properties

			#region Item

		/// <summary>
		/// Retrieves or sets the element at the specified index.
		/// </summary>
		/// <param name="index">An int representing the index of the item to retrieve.</param>
        public ColumnFilter this[int index]
		{
			get
			{
				return (ColumnFilter)this.List[index];
			}
			set
			{
				// The setter bypasses the unique-key check and the owner hooks.
				this.List[index] = value;
			}
		}
			#endregion //Item

			#region Indexer for Column Filters

		/// <summary>
		/// Gets column settings based on the column key.
		/// </summary>
		/// <param name="columnKey"></param>
		/// <returns></returns>
		public ColumnFilter this[string columnKey]
		{
			get
			{
				return GetFilter(columnKey);
			}
		}

			#endregion //Indexer for Column Settings

			#region Grid

		/// <summary>
		/// Returns the grid that this columnFilters collection is attached to.
		/// </summary>
		protected internal WebDataGrid Grid
		{
			get
			{
				return this._grid;
			}
			set
			{
				this._grid = value;
			}
		}
		#endregion //Grid

		#region Band
			protected internal IBand Band
		{
			get
			{
				return this._band;
			}
			set
			{
				this._band = value;
			}
		}
			#endregion

		#endregion //Properties

		#region private methods

        private void DeleteColumnFilterIfExists(ColumnFilter item)
        {
            // Only the first filter with the key is removed; with unique keys on, there is never
            // more than one.
            ColumnFilter existing = GetFilter(item.ColumnKey);
            if (existing != null)
                Remove(existing);
        }
		#endregion
	}
}
