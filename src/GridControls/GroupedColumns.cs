using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    #region GroupedColumns collection

    /// <summary>
    /// Describes the collection of indentifiers for the columns that the data would be grouped by.
    /// </summary>
	public class GroupedColumns : ObjectCollection
    {
		#region Constructor

		/// <summary>
		/// Public constructor called by the parent. This constructor 
		/// should only be called by the parent and not through code.
		/// </summary>		
		public GroupedColumns(GroupingSettings owner) : base()
		{
			this.Owner = owner;
		}

        #endregion Constructor

        #region Methods

        #region Base class overrides
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            return new GroupedColumn();
        }
        #endregion  //Base class overrides

        /// <summary>
        /// Adds a grouped column to the collection and gives it the specified column key.
        /// </summary>
        /// <param name="columnKey">The key of the column to add.</param>
        public void Add(string columnKey)
        {
            // Column keys are unique. Adding a key that is already present is silently ignored.
            if (!this.Contains(columnKey))
            {
                this.InternalAdd(new GroupedColumn(columnKey));
            }

        }

		/// <summary>
		/// Adds a grouped column to the collection and gives it the specified column key.
		/// </summary>
		/// <param name="columnKey">The key of the column to add.</param>
        /// <param name="sortDir">The sort direction of the column.</param>
        public void Add(string columnKey, GroupingSortDirection sortDir)
        {
            if (!this.Contains(columnKey))
            {
                this.InternalAdd(new GroupedColumn(columnKey, sortDir));
            }

        }

        /// <summary>
        /// Adds a grouped column to the collection
        /// </summary>
        /// <param name="column">The grouped column to add.</param>
        public void Add(GroupedColumn column)
        {
            // Duplicates are matched by ColumnKey, not by reference.
            if (!this.Contains(column.ColumnKey))
            {
                this.InternalAdd(column);
            }
        }

		/// <summary>
		/// Inserts a grouped column to the collection at a specific index.
		/// </summary>
		/// <param name="index">The zero-based index to insert the grouped column</param>
		/// <param name="column">The grouped column to insert.</param>
		public void Insert(int index, GroupedColumn column)
		{
            // A key that is already present is ignored, so the index is not used in that case.
            if (!this.Contains(column.ColumnKey))
            {
                this.InternalInsert(index, column);
            }
        }
        
        /// <summary>
        /// Removes a GroupedColumn from the collection.
        /// </summary>
        /// <param name="item">The grouped column to remove.</param>
        public void Remove(GroupedColumn item)
		{
			// The change event fires after removal, even if the item was not in the collection.
			this.InternalRemove(item);
			this.CollectionChanging();
		}

		/// <summary>
		/// Checks to see if the collection contains the grouped column
		/// </summary>
		/// <param name="column">The grouped column to evaluate</param>
		/// <returns>True or False if the collection contains the grouped column.</returns>
		public bool Contains(GroupedColumn column)
		{
			return this.InnerList.Contains(column);
		}

		/// <summary>
		/// Checks to see if a particular column key is in the GroupByColumns collection.
		/// </summary>
		/// <param name="columnKey">The columnKey to be evaluted by the collection.</param>
		/// <returns>True or False if the collection contains the column key.</returns>
		public bool Contains(string columnKey)
		{
			for (int i = 0; i < this.InnerList.Count; i++)
			{
				if (((GroupedColumn)this.InnerList[i]).ColumnKey == columnKey)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Overloaded Indexer property that allows the user to access GroupedColumns
		/// using their integer position in the collection.
		/// </summary>
        public GroupedColumn this[int index]
        {
            get { return (GroupedColumn)this.InnerList[index]; }
            // The setter writes directly to the list, with no duplicate check and no change event.
            set { this.InnerList[index] = value; }
        }

        /// <summary>
        /// Returns a GroupByColumn bases on the GroupByColumn's key property.
        /// </summary>
        /// <param name="key">The indentifier of the GroupedColumns.</param>
        /// <returns>GroupedColum that has a Key property equal to the key parameter</returns>
        public GroupedColumn this[string key]
        {
            get
            {
                for (int i = 0; i < this.InnerList.Count; i++)
                {
                    if (((GroupedColumn)this.InnerList[i]).ColumnKey == key)
                    {
                        return (GroupedColumn)this.InnerList[i];
                    }
                }

                // An unknown key returns null rather than throwing.
                return null;
            }
        }

		#endregion Methods

		#region Internal Internal methods

		/// <summary>
		/// Inserts the grouped column at a specific position in the collection.
		/// </summary>
		/// <param name="index">The index to insert the grouped column</param>
		/// <param name="collectionObject">A GroupedColumn object</param>
		/// <returns>
		/// -1 if the column cannot be grouped; otherwise the result of the base insert
		/// </returns>
		protected internal override int InternalInsert(int index, ICollectionObject collectionObject)
		{
			GroupedColumn gColumn = collectionObject as GroupedColumn;

			if (gColumn != null && this.Owner != null)
			{
				IBand band = ((GroupingSettings)this.Owner).Band;

				// can't group unbound columns
				if (band != null)
				{
					GridField field = band.Columns[gColumn.ColumnKey];

					// Template columns cannot be grouped. For them the method returns -1, nothing
					// is inserted and no event fires.
					if (field != null && field is TemplateDataField)
					{
						return -1;
					}
				}
			}

			int retValue = base.InternalInsert(index, collectionObject);
			this.CollectionChanging();

			return retValue;
		}

		#endregion Internal Internal methods
		
		#region Private

		private void CollectionChanging()
		{
			if (this.Owner != null)
			{
				IBand band = ((GroupingSettings)this.Owner).Band;
				WebHierarchicalDataGrid grid = null;

				// The band is either the main grid or a child Band, whose Owner gives the grid
				// that raises the event.
				if (band is WebHierarchicalDataGrid)
				{
					grid = band as WebHierarchicalDataGrid;
				}
				else if (band != null)
				{
					grid = ((Band)band).Owner;
				}

				if (grid != null)
				{
					grid.BehaviorEvents.OnGroupedColumnsChanging(band);
				}
			}
		}

		#endregion //Private

	}

    #endregion GroupedColumns collection
}
