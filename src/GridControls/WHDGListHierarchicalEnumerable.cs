using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
    #region WHDGListHierarchicalEnumerable
    /// <summary>
    /// Exposes a list of objects to the hierarchical grid as hierarchical data, with the key
    /// property of each type taken from the grid's bands.
    /// </summary>
    public class WHDGListHierarchicalEnumerable : ListHierarchicalEnumerable
    {
        /// <summary>
        /// Creates the root level over a list.
        /// </summary>
        /// <param name="list">The objects of the root level.</param>
        /// <param name="keyFields">Maps the type name of the objects of each level to the name of its key property.</param>
        public WHDGListHierarchicalEnumerable(IEnumerable list, Dictionary<string, string> keyFields)
            : base(list, keyFields, null)
        {
        }

        /// <summary>
        /// Creates the level of the children of a node.
        /// </summary>
        public WHDGListHierarchicalEnumerable(IEnumerable list, Dictionary<string, string> keyFields, ListNode parentNode)
            : base(list, keyFields, parentNode)
        {
        }

        /// <summary>
        /// Wraps an object of this level in a node.
        /// </summary>
        public override IHierarchyData GetHierarchyData(object enumeratedItem)
        {
            return new WHDGListNode(enumeratedItem, this.ParentNode, this);
        }
    }
    #endregion //WHDGListHierarchicalEnumerable

    #region WHDGListNode
    /// <summary>
    /// An object of the hierarchical grid's list data, with its children and its path.
    /// </summary>
    public class WHDGListNode : ListNode
    {
        /// <summary>
        /// Wraps an object of a level.
        /// </summary>
        public WHDGListNode(object item, ListNode parent, WHDGListHierarchicalEnumerable owner)
            : base(item, parent, owner)
        {
        }

        /// <summary>
        /// Finds the object at a data path (type/key pairs joined by '/').
        /// </summary>
        public WHDGListNode(WHDGListHierarchicalEnumerable owner, string dataPath)
            : base(owner, dataPath)
        {
        }

        /// <summary>
        /// The children of the node form a level of the same kind.
        /// </summary>
        protected override IHierarchicalEnumerable CreateChildCollection(IEnumerable children, Dictionary<string, string> keyFields, ListNode parentNode)
        {
            return new WHDGListHierarchicalEnumerable(children, keyFields, parentNode);
        }
    }
    #endregion //WHDGListNode

    #region WHDGListHierarchicalEnumerableITyped
    /// <summary>
    /// The hierarchical grid's list data over a list that describes the properties of its items (<see cref="ITypedList"/>).
    /// </summary>
    public class WHDGListHierarchicalEnumerableITyped : WHDGListHierarchicalEnumerable, ITypedList
    {
        /// <summary>
        /// Creates the root level over a list.
        /// </summary>
        public WHDGListHierarchicalEnumerableITyped(IEnumerable list, Dictionary<string, string> keyFields)
            : base(list, keyFields)
        {
        }

        /// <summary>
        /// Creates the level of the children of a node.
        /// </summary>
        public WHDGListHierarchicalEnumerableITyped(IEnumerable list, Dictionary<string, string> keyFields, ListNode parentNode)
            : base(list, keyFields, parentNode)
        {
        }

        /// <summary>
        /// Wraps an object of this level in a node.
        /// </summary>
        public override IHierarchyData GetHierarchyData(object enumeratedItem)
        {
            return new WHDGListNodeITyped(enumeratedItem, this.ParentNode, this);
        }

        /// <summary>
        /// The properties of the items, as the list describes them.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            ITypedList typedList = this.Data as ITypedList;
            return typedList != null ? typedList.GetItemProperties(listAccessors) : null;
        }

        /// <summary>
        /// The name of the list.
        /// </summary>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            ITypedList typedList = this.Data as ITypedList;
            return typedList != null ? typedList.GetListName(listAccessors) : string.Empty;
        }
    }
    #endregion //WHDGListHierarchicalEnumerableITyped

    #region WHDGListNodeITyped
    /// <summary>
    /// An object of a list that describes the properties of its items; the node gives those properties.
    /// </summary>
    public class WHDGListNodeITyped : WHDGListNode, ITypedList
    {
        /// <summary>
        /// Wraps an object of a level.
        /// </summary>
        public WHDGListNodeITyped(object item, ListNode parent, WHDGListHierarchicalEnumerableITyped owner)
            : base(item, parent, owner)
        {
        }

        /// <summary>
        /// Finds the object at a data path (type/key pairs joined by '/').
        /// </summary>
        public WHDGListNodeITyped(WHDGListHierarchicalEnumerableITyped owner, string dataPath)
            : base(owner, dataPath)
        {
        }

        /// <summary>
        /// The children of the node form a level of the same kind.
        /// </summary>
        protected override IHierarchicalEnumerable CreateChildCollection(IEnumerable children, Dictionary<string, string> keyFields, ListNode parentNode)
        {
            return new WHDGListHierarchicalEnumerableITyped(children, keyFields, parentNode);
        }

        /// <summary>
        /// The properties of the object: those that its list describes, else its own.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            PropertyDescriptorCollection properties = ((ITypedList)this.Owner).GetItemProperties(listAccessors);
            return properties != null ? properties : TypeDescriptor.GetProperties(this.Item);
        }

        /// <summary>
        /// The name of the list of the object.
        /// </summary>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return ((ITypedList)this.Owner).GetListName(listAccessors);
        }
    }
    #endregion //WHDGListNodeITyped
}
