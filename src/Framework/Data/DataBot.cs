#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.Web.UI.DataSourceControls;


#endregion // using

namespace Infragistics.Web.UI.Framework.Data
{
    #region DataBot

    /// <summary>
    ///   The abstract base used to implement the Web Web Core [de]serialization
    ///   functionality.
    /// </summary>
    public abstract class DataBot
    {
        #region Member variables

        /// <summary>
        ///   <see cref="WebControl"/> used by the bot.
        /// </summary>
        private WebControl _control;

        /// <summary>
        ///   <see cref="DataBindingManager"/> used by the bot.
        /// </summary>
        private DataBindingManager _dataBindingManager;

        /// <summary>
        ///   Data being processed by the bot.
        /// </summary>
        private object _data;

        /// <summary>
        ///   <see cref="DataBinding"/> being used currently by the bot.
        /// </summary>
        private DataBinding _currentBinding;

        #endregion //Member variables

        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataBot"/> class.
        /// </summary>
        /// <param name="control">
        ///   Object that implements the <see cref="IWebDataBindable"/>
        ///   interface.
        /// </param>
        /// <param name="data">
        ///   Source of data consumed by the bot.
        /// </param>
        /// <param name="dataBindingManager">
        ///   <see cref="DataBindingManager"/> being used by the bot.
        /// </param>
        public DataBot(WebControl control, object data, DataBindingManager dataBindingManager)
        {
            _control = control;
            _data = data;
            _dataBindingManager = dataBindingManager;
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        ///   <see cref="WebControl"/> used by the bot.
        /// </summary>
        protected WebControl Control
        {
            get
            {
                return _control;
            }
        }

        /// <summary>
        ///   <see cref="Object"></see> to be data bound.
        /// </summary>
        protected Object Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        ///   <see cref="DataBinding"/> being used currently by the bot.
        /// </summary>
        protected DataBinding CurrentBinding
        {
            get
            {
                return _currentBinding;
            }
            set
            {
                _currentBinding = value;
            }
        }

        /// <summary>
        ///   <see cref="DataBindingManager"/> used by the bot.
        /// </summary>
        public DataBindingManager DataBindingManager
        {
            get
            {
                return _dataBindingManager;
            }
            set
            {
                _dataBindingManager = value;
            }
        }

        /// <summary>
        ///   Gets the root <see cref="System.Data.DataSet"/> member 
        ///   to be used for data binding.
        /// </summary>
        public string RootDataMember
        {
            get
            {
                if (Control is HierarchicalDataBoundControlMain)
                {
                    return (Control as HierarchicalDataBoundControlMain).RootDataMember; 
                }

                return string.Empty;
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        ///   Handles data binding.
        /// </summary>
        public virtual void DataBind()
        {
            PerformDataBinding();
        }
        
        /// <summary>
        ///   Called during the data-binding process to 
        ///   peform the data population.
        /// </summary>
        protected abstract void PerformDataBinding();

        /// <summary>
        ///   Used to perform the data selection of the associated
        ///   data.
        /// </summary>
        protected virtual void PerformDataSelection()
        {
        }

        /// <summary>
        ///   Offloads <see cref="DataSourceControl"/> operations during 
        ///   the normal and design-time DataBind operations.
        /// </summary>
        /// <param name="control">
        /// </param>
        /// <param name="controlID">
        /// </param>
        /// <returns>
        ///   A <see cref="Control"/> instance.
        /// </returns>
        public static Control FindDataSourceControl(Control control, string controlID)
        {
            return FindDataSourceControl(control, controlID, false);
        }

        internal static Control FindDataSourceControl(Control control, string controlID, bool designMode)
        {
            Control namingContainer = control;
            Control dsControl = null;

	    // On the page itself there is no naming container to climb, so the lookup is made directly
	    // on the page.
	    if(control == control.Page)
	    {
		return control.FindControl(controlID); 
	    }

            // Find the next closest naming container going up the control tree.
            do
            {
                // Each pass climbs one naming container and searches it, so the nearest container
                // that holds the ID wins over outer ones.
                namingContainer = namingContainer.NamingContainer;
                if (namingContainer == null)
                {
                    throw new HttpException(SR.GetString(
                        "DataBot_NoNamingContainer", 
                        control.GetType().Name, control.ID));
                }

                // Try to find the datasource control in the naming container.
                try
                {
                    dsControl = namingContainer.FindControl(controlID);
                }
                catch (HttpException e)
                {
                    // Outside design mode a lookup failure is rethrown; at design time it is
                    // swallowed and the climb continues to the next container.
                    if (!designMode)
                    {
                        throw e;
                    }
                }

            } while (dsControl == null && namingContainer != control.Page);

            // Null when no container up to and including the page holds a control with this ID.
            return dsControl;
        }

        /// <summary>
        ///   Returns the <see cref="DataSourceType">type of the data source</see>.
        /// </summary>
        public static DataSourceType AnalyzeDataSource(object dataSource)
        {
            if (dataSource == null)
            {
                return DataSourceType.Invalid;
            }

            // Order matters: the specific types are tested before the general interfaces they may
            // also implement. A DataSet also implements IListSource and a data source control may
            // also be enumerable, so moving IEnumerable or IListSource earlier would misclassify
            // them.
            if (dataSource is DataSourceObject)
            {
                return DataSourceType.DataSourceObject;
            }

            if (dataSource is SiteMapDataSource)
            {
                return DataSourceType.INavigateUIData;
            }

            if (dataSource is IHierarchicalEnumerable)
            {
                return DataSourceType.IHierarchicalEnumerable;
            }

            if (dataSource is IHierarchicalDataSource)
            {
                return DataSourceType.IHierarchicalDataSource;
            }

            if (dataSource is DataSet)
            {
                return DataSourceType.DataSet;
            }

            if (dataSource is IListSource)
            {
                return DataSourceType.IListSource;
            }

            if (dataSource is IDataSource)
            {
                return DataSourceType.IDataSource;
            }

            if (dataSource is IEnumerable)
            {
                return DataSourceType.IEnumerable;
            }

            return DataSourceType.Invalid;
        }

        /// <summary>
        ///   Used to convert string value to its actual generic type.
        /// </summary>
        /// <typeparam name="T">
        ///   Generic type to be returned.
        /// </typeparam>
        /// <param name="value">
        ///   String value to be converted.
        /// </param>
        /// <returns>
        ///   Converted value.
        /// </returns>
        public static T ChangeType<T>(object value)
        {
            return (T)ChangeType(value, typeof(T));
        }

        /// <summary>
        ///   Used to convert string value to its actual generic type 
        ///   given a culture.
        /// </summary>
        /// <typeparam name="T">
        ///   Generic type to be returned.
        /// </typeparam>
        /// <param name="value">
        ///   String value to be converted.
        /// </param>
        /// <param name="culture">
        ///   The current culture.
        /// </param>
        /// <returns>
        ///   Converted value.
        /// </returns>
        public static T ChangeType<T>(object value, CultureInfo culture)
        {
            return (T)ChangeType(value, typeof(T), culture);
        }

        /// <summary>
        ///   Used to convert string value to its actual type.
        /// </summary>
        /// <param name="value">
        ///   String value to be converted.
        /// </param>
        /// <returns>
        ///   Converted value.
        /// </returns>
        public static Object ChangeType(Object value, Type toType)
        {
            return ChangeType(value, toType, Thread.CurrentThread.CurrentCulture);
        }

        /// <summary>
        ///   Used to convert string value to its actual type given a culture.
        /// </summary>
        /// <param name="value">
        ///   String value to be converted.
        /// </param>
        /// <param name="culture">
        ///   The current culture.
        /// </param>
        /// <returns>
        ///   Converted value.
        /// </returns>
        public static Object ChangeType(Object value, Type toType, CultureInfo culture)
        {
            if (toType == null)
            {
                throw new ArgumentNullException(SR.GetString("DB_EX_ConvertTypeNull"));
            }

            if (value == null)
            {
                return null;
            }

            Type fromType = value.GetType();
            // An exact type match is returned as is, without conversion or culture handling.
            if (toType.Equals(fromType))
            {
                return value;
            }

            bool nullable = false;
            // A Nullable<T> target is converted as its underlying T; the flag remembers that a
            // "null" string is acceptable for a nullable Guid.
            if (toType.IsGenericType &&
                toType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
		// Determine the underlying type.
                NullableConverter nullableConverter = new NullableConverter(toType);
                toType = nullableConverter.UnderlyingType;
                nullable = true;
            }

            // Special handling for the GUID type.
            if (toType == typeof(Guid))
            {
                // Only strings and Guids may become a Guid; any other source type fails before
                // parsing.
                if (fromType != typeof(string) && fromType != typeof(Guid))
                {
                    throw new InvalidCastException();
                }

                // Equals as "null".
                if (nullable)
                {
                    // For Guid? the literal text "null" maps to null instead of throwing on parse.
                    if (value == null || value.ToString() == "null")
                    {
                        return null;
                    }
                }

                return new Guid(value.ToString());
            }

            if (toType.IsEnum)
            {
                // Enum targets are parsed from the value's text, so both member names and numeric
                // text are accepted, case-sensitively.
                return Enum.Parse(toType, value.ToString());
            }

            return Convert.ChangeType(value, toType, culture);
        }

        /// <summary>
        ///   Used to compare two values.
        /// </summary>
        public static Int32 Compare(object value1, object value2)
        {
            // Null and DBNull are treated alike and sort before every real value: two nulls give
            // 0, a null left side gives -1, a null right side gives 1.
            if ((value1 == null || value1 is DBNull) && (value2 == null || value2 is DBNull))
            {
                return 0;
            }
            else if (value1 == null || value1 is DBNull)
            {
                return -1;
            }
            else if (value2 == null || value2 is DBNull)
            {
                return 1;
            }

            // The right value is converted to the left value's type before comparing, so the
            // comparison is governed by the first argument's type and can throw if the second
            // cannot be converted.
            Type type = value1.GetType();
            if(type == typeof(Guid))
            {
                return ((Guid)value1).CompareTo(ChangeType(value2, type));
            }

            return Comparer.Default.Compare(value1, ChangeType(value2, type));
        }

        #endregion // Methods
    }

    #endregion // DataBot

    #region EnumDataBot

    /// <summary>
    ///   Used to represent an <see cref="System.Collections.IList"/>
    ///   object.
    /// </summary>
    public class EnumDataBot : DataBot
    {
        #region Private Members

        private IEnumerable _enumerableData;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="EnumDataBot"/> class.
        /// </summary>
        /// <param name="control">
        ///   Object that implements the <see cref="IWebDataBindable"/>
        ///   interface.
        /// </param>
        /// <param name="data">
        ///   Source of data consumed by the bot.
        /// </param>
        /// <param name="dataBindingManager">
        ///   <see cref="DataBindingManager"/> being used by the bot.
        /// </param>
        public EnumDataBot(WebControl control, object data, DataBindingManager dataBindingManager) : base(control, data, dataBindingManager)
        {
            _enumerableData = data as IEnumerable;
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        ///   Gets or sets the <see cref="IEnumerable"/> data.
        /// </summary>
        protected IEnumerable EnumerableData
        {
            get { return _enumerableData; }
            set { _enumerableData = value; }
        }

        #endregion // Properties

        /// <summary>
        ///   Called during the data-binding process to 
        ///   peform the data population.
        /// </summary>
        protected override void PerformDataBinding()
        {
            CurrentBinding = DataBindingManager.GetDefaultBinding();

            // Create the collection of tags.
            IList collection = DataBindingManager.CreateCollection(null);
            if (collection == null)
            {
                throw new InvalidOperationException(SR.GetString(
                    "DataBot_CollectionIsNull",
                    Control.ID));
            }

            // Now iterate the data and generate the tags.
            bool firstRow = true;
            // Property descriptors come from the first item only, so every item is assumed to
            // share its shape; with no items PreBind is never called.
            foreach (object dataItem in EnumerableData)
            {
                if (firstRow)
                {
                    firstRow = false;
                    ((IDataBinding)CurrentBinding).PreBind(TypeDescriptor.GetProperties(dataItem));
                }

                BindItem(collection, dataItem, CurrentBinding);
            }
        }

        /// <summary>
        ///   Used to bind a specific tag to a data item.
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="dataItem"></param>
        /// <param name="dataBinding"></param>
        /// <returns></returns>
        protected virtual IDataObject BindItem(
            IList collection,
            object dataItem,
            DataBinding dataBinding)
        {
            IDataObject tag = DataBindingManager.CreateWebObject(collection);
            return BindItem(tag, dataItem, dataBinding);
        }

        /// <summary>
        ///   Used to bind a specific tag to a data item.
        /// </summary>
        /// <param name="webObject"></param>
        /// <param name="dataItem"></param>
        /// <param name="dataBinding"></param>
        /// <returns></returns>
        protected virtual IDataObject BindItem(
            IDataObject webObject,
            object dataItem,
            DataBinding dataBinding)
        {
            if (webObject == null)
            {
                throw new InvalidOperationException(SR.GetString(
                        "DataBot_WebObjectIsNull",
                        Control.ID));
            }

            ((IDataBinding)dataBinding).BindValue(webObject, dataItem);
            // The binding sets values before DataItem is assigned and before the template is
            // ensured, and the item-bound notification always comes last, after the object is
            // fully populated.
            webObject.DataItem = dataItem;

            webObject.EnsureTemplate();

            DataBindingManager.OnItemBound(webObject);

            return webObject;
        }
    }

    #endregion // EnumDataBot

    #region FlatDataBot

    /// <summary>
    ///   Handles the storing of data into the internal structure of the <see cref="WebTree"/>.
    /// </summary>
    public class FlatDataBot : EnumDataBot
    {
        #region Private Members

        private IDataSource _currentDataSource;
        private bool _currentDataSourceValid;
        private DataSourceView _currentView;
        private bool _currentViewValid;
        private string _dataMember = string.Empty;
        private DataSourceSelectArguments _selectArguments;

        #endregion // Private Members
        
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="FlatDataBot"/> class.
        /// </summary>
        /// <param name="control">
        ///   Object that implements the <see cref="IWebDataBindable"/>
        ///   interface.
        /// </param>
        /// <param name="data">
        ///   Source of data consumed by the bot.
        /// </param>
        /// <param name="dataBindingManager">
        ///   <see cref="DataBindingManager"/> being used by the bot.
        /// </param>
        public FlatDataBot(WebControl control, object data, DataBindingManager dataBindingManager) : base(control, data, dataBindingManager)
        {

        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        ///   Gets or sets the current 
        ///   <see cref="System.Data.DataSet"></see> member
        ///   <see cref="System.Web.UI.DataSourceView"></see>.
        /// </summary>
        protected IDataSource CurrentDataSource
        {
            get { return _currentDataSource; }
            set { _currentDataSource = value; }
        }

        /// <summary>
        ///   Gets or sets whether the <see cref="CurrentDataSource"></see>
        ///   is valid.
        /// </summary>
        protected bool CurrentDataSourceValid
        {
            get { return _currentDataSourceValid; }
            set { _currentDataSourceValid = value; }
        }

        /// <summary>
        ///   Gets or sets the current 
        ///   <see cref="System.Data.DataSet"></see> member
        ///   <see cref="System.Web.UI.DataSourceView"></see>.
        /// </summary>
        protected DataSourceView CurrentView
        {
            get { return _currentView; }
            set { _currentView = value; }
        }

        /// <summary>
        ///   Gets or sets whether the <see cref="CurrentView"></see>
        ///   is valid.
        /// </summary>
        protected bool CurrentViewValid
        {
            get { return _currentViewValid; }
            set { _currentViewValid = value; }
        }

        /// <summary>
        ///   Gets or sets the current 
        ///   <see cref="System.Web.UI.DataSourceSelectArguments"></see>.
        /// </summary>
        public DataSourceSelectArguments SelectArguments
        {
            get { return _selectArguments; }
            set { _selectArguments = value; }
        }

        /// <summary>
        ///   Gets or sets the current <see cref="System.Data.DataSet"></see> 
        ///   member <see cref="System.Data.DataSet"></see> member.
        /// </summary>
        public string DataMember
        {
            get { return _dataMember; }
            set { _dataMember = value; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        ///   Handles data binding.
        /// </summary>
        public override void DataBind()
        {
            // Selection runs before binding so EnumerableData is replaced by the rows the view
            // returns through the callback.
            _currentDataSource = Data as IDataSource;
            SelectArguments = DataBindingManager.CreateDataSourceSelectArguments();
            PerformDataSelection();

            CurrentBinding = DataBindingManager.GetDefaultBinding();

            // A null data source skips binding altogether, leaving the collection uncreated.
            if (Data != null)
            {
                base.DataBind();
            }
        }

        /// <summary>
        ///   Used to perform the data selection of the associated
        ///   data.
        /// </summary>
        protected override void PerformDataSelection()
        {
            // Try calling common Select function which will work for DSControls.
            DataSourceView dsView = GetDataSourceView();
            if (_selectArguments != null)
            {
                // The select callback sets EnumerableData; when no select arguments exist the data
                // set in the constructor is kept.
                dsView.Select(_selectArguments, OnDataSourceViewSelectCallback);
            }
        }

        /// <summary>
        ///   Invoked after the query has been executed.
        /// </summary>
        /// <param name="data"></param>
        private void OnDataSourceViewSelectCallback(IEnumerable data)
        {
            EnumerableData = data;
        }

        /// <summary>
        ///   Retrieves the current data view.
        /// </summary>
        /// <returns>
        ///   The current <see cref="DataSourceView"/>. 
        /// </returns>
        protected DataSourceView GetDataSourceView()
        {
            // The view is resolved once and cached; later calls reuse it until CurrentViewValid is
            // cleared. DataMember is the view name, empty by default.
            if (!_currentViewValid)
            {
                string viewName = DataMember;
                _currentDataSourceValid = true;
                DataSourceView dsView = _currentDataSource.GetView(viewName);
                if (dsView == null)
                {
                    throw new InvalidOperationException(SR.GetString(
                        "DataBot_ViewNotFound",
                        Control.ID));
                }

                _currentView = dsView;
                _currentViewValid = true;
            }
            return _currentView;
        }
        #endregion // Methods
    }

    #endregion // FlatDataBot

    #region DSDataBot

    /// <summary>
    ///   Used to populate a <see cref="DataSourceObject"></see> with data.
    /// </summary>
    public class DSDataBot : FlatDataBot
    {
        #region Private Members

        private DataSourceObject _dsObject;

        private IEnumerator _dataEnumerator;

        #endregion // Private Members

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="DSDataBot"/> class.
        /// </summary>
        /// <param name="control">
        ///   Object that implements the <see cref="IWebDataBindable"/>
        ///   interface.
        /// </param>
        /// <param name="data">
        ///   Source of data consumed by the bot.
        /// </param>
        /// <param name="dataBindingManager">
        ///   <see cref="DataBindingManager"/> being used by the bot.
        /// </param>
        public DSDataBot(WebControl control, object data, DataBindingManager dataBindingManager) : base(control, data, dataBindingManager)
        {
            _dsObject = data as DataSourceObject;
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        ///   Called during the data-binding process to 
        ///   peform the data population.
        /// </summary>
        protected override void PerformDataBinding()
        {
            CurrentBinding = DataBindingManager.GetDefaultBinding();

            // DSDataBot reads the schema from the current view as a DataSourceObjectView, so
            // CurrentView must already be resolved by the selection step; PreBind is skipped when
            // the schema is not a property descriptor collection.
            PropertyDescriptorCollection pdc = ((DataSourceObjectView)CurrentView).DataAdapter.Schema.OriginalSchema as PropertyDescriptorCollection;
			if( pdc != null )
            {
                ((IDataBinding)CurrentBinding).PreBind(pdc);
            }

            // Create the collection of tags.
            IList collection = DataBindingManager.CreateCollection(null);
            if (collection == null)
            {
                throw new InvalidOperationException(SR.GetString(
                    "DataBot_CollectionIsNull",
                    Control.ID));
            }

            if (EnumerableData != null)
            {
                // Now iterate the data and generate the tags.
                foreach (DataRecord record in EnumerableData)
                {
                    BindItem(collection, record.DataItem, CurrentBinding);
                }
            }
        }

        /// <summary>
        ///   Handles how records are populated as the scrollbar thumb moves.
        /// </summary>
        /// <param name="record"></param>
        public void BindRecord(IDataObject record)
        {
            // The enumerator is created lazily and kept, so each call binds the next record in
            // order; once the data is exhausted further calls bind nothing.
            if (_dataEnumerator == null)
            {
                _dataEnumerator = EnumerableData.GetEnumerator();
            }

            if (_dataEnumerator != null && _dataEnumerator.MoveNext())
            {
                BindItem(record, ((DataRecord)_dataEnumerator.Current).DataItem, CurrentBinding);
            }
        }
        
        #endregion // Methods
    }

    #endregion // DSDataBot

    #region UIDataBot

    /// <summary>
    ///   Handles the storing of data into the internal 
    ///   structure of the UI control.
    /// </summary>
    public class HierarchicalDataBot : EnumDataBot
    {
        #region Private Members

        private IHierarchicalDataSource _currentHierarchicalDataSource;
        private IHierarchicalEnumerable _hEnum;
        private int designTimeNodeCount = 0;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchicalDataBot"/> class.
        /// </summary>
        /// <param name="control">
        ///   Object that implements the <see cref="IWebDataBindable"/>
        ///   interface.
        /// </param>
        /// <param name="data">
        ///   Source of data consumed by the bot.
        /// </param>
        /// <param name="dataBindingManager">
        ///   <see cref="DataBindingManager"/> being used by the bot.
        /// </param>
        public HierarchicalDataBot(WebControl control, object data, DataBindingManager dataBindingManager) : base(control, data, dataBindingManager)
        {
            _currentHierarchicalDataSource = data as IHierarchicalDataSource;
            _hEnum = data as IHierarchicalEnumerable;
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        ///   Returns an empty collection appropriate for the 
        ///   current data source.
        /// </summary>
        /// <param name="dataPath">
        ///   Collection XPath.
        /// </param>
        public virtual object GetEmptyData(string dataPath)
        {
            return new List<IHierarchyData>();
        }

        /// <summary>
        ///   Given a data path, returns the enumerable data.
        /// </summary>
        /// <param name="dataPath">
        ///   XPath to a data collection.
        /// </param>
        /// <returns>
        ///   
        /// </returns>
        public virtual IHierarchicalEnumerable GetData(string dataPath)
        {
            if (_currentHierarchicalDataSource == null)
            {
                return null;
            }

            HierarchicalDataSourceView view;
            // Since we will be looking directly for the class we should use is to be specific and because
            // it is faster than 'as'.
            if (_currentHierarchicalDataSource is WebHierarchicalDataSource)
            {                
                // WebHierarchicalDataSource receives the root data member along with the path;
                // other hierarchical sources receive only the path.
                view = (_currentHierarchicalDataSource as WebHierarchicalDataSource).GetHierarchicalView(dataPath, RootDataMember);
            }
            else
            {
                view = _currentHierarchicalDataSource.GetHierarchicalView(dataPath);
            }

            if (view == null)
            {
                throw new InvalidOperationException(SR.GetString(
                    "HierarchicalDataBot_ViewNotFound",
                    Control.ID));
            }

            return view.Select();
        }

        /// <summary>
        ///   Selects the appropriate data binding.
        /// </summary>
        protected DataBinding SelectBinding(IHierarchicalEnumerable hEnumerable, object dataObject, int level)
        {
            IHierarchyData hierarchyData = hEnumerable.GetHierarchyData(dataObject);
            String type = hierarchyData.Type;
            DataBinding resultBinding = null;
            int resultBindingType = 0;

            // An empty type is treated as null so it matches only bindings whose data member is
            // also null, not empty-member bindings.
            if (type != null && type.Length == 0)
            {
                type = null;
            }

            // look for the matching depth data member
            foreach (DataBinding binding in DataBindingManager.DataBindings)
            {
                // Priority: a binding at this depth with a matching data member returns at once;
                // next comes a binding at this depth with no data member; after that, a matching
                // data member with depth -1; otherwise the default binding.
                if (binding.Depth == level)
                {
                    if (String.Equals(binding.DataMember, type, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return binding;
                    }
                    else if (resultBindingType < 1 && binding.DataMember.Length == 0)
                    {
                        resultBinding = binding;
                        resultBindingType = 1;
                    }
                }
                else if (String.Equals(binding.DataMember, type, StringComparison.CurrentCultureIgnoreCase) && resultBindingType < 2 && binding.Depth == -1)
                {
                    resultBinding = binding;
                    resultBindingType = 2;
                }
            }

            if (resultBinding == null)
            {
                resultBinding = DataBindingManager.GetDefaultBinding();
            }
            return resultBinding;
        }

        /// <summary>
        ///   Given an <see cref="IHierarchicalDataObject"/> object, 
        ///   returns its data.
        /// </summary>
        public virtual IHierarchicalEnumerable GetHierarchicalData(IHierarchicalDataObject dataObject)
        {
            IHierarchicalEnumerable hEnumerable = GetData(dataObject.DataPath);

            // When the path yields no data, the enumerable passed to the constructor is used,
            // which is how the root level gets its items.
            if (hEnumerable == null && _hEnum != null)
            {
                hEnumerable = _hEnum;
            }

            return hEnumerable;
        }

        #endregion // Properties
        
        #region Base Class Overrides

        /// <summary>
        ///   Called during the data-binding process to 
        ///   peform the data population.
        /// </summary>
        protected override void PerformDataBinding()
        {
            IHierarchicalDataObject root = DataBindingManager.RootWebObject;

            IHierarchicalEnumerable hEnumerable = GetHierarchicalData(root);

            if (hEnumerable == null)
            {
                throw new InvalidOperationException(
                        SR.GetString("TreeView_DataSourceReturnedNullView", new object[]{ Control.ID}));
            }

            if (DataBindingManager.DesignMode)
            {
                // Make sure the data source is not empty.
                if (!hEnumerable.Cast<object>().Any())
                {
                    throw new Exception(SR.GetString("InvalidDataSource"));
                }
            }
            // Children of the root are bound one level below the root's own level.
            BindChildren(root, hEnumerable, root.Level + 1);
        }
        #endregion //Base Class Overrides

        #region Methods

        /// <summary>
        ///   Binds child data to <see cref="IHierarchicalDataObject"/> objects.
        /// </summary>
        protected virtual void BindChildren(IHierarchicalDataObject dataObject, IHierarchicalEnumerable hEnumerable, int level)
        {
            // If we are not loading at runtime, we should try to prevent really deep levels from getting populated (like a 
            // potential infinite loop scenario), so DataBind the data to a max of 100 nodes when at design-time.
            if (HttpContext.Current == null)
            {
                // The cap counts BindChildren calls, not nodes, so at most 101 collections are
                // filled when no HTTP context exists.
                if (designTimeNodeCount > 100)
                    return;

                designTimeNodeCount++;
            }

            // Since the data bindings for the root node are set up when the collection is created, we need to create the collection
            // before we call SelectBinding, otherwise the correct data binding will not be found.
            IDataBinding currentHDataBinding = null;
            IList collection = DataBindingManager.CreateCollection(dataObject);
            if (collection == null)
            {
                throw new InvalidOperationException(SR.GetString(
                    "DataBot_CollectionIsNull",
                    Control.ID));
            }

            // The collection is created before the depth check, so a node beyond MaxDataBindDepth
            // still gets an empty child collection; -1 means no limit.
            if (DataBindingManager.MaxDataBindDepth != -1 && level > DataBindingManager.MaxDataBindDepth)
            {
                return;
            }

            // Since we are binding the children we need to set the populated flag right away. This will prevent an infinite 
            // recursion of this method if we are binding to an xml document and there is a cycle in the xml.
            dataObject.Populated = true;

            string previousType = null;
            foreach (Object dataItem in hEnumerable)
            {
                IHierarchyData hd = hEnumerable.GetHierarchyData(dataItem);

                // A binding is selected and prebound only when the item type changes from the
                // previous item, so runs of same-typed siblings share one binding and schema.
                if (previousType != hd.Type)
                {
                    currentHDataBinding = SelectBinding(hEnumerable, dataItem, level);
                    currentHDataBinding.PreBind(TypeDescriptor.GetProperties(dataItem));
                    previousType = hd.Type;
                }

                IHierarchicalDataObject hdo = (IHierarchicalDataObject)BindItem(
                    collection, dataItem, (DataBinding)currentHDataBinding);
                
                // if we really have children now
                if (hd.HasChildren)
                {
                    // Set the databath for that node so we can lookup the matching
                    // childlist later
                    hdo.DataPath = hd.Path;

                    // First check to see if we even need to bind the child data.
                    if (currentHDataBinding.ShouldBindToNextLevel(hdo, hd))
                    {
                        // Do this later so we don't always have to do it unless the child data really needs to be bound.
                        IHierarchicalEnumerable children = hd.GetChildren();

                        // populate all of its children
                        BindChildren(hdo, children, level + 1);
                    }
                }
            }
        }

        #endregion // Methods
    }
    #endregion // HierarchicalDataBot

    #region DataSetDataBot
    
    /// <summary>
    ///   Handles data in the form of a <see cref="System.Data.DataSet"/> 
    ///   containing multiple <see cref="System.Data.DataTable"/> objects.
    /// </summary>
    public class DataSetDataBot : HierarchicalDataBot
    {
        #region Private Members

        private DataSet _dataSet;

        #endregion // Private Members

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataSetDataBot"/> class.
        /// </summary>
        /// <param name="control">
        ///   Object that implements the <see cref="IWebDataBindable"/>
        ///   interface.
        /// </param>
        /// <param name="data">
        ///   Source of data consumed by the bot.
        /// </param>
        /// <param name="dataBindingManager">
        ///   <see cref="DataBindingManager"/> being used by the bot.
        /// </param>
        /// <remarks>
        ///   Generally, this constructors gets invoked by the bootstrapper (factory) 
        ///   method by <see cref="DataBindingManager"/>.
        /// </remarks>
        public DataSetDataBot(WebControl control, object data, DataBindingManager dataBindingManager) : 
            base(control, new DataSetHierarchicalEnumerable((DataSet)data, GetRootDataMember(control)), dataBindingManager)
        {
            _dataSet = (DataSet)data;
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        ///   Returns an empty collection appropriate for the 
        ///   current data source.
        /// </summary>
        /// <param name="dataPath">
        ///   Collection <see cref="XPathNavigator"/> XPath.
        /// </param>
        public override object GetEmptyData(string dataPath)
        {
            string[] path = dataPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string collectionName = path.Length > 0 ? path[path.Length - 1] : "";
            // The last non-empty path segment names the table; for "Orders/Items" it is "Items".
            // An unknown name falls back to the first table, which throws if the set has no
            // tables.
            DataTable baseTable = _dataSet.Tables[collectionName]; 
            
            if (baseTable == null)
            {
                baseTable = _dataSet.Tables[0];
            }

            DataTable table = new DataTable();

            
            // Always create an empty list with a matching column structure, regardless of 
            // whether or not the data is empty.
            foreach (DataColumn column in baseTable.Columns)
            {
                // Only the column structure and captions are copied; the returned table always has
                // no rows.
                table.Columns.Add(new DataColumn(column.ColumnName, column.DataType, column.Expression, column.ColumnMapping));
                table.Columns[table.Columns.Count - 1].Caption = column.Caption;
            }

            return table;
        }

        private static string GetRootDataMember(WebControl control)
        {
            if (control is HierarchicalDataBoundControlMain)
            {
                return (control as HierarchicalDataBoundControlMain).RootDataMember;
            }
            return string.Empty;
        }

        /// <summary>
        ///   Method used to retrieve data given a <see cref="XPathNavigator"/> path.
        /// </summary>
        /// <param name="dataPath">
        ///   Data <see cref="XPathNavigator"/> path.
        /// </param>
        /// <returns>
        ///   An <see cref="IHierarchicalEnumerable"/> object.
        /// </returns>
        public override IHierarchicalEnumerable GetData(string dataPath)
        {
            // Don't retrieve data unless we have a valid datapath - otherwise we 
            // attempt to re-map the default dataset.
            if (string.IsNullOrEmpty(dataPath))
            {
                return null;
            }

            DataSetNode dataSetNode = new DataSetNode(_dataSet, dataPath);
            return dataSetNode.GetChildren();
        }
        #endregion // Methods
    }
    #endregion // DataSetDataBot

    #region EnumHierarchicalDataBot

    /// <summary>
    ///   Handles data in the form of an <see cref="System.Collections.IEnumerable"/>.
    /// </summary>
    /// <remarks>
    ///   Generally, instances of this class are created through the <see cref="DataBindingManager"/>
    ///   class.
    /// </remarks>
    public class EnumHierarchicalDataBot : HierarchicalDataBot
    {
        #region Private Members

        private IEnumerable _data;

        #endregion // Private Members

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="EnumHierarchicalDataBot"/> class.
        /// </summary>
        /// <param name="control">
        ///   Object that implements the <see cref="IWebDataBindable"/>
        ///   interface.
        /// </param>
        /// <param name="data">
        ///   Source of data consumed by the bot.
        /// </param>
        /// <param name="dataBindingManager">
        ///   <see cref="DataBindingManager"/> being used by the bot.
        /// </param>
        /// <remarks>
        ///   Generally, this constructors gets invoked by the bootstrapper (factory) 
        ///   method by <see cref="DataBindingManager"/>.
        /// </remarks>
        public EnumHierarchicalDataBot(WebControl control, object data, DataBindingManager dataBindingManager)
            : base(control, new ListHierarchicalEnumerable((IEnumerable)data, dataBindingManager.DataBindings), dataBindingManager)
        {
            _data = (IEnumerable)data;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EnumHierarchicalDataBot"/> class.
        /// </summary>
        /// <param name="control">
        ///   Object that implements the <see cref="IWebDataBindable"/>
        ///   interface.
        /// </param>
        /// <param name="data">
        ///   Source of data consumed by the bot.
        /// </param>
        /// <param name="dataBindingManager">
        ///   <see cref="DataBindingManager"/> being used by the bot.
        /// </param>
        /// <remarks>
        ///   Generally, this constructors gets invoked by the bootstrapper (factory) 
        ///   method by <see cref="DataBindingManager"/>.
        /// </remarks>
        public EnumHierarchicalDataBot(WebControl control, IHierarchicalEnumerable data, DataBindingManager dataBindingManager)
            : base(control, data, dataBindingManager)
        {
            _data = data;
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        ///   Gets the bound list data.
        /// </summary>
        protected IEnumerable Data
        {
            get { return _data; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        ///   Method used to retrieve data given a <see cref="XPathNavigator"/> path.
        /// </summary>
        /// <param name="dataPath">
        ///   Data <see cref="XPathNavigator"/> path.
        /// </param>
        /// <returns>
        ///   An <see cref="IHierarchicalEnumerable"/> object.
        /// </returns>
        public override IHierarchicalEnumerable GetData(string dataPath)
        {
            if (string.IsNullOrEmpty(dataPath))
            {
                return null;
            }

            // The list wrapper is rebuilt from the original data on each call, using the current
            // bindings.
            ListHierarchicalEnumerable list = new ListHierarchicalEnumerable((IEnumerable)_data, DataBindingManager.DataBindings);
            return (new ListNode(list, dataPath)).GetChildren();       
        }
        #endregion // Methods
    }

    #endregion //EnumHierarchicalDataBot

    #region DataField

    /// <summary>
    /// Represents an association between a field name and the CLR type
    /// of the field.
    /// </summary>
    public class DataField : IStateManager
    {
        private Type _type;
        private object _dataFieldItem;

        private static string _nameProp = "DFName";
        private static string _displayNameProp = "DFDisplayName";
        private static string _typeProp = "DFType";
        private static string _isDataKeyFieldProp = "DFIsDKF";
        private static string _allowDBNull = "ADBN";       

        private StateBag _viewState = new StateBag();

        /// <summary>
        /// Initializes a new instance of the <see cref="DataField"/> class.
        /// </summary>
        public DataField()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DataField class.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <param name="type">The CLR type to which values in this field should be converted.</param>
        /// <param name="dataFieldItem">The native field item.</param>
        /// <param name="trackViewState">ViewState should be enabled or disabled.</param>
        public DataField(string name, Type type, object dataFieldItem, bool trackViewState)
        {
            if (trackViewState)
            {
                ((IStateManager)this).TrackViewState();
            }

            Name = name;
            _type = type;
            _dataFieldItem = dataFieldItem;
        }

        #region Public Properties

        /// <summary>
        /// The name of the field to be bound to each node. The value of this property
        /// usually designates the name of a column in a .NET Framework XmlDataDocument object.
        /// </summary>
        public virtual string Name
        {
            get
            {
                // Name and the flag properties live in the state bag so they survive postbacks;
                // Type is a plain field saved separately as a type name.
                return _viewState[_nameProp] as string;
            }
            set
            {
                _viewState[_nameProp] = value;
            }
        }

        /// <summary>
        /// The display name of the field to be bound to each node. If this property is
        /// not set Name is used instead.
        /// </summary>
        public virtual string DisplayName
        {
            get
            {
                // An empty display name counts as unset and falls back to Name.
                if (string.IsNullOrEmpty(_viewState[_displayNameProp] as string))
                {
                    return Name;
                }
                return _viewState[_displayNameProp] as string;
            }
            set
            {
                _viewState[_displayNameProp] = value;
            }
        }

        /// <summary>
        /// The type to which values in this field should be converted.
        /// </summary>
        public virtual Type Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        ///   Gets or sets the native field item
        /// </summary>
        /// <value></value>
        public virtual object DataFieldItem
        {
            get
            {
                return _dataFieldItem;
            }
            set
            {
                _dataFieldItem = value;
            }
        }

        /// <summary>
        /// Used by the <see cref="DataBindingManager"/> to determine if this field is a data key.
        /// </summary>
        public bool IsDataKeyField
        {
            get
            {
                object isDataKey = _viewState[_isDataKeyFieldProp];

                // The flag is stored only by its presence; false removes the key, so any stored
                // value reads as true.
                if (isDataKey != null) return true;

                return false;
            }
            set
            {
                if (value)
                {
                    _viewState[_isDataKeyFieldProp] = true;
                }
                else
                {
                    this.ViewState.Remove(_isDataKeyFieldProp);
                }
            }
        }

        /// <summary>
        /// Used to determine if the value of the DataField can be DBnull or not.
        /// </summary>
        public bool AllowDBNull
        {
            get
            {
                object allowDBNull = _viewState[_allowDBNull];

                if (allowDBNull != null)
                    return true;

                return false;
            }

            set
            {
                if (value)
                {
                    _viewState[_allowDBNull] = true;
                }
                else
                {
                    this.ViewState.Remove(_allowDBNull);
                }
            }
        }

        #endregion //Public Properties

        #region Public Methods

        /// <summary>
        /// Parses a given string and returns an instance of the Type stored in the <see cref="Type"/> property.
        /// </summary>
        /// <param name="str">The string to parse.</param>
        public object Parse(string str)
        {
            return Parse(str, Thread.CurrentThread.CurrentCulture);
        }

        /// <summary>
        /// Tries to parse a given string and returns an instance of the Type stored in the <see cref="Type"/> property.
        /// </summary>
        /// <param name="str">The string to parse.</param>
        /// <param name="culture">The culture to parse the string with.</param>
        public object TryParse(string str, CultureInfo culture)
        {
            object result = null;

            try
            {
                // First tries the current thread culture and only on failure the given culture,
                // whose exception then propagates.
                result = Parse(str);
            }
            catch (Exception)
            {
                result = Parse(str, culture);
            }

            return result;
        }

        /// <summary>
        /// Parses a given string and returns an instance of the Type stored in the <see cref="Type"/> property.
        /// </summary>
        /// <param name="str">The string to parse.</param>
        /// <param name="culture">The culture to parse the string with.</param>
        public object Parse(string str, CultureInfo culture)
        {
            if (Type == typeof(string))
            {
                return str;
            }
	    return DataBot.ChangeType(str, Type, culture);
        }

        #endregion //Public Methods

		#region IStateManager Interface members

		bool IStateManager.IsTrackingViewState
        {
            get
            {
                return ((IStateManager)this._viewState).IsTrackingViewState;
            }
        }

        void IStateManager.LoadViewState(object state)
        {
            ((IStateManager)this._viewState).LoadViewState(state);
            // Type is rebuilt from its assembly-qualified name; a name that cannot be resolved
            // leaves Type null.
            object typeName = this._viewState[_typeProp];
            if (typeName != null)
            {
                this.Type = System.Type.GetType((String)typeName);
            }
        }

        object IStateManager.SaveViewState()
        {
            if (this.Type != null)
            {
                // Type is written into the state bag just before saving because it is otherwise
                // kept outside the bag.
                this._viewState[_typeProp] = this.Type.AssemblyQualifiedName;
            }
            return ((IStateManager)this._viewState).SaveViewState();
        }

        void IStateManager.TrackViewState()
        {
            ((IStateManager)this._viewState).TrackViewState();
        }

        /// <summary>
        ///   Internal use only. Collects the view state for the field instance. To serialize 
        ///   the state correctly, the values Name, Type and SortExpression need to be saved.
        /// </summary>
        protected StateBag ViewState
        {
            get
            {
                if (_viewState == null)
                {
                    _viewState = new StateBag();
                }
                return _viewState;
            }
        }

        #endregion
    }
    #endregion

    #region UnboundCheckboxDataField

    /// <summary>
    /// This class holds information about the data field to be bound to a <see cref="CheckBoxColumn"/> column.
    /// It contains settings to display a CheckBox in the Header.
    /// </summary>
    public class UnboundCheckboxDataField : DataField
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UnboundCheckboxDataField"/> class.
        /// </summary>
        public UnboundCheckboxDataField()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnboundCheckboxDataField"/> class.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <param name="type">The CLR type to which values in this field should be converted.</param>
        /// <param name="dataFieldItem">The native field item.</param>
        /// <param name="trackViewState">ViewState should be enabled or disabled.</param>
        public UnboundCheckboxDataField(string name, Type type, object dataFieldItem, bool trackViewState)
            : base(name, type, dataFieldItem, trackViewState)
        {
        }
        #endregion //Constructors

        #region Properties

        #region Public Properties

        #region HeaderChecked

        private static string _headerChecked = "HC";
        /// <summary>
        /// Returns or sets a value indicating the default Checked state of the Header CheckBox.
        /// </summary>
        public DefaultableBoolean HeaderChecked
        {
            get
            {
                object headerChecked = this.ViewState[_headerChecked];
                if (headerChecked != null)
                    return (DefaultableBoolean)headerChecked;

                return DefaultableBoolean.NotSet;
            }
            set
            {
                this.ViewState[_headerChecked] = value;
            }
        }

        #endregion //HeaderChecked Property

        #region HeaderCheckBoxMode

        private static string _headerCheckBoxMode = "HCBM";
        /// <summary>
        /// Returns or sets a value indicating the HeaderCheckBoxMode for the header CheckBox.
        /// </summary>
        /// <remarks>
        /// Possible Values include <see cref="CheckBoxMode.BiState"/> which allows to switch between Checked and Unchecked states,
        /// <see cref="CheckBoxMode.TriState"/> which also allows an Indeterminate state and <see cref="CheckBoxMode.TriStateAsButton"/> which 
        /// shows the TriState CheckBox as a button.
        /// </remarks>
        public CheckBoxMode HeaderCheckBoxMode
        {
            get
            {
                object headerMode = this.ViewState[_headerCheckBoxMode];
                if (headerMode != null)
                    return (CheckBoxMode)headerMode;

                return CheckBoxMode.BiState;
            }
            set
            {
                this.ViewState[_headerCheckBoxMode] = value;
            }
        }


        #endregion //HeaderCheckBoxMode Property

        #region WasSetTrue

        private static string _wasSetTrue = "WST";
        /// <summary>
        /// Returns or sets a value indicating if the value of one of the cells in this column was set to 'True'.
        /// </summary>
        /// <remarks>
        /// <b>Note:</b> This in needed in order to determine if we can set the state of the header checkbox of the <see cref="CheckBoxColumn"/>
        /// to the Indeterminate state when we are in the <see cref="CheckBoxMode.TriState"/> or <see cref="CheckBoxMode.TriStateAsButton"/> modes.
        /// </remarks>
        public bool WasSetTrue
        {
            get
            {
                object wasSetTrue = this.ViewState[_wasSetTrue];
                // An unset value reads as false.
                return wasSetTrue != null ? (bool)wasSetTrue : false;
            }
            set
            {
                this.ViewState[_wasSetTrue] = value;
            }
        }
        #endregion //WasSetTrue Property

        #endregion //Public
        
        #endregion //Properties
    }

    #endregion //UnboundCheckboxDataField

    #region DataFieldCollection

    /// <summary>
    /// Represents a collection of objects derived from the <see cref="DataField"/> class.
    /// </summary>
    public class DataFieldCollection : System.Collections.ObjectModel.Collection<DataField>, IStateManager
    {
        private object originalSchema;
        private bool _isTrackingViewState;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFieldCollection"/> class.
        /// </summary>
        public DataFieldCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFieldCollection"/> class.
        /// </summary>
        /// <param name="originalSchema">The raw schema.</param>
        public DataFieldCollection(object originalSchema)
        {
            this.originalSchema = originalSchema;
        }

        /// <summary>
        ///   Gets or sets the the raw schema.
        /// </summary>
        /// <value></value>
        public object OriginalSchema
        {
            get
            {
                return originalSchema;
            }
            set
            {
                originalSchema = value;
            }
        }

        /// <summary>
        ///   Finds the the specified field by its name..
        /// </summary>
        /// <param name="name">The name, by which to look for field.</param>
        /// <param name="ignoreCase">Indicates whether it should be case sensitivie or not.</param>
        public DataField Find(string name, bool ignoreCase)
        {
            for (int i = 0; i < Count; i++)
            {
                if (String.Compare(this[i].Name, name, ignoreCase) == 0)
                {
                    return this[i];
                }
            }
            return null;
        }

        /// <summary>
	    /// Returns the <see cref="DataField"/> with the specified name.
        /// </summary>
        public DataField this[string name]
        {
            get 
            {
                return Find(name, false);
            }
        }

        /// <summary>
        /// Initializes the with data specified..
        /// </summary>
        /// <param name="originalSchema">The original schema.</param>
        public void Init(object originalSchema)
        {
            OriginalSchema = originalSchema;
        }

        #region IStateManager Members

        bool IStateManager.IsTrackingViewState
        {
            get
            {
                return _isTrackingViewState;
            }
        }

        void IStateManager.LoadViewState(object state)
        {
            // Loading replaces the whole collection, so fields added before the load are
            // discarded.
            Clear();

            ArrayList savedState = state as ArrayList;

            if (savedState != null)
            {
                foreach (object savedItem in savedState)
                {
                    ArrayList item = savedItem as ArrayList;

                    // Depending on the field's original type, return an appropriate type.
                    DataField field = (item[0] != null && (bool) item[0]) ? new UnboundCheckboxDataField() : new DataField();
                    if (_isTrackingViewState)
                    {
                        ((IStateManager)field).TrackViewState();
                    }

                    if (item[1] != null)
                    {
                        ((IStateManager)field).LoadViewState(item[1]);
                    }

                    Add(field);
                }
            }
        }

        object IStateManager.SaveViewState()
        {
            // Nothing is saved until tracking starts, so state is lost for fields added while not
            // tracking.
            if (_isTrackingViewState)
            {
                ArrayList state = new ArrayList(Count);

                foreach (DataField field in this)
                {
                    ArrayList item = new ArrayList();
                    item.Add(field is UnboundCheckboxDataField);
                    item.Add(((IStateManager)field).SaveViewState());

                    state.Add(item);
                }

                return state;
            }
            else
            {
                return null;
            }
        }

        void IStateManager.TrackViewState()
        {
            _isTrackingViewState = true;
            // Fields already in the collection start tracking too; fields added later do so only
            // when loaded from state.
            foreach (DataField field in this)
            {
                ((IStateManager)field).TrackViewState();
            }
        }

        #endregion
    }

    #endregion //DataFieldCollection
}
