/*
 * Adapts a hierarchical data source. The schema is read only through the source's default view,
 * and only when that view is an XmlDataSourceView; the records enumerate the Data property rather
 * than Source. InitRecords returns early until Data has been set, and after that the collection
 * type is chosen much as in the other adapters.
 */
using System;
using System.Collections;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Shared;


namespace Infragistics.Web.UI.Framework.Data
{
    internal class HierarchicalDataSourceAdapter : DataSourceAdapter
    {
        public HierarchicalDataSourceAdapter()
        {

        }

        /// <summary>
        /// Initializes a new instance of HierarchicalDataSourceAdapter class with specified arguments.
        /// </summary>
        public HierarchicalDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum) : base(owner, source, enableDataSum)
        {
            // _source is set only here, so an instance made with the parameterless constructor
            // leaves it null, and InitSchema then returns at the IDataSource check.
            _source = source;
        }

        public virtual IHierarchicalDataSource Source
        {
            get
            {
                return base.Source as IHierarchicalDataSource;
            }
            set
            {
                base.Source = value;
            }
        }

        /// <summary>
        /// The enumerable that the records read from; while it is null, InitRecords does nothing.
        /// </summary>
        protected virtual IHierarchicalEnumerable Data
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

        protected internal override void InitSchema(DataSourceSelectArguments arguments)
        {
            if (Source == null) 
                return; 
            // The default view is cast to XmlDataSourceView, so any other hierarchical source
            // gives null and no schema is read from it.
            IDataSource dataSource = _source as IDataSource;
            if (dataSource == null)
                return;
            XmlDataSourceView view = dataSource.GetView(String.Empty) as XmlDataSourceView;
            if (view == null)
                return;
            this.InitSchemaFromEnumerable(view.Select(DataSourceSelectArguments.Empty));
        }
        /// <summary>
        /// Reads each item's "Name" through DataBinder.Eval but adds no fields, so InitSchema
        /// leaves Schema unchanged.
        /// </summary>
        protected override void InitSchemaFromEnumerable(IEnumerable enumerable)
        {
            IEnumerator enumerator = enumerable.GetEnumerator();
            while (enumerator.MoveNext())
            {

                String childProperty = Convert.ToString(DataBinder.Eval(enumerator.Current, "Name"));
            }
        }

        /// <summary>
        /// At each level only the first item is taken. It adds a field named by its hierarchy Type,
        /// typed by the item's runtime type, and the method then descends into that item's
        /// children. For example, a Book whose first child is a Chapter yields two fields, one at
        /// depth 0 and one at depth 1.
        /// </summary>
        protected virtual void InitSchemaFromEnumeratorRecursive(IHierarchicalEnumerable enumerable, int depth)
        {
            IEnumerator enumerator = enumerable.GetEnumerator();
            if (enumerator.MoveNext())
            {
                IHierarchyData data = enumerable.GetHierarchyData(enumerator.Current);
                Schema.Add(new DataField(data.Type, data.Item.GetType(), data.Item, ((IStateManager)this).IsTrackingViewState));

                if (data.HasChildren)
                {
                    IHierarchicalEnumerable children = data.GetChildren();
                    if (children != null)
                        InitSchemaFromEnumeratorRecursive(children, depth + 1);
                }
            }
        }
        DataSourceSelectArguments dsArguments = new DataSourceSelectArguments();

        /// <summary>
        /// Custom binding always ends in a plain collection, and unlike the DataView adapter there
        /// is no pageable case.
        /// </summary>
        protected override void CreateRecords(System.Web.UI.DataSourceSelectArguments arguments)
        {
            if (!this.CustomBinding && this.RequireSortableCollection)
            {
                if (this.Records != null && this.Records is SortableRecordsCollection)
                {
                    if (((SortableRecordsCollection)this.Records).SortExpression != arguments.SortExpression) ((SortableRecordsCollection)this.Records).SortExpression = arguments.SortExpression;
                    return;
                }
                SetRecords(new SortableRecordsCollection(this, arguments.SortExpression));
                return;
            }
            if (!this.CustomBinding && (this.RowFilter.Length > 0 || this.EnableDataSummarization || this.RequireFilterableCollection))
            {
                if (this.Records != null && this.Records is FilterableRecordsCollection) return; 
                SetRecords(new FilterableRecordsCollection(this));
                return;
            }
            // Any existing collection is reused.
            if (this.Records != null && this.Records != null) return;
            SetRecords(new DataRecordCollection(this));
        }
        protected override void InitRecords(System.Web.UI.DataSourceSelectArguments arguments)
        {
            if (this.Data == null) return;
            this.CreateRecords(arguments);
            this.Records.SelectArguments = arguments;
            // Records are drawn from Data, not from Source.
            this.Records.SetOriginalEnumerator(this.Data.GetEnumerator());
        }
        private IHierarchicalEnumerable _data;
        private object _source;
    }
}
