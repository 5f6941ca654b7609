using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Represents a select operation on a data source, having a filter, sorting, etc.
    /// </summary>
    [ToolboxItem(false)]
    public class DataView : ObjectBase, ICollectionObject
    {
        private const string DATASOURCEID_KEY = "DV0";
        private const string DATAMEMBER_KEY = "DV1";
        private const string ID_KEY = "DV2";

        private object _dataSource;
        private DataViewCollection _ownerCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataView"/> class.
        /// </summary>
        public DataView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataView"/> class.
        /// </summary>
        /// <param name="id">The ID of the data view.</param>
        /// <param name="dataSourceID">The ID of the data source associated with this data view.</param>
        public DataView(string id, string dataSourceID)
        {
            // This constructor does not chain to this(), unlike the DataRelation constructor.
            this.ID = id;
            this.DataSourceID = dataSourceID;
        }

        #region Exposed properties

        /// <summary>
        /// Gets the owner collection of this object.
        /// </summary>
        [ Browsable(false) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataViewCollection OwnerCollection
        {
            get
            {
                return this._ownerCollection;
            }
        }

        /// <summary>
        /// Gets or sets an optional data member of the dataSource that will be used.
        /// </summary>
        /// <value>Default is  <b>string.Empty</b></value>
        /// <remarks>
        /// <para class="body">By default, this property is set to <b>string.Empty</b> and will use the dataSource available by the <see cref="DataSource"/> or <see cref="DataSourceID"/> properties.</para>
        /// <para class="body">However specifying the value of a particular member of the dataSource enables the data view to reference/use 
        /// information from the specified dataSource e.g. if doing so on a table member, child relations would automatically be taken into account and 
        /// used during the selection; likewise data on the table itself could be managed, e.g. filtering, sorting, paging.</para>
        /// </remarks>
        [ DefaultValue(""), Category("Data"), Description("DataMember"), Themeable(false) ]
        public virtual string DataMember
        {
            get
            {
                return this.GetValue(DATAMEMBER_KEY, string.Empty);
            }
            set
            {
                this.SetValue(DATAMEMBER_KEY, value);
            }
        }

        /// <summary>
        /// Gets or sets the ID of this DataView instance.
        /// </summary>
        /// <value>Default is  <b>string.Empty</b></value>
        /// <remarks>A data view instance should have unique ID in the collection of data views managed and exposed by the data source control (see <see cref="WebHierarchicalDataSource.DataViews"/>).
        /// </remarks>
        [ DefaultValue(""), Category("Data"), Description("ID"), Themeable(false) ]
        public virtual string ID
        {
            get
            {
                return this.GetValue(ID_KEY, string.Empty);
            }
            set
            {
                this.SetValue(ID_KEY, value);
            }
        }

        /// <summary>
        /// Gets or sets the dataSource in place of an actual ASP.Net data source control.
        /// </summary>
        /// <value>Default is <b>null</b></value>
        /// <remarks>
        /// <para class="body">By default, this property is set to <b>null</b> and will use the dataSource available by the <see cref="DataSourceID"/> or its DataMember property.</para>
        /// <para class="body">However, this can also be used to specify a logical member of the dataSource that the data view will use (see <see cref="DataMember"/> property).</para>
        /// </remarks>
        [DefaultValue(null), Category("Data"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("DataSource"), Themeable(false), Bindable(true) ]
        public virtual object DataSource
        {
            get
            {
                return this._dataSource;
            }
            set
            {
                // Non-null values go through ValidateDataSource first, so overrides can reject a
                // source before it is stored.
                if (value != null)
                {
                    this.ValidateDataSource(value);
                }

                this._dataSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the ASP.Net data source control that will be the "actual" source of the data. 
        /// </summary>
        /// <value>Default is  <b>string.Empty</b></value>
        /// <remarks>
        /// <para class="body">By default, this property is set to <b>string.Empty</b> and will use the dataSource available by the <see cref="DataSource"/> or its DataMember property</para>
        /// <para class="body">However, this can also be used to specify a logical member of the dataSource that the data view will use (see <see cref="DataMember"/> property).</para>
        /// </remarks>
        [ DefaultValue(""), Category("Data"), Description("DataSourceID"), Themeable(false) ]
        public virtual string DataSourceID
        {
            get
            {
                return this.GetValue(DATASOURCEID_KEY, string.Empty);
            }
            set
            {
                this.SetValue(DATASOURCEID_KEY, value);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Ensures that a data source control can bind to this data source.
        /// </summary>
        /// <param name="dataSource">The data source object to bind to.</param>
        protected void ValidateDataSource(object dataSource)
        {
        }
        #endregion

        #region ICollectionObject Members

        string ICollectionObject.GetObjectType()
        {
            return "DataView";
        }

        void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
        {
            this._ownerCollection = null;
        }

        void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
        {
            this._ownerCollection = owner as DataViewCollection;
        }

        /// <summary>
        /// Marks every stored key dirty, so the full view is written out again when view state is
        /// saved.
        /// </summary>
        void ICollectionObject.SetDirty()
        {
            ICollection keys = this.ViewState.Keys;

            foreach (string key in keys)
            {
                // Using this method allows use to set the dirtyness on a per key basis.
                this.ViewState.SetItemDirty(key, true);
            }
        }
        #endregion

        #region Index

        /// <summary>
        /// Gets the index of this property in the owner collection. If the collection is null returns -1.
        /// </summary>
        [ Browsable(false) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            get
            {
                if (this.OwnerCollection == null)
                {
                    return -1;
                }

                return this.OwnerCollection.IndexOf(this);
            }
        }
        #endregion // Index
    }
}
