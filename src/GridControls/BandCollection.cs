using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Represents a collection of <see cref="Band"/> objects.
    /// </summary>
    [ElementType(typeof(Band))]
    public class BandCollection : ObjectCollection
    {
        /// <summary>
        /// Default class constructor
        /// </summary>
        public BandCollection()
        {
        }

        /// <summary>
        /// Gets or sets the main control, passing it on to the bands of this collection.
        /// </summary>
        protected internal override WebControl ControlMain
        {
            get { return base.ControlMain; }
            set
            {
                // Returning early for the same control avoids reinitializing behavior buttons
                // again.
                if (base.ControlMain == value)
                    return;

                base.ControlMain = value;

                foreach (Band band in this)
                {
                    // Buttons are rebuilt for every band whenever the main control changes.
                    band.ReInitializeBehaviorButtons();

                    // Nested bands always inherit the current control, replacing any earlier
                    // assignment.
                    if (band.HasBands)
                        band.Bands.ControlMain = value;
                }
            }
        }

        /// <summary>
        /// Adds a band to the collection
        /// </summary>
        public void Add(Band band)
        {
            // The collection is marked dirty only while view state is tracked; Insert and Remove
            // do not mark it.
            InternalAdd(band);

            if (((IStateManager)this).IsTrackingViewState)
                SetDirty();
        }

        /// <summary>
        /// Returns the index of the band
        /// </summary>
        public int IndexOf(Band band)
        {
            return base.IndexOf(band);
        }

        /// <summary>
        /// Inserts a band at a specific location
        /// </summary>
        public void Insert(int index, Band band)
        {
            base.InternalInsert(index, band);
        }

        /// <summary>
        /// Checks if the band exists in the collection
        /// </summary>
        public bool Contains(Band band)
        {
            return base.Contains(band);
        }

        /// <summary>
        /// Checks if a band with the given key exists in the collection
        /// </summary>
        public bool Contains(string key)
        {
            // Keys are compared ordinally; duplicate keys are allowed, and the first match wins.
            foreach (Band band in List)
            {
                if (band.Key == key)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the band bound to the given data member
        /// </summary>
        public IBand FindByDataMember(string dataMember)
        {
            foreach (Band band in List)
            {
                // Returns the first band whose DataMember matches, or null when none does.
                if (band.DataMember == dataMember)
                    return band;
            }

            return null;
        }

        /// <summary>
        /// Removes a band from the collection
        /// </summary>
        public void Remove(Band band)
        {
            base.InternalRemove(band);
        }

        /// <summary>
        /// Removes all bands from the collection without notifying the owner.
        /// </summary>
        public override void Clear()
        {
            object owner = Owner;
            // Owner is detached during the clear and then restored, so the base clear has no owner
            // to notify.
            Owner = null;
            base.Clear();
            Owner = owner;
        }

        /// <summary>
        /// Gets or sets a band by index
        /// </summary>
        public Band this[int index]
        {
            get { return (Band)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Gets a band by key
        /// </summary>
        public Band this[string key]
        {
            get
            {
                foreach (Band band in List)
                {
                    if (band.Key == key)
                        return band;
                }

                return null;
            }
        }

        /// <summary>
        /// Creates a band
        /// </summary>
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            // The objectType name is ignored; every restored item is a plain Band.
            return new Band();
        }
    }
}
