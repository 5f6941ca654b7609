using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Base class of the navigation controls whose items form a hierarchy: the WebDataTree and the
	/// WebDataMenu.
	/// </summary>
	public abstract class NavControl : HierarchicalDataBoundControlMain
	{
		#region Member Variables

		private NavItemCollection _items;
		private ItemTemplateCollection _templates;
		private ITemplate _itemTemplate;

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// Gets the collection of the top level items; the controls publish it under their own
		/// type (Nodes, Items), so it is not public here.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal NavItemCollection Items
		{
			get
			{
				if (_items == null)
				{
					// The top level collection hangs off the root item, so its items report the
					// root as their parent, level 0 and their index as their address.
					_items = (NavItemCollection)this.CreateItemsCollection(this.RootItem);
					_items.InitializeReferences(this, this.RootItem);
					this.RootItem.InnerItems = _items;
					if (this.IsTrackingViewState)
						((IStateManager)_items).TrackViewState();
				}
				return _items;
			}
		}

		/// <summary>
		/// Gets every item that has been created, parents before their children.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList AllItems
		{
			get
			{
				ArrayList list = new ArrayList();
				this.AddItems(list, this.Items);
				return list;
			}
		}

		/// <summary>
		/// Collection containing references to the templates that items name by their TemplateId.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("LD_P_Templates")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ItemTemplateCollection Templates
		{
			get
			{
				if (_templates == null)
					_templates = new ItemTemplateCollection(this);
				return _templates;
			}
		}

		/// <summary>
		/// Template used to render the items that have no template of their own.
		/// </summary>
		[TemplateContainer(typeof(TemplateContainer))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[Bindable(false)]
		public virtual ITemplate ItemTemplate
		{
			get { return _itemTemplate; }
			set { _itemTemplate = value; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the item at the given address, the indexes of the item and its ancestors joined
		/// by dots (a template container's id joins them by underscores); null when no item is there.
		/// </summary>
		protected internal virtual NavItem ResolveItem(string fullAddress)
		{
			if (String.IsNullOrEmpty(fullAddress))
				return null;

			NavItemCollection items = this.Items;
			NavItem item = null;
			foreach (string part in fullAddress.Split('.', '_'))
			{
				int index;
				if (items == null || !Int32.TryParse(part, out index) || index < 0 || index >= items.Count)
					return null;

				item = (NavItem)items.GetItem(index);
				items = item.HasChildren ? (NavItemCollection)item.InnerItems : null;
			}
			return item;
		}

		/// <summary>
		/// Returns the ItemTemplate of Templates that has the given id.
		/// </summary>
		public ItemTemplate FindTemplateById(string templateId)
		{
			foreach (ItemTemplate template in this.Templates)
			{
				if (template.TemplateID == templateId)
					return template;
			}
			return null;
		}

		/// <summary>
		/// Instantiates the templates of all items.
		/// </summary>
		public override void EnsureTemplates()
		{
			this.InstantiateTemplates(this.Items);
		}

		/// <summary>
		/// Instantiates the templates of the items of the collection and of their children.
		/// </summary>
		protected internal void InstantiateTemplates(NavItemCollection items)
		{
			foreach (NavItem item in items)
			{
				this.InstantiateTemplate(item);
				if (item.HasChildren)
					this.InstantiateTemplates((NavItemCollection)item.InnerItems);
			}
		}

		/// <summary>
		/// Instantiates the template of an item: its own template, else the template its TemplateId
		/// names, else the ItemTemplate of the control.
		/// </summary>
		protected internal virtual void InstantiateTemplate(NavItem item)
		{
			if (item.HasTemplate)
				return;

			ITemplate template = item.Template;
			if (template == null && item.TemplateId.Length > 0)
			{
				ItemTemplate itemTemplate = this.FindTemplateById(item.TemplateId);
				if (itemTemplate == null)
					throw new Exception("Template not found: " + item.TemplateId);
				template = itemTemplate.Template;
			}
			if (template == null)
				template = this.ItemTemplate;
			if (template == null)
				return;

			this.RunBot.InstantiateTemplate(item, template);
			item.TemplateContainer.DataBind();
		}

		/// <summary>
		/// Sets the references of the items declared in the markup before the base initializes.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			this.Items.InitializeItemReferences();
			base.OnInit(e);
		}

		/// <summary>
		/// A data property set by the page parser, before the control is initialized, asks for no
		/// binding: on a postback the items come from the view state. Once initialized, a change
		/// asks for binding again.
		/// </summary>
		protected override void OnDataPropertyChanged()
		{
			if (this.Initialized)
				base.OnDataPropertyChanged();
		}

		private void AddItems(ArrayList list, NavItemCollection items)
		{
			foreach (NavItem item in items)
			{
				list.Add(item);
				if (item.HasChildren)
					this.AddItems(list, (NavItemCollection)item.InnerItems);
			}
		}

		#endregion //Methods

		#region View State

		/// <summary>
		/// Saves the control's state together with the state of its items.
		/// </summary>
		protected override object SaveViewState()
		{
			return new Pair(base.SaveViewState(), ((IStateManager)this.Items).SaveViewState());
		}

		/// <summary>
		/// Loads the control's state and the state of its items.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			Pair pair = savedState as Pair;
			if (pair == null)
			{
				base.LoadViewState(savedState);
				return;
			}

			base.LoadViewState(pair.First);
			if (pair.Second != null)
				((IStateManager)this.Items).LoadViewState(pair.Second);
		}

		/// <summary>
		/// Starts tracking the control's state and that of its items.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			((IStateManager)this.Items).TrackViewState();
		}

		#endregion //View State
	}
}
