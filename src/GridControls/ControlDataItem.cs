using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// A generic <see cref="ControlDataItem"/> to be contained in the record's
    /// <see cref="ControlDataItemCollection"/>.
    /// </summary>
    /// <remarks>
    /// When reset, the object should create itself using
    /// the owning record in authoritative mode (fetching new value if any).
    /// </remarks>
	public class ControlDataItem : IXPathDataNavigableObject, IXPathDataNavigableChild, ITemplatedGridObject, ITemplatedObject, IStateManager
	{
		private ControlDataItemCollection _owner;
		private ItemIDPair _idPair;
		private IXPathDataNavigable _xml;
		#region ItemTemplate

		// template which was reset as one-time for current page only
		private ITemplate _template;

		// cached after first create
		private TemplateContainer _templateContainer;
		private StateBag _viewState;

		#endregion //ItemTemplate

		/// <summary>
		/// -1 marks the render index as not yet computed; it is filled lazily from Index and
		/// cleared again by Reset.
		/// </summary>
		private int _renderIndex = -1;

		/// <summary>
		/// Intantiates a ControlDataItem
		/// </summary>
		/// <param name="ownerCollection">ControlDataItem collection that the ControlDataItem belongs to.</param>
		public ControlDataItem(ControlDataItemCollection ownerCollection)
		{
			this._owner = ownerCollection;
		}

		/// <summary>
		/// Gets the <see cref="ControlDataItemCollection"/> item belongs to.
		/// </summary>
		public ControlDataItemCollection Owner
		{
			get
			{
				return this._owner;
			}
		}

		/// <summary>
		/// Gets the record which contains this collection.
		/// </summary>
		public ControlDataRecord Record
		{
			get
			{
				return (Owner != null) ? Owner.Record : null;
			}
		}

		/// <summary>
		/// Gets the the index of this object in its owner <see cref="Owner"/>
		/// </summary>
		public int Index
		{
			get
			{
				return this.Owner.IndexOf(this);
			}
		}

		internal int RenderIndex
		{
			get
			{
				// Caches the position on first use so repeated sibling lookups during rendering
				// avoid a linear IndexOf scan; the cache stays valid only until Reset.
				if (this._renderIndex == -1)
				{
					this._renderIndex = Index;
				}
				return this._renderIndex;
			}
		}

		/// <summary>
		/// Gets <see cref="IDPair"/> of the item. 
		/// </summary>
		protected internal ItemIDPair IDPair
		{
			get
			{
				// The pair combines the record's ID with the ID of the field at this item's
				// position, so an item is keyed by row and column together; it is built once and
				// never rebuilt.
				if (this._idPair == null)
					this._idPair = new ItemIDPair(this.Owner.Record.IDPair, Owner.Grid.Fields[Index].IDPair);
				return this._idPair;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ControlDataItem"/>.
		/// </summary>
		public virtual object Value
		{
			get
			{
				return Owner.GetValue(this);
			}
			set
			{
				// Cell values are read through the owner from the record and cannot be assigned
				// here; any write throws.
				throw new NotSupportedException(SR.GetString("WDG_CellSetValueNotSupported"));
			}
		}

		/// <summary>
		/// Invokes <see cref="ControlDataRecord.NotifyPropertyChange()"/>
		/// </summary>
		protected virtual void NotifyPropertyChange()
		{
			Record.NotifyPropertyChange();
		}

		/// <summary>
		/// This method is called on every item when the upcoming xml needs to generate attributes.
		/// </summary>
		/// <param name="attributes">Collection of attributes that need to be added.</param>
		protected virtual void GenerateAttributes(Hashtable attributes)
		{
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		IXPathDataNavigable IXPathDataNavigableObject.Xml
		{
			get
			{
				if (this._xml == null)
				{
					// The navigable node is built once and cached; its siblings come from the
					// owner's visible-field walk, so hidden columns are skipped when the grid
					// moves between items.
					this._xml = new XPathDataNavigable(((IXPathDataNavigableObject)this.Owner).Xml);
					IXPathDataNavigableParent parentObj = ((IXPathDataNavigableChild)this).Parent;
					IXPathDataNavigableObject textNode = this.GetTextNode();
					IXPathDataNavigableObject child = parentObj.GetFirstChild() as IXPathDataNavigableObject;
					IXPathDataNavigableObject nextSibling = parentObj.GetNextSibling(this) as IXPathDataNavigableObject;
					IXPathDataNavigableObject prevSibling = parentObj.GetPrevSibling(this) as IXPathDataNavigableObject;
					((XPathDataNavigable)this._xml).Initialize(this, "Item", textNode, child, nextSibling, prevSibling, new XpathGenerateAttributes(this.GenerateAttributes));
				}
				return this._xml;
			}
		}
		/// <summary>
		/// Gets an <see cref="IXPathDataNavigableObject"/> object representing the default text of this item (if any).
		/// </summary>
		protected virtual IXPathDataNavigableObject GetTextNode()
		{
			return null;
		}

		// reset method should clear all cached IXPathDataElements as well
		void IXPathDataNavigableObject.Reset()
		{
			// Clearing both caches forces the node and the render position to be rebuilt after
			// columns are reordered or hidden.
			this._xml = null;
			this._renderIndex = -1;
		}

		/// <summary>
		/// Gets/Sets custom template for the particular field in the <see cref="Owner"/>.
		/// </summary>
		/// <remarks>
		/// Use with caution and only at page design time - otherwise it would not reflect client side changes.
		/// </remarks>
		[DefaultValue("")]
		public string TemplateId
		{
			get
			{
				if (this.Owner != null)
				{
					string id = this.Owner.Grid.ItemTemplateMap.FindTemplateId(this.IDPair);
					if (id != null)
					{
						return id;
					}
				}
				return string.Empty;
			}
			set
			{
				if (this.Owner != null)
				{
					// An empty or null id removes the item's entry from the grid's template map
					// instead of storing an empty id.
					if (String.IsNullOrEmpty(value))
					{
						this.Owner.Grid.ItemTemplateMap.Remove(this.IDPair);
					}
					else
					{
						this.Owner.Grid.ItemTemplateMap.Add(this.IDPair, value);
					}
					NotifyPropertyChange();
				}
			}
		}

		/// <summary>
		/// Gets/sets inline template for the item. It will be shared among all cells in the column.
		/// </summary>
		/// <remarks>
		/// Inline template can be setup only at page design time. Use with caution. Opposed to serialized
		/// templates this one is not singleton and therefore any server side change will be immediately reflected.
		/// Obviously, client site changes will break the rendering and therefore they are invalid (a new entry in the docs) -
		/// if you want to change this teplate client-side dynamically, you have to use serialized templates.
		/// </remarks>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
		public ITemplate Template
		{
			get
			{
				return this._template;
			}
			set
			{
				this._template = value;
				if (this.Owner != null)
				{
					if (value == null)
					{
						// get rid of the item's entry in ItemTemplateMap if the template is set to null.
						this.Owner.Grid.ItemTemplateMap.Remove(this.IDPair);
					}
					else
					{
						// An empty id in the map marks the item as having an inline template,
						// which the TemplateId getter then returns as an empty string.
						this.Owner.Grid.ItemTemplateMap.Add(this.IDPair, String.Empty);
					}

					// Reading TemplateContainer here creates the container if it does not exist
					// yet; the old container is taken out of the grid's controls so it is not
					// rendered next to the one built for the new template.
					if (this.Owner.Grid.Controls.Contains(this.TemplateContainer))
					{
						this.Owner.Grid.Controls.Remove(this.TemplateContainer);
					}
					NotifyPropertyChange();
				}
				// Dropping the container makes the next access build a fresh one for the new
				// template, even when there is no owner.
				this._templateContainer = null;
			}
		}

		protected internal bool HasTemplate
		{
			get
			{
				// This is true once a container exists, which can also happen from a plain
				// TemplateContainer read.
				return _templateContainer != null;
			}
		}

		/// <summary>
		/// Makes sure that template got instnatiated.
		/// </summary>
		public void EnsureTemplate()
		{
			if (this.Owner != null)
			{
				this.Owner.Grid.InstantiateTemplate(this, null, "CtlDataItem");
			}
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(TemplateContainer))]
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		// the container is created always - because we need to cache it - but it does not mean there is any template at all
		// be carefull and use HasTemplate by default instead
		protected internal TemplateContainer TemplateContainer
		{
			get
			{
				if (this._templateContainer == null)
				{
					// The container is bound to the record's data item when it is first created;
					// later changes to the record's data item do not reach a container that is
					// already cached.
					this._templateContainer = new TemplateContainer(this);
					this._templateContainer.DataItem = this.Record.DataItem;
				}
				return this._templateContainer;
			}
			set
			{
				this._templateContainer = value;
			}
		}

		TemplateContainer ITemplatedObject.TemplateContainer
		{
			get
			{
				return this.TemplateContainer;
			}
		}

		bool ITemplatedObject.HasTemplate
		{
			get
			{
				return this.HasTemplate;
			}
		}


		/// <summary>
		/// Returns the control with a specified ID from the template's naming container.
		/// </summary>
		/// <param name="id">Specifies the identifier of the control to look for in the naming container.</param>
		/// <returns>The System.Web.UI.Control with a specified ID from the underlying template.</returns>
		public Control FindControl(string id)
		{
			if (HasTemplate)
				return this.TemplateContainer.FindControl(id);
			return null;
		}

		/// <summary>
		/// Gets the state bag holding the view state of this item.
		/// </summary>
		protected StateBag ViewState
		{
			get
			{
				if (_viewState == null)
				{
					// The bag starts tracking right away, so every value set on it counts as dirty
					// and is saved.
					_viewState = new StateBag();
					((IStateManager)_viewState).TrackViewState();
				}

				return _viewState;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the server control is tracking its view-state 
		/// changes.
		/// </summary>
		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return ((IStateManager)ViewState).IsTrackingViewState;
			}
		}

		/// <summary>
		/// Restores view-state information from a previous request that was saved with the
		/// System.Web.UI.WebControls.WebControl.SaveViewState method.
		/// </summary>
		/// <param name="state">An System.Object that represents the control state to be restored.</param>
		void IStateManager.LoadViewState(object state)
		{
			((IStateManager)ViewState).LoadViewState(state);
		}

		/// <summary>
		/// Saves the current view state of the <see cref="ControlDataItem"/> object.
		/// </summary>
		/// <returns>The object that represents the state of the <see cref="ControlDataItem"/>.</returns>
		object IStateManager.SaveViewState()
		{
			return ((IStateManager)ViewState).SaveViewState();
		}

		/// <summary>
		/// Causes a server control to track changes to its view state so that they can be stored
		/// in the server's System.Web.UI.Control.ViewState property.
		/// </summary>
		void IStateManager.TrackViewState()
		{
			// do not track anything here
		}


		IXPathDataNavigableParent IXPathDataNavigableChild.Parent
		{
			get
			{
				return Owner;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		int IXPathDataNavigableChild.ChildIndex
		{
			// The position of an item is Index; this member is not supported.
			get { throw new NotSupportedException(); }
		}
	}
}
