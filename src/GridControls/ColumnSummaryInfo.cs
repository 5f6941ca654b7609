using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    #region ColumnSummaryInfo
    /// <summary>
    /// Holds the summaries that the summary row calculates and shows for one column.
    /// </summary>
    public class ColumnSummaryInfo : ObjectBase, ICollectionObject
    {
        #region Member Variables
        private Summaries _summaries;
        private ColumnSummaryInfoCollection _ownerCollection;
        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ColumnSummaryInfo class.
        /// </summary>
        public ColumnSummaryInfo()
        {
        }
        #endregion //Constructor

        #region Properties

        #region ColumnKey
        /// <summary>
        /// The key of the column whose summaries this object holds.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string ColumnKey
        {
            get { return this.GetValue((int)ColumnSummaryInfoProps.ColumnKey, String.Empty); }
            set { this.SetValue((int)ColumnSummaryInfoProps.ColumnKey, value); }
        }
        #endregion //ColumnKey

        #region Summaries
        /// <summary>
        /// The summaries calculated for the column.
        /// </summary>
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Summaries Summaries
        {
            get
            {
                if (this._summaries == null)
                {
                    this._summaries = new Summaries();
                    if (((IStateManager)this).IsTrackingViewState)
                        ((IStateManager)this._summaries).TrackViewState();
                }
                return this._summaries;
            }
        }
        #endregion //Summaries

        #endregion //Properties

        #region Overrides

        /// <summary>
        /// The number of positional properties.
        /// </summary>
        protected override int PropCount
        {
            get { return (int)ColumnSummaryInfoProps.Count; }
        }

        /// <summary>
        /// Adds the summaries to the collections sent to the client.
        /// </summary>
        protected override void SaveClientCollections(ArrayList collectionList)
        {
            base.SaveClientCollections(collectionList);
            collectionList.Add(this.Summaries);
        }

        /// <summary>
        /// Saves the view state of the object, of its summaries and its column key (a positional
        /// property, which the object's own view state does not hold).
        /// </summary>
        protected override object SaveViewState()
        {
            return new ArrayList { base.SaveViewState(), this._summaries == null ? null : ((IStateManager)this._summaries).SaveViewState(), this.ColumnKey };
        }

        /// <summary>
        /// Loads the view state of the object, of its summaries and its column key.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            ArrayList states = (ArrayList)savedState;
            base.LoadViewState(states[0]);
            if (states[1] != null)
                ((IStateManager)this.Summaries).LoadViewState(states[1]);
            this.ColumnKey = (string)states[2];
        }

        /// <summary>
        /// Starts tracking view state changes of the object and of its summaries.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();
            if (this._summaries != null)
            {
                ((IStateManager)this._summaries).TrackViewState();
                this._summaries.SetDirty();
                if (this._summaries.Count > 0)
                    this._summaries.WriteTrackingJournal();
            }
        }

        /// <summary>
        /// Creates a copy of the object with copies of its summaries.
        /// </summary>
        public override object Clone()
        {
            ColumnSummaryInfo clone = (ColumnSummaryInfo)base.Clone();
            clone._summaries = null;
            clone._ownerCollection = null;
            if (this._summaries != null)
            {
                foreach (Summary summary in this._summaries)
                    clone.Summaries.Add((Summary)summary.Clone());
            }
            return clone;
        }

        #endregion //Overrides

        #region ICollectionObject Members

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        string ICollectionObject.GetObjectType()
        {
            return "ColumnSummaryInfo";
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
        {
            this._ownerCollection = null;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
        {
            this._ownerCollection = owner as ColumnSummaryInfoCollection;
            if (((IStateManager)owner).IsTrackingViewState)
            {
                ((IStateManager)this).TrackViewState();
                ((ICollectionObject)this).SetDirty();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        void ICollectionObject.SetDirty()
        {
            foreach (string key in this.ViewState.Keys)
                this.ViewState.SetItemDirty(key, true);
        }

        int ICollectionObject.Index
        {
            get
            {
                if (this._ownerCollection != null)
                    return this._ownerCollection.IndexOf(this);
                return -1;
            }
        }

        #endregion //ICollectionObject Members
    }
    #endregion //ColumnSummaryInfo

    #region ColumnSummaryInfoCollection
    /// <summary>
    /// The summaries of the columns of a grid, one <see cref="ColumnSummaryInfo"/> per column.
    /// </summary>
    public class ColumnSummaryInfoCollection : ObjectCollection
    {
        #region Member Variables
        private WebDataGrid _grid;
        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ColumnSummaryInfoCollection class.
        /// </summary>
        /// <param name="grid">The grid whose columns are summarized.</param>
        public ColumnSummaryInfoCollection(WebDataGrid grid)
        {
            this._grid = grid;
        }
        #endregion //Constructor

        #region Properties

        /// <summary>
        /// The grid whose columns are summarized.
        /// </summary>
        [Browsable(false)]
        public WebDataGrid Grid
        {
            get { return this._grid; }
            set { this._grid = value; }
        }

        /// <summary>
        /// Gets the <see cref="ColumnSummaryInfo"/> at an index.
        /// </summary>
        public ColumnSummaryInfo this[int index]
        {
            get { return (ColumnSummaryInfo)InnerList[index]; }
        }

        /// <summary>
        /// Gets the <see cref="ColumnSummaryInfo"/> of a column, or null when the column has none.
        /// </summary>
        public ColumnSummaryInfo this[string columnKey]
        {
            get
            {
                foreach (ColumnSummaryInfo item in this.InnerList)
                {
                    if (item.ColumnKey == columnKey)
                        return item;
                }
                return null;
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Adds a <see cref="ColumnSummaryInfo"/> to the collection.
        /// </summary>
        public void Add(ColumnSummaryInfo info)
        {
            this.InternalAdd(info);
        }

        /// <summary>
        /// Creates the collection object for the column summaries.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            return new ColumnSummaryInfo();
        }

        /// <summary>
        /// Returns the largest number of summaries that one column has.
        /// </summary>
        public int GetMaxSummaryCount()
        {
            int max = 0;
            foreach (ColumnSummaryInfo item in this.InnerList)
            {
                if (item.Summaries.Count > max)
                    max = item.Summaries.Count;
            }
            return max;
        }

        /// <summary>
        /// Returns the number of summary rows the footer renders: one per summary of the column
        /// with the most summaries.
        /// </summary>
        public int GetMaxSummaryRows()
        {
            return this.GetMaxSummaryCount();
        }

        /// <summary>
        /// Returns the number of summary rows shown when the summaries render compactly: the
        /// first row, the others are shown on the client.
        /// </summary>
        public int GetMaxSummaryNumberVisible()
        {
            return Math.Min(1, this.GetMaxSummaryCount());
        }

        /// <summary>
        /// Returns whether some column has a summary in the summary row at an index.
        /// </summary>
        public bool IsVisibleRow(int rowIndex)
        {
            return rowIndex >= 0 && rowIndex < this.GetMaxSummaryCount();
        }

        /// <summary>
        /// Returns the summary of a column shown in the summary row at an index, or null.
        /// </summary>
        public Summary GetSummaryByOrder(string columnKey, int rowIndex)
        {
            ColumnSummaryInfo info = this[columnKey];
            if (info == null || rowIndex < 0 || rowIndex >= info.Summaries.Count)
                return null;
            return info.Summaries[rowIndex];
        }

        /// <summary>
        /// Returns the empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        #endregion //Methods
    }
    #endregion //ColumnSummaryInfoCollection
}
