/*
 * Wraps a flat or nested list as a hierarchical data source. The root form builds a map from each
 * binding's data member, which ListNode matches against item type names, to the name of that
 * type's key property. Child forms, created by ListNode.GetChildren, reuse the same map together
 * with the node they belong to. Enumeration flattens one level of nested collections through
 * ListHierarchicalEnumerator, and each enumerated item is wrapped in a ListNode tied to this
 * enumerable's parent node and key map.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Collections;
using System.Reflection;

namespace Infragistics.Web.UI.Framework.Data
{
    public class ListHierarchicalEnumerable : IHierarchicalEnumerable
    {
        protected IEnumerable _list;
        private DataBindingCollection _dataBindings;
        private ListNode _parentNode;
        private Dictionary<string, string> _keyFields;

        public ListHierarchicalEnumerable(IEnumerable list, DataBindingCollection dataBindings)
        {
            _list = list;
            _dataBindings = dataBindings;
            InitKeyFields();
        }
        public ListHierarchicalEnumerable(IEnumerable list, Dictionary<string, string> keyFields, ListNode parentNode)
        {
            _list = list;
            _keyFields = keyFields;
            _parentNode = parentNode;
            ValidateKeyFields();
        }

        /// <summary>
        /// Rejects any key property name that contains a comma, because a key is looked up as one
        /// property name; for example a key field "Id,Code" throws NotSupportedException. A null
        /// map is accepted without checks.
        /// </summary>
        protected virtual void ValidateKeyFields()
        {
            if (_keyFields == null)
                return;

            foreach (string key in _keyFields.Values)
            {
                if (key.Contains(","))
                    throw new NotSupportedException(SR.GetString("LHE_CompositeKeyException", key));
            }
        }

        protected ListNode ParentNode
        {
            get { return _parentNode; }
        }

        internal Dictionary<string, string> KeyFields
        {
            get { return _keyFields;}
        }

        public IEnumerable Data
        {
            get { return _list; }
        }

        private void InitKeyFields()
        {
            // Only bindings that have both a data member and a key field are recorded. A second
            // binding for the same data member makes Dictionary.Add throw ArgumentException.
            _keyFields = new Dictionary<string, string>(_dataBindings.Count);
            foreach (DataBinding dataBinding in _dataBindings)
            {
                if (!string.IsNullOrEmpty(dataBinding.DataMember) && 
                    !string.IsNullOrEmpty(dataBinding.KeyField))
                    _keyFields.Add(dataBinding.DataMember, dataBinding.KeyField);
            }
        }

        /// <summary>
        /// Strings are enumerable but count as scalar values here, so string properties are never
        /// treated as child collections.
        /// </summary>
        internal static bool IsCollection(Type type)
        {
            return !type.Equals(typeof(string)) &&
                   typeof(IEnumerable).IsAssignableFrom(type);            
        }

        #region IHierarchicalEnumerable

        public virtual IHierarchyData GetHierarchyData(object enumeratedItem)
        {
            // The new node's parent is the node whose children this enumerable holds, or null for
            // the root enumerable.
            return new ListNode(enumeratedItem, _parentNode, this);
        }

        #endregion //IHierarchicalEnumerable
        #region IEnumerable members

        public IEnumerator GetEnumerator()
        {
            return new ListHierarchicalEnumerator(_list);
        }

        #endregion
    }
}
