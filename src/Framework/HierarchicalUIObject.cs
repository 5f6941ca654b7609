#region Using directives

using System.Web.UI;
using Infragistics.Web.UI.Framework.Data;

#endregion // Using directives

namespace Infragistics.Web.UI.Framework {
    public class HierarchicalUIObject : CollectionUIObject, IHierarchicalDataObject
    {        
        private HierarchicalObjectCollection _items;

        /// <summary>
        /// Slot numbers for GetValue and SetValue; they must stay below PropCount, which reserves
        /// four slots.
        /// </summary>
        private const int eDataPath = 1;

        private const int ePopulated = 2;

        private const int eEmptyParent = 3;
        /// <summary>
        /// The path to the associated XML data for this node.
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string DataPath {
            get {
                return (string)this.GetValue(eDataPath, string.Empty);
            }
            set {
                this.SetValue(eDataPath,  value);
            }
        }

        /// <summary>
        /// A flag that indicates if child tiems are populated.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool Populated {
            get {
                return (bool)this.GetValue(ePopulated, false);
            }
            set {
                this.SetValue(ePopulated, value);
            }
        }

        /// <summary>
        /// This determines if the node does not directly contain XML data. 
        /// This is used when the child nodes would normally be displayed, 
        /// but the data to do so is missing.  Simulates the missing level in 
        /// the hierarchy.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool IsEmptyParent {
            get {
                return (bool)this.GetValue(eEmptyParent, false);
            }
            set {
                this.SetValue(eEmptyParent, value);
            }
        }

        /// <summary>
        /// Used to get the IHierarchicalControlMain or HierarchicalDataBoundControlMain,
        /// which is the <see cref="ControlMain"/> in this UIObject.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        internal virtual HierarchicalDataBoundControlMain HierarchicalDataBoundControlMain {
            get {
                return this.ControlMain as HierarchicalDataBoundControlMain;
            }
            set {}
        }

        /// <summary>
        /// Index of this node within its parent's childNodes collection
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public int Index {
            // Costs a linear search of the parent's collection on every read, so loops over
            // children should track the index themselves.
            get {
                HierarchicalObjectCollection parentNodes = this.Owner;
                if (parentNodes != null) {
                    return parentNodes.IndexOf(this);
                }

                // if it doesn't have a parent
                return -1;
            }
        }

        /// <summary>
        /// Reports the current levet of the node in the binding heirarchy.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual int Level {
            // Recurses up the parents, so a node directly under a RootItem (Level -1) is at level
            // 0, and a detached node also reports 0.
            get {
                if (this.ParentItem == null) {
                    return 0;
                }

                return this.ParentItem.Level + 1;
            }
        }

        protected internal override string FullAddress {
            // Built from child indexes joined by dots, skipping the root's empty address: the
            // third child of the second top node gives "1.2". A node without a parent gives an
            // empty string, the same as the root.
            get {
                HierarchicalUIObject parent = this.ParentItem;
                string parentAddress = string.Empty;
                if (parent != null) {
                    parentAddress = parent.FullAddress;
                    if (parentAddress.Length > 0) {
                        parentAddress += ".";
                    }

                    // Uses the current position, so the address changes when siblings are
                    // inserted, moved or removed before this node.
                    parentAddress += this.Index;
                }
                return parentAddress;
            }
        }

        /// <summary>
        /// Checks if a node is an anscestor of targetItem node
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool IsAncestorOf(HierarchicalUIObject item)
        {
            return _isAncestorOf(this, item);
        }

        /// <summary>
        /// Depth-first search through InnerItems; reading InnerItems creates an empty child
        /// collection on each visited node that had none.
        /// </summary>
        private bool _isAncestorOf(HierarchicalUIObject currentNode, HierarchicalUIObject targetItem)
        {
            foreach (HierarchicalUIObject currentChild in currentNode.InnerItems)
            {
                if (currentChild == targetItem)
                    return true;

                if (_isAncestorOf(currentChild, targetItem))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if a node is a descendant of targetItem node
        /// </summary>
        /// <param name="targetItem"></param>
        /// <returns></returns>
        public bool IsDescendantOf(HierarchicalUIObject targetItem)
        {
            // Starts with this node, so a node counts as its own descendant; IsAncestorOf, by
            // contrast, returns false for the node itself.
            for (HierarchicalUIObject parentNode = this; parentNode != null; parentNode = parentNode.ParentItem)
                if (parentNode == targetItem)
                    return true;

            return false;
        }
     
        /// <summary>
        /// Gets the node's parent node, if the node has no parent, 
        /// then this method returns null
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual HierarchicalUIObject ParentItem
        {
            get
            {
                // The owning collection's owner is the parent node; null when the collection hangs
                // directly off something that is not a HierarchicalUIObject.
                if (this.Owner != null)
                    return this.Owner.Owner;

                // if the node has no parent node, this method returns null
                return null;
            }
        }
      
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new HierarchicalObjectCollection Owner {
            get {
                return base.Owner as HierarchicalObjectCollection;
            }
            set {
                base.Owner = value;
            }
        }

        /// <summary>
        /// Gets whether the collection of items has any items in it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool HasChildren
        {
            get
            {
                // Does not touch InnerItems, so asking this never forces the lazy child collection
                // to be built.
                return this._items != null && this._items.Count > 0;
            }
        }

        /// <summary>
        /// Gets the collection of child <see cref="HierarchicalUIObject"/>s.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        protected internal HierarchicalObjectCollection InnerItems
        {
            get
            {
                // Created lazily by the control main, which needs a
                // HierarchicalDataBoundControlMain; reading this on a node without one throws.
                if (this._items == null) {
                    this._items = this.HierarchicalDataBoundControlMain.CreateItemsCollection(this);
                    this._items.InitializeReferences(this.ControlMain, this);
                    // A collection made after tracking has started must start tracking too, or
                    // changes made to it now are not saved in view state.
                    if (this.IsTrackingViewState)
                        ((IStateManager)this._items).TrackViewState();   
                }
                return this._items;
            }
            set
            {
                this._items = value;
            }

        }

        protected void InitializeReferences(ObjectCollection collection, System.Web.UI.WebControls.WebControl control, object owner) {
            collection.InitializeReferences(control, owner);
        }
        
        /// <summary>
        /// Gets whether the collection of items has been created.  
        /// This property will return false also if the items were not creating 
        /// because they are lazily loaded.
        /// </summary>
        protected bool InnerItemsInitialized {
            get {
                // True only once InnerItems has been read or assigned; lazily loaded children read
                // as false until then.
                return this._items != null;
            }
        }

        protected override int PropCount {
            get {
                // Covers the three value slots above plus the base slot; adding a slot constant
                // requires raising this.
                return 4;
            }
        }

        public HierarchicalUIObject() { }
    }
}
