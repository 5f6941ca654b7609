/*
 * Chooses the data bot that reads a hierarchical control's data source and supplies the item
 * bindings used when none are configured. CreateDataBindingBot maps the analysed source type to a
 * bot and passes this manager to it. PopulateDataBindings and GetDefaultBinding share one rule: an
 * INavigateUIData source maps text, tooltip and URL from Title, Description and Url. Any other
 * source gets an unconfigured binding, or "#Name" as its text field in GetDefaultBinding.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using Infragistics.Web.UI;
using Infragistics.Web.UI.NavigationControls;

namespace Infragistics.Web.UI.Framework.Data
{
	public abstract class HierarchicalBindingManager : DataBindingManager
	{
		public HierarchicalBindingManager(WebControl control)
            : base(control)
        {
        }

        protected virtual NavItemBinding CreateNavItemBinding()
        {
            return new NavItemBinding();
        }

        /// <summary>
        /// Navigation sources (IHierarchicalEnumerable, IHierarchicalDataSource, INavigateUIData)
        /// share one bot type, while DataSet and plain IEnumerable each get their own. Every other
        /// type goes to the base factory.
        /// </summary>
        protected override DataBot CreateDataBindingBot(WebControl control, object dataSource, DataSourceType type)
        {
            switch (type)
            {
                case DataSourceType.IHierarchicalEnumerable:
                case DataSourceType.IHierarchicalDataSource:
                case DataSourceType.INavigateUIData:
                    return new HierarchicalDataBot(control, dataSource, this);

                case DataSourceType.DataSet:
                    return new DataSetDataBot(control, dataSource, this);

                case DataSourceType.IEnumerable:
                    return new EnumHierarchicalDataBot(control, dataSource, this);
            }

            return base.CreateDataBindingBot(control, dataSource, type);
        }

        protected override void PopulateDataBindings()
        {
            // Bindings are added only while the collection is empty, so a binding that is already
            // configured is never overwritten.
            if (this.DataSourceType == DataSourceType.INavigateUIData && this.DataBindings.Count == 0)
            {
                NavItemBinding binding = this.CreateNavItemBinding();
                binding.TextField = "Title";
                binding.ToolTipField = "Description";
                binding.NavigateUrlFields = "Url";
                this.DataBindings.Add(binding);
            }
            else if (this.DataBindings.Count == 0)
            {
                // if there are no DataBindings, let them through to create the default
                this.DataBindings.Add((NavItemBinding)this.CreateNavItemBinding());
            }
        }

        /// <summary>
        /// Retrieves the NavItemBinding object that is bound to the specified container.
        /// </summary>
        /// <remarks>Calls to this method will always create a NavItemBinding or specific subclass if none was specified.</remarks>
        public override DataBinding GetDefaultBinding()
        {
            NavItemBinding binding;

            // A binding with Depth -1 and an empty DataMember is not tied to a level or member, so
            // the first such binding is used as the default.
            foreach (DataBinding tb in this.DataBindings)
            {
                if (tb.Depth == -1 && tb.DataMember.Length == 0)
                {
                    return tb;
                }
            }

            // When nothing matches, the fresh binding is returned but not added to DataBindings,
            // so each such call builds a new one.
            binding = this.CreateNavItemBinding();
            switch (this.DataSourceType)
            {
                case DataSourceType.INavigateUIData:
                    {
                        binding.TextField = "Title";
                        binding.ToolTipField = "Description";
                        binding.NavigateUrlFields = "Url";
                    }
                    break;
                default:
                    {
                        binding.TextField = "#Name";
                    }
                    break;
            }

            return binding;
        }
	}
}
