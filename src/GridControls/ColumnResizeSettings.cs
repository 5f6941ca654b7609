using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Web;

using Infragistics.Shared;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;


namespace Infragistics.Web.UI.GridControls {
    /// <summary>
    /// Represents a collection of ColumnResizeSetting objects. 
    /// </summary>
    public class ColumnResizeSettings : ColumnSettingCollection {
        /// <summary>
        /// Initializes a new instance of the <see cref="Infragistics.Web.UI.GridControls.ColumnResizeSettings"/> class.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public ColumnResizeSettings(WebDataGrid grid)
            : base(grid) {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Infragistics.Web.UI.GridControls.ColumnResizeSettings"/> class.
        /// </summary>
        public ColumnResizeSettings() : base() { }

        /// <summary>
        /// Creates the collection objects.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns></returns>        
        protected internal override ICollectionObject CreateCollectionObject(string objectType) {
            // The objectType argument is ignored; every restored entry becomes a
            // ColumnResizeSetting bound to this collection's grid.
            return new ColumnResizeSetting(this.Grid);
        }



        /// <summary>
        /// Adds the specified resize setting.
        /// </summary>
        /// <param name="columnResizeSetting">The resize setting.</param>
        public void Add(ColumnResizeSetting columnResizeSetting) {
            // Only changes made after tracking has started mark the collection dirty. Items added
            // during markup parsing are not dirty, so they are not saved into view state.
            base.InternalAdd(columnResizeSetting);
            if (((System.Web.UI.IStateManager)this).IsTrackingViewState) {
                this.SetDirty();
            }
        }



        /// <summary>
        /// Returns the index of the first occurrence of a value in a one-dimensional Array or in a portion of the array.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public int IndexOf(ColumnResizeSetting item) {
            return base.IndexOf(item);
        }
        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public void Insert(int index, ColumnResizeSetting item) {
            // Unlike Add, this does not mark the collection dirty. An insert made while tracking
            // may therefore not persist across postbacks.
            base.InternalInsert(index, item);
        }

        /// <summary>
        /// Determines whether the specified value is in this Array.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// 	<c>true</c> if the specified item is in this Array; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(ColumnResizeSetting item) {
            return base.Contains(item);
        }

        /// <summary>
        /// Removes the specified column resize setting.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Remove(ColumnResizeSetting item) {
            // Unlike Add, this does not call SetDirty.
            base.InternalRemove(item);
        }
        /// <summary>
        /// Gets or sets the <see cref="Infragistics.Web.UI.GridControls.ColumnResizeSetting"/> with the specified index.
        /// </summary>
        /// <value>The <see cref="Infragistics.Web.UI.GridControls.ColumnResizeSetting"/>.</value>
        public new ColumnResizeSetting this[int index] {
            get {
                // The cast throws if the slot holds an object that is not a ColumnResizeSetting.
                return (ColumnResizeSetting)List[index];
            }
            set {
                List[index] = value;
            }
        }
        /// <summary>
        /// Returns the ColumnResizeSetting associated with the specified field,key,name
        /// </summary>
        /// <param name="columnKey">UniqueName match</param>
        /// <returns>ColumnResizeSetting or null if not found</returns>
        public new ColumnResizeSetting this[string columnKey] {
            get {
                // The "as" cast returns null both when the key is missing and when the entry is
                // another ColumnSetting type.
                return base[columnKey] as ColumnResizeSetting;
            }
        }
    }
}
