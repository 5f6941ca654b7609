using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Represents an image for the webRating with assosiated value that is displayed when image is in
    /// selected, empty or hover state.
    /// </summary>
    public class RatingImageItem : RatingBaseImage, ICollectionObject
    {
        /// <summary>
        /// Set by the first collection that adds this item and cleared only when that same
        /// collection removes it.
        /// </summary>
        private WebRatingImageCollection _ownerCollection;

        #region Member Variables

        #region ValueID

        private const string ValueID = "RI1";
        #endregion ValueID
        #endregion Member Variables

        

        #region Base class overloads

        /// <summary>
        /// Gets the value of this item, interpolated from its neighbours when no value is set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double CalculatedValue
        {
            get
            {
                if (this._ownerCollection != null)
                {
                    int index = this.Index;
                    double value = this.Value;
                    if (Double.IsNaN(value))
                    {
                        // The first item interpolates from MinimumValue; later items use the
                        // previous item's calculated value, which recurses backward.
                        double previousValue = (index == 0) ?
                            ((WebRating)this._ownerCollection.Owner).MinimumValue :
                            this._ownerCollection[index - 1].CalculatedValue;

                        // Find the next value
                        double nextValue = Double.NaN;
                        // Stays -1 when no later item has an explicit value; that case returns
                        // early below.
                        double nextIndex = -1;
                        for (int i = index + 1; i < this._ownerCollection.Count; i++)
                        {
                            if (!Double.IsNaN(this._ownerCollection[i].Value))
                            {
                                nextValue = this._ownerCollection[i].Value;
                                nextIndex = i;
                                break;
                            }
                        }

                        // If such a value cannot be found. Use following as default value
                        if (Double.IsNaN(nextValue))
                        {
                            // With no later explicit value, each unset item is one more than the
                            // previous one. With minimum 0 and no values, the items are 1, 2, 3.
                            return previousValue + 1;
                        }

                        // Calculate value
                        double diff = (nextIndex - (index - 1));
                        return ((nextValue - previousValue) / diff) + previousValue;

                    }
                }
                // The stored value is returned, or NaN when no value is set and the item is in no
                // collection.
                return this.Value;
            }
        }

        #region Value

        /// <summary>
        /// Gets/sets value for this object
        /// </summary>
        [LocalizedDescription("LD_WR_P_CustomValue")]
        [NotifyParentProperty(true)]
        [DefaultValue(double.NaN)]
        public double Value
        {
            get
            {
                // NaN means unset, and triggers interpolation in CalculatedValue.
                return this.GetValue<double>(ValueID, double.NaN);
            }
            set
            {
                this.SetValue(ValueID, value);
            }
        }
        #endregion Value

        #region ToString

        /// <summary>
        /// Returns a string representation of this RatingImageItem object.
        /// </summary>
        public override string ToString()
        {
            return SR.GetString("LD_WR_RatingImageItem");
        }
        #endregion ToString
        #endregion Base class overloads

        #region ICollectionObject Members
        string ICollectionObject.GetObjectType()
        {
            // Dots become "~" in the type name.
            return this.GetType().FullName.Replace('.', '~');
        }

        /// <summary>
        /// Called when an item is removed from the specified object collection.
        /// </summary>
        /// <param name="owner">IObject in which this _ICollectionObject has been removed from.</param>
        void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
        {
            // Only the current owner can detach the item.
            if (this._ownerCollection == owner)
            {
                this._ownerCollection = null;
            }
        }

        /// <summary>
        /// Called when an item is added from the specified object collection.
        /// </summary>
        /// <param name="owner">IObject in which this _ICollectionObject has been added to.</param>
        void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
        {
            if (this._ownerCollection == null)
            {
                // Ends up null when the owner is not a WebRatingImageCollection, which turns off
                // interpolation.
                this._ownerCollection = owner as WebRatingImageCollection;
            }

            // An item added after tracking starts marks all its state dirty, so values set earlier
            // are still persisted.
            if (((IStateManager)owner).IsTrackingViewState)
            {
                this.TrackViewState();
                ((ICollectionObject)this).SetDirty();
            }

        }

        void ICollectionObject.SetDirty()
        {
            // Only keys already in the view state are marked.
            System.Collections.ICollection viewKeys = this.ViewState.Keys;
            foreach (string key in viewKeys)
            {
                this.ViewState.SetItemDirty(key, true);
            }
        }

        private int Index
        {
            get
            {
                if (this._ownerCollection != null)
                {
                    // IndexOf runs on every access, so CalculatedValue's recursion repeats these
                    // lookups.
                    return this._ownerCollection.IndexOf(this);
                }
                return -1;
            }
        }

        int ICollectionObject.Index
        {
            get
            {
                if (this._ownerCollection != null)
                {
                    return this._ownerCollection.IndexOf(this);
                }
                return -1;
            }
        }
        #endregion ICollectionObject Members
    }
}
