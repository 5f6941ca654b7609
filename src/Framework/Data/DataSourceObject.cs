/*
 * Acts as an IDataSource with a single view over any data source object. Setting DataSource stores
 * it, rebuilds the DataSourceObjectView from the current data member, key fields and options, and
 * raises DataSourceChanged. DataMember and DataKeyFields fall back to the owning bound control
 * when no local value is set, so the owner or these values must be in place before DataSource is
 * assigned. View state is an ArrayList holding the base state and, when a view exists, the view's
 * state. Loading it rebuilds the view and, for an owner bound by DataSourceID, reconnects it to
 * the owner's data source control.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Collections;

namespace Infragistics.Web.UI.Framework.Data
{
	#region DataSourceObject

	/// <summary>
	/// Provides an ADO.NET DataTable object as a data source for data-bound controls.
	/// </summary>
	public class DataSourceObject : ObjectBase, IDataSource
	{
		protected DataSourceObjectView dataSourceObjectView;

		private IDataBoundControl owner;

		private string _dataMember = string.Empty;

		private string _dataKeyFields = string.Empty;

		private bool _enableDataSummarization;

		private string _rowFilter = string.Empty;

		private string _sort = string.Empty;

		private bool _requireSortableCol;

		private bool _requireFilterableCol;

		private bool _customBinding;

		protected Hashtable _unboundValues;

		protected DataFieldCollection _unboundFields;

		private object _dataSource;

		private bool _caseSensitive;

		private int _startRowIndex;

		private int _maximumRows;

		private ArrayList _viewNames;

		public IDataBoundControl Owner
		{
			get
			{
				return this.owner;
			}
		}

		public string DataMember
		{
			get
			{
				// A local non-empty value wins, then the owner's value, else an empty string.
				// Setting it does not rebuild an existing view; that happens only on the next
				// DataSource assignment.
				if (this._dataMember.Length > 0)
				{
					return this._dataMember;
				}
				if (this.Owner != null)
				{
					return this.Owner.DataMember;
				}
				return string.Empty;
			}
			set
			{
				this._dataMember = value;
			}
		}

		public string DataKeyFields
		{
			get
			{
				// Has no setter; a local value comes only from the three-argument constructor.
				if (this._dataKeyFields.Length > 0)
				{
					return this._dataKeyFields;
				}
				if (this.Owner != null)
				{
					return this.Owner.DataKeyFields;
				}
				return string.Empty;
			}
		}

		public bool EnableDataSummarization
		{
			get
			{
				return this._enableDataSummarization;
			}
			set
			{
				this._enableDataSummarization = value;
			}
		}

		public bool RequireSortableCollection
		{
			get
			{
				return this._requireSortableCol;
			}
			set
			{
				this._requireSortableCol = value;
			}
		}

		public bool RequireFilterableCollection
		{
			get
			{
				return this._requireFilterableCol;
			}
			set
			{
				this._requireFilterableCol = value;
			}
		}

		public bool CustomBinding
		{
			get
			{
				return this._customBinding;
			}
			set
			{
				this._customBinding = value;
			}
		}

		public Hashtable UnboundValues
		{
			get
			{
				// Created on first read, so CreateDataSourceObjectView always passes a non-null
				// table.
				if (this._unboundValues == null)
				{
					this._unboundValues = new Hashtable();
				}
				return this._unboundValues;
			}
			set
			{
				this._unboundValues = value;
			}
		}

		protected internal DataFieldCollection UnboundFields
		{
			get
			{
				if (this._unboundFields == null)
				{
					this._unboundFields = new DataFieldCollection();
				}
				return this._unboundFields;
			}
			set
			{
				this._unboundFields = value;
			}
		}

		public virtual object DataSource
		{
			get
			{
				return this._dataSource;
			}
			set
			{
				// The source is stored before the view is built. Null drops the view, so GetView
				// then returns null.
				this.SetDataSource(value);
				if (value == null)
				{
					this.dataSourceObjectView = null;
				}
				else
				{
					this.dataSourceObjectView = this.CreateDataSourceObjectView(this, this.DataMember, this.DataKeyFields, true);
				}
				this.OnDataSourceChanged();
			}
		}

		public virtual string RowFilter
		{
			get
			{
				return this._rowFilter;
			}
			set
			{
				this._rowFilter = value;
			}
		}

		public virtual bool CaseSensitive
		{
			get
			{
				return this._caseSensitive;
			}
			set
			{
				this._caseSensitive = value;
			}
		}

		public virtual string Sort
		{
			get
			{
				// For a DataView source the sort lives on that view, so reads and writes go to it
				// and _sort is ignored.
				if (this.DataSource is DataView)
				{
					return ((DataView)this.DataSource).Sort;
				}
				return this._sort;
			}
			set
			{
				if (this.DataSource is DataView)
				{
					((DataView)this.DataSource).Sort = value;
				}
				else
				{
					this._sort = value;
				}
			}
		}

		public int StartRowIndex
		{
			get
			{
				return this._startRowIndex;
			}
			set
			{
				this._startRowIndex = value;
			}
		}

		public int MaximumRows
		{
			get
			{
				return this._maximumRows;
			}
			set
			{
				this._maximumRows = value;
			}
		}

		public DataSourceObject()
		{

		}

		public DataSourceObject(FlatDataBoundControl owner, object dataSource)
		{
			// The owner is set first so that the view built in the DataSource setter can use the
			// owner's data member and key fields.
			this.owner = owner;
			this.DataSource = dataSource;
		}

		public DataSourceObject(object dataSource, string dataMember, string dataKeyFields)
		{
			// Both fields are set before DataSource for the same reason: the setter builds the
			// view from them.
			this._dataMember = dataMember;
			this._dataKeyFields = dataKeyFields;
			this.DataSource = dataSource;
		}

		public event EventHandler DataSourceChanged;

		protected virtual DataSourceObjectView CreateDataSourceObjectView(DataSourceObject owner, string viewName, string dataKeyFields, bool analyze)
		{
			// Option values are read when the view is built, so later changes to
			// EnableDataSummarization or the Require flags do not reach an existing view.
			return new DataSourceObjectView(owner, viewName, dataKeyFields, analyze, true, this.EnableDataSummarization, this.RequireSortableCollection, this.UnboundValues, this.UnboundFields, this.RequireFilterableCollection);
		}

		protected virtual void SetDataSource(object dataSource)
		{
			this._dataSource = dataSource;
		}

		public virtual void OnDataSourceChanged()
		{
			if (this.DataSourceChanged != null)
			{
				// Raised with null event args.
				this.DataSourceChanged(this, null);
			}
		}

		public virtual DataSourceView GetView()
		{
			return this.dataSourceObjectView;
		}

		public virtual DataSourceView GetView(string viewName)
		{
			// Only the view named by the current DataMember exists. Any other name gets null.
			if (viewName == this.DataMember)
			{
				return this.dataSourceObjectView;
			}
			return null;
		}

		public ICollection GetViewNames()
		{
			// The list is built on the first call and is not refreshed if DataMember changes
			// afterwards.
			if (this._viewNames == null)
			{
				this._viewNames = new ArrayList(1);
				this._viewNames.Add(this.DataMember);
			}
			return this._viewNames;
		}

		protected override object SaveViewState()
		{
			// Slot 0 holds the base state. Slot 1 is added only when a view exists, which is why
			// LoadViewState checks Count.
			ArrayList arrayList = new ArrayList();
			arrayList.Add(base.SaveViewState());
			if (this.dataSourceObjectView != null)
			{
				arrayList.Add((this.dataSourceObjectView != null) ? ((IStateManager)this.dataSourceObjectView).SaveViewState() : null);
			}
			return arrayList;
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			if (this.dataSourceObjectView != null)
			{
				((IStateManager)this.dataSourceObjectView).TrackViewState();
			}
		}

		protected override void LoadViewState(object state)
		{
			ArrayList arrayList = state as ArrayList;
			if (arrayList[0] != null)
			{
				base.LoadViewState(arrayList[0]);
			}
			if (arrayList.Count > 1 && arrayList[1] != null)
			{
				// The view is rebuilt with analyze set to false and then filled from its saved
				// state.
				this.dataSourceObjectView = this.CreateDataSourceObjectView(this, this.DataMember, this.DataKeyFields, false);
				((IStateManager)this.dataSourceObjectView).LoadViewState(arrayList[1]);
				if (this.Owner != null && !string.IsNullOrEmpty(this.Owner.DataSourceID))
				{
					// Casts the owner to FlatDataBoundControl to get its data source control.
					this.SetDataSource(((FlatDataBoundControl)this.Owner).GetDataSourceControl());

					if (this.Owner is FlatDataBoundControl && 
						((FlatDataBoundControl)this.Owner).EnableDataViewStateInternal)
					{
						// preserve the fields that we just loaded from viewstate
						DataFieldCollection fields = this.dataSourceObjectView.DataAdapter.Schema;

						// re-establish the connection to the data source
						this.dataSourceObjectView.DataAdapter.Source = this.DataSource;

						if (fields != null)
						{
						// put the fields back, they were lost establishing the DataSource above
							this.dataSourceObjectView.DataAdapter.SetSchema(fields);
					}
					}
					else
					{
					// Without data view state the source is simply reattached.
					this.dataSourceObjectView.DataAdapter.Source = this.DataSource;
				}
				}
				// Raised only after a view was restored, so listeners see the reloaded view.
				this.OnDataSourceChanged();
			}
		}
	}
	#endregion //DataSourceObject
}
