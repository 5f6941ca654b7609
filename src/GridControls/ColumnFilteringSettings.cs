#region Using directives
using System;
using Infragistics.Web.UI.Framework;
using System.Web.UI;
using System.Collections.Generic;
#endregion //Using directives

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Collection of ColumnFilteringSetting objects.
	/// Child objects is of type <see cref="ColumnFilteringSetting"/>.
	/// </summary>
	public class ColumnFilteringSettings : ColumnSettingCollection
	{
		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
        public ColumnFilteringSettings()
		{
		}

		/// <summary>
		/// Initializes the ColumnFilteringSettings with a reference to which grid it belongs to.
		/// </summary>
		/// <param name="grid">The grid for which this collection of ColumnFilteringSetting objects is initialized for.</param>
		public ColumnFilteringSettings(WebDataGrid grid)
			: base(grid)
		{
		}
		#endregion //Constructor

		#region Methods
		#region CreateCollectionObject
		/// <summary>
		/// A factory method for creating new instances of ColumnFilteringSetting.
		/// </summary>
		/// <param name="objectType">A unique identifier of an object.</param>
		/// <returns></returns>
		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			// Allow this, since we need it to deserialize..
			return new ColumnFilteringSetting(this.Grid);
		}
		#endregion //CreateCollectionObject

		#region Add
		/// <summary>
		/// Appends a new FilteringColumnSettings element to the end of the collection.
		/// </summary>
		/// <param name="item">The FilteringColumnSettings element that is to be appended to the end of the collection.</param>
		public void Add(ColumnFilteringSetting item)
		{
			// Unlike ColumnFilters.Add, there is no unique-key check, so duplicate keys can be
			// added.
			base.InternalAdd(item);
			if (((IStateManager)this).IsTrackingViewState)
				base.SetDirty();
		}
		#endregion //Add

		#region IndexOf
		/// <summary>
		/// Retrieves the index of the specified item in the collection.
		/// </summary>
		/// <param name="item">The FilteringColumnSettings item whose index should be retrieved.</param>
		/// <returns>An integer representing the index of the specified FilteringColumnSettings in the collection.</returns>
		public int IndexOf(ColumnFilteringSetting item)
		{
			return base.IndexOf(item);
		}
		#endregion //IndexOf

		#region GetFilterSettings
		/// <summary>
		/// Returns a specified FilteringColumnSettings object from the collection.
		/// </summary>
		/// <param name="key">A string value indicating the  filter in the collection</param>
		/// <returns></returns>
		public ColumnFilteringSetting GetFilterSettings(string key)
		{
			foreach (ColumnFilteringSetting filterSetting in this.List)
			{
				// Lookup ignores case under the current culture, so "Name" and "name" find the
				// same setting.
				if (string.Equals(filterSetting.ColumnKey, key, StringComparison.CurrentCultureIgnoreCase))
					return filterSetting;
			}
			return null;
		}
		#endregion //GetFilterSettings

		#region Insert
		/// <summary>
		/// Inserts an item in the collection at the specified index.
		/// </summary>
		/// <param name="index">An int representing the index used to insert the new item at.</param>
		/// <param name="item">The element to insert in the collection.</param>
		public void Insert(int index, ColumnFilteringSetting item)
		{
			// Insert does not mark the collection dirty, unlike Add.
			base.InternalInsert(index, item);
		}
		#endregion //Insert

		#region Contains
		/// <summary>
		/// Determines whether the collection contains the specified FilteringColumnSettings item.
		/// </summary>
		/// <param name="item">The FilteringColumnSettings item.</param>
		/// <returns>True if the collection contains the specified item, otherwise False.</returns>
		public bool Contains(ColumnFilteringSetting item)
		{
			return base.Contains(item);
		}
		#endregion //Contains

		#region Remove
		/// <summary>
		/// Removes the specified element from the collection.
		/// </summary>
		/// <param name="item">The element to remove from the collection.</param>
		public void Remove(ColumnFilteringSetting item)
		{
			base.InternalRemove(item);
		}
		#endregion //Remove
		#endregion //Methods

		#region Properties
			#region Item
		/// <summary>
		/// Indexer for the ColumnFilteringSettings collection using a column key as index.
		/// </summary>
		public ColumnFilteringSetting this[string columnKey]
		{
			get
			{
				// Returns null if the base entry is not a ColumnFilteringSetting.
				return base[columnKey] as ColumnFilteringSetting;
			}
		}

		/// <summary>
		/// Retrieves or sets the element at the specified index.
		/// </summary>
		/// <param name="index">An int representing the index of the item to retrieve.</param>
		public ColumnFilteringSetting this[int index]
		{
			get
			{
				return (ColumnFilteringSetting)this.List[index];
			}
			set
			{
				this.List[index] = value;
			}
		}
			#endregion //Item

		#endregion //Properties
	}
}
