using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Basic building block of WebExplorerBar control.
	/// </summary>
	/// <remarks>Child class ExplorerBarItem serving as an actual child of ExplorerBarGroup.</remarks>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class ExplorerBarItemBase : IStateManager
	{
		#region Members...

		protected DataTreeNode _node;
		private String _adr;

		private ExplorerBarItemBaseCollection _owner;
		private ExplorerBarItemCollection _items;
		private WebExplorerBar _control;

		#endregion Members

		#region Constructor...
		public ExplorerBarItemBase() : this(new DataTreeNode()) { }

		public ExplorerBarItemBase(String text) : this(new DataTreeNode())
		{
			Text = text;
		}

		public ExplorerBarItemBase(String text, String value) : this(text)
		{
			Value = value;
		}

		public ExplorerBarItemBase(String text, String value, String navigateUrl, String imageUrl)
			: this(text, value)
		{
			NavigateUrl = navigateUrl;
			ImageUrl = imageUrl;
		}

		internal ExplorerBarItemBase(DataTreeNode node)
		{
			// This is null when the item is restored from view state. In that case TreeNode
			// resolves the node later through the saved address.
			_node = node; // can be assigned later as well
		}

		#endregion Constructor

		#region Public properties...

		/// <summary>
		/// Collection of child nodes. Child class ExplorerBarItem serving as node in this collection.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ExplorerBarItemCollection Items
		{
			// The collection is created lazily. Control is copied again on each read, because the
			// item may receive its Control after the collection was created.
			get
			{
				if( _items == null )
				{
					_items = new ExplorerBarItemCollection(this);
					_items.Control = Control;
				}

				if( _items.Control == null )
					_items.Control = Control;

				return _items;
			}
		}


		#region DataTreeNode wrappers


		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ExplorerBarUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
		typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_WEBI_P_NavigateUrl")]
		[LocalizedCategory("LC_Behavior")]
		public String NavigateUrl
		{
			get { return TreeNode.NavigateUrl; }
			set { TreeNode.NavigateUrl = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ExplorerBarImageUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
		typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_WEBI_P_ImageUrl")]
		[LocalizedCategory("LC_Behavior")]
		public String ImageUrl
		{
			get { return TreeNode.ImageUrl; }
			set { TreeNode.ImageUrl = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_ToolTip")]
		[LocalizedCategory("LC_Behavior")]
		public string ToolTip
		{
			get { return TreeNode.ToolTip; }
			set { TreeNode.ToolTip = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_ImageToolTip")]
		[LocalizedCategory("LC_Behavior")]
		public string ImageToolTip
		{
			get { return TreeNode.ImageToolTip; }
			set { TreeNode.ImageToolTip = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEB_P_ImageAltText")]
		[LocalizedCategory("LC_Behavior")]
		public string ImageAltText
		{
			get
			{
				return TreeNode.ImageAltText;
			}
			set
			{
				TreeNode.ImageAltText = value;
			}
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_Target")]
		[LocalizedCategory("LC_Behavior")]
		public string Target
		{
			get { return TreeNode.Target; }
			set { TreeNode.Target = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_Text")]
		[LocalizedCategory("LC_Behavior")]
		public String Text
		{
			get { return TreeNode.Text; }
			set { TreeNode.Text = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_Value")]
		[LocalizedCategory("LC_Behavior")]
		public String Value
		{
			get { return TreeNode.Value; }
			set { TreeNode.Value = value; }
		}

		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_Selected")]
		[LocalizedCategory("LC_Behavior")]
		public bool Selected
		{
			get { return TreeNode.Selected; }
			set { TreeNode.Selected = value; }
		}

		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_Expanded")]
		[LocalizedCategory("LC_Behavior")]
		public bool Expanded
		{
			get { return TreeNode.Expanded; }
			set { TreeNode.Expanded = value; }
		}

		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		public bool Enabled
		{
			get { return TreeNode.Enabled; }
			set { TreeNode.Enabled = value; }
		}


		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_Visible")]
		[LocalizedCategory("LC_Behavior")]
		public bool Visible
		{
			get { return TreeNode.Visible; }
			set { TreeNode.Visible = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_CssClass")]
		[LocalizedCategory("LC_Behavior")]
		public String CssClass
		{
			get { return TreeNode.CssClass; }
			set { TreeNode.CssClass = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_SelectedCssClass")]
		[LocalizedCategory("LC_Behavior")]
		public String SelectedCssClass
		{
			get { return TreeNode.SelectedCssClass; }
			set { TreeNode.SelectedCssClass = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_ActiveCssClass")]
		[LocalizedCategory("LC_Behavior")]
		public String ActiveCssClass
		{
			get { return TreeNode.ActiveCssClass; }
			set { TreeNode.ActiveCssClass = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_HoverCssClass")]
		[LocalizedCategory("LC_Behavior")]
		public string HoverCssClass
		{
			get { return TreeNode.HoverCssClass; }
			set { TreeNode.HoverCssClass = value; }
		}

		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WEBI_P_DisabledCssClass")]
		[LocalizedCategory("LC_Behavior")]
		public string DisabledCssClass
		{
			get { return TreeNode.DisabledCssClass; }
			set { TreeNode.DisabledCssClass = value; }
		}



		/// <summary>
		/// Returns collection which node belongs to. Can be a collection of groups or child of another node.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ExplorerBarItemBaseCollection Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasChildren
		{
			get { return TreeNode.HasChildren; }
		}

		/// <summary>
		/// Returns immediate parent ExplorerBarGroup or ExplorerBarItem control. If the item is a group the property returns null.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ExplorerBarItemBase ParentItem
		{
			// For a group, the owning collection has a WebExplorerBar as its owner rather than an
			// item, so the cast gives null.
			get { return Owner.Owner; }
		}

		/// <summary>
		/// Returns previous item in the group collection or from the items collection of a parent item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ExplorerBarItemBase PreviousItem
		{
			// Index comes from the tree node and is used as a position in Owner. The first item
			// returns null, and so does the last item in NextItem.
			get
			{
				if( (Index - 1) >= 0 && (Index - 1) < Owner.Count )
					return Owner[Index - 1];
				return null;
			}
		}

		/// <summary>
		/// Returns next item in the group collection or from the items collection of a parent item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ExplorerBarItemBase NextItem
		{
			get
			{
				if( (Index + 1) >= 0 && (Index + 1) < Owner.Count )
					return Owner[Index + 1];
				return null;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Index
		{
			get { return TreeNode.Index; }
		}

		/// <summary>
		/// Returns a hierarchical level of a current item. E.g. 0 - for a group, 1 - for child item in a group of 2 - for 2nd level child item.
		/// </summary>
		[Browsable(false)]
		public int Level
		{
			get { return TreeNode.Level; }
		}

		/// <summary>
		/// Id of a template in <see cref="Templates"/> collections that describes the item.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_WEB_P_TemplateId")]
		[LocalizedCategory("LC_Data")]
		public String TemplateId
		{
			get { return TreeNode.TemplateId; }
			set { TreeNode.TemplateId = value; }
		}

		protected internal void ClearTemplate()
		{
			TreeNode.ClearTemplate();
		}

		public void EnsureTemplate()
		{
			TreeNode.EnsureTemplate();
		}

		/// <summary>
		/// ITemplate object that describes the item.
		/// </summary>
		[Browsable(false)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ITemplate Template
		{
			get { return TreeNode.Template; }
			// Setting a template marks it as user defined, which separates it from one created by
			// EnsureTemplate.
			set
			{
				TreeNode.Template = value;
				TreeNode.IsUserDefinedTemplate = true;
			}
		}

		/// <summary>
		/// Object holding data supplied to the item.
		/// </summary>
		[Browsable(false)]
		public virtual object DataItem
		{
			get { return TreeNode.DataItem; }
			set
			{
				TreeNode.DataItem = value;
			}
		}

		#endregion DataTreeNode wrappers

		#endregion Public properties

		#region Public methods...

		/// <summary>
		/// Removes item from the parent collection.
		/// </summary>
		public void Remove()
		{
			if( Owner != null )
				Owner.Remove(this);
		}

		/// <summary>
		/// Toggles 'Expanded' property of the item.
		/// </summary>
		public void Toggle()
		{
			Expanded = !Expanded;
		}

		/// <summary>
		/// Delimited path to the item stating from root. Usually this consists of predefined attribute values.
		/// </summary>
		/// <param name="delimiter">Delimiter character.</param>
		/// <returns></returns>
		public String GetFullPath(String delimiter)
		{
			return TreeNode.GetFullPath(delimiter);
		}

		public Control FindControl(string id)
		{
			return TreeNode.FindControl(id);
		}

		#endregion Public methods

		#region Operators...

		public static implicit operator DataTreeNode(ExplorerBarItemBase item)
		{
			// Do not remove, designed for easy access to underlying object model
			return item.TreeNode;
		}

		#endregion Operators

		#region Internal/Private properties and methods...

		internal WebExplorerBar Control
		{
			get { return _control; }
			// Items is read here, which creates an empty collection as a side effect. The Control
			// is passed down only when children exist, and the collection setter then pushes it
			// further to each child.
			set
			{
				_control = value;
				if( Items.Count > 0 )
					Items.Control = value;
			}
		}

		/// <summary>
		/// An item loaded from view state has no node. It is found on first access by matching the
		/// saved address against every node in the control's tree. Until then it stays null if
		/// there is no address.
		/// </summary>
		internal DataTreeNode TreeNode
		{
			get
			{
				if( _node == null )
					_node = FindNodeByAddress(_adr);
				return _node;
			}
		}

		protected internal virtual string FullAddress
		{
			get { return TreeNode.FullAddress; }
		}

		/// <summary>
		/// This does a linear scan over all nodes in the tree. A null or empty address returns null
		/// without touching Control.
		/// </summary>
		private DataTreeNode FindNodeByAddress(String adr)
		{
			if( !String.IsNullOrEmpty(adr) )
			{
				foreach( DataTreeNode n in Control.InternalTree.AllNodes )
				{
					if( n.FullAddress.Equals(adr) )
						return n;
				}
			}
			return null;
		}

		#endregion Internal/Private properties and methods

		#region IStateManager related...

		#region Members...

		private StateBag _viewState;
		private bool _isTrackingViewState;
		#endregion Members

		protected StateBag ViewState
		{
			get
			{
				if( _viewState == null )
				{
					// The state bag is created only on first use. If tracking has already begun,
					// it starts tracking at once, so later writes are recorded as changes.
					_viewState = new StateBag(false);
					if( _isTrackingViewState )
						((IStateManager)_viewState).TrackViewState();
				}
				return _viewState;
			}
		}

		/// <summary>
		/// for internal use primarily. Sets the flag for ViewState values to be resaved.
		/// This makes sense when the tracking ViewState is started after the ViewState has been read.
		/// The best example is when the item is recreated from the ViewState and at that moment the tracking ViewState is not set.
		/// This however sets the parent control as dirty which triggers the ViewState tracking and saving.
		/// </summary>
		internal void SetDirty()
		{
			// Marks as dirty the viewstate pairs currently stored in the state bag.
			if( _viewState != null )
			{
				// Marking every key dirty makes the next save write all values, including those
				// set before tracking began.
				ICollection keys = _viewState.Keys;
				foreach( String k in keys )
				{
					_viewState.SetItemDirty(k, true);
				}
			}
		}

		#region IStateManager members...
		bool IStateManager.IsTrackingViewState
		{
			get { return _isTrackingViewState; }
		}

		/// <summary>
		/// The address is restored before the child items, so each item can find its DataTreeNode
		/// by FullAddress on first access.
		/// </summary>
		void IStateManager.LoadViewState(object state)
		{
			if( state != null )
			{
				((IStateManager)ViewState).LoadViewState(state);

				String adr = (String)ViewState["adr"];
				if( !String.IsNullOrEmpty(adr) )
					_adr = adr;

				object st = ViewState["items"];
				if( st != null )
				{
					((IStateManager)Items).LoadViewState(st);
				}
			}
		}

		/// <summary>
		/// The current FullAddress is stored only when it differs from the saved one, so an unmoved
		/// item adds no dirty entry for it.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			String adr = (String)ViewState["adr"];
			String currentAdr = TreeNode.FullAddress;
			if( !currentAdr.Equals(adr) )
				ViewState["adr"] = currentAdr;

			if( Items.Count > 0 )
			{
				object st = ((IStateManager)Items).SaveViewState();
				if( st != null )
					ViewState["items"] = st;

			}

			// This returns null when no state bag was ever created. The collection treats a null
			// result as an unchanged item.
			if( _viewState != null )
				return ((IStateManager)_viewState).SaveViewState();
			else
				return null;
		}

		void IStateManager.TrackViewState()
		{
			_isTrackingViewState = true;

            // Child items begin tracking together with their parent, so later changes to them are
            // saved as well.
            if (Items != null && !((IStateManager)Items).IsTrackingViewState)
				((IStateManager)Items).TrackViewState();

			if( _viewState != null )
				((IStateManager)_viewState).TrackViewState();
		}
		#endregion

		#endregion IStateManager related
	}


	public class ExplorerBarGroup : ExplorerBarItemBase
	{
		public ExplorerBarGroup() { }
		public ExplorerBarGroup(String text) : base(text) { }
		public ExplorerBarGroup(String text, String value) : base(text, value) { }
		public ExplorerBarGroup(String text, String value, String navigateUrl, String imageUrl)
			: base(text, value, navigateUrl, imageUrl)
		{ }

		internal ExplorerBarGroup(DataTreeNode node) : base(node) { }

		#region Group specific properties

		[DefaultValue(typeof(Unit), "0")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[LocalizedDescription("LD_WEB_G_P_GroupContentsHeight")]
		[LocalizedCategory("LC_Appearance")]
		public Unit GroupContentsHeight
		{
			get { return TreeNode.NodeContentsHeight; }
			set { TreeNode.NodeContentsHeight = value; }
		}


		#endregion Group specific properties

		#region Operators...

		public static implicit operator DataTreeNode(ExplorerBarGroup grp)
		{
			// Do not remove, designed for easy access to underlying object model
			return grp.TreeNode;
		}

		#endregion Operators
	}


	public abstract class ExplorerBarItemBaseCollection : ICollection<ExplorerBarItemBase>, ICollection, IStateManager
	{
		#region Members...

		protected object _owner;
		protected List<ExplorerBarItemBase> _list;
		#endregion Members

		#region  Constructors...

		public ExplorerBarItemBaseCollection()
		{
			_list = new List<ExplorerBarItemBase>(10);
		}

		public ExplorerBarItemBaseCollection(int capacity)
		{
			_list = new List<ExplorerBarItemBase>(capacity);
		}

		#endregion Constructors

		#region ICollection<T> members...

		/// <summary>
		/// Owner and Control are set before the item joins the list. If tracking has already
		/// started, the new item tracks at once and marks all its values dirty, so values set
		/// before Add are still saved.
		/// </summary>
		public virtual void Add(ExplorerBarItemBase item)
		{
			item.Owner = this;
			item.Control = Control;

			_list.Add(item);

			if( _isTrackingViewState )
			{
				((IStateManager)item).TrackViewState();
				item.SetDirty();
			}
		}

		/// <summary>
		/// Clearing while tracking changes the item positions, so the next save switches to the
		/// full Pair format.
		/// </summary>
		public virtual void Clear()
		{
			_list.Clear();
			if( _isTrackingViewState )
				_saveAll = true;
		}

		public bool Contains(ExplorerBarItemBase item)
		{
			return _list.Contains(item);

		}

		public void CopyTo(ExplorerBarItemBase[] array, int arrayIndex)
		{
			_list.CopyTo(array, arrayIndex);
		}

		[Browsable(false)]
		public int Count
		{
			get { return _list.Count; }
		}

		[Browsable(false)]
		public bool IsEmpty
		{
			get { return (Count == 0); }
		}

		[Browsable(false)]
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Owner and Control are detached even when the item is not in the list.
		/// </summary>
		public virtual bool Remove(ExplorerBarItemBase item)
		{
			item.Owner = null;
			item.Control = null;
			if( _isTrackingViewState )
				_saveAll = true;

			return _list.Remove(item);

		}

		#endregion ICollection<t> members

		#region public members...

		/// <summary>
		/// Could be ExplorerBarGroup or ExplorerBarItem (in case of the child collection).
		/// </summary>
		public ExplorerBarItemBase Owner
		{
			get { return _owner as ExplorerBarItemBase; }
		}

		#endregion public members

		#region IEnumerable generic

		public IEnumerator<ExplorerBarItemBase> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		#endregion IEnumerable generic

		#region IEnumerable members...

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		#endregion IEnumerable members

		#region ICollection members...
		/// <summary>
		/// Copying stops at the end of the target array, so a short array receives only the leading
		/// items and no exception is thrown.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			for( int i = 0; i < _list.Count && array.Length - index - i > 0; i++ )
				array.SetValue(_list[i], index + i);

		}

		[Browsable(false)]
		public bool IsSynchronized
		{
			get { return false; }
		}

		[Browsable(false)]
		public object SyncRoot
		{
			get { return null; }
		}
		#endregion ICollection members

		#region IList...

		public ExplorerBarItemBase this[int index]
		{
			get
			{
				return _list[index];
			}
			set
			{
				_list[index] = value;
			}
		}

		#endregion IList members

		#region Custom public members...

		public ExplorerBarItemBase FromValue(String value)
		{
			return FromValue(value, true);
		}

		/// <summary>
		/// Each item is tested before its children, giving a depth-first search that returns the
		/// first match. A null or empty value always returns null. Nested levels always search
		/// their children, whatever searchChildren says.
		/// </summary>
		public ExplorerBarItemBase FromValue(String value, bool searchChildren)
		{
			if( !String.IsNullOrEmpty(value) )
			{
				foreach( ExplorerBarItemBase item in _list )
				{
					if( item.Value.Equals(value) )
						return item;
					else
					{
						if( item.HasChildren )
						{
							if( searchChildren )
							{
								ExplorerBarItemBase child = item.Items.FromValue(value);
								if( child != null )
									return child;
							}
						}
					}
				}
			}
			return null;
		}
		#endregion Custom public members...

		#region internal/private members...

		private WebExplorerBar _control;

		internal WebExplorerBar Control
		{
			get { return _control; }
			set
			{
				// Setting Control cascades down the whole subtree through each item's Control
				// setter.
				_control = value;
				foreach( ExplorerBarItemBase item in _list )
					item.Control = value;
			}
		}

		/// <summary>
		/// This performs the same depth-first search, but matches by FullAddress.
		/// </summary>
		internal ExplorerBarItemBase FindItemByAddress(String address)
		{
			if( String.IsNullOrEmpty(address) )
				return null;
			foreach( ExplorerBarItemBase itm in _list )
			{
				if( itm.FullAddress.Equals(address) )
					return itm;
				else
					if( itm.HasChildren )
				{
					ExplorerBarItemBase c = itm.Items.FindItemByAddress(address);
					if( c != null )
						return c;
				}
			}
			return null;
		}

		internal void CollapseAll()
		{
			CollapseAll(false);
		}

		/// <summary>
		/// Nested collections are visited only when collapseChildren is true, and then at every
		/// depth.
		/// </summary>
		internal virtual void CollapseAll(bool collapseChildren)
		{
			foreach( ExplorerBarItemBase item in _list )
			{
				item.Expanded = false;
				if( collapseChildren && item.HasChildren )
					item.Items.CollapseAll(collapseChildren);
			}
		}

		internal void ExpandAll()
		{
			ExpandAll(false);
		}

		internal virtual void ExpandAll(bool expandChildren)
		{
			foreach( ExplorerBarItemBase item in _list )
			{
				item.Expanded = true;
				if( expandChildren && item.HasChildren )
					item.Items.ExpandAll(expandChildren);
			}
		}
		#endregion internal/private members

		#region IStateManager related...

		#region Members...

		private bool _isTrackingViewState;
		private bool _saveAll;

		#endregion Members

		#region IStateManager members...
		bool IStateManager.IsTrackingViewState
		{
			get { return _isTrackingViewState; }
		}

		/// <summary>
		/// This must mirror SaveViewState. A Pair replaces the whole list. A Triplet updates items
		/// by index and appends any index beyond the current count.
		/// </summary>
		void IStateManager.LoadViewState(object state)
		{
			if (state == null)
				return;

			// Pair for dynamic items, Triplet used for single items
			if (state is Pair)
			{
				// The list was rebuilt from a full snapshot, so the next save must also be a full
				// snapshot to keep item positions consistent.
				_saveAll = true; // Changing dynamic items resaving everything in the ViewState...

				Pair p = (Pair)state;
				ArrayList types = (ArrayList)p.First;
				ArrayList pairs = (ArrayList)p.Second;
				int count = types.Count;

				// The old list is discarded. Items are created with a null node and find their
				// node later through the saved address.
				_list = new List<ExplorerBarItemBase>(count);
				for (int i = 0; i < count; i++)
				{
					ExplorerBarItemBase itm = null;
					if (((char)types[i]).Equals('i'))
						itm = new ExplorerBarItem((DataTreeNode)null);
					else if (((char)types[i]).Equals('g'))
						itm = new ExplorerBarGroup((DataTreeNode)null);
					// Add runs before LoadViewState so the item already has its Owner and Control
					// when its node is looked up by address.
					this.Add(itm);
					((IStateManager)itm).LoadViewState(pairs[i]);
				}
			}
			else if (state is Triplet)
			{
				Triplet t = (Triplet)state;
				ArrayList indexes = (ArrayList)t.First;
				ArrayList itemTypes = (ArrayList)t.Second;
				ArrayList viewstates = (ArrayList)t.Third;
				for (int i = 0; i < indexes.Count; i++)
				{
					int ind = (int)indexes[i];
					// An index below Count refers to an item that already exists, such as one
					// declared in markup, so only its changed state is applied.
					if (ind < this.Count)
					{
						((IStateManager)_list[ind]).LoadViewState(viewstates[i]);
					}
					else
					{
						ExplorerBarItemBase itm = null;
						if (((char)itemTypes[i]).Equals('i'))
							itm = new ExplorerBarItem((DataTreeNode)null);
						else if (((char)itemTypes[i]).Equals('g'))
							itm = new ExplorerBarGroup((DataTreeNode)null);
						this.Add(itm);
						((IStateManager)itm).LoadViewState(viewstates[i]);
					}
				}
			}
		}

		/// <summary>
		/// Two formats are produced. After a Clear or Remove, or after loading a Pair, every item
		/// is written as a Pair of type codes and states, so the list can be rebuilt in full.
		/// Otherwise only items whose state is not null are written as a Triplet of indexes, type
		/// codes and states. With no items, or nothing changed, the result is null.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			if (_saveAll)
			{
				ArrayList types = new ArrayList(this.Count);
				ArrayList list = new ArrayList(this.Count);
				for (int i = 0; i < this.Count; i++)
				{
					// SetDirty forces each item to write all of its stored values, so a full
					// rebuild loses nothing that was set before tracking began.
					ExplorerBarItemBase itm = _list[i];
					itm.SetDirty();
					if (itm is ExplorerBarItem)
						types.Add('i');
					else if (itm is ExplorerBarGroup)
						types.Add('g');
					list.Add(((IStateManager)itm).SaveViewState());
				}
				if (types.Count > 0)
					return new Pair(types, list);
			}
			else
			{
				// The three lists stay parallel: entry k of each describes the same item, and the
				// indexes are in ascending order.
				ArrayList modifiedIndexes = new ArrayList(this.Count);
				ArrayList modifiedTypes = new ArrayList(this.Count);
				ArrayList modifiedModifiedList = new ArrayList(this.Count);
				for (int i = 0; i < this.Count; i++)
				{
					ExplorerBarItemBase itm = this._list[i];
					object state = ((IStateManager)itm).SaveViewState();

					if (state != null)
					{
						modifiedModifiedList.Add(state);
						modifiedIndexes.Add(i);
						if (itm is ExplorerBarItem)
							modifiedTypes.Add('i');
						else if (itm is ExplorerBarGroup)
							modifiedTypes.Add('g');
					}
				}

				if (modifiedIndexes.Count > 0)
					return new Triplet(modifiedIndexes, modifiedTypes, modifiedModifiedList);
			}
			return null;
		}

		void IStateManager.TrackViewState()
		{
			_isTrackingViewState = true;
			foreach (ExplorerBarItemBase itm in this._list)
				((IStateManager)itm).TrackViewState();
		}
		#endregion

		#endregion IStateManager related
	}

	public class ExplorerBarGroupCollection : ExplorerBarItemBaseCollection
	{
		#region Members...

		private bool _isExpandedGroupAdded;
		#endregion Members

		#region Constructors...

		/// <summary>
		/// The owning control also serves as Control, so items added here receive the same control.
		/// </summary>
		public ExplorerBarGroupCollection(WebExplorerBar owner)
		{
			_owner = owner;
			Control = owner;
		}

		#endregion Constructors

		#region Public Members...

		/// <summary>
		/// WebExplorerBar which the collection belongs to. This property should point to the same control as 'Control' property.
		/// </summary>
		[Browsable(false)]
		public new WebExplorerBar Owner
		{
			get { return _owner as WebExplorerBar; }
		}

		public new ExplorerBarGroup this[int index]
		{
			get
			{
				// The cast assumes that only groups are stored at the top level.
				return (ExplorerBarGroup)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		#region DataTreeNodeCollection wrappers



		/// <summary>
		/// Adds new group node to the end of control's tree.
		/// </summary>
		/// <param name="item">ExplorerBarGroup object.</param>
		/// <remarks>Use this method for easier access to <see cref="ExplorerBarGroup"/> data structures in general. NOTE: this method DOES NOT cover all cases. It is legal to derive another class from base <see cref="ExplorerBarItemBase"/> and it will not instantiate ExplorerBarGroup this way.</remarks>
		public void Add(ExplorerBarGroup item)
		{
			// This method is for group addition and the items should be derived from the ExplorerBarGroup.

			if( Owner.GroupExpandBehavior == GroupExpandBehavior.SingleExpanded )
			{
				CheckIsExpandedGroupAdded();
				if( _isExpandedGroupAdded )
					item.Expanded = false; // force this group not to be expanded, this node appears after the original item expanded.
			}

			// The node is appended to the control's tree before the item is added to the list, so
			// the tree and the list keep the same order.
			Owner.InternalTree.Nodes.Add(item.TreeNode);
			base.Add(item);
		}

		public ExplorerBarGroup Add(String text)
		{
			ExplorerBarGroup item = new ExplorerBarGroup(text);
			Add(item);
			return item;
		}

		public ExplorerBarGroup Add(String text, String value)
		{
			ExplorerBarGroup item = new ExplorerBarGroup(text, value);
			Add(item);
			return item;
		}

		public ExplorerBarGroup Add(String text, String value, String navigateUrl, String imageUrl)
		{
			ExplorerBarGroup item = new ExplorerBarGroup(text, value, navigateUrl, imageUrl);
			Add(item);
			return item;
		}

		/// <summary>
		/// Removes the item from the collection.
		/// </summary>
		/// <param name="item">ExplorerBarGroup or ExplorerBarItem object.</param>
		/// <returns></returns>
		public override bool Remove(ExplorerBarItemBase item)
		{
			Owner.InternalTree.Nodes.Remove(item.TreeNode);
			return base.Remove(item);
		}

		/// <summary>
		/// Removes all items in the current control.
		/// </summary>
		/// <remarks>Removes all visible items from the tree and ensures to remove those that are not supposed to be visible (i.e. items that are part of collapsed groups).</remarks>
		public override void Clear()
		{
			// The tree nodes, the list and the expanded flag are reset together, so the next Add
			// starts from a state with no expanded group.
			Owner.InternalTree.Nodes.Clear();
			base.Clear();
			_isExpandedGroupAdded = false;
		}

		#endregion DataTreeNodeCollection wrappers
		#endregion Public Members

		#region Internal/private members...

		/// <summary>
		/// The flag is sticky and only checks the last group added. For example, adding an expanded
		/// group followed by two more groups collapses the two later ones in single-expand mode.
		/// </summary>
		private void CheckIsExpandedGroupAdded()
		{
			if( !_isExpandedGroupAdded )
			{
				_isExpandedGroupAdded = (_list.Count > 0 ? _list[_list.Count - 1].Expanded : false);
			}
		}

		/// <summary>
		/// Used to add a child group (owned by a parent group).
		/// </summary>
		/// <param name="item"></param>
		internal void AddOnNodeBound(ExplorerBarGroup item)
		{
			// This works like Add, except the node is already in the tree during binding, so only
			// the list is updated.
			if( Owner.GroupExpandBehavior == GroupExpandBehavior.SingleExpanded )
			{
				CheckIsExpandedGroupAdded();
				if( _isExpandedGroupAdded )
					item.Expanded = false; // force this group not to be expanded, this node appears in a collapsed group
			}
			base.Add(item);
		}

		internal bool IsExpandedGroupAdded
		{
			get { return _isExpandedGroupAdded; }
		}

		/// <summary>
		/// 'Single expand' mode releated. Ensures that exactly 1 group is expanded if currently there is none expande
		/// </summary>
		internal void ExpandFirstEnabledGroup()
		{
			// Single expand mode related:
			if( Owner.GroupExpandBehavior == GroupExpandBehavior.SingleExpanded && IsExpandedGroupAdded )
				return;

			foreach( ExplorerBarGroup item in _list )
			{
				if( item.Enabled )
				{
					item.Expanded = true;
					_isExpandedGroupAdded = true;
					return;
				}
			}
		}

		/// <summary>
		/// Expands first expanded group ignorring others. If none are expanded ensures first group is expanded.
		/// Synchronies <see cref="WebExplorerBar.SingleExpandExpanded"/> with the first expanded group should one exists.
		/// </summary>
		/// <remarks>
		/// Used during control DataBind to ensure that exactly one group is expanded when <see cref="WebExplorerBar.GroupExpandBehavior"/>=SingleExpand.
		/// </remarks>
		internal void EnsureSingleExpanded()
		{
			// The first expanded group wins and its index is stored on the control. Every later
			// group is collapsed. If none is expanded, group 0 is expanded even when it is
			// disabled.
			bool hasExpanded = false;
			foreach( ExplorerBarItemBase group in _list )
			{
				if( !hasExpanded )
				{
					hasExpanded = group.Expanded;
					if( hasExpanded )
						this.Owner.SingleExpandExpanded = group.Index; // Memorize the expanded group index for a subsequent refreshes
				}
				else
				{
					if( hasExpanded )
						group.Expanded = false;
				}
			}
			if( !hasExpanded && _list.Count > 0 )
			{
				_list[0].Expanded = true; // Expand 1st only
				_isExpandedGroupAdded = true;
			}

		}

		#endregion Internal/private members
	}

	# region ExplorerbarItem and Group

	public class ExplorerBarItem : ExplorerBarItemBase
	{
		public ExplorerBarItem() { }
		public ExplorerBarItem(String text) : base(text) { }
		public ExplorerBarItem(String text, String value) : base(text, value) { }
		public ExplorerBarItem(String text, String value, String navigateUrl, String imageUrl)
			: base(text, value, navigateUrl, imageUrl) { }

		public ExplorerBarItem(DataTreeNode node)
			: base(node)
		{ }

		#region Operators...

		public static implicit operator DataTreeNode(ExplorerBarItem item)
		{
			// Do not remove, designed for easy access to underlying object model
			return item.TreeNode;
		}

		#endregion Operators
	}

	#endregion ExplorerbarItem and Group
}
