using System;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Used to define how a DataItem is bound to a given object
    /// </summary>
    public class DataBinding : ObjectBase, IDataSourceViewSchemaAccessor, IDataBinding
    {
        #region Statics

        /// <summary>
        /// The schema object is kept in ViewState under this key, so it persists across postbacks
        /// together with the binding.
        /// </summary>
        protected const string DATASOURCE_VIEW_SCHEMA                  = "W2";
        private const string DEPTH = "b1";
        private const string DATAMEMBER = "b2";
        private const string KEYTAG = "b3";
        #endregion
        
        private PropertyDescriptorCollection _descriptors;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataBinding()
        {
        }
        #region Props

        /// <summary>
        /// Returns or sets the name of the selection object in the datasource to use for the node
        /// </summary>
        [LocalizedDescription("WebBinding_DataMember")]
        [DefaultValue("")]
        [LocalizedCategory("LC_DataCriteria")]
        public virtual string DataMember { get { return GetValue(DATAMEMBER, string.Empty); } set { SetValue(DATAMEMBER, value); } }

        /// <summary>
        /// Returns or sets the depth level this node should be used with
        /// </summary>
        [LocalizedCategory("LC_DataCriteria")]
        [LocalizedDescription("WebBinding_Depth")]
        [DefaultValue(-1)]
        public virtual int Depth { get { return GetValue(DEPTH, -1); } set { SetValue(DEPTH, value); } }

        /// <summary>
        /// Returns or sets the member this items key should be bound to
        /// </summary>
        [LocalizedDescription("WebBinding_KeyField")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DefaultValue("")]
        public virtual string KeyField { get { return GetValue(KEYTAG, string.Empty); } set { SetValue(KEYTAG, value); } }
        #endregion

        protected PropertyDescriptorCollection Descriptors
        {
            get { return _descriptors;  }
        }
  


        #region IDataBinding Members

        void IDataBinding.PreBind( PropertyDescriptorCollection descriptors )
        {
            // The descriptors are cached before the virtual hook runs, so overrides can already
            // read Descriptors.
            _descriptors = descriptors;
            this.PreBind( descriptors );
        }

        protected virtual void PreBind( PropertyDescriptorCollection descriptors )
        {
        }

        void IDataBinding.BindValue( IDataObject webObject, object value )
        {
            this.BindValue( webObject, value );
        }

        protected virtual void BindValue( IDataObject webObject, object value )
		{
		}

        bool IDataBinding.ShouldBindToNextLevel( IHierarchicalDataObject webObject, IHierarchyData hierarchyData )
        {
            return ShouldBindToNextLevel( webObject, hierarchyData );
        }

        protected virtual bool ShouldBindToNextLevel( IHierarchicalDataObject webObject, IHierarchyData hierarchyData )
        {
            // By default binding always descends to the next hierarchy level; subclasses return
            // false to stop.
            return true;
        }

        #endregion

        #region IDataSourceViewSchemaAccessor Members

        object IDataSourceViewSchemaAccessor.DataSourceViewSchema
        {
            get 
            { 
                return this.ViewState[DATASOURCE_VIEW_SCHEMA];
            }
            set
            {
                this.ViewState[DATASOURCE_VIEW_SCHEMA] = value;
            }
        }

        #endregion

    }
}
