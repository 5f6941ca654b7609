using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
    #region WebRatingImageCollection Collection

    /// <summary>
    /// Represents a collection of WebRatingImages.
    /// </summary>
    public class WebRatingImageCollection : ObjectCollection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebRatingImageCollection()
        {
            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public WebRatingImageCollection(WebRating owner)
        {
            // Only the owner is set. ControlMain stays unset until InitializeReferences.
            this.Owner = owner;
        }

        #region IndexOf

        /// <summary>
        /// Specified the index of the specified item
        /// </summary>
        /// <param name="item">Reference to the item we are looking for</param>
        /// <returns>The index of the specified item if found or -1 if not.</returns>
        /// <seealso cref="RatingImageItem"/>
        /// <seealso cref="Add"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="Remove"/>
        /// <seealso cref="Contains"/>
        public int IndexOf(RatingImageItem item)
        {
            return base.IndexOf(item);
        }

        #endregion IndexOf

        #region Insert

        /// <summary>
        /// Inserts a new item into the collection
        /// </summary>
        /// <param name="index">Zero-based position where new item should be added</param>
        /// <param name="item">The new item to add</param>
        /// <seealso cref="RatingImageItem"/>
        /// <seealso cref="Add"/>
        /// <seealso cref="IndexOf"/>
        /// <seealso cref="Remove"/>
        /// <seealso cref="Contains"/>
        public void Insert(int index, RatingImageItem item)
        {
            base.InternalInsert(index, item);
        }

        #endregion Insert

        #region Add

        /// <summary>
        /// Adds a new item to the collection
        /// </summary>
        /// <param name="item"></param>
        /// <seealso cref="RatingImageItem"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="IndexOf"/>
        /// <seealso cref="Remove"/>
        /// <seealso cref="Contains"/>
        public void Add(RatingImageItem item)
        {
            this.InternalAdd(item);
            // InternalAdd already marks the new item dirty while tracking. This marks every item,
            // so the whole collection is saved on the next save.
            if (((IStateManager)this).IsTrackingViewState)
                this.SetDirty();
        }

        #endregion Add

        #region Contains

        /// <summary>
        /// Determines if the collection contains the item
        /// </summary>
        /// <param name="item">Item to locate in collection</param>
        /// <returns>True if the item is in the collection</returns>
        /// <seealso cref="RatingImageItem"/>
        /// <seealso cref="Add"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="IndexOf"/>
        /// <seealso cref="Remove"/>
        public bool Contains(RatingImageItem item)
        {
            return base.Contains(item);
        }

        #endregion Contains

        #region Remove

        /// <summary>
        /// Removes the specified item from the collection.
        /// </summary>
        /// <param name="item"></param>
        /// <seealso cref="RatingImageItem"/>
        /// <seealso cref="Add"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="IndexOf"/>
        /// <seealso cref="Contains"/>
        public void Remove(RatingImageItem item)
        {
            this.InternalRemove(item);
        }

        #endregion Remove

        #region Indexer

        /// <summary>
        /// Gets or sets the item at the specified position
        /// </summary>
        /// <param name="index">Position for which we set the item</param>
        /// <seealso cref="RatingImageItem"/>
        /// <seealso cref="Add"/>
        /// <seealso cref="IndexOf"/>
        /// <seealso cref="Remove"/>
        /// <seealso cref="Contains"/>
        public RatingImageItem this[int index]
        {
            get
            {
                return (RatingImageItem)InnerList[index];
            }
            set
            {
                // Replacement is a removal followed by an insert at the same index. Setting the
                // last of 3 items removes it, leaving 2, and the insert at 2 then appends, so the
                // item keeps position 2.
                RemoveAt(index);
                InternalInsert(index, value);
            }
        }
        #endregion Indexer

        /// <summary>
        /// recalculate all nan values
        /// </summary>
        public void RecalculateValues()
        {
            for (int j = 0; j < Count; ++j)
            {
                double val = this[j].Value;
                // NaN marks an unset Value. Values that are already set are left as they are.
                if (Double.IsNaN(val))
                {
                    this[j].Value = this[j].CalculatedValue;
                }
            }

        }

        #region Base class overrides

        #region CreateCollectionObject

        /// <summary>
        /// Returns the collection object
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            // objectType is ignored, because every item of this collection is a RatingImageItem.
            return this.CreateItem();
        }

        /// <summary>
        /// Returns the collection item
        /// </summary>
        /// <returns></returns>
        protected internal RatingImageItem CreateItem()
        {
            RatingImageItem transition = new RatingImageItem();
            return transition;
        }
        #endregion //CreateCollectionObject

        #endregion //Base class overrides

        #region Private Methods

        #region IsMonoIncreasing

        internal bool IsMonoIncreasing
        {
            get
            {
                // Requires strictly increasing values, so 1, 2, 2 gives false. An empty or
                // one-item collection gives true. A NaN compares false and so never fails the
                // check.
                if (this.Count > 0)
                {
                    double t = this[0].Value;
                    for (int i = 1; i < this.Count; i++)
                    {
                        if (this[i].Value <= t)
                        {
                            return false;
                        }
                        t = this[i].Value;
                    }
                }
                return true;
            }
        }

        #endregion //IsMonoIncreasing

        #endregion Private Methods

        #region Utility Methods

        internal string ToolTips(RatingFillDirection fillDir)
        {
            string tt = "";
            // Any fill direction other than FromLeftOrTop walks from the last item back. Tips a,
            // b, c then give "c|b|a". An empty collection gives "".
            int i = (int)fillDir == (int)RatingFillDirection.FromLeftOrTop ? 0 : Count - 1;
            int add = (int)fillDir == (int)RatingFillDirection.FromLeftOrTop ? 1 : -1;

            for (int j = 0; j < Count; j++)
            {

                RatingImageItem item = this[i];
                tt += item.ToolTipFormat;
                if (j < Count - 1)
                {
                    tt += "|";
                }
                i += add;
            }
            return tt;
        }

        internal string Values
        {
            get
            {
                string ret = "";
                int i = 0;
                // Values in collection order joined by "|", e.g. 1, 2, 4 give "1|2|4".
                foreach (RatingImageItem item in InnerList)
                {
                    ret += item.Value;
                    if (i++ < Count - 1)
                    {
                        ret += "|";
                    }
                }
                return ret;
            }
        }
        internal string CssClasses(int state, bool enabled)
        {
            string ret = "";
            int i = 0;
            foreach (RatingImageItem item in InnerList)
            {
                // State 0 is normal, 1 selected and 2 hovered. Hovered ignores enabled. Any other
                // state adds no class but still adds separators, e.g. "||" for three items.
                switch (state)
                {
                    case 0: // normal
                        ret += enabled ? item.ImageCssClass : item.DisabledImageCssClass;
                        break;
                    case 1: // selected
                        ret += enabled ? item.SelectedImageCssClass : item.DisabledSelectedImageCssClass;
                        break;
                    case 2: // hovered
                        ret += item.HoveredImageCssClass;
                        break;
                }


                if (i++ < Count - 1)
                {

                    ret += "|";
                }
            }
            return ret;
        }
        #endregion //Utility Methods
    }
    #endregion //WebRatingImageCollection Collection
}
