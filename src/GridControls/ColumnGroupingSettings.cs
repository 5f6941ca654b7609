using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Represents a group of ColumnGroupingSetting objects.
    /// </summary>
    public class ColumnGroupingSettings : ColumnSettingCollection
    {
        /// <summary>
        /// Default class constructor
        /// </summary>
        public ColumnGroupingSettings()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="band">Current Band</param>
        public ColumnGroupingSettings(IBand band)
        {
            Band = band;
        }

        /// <summary>
        /// Add Column Grouping Setting
        /// </summary>
        public void Add(ColumnGroupingSetting item)
        {
            InternalAdd(item);

            if (((IStateManager)this).IsTrackingViewState)
                SetDirty();
        }

        /// <summary>
        /// Returns Index by item
        /// </summary>
        public int IndexOf(ColumnGroupingSetting item)
        {
            return base.IndexOf(item);
        }

        /// <summary>
        /// Gets Column Grouping Setting by column key
        /// </summary>
        public ColumnGroupingSetting GetColumnGroupingSetting(string key)
        {
            foreach (ColumnGroupingSetting setting in List)
            {
                // Keys match using a case-insensitive comparison in the current culture, and the
                // first match wins.
                if (string.Equals(setting.ColumnKey, key, StringComparison.CurrentCultureIgnoreCase))
                    return setting;
            }

            return null;
        }

        /// <summary>
        /// Inserts column grouping setting at specific location
        /// </summary>
        public void Insert(int index, ColumnGroupingSetting item)
        {
            InternalInsert(index, item);
        }

        /// <summary>
        /// Checks if item exists in collection
        /// </summary>
        public bool Contains(ColumnGroupingSetting item)
        {
            return base.Contains(item);
        }

        /// <summary>
        /// Removes column grouping setting from collection
        /// </summary>
        public void Remove(ColumnGroupingSetting item)
        {
            InternalRemove(item);
        }

        /// <summary>
        /// Gets Column Grouping Setting by column key
        /// </summary>
        public ColumnGroupingSetting this[string columnKey]
        {
            get
            {
                // The string indexer defers to the base lookup, whose key matching may differ from
                // GetColumnGroupingSetting.
                return base[columnKey] as ColumnGroupingSetting;
            }
        }

        #region CollectionBase implementation

        /// <summary>
        /// Gets or sets Column Grouping Setting by index
        /// </summary>
        public ColumnGroupingSetting this[int index]
        {
            get { return (ColumnGroupingSetting)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Creates Column Grouping Setting
        /// </summary>
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            return new ColumnGroupingSetting();
        }

        #endregion
    }
}
