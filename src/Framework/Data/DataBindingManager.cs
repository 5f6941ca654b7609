using System;
using System.Collections;
using System.ComponentModel;

using Infragistics.Web.UI;
using Infragistics.Web.UI.GridControls;

using System.Web.UI;
using WebControls = System.Web.UI.WebControls;
using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework.Data
{
	/// <summary>A DataBindingManager manages a dataset (linked with some WebControl) efficiently.</summary>
	/// <remarks>
	/// <para>
	/// If your control is databindable you should derive one of your framework classes (ControlCoreBase or
	/// RunBot for composition/parallel inheritance) and thereby inherit the ability to create data bindings.
	/// </para>
	/// </remarks>
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public abstract class DataBindingManager : ObjectBase
	{
		/// <summary>
		/// This control is the one whose data items are cleared and whose select arguments are
		/// created.
		/// </summary>
		WebControls.WebControl _control;

		/// <summary>Default constructor.</summary>
		/// <param name="control">The control.</param>
		public DataBindingManager(WebControls.WebControl control)
		{
			_control = control;
		}

		#region Control
		/// <summary>
		/// Returns the parent control.
		/// </summary>
		protected WebControls.WebControl Control
		{
			get { return _control; }
		}
		#endregion //Control

		#region Events

		private object _dataSource;
		private DataSourceType _dataSourceType;
		private IHierarchicalDataObject _rootWebObject = null;
		private bool _enableAjax;
		/// <summary>
		/// -1 means populate children at every depth. 0 delays population until a band is expanded.
		/// </summary>
		private int _maxDataBindDepth = -1;

		/// <summary>
		/// A user-defined data source from which one or more web grids take their content.
		/// </summary>
		protected object DataSource
		{
			get
			{
				return _dataSource;
			}
		}

		/// <summary>
		/// The type of the <see cref="DataSource"/> property.
		/// </summary>
		/// <remarks>This property is read-only. This property is not persisted to client session.</remarks>
		protected DataSourceType DataSourceType
		{
			get
			{
				return _dataSourceType;
			}
		}

		/// <summary>
		/// Instructs the manager to bind to a data source.
		/// </summary>
		/// <param name="dataSource">The data source to use to bind.</param>
		public virtual void DataBind(object dataSource)
		{
			// A null source is ignored, and the previous source and type are kept.
			if (dataSource == null)
				return;

			_dataSource = dataSource;
			// The source type must be worked out before the bot is chosen, because it drives
			// CreateDataBindingBot.
			_dataSourceType = DataBot.AnalyzeDataSource(_dataSource);
			DataBot _db = CreateDataBindingBot(_control, dataSource, _dataSourceType);

			// A source type with no matching bot ends the bind with an error before any items are
			// cleared.
			if (_db == null)
				throw new System.InvalidOperationException(SR.GetString("DataBot_UnknownDataSourceType", _control.ID));

			// we are making sure the list spilled after previous data binding
			IDataBoundControl _ctrl = _control as IDataBoundControl;
			// Items from the previous bind are cleared before new bindings are populated.
			_ctrl.ClearDataItems();
			
			// Bindings are populated before the bot runs, so the bot sees the current binding set.
			PopulateDataBindings();

			_db.DataBind();
		}

		/// <summary>
		/// The root data object.
		/// </summary>
		protected internal IHierarchicalDataObject RootWebObject
		{
			get
			{
				return _rootWebObject;
			}
			set
			{
				_rootWebObject = value;
			}
		}

		/// <summary>
		/// Whether partial rendering is enabled.
		/// </summary>
		protected internal bool EnableAjax
		{
			get
			{
				return _enableAjax;
			}
			set
			{
				_enableAjax = value;
			}
		}

		/// <summary>
		/// Specifies the maximum depth to data bind before delaying the data population beyond that depth
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b>: The -1 default is for backward compatibility purposes. When the depth reaches this value the grid will go ahead and populate the child.
		/// Setting this to 0 will result in the system delaying the population until the band is expanded.</para>	
		/// </remarks>
		/// <seealso cref="WebHierarchicalDataGrid.InitialDataBindDepth"/>
		[DefaultValue(-1)]
		public virtual int MaxDataBindDepth
		{
			get 
			{ 
				return _maxDataBindDepth;
			}
			set { _maxDataBindDepth = value; }
		}

		/// <summary>
		/// Creates the DataBot.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="dataSource"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		protected virtual DataBot CreateDataBindingBot(WebControls.WebControl control, object dataSource, DataSourceType type)
		{
			// own set of DataBots to do the population
			if (type == DataSourceType.DataSourceObject)
				return new DSDataBot(control, dataSource, this);
			else if (type == DataSourceType.IListSource)
				return new FlatDataBot(control, dataSource, this);
			else if (type == DataSourceType.IEnumerable)
				return new EnumDataBot(control, dataSource as IEnumerable, this);
			else if (type == DataSourceType.IHierarchicalEnumerable || type == DataSourceType.IHierarchicalDataSource || type == DataSourceType.INavigateUIData)
				return new HierarchicalDataBot(control, dataSource, this);

			// Returning null makes DataBind throw for this source type.
			return null;
		}

		/// <summary>
		/// Creates the data binding nodes (bot) bassed on the data source.
		/// </summary>
		protected virtual void PopulateDataBindings()
		{
		}

		/// <summary>
		/// Control's data bindings populated by <see cref="PopulateDataBindings"/> method. Data bindings can be extracted using data source data members.
		/// </summary>
		public virtual DataBindingCollection DataBindings
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Creates the select arguments of the data bound control.
		/// </summary>
		/// <returns></returns>
		protected internal System.Web.UI.DataSourceSelectArguments CreateDataSourceSelectArguments()
		{
			IDataBoundControl _ctrl = _control as IDataBoundControl;
			// The select arguments come from the bound control itself.
			return _ctrl.CreateDataSourceSelectArguments();
		}
		#endregion //Events

		/// <summary>
		/// Creates the root data object.
		/// </summary>
		/// <returns></returns>
		protected internal virtual IDataObject CreateRootObject()
		{
			return null;
		}

		/// <summary>
		/// Called when a data object has been bound.
		/// </summary>
		/// <param name="dataObject"></param>
		protected internal virtual void OnItemBound(IDataObject dataObject)
		{
		}

		/// <summary>
		/// Creates the collection of child objects.
		/// </summary>
		/// <param name="parent"></param>
		protected internal abstract IList CreateCollection(IDataObject parent);

		/// <summary>
		/// Creates a data object within a collection.
		/// </summary>
		/// <param name="collection"></param>
		/// <returns></returns>
		protected internal abstract IDataObject CreateWebObject(IList collection);


        /// <summary>
        /// Identifies whether the control is in design mode.
        /// </summary>
        protected internal bool DesignMode
        {
            get
            {
                // A missing HttpContext is treated as design time.
                return System.Web.HttpContext.Current == null;
            }
        }

        #region GetDefaultBinding

        /// <summary>
        /// Used by the grid designers to to infer default bindings. 
        /// </summary>
        /// <returns></returns>
        public abstract DataBinding GetDefaultBinding();
		#endregion //GetDefaultBinding
	} // DataBindingManager
}
