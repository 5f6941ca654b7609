using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Drawing;
using System.Security.Permissions;

using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework.AppStyling;


using DataRecord = Infragistics.Web.UI.Framework.Data.DataRecord;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Represents a datasource control that exposes hierarchical data view to web client consumers such as the WebHierarchicalDataGrid. 
    /// </summary>
    [UltraLicense( "WebHierarchicalDataSource" )]
    [ParseChildren( true )]
    [ToolboxData("<{0}:WebHierarchicalDataSource runat=server></{0}:WebHierarchicalDataSource>")]
    [LicenseProvider( typeof( UltraLicenseProvider ) )]
    [Designer( "Infragistics.Web.UI.Design.HierarchicalDataSourceDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb" )]
    [AspNetHostingPermission( SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal )]
    [ToolboxBitmap( typeof( WebHierarchicalDataSource ), "WebHierarchicalDataSource.png" )]
    public class WebHierarchicalDataSource : FlatDataBoundControl, IHierarchicalSchemaProvider, IHierarchicalDataSource, IDataSource, IUltraLicensedComponent
    {
        #region Constants

        /// <summary>
        /// Key under which RootDataViewID is kept in ViewState. Renaming it means values saved by
        /// an earlier postback are no longer found, and the property reads as empty.
        /// </summary>
        private const string ROOTDATAVIEWID_KEY = "WHDS0";

        #endregion // Constants

        #region Event keys

        private static readonly object EventDataSourceChanged = new object();
        private static readonly object EventDeleted = new object();
        private static readonly object EventDeleting = new object();
        private static readonly object EventInserted = new object();
        private static readonly object EventInserting = new object();
        private static readonly object EventUpdated = new object();
        private static readonly object EventUpdating = new object();
        private static readonly object EventViewStateLoaded = new object();

        #endregion // Event keys

        #region Delegates

        /// <summary>
        /// Returns the fields of the specified dataview.
        /// </summary>
        internal delegate DataFieldCollection GetDataViewFieldsHandler( DataView dataView );

        #endregion // Delegates
        
        #region Private Members
        private DataRelationCollection _dataRelations;
        private DataViewCollection _dataViews;
        private Hashtable _cachedDataRecords;
        private Dictionary<string, WebHierarchicalFlatDataSourceView> _flatViews;
        private UltraLicense license;
        #endregion // Private Members        
        #region Methods

        #region Private Methods

        /// <summary>
        /// Returns the flat view of the datasource control for the specified dataview,
        /// creating and caching it on first use.
        /// </summary>
        /// <param name="dataViewID"></param>
        /// <returns></returns>
        private WebHierarchicalFlatDataSourceView GetFlatView( string dataViewID )
        {
            // One flat view is kept per data view ID, so its events are subscribed only once. A
            // fresh view on each request would forward each event to handlers on views that are
            // never reused.
            if ( this._flatViews == null )
            {
                this._flatViews = new Dictionary<string, WebHierarchicalFlatDataSourceView>();
            }

            if ( !this._flatViews.ContainsKey( dataViewID ) )
            {
                WebHierarchicalFlatDataSourceView view = new WebHierarchicalFlatDataSourceView( this, dataViewID );
                view.Deleted += new EventHandler<WebHierarchicalDataSourceStatusEventArgs>( flatView_Deleted );
                view.Deleting += new EventHandler<WebHierarchicalDataSourceDeleteEventArgs>( flatView_Deleting );
                view.Inserted += new EventHandler<WebHierarchicalDataSourceStatusEventArgs>( flatView_Inserted );
                view.Inserting += new EventHandler<WebHierarchicalDataSourceInsertEventArgs>( flatView_Inserting );
                view.Updated += new EventHandler<WebHierarchicalDataSourceStatusEventArgs>( flatView_Updated );
                view.Updating += new EventHandler<WebHierarchicalDataSourceUpdateEventArgs>( flatView_Updating );
                this._flatViews.Add( dataViewID, view );
            }

            // The lookup is case-sensitive, because the dictionary uses the default string
            // comparer.
            return this._flatViews[dataViewID];
        }

        /// <summary>
        /// Returns a WebHierarchicalDataSourceView based on the specified view path, and the root view id stored in the RootViewId
        /// property of the WebHierarchicalDataSource
        /// </summary>
        /// <param name="viewPath">The viewPath is a compound path with serialized primary keys and dataview ids. Format example:
        /// - Parent view
        /// -- ChildView Path
        /// 1:ChildView_1:3:ChildView_1_1,2:ChildView_1 
        /// </param>
        /// <returns></returns>
        /// <param name="rootViewId">The root view id</param>
        protected internal WebHierarchicalDataSourceView GetHierarchicalView( string viewPath, string rootViewId )
        {
            // A new view is built on every call and is not cached, unlike flat views.
            return new WebHierarchicalDataSourceView( this, viewPath, rootViewId );
        }

        /// <summary>
        /// Returns A WebHierarchicalDataSourceView based on the specified view path and the RootDataViewID. 
        /// </summary>
        /// <param name="viewPath"></param>
        /// <returns></returns>
        private WebHierarchicalDataSourceView GetHierarchicalView( string viewPath )
        {
            return this.GetHierarchicalView( viewPath, this.RootDataViewID );
        }

        #endregion //Private Methods
        #endregion //Methods

        #region Properties

        #region Public Properties

        #region RootDataViewID
        /// <summary>
        /// Gets/Sets the ID of the root dataview
        /// </summary>
        [LocalizedDescription("LD_WHDS_P_RootDataViewID")]
        [Category("Data")]
        [DefaultValue("")]
        public string RootDataViewID
        {
            get
            {
                // ViewState yields null when the value was never set, so the getter never returns
                // null. An empty string means no root view has been chosen.
                string val = (string)this.ViewState[ROOTDATAVIEWID_KEY];
                if ( val != null )
                    return val;

                return string.Empty;
            }
            set
            {
                this.ViewState[ROOTDATAVIEWID_KEY] = value;
            }
        }
        #endregion // RootDataViewID

        #region DataViews

        /// <summary>
        /// Gets a collection of DataView objects that provide data to this WebHierarchicalDataSource control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category( "Data" )]
        [Browsable( false )]
        [PersistenceMode( PersistenceMode .InnerProperty )]
        public DataViewCollection DataViews
        {
            get
            {
                if ( this._dataViews == null )
                {
                    this._dataViews = new DataViewCollection( this );
                }

                return this._dataViews;
            }
        }
        #endregion // DataViews

        #region DataRelations
        /// <summary>
        /// Gets a collection of DataRelation objects that provide relations between DataView objects of the DataViews collection in the same datasource control.
        /// </summary> 
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        [PersistenceMode( PersistenceMode.InnerProperty )]
        [Category( "Data" )]
        [Browsable( false )]
        public DataRelationCollection DataRelations
        {
            get
            {
                if ( this._dataRelations == null )
                {
                    this._dataRelations = new DataRelationCollection( this );
                }

                return this._dataRelations;
            }
        }
        #endregion // DataRelations
        #endregion //Public Properties

        #endregion //Properties


        #region Events

        /// <summary>
        /// Occurs when the datasource changes.
        /// </summary>
        [Category( "Data" )]
        [Description( "WebHierarchicalDataSource_DataSourceChanged" )]
        public event EventHandler DataSourceChanged
        {
            add
            {
                this.Events.AddHandler( EventDataSourceChanged, value );
            }
            remove
            {
                this.Events.RemoveHandler( EventDataSourceChanged, value );
            }
        }

        /// <summary>
        /// Occurs when a delete operation has completed.
        /// </summary>
        [Category( "Data" )]
        [Description( "WebHierarchicalDataSource_Deleted" )]
        public event EventHandler<WebHierarchicalDataSourceStatusEventArgs> Deleted
        {
            add
            {
                this.Events.AddHandler( EventDeleted, value );
            }
            remove
            {
                this.Events.RemoveHandler( EventDeleted, value );
            }
        }

        /// <summary>
        /// Occurs when the Delete method is called.
        /// </summary>
        [Category( "Data" )]
        [Description( "WebHierarchicalDataSource_Deleting" )]
        public event EventHandler<WebHierarchicalDataSourceDeleteEventArgs> Deleting
        {
            add
            {
                this.Events.AddHandler( EventDeleting, value );
            }
            remove
            {
                this.Events.RemoveHandler( EventDeleting, value );
            }
        }

        /// <summary>
        /// Occurs when an insert operation has completed.
        /// </summary>
        [Category( "Data" )]
        [Description( "WebHierarchicalDataSource_Inserted" )]
        public event EventHandler<WebHierarchicalDataSourceStatusEventArgs> Inserted
        {
            add
            {
                this.Events.AddHandler( EventInserted, value );
            }
            remove
            {
                this.Events.RemoveHandler( EventInserted, value );
            }
        }

        /// <summary>
        /// Occurs when the Insert method is called.
        /// </summary>
        [Category( "Data" )]
        [Description( "WebHierarchicalDataSource_Inserting" )]
        public event EventHandler<WebHierarchicalDataSourceInsertEventArgs> Inserting
        {
            add
            {
                this.Events.AddHandler( EventInserting, value );
            }
            remove
            {
                this.Events.RemoveHandler( EventInserting, value );
            }
        }
                
        /// <summary>
        /// Occurs when ViewState for this control instance is loaded
        /// </summary>
        [Category( "Data" )]
        [Description( "WebHierarchicalDataSource_ViewStateLoaded" )]
        public event EventHandler<EventArgs> ViewStateLoaded
        {
            add
            {
                this.Events.AddHandler( EventViewStateLoaded, value );
            }
            remove
            {
                this.Events.RemoveHandler( EventViewStateLoaded, value );
            }
        }
        #endregion Events
        #region Update events

        /// <summary>
        /// Occurs when an update operation has completed.
        /// </summary>
        [Category( "Data" )]
        [Description( "WebHierarchicalDataSource_Updated" )]
        public event EventHandler<WebHierarchicalDataSourceStatusEventArgs> Updated
        {
            add
            {
                this.Events.AddHandler( EventUpdated, value );
            }
            remove
            {
                this.Events.RemoveHandler( EventUpdated, value );
            }
        }

        /// <summary>
        /// Occurs when the Update method is called.
        /// </summary>
        [Category( "Data" )]
        [Description( "WebHierarchicalDataSource_Updating" )]
        public event EventHandler<WebHierarchicalDataSourceUpdateEventArgs> Updating
        {
            add
            {
                this.Events.AddHandler( EventUpdating, value );
            }
            remove
            {
                this.Events.RemoveHandler( EventUpdating, value );
            }
        }

        /// <summary>
        /// Invokes the Updating event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flatView_Updating( object sender, WebHierarchicalDataSourceUpdateEventArgs e )
        {
            // Re-raised with this control as the sender. The same args object is passed on, so
            // anything a subscriber sets on it is seen by the flat view that raised the event.
            EventHandler<WebHierarchicalDataSourceUpdateEventArgs> handler = (EventHandler<WebHierarchicalDataSourceUpdateEventArgs>)this.Events[ EventUpdating ];
            if ( handler != null )
            {
                handler( this, e );
            }
        }

        /// <summary>
        /// Invokes the Updated event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flatView_Updated( object sender, WebHierarchicalDataSourceStatusEventArgs e )
        {
            EventHandler<WebHierarchicalDataSourceStatusEventArgs> handler = (EventHandler<WebHierarchicalDataSourceStatusEventArgs>)this.Events[ EventUpdated ];
            if ( handler != null )
            {
                handler( this, e );
            }
        }

        /// <summary>
        /// Invokes the Inserting event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flatView_Inserting( object sender, WebHierarchicalDataSourceInsertEventArgs e )
        {
            EventHandler<WebHierarchicalDataSourceInsertEventArgs> handler = (EventHandler<WebHierarchicalDataSourceInsertEventArgs>)this.Events[ EventInserting ];
            if ( handler != null )
            {
                handler( this, e );
            }
        }

        /// <summary>
        /// Invokes the Inserted event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flatView_Inserted( object sender, WebHierarchicalDataSourceStatusEventArgs e )
        {
            EventHandler<WebHierarchicalDataSourceStatusEventArgs> handler = (EventHandler<WebHierarchicalDataSourceStatusEventArgs>)this.Events[ EventInserted ];
            if ( handler != null )
            {
                handler( this, e );
            }
        }

        /// <summary>
        /// Invokes the Deleting event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flatView_Deleting( object sender, WebHierarchicalDataSourceDeleteEventArgs e )
        {
            EventHandler<WebHierarchicalDataSourceDeleteEventArgs> handler = (EventHandler<WebHierarchicalDataSourceDeleteEventArgs>)this.Events[ EventDeleting ];
            if ( handler != null )
            {
                handler( this, e );
            }
        }

        /// <summary>
        /// Invokes the Deleted event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flatView_Deleted( object sender, WebHierarchicalDataSourceStatusEventArgs e )
        {
            EventHandler<WebHierarchicalDataSourceStatusEventArgs> handler = (EventHandler<WebHierarchicalDataSourceStatusEventArgs>)this.Events[ EventDeleted ];
            if ( handler != null )
            {
                handler( this, e );
            }
        }
        #endregion // Update events

#region Constructor

public WebHierarchicalDataSource()
{
	// The cache is created here, so the cache methods never see a null table.
	this._cachedDataRecords = new Hashtable();

	try
	{
		// If the exception below is caught, license stays null, and both Dispose and the License
		// property must tolerate that.
		this.license = UltraLicenseProvider.GetLicense(this);
	}
	catch (NullReferenceException)
	{
		// accessing the LicenseManager while building a website may cause
		// a NullReferenceException. in that case the control is simply not
		// decorated with the license info.
	}
}
#endregion //Constructor
#region Base class overrides

#region Properties for PropertyGrid

/// <summary>
/// These overrides only hide inherited styling members from the property grid and IntelliSense.
/// Behaviour is that of the base class.
/// </summary>
[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override string AccessKey
{
	get
	{
		return base.AccessKey;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override Color BackColor
{
	get
	{
		return base.BackColor;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override Color BorderColor
{
	get
	{
		return base.BorderColor;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override BorderStyle BorderStyle
{
	get
	{
		return base.BorderStyle;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override Unit BorderWidth
{
	get
	{
		return base.BorderWidth;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override string CssClass
{
	get
	{
		return base.CssClass;
	}
}

[EditorBrowsable( EditorBrowsableState.Never )]
[Browsable( false )]
public override bool Enabled
{
	get
	{
		return base.Enabled;
	}
}

[EditorBrowsable( EditorBrowsableState.Never )]
[Browsable( false )]
public override bool EnableViewState
{
	get
	{
		return base.EnableViewState;
	}
}

[EditorBrowsable( EditorBrowsableState.Never )]
[Browsable( false )]
public override FontInfo Font
{
	get
	{
		return base.Font;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override Color ForeColor
{
	get
	{
		return base.ForeColor;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override Unit Height
{
	get
	{
		return base.Height;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override short TabIndex
{
	get
	{
		return base.TabIndex;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override string ToolTip
{
	get
	{
		return base.ToolTip;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override bool Visible
{
	get
	{
		return base.Visible;
	}
}

[EditorBrowsable( EditorBrowsableState.Never )]
[Browsable( false )]
public override Unit Width
{
	get
	{
		return base.Width;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override bool EnableTheming
{
	get
	{
		return base.EnableTheming;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override string SkinID
{
	get
	{
		return base.SkinID;
	}
}

/// <summary>
/// Hidden and not serialized because this control takes its data from the sources of its DataViews,
/// not from its own DataSourceID.
/// </summary>
[Browsable( false )]
[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override string DataSourceID
{
	get
	{
		return base.DataSourceID;
	}
	set
	{
		base.DataSourceID = value;
	}
}

[EditorBrowsable( EditorBrowsableState.Never )]
[Browsable( false )]
public override string DataMember
{
	get
	{
		return base.DataMember;
	}
	set
	{
		base.DataMember = value;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override string DataKeyFields
{
	get
	{
		return base.DataKeyFields;
	}
	set
	{
		base.DataKeyFields = value;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override string StyleSetName
{
	get
	{
		return base.StyleSetName;
	}
	set
	{
		base.StyleSetName = value;
	}
}

[Browsable( false )]
[EditorBrowsable( EditorBrowsableState.Never )]
public override string StyleSetPath
{
	get
	{
		return base.StyleSetPath;
	}
	set
	{
		base.StyleSetPath = value;
	}
}
#endregion //Properties for PropertyGrid

#endregion // Base class overrides
#region Methods


#region Creator methods

/// <summary>
/// Factory method for creating a DataSourceObject and DataSourceObjectView
/// from an Id.  The id format is the same used in the StaticString property
/// </summary>
/// <param name="viewId"></param>
/// <returns></returns>
private DataSourceObjectView GetDataSourceObjectView(string viewId)
{
	// Throws rather than returning null for an ID that is not in DataViews, and every schema and
	// cache path relies on that.
	DataView dataView = this.DataViews.FindByID(viewId);

	if (dataView == null)
	{
		throw new Exception(String.Format(SR.GetString("EX_DataViewNotFound"), viewId));
	}

	Object dataSource = dataView.DataSource;

	// DataSourceID takes precedence over DataSource. The "not specified" exception is thrown only
	// when DataSourceID is empty and DataSource is null.
	if (!string.IsNullOrEmpty(dataView.DataSourceID))
	{
		dataSource = this.GetOriginalDataSource(dataView.DataSourceID);
	}
	else if (null == dataSource)
	{
		throw new Exception(SR.GetString("EX_DataViewSourceNotSpecified"));
	}

	DataSourceObject vDataSource = new DataSourceObject(dataSource, dataView.DataMember, string.Empty);

	return vDataSource.GetView() as DataSourceObjectView;
}

#endregion // Creator methods

#region Internal methods

/// <summary>
/// Returns the original datasource from the Page's Controls collection
/// by its ID
/// </summary>
/// <param name="id"></param>
/// <returns></returns>
internal IDataSource GetOriginalDataSource(string id)
{
	// Searches from the Page, not from this control's naming container, so a data source anywhere
	// on the page can be referenced.
	return this.FindControlRecursive(this.Page, id) as IDataSource;
}

/// <summary>
/// Finds a control in a control's Controls collection
/// recursively.
/// </summary>
/// <param name="root">The control to search inside.</param>
/// <param name="id">The unique ID of the child control to search for</param>
/// <returns></returns>
internal Control FindControlRecursive(Control root, string id)
{
	// Matches on the ID property in a depth-first preorder walk. If two controls in different
	// naming containers share an ID, the first one reached wins.
	if (root.ID == id)
	{
		return root;
	}

	foreach (Control control in root.Controls)
	{
		Control found = this.FindControlRecursive(control, id);

		if (found != null)
		{
			return found;
		}
	}

	return null;
}

/// <summary>
/// Clears the cache containing records from the underlying datasources
/// </summary>
internal void ClearCache()
{
	this._cachedDataRecords.Clear();
}

/// <summary>
/// Returns whether or not a view is currently cached or not.
/// </summary>
/// <param name="id">The id of the view to look for in the cache</param>
/// <returns></returns>
internal bool IsCached(string id)
{
	return this._cachedDataRecords.ContainsKey(id);
}

/// <summary>
/// Adds a view to the cache
/// </summary>
/// <param name="id">The id of the view to add</param>
internal void AddToCache(string id)
{
	DataSourceObjectView view = this.GetDataSourceObjectView(id);

	// Empty arguments fetch every record, with no paging or sorting applied.
	DataRecordCollection records = view.DataAdapter.Select(DataSourceSelectArguments.Empty);
	// The indexer overwrites any earlier entry for the same ID instead of throwing.
	this._cachedDataRecords[id] = records;
}

/// <summary>
/// Returns the matching cached datarecordcollection that was stored
/// from the provided view
/// </summary>
/// <param name="id">The id of the cached data</param>
/// <returns></returns>
internal DataRecordCollection GetCached(string id)
{
	// Loads the records on first request only. Later calls for the same ID reuse them until
	// ClearCache runs, which each hierarchical Select does.
	if (!this.IsCached(id))
		this.AddToCache(id);

	return this._cachedDataRecords[id] as DataRecordCollection;
}

#endregion // Internal methods

#region Public methods

#region GetRootDataViewIDs
/// <summary>
/// Returns A list of root dataview IDs. 
/// </summary>
public List<string> GetRootDataViewIDs()
{
	// Starts from every view in DataViews order and removes those that are the child of a non-self
	// relation. With views A, B, C and relations A->B and C->C, the roots are A and C. With no
	// views the result is empty.
	List<string> rootViewIDs = new List<string>( this.DataViews.Count );

	// Add all data view ids
	foreach ( DataView dataView in this.DataViews )
	{
		rootViewIDs.Add( dataView.ID );
	}

	// Remove child dataviews
	foreach ( DataRelation dataRelation in this.DataRelations )
	{
		// Do not remove self referencing relations
		if ( dataRelation.IsSelfReferencing == false )
		{
			// Remove drops only the first occurrence, so this relies on view IDs being distinct in
			// DataViews.
			rootViewIDs.Remove( dataRelation.ChildDataViewID );
		}
	}

	return rootViewIDs;
}
#endregion // GetRootDataViewIDs

#region GetRootDataViews
/// <summary>
/// Returns a list of root dataviews
/// </summary>
/// <returns></returns>
public List<DataView> GetRootDataViews()
{
	// The result keeps DataViews order, not the order of the ID list.
	List<string> rootViewIDs = this.GetRootDataViewIDs();
	List<DataView> views = new List<DataView>( rootViewIDs.Count );

	foreach ( DataView dataView in this.DataViews )
	{
		if ( rootViewIDs.Contains( dataView.ID ) )
		{
			views.Add( dataView );
		}
	}

	return views;
}
#endregion // GetRootDataViews

#region GetChildDataViewIDs
/// <summary>
/// Returns a list of child dataview IDs that match a parentDataview ID
/// </summary>
public List<string> GetChildDataViewIDs( string parentDataViewID )
{
	// A self-referencing relation puts the parent's own ID in the result. A relation whose child
	// is not in DataViews throws instead of being skipped.
	List<string> list = new List<string>( this.DataViews.Count );

	foreach ( DataRelation relation in this.DataRelations )
	{
		if ( relation.ParentDataViewID == parentDataViewID )
		{
			if ( null != this.DataViews.FindByID( relation.ChildDataViewID ) )
			{
				list.Add( relation.ChildDataViewID );
			}
			else
			{
				throw new Exception( string.Format( SR.GetString( "EX_InvalidDataRelation" ), this.ID, relation.ChildDataViewID ) );
			}
		}
	}

	return list;
}
#endregion // GetChildDataViewIDs

#region RemoveDataViewSubTree
/// <summary>
/// Removes a datview sub tree
/// </summary>
public void RemoveDataViewSubTree( string targetDataViewID, string parentDataViewID )
{
	// Reads the backing fields directly rather than the lazy DataViews and DataRelations
	// properties, so both collections must already have been created. An unknown target is a
	// no-op.
	DataView currentDataView = this._dataViews.FindByID( targetDataViewID );

	if ( null == currentDataView )
	{
		return;
	}

	int i;
	DataRelation relation;

	// Walks each relation whose parent is the target and removes that child's subtree first. When
	// the method is called with target equal to parent, as a self-referencing relation produces,
	// the second condition stops further recursion. Without it, a self-relation would recurse
	// forever.
	List<DataRelation> childRelations = this._dataRelations.FindByParentDataViewID( targetDataViewID );
	for ( i = 0; i < childRelations.Count; i++ )
	{
		relation = childRelations[i];
		if ( relation.ParentDataViewID == targetDataViewID && relation.ParentDataViewID != parentDataViewID )
		{
			this.RemoveDataViewSubTree( relation.ChildDataViewID, relation.ParentDataViewID );
		}
	}

	// Removes only the link from this parent to the target. Other relations that point at the
	// target are left in place.
	DataRelation thisRelation = this._dataRelations.Find( parentDataViewID, targetDataViewID );
	if ( null != thisRelation ) { this._dataRelations.Remove( thisRelation ); }

	// A self-referencing call only removes the relation. The view itself is removed by the call
	// that reached it through a different parent.
	if ( targetDataViewID != parentDataViewID )
	{
		this._dataViews.Remove( currentDataView );
	}
}
#endregion // RemoveDataViewSubTree

#region CreateRunBot
/// <summary>
/// Overload members
/// </summary>
/// <returns></returns>
protected override RunBot CreateRunBot()
{
	return new WebHierarchicalDataSourceRunBot( this );
}
#endregion // CreateRunBot

#region CreateRenderer
/// <summary>
/// Overload members
/// </summary>
/// <returns></returns>
protected override RendererBase CreateRenderer()
{
	return new WebHierarchicalDataSourceRenderer();
}
#endregion // CreateRenderer

#region DataBind
/// <summary>
/// Do not do anything since we will handle our own databinding.
/// </summary>
public override void DataBind()
{
	// do not do anything.
	// just overriding and doing nothing to stop possible databinding logic.

}

/// <summary>
/// Do not do anything since we will handle our own databinding.
/// </summary>
protected override void DataBind( bool raiseOnDataBinding )
{
	// do not do anything.
	// just overriding and doing nothing to stop possible databinding logic.

}

#endregion // DataBind
#region Dispose
/// <summary>
/// Overridden. Disposes of the control associated members.
/// </summary>
public override void Dispose()
{
	// Nulled after disposal so that a second Dispose call does not dispose the license again.
	if (this.license != null)
	{
		this.license.Dispose();
		this.license = null;
	}

	base.Dispose();
}
#endregion // Dispose
#endregion // Public methods

#region Infragistics.Web.UI.Framework.IUltraLicensedComponent Members

UltraLicense Infragistics.Web.UI.Framework.IUltraLicensedComponent.License { get { return this.license; } }

#endregion

#region IDataSource Members
/// <summary>
/// Gets the view with the given name.
/// </summary>
DataSourceView IDataSource.GetView(string viewName)
{
	// At least one DataView is required. An empty name falls back to RootDataViewID, which may
	// itself be empty, giving a flat view keyed by the empty string.
	if ( this.DataViews.Count == 0 )
	{
		throw new Exception( SR.GetString( "EX_NoDataViewAdded" ) );
	}

	if (viewName.Length > 0)
	{
		return this.GetFlatView(viewName);
	}

	return this.GetFlatView(this.RootDataViewID);
}

/// <summary>
/// Returns the views that are available for this instance
/// </summary>
ICollection IDataSource.GetViewNames()
{
	// Names are returned in DataViews order.
	ArrayList list = new ArrayList();

	foreach (DataView view in this.DataViews)
	{
		list.Add(view.ID);
	}

	return list;
}

/// <summary>
/// Method to get a hierarchical view of the datasource control matching the view path and the data source view id
/// </summary>
/// <param name="viewPath">The viewPath is a compound path with serialized primary keys and dataview ids. Format example:
/// - Parent view
/// -- ChildView Path
/// 1:ChildView_1:3:ChildView_1_1,2:ChildView_1 
/// </param>
/// <returns></returns>
HierarchicalDataSourceView IHierarchicalDataSource.GetHierarchicalView(string viewPath)
{
	// Same precondition as GetView: at least one DataView must exist.
	if ( this.DataViews.Count == 0 )
	{
		throw new Exception( SR.GetString( "EX_NoDataViewAdded" ) );
	}

	return this.GetHierarchicalView(viewPath);
}
#endregion // IDataSource Members

#region ViewState

#region SaveViewState

protected override object SaveViewState()
{
	// The order of the three entries must match the indices read in LoadViewState.
	return new ArrayList{ base.SaveViewState(),
		((IStateManager)this.DataViews).SaveViewState(),
		((IStateManager)this.DataRelations).SaveViewState() 
	};
}
#endregion // SaveViewState

#region LoadViewState

protected override void LoadViewState(object savedState)
{
	ArrayList array = savedState as ArrayList;
	// State that is not a three-element list is ignored. The RunBot step and the ViewStateLoaded
	// event still run in that case.
	if (array != null && array.Count == 3)
	{
		// order matters
		base.LoadViewState(array[0]);
		((IStateManager)this.DataViews).LoadViewState(array[1]);
		((IStateManager)this.DataRelations).LoadViewState(array[2]);
	}

	// Runs after the collections are restored, so the RunBot and ViewStateLoaded handlers see the
	// restored views and relations.
	this.RunBot.HandleLoadViewState();

	EventHandler<EventArgs> handler =
		(EventHandler<EventArgs>)this.Events[EventViewStateLoaded];

	if (null != handler)
	{
		handler(this, new EventArgs());
	}
}
#endregion // LoadViewState

#region TrackViewState

protected override void TrackViewState()
{
	// Collections start tracking after the base control, so changes made to them from this point
	// on are saved in view state.
	base.TrackViewState();

	((IStateManager)this.DataViews).TrackViewState();
	((IStateManager)this.DataRelations).TrackViewState();
}
#endregion // TrackViewState
#endregion // ViewState

#region IAnonymousSchemaProvider interface implementation
/// <summary>
/// Retrieves the data schema for the view with the specified name.
/// </summary>
/// <param name="dataMember">Returns a <see cref="DataFieldCollection"/> of DataField objects that correspond to each column found in the referenced data view.</param>
public DataFieldCollection GetViewSchema( string dataMember )
{
	DataFieldCollection fields = new DataFieldCollection();
	DataSourceObjectView view = GetDataSourceObjectView(dataMember);
	// InitSchema must run before Schema is read. The returned collection is new, but it holds the
	// same field objects.
	view.DataAdapter.InitSchema(DataSourceSelectArguments.Empty);

	foreach (DataField field in view.DataAdapter.Schema)
	{
		fields.Add(field);
	}

	return fields;
}
#endregion

#region IHierarchicalSchemaProvider interface implementation
/// <summary>
/// Returns a List of all the hierarchical views in the DataSourceControl.
/// </summary>
/// <param name="maxDepth"></param>
/// <returns></returns>
public List<IHierarchicalSchemaView> GetHierarchicalSchema( int maxDepth )
{
	// A null handler means fields are read from each view's data adapter.
	return this.GetHierarchicalSchema( maxDepth, null );
}
/// <summary>
/// Returns a List of all the hierarchical views in the DataSourceControl.
/// </summary>
/// <param name="maxDepth"></param>
/// <param name="getDataViewFieldsHandler"></param>
/// <returns></returns>
internal List<IHierarchicalSchemaView> GetHierarchicalSchema( int maxDepth, GetDataViewFieldsHandler getDataViewFieldsHandler )
{
	List<IHierarchicalSchemaView> schemaViews = new List<IHierarchicalSchemaView>( this.DataViews.Count );

	foreach ( DataView view in this.GetRootDataViews() )
	{
		// depth 0 is the base view
		this.AddHierarchicalSchemaView( schemaViews, view, 0, maxDepth, getDataViewFieldsHandler );
	}

	return schemaViews;
}
/// <summary>
/// Creates a HierarchicalSchemaView based on data in a dataview.
/// </summary>
/// <param name="views"></param>
/// <param name="dataView"></param>
/// <param name="depth"></param>
/// <param name="maxDepth"></param>
/// <param name="getDataViewFieldsHandler"></param>
internal void AddHierarchicalSchemaView( List<IHierarchicalSchemaView> views, DataView dataView, int depth, int maxDepth, GetDataViewFieldsHandler getDataViewFieldsHandler )
{
	// Any maxDepth of -1 or less means no limit. With maxDepth 1, roots (depth 0) and their direct
	// children (depth 1) are included, but grandchildren are not. With maxDepth 0, only the roots
	// are included.
	if ( maxDepth > -1 && depth > maxDepth ) { return; }

	HierarchicalSchemaView schema = new HierarchicalSchemaView();
	schema.DataMember = dataView.ID;

	{
		DataFieldCollection fields;

		if ( null != getDataViewFieldsHandler )
		{
			fields = getDataViewFieldsHandler( dataView );
		}
		else
		{
			DataSourceObjectView view = GetDataSourceObjectView(dataView.ID);
			view.DataAdapter.InitSchema(DataSourceSelectArguments.Empty);
			fields = view.DataAdapter.Schema;
		}

		foreach ( DataField field in fields )
		{
			schema.Fields.Add( field );
		}
	}

	// Only the first relation that has this view as parent supplies the primary key, and its
	// parent columns must exist by name in the schema fields. Further relations from the same view
	// do not affect the key.
	List<DataRelation> dataRelations = this.DataRelations.FindByParentDataViewID( dataView.ID );

	if ( dataRelations.Count > 0 )
	{
		DataRelation dataRelation = dataRelations[0];

		DataField[] primaryKey = new DataField[dataRelation.ParentColumns.Length];

		for ( int i = 0; i < primaryKey.Length; i++ )
		{
			primaryKey[i] = schema.Fields[dataRelation.ParentColumns[i]];
		}

		schema.PrimaryKey = primaryKey;
	}

	// The parent is added before its children are visited, so it always precedes them.
	views.Add( schema );

	foreach ( string childViewPath in this.GetChildDataViewIDs( dataView.ID ) )
	{
		DataView childView = this.DataViews.FindByID( childViewPath );

		// A relation from a view to itself only sets the flag and is not descended into.
		// Descending would recurse on the same view without end.
		if ( dataView.Equals( childView ) )
		{
			schema.IsSelfReference = true;
		}
		else
		{
			// Children are nested in the parent's ChildViews, so the top-level list holds only
			// root views.
			this.AddHierarchicalSchemaView( schema.ChildViews, childView, depth + 1, maxDepth, getDataViewFieldsHandler );
		}
	}
}

#endregion // IHierarchicalSchemaProvider interface implementation
#endregion //Methods


}
}
