using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework.Persistence;
using System.Web.UI.HtmlControls;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Collection of ControlDataRecord objects
    /// </summary>
    [ObjectCollectionItemType(typeof(GridRecord))]
    public class GridRecordCollection : ControlDataRecordCollection
    {
        #region Member Variables

        private Hashtable _tags;

        #endregion //Member Variables

        #region Base Class Overrides

        /// <summary>
        /// Generates client-affecting properties for the collection.
        /// </summary>
        protected override void GenerateAttributes(Hashtable attributes)
        {
            base.GenerateAttributes(attributes);

            WebDataGrid grid = this.ControlMain as WebDataGrid;
            // The item class replaces any class set by the base.
            attributes["class"] = grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Item, grid.ItemCssClass);
        }

        #endregion //Base Class Overrides


        #region Public Properties

        /// <summary>
        /// Gets the GridRecord at a given index.
        /// </summary>
        /// <param name="index">the requested index for gettng the GridRecord object.</param>
        public GridRecord this[int index]
        {
            get
            {
                return this.GetItem(index) as GridRecord;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a GridRecord object who's values match those given.
        /// </summary>
        /// <param name="dataKey">An array of objects representing key values.</param>
        public GridRecord FromKey(object[] dataKey)
        {
            if (dataKey == null)
            {
                return null;
            }

            // This is a linear scan. A record matches only when its key has the same length and
            // every part compares equal. DateTime parts are compared as client-formatted strings
            // so that dates match at the precision they reach the client.
            for (int i = 0; i < this.Count; i++)
            {
                GridRecord recordItem = this[i];
                if (recordItem != null)
                {
                    object[] dataKeyArray = recordItem.DataKey;
                    if (dataKeyArray != null && dataKeyArray.Length == dataKey.Length)
                    {
                        int j = 0;
                        for (; j < dataKeyArray.Length; ++j)
                        {
                            try
                            {
                                if (dataKeyArray[j] != null && (dataKeyArray[j] is DateTime || dataKeyArray[j] is DateTime?))
                                {
                                    if (DataBot.Compare(this.Grid.ConvertServerDateToClientString((DateTime)dataKeyArray[j])
                                                        , this.Grid.ConvertServerDateToClientString((DateTime)dataKey[j])) != 0)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    if (DataBot.Compare(dataKeyArray[j], dataKey[j]) != 0)
                                        break;
                                }
                            }
                            catch (InvalidCastException)
                            {
                                // When a key part of a different type makes a cast fail, the whole
                                // search ends with null and later records are not checked.
                                return null;
                            }
                        }
                        if (j == dataKeyArray.Length)
                        {
                            return recordItem;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a GridRecord object identified by the IDPair.  It will look for a data key, then an index.
        /// </summary>
        /// <param name="idPair">the IDPair used to lookup the GridRecord.</param>
        public GridRecord FromIDPair(IDPair idPair)
        {
            object[] key = idPair.Key;
            // A non-empty data key takes precedence; the index is used only when there is no key,
            // and -1 means there is no index.
            if (key != null && key.Length > 0)
            {
                return this.FromKey(key);
            }
            else
            {
                if (idPair.Index != -1)
                    return this[idPair.Index];
            }

            return null;
        }

        /// <summary>
        /// Retrieves the cell from this collection.
        /// </summary>
        /// <param name="idPair">the itemIDPair that is used to retrieve the cell.</param>
        public GridRecordItem GetCellFromIDPair(ItemIDPair idPair)
        {
            if (idPair == null)
            {
                return null;
            }

            GridRecord record = this.FromIDPair(idPair.RecordIDPair);
            ControlDataField field = this.Grid.Fields.FromIDPair(idPair.FieldIDPair);

            if (record != null && field != null)
            {
                // The cell is found by the field's position in the collection and not by its
                // visible index.
                return record.Items[field.Index];
            }

            return null;
        }

        #endregion


        #region Base Class Overrides

        /// <summary>
        /// Binds the record whose view state has been loaded unless data loading is deferred.
        /// </summary>
        protected override void OnItemViewStateLoaded(int index, ICollectionObject item)
        {
            base.OnItemViewStateLoaded(index, item);

            GridRecord row = item as GridRecord;
            // Binding is skipped when data loading is deferred.
            if (row != null && !((GridBot)this.Grid.RunBot).DeferDataLoading)
            {
                this.Grid.DataBot.BindRow(row, index);
            }
        }

        #endregion //Base Class Overrides

        #region Internal Properties

        #region Tags
        internal Hashtable Tags
        {
            get
            {
                if (this._tags == null)
                {
                    this._tags = new Hashtable();
                }

                return this._tags;
            }
        }
        #endregion Tags

        #endregion Internal Properties

        #region Public Methods

        /// <summary>
        /// Creates a new GridRecord that belongs to this collection.
        /// </summary>
        public override ControlDataRecord CreateRecord()
        {
            GridRecord row = this.Grid.CreateRecord() as GridRecord;
            // ControlMain and Owner are set so that the new record can reach its grid and its Tags
            // before it is added.
            row.ControlMain = this.ControlMain;
            ((CollectionUIObject)row).Owner = this;

            return row;
        }

        #region ISupportPersistence Members

        /// <summary>
        /// Creates a new record for the collection.
        /// </summary>
        /// <param name="objectType">The type name of the object to create.</param>
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {

            return this.CreateRecord();

        }

        #endregion

        /// <summary>
        /// Returns the Grid.
        /// </summary>
        protected WebDataGrid Grid
        {
            get
            {
                return this.ControlMain as WebDataGrid;
            }
        }


        #endregion Public Methods


        #region Base Class Overrides

        /// <summary>
        /// Clears child controls that may be in ItemTemplates
        /// </summary>
        protected virtual void ClearChildControls()
        {
            // Template containers are removed only when the grid has a data source and the columns
            // have item templates; otherwise there are no cell containers to remove.
            if ( this.Grid != null
                && this.Grid.HasDataSource
                && this.Grid.Columns.HasItemTemplates )
            {
                for ( int i = 0; i < this.InnerList.Count; i++ )
                {
                    GridRecord row = (GridRecord)this.InnerList[ i ];

                    this.ClearTemplates( row );
                }
            }
        }

        /// <summary>
        /// Clears child controls that may be in ItemTemplates
        /// </summary>
        /// <param name="row">The record.</param>
        protected void ClearTemplates( GridRecord row )
        {
            if ( null == this.Grid )
                return;

            for ( int j = 0; j < row.Items.Count; j++ )
            {
                GridRecordItem cell = row.Items[ j ];
                if ( cell != null
                    && cell.HasTemplate )
                {
                    this.Grid.TemplateContainerControl.Controls.Remove( cell.TemplateContainer );
                }
            }
        }

        /// <summary>
        /// Removes all objects in the collection
        /// </summary>
        public override void Clear()
        {
            // Template controls are removed from the grid's container before the records are
            // dropped, so no containers are left behind for records that no longer exist.
            this.ClearChildControls();
            base.Clear();
        }

        #endregion //Base Class Overrides
    }
}
