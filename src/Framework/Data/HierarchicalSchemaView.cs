/*
 * Holds the schema of one level of a hierarchical data source: the data member it comes from, its
 * primary key fields, its field collection, whether it refers to itself, and the child views
 * beneath it. Fields and ChildViews are created once in the constructor and exposed without
 * setters, so callers fill the existing collections rather than replace them.
 */
using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework.Data
{
    public class HierarchicalSchemaView : IHierarchicalSchemaView
    {
        #region Members

        private string _dataMember;

        /// <summary>
        /// Null until a caller sets it, and nothing here checks that these key fields are members
        /// of Fields.
        /// </summary>
        private DataField[] _primaryKey;
        private DataFieldCollection _fields;

        private bool _isSelfReference;
        private List<IHierarchicalSchemaView> _childViews;

        #endregion //Members

        #region Constructor

        public HierarchicalSchemaView()
        {
            _fields = new DataFieldCollection();
            _childViews = new List<IHierarchicalSchemaView>();
        }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        public string DataMember
        {
            get { return _dataMember; }
            set { _dataMember = value; }
        }

        public DataField[] PrimaryKey
        {
            get { return _primaryKey; }
            set { _primaryKey = value; }
        }

        public DataFieldCollection Fields
        {
            get { return _fields; }
        }

        public bool IsSelfReference
        {
            get { return _isSelfReference; }
            set { _isSelfReference = value; }
        }

        public List<IHierarchicalSchemaView> ChildViews
        {
            get { return _childViews; }
        }

        #endregion //Public Properties

        #endregion //Properties
    }
}
