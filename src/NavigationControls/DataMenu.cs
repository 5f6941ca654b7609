using System.Collections;
using System.ComponentModel;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

[assembly: System.Web.UI.WebResource("Infragistics.Web.UI.NavigationControls.WebDataMenu.js.igWebDataMenu.js", "text/javascript")]
[assembly: System.Web.UI.WebResource("Infragistics.Web.UI.NavigationControls.WebDataMenu.js.igDataMenuItem.js", "text/javascript")]

namespace Infragistics.Web.UI.NavigationControls
{
	#region DataMenuAutoPostBackFlags class
	/// <summary>
	/// Used with the <b>AutoPostBackFlags</b> property of the WebDataMenu.
	/// </summary>
	public class DataMenuAutoPostBackFlags : ObjectBase
	{
		private const string ItemClickID = "A";
		private const string ItemSelectedID = "B";

		public DataMenuAutoPostBackFlags(bool trackViewState) : base(trackViewState)
		{
		}

		public DataMenuAutoPostBackFlags() : base()
		{
		}

		#region ItemClick
		/// <summary>
		/// Indicates if a postback should be automatically performed when an item is clicked.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DM_APF_P_ItemClick")]
		public AutoPostBackFlag ItemClick
		{
			get { return (AutoPostBackFlag)base.GetValue(ItemClickID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(ItemClickID, (int)value); }
		}
		#endregion // ItemClick

		#region ItemSelected
		/// <summary>
		/// Indicates if a postback should be automatically performed when an item is selected.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DM_APF_P_ItemSelected")]
		public AutoPostBackFlag ItemSelected
		{
			get { return (AutoPostBackFlag)base.GetValue(ItemSelectedID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(ItemSelectedID, (int)value); }
		}
		#endregion // ItemSelected

		#region IsEmpty
		/// <summary>
		/// Indicates if the property bag doesn't have any property values set.
		/// </summary>
		public override bool IsEmpty
		{
			get { return ItemClick == AutoPostBackFlag.Off && ItemSelected == AutoPostBackFlag.Off; }
		}
		#endregion // IsEmpty
	}
	#endregion // DataMenuAutoPostBackFlags class

	#region DataMenuBindingManager class
	/// <summary>
	/// Binding manager that creates and binds the items of the data menu.
	/// </summary>
	public class DataMenuBindingManager : HierarchicalBindingManager
	{
		WebDataMenu _dataMenu;

		public DataMenuBindingManager(WebControl control) : base(control)
		{
			_dataMenu = control as WebDataMenu;
		}

		protected override NavItemBinding CreateNavItemBinding()
		{
			return new DataMenuItemBinding((HierarchicalDataBoundControlMain)_dataMenu);
		}

		public override Infragistics.Web.UI.Framework.Data.DataBindingCollection DataBindings
		{
			get { return _dataMenu.DataBindings; }
		}

		/// <summary>
		/// Binds the items of the menu to the data source.
		/// </summary>
		public override void DataBind(object dataSource)
		{
			if (this.RootWebObject == null)
				this.RootWebObject = _dataMenu.RootItem;

			base.DataBind(dataSource);
		}

		protected internal override IList CreateCollection(IDataObject parent)
		{
			// The root item stands for the menu's own top level items.
			if (parent == null || parent is Infragistics.Web.UI.Framework.RootItem)
				return _dataMenu.Items;

			return ((DataMenuItem)parent).Items;
		}

		protected internal override IDataObject CreateWebObject(IList collection)
		{
			DataMenuItem item = (DataMenuItem)_dataMenu.CallCreateItem();

			// Added before binding fills it, so its address is known when ItemBound is raised.
			((DataMenuItemCollection)collection).Add(item);

			return item;
		}

		protected internal override void OnItemBound(IDataObject dataObject)
		{
			_dataMenu.OnItemBound(new DataMenuItemEventArgs(dataObject as DataMenuItem));
		}
	}
	#endregion // DataMenuBindingManager class
}
