/*
 * Holds the child ContainerGrid objects of one ContainerGridRecord and keeps them in the same
 * order as the owner control's Controls collection. New grids get the band whose DataMember and
 * Key match, and IDs built from the owner row's key plus their index. An insert in the middle
 * renumbers every item. While view state is tracked, insertions are recorded in a
 * ContainerGridViewStateJournal. The grids are also exposed as XPath-navigable children of the
 * owner row.
 */
namespace Infragistics.Web.UI.GridControls
{
    using System;
	using System.Collections.Generic;

	using System.Web.UI;

    using Framework = Infragistics.Web.UI.Framework;



	public class ContainerGridCollection : Infragistics.Web.UI.Framework.ObjectCollection, IXPathDataNavigableParent, IXPathDataNavigableChild, IXPathDataNavigableObject
	{
		#region Fields

		private ContainerGridRecord _owner;
		private IXPathDataNavigable _xml;

		#endregion //Fields

		public ContainerGridCollection(ContainerGridRecord owner)
		{
			this._owner = owner;

			// When the ContainerGridCollection is the property of an object that is contained in 
			// an ICollectionObject's View, the ICollectionObject's LoadViewState wouldn't be
			// called until it its sub-object is tracking its viewstate.
			if (((IStateManager)this.Owner.OwnerControl).IsTrackingViewState)
				((IStateManager)this).TrackViewState();
		}

		#region Methods

		#region Protected

		protected internal ContainerGridRecord Owner
		{
			get
			{
				return this._owner;
			}
		}

		protected override Infragistics.Web.UI.Framework.ViewStateJournal CreateViewStateJournal()
		{
			return new ContainerGridViewStateJournal();
		}

		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			return new ContainerGrid(this.Owner.OwnerControl.MainGrid, this, (IBand)null) { ClientIDMode = ClientIDMode.AutoID };
		}

		protected internal ICollectionObject CreateCollectionObject(string objectType, string DataMember, string Key)
		{
			ICollectionObject newObject;
			if (this.Owner.OwnerControl.HasBand && (this.Owner.OwnerControl.Bands.Count > 0 || this.Owner.OwnerControl.Band.IsSelfReference))
			{
				IBand band = null;
				IBand ownerBand = this.Owner.OwnerControl.Band;
				// A self-referencing owner band is reused when DataMember and Key match. Otherwise
				// the owner's bands are searched; with several matches the last one wins, and with
				// none band stays null.
				if (ownerBand.IsSelfReference && ownerBand.DataMember == DataMember && ownerBand.Key == Key)
				{
					band = ownerBand;
				}
				else
				{
					for (int i = 0; i < this.Owner.OwnerControl.Bands.Count; i++)
					{
						if (this.Owner.OwnerControl.Bands[i].DataMember == DataMember && this.Owner.OwnerControl.Bands[i].Key == Key)
						{
							band = this.Owner.OwnerControl.Bands[i];
						}
					}
				}
				newObject = new ContainerGrid(this.Owner.OwnerControl.MainGrid, this, band) { ClientIDMode = ClientIDMode.AutoID };
			}
			else
			{
				newObject = this.CreateCollectionObject(objectType);
			}

			return newObject;
		}

		#endregion //Protected

		#region Public

		public override void Clear()
		{
			// Each grid's editor providers are cleared and the grid is removed from the owner
			// control before the list itself is emptied.
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].HasEditorProviders)
				{
					this[i].EditorProviders.Clear();
				}
				this.Owner.OwnerControl.Controls.Remove(this[i]);
			}
			base.Clear();
		}

		#region Add

		public void Add(ContainerGrid item)
		{
			this.InternalAdd(item);

			// Marking the collection dirty while tracking makes sure the addition is saved.
			if (((IStateManager)this).IsTrackingViewState)
			{
				this.SetDirty();
			}
		}

		#endregion //Add

		#region InternalInsert

		protected internal override int InternalInsert(int index, ICollectionObject collectionObject)
		{
			bool isMiddle = false;

			if (collectionObject == null)
			{
				throw new ArgumentNullException(
					string.Format(SR.GetString("LE_ArgumentNullException"), new object[0])
					, "collectionObject");
			}

			this.OnInsert(index, collectionObject);

			// An index of -1 appends, and the new last position becomes the returned index.
			if (index == -1)
			{
				this.InnerList.Add(collectionObject);
				index = this.InnerList.Count - 1;
			}
			else
			{
				isMiddle = true;
				this.InnerList.Insert(index, collectionObject);
			}

			collectionObject.OnAddedToCollection(this);

			Control c = collectionObject as Control;
			if (c != null)
			{
				// A middle insert shifts later items, so every ID is rebuilt; an append only names
				// the new grid, e.g. owner key "a:b" at index 2 gives "a~b_2".
				if (isMiddle)
				{
					this.ReCreateIds();
				}
				else
				{
					((ContainerGrid)collectionObject).SetID(this.CleanupKeyString(this.Owner.IDPair.KeyString.Trim()) + "_" + index.ToString());
				}
				
				// The control goes in at the same index as the list item, so the control order
				// matches the collection.
				this.Owner.OwnerControl.Controls.AddAt(index, c);
			}

			// While tracking, the new object starts tracking too and is marked dirty so its full
			// state is saved.
			if (((IStateManager)this).IsTrackingViewState)
			{
				((IStateManager)collectionObject).TrackViewState();
				collectionObject.SetDirty();
			}

			this.OnInsertComplete(index, collectionObject);

			if (((IStateManager)this).IsTrackingViewState)
			{
				this.ViewStateJournal.AddRecord(index, "t", collectionObject);
			}

			return index;
		}

		/// <summary>
		/// Replaces ':', '&amp;' and '$' with '~', e.g. "1:x$y" becomes "1~x~y".
		/// </summary>
		private string CleanupKeyString(string keyString)
		{
			return keyString.Replace(":", "~").Replace("&", "~").Replace("$", "~");
		}

		/// <summary>
		/// Each grid is named from its own parent row's key and its current position. Other items
		/// with a template get their template container ID set to their full address.
		/// </summary>
		private void ReCreateIds()
		{
			for (int i = 0; i < this.Count; i++)
			{
				ContainerGrid obj = this.GetItem(i) as ContainerGrid;
				if (obj != null)
				{
					obj.SetID(this.CleanupKeyString(obj.ParentRow.IDPair.KeyString.Trim()) + "_" + i.ToString());
				}
				else
				{
					Infragistics.Web.UI.Framework.UIObject uiObject = this.GetItem(i) as Infragistics.Web.UI.Framework.UIObject;
					if (uiObject != null)
					{
						if (uiObject.HasTemplate)
						{
							uiObject.TemplateContainer.ID = uiObject.FullAddress;
						}
					}
				}
			}
		}
		#endregion //InternalInsert

		#region IndexOf

		public int IndexOf(ContainerGrid item)
		{
			return this.InnerList.IndexOf(item);
		}

		#endregion //IndexOf

		#region this[string bandKey]
		/// <summary>
		/// Returns the first grid whose band key equals the argument, or null when there is none;
		/// grids without a band are skipped.
		/// </summary>
		public ContainerGrid this[string bandKey]
		{
			get
			{
				foreach (ContainerGrid grid in this.InnerList)
				{
					if (grid.HasBand && grid.Band.Key.Equals(bandKey))
						return grid;
				}

				return null;
			}
		}

		#endregion //this[string bandKey]

		#region this[int index]

		/// <summary>
		/// Returns IRecordCollection of the specified index.
		/// </summary>
		/// <param name="index">Index of the item (zero-based).</param>
		public ContainerGrid this[int index]
		{
			get
			{
				return (ContainerGrid)this.InnerList[index];
			}
		}

		#endregion //this[int index]

		#region FindByDataMember

		/// <summary>
		/// Returns the first grid with an equal DataMember, or null.
		/// </summary>
		public ContainerGrid FindByDataMember(string dataMember)
		{
			foreach (ContainerGrid grid in this.InnerList)
			{
				if (grid.DataMember.Equals(dataMember))
				{
					return grid;
				}
			}

			return null;
		}
		#endregion //FindByDataMember

		#region FindByKey

		/// <summary>
		/// Returns the first grid with an equal Key, or null.
		/// </summary>
		public ContainerGrid FindByKey(string key)
		{
			foreach (ContainerGrid grid in this.InnerList)
			{
				if (grid.Key.Equals(key))
				{
					return grid;
				}
			}

			return null;
		}

		#endregion //FindByKey


		#endregion //Public

		#endregion //Methods

		#region IXPathDataNavigableParent Members

		IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
		{
			return this.Count > 0 ? this[0] : null;
		}

		IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
		{
			// An item not in the list gives IndexOf -1, so the result is the first item when the
			// list is not empty.
			int i = this.IndexOf(item as ContainerGrid) + 1;
			return i < this.Count ? this[i] : null;
		}

		IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
		{
			// For an item not in the list the index is -2, so the result is null.
			int i = this.IndexOf(item as ContainerGrid) - 1;
			return i >= 0 ? this[i] : null;
		}

		#endregion

		#region IXPathDataNavigableObject

		IXPathDataNavigable IXPathDataNavigableObject.Xml
		{
			get 
			{
				// The navigable is built on the first access and cached; later changes to the
				// siblings do not refresh it.
				if (this._xml == null)
				{
					IXPathDataNavigableParent cgSiblings = ((IXPathDataNavigableChild)this).Parent;
					IXPathDataNavigableObject fChild = ((IXPathDataNavigableParent)this).GetFirstChild() as IXPathDataNavigableObject;
					IXPathDataNavigableObject fSibling = (cgSiblings.GetFirstChild()) as IXPathDataNavigableObject;
					IXPathDataNavigableObject nSibling = (cgSiblings.GetNextSibling(this)) as IXPathDataNavigableObject;
					IXPathDataNavigableObject pSibling = (cgSiblings.GetPrevSibling(this)) as IXPathDataNavigableObject;
					this._xml = new XPathDataNavigable(this, "RowIslands", this.Owner, fChild, fSibling, nSibling, pSibling, (XpathGenerateAttributes)null);
				}
				return this._xml;
			}
		}

		void IXPathDataNavigableObject.Reset()
		{
		}
		#endregion

		#region IXPathDataNavigableChild Members

		IXPathDataNavigableParent IXPathDataNavigableChild.Parent
		{
			get { return Owner; }
			set { }
		}

		int IXPathDataNavigableChild.ChildIndex
		{
			get { return 1; } // Always one because either the parent has no child or the parent doesn't have sibling. GetNextSibling and GetPrevSibling would handle the rest.
		}

		#endregion
	}
}
