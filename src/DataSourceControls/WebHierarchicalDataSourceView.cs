using System;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework.Data;
using DataRecord = Infragistics.Web.UI.Framework.Data.DataRecord;

namespace Infragistics.Web.UI.DataSourceControls
{
#region Renderer stuff (Region)
	/// <summary>
	/// This control renders no markup. The renderer, RunBot and style bot overrides are empty, so
	/// the framework pipeline produces no output.
	/// </summary>
	internal class WebHierarchicalDataSourceRenderer : Infragistics.Web.UI.Framework.RendererBase { }
#endregion // Renderer stuff
#region RunBot stuff (Region)
public class WebHierarchicalDataSourceRunBot : Infragistics.Web.UI.Framework.RunBot
{
	private WebHierarchicalDataSource _dataSource;

	public WebHierarchicalDataSourceRunBot( IControlMain iControlMain )
		: base( iControlMain )
	{
		// Null when the owning control is not a WebHierarchicalDataSource.
		this._dataSource = iControlMain as WebHierarchicalDataSource;
	}

	public override void InitializeStyles()
	{
	}

	public override void RegisterScriptDescriptors()
	{
	}

	protected override Infragistics.Web.UI.Framework.AppStyling.StyleBot CreateStyleBot()
	{
		return new WebHierarchicalDataSourceStyleBot( this.Control, this );
	}
}
#endregion // RunBot stuff
#region StyleBot stuff (Region)
internal class WebHierarchicalDataSourceStyleBot : Infragistics.Web.UI.Framework.AppStyling.StyleBot
{
	public WebHierarchicalDataSourceStyleBot( System.Web.UI.Control control, IProvideAppStyling iProvideAppStyling )
		: base( control, iProvideAppStyling ) 
	{ 
	}

	public override void HandleInitializeStyles()
	{
	}

	public override void HandleOnInit( System.Web.UI.WebControls.WebControl control )
	{
	}

	public override void HandlePreRender()
	{
	}

	public override void HandleRender( System.Web.UI.HtmlTextWriter htmlWriter )
	{
	}
}
#endregion // StyleBot stuff
#region WebHierarchicalDataSourceView Class
/// <summary>
/// WebHierarchicalDataSourceView
/// </summary>
public class WebHierarchicalDataSourceView : System.Web.UI.HierarchicalDataSourceView
{
	private string _viewPath;
	private string _viewId;
	private WebHierarchicalDataSource _ownerDataSource;

	public WebHierarchicalDataSourceView( WebHierarchicalDataSource ownerDataSource, string viewPath, string viewId )
		: base()
	{
		this._viewPath = viewPath;
		this._viewId = viewId;
		this._ownerDataSource = ownerDataSource;
	}
	/// <summary>
	/// Implements the Select method of the HierarchicalDataSourceView by returning a HierarchicalEnumerable object representing the data source view.
	/// </summary>
	/// <returns></returns>
	public override System.Web.UI.IHierarchicalEnumerable Select()
	{
		// Get an IHierarchicalEnumerable implementation
		// Each enumerable creates multiple WebHierarchyData instances which cache the parent, etc.
		// Since the record is cached and not just the key, the cache is cleared on each
		// select.
		this._ownerDataSource.ClearCache();

		// A non-empty path selects the children of the record the path addresses. Otherwise root
		// records are returned.
		if ( false == string.IsNullOrEmpty( this._viewPath ) )
		{
			WebHierarchyData hierarchyData = new WebHierarchyData( this._viewPath, this._ownerDataSource );
			return hierarchyData.GetChildren();
		}
		else
		{
			List<string> rootViewIDs;
			// An explicit view ID limits the result to that single view, even if it is the child
			// of a relation.
			if ( false == string.IsNullOrEmpty( this._viewId ) )
			{
				DataView view = this._ownerDataSource.DataViews.FindByID( this._viewId );

				if ( null == view )
				{
					throw new Exception( string.Format( "DataView {0} cannot be found in the DataViews collection of this datasource control.", this._viewId ) );
				}

				rootViewIDs = new List<string>( 1 );
				rootViewIDs.Add( view.ID );
			}
			else
			{
				rootViewIDs = this._ownerDataSource.GetRootDataViewIDs();
			}

			WebHierarchicalEnumerable collection = new WebHierarchicalEnumerable();

			foreach ( string rootViewID in rootViewIDs )
			{

				DataRecordCollection dataRecords = this._ownerDataSource.GetCached( rootViewID );
				List<DataRelation> dataRelations = this._ownerDataSource.DataRelations.FindByParentDataViewID( rootViewID );

				// Only the first self-referencing relation of the root view decides which records
				// count as roots.
				DataRelation selfReferencingRelation = dataRelations.Find(
					delegate( DataRelation dr )
					{
						return dr.IsSelfReferencing;
					}
				);


				// if the records come from a DataReader based datasource
				// the data has not been preloaded, so we use the
				// DataReaderWebHierarchyData version of the 
				// WebHierarchyData class which is given the schema
				// of the owning adapter.
				if ( dataRecords.OwnerAdapter is DataReaderDataSourceAdapter )
				{
					foreach ( DataRecord dataRecord in dataRecords )
					{
						// Under a self-relation, only records whose child columns are all empty
						// are top-level. Their descendants are reached through the hierarchy data
						// instead.
						if ( selfReferencingRelation == null || IsRootRecord( dataRecord, selfReferencingRelation.ChildColumns ) )
						{
							collection.Add( new DataReaderWebHierarchyData( dataRecord, rootViewID, this._ownerDataSource, dataRecords.OwnerAdapter.Schema ) );
						}
					}

					// Skips the preloaded branch below, so each record is added once.
					continue;
				}

				foreach ( DataRecord dataRecord in dataRecords )
				{
					// handle hierarchies with selfreferencing datarelations
					if ( selfReferencingRelation == null || IsRootRecord( dataRecord, selfReferencingRelation.ChildColumns ) )
					{
						collection.Add( new WebHierarchyData( dataRecord, rootViewID, this._ownerDataSource ) );
					}
				}
			}

			return collection;
		}
	}

	/// <summary>
	/// A record is a root only when every child column is null or DBNull. With no child columns,
	/// every record is a root.
	/// </summary>
	private bool IsRootRecord( DataRecord dr, string[] childColumns )
	{
		foreach( string childColumnName in childColumns )
		{
			object childViewID = dr.GetValue( childColumnName );

			// DBNull should be treated the same as null.
			if( childViewID != null && childViewID != DBNull.Value )
				return false;
		}

		return true;
	}
}
#endregion // WebHierarchicalDataSourceView Class


}
