/*
 * Holds a grid's multi-row header as a list of levels, each a FieldCollection with a parallel
 * HeaderCaptionCollection at the same index, plus a dictionary from column key to rendered index.
 * The constructor builds both lists; key lookups then scan the levels from 0 upward and return the
 * first match. The caption collections are exposed as XPath-navigable children, with the grid as
 * the default parent. SaveRenderedIndex fills the dictionary, and LoadVisibleIndeciesFromClient
 * later resets and reassigns column VisibleIndex values from it. View state saves the levels in
 * order, and LoadViewState rebuilds both lists from that saved layout.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

#endregion // Using directives

namespace Infragistics.Web.UI.GridControls {
        public class HeaderLayout : ObjectBase, IXPathDataNavigableParent,
        IXPathDataNavigableObject, IXPathDataNavigableChild {

        
        /// <summary>
        /// One FieldCollection per header level; _headerCaptionLayout[i] always wraps
        /// _headerLayout[i], so both lists must stay the same length and order.
        /// </summary>
        private List<FieldCollection> _headerLayout;
        private List<HeaderCaptionCollection> _headerCaptionLayout;
        /// <summary>
        /// Filled by SaveRenderedIndex, read by GetOriginalColumnIndex and SetVisibleIndecies, and
        /// stored whole in view state. One dictionary serves all levels and nested group columns.
        /// </summary>
        private Dictionary<string, int> _visibleIndecies;
        //column is visibly moved
        //key is column key, value is temporary assigned rendered index, starting from 0/
        private BaseGrid _grid;

        /// <summary>
        /// Built on first access to Xml and cleared by Reset, so it may hold sibling links from the
        /// time it was built.
        /// </summary>
        private IXPathDataNavigable _xml;
        /// <summary>
        /// Left null unless assigned; the Parent getter then falls back to the grid.
        /// </summary>
        private IXPathDataNavigableParent _xmlParent;

        /// <summary>
        /// HeaderLayout's constructor
        /// </summary>
        /// <param name="grid">The grid instance to which the layout belongs</param>
        /// <param name="size">The number of header layout columns including the dummy column (if any) </param>
        public HeaderLayout(BaseGrid grid, int size) {

            _grid = grid;
            // Two levels are added to the given size, so size 3 gives 5 levels and size 0 gives 2.
            // Any negative size gives 0 levels and Count 0.
            int shift = size > -1 ? size + 2 : 0;
            _headerLayout = new List<FieldCollection>(shift);
            _headerCaptionLayout = new List<HeaderCaptionCollection>(shift);
            _visibleIndecies = new Dictionary<string, int>();

            for (int i = 0; i < shift; i++) {
                _headerLayout.Add(new FieldCollection(grid));
                ((IXPathDataNavigableChild)_headerLayout[i]).Parent = this;

                // View state tracking on the new levels starts only when the grid has
                // EnableAjaxViewState set.
                if (grid.EnableAjaxViewState) {
                    ((IStateManager)_headerLayout[i]).TrackViewState();
                }

                // The caption collection wraps the level's field collection, and its rowLevel
                // attribute holds the level number as text, e.g. "0" for the first level.
                _headerCaptionLayout.Add(new HeaderCaptionCollection(_headerLayout[i]));
                _headerCaptionLayout[i].XmlAttributes["rowLevel"] = i.ToString();
                ((IXPathDataNavigableChild)_headerCaptionLayout[i]).Parent = this;
            }
        }

        /// <summary>
        /// Layout hierarchy depth, default to 0
        /// </summary>
        public int Count {
            get {
                if (_headerLayout == null) {
                    return 0;
                }

                return _headerLayout.Count;
            }
        }

        /// <summary>
        /// Gets the grid field given its Key
        /// </summary>
        /// <param name="columnKey"></param>
        /// <returns></returns>
        public ControlDataField GetGridField(string columnKey) {
            // Levels are searched in order, so a key found on several levels resolves to the
            // lowest one. Null is returned when no level has the key.
            for (int i = 0; i < _headerLayout.Count; i++) {
                ControlDataField result = _headerLayout[i].FromKey(columnKey);
                if (result != null) {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the caption of the grid column given its Key
        /// </summary>
        /// <param name="columnKey">column key</param>
        /// <returns></returns>
        public FieldCaption GetHeaderCaption(string columnKey) {
            for (int i = 0; i < _headerCaptionLayout.Count; i++) {
                // The lookup goes through the caption collection's Fields, which are the same
                // level's field collection, and it returns the matched field's HeaderCaption.
                ControlDataField result = _headerCaptionLayout[i].Fields.FromKey(columnKey);
                if (result != null) {
                    return result.HeaderCaption;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the caption of the grid column given its Key and the index of the row level
        /// </summary>
        /// <param name="columnKey">The Key for the column</param>
        /// <returns></returns>
        public FieldCaptionColIndex GetHeaderCaptionAndColIndex(string columnKey) {
            // The level where the key was found is returned with the caption, so a column on level
            // 1 gives CollectionIndex 1.
            for (int i = 0; i < _headerCaptionLayout.Count; i++) {
                ControlDataField result = _headerCaptionLayout[i].Fields.FromKey(columnKey);
                if (result != null) {
                    return new FieldCaptionColIndex(result.HeaderCaption, i);
                }
            }
            return null;
        }

        /// <summary>
        /// This uses the same first-match search as the header version but returns the field's
        /// FooterCaption.
        /// </summary>
        public FieldCaptionColIndex GetFooterCaptionAndColIndex(string columnKey) {
            for (int i = 0; i < _headerCaptionLayout.Count; i++) {
                ControlDataField result = _headerCaptionLayout[i].Fields.FromKey(columnKey);
                if (result != null) {
                    return new FieldCaptionColIndex(result.FooterCaption, i);
                }
            }
            return null;
        }


        /// <summary>
        /// Gets the columns from the HeaderLayout collection given its level
        /// </summary>
        /// <param name="index">The level index</param>
        /// <returns>The level's contents</returns>
        public FieldCollection this[int index] {
            get {
                // An index outside 0..Count-1 returns null instead of throwing, which differs from
                // GetHeaderCaptionCollectionAt.
                if (_headerLayout == null || index < 0 || index > Count - 1) {
                    return null;
                }

                return _headerLayout[index];
            }
        }

        /// <summary>
        /// There is no range check here, so an index outside the list throws
        /// ArgumentOutOfRangeException from List&lt;T&gt;.
        /// </summary>
        public HeaderCaptionCollection GetHeaderCaptionCollectionAt(int index) {
            return _headerCaptionLayout[index];
        }

        /// <summary>
        /// Reset must run first so every column missing from the dictionary keeps VisibleIndex -1.
        /// Both calls cast Grid to WebDataGrid, so any other grid type throws InvalidCastException.
        /// </summary>
        public void LoadVisibleIndeciesFromClient() {
            ResetVisibleIndecies(((WebDataGrid)Grid).ColumnsInternal);
            SetVisibleIndecies(((WebDataGrid)Grid).ColumnsInternal);
        }

        public void SaveRenderedIndex(string columnKey, int index) {
            // Dictionary.Add throws ArgumentException if the same column key is saved twice.
            _visibleIndecies.Add(columnKey, index);
        }

        public int GetOriginalColumnIndex(string columnKey) {
            // A key that was never saved throws KeyNotFoundException.
            return _visibleIndecies[columnKey];
        }

        protected internal BaseGrid Grid {
            get { return _grid; }
        }

        /// <summary>
        /// This recurses into each GroupField's own columns, then invalidates the visible-items
        /// enumerator so a cached visible order is not reused.
        /// </summary>
        private void ResetVisibleIndecies(GridFieldCollection columns) {
            for (int i = 0; i < columns.Count; i++) {
                ((IVisibleItem)columns[i]).VisibleIndex = -1;
                if (columns[i] is GroupField) {
                    ResetVisibleIndecies(((GroupField)columns[i]).Columns);
                }
            }
            ((IVisibleItemsEnumerable)columns).GetEnumerator().Invalidate();
        }
        private void SetVisibleIndecies(GridFieldCollection columns) {
            // This inverts the saved map for this collection's columns only, giving rendered index
            // to key; keys saved for other collections are ignored.
            Dictionary<int, string> values = new Dictionary<int, string>(columns.Count);
            for (int i = 0; i < columns.Count; i++) {
                string key = columns[i].Key;
                if (_visibleIndecies.ContainsKey(key)) {
                    int visIndex = _visibleIndecies[key];
                    values[visIndex] = key;
                }
            }

            //Sets the visible index of the columns
            for (int i = 0; i < values.Count; i++) {
                ControlDataField item = columns.FromKey(values[i]);
                item.VisibleIndex = i;
                if (item is GroupField) {
                    SetVisibleIndecies(((GroupField)item).Columns);
                }
            }
        }

        #region IXPathDataNavigableObject Members


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IXPathDataNavigable IXPathDataNavigableObject.Xml {
            get {
                // The XPath node is named "HeaderLayout". Its first child is caption level 0, and
                // its siblings are taken from the parent at build time.
                if (_xml == null) {
                    IXPathDataNavigableParent parent = ((IXPathDataNavigableChild)this).Parent;
                    IXPathDataNavigableObject firstChild = ((IXPathDataNavigableParent)this).GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject firstSibling = parent.GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject nextSibling = parent.GetNextSibling(this) as IXPathDataNavigableObject;
                    IXPathDataNavigableObject prevSibling = parent.GetPrevSibling(this) as IXPathDataNavigableObject;
                    _xml = new XPathDataNavigable(
                        this,
                        "HeaderLayout",
                        (IXPathDataNavigableObject)parent,
                        firstChild,
                        firstSibling,
                        nextSibling,
                        prevSibling,
                        null);
                }
                return _xml;
            }
        }

        /// <summary>
        /// Dropping the cache makes the next Xml access rebuild the node with the current
        /// neighbours.
        /// </summary>
        void IXPathDataNavigableObject.Reset() {
            _xml = null;
        }

        #endregion

        #region IXPathDataNavigableParent Members

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild() {
            if ((this._headerCaptionLayout != null) &&
                (this._headerCaptionLayout.Count > 0)) {
                return this._headerCaptionLayout[0];
            }

            return null;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a child that is not a HeaderCaptionCollection.
        /// An item not in the list gives index -1, so the first caption level is returned whenever
        /// the list is non-empty.
        /// </summary>
        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item) {
            int index = this._headerCaptionLayout.IndexOf((HeaderCaptionCollection)item);
            if (index < this._headerCaptionLayout.Count - 1) {
                return this._headerCaptionLayout[index + 1];
            }

            return null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item) {
            // An item not found gives index -1 and therefore null, just like the first level.
            int index = this._headerCaptionLayout.IndexOf((HeaderCaptionCollection)item);
            if (index > 0) {
                return this._headerCaptionLayout[index - 1];
            }

            return null;
        }

        #endregion

        #region IXPathDataNavigableChild Members

        IXPathDataNavigableParent IXPathDataNavigableChild.Parent {
            get {
                if (this._xmlParent == null) {
                    return this.Grid;
                }

                return this._xmlParent;
            }
            set {
                _xmlParent = value;
            }
        }

        int IXPathDataNavigableChild.ChildIndex {
            get {
                // HeaderLayout reports no position among its parent's children.
                return -1;
            }
        }

        #endregion

        #region ViewState overrides

        /// <summary>
        /// Saves the state of this object
        /// </summary>
        protected override object SaveViewState() {
            // The saved layout is [0] base state, [1] level count, [2] the visible-index
            // dictionary, then one entry per level. Two levels give five entries.
            ArrayList layout = new ArrayList();
            layout.Add(base.SaveViewState());
            layout.Add(this.Count);
            layout.Add(this._visibleIndecies);

            if (this._headerLayout != null) {
                for (int i = 0; i < this.Count; i++) {
                    layout.Add(((IStateManager)_headerLayout[i]).SaveViewState());
                }
            }

            return layout;
        }

        /// <summary>
        /// Loades the specified state into this object and recreates child objects.
        /// </summary>
        /// <param name="state">The state object saved by previous or current instance of this object.</param>
        protected override void LoadViewState(object state) {
            ArrayList layout = (ArrayList)state;

            // load the state of class properties
            base.LoadViewState(layout[0]);

            // number of levels
            int rows = (int)layout[1];

            // The dictionary is restored as the saved instance, replacing the one from the
            // constructor.
            _visibleIndecies = (Dictionary<string, int>)layout[2];

            // deserialize header layout objects
            if (rows > 0) {
                // When the saved count is 0, this block is skipped and the lists from the
                // constructor are kept.
                this._headerLayout = new List<FieldCollection>(rows);
                this._headerCaptionLayout = new List<HeaderCaptionCollection>(rows);
                // The index is incremented before each use, so level i reads layout[i + 3],
                // matching the order in SaveViewState.
                int index = 2; // account for base state and level count
                for (int i = 0; i < rows; i++) {
                    index++;
                    _headerLayout.Add(new FieldCollection(Grid));
                    // ControlMain is set on each new level, and its parent link is restored before
                    // the level's state is loaded.
                    _headerLayout[i].ControlMain = Grid;
                    ((IXPathDataNavigableChild)this._headerLayout[i]).Parent = this;
                    ((IStateManager)_headerLayout[i]).LoadViewState(layout[index]);
                    _headerCaptionLayout.Add(new HeaderCaptionCollection(_headerLayout[i]));
                    _headerCaptionLayout[i].XmlAttributes["rowLevel"] = i.ToString();
                    ((IXPathDataNavigableChild)_headerCaptionLayout[i]).Parent = this;
                    // Loaded fields need their header captions linked back to this level's caption
                    // collection so XPath navigation can walk up from them.
                    for (int j = 0; j < _headerLayout[i].Count; j++) {
                        ((IXPathDataNavigableChild)_headerLayout[i][j].HeaderCaption).Parent = this._headerCaptionLayout[i];
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Pairs a field caption with the index of the header level where its column key was found.
    /// </summary>
    public class FieldCaptionColIndex {
        FieldCaption _caption;
        int _collectionIndex;
        public FieldCaptionColIndex(FieldCaption c, int index) {
            _caption = c;
            _collectionIndex = index;
        }

        public FieldCaption Caption {
            get { return _caption; }
        }

        public int CollectionIndex {
            get { return _collectionIndex; }
        }
    }
}
