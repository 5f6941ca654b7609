using System;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Base class of the items of the navigation controls: the nodes of the WebDataTree and the
	/// items of the WebDataMenu.
	/// </summary>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class NavItem : HierarchicalUIObject
	{
		#region Member Variables

		/// <summary>
		/// Keys of the properties kept in the view state only; the client reads the positional
		/// slots of <see cref="NavItemProps"/>.
		/// </summary>
		private const string ToolTipID = "NI1";
		private const string ImageUrlID = "NI2";
		private const string ImageToolTipID = "NI3";
		private const string ImageAltTextID = "NI4";
		private const string TemplateIdID = "NI5";

		private NavControl _navControl;
		private ITemplate _template;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public NavItem()
		{
		}

		#endregion //Constructor

		#region Properties

		#region Public

		/// <summary>
		/// Gets/sets the text of the item.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true), Bindable(true)]
		[LocalizedCategory("LC_Appearance")]
		public virtual string Text
		{
			get { return this.GetValue((int)NavItemProps.Text, String.Empty); }
			set { this.SetValue((int)NavItemProps.Text, value); }
		}

		/// <summary>
		/// Gets/sets the value of the item.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true), Bindable(true)]
		[LocalizedCategory("LC_Data")]
		public string Value
		{
			get { return this.GetValue((int)NavItemProps.Value, String.Empty); }
			set { this.SetValue((int)NavItemProps.Value, value); }
		}

		/// <summary>
		/// Gets/sets the key of the item.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true)]
		[LocalizedCategory("LC_Data")]
		public string Key
		{
			get { return this.GetValue((int)NavItemProps.Key, String.Empty); }
			set { this.SetValue((int)NavItemProps.Key, value); }
		}

		/// <summary>
		/// Gets/sets the url the item navigates to.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		public string NavigateUrl
		{
			get { return this.GetValue((int)NavItemProps.NavigateUrl, String.Empty); }
			set { this.SetValue((int)NavItemProps.NavigateUrl, value); }
		}

		/// <summary>
		/// Gets/sets the window or frame the url of the item opens in.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		public string Target
		{
			get { return this.GetValue((int)NavItemProps.Target, String.Empty); }
			set { this.SetValue((int)NavItemProps.Target, value); }
		}

		/// <summary>
		/// Gets/sets the tool tip of the item.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true)]
		[LocalizedCategory("LC_Accessibility")]
		public string ToolTip
		{
			get { return this.GetValue(ToolTipID, String.Empty); }
			set { this.SetValue(ToolTipID, value); }
		}

		/// <summary>
		/// Gets/sets the url of the image shown with the item.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		public string ImageUrl
		{
			get { return this.GetValue(ImageUrlID, String.Empty); }
			set { this.SetValue(ImageUrlID, value); }
		}

		/// <summary>
		/// Gets/sets the tool tip of the image of the item.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true)]
		[LocalizedCategory("LC_Accessibility")]
		public string ImageToolTip
		{
			get { return this.GetValue(ImageToolTipID, String.Empty); }
			set { this.SetValue(ImageToolTipID, value); }
		}

		/// <summary>
		/// Gets/sets the alternate text of the image of the item.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true)]
		[LocalizedCategory("LC_Accessibility")]
		public string ImageAltText
		{
			get { return this.GetValue(ImageAltTextID, String.Empty); }
			set { this.SetValue(ImageAltTextID, value); }
		}

		/// <summary>
		/// Gets/sets whether the item is enabled.
		/// </summary>
		[DefaultValue(true), NotifyParentProperty(true), Bindable(true)]
		[LocalizedCategory("LC_Behavior")]
		public bool Enabled
		{
			get { return this.GetValue(ClientUIFlags.Enabled, true, ClientUIFlagType.DefaultableBoolean); }
			set { this.SetValue(ClientUIFlags.Enabled, value ? DefaultableBoolean.True : DefaultableBoolean.False); }
		}

		/// <summary>
		/// Gets/sets whether the item is visible.
		/// </summary>
		[DefaultValue(true), NotifyParentProperty(true), Bindable(true)]
		[LocalizedCategory("LC_Behavior")]
		public bool Visible
		{
			get { return this.GetValue(ClientUIFlags.Visible, true, ClientUIFlagType.DefaultableBoolean); }
			set { this.SetValue(ClientUIFlags.Visible, value ? DefaultableBoolean.True : DefaultableBoolean.False); }
		}

		/// <summary>
		/// Gets/sets the id of the template of the control's Templates collection that renders the item.
		/// </summary>
		[DefaultValue(""), NotifyParentProperty(true)]
		public string TemplateId
		{
			get { return this.GetValue(TemplateIdID, String.Empty); }
			set { this.SetValue(TemplateIdID, value); }
		}

		/// <summary>
		/// Gets/sets the template that renders the item; it is not kept in the view state.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[TemplateContainer(typeof(TemplateContainer))]
		public ITemplate Template
		{
			get { return _template; }
			set { _template = value; }
		}

		/// <summary>
		/// Gets/sets the navigation control that owns the item.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual NavControl NavControl
		{
			get
			{
				// Items added through a collection know their control through ControlMain; the field
				// serves items that were handed a control before joining one.
				if (_navControl != null)
					return _navControl;
				return this.ControlMain as NavControl;
			}
			set
			{
				_navControl = value;
			}
		}

		/// <summary>
		/// Gets the collection of child items; the items publish it under their own type.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal NavItemCollection Items
		{
			get { return this.InnerItems as NavItemCollection; }
		}

		/// <summary>
		/// Gets whether the item has a child that is visible.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasVisibleChildren
		{
			get
			{
				if (!this.HasChildren)
					return false;

				foreach (NavItem item in this.InnerItems)
				{
					if (item.Visible)
						return true;
				}
				return false;
			}
		}

		#endregion //Public

		#region Internal

		/// <summary>
		/// Gets the navigate url with a leading "~/" mapped to the application root.
		/// </summary>
		protected internal string ResolvedNavigateUrl
		{
			get
			{
				string url = this.NavigateUrl;
				if (url.Trim().IndexOf("~/") == 0)
					return System.Web.VirtualPathUtility.ToAbsolute(url.Trim());
				return url;
			}
		}

		/// <summary>
		/// Resolves the control through the item's own reference as well, so child collections can
		/// be made for items that have a control but are not yet in one of its collections.
		/// </summary>
		internal override HierarchicalDataBoundControlMain HierarchicalDataBoundControlMain
		{
			get { return this.NavControl; }
			set { }
		}

		/// <summary>
		/// Number of positional client properties.
		/// </summary>
		protected override int PropCount
		{
			get { return (int)NavItemProps.Count; }
		}

		#endregion //Internal

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Instantiates the template of the item in its control.
		/// </summary>
		public override void EnsureTemplate()
		{
			NavControl control = this.NavControl;
			if (control != null)
				control.InstantiateTemplate(this);
		}

		/// <summary>
		/// Returns the texts of the item's ancestors and of the item, from the top level down,
		/// joined by the delimiter.
		/// </summary>
		public string GetFullPath(string delimiter)
		{
			NavItem parent = this.ParentItem as NavItem;
			return parent == null ? this.Text : parent.GetFullPath(delimiter) + delimiter + this.Text;
		}

		/// <summary>
		/// Finds a control of the item's instantiated template by its id.
		/// </summary>
		public Control FindControl(string id)
		{
			return this.HasTemplate ? this.TemplateContainer.FindControl(id) : null;
		}

		#region View State

		/// <summary>
		/// Saves the item's own state together with the state of its child items.
		/// </summary>
		protected override object SaveViewState()
		{
			object state = base.SaveViewState();
			object itemsState = this.InnerItemsInitialized ? ((IStateManager)this.InnerItems).SaveViewState() : null;

			if (state == null && itemsState == null)
				return null;
			return new Pair(state, itemsState);
		}

		/// <summary>
		/// Loads the item's own state and the state of its child items.
		/// </summary>
		protected override void LoadViewState(object state)
		{
			Pair pair = state as Pair;
			if (pair == null)
			{
				base.LoadViewState(state);
				return;
			}

			base.LoadViewState(pair.First);
			if (pair.Second != null)
				((IStateManager)this.InnerItems).LoadViewState(pair.Second);
		}

		/// <summary>
		/// Starts tracking the item's state and that of its child items.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			if (this.InnerItemsInitialized)
				((IStateManager)this.InnerItems).TrackViewState();
		}

		#endregion //View State

		#endregion //Methods
	}
}
