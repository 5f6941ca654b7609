using System;
using System.Web.UI;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;
using System.Web.UI;
using Infragistics.Web.UI;
using System.Web.Script;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.XPath;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// The base class for implementing a WebDataGrid.
    /// </summary>
    /// <exclude />
    public abstract class BaseGrid : FlatDataBoundControl, IXPathNavigable, IXPathDataNavigableParent, IXPathDataNavigableObject, ITemplateCollection
    {
        private FieldCollection _fieldCollection;
        private HeaderCaptionCollection _headerCaptions;
        private XmlContainer _headerXml;
        private ControlDataRecordCollection _records;
        private FooterCaptionCollection _footerCaptions;
        private XmlContainer _footerXml;
        private bool _isRendering;

        /// <summary>
        /// Initializes the record at the specified index.
        /// </summary>
        /// <param name="row">The record to initialize.</param>
        /// <param name="index">The index of the record.</param>
        protected internal abstract void InitRecord( ControlDataRecord row, int index );

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public BaseGrid()
            : base()
        {

        }
        #endregion

        #region Fields

        /// <summary>
        /// Gets the collection of field definitions for the grid. 
        /// </summary>
        protected internal virtual FieldCollection Fields
        {            
            get
            {
                if ( this._fieldCollection == null )
                {
                    // Creating the field collection also creates the header and footer captions,
                    // because those collections are built over the fields and must be registered
                    // in the header and footer XML before anything navigates them.
                    this._fieldCollection = this.CreateFieldCollection();
                    this._fieldCollection.ControlMain = this;
                    // The caption collections read Fields again, which now returns the stored
                    // instance, so this does not recurse.
                    this.EnsureHeaderCaptions();
                    this.EnsureFooterCaptions();
                }
                return this._fieldCollection;                
            }
        }        

        /// <summary>
        /// Gets a value that indicates whether the grid has initialized the field collection. 
        /// </summary>
        protected internal bool HasFields
        {
            get
            {
                return ( this._fieldCollection != null );
            }
        }

        #endregion

        #region HeaderCaptions
        /// <summary>
        /// Gets the collection of header captions for the grid. 
        /// These are the captions displayed in the header row of a grid.
        /// </summary>
        protected internal virtual HeaderCaptionCollection HeaderCaptions
        {
            get
            {
                this.EnsureHeaderCaptions();
                return this._headerCaptions;
            }
        }

        /// <summary>
        /// Ensures that the header captions are created and placed first in the header XML.
        /// </summary>
        protected virtual void EnsureHeaderCaptions()
        {
            if ( this._headerCaptions == null )
            {
                this._headerCaptions = this.CreateHeaderCaptions() as HeaderCaptionCollection;
            }
            // The containment check keeps repeated calls from inserting the same caption
            // collection twice; insertion at position 0 keeps the header captions ahead of
            // anything a derived grid adds to the header XML.
            if ( !this.HeaderXml.Contains( this._headerCaptions ) )
            {
                this.HeaderXml.Insert( 0, this._headerCaptions );
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the grid has initialized the HeaderCaptions. 
        /// </summary>
        protected internal bool HasHeaderCaptions
        {
            get
            {
                return ( this._headerCaptions != null );
            }
        }

        internal XmlContainer HeaderXml
        {
            get
            {
                if (_headerXml == null) 
                {
                    // The base container factory returns null, so HeaderXml is null here unless a
                    // derived grid overrides CreateHeaderXmlContainer; EnsureHeaderCaptions then
                    // fails on the Contains call.
                    _headerXml = this.CreateHeaderXmlContainer() as XmlContainer;

                }
                return _headerXml;
            }
        }

        internal virtual XmlContainer CreateHeaderXmlContainer()
        {
            return null;
        }

        internal bool HasHeaderXml
        {
            get
            {
                // Counts as present only when the container exists and holds at least one item, so
                // an empty header container adds no child node to the navigable XML.
                return (_headerXml != null && _headerXml.Count > 0);
            }
        }
        #endregion

        #region Records

        /// <summary>
        /// Gets the collection of data records for the grid. These are the rows in the grid.
        /// </summary>
        protected internal virtual ControlDataRecordCollection Records
        {
            get
            {
                if ( this._records == null )
                {
                    this._records = this.CreateRecordCollection();
                    this._records.ControlMain = this;
                }

                return this._records;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the grid has initialized the record collection. 
        /// </summary>
        protected internal bool HasRecords
        {
            get
            {
                return ( this._records != null );
            }
        }        
        #endregion 
             
        #region FooterCaptions
        /// <summary>
        /// Gets the collection of Footer captions for the grid. 
        /// These are the captions displayed in the footer row of a grid.
        /// </summary>
        protected internal virtual FooterCaptionCollection FooterCaptions
        {
            get
            {
                this.EnsureFooterCaptions();
                return this._footerCaptions;
            }
        }

        /// <summary>
        /// Ensures that the footer captions are created and added to the footer XML.
        /// </summary>
        protected virtual void EnsureFooterCaptions()
        {
            if ( this._footerCaptions == null )
            {
                this._footerCaptions = this.CreateFooterCaptions() as FooterCaptionCollection;
            }
            // Unlike the header, the footer captions are appended, so they come after any items
            // already in the footer XML.
            if ( !this.FooterXml.Contains( this._footerCaptions ) )
            {
                this.FooterXml.Add( this._footerCaptions );
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the grid has initialized the FooterCaptions. 
        /// </summary>
        protected internal bool HasFooterCaptions
        {
            get
            {
                return (this._footerCaptions != null);
            }
        }

        internal XmlContainer FooterXml
        {
            get
            {
                if (_footerXml == null)
                {
                    // As with the header, the base factory returns null and a derived grid must
                    // supply the container.
                    _footerXml = this.CreateFooterXmlContainer() as XmlContainer;

                }
                return _footerXml;
            }
        }

        internal virtual XmlContainer CreateFooterXmlContainer()
        {
            return null;
        }

        internal virtual bool HasFooterXml
        {
            get
            {
                return (_footerXml != null && _footerXml.Count > 0);
            }
        }
        #endregion
        
        #region DataSource

        /// <summary>
        /// Gets a value that indicates whether the control has a data source. 
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HasDataSource
        {
            get
            {
                // Either a declarative DataSourceID or an assigned DataSource object counts as a
                // data source.
                return ( !string.IsNullOrEmpty( this.DataSourceID ) || this.DataSource != null );
            }
        }
        #endregion

        #region IsRendering
        /// <summary>
        /// Gets or sets a value indicating whether the grid items are being rendered.
        /// </summary>
        protected internal bool IsRendering
        {
            get
            {
                return this._isRendering;
            }
            set
            {
                this._isRendering = value;
            }
        }
        #endregion
      
        /// <summary>
        /// Gets the amount of space between grid cells.
        /// </summary>
        [DefaultValue( 0 )]
        public virtual int CellSpacing
        {
            // The base grid always reports zero spacing and ignores any assigned value.
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets the IDs of the key fields representing the unique identifiers for each item in the collection of data records.
        /// </summary>   
        [DefaultValue( "" )]
        [LocalizedCategory( "LC_Data" )]
        [LocalizedDescription( "LD_WDG_P_DataKeyFields" )]
        [Editor( "Infragistics.Web.UI.Design.SchemaDropDownUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )]
        public override string DataKeyFields
        {
            get
            {
                return base.DataKeyFields;
            }
            set
            {
                string originalKeyValue = base.DataKeyFields;
                base.DataKeyFields = value;

                // The date-key scan runs again only when the key list actually changes and the
                // control is on a page, since it reads the data view and the records.
                if (originalKeyValue != value && Page != null)
                {
                    CheckForDateDatakey();
                }
            }
        }

        #region Methods Protected internal
        /// <summary>
        /// Creates a new collection for records. 
        /// </summary>
        /// <returns>A new ControlDataRecordCollection instance.</returns>
        protected internal virtual ControlDataRecordCollection CreateRecordCollection()
        {
            return new ControlDataRecordCollection( this );
        }

        /// <summary>
        /// Creates a new record for the grid. 
        /// </summary>
        /// <returns>A new ControlDataRecord instance.</returns>
        protected internal virtual ControlDataRecord CreateRecord()
        {
            return new ControlDataRecord();
        }

        /// <summary>
        /// Creates a new field collection. 
        /// </summary>
        /// <returns>A new FieldCollection instance.</returns>
        protected internal virtual FieldCollection CreateFieldCollection()
        {
            return new FieldCollection( this );
        }

        /// <summary>
        /// Creates a new collection for headers. 
        /// </summary>
        /// <returns>A new HeaderCaptionCollection instance.</returns>
        protected internal virtual FieldCaptionCollection CreateHeaderCaptions()
        {
            return new HeaderCaptionCollection( this.Fields );
        }

        /// <summary>
        /// Creates a new collection for footers. 
        /// </summary>
        /// <returns>A new FooterCaptionCollection instance.</returns>
        protected internal virtual FieldCaptionCollection CreateFooterCaptions()
        {
            return new FooterCaptionCollection( this.Fields );
        }

        /// <summary>
        /// Creates the renderer used to write out the grid.
        /// </summary>     
        protected override RendererBase CreateRenderer()
        {
            return new RendererBase();
        }
        
        /// <summary>
        /// Adds a field to the collection.
        /// </summary>
        /// <param name="field">The field to be added.</param>
        /// <param name="key">The name of the field.</param>
        /// <param name="headerText">The caption displayed for the field in the header.</param>
        protected internal virtual void AddField( ControlDataField field, string key, string headerText )
        {
            field.Key = key;
            this.Fields.Add( field );
            field.HeaderCaption.Text = headerText;
        }
        #endregion

        #region IXPathDataNavigableParent

        #region member variables

        XPathGridRoot _xmlRoot;
        XPathGridData _xml;
       
        #endregion
        #region properties

        /// <summary>
        /// Gets the root node of the XPath navigator.
        /// </summary>
        protected internal virtual XPathGridRoot XmlRoot
        {
            get
            {
                if ( this._xmlRoot == null )
                    this._xmlRoot = new XPathGridRoot( this );

                return this._xmlRoot;
            }
        }

        /// <summary>
        /// Resets internal variables that keep track of the control's state.
        /// </summary>
        protected virtual void ResetXml()
        {
            // Clearing the cached navigation objects forces the XML tree and its child list to be
            // rebuilt on the next access.
            this._xml = null;
            this._xmlRoot = null;
            this._xpathChildren = null;            
        }

        #endregion
        #region methods

        #region Internal

        #region IXPathDataNavigableObject Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get
            {
                if ( this._xml == null )
                {
                    this._xml = new XPathGridData( this, this.XmlRoot );
                }
                return this._xml;
                
            }
        }

        void IXPathDataNavigableObject.Reset()
        {
            // ResetXml must run first so that the navigation objects built over the old header,
            // footer and caption collections are dropped before those collections are replaced.
            this.ResetXml();

            // call ResetXml before resetting these
            this._headerXml = null;
            this._footerXml = null;
            this._headerCaptions = null;
            this._footerCaptions = null;
            // Unlike the column-change reset, this keeps the field and record collections and only
            // empties them, and it assumes both were already created.
            this._fieldCollection.Clear();
            this._records.Clear();
        }
        #endregion
      
         
        /// <summary>
        /// Resets the XML after columns have been updated.
        /// </summary>
        internal void ResetXmlDueToColumnChanges()
        {
            this.ResetXml();

            // call ResetXml before resetting these
            this._headerXml = null;
            this._footerXml = null;
            this._headerCaptions = null;
            this._footerCaptions = null;
            // Dropping the field collection makes the next Fields access rebuild it together with
            // fresh header and footer captions.
            this._fieldCollection = null;
            if (this._records != null)
            {
                this._records.Clear();
            }
        }

        #endregion // Internal

        #endregion
        #endregion
     

        #region IXPathNavigable (implementation for the grid as a whole)


        /// <summary>
        /// Creates a new XPathNavigator object for navigating through the BaseDataGrid.

        /// </summary>
        /// <returns>
        /// An XPathNavigator object for navigating the control.
        /// </returns>
        /// <PermissionSet>
        ///   <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/>
        ///   <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="demand for Path to the client script library directory on the server and for Path on all the script files found in the directory. Associated enumeration: AllLocalFiles"/>
        /// </PermissionSet>
        public virtual System.Xml.XPath.XPathNavigator CreateNavigator()
        {
            XPathDataNavigator nav = new XPathDataNavigator( this.XmlRoot );
            return nav;
        }

        
        #endregion IXPathNavigable



        #region IXPathDataNavigableParent
        #region member variables
        static JavaScriptSerializer _jsSerializer;
        List<IXPathDataNavigableChild> _xpathChildren;
        #endregion
        #region properties

        static internal JavaScriptSerializer JavaScriptSerializer
        {
            get
            {
                if ( _jsSerializer == null )
                {
                    _jsSerializer = new JavaScriptSerializer();
                }
                return _jsSerializer;
            }
        }


        /// <summary>
        /// Gets the list of XPathDataNavigableChild objects that belong under the WebDataGrid children.xml node.
        /// </summary>
        protected List<IXPathDataNavigableChild> XPathChildren
        {
            get
            {
                if ( this._xpathChildren == null )
                {
                    this._xpathChildren = new List<IXPathDataNavigableChild>();
                }
                return this._xpathChildren;
            }
        }
        #endregion
        #region methods
        #region Protected internal
        /// <summary>
        /// Ensures that the grid has initialized the XPath children collection used for XML navigation.
        /// </summary>
        /// <returns>True if the collection has items. Otherwise, false.</returns>
        protected internal virtual bool EnsureXPathChildren()
        {
            if ( this._xpathChildren != null )
                return true;

            // count how many children there may be
            int childCount = 0;
            // The first pass only counts, so that a grid with nothing to show returns false
            // without creating the child list.
            if (HasHeaderXml)
                childCount++;

            if ( HasFields && this.Fields.Count > 0 )
                childCount++;

            if ( HasFooterXml)
                childCount++;

            // Reading Records creates the record collection if it does not exist yet.
            if ( this.Records.Count > 0 )
                childCount++;
            // The child list stays null in this case, so the next call counts again.
            if ( childCount == 0 )
                return false;
            if (HasHeaderXml)
                this.XPathChildren.Add(HeaderXml);

            if ( HasFields && this.Fields.Count > 0 )
                this.XPathChildren.Add( this.Fields );

            if (HasFooterXml)
                this.XPathChildren.Add(FooterXml);

            // Records are always added last, even when empty, as long as one of the other parts is
            // present. The order header, fields, footer, records is the sibling order the
            // navigator sees.
            this.XPathChildren.Add( this.Records );

            return true;
        }
        #endregion

        #region IXPathDataNavigableParent Members

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
        {
            if ( this.EnsureXPathChildren() )
            {
                // EnsureXPathChildren returns true only when the list holds at least the records
                // entry, so index 0 exists.
                return this.XPathChildren[0];
            }
            return null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling( IXPathDataNavigableChild item )
        {
            if ( this.EnsureXPathChildren() )
            {
                int i = 0;
                for ( ; i < this.XPathChildren.Count; i++ )
                {
                    // Siblings are matched by reference, not by value equality.
                    if ( (object)this.XPathChildren[i] == (object)item )
                        break;
                }
                // When the item is not found, i equals Count and no sibling is returned; the last
                // child also has no next sibling.
                if ( i < this.XPathChildren.Count - 1 )
                {
                    return this.XPathChildren[i + 1];
                }
            }
            return null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling( IXPathDataNavigableChild item )
        {
            if ( this.EnsureXPathChildren() )
            {
                int i = 0;
                for ( ; i < this.XPathChildren.Count; i++ )
                {
                    if ( (object)this.XPathChildren[i] == (object)item )
                        break;
                }
                // The first child has no previous sibling, and an item that is not in the list
                // yields null.
                if ( i > 0 && i < this.XPathChildren.Count )
                {
                    return this.XPathChildren[i - 1];
                }
            }
            return null;
        }
        #endregion
        #endregion
        #endregion


        #region Grid Templating
       

        /// <summary>
        /// The collection of templates for various elements of the GUI.  Each template should have a unique <em>TemplateID</em> so that it may be selected using the <em>TemplateID</em> property of elements such as Rows, Footers, The Pager and the Unit Bars.
        /// </summary>
        [PersistenceMode( PersistenceMode.InnerProperty )]
        [LocalizedDescription( "LD_P_Templates" )]
        [Browsable( false )]
        public ControlCollection Templates
        {
            get
            {
                if ( this._templates == null )
                {
                    this._templates = new ControlCollection( this );
                }

                return this._templates;
            }
        }

        /// <summary>
        /// Find a template in the Templates collection by TemplateID
        /// </summary>
        /// <param name="templateId">The template ID.</param>
        /// <returns>The template with the matching ID or null.</returns>
        public virtual ItemTemplate FindTemplateById( string templateId )
        {
            foreach ( ItemTemplate item in this.Templates )
            {
                // The first template with a matching ID wins. Every control in Templates is cast
                // to ItemTemplate, so any other control type there throws during enumeration.
                if ( item.TemplateID == templateId )
                    return item;
            }

            return null;
        }

  

        #region Template Management
        ControlCollection _templates;
        ItemTemplateMap _itemTemplateMap;


        /// <summary>
        /// Gets the item template map.
        /// </summary>
        /// <value>The item template map.</value>
        protected internal ItemTemplateMap ItemTemplateMap
        {
            get
            {
                if ( this._itemTemplateMap == null )
                {
                    this._itemTemplateMap = new ItemTemplateMap();
                }

                return this._itemTemplateMap;
            }
        }

        /// <summary>
        /// Instantiates all of the templates in the ItemTemplateMap
        /// </summary>
        public override void EnsureTemplates()
        {
            this.InstantiateTemplates();
        }

        /// <summary>
        /// Instantiates the templates.
        /// </summary>
        protected internal virtual void InstantiateTemplates()
        {
            foreach ( Pair p in this.ItemTemplateMap )
            {
                // Each map entry pairs an item's ID pair with a template ID; the item is looked up
                // from the current records and may be null, in which case InstantiateTemplate does
                // nothing.
                ItemIDPair pair = p.First as ItemIDPair;

                // get the item from the idpair and see if the template has an overridden template property
                ControlDataItem item = this.Records.GetItemFromIDPair( pair );
                this.InstantiateTemplate( item, null, p.Second as string );
            }
        }

        /// <summary>
        /// Instantiates the template indicated by id for the specified item
        /// </summary>
        /// <param name="item">The item to instantiate the specified template for.</param>
        /// <param name="defaultTemplate">The default template to use.</param>
        /// <param name="id">The template ID</param>
        protected internal virtual void InstantiateTemplate( ITemplatedGridObject item, ITemplate defaultTemplate, string id )
        {
            if ( item == null )
                return;


            // else find the appropriate template
            ITemplate template = null;

            ItemTemplate itemTemplate = null;

            // if we already have an instantiated template, don't instantiate again
            if ( item.HasTemplate )
                return;

            // if there's an item template here, use it
            if ( item.Template != null)
            {
                    template = item.Template;
                    
            }

            //else if there's an id, find the template with the matching id
            else if ( item.TemplateId != string.Empty )
            {
                itemTemplate = this.FindTemplateById( item.TemplateId );

                // A TemplateID that names no template in the Templates collection is treated as an
                // error rather than falling back to the default.
                if ( itemTemplate == null )
                {
                    throw new Exception( string.Format( SR.GetString( "WDG_BG_TemplateNotFound" ), item.TemplateId ) );
                }

                template = itemTemplate.Template;
            }

                // otherwise use the default
                                
            else if ( defaultTemplate != null )
            {
                template = defaultTemplate;               
            }


            // The template may still be null here when the item has neither its own template nor a
            // TemplateID and no default was given.
            RunBot.InstantiateTemplate( item, template, id );

            // Data binding runs only when a template container was actually created.
            if ( item.HasTemplate )
                item.TemplateContainer.DataBind();


        }
        #endregion


        #endregion

            /// <summary>
            /// Saves view state for the WebDataGrid.
            /// </summary>
            /// <returns></returns>
            /// <PermissionSet>
            ///   <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/>
            ///   <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="demand for Path to the client script library directory on the server and for Path on all the script files found in the directory. Associated enumeration: AllLocalFiles"/>
            /// </PermissionSet>
            protected override object SaveViewState()
            {
                // The date-key flag and index list are written just before saving so that they
                // travel in the base view state, which is saved next.
                if (HasDateDataKey)
                {
                    this.ViewState["_hasDateDataKey"] = true;
                    this.ViewState["_dateKeyIndeces"] = _dateIndeces;
                }
                
                // State is a two-item list: the base view state first, then the field collection's
                // state, or null when the fields were never created. LoadViewState reads the same
                // positions.
                return new ArrayList() {base.SaveViewState(),
                                        _fieldCollection == null?  null: ((IStateManager)Fields).SaveViewState()};
            }

            /// <summary>
            /// Loads view state for the grid.
            /// </summary>
            /// <param name="savedState"></param>
            /// <PermissionSet>
            ///   <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/>
            ///   <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="demand for Path to the client script library directory on the server and for Path on all the script files found in the directory. Associated enumeration: AllLocalFiles"/>
            /// </PermissionSet>
            protected override void LoadViewState(object savedState)
            {
                ArrayList stateBag = savedState as ArrayList;
                if (stateBag != null)
                {
                    base.LoadViewState(stateBag[0]);

                    // Restoring the flag from view state avoids a new schema scan on postback, so
                    // client date strings can be converted before any data binding.
                    if (this.ViewState["_hasDateDataKey"] != null)
                    {
                        _hasDateDataKey = true;
                        _dateIndeces = this.ViewState["_dateKeyIndeces"] as string;
                    }

                    // Fields are rebuilt only when field state was saved, which keeps an untouched
                    // grid from creating the collection.
                    if (stateBag[1] != null)
                    {
                        ((IStateManager)Fields).LoadViewState(stateBag[1]);
                        // check to see if we need to link the dataSourceField.
                        foreach (ControlDataField field in this.Fields)
                        {
                            BoundDataField boundField = field as BoundDataField;
                            if (boundField != null)
                            {
                                // Field state holds only field names, so each bound field is
                                // linked again to the matching schema field of the current data
                                // source. Fields with no match keep no source field.
                                DataSourceObjectView view = this.GetDataView();
                                if (view != null && view.DataAdapter != null)
                                {
                                    DataFieldCollection schema = view.DataAdapter.Schema;
                                    DataField fld = schema.Find(boundField.DataFieldName, true);
                                    if (fld != null)
                                    {
                                        boundField.DataSourceField = fld;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Persists the view state.
            /// </summary>
            /// <PermissionSet>
            ///   <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/>
            ///   <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="demand for Path to the client script library directory on the server and for Path on all the script files found in the directory. Associated enumeration: AllLocalFiles"/>
            /// </PermissionSet>
            protected override void TrackViewState()
            {
                base.TrackViewState();
                // The field collection starts tracking only if it already exists, which avoids
                // creating it just to track.
                if (_fieldCollection!=null)
                    ((IStateManager)Fields).TrackViewState();
            }


            #region DateTime DataKey Helpers

            protected void CheckForDateDatakey()
            {
                if (GetDataView() == null)
                {
                    return;
                }
                // DataKeyFields is a comma-separated list; the position of each key in this list
                // is the index recorded for date keys. For "OrderID,ShipDate" a date ShipDate
                // records "1,".
                string[] keys = DataKeyFields.Split(new char[] { ',' });
                int dx = 0;
                
                // Setting the flag to false also clears the saved index list, so each scan starts
                // from an empty set.
                HasDateDataKey = false;
                object sampleKeyValue = null;
                foreach (string dKey in keys)
                {
                    DataField df = GetDataView().DataAdapter.Schema.Find(dKey, true);
                    if (df != null)
                    {
                        if (df.Type == typeof(DateTime) || df.Type == typeof(Nullable<DateTime>))
                        {
                            HasDateDataKey = true;
                            if (_dateIndeces == null)
                            {
                                _dateIndeces = string.Empty;
                            }
                            // Each index is stored followed by a comma, for example "0,2,". The
                            // lookup searches for "i," inside this string, so index 2 also matches
                            // inside "12,".
                            if (!_dateIndeces.Contains(dx + ","))
                            {
                                _dateIndeces += dx + ",";
                            }
                        }
                    }
                    // A schema type of object says nothing about the data, so the value in the
                    // first record is inspected instead. With no records such a key is never
                    // marked as a date.
                    if (df != null && df.Type == typeof(object) && Records.Count > 0)
                    {
                        sampleKeyValue = Records[0].DataSourceRecord.GetValue(df.Name);
                        if (sampleKeyValue != null && sampleKeyValue.GetType() == typeof(DateTime))
                        {
                            HasDateDataKey = true;

                            if (_dateIndeces == null)
                            {
                                _dateIndeces = string.Empty;
                            }
                            if (!_dateIndeces.Contains(dx + ","))
                            {
                                _dateIndeces += dx + ",";
                            }
                        }
                    }

                    dx++;
                }
            }

            bool _hasDateDataKey;
            internal bool HasDateDataKey
            {
                get { return _hasDateDataKey; }
                set
                {
                    _hasDateDataKey = value;
                    // The flag is mirrored in view state at once so that it survives even if it is
                    // changed after the save step has begun.
                    if (value)
                    {
                        this.ViewState["_hasDateDataKey"] = true;
                    }
                    else
                    {
                        this.ViewState.Remove("_hasDateDataKey");
                        this.ViewState.Remove("_dateKeyIndeces");
                        _dateIndeces = string.Empty;
                    }
                }
            }
            internal string _dateIndeces;

            internal DateTime ConvertClientStringToServerDate(string dateString)
            {
                // The client format is seven '~'-separated integers: year, month, day, hour,
                // minute, second and millisecond. For example "2013~5~9~14~3~7~250" gives 9 May
                // 2013 14:03:07.250.
                string[] parts = dateString.Split(new char[] { '~' });
                if (parts != null && parts.Length == 7)
                {
                    // int.Parse throws on a part that is not a number, and the DateTime
                    // constructor throws on an out-of-range month, day or time.
                    DateTime dt = new DateTime(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
                    return dt.AddMilliseconds(int.Parse(parts[6]));
                }
                // Any other number of parts yields DateTime.MinValue rather than an error.
                return default(DateTime);
            }
            internal string ConvertServerDateToClientString(DateTime date)
            {
                // Parts are not zero-padded, so round-tripping depends only on the '~' separators;
                // ConvertClientStringToServerDate reads this format back.
                return date.Year + "~" + date.Month + "~" + date.Day + "~" + date.Hour + "~" + date.Minute + "~" + date.Second + "~" + date.Millisecond;
            }

            internal Dictionary<string, object> FixIdPairForClient(Dictionary<string, object> idPair)
            {
                // ItemIDPair is checked first. The row keys are converted in place in the existing
                // array, and the column ID pair is left as is.
                if (idPair is ItemIDPair)
                {
                    ItemIDPair pair = idPair as ItemIDPair;
                    object[] keys = pair.RecordIDPair.Key;
                    for (int i = 0; i < keys.Length; i++)
                    {
                        object key = keys[i];
                        // Any DateTime key is converted, whether or not its position is listed in
                        // the date index list.
                        if (key != null && key is DateTime)
                        {
                            keys[i] = ConvertServerDateToClientString((DateTime)key);
                        }
                    }
                    pair.RecordIDPair.Key = keys;

                    return pair;
                }
                if (idPair is IDPair)
                {
                    IDPair pair = idPair as IDPair;
                    object[] keys = pair.Key;
                    for (int i = 0; i < keys.Length; i++)
                    {
                        object key = keys[i];
                        if (key != null && key is DateTime)
                        {
                            keys[i] = ConvertServerDateToClientString((DateTime)key);
                        }
                    }
                    pair.Key = keys;
                }
                return idPair;
            }
            internal Dictionary<string, object> FixIdPairFromClient(Dictionary<string, object> idPair)
            {
                if (idPair is ItemIDPair)
                {
                    ItemIDPair pair = idPair as ItemIDPair;
                    object[] keys = pair.RecordIDPair.Key;
                    for (int i = 0; i < keys.Length; i++)
                    {
                        object key = keys[i];
                        // Only string keys at positions listed in the date index list are parsed
                        // as dates, so a string key that happens to contain '~' at another
                        // position stays text.
                        if (key is string && _dateIndeces != null && _dateIndeces.Contains(i + ","))
                        {
                            keys[i] = ConvertClientStringToServerDate((string)key);
                        }
                    }
                    pair.RecordIDPair.Key = keys;

                    return pair;
                }
                if (idPair is IDPair)
                {
                    IDPair pair = idPair as IDPair;
                    object[] keys = pair.Key;
                    for (int i = 0; i < keys.Length; i++)
                    {
                        object key = keys[i];
                        if (key is string && _dateIndeces != null && _dateIndeces.Contains(i + ","))
                        {
                            keys[i] = ConvertClientStringToServerDate((string)key);
                        }
                    }
                    pair.Key = keys;
                }
                return idPair;
            }
            #endregion //DateTime DataKey Helpers

        }
                

         
}
