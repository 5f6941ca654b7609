using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;


namespace Infragistics.Web.UI.ListControls
{
	#region ListControl
	/// <summary>
	/// Abstract base class for webcontrols representing lists
	/// </summary>
	public abstract class ListControl : Infragistics.Web.UI.Framework.Data.FlatDataBoundControl
	{
		#region Constants and Variables

		/// <summary>
		/// The item bind event
		/// </summary>
		protected const string ITEMBOUND = "Item";

		private object _currentDataSource;
		private Infragistics.Web.UI.Framework.Data.DataBindingManager _dataBindingManager;
		private ListItemCollection _items;
		private Infragistics.Web.UI.Framework.Data.DataBinding _itemBinding;
		private ItemTemplateCollection _templates;
		private ITemplate _itemTemplate;

		#endregion

		/// <summary>
		/// Base init event handler method.
		/// </summary>
		/// <param name="e">EventArgs instance for the event.</param>
		protected override void OnInit(System.EventArgs e)
		{
			base.OnInit(e);
		}

		#region Properties

		#region Protected

		/// <summary>
		/// Collection object containing the list items.
		/// </summary>
		[Browsable(false)]
		protected internal ListItemCollection Items
		{
			get
			{
				if (this._items == null)
				{
					// The collection is created lazily and owned by this control; ControlMain is
					// set at once so the items can reach their owner.
					this._items = (ListItemCollection)this.CreateItemsCollection(null);
					this._items.ControlMain = this;
				}
				return this._items;
			}
		}
		#endregion

		#endregion

		#region Events

		/// <summary>
		/// Called when an item is bound.
		/// </summary>
		/// <param name="e">An instance of the events arg class containing the data for the event.</param>
		protected internal virtual void OnItemBound(EventArgs e)
		{
			EventHandler itemBoundEvent = Events[ListControl.ITEMBOUND] as EventHandler;
			if (itemBoundEvent != null)
				itemBoundEvent(this, e);
		}

		#endregion
		#region DataBinding

		protected internal Infragistics.Web.UI.Framework.Data.DataBindingManager DataBindingManager
		{
			get 
			{
				if (this._dataBindingManager == null)
					this._dataBindingManager = this.CreateDataBindingManager(this);

				return this._dataBindingManager;
			}
		}

		protected internal Infragistics.Web.UI.Framework.Data.DataBinding ItemBinding
		{
			get
			{
				if (this._itemBinding == null)
                    this._itemBinding = this.CreateDataBinding();

				return this._itemBinding;
			}
		}

		/// <summary>
		/// Subclasses override this to supply the binding; by default ItemBinding stays null and is
		/// created again on each access.
		/// </summary>
		protected virtual Infragistics.Web.UI.Framework.Data.DataBinding CreateDataBinding()
		{
			return null;
		}

		protected override void ClearDataItems()
		{
			this.Items.Clear();
		}

		public override void DataBind()
		{
			// A control may name either DataSource or DataSourceID, never both; setting both
			// throws before any binding work is done.
			if (this.DataSource != null && this.DataSourceID.Length > 0)
			{
				throw new InvalidOperationException(
					SR.GetString("DataBot_MultipleDataSources", this.ID));
			}

			// avoid DataBind if not necessary
			if (this.DataSource == null && this.DataSourceID.Length == 0)
				return;

			// The data source object is stored in a field before binding, so later members of this
			// class can reach the last bound source without resolving it again.
			this._currentDataSource = this.GetDataSourceObject();

            this.DataBindingManager.DataBind(this._currentDataSource);

			// RequiresDataBinding is cleared before MarkAsDataBound and OnDataBound, so handlers
			// of the DataBound event see the control as already bound.
			this.RequiresDataBinding = false;
			this.MarkAsDataBound();

			this.OnDataBound(EventArgs.Empty);
		}

		#endregion

		#region Templates

		/// <summary>
		/// Collection containing references to Templates for the WebNavBar.
		/// </summary>
		[
		Browsable(false),
		LocalizedDescription("LD_P_Templates"),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ItemTemplateCollection Templates
		{
			get { if (_templates == null) _templates = new ItemTemplateCollection(this); return _templates; }
		}

		/// <summary>
		/// Returns the ItemTemplate that has the specific ID.
		/// </summary>
		/// <param name="templateId">The ID for the template to search for.</param>
		public ItemTemplate FindTemplateById(string templateId)
		{
			// Ids are compared with ordinal equality; with duplicate ids the first matching
			// template wins.
			foreach (ItemTemplate template in Templates)
				if (template.TemplateID == templateId)
					return template;
			return null;
		}
		/// <summary>
		/// Instantiates and fills in the templates defined on the items in the list
		/// </summary>
		public override void EnsureTemplates()
		{
			InstantiateTemplates(Items);
		}
		/// <summary>
		/// Instantiates the templates for the collection of items
		/// </summary>
		protected internal void InstantiateTemplates(Infragistics.Web.UI.Framework.ObjectCollection items)
		{
			foreach (ListItem item in items)
				InstantiateTemplate(item);
		}

		/// <summary>
		/// Clears the templates from the control and its child items.
		/// </summary>
		public override void ClearTemplates()
		{
			ClearTemplates(this.Items);
		}

		/// <summary>
		/// Clears the templates for the collection of items
		/// </summary>
		protected internal void ClearTemplates(Infragistics.Web.UI.Framework.ObjectCollection items)
		{
			foreach (ListItem item in items)
				item.ClearTemplate();
		}
		/// <summary>
		/// Template used to render items
		/// </summary>
		[
		TemplateContainer(typeof(Infragistics.Web.UI.TemplateContainer)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Browsable(false),
		Bindable(false)
		]
		public virtual ITemplate ItemTemplate
		{
			get { return _itemTemplate; }
			set { _itemTemplate = value; } 
		}
		/// <summary>
		/// Instantiates the templates for the item and its children
		/// </summary>
		protected internal virtual void InstantiateTemplate(ListItem item)
		{
			// An item whose template is already instantiated is skipped, so calling
			// EnsureTemplates more than once never builds its controls twice.
			if (item.HasTemplate) // already instantiated
				return;
			// Template lookup order: the item's own Template, then a named template from
			// Templates, then the control-wide ItemTemplate; with none of them, template stays
			// null.
			ITemplate template = null;
			if (item.Template != null)
				template = item.Template;
			else if (item.TemplateId != string.Empty)
			{
				ItemTemplate itemTemplate = FindTemplateById(item.TemplateId);
				// An item that names a TemplateId missing from Templates throws, instead of
				// quietly falling back to ItemTemplate.
				if (itemTemplate == null) 
					throw new Exception("Template not found: " + item.TemplateId);
				template = itemTemplate.Template;
			}
			else if (this.ItemTemplate != null)
				template = this.ItemTemplate;

			RunBot.InstantiateTemplate(item, template);
			// A container exists only when a template was instantiated, and only then is it data
			// bound.
			if (item.TemplateContainer != null) // templates were instantiated
				item.TemplateContainer.DataBind();
		}
		#endregion

		#region ViewState

		/// <summary>
		/// Saves the state of active properties on the column to process postback.
		/// </summary>
		/// <returns>Object representing the control state.</returns>
		protected override object SaveViewState()
		{
			// The list holds exactly two entries, base state first and item state second;
			// LoadViewState reads them back by those positions.
			return new System.Collections.ArrayList
				{ base.SaveViewState(), ((System.Web.UI.IStateManager)Items).SaveViewState() };
		}

		/// <summary>
		/// Provides a means to restore view state
		/// </summary>
		/// <param name="savedState">Saved State from previous ViewState</param>
		protected override void LoadViewState(object savedState)
		{
			System.Collections.ArrayList states = savedState as System.Collections.ArrayList;
			// State in any other shape is ignored rather than partly restored, but
			// HandleLoadViewState below still runs in every case.
			if (states != null && states.Count == 2)
			{
				base.LoadViewState(states[0]);
				((System.Web.UI.IStateManager)(Items)).LoadViewState(states[1]);
			}			
			this.RunBot.HandleLoadViewState();
		}

		protected override void TrackViewState()
		{
			// Items start tracking only after the base control does, so item changes made before
			// this call are not written to view state.
			base.TrackViewState();
			((System.Web.UI.IStateManager)(Items)).TrackViewState();
		}

		#endregion

		protected internal ListItem ResolveItem(string fullAddress)
		{
			// An address such as "3" resolves to Items[3]; an address with dots, such as "3.1",
			// returns null, and a non-numeric part makes int.Parse throw.
			string[] split = fullAddress.Split('.');
			if (split.Length == 1)
			{
				int index = int.Parse(split[0]);
				return this.Items[index];
			}
				
			return null;
		}
	}
	#endregion
}
