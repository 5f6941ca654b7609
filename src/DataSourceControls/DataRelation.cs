using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Represents a relationship between 2 data objects.
    /// </summary>
    [ToolboxItem(false)]
    public class DataRelation : ObjectBase, ICollectionObject
    {
        private const string CHILDDATAVIEWID_KEY = "DR0";
        private const string CHILDCOLUMNS_KEY = "DR1";
        private const string PARENTDATAVIEWID_KEY = "DR2";
        private const string PARENTCOLUMNS_KEY = "DR3";

        private DataRelationCollection _ownerCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataRelation"/> class.
        /// </summary>
        public DataRelation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataRelation"/> class.
        /// </summary>
        /// <param name="parentDataViewID">The ID of the parent data view.</param>
        /// <param name="parentColumns">The parent columns.</param>
        /// <param name="childDataViewID">The ID of the child data view.</param>
        /// <param name="childColumns">The child columns.</param>
        public DataRelation(string parentDataViewID, string[] parentColumns, string childDataViewID, string[] childColumns)
            : this()
        {
            this.ParentDataViewID = parentDataViewID;
            this.ParentColumns = parentColumns;
            this.ChildDataViewID = childDataViewID;
            this.ChildColumns = childColumns;
        }

        /// <summary>
        /// Validates the relationship.
        /// </summary>
        public void Validate()
        {
            // When only one side is set, the other getter returns an empty array, so the lengths
            // are compared and the check fails; the early return for both null is never reached
            // through these getters.
            string[] parentColumns = this.ParentColumns;
            string[] childColumns = this.ChildColumns;

            if (parentColumns == null && childColumns == null)
            {
                return;
            }

            if (parentColumns.Length != childColumns.Length)
            {
                throw new ArgumentException(SR.GetString("EX_DifferentNumberParentChildColumns"));
            }
        }

        #region Exposed properies

        /// <summary>
        /// Gets the owner collection of this object.
        /// </summary>
        [ Browsable(false) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataRelationCollection OwnerCollection
        {
            get
            {
                return this._ownerCollection;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the child data view.
        /// </summary>
        public string ChildDataViewID
        {
            get
            {
                return this.GetValue(CHILDDATAVIEWID_KEY, string.Empty);
            }
            set
            {
                this.SetValue(CHILDDATAVIEWID_KEY, value);
            }
        }

        /// <summary>
        /// Gets or sets the child columns.
        /// </summary>
        [TypeConverter(typeof(ColumnNamesConverter))]
        public string[] ChildColumns
        {
            // Columns are stored joined by commas and split on commas again, regardless of
            // culture; a column name containing a comma comes back as two names.
            get
            {
                string stringValue = this.GetValue(CHILDCOLUMNS_KEY, string.Empty);
                return ConvertFromStringToArray(stringValue);
            }
            set
            {
                string stringValue = ConvertFromArrayToString(value);
                this.SetValue(CHILDCOLUMNS_KEY, stringValue);
            }
        }

        /// <summary>
        /// Gets or sets the ID of the parent data view.
        /// </summary>
        public string ParentDataViewID
        {
            get
            {
                return this.GetValue(PARENTDATAVIEWID_KEY, string.Empty);
            }
            set
            {
                this.SetValue(PARENTDATAVIEWID_KEY, value);
            }
        }

        /// <summary>
        /// Gets or sets the parent columns.
        /// </summary>
        [TypeConverter(typeof(ColumnNamesConverter))]
        public string[] ParentColumns
        {
            get
            {
                string stringValue = this.GetValue(PARENTCOLUMNS_KEY, string.Empty);
                return ConvertFromStringToArray(stringValue);
            }
            set
            {
                string stringValue = ConvertFromArrayToString(value);
                this.SetValue(PARENTCOLUMNS_KEY, stringValue);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the relationship is self referencing.
        /// </summary>
        public bool IsSelfReferencing
        {
            // Also true when both IDs are left as the empty string.
            get
            {
                return this.ChildDataViewID == this.ParentDataViewID;
            }
        }
        #endregion

        #region ICollectionObject Members

        string ICollectionObject.GetObjectType()
        {
            return "DataRelation";
        }

        void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
        {
            this._ownerCollection = null;
        }

        void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
        {
            this._ownerCollection = owner as DataRelationCollection;
        }

        /// <summary>
        /// Marks every stored key dirty, so the whole object is written out again the next time
        /// view state is saved.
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

        #region Private methods

        /// <summary>
        /// Empty gives an empty array. A null reaching Split would throw, but GetValue defaults to
        /// empty.
        /// </summary>
        private string[] ConvertFromStringToArray(string stringValue)
        {
            if (stringValue != null && stringValue.Length == 0)
            {
                return new string[0];
            }

            string[] stringArrayValue = stringValue.Split(',');

            for (int index = 0; index < stringArrayValue.Length; index++)
            {
                stringArrayValue[index] = stringArrayValue[index].Trim();
            }

            return stringArrayValue;
        }

        private string ConvertFromArrayToString(string[] arrayValue)
        {
            if (arrayValue == null)
            {
                return string.Empty;
            }

            return string.Join(",", arrayValue);
        }
        #endregion
    }
}
