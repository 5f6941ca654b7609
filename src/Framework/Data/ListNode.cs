/*
 * Wraps one object of a list-based hierarchy as a hierarchy node. Its children are the non-null
 * collection-typed public properties of the wrapped object, and its path is built from alternating
 * type names and key values. A node is either created from an item and its parent while
 * enumerating, or rebuilt from a saved path by walking down from the owner's data one type/key
 * pair at a time. Key property names come from the owner's KeyFields map, and the type-descriptor
 * members forward to the wrapped item.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Collections;
using System.Reflection;
using System;
using System.ComponentModel;

namespace Infragistics.Web.UI.Framework.Data
{
    public class ListNode : IHierarchyData, ICustomTypeDescriptor        
    {
        /// <summary>
        /// In paths, each '/' inside a key value is written as SLASH_PLACE_HOLDER, and it is turned
        /// back into '/' when a path is resolved.
        /// </summary>
        protected const char PATH_SEPARATOR = '/';
        protected const string SLASH_PLACE_HOLDER = "~!~";

        #region Private variables

        private object _item;
        private ListNode _parent;
        private ListHierarchicalEnumerable _owner;
        /// <summary>
        /// Cached path: either set directly by the path constructor or computed on first read by
        /// Path.
        /// </summary>
        protected string _path;

        #endregion //Private variables

        public ListNode(object item, ListNode parent, ListHierarchicalEnumerable owner)
        {
            _item = item;
            _parent = parent;
            _owner = owner;
        }

        /// <summary>
        /// Rebuilds a node from a path in the form Path produces. It throws when the path is
        /// malformed or when an item along the path cannot be found, and the resulting node has no
        /// parent.
        /// </summary>
        public ListNode(ListHierarchicalEnumerable owner, string dataPath)
        {
            _owner = owner;
            _path = dataPath;
            ResolvePath();
        }

        protected ListHierarchicalEnumerable Owner
        {
            get { return _owner; }
        }

        protected virtual void ResolvePath()
        {
            var dataMemberKeys = _path.Split(PATH_SEPARATOR);
            if (dataMemberKeys.Length < 2 || dataMemberKeys.Length % 2 != 0)
                throw new Exception(SR.GetString("LHE_ResolvingPathException", _path));

            int index = 0;
            object result = null;

            var enumerator = new ListHierarchicalEnumerator(_owner.Data);
            while(index < dataMemberKeys.Length)
            {
                var dataMember = dataMemberKeys[index];
                // Restores any '/' that GetKeyFieldValue escaped inside the key value.
                var keyValue = dataMemberKeys[index+1].Replace(SLASH_PLACE_HOLDER,"/");
                result = FindItem(enumerator, dataMember, keyValue);

                if (result == null)
                    throw new Exception(SR.GetString("LHE_ItemDoesNotExistsException", dataMember, keyValue));

                // A temporary node is used only to reach the found item's children, which become
                // the search scope for the next pair.
                var parentNode = new ListNode(result, null, _owner);
                enumerator = new ListHierarchicalEnumerator(parentNode.GetChildren());

                index += 2;
            }

            _item = result;
        }

        private object FindItem(ListHierarchicalEnumerator e, string dataMember, string keyValue)
        {
            // The dictionary indexer throws KeyNotFoundException when the path names a type that
            // has no key field mapping.
            var keyPropertyName = _owner.KeyFields[dataMember];
            while (e.MoveNext())
            {
                // Matching uses the runtime type's short name, which must equal the data member
                // segment of the path.
                if (!e.Current.GetType().Name.Equals(dataMember))
                    continue;

                var pi = e.Current.GetType().GetProperty(keyPropertyName);
                // Compares against the key property's ToString form, which is the value
                // GetKeyFieldValue writes into the path before escaping.
                if (keyValue.Equals(pi.GetValue(e.Current, null).ToString()))
                    return e.Current;
            }

            return null;
        }

        #region IHierarchyData

        private bool HasItems(IEnumerable e)
        {
            // Uses Count when the value is an ICollection with items; otherwise it starts an
            // enumeration and checks for a first element. A null value counts as empty.
            return (e is ICollection && ((ICollection)e).Count > 0) || (e != null && e.GetEnumerator().MoveNext());
        }

        public bool HasChildren
        {
            get
            {
                // Returns true as soon as any collection-typed property holds at least one
                // element; string properties are not counted.
                foreach (PropertyInfo pi in _item.GetType().GetProperties())
                {
                    if (ListHierarchicalEnumerable.IsCollection(pi.PropertyType))
                    {
                        IEnumerable enumerable = pi.GetValue(_item, null) as IEnumerable;
                        if (HasItems(enumerable))
                            return true;
                    }
                }

                return false;
            }
        }

        public virtual IHierarchicalEnumerable GetChildren()
        {
            var children = new List<IEnumerable>();
            // Collects the value of every non-null collection-typed property into one list. The
            // child enumerable flattens that list, so a node's children are the elements of all
            // its collection properties, in the order reflection returns the properties.
            foreach (PropertyInfo pi in _item.GetType().GetProperties())
            {
                if (ListHierarchicalEnumerable.IsCollection(pi.PropertyType))
                {
                    // Null property values are skipped.
                    IEnumerable e = pi.GetValue(_item, null) as IEnumerable;
                    if (e != null)
                        children.Add(e);
                }
            }

            return CreateChildCollection(children, _owner.KeyFields, this);
        }

        /// <summary>
        /// Derived nodes can override this to return another enumerable; the shared key map and
        /// this node as the parent are passed on.
        /// </summary>
        protected virtual IHierarchicalEnumerable CreateChildCollection(IEnumerable children, Dictionary<string, string> keyFields, ListNode parentNode)
        {
            return new ListHierarchicalEnumerable(children, keyFields, parentNode);
        }

        public IHierarchyData GetParent()
        {
            return _parent;
        }

        public virtual object Item
        {
            get { return _item; }
            protected set { _item = value; }
        }

        public string Path
        {
            // Built on first read and then cached. A root node yields "Type/key", and a child
            // appends "/Type/key" to its parent's path; for example, a Line with key 2 under Order
            // 5 gives "Order/5/Line/2".
            get
            {
                if (_path != null)
                    return _path;

                if (_parent == null)
                {
                    _path = string.Format("{0}{1}{2}", Type, PATH_SEPARATOR, GetKeyFieldValue());
                }
                else
                {
                    // When the parent has no path, this node returns none either and caches
                    // nothing, so a later read tries again.
                    if (string.IsNullOrEmpty(_parent.Path))
                        return null;

                    _path = string.Format("{0}{1}{2}{3}{4}", _parent.Path, PATH_SEPARATOR, Type, PATH_SEPARATOR, GetKeyFieldValue());
                }

                return _path;
            }
        }

        public virtual string Type
        {
            get { return _item.GetType().Name; }
        }

        protected virtual string GetKeyFieldValue()
        {
            // A type without a key mapping returns null, which string.Format writes as an empty
            // key segment, for example "Order/".
            if (!_owner.KeyFields.ContainsKey(Type))
                return null;

            var pName = _owner.KeyFields[Type];

            var pi = _item.GetType().GetProperty(pName);
            // A mapping that names a property the item's type doesn't have throws.
            if (pi == null)
                throw new Exception(SR.GetString("LHE_PropertyNotFoundException", _item.GetType().Name, pName));

            // Slashes in the key value are escaped so that the path still splits into the right
            // segments.
            return pi.GetValue(_item,null).ToString().Replace(PATH_SEPARATOR.ToString(), SLASH_PLACE_HOLDER);
        }

        #endregion //IHierarchyData

        #region ICustomTypeDescriptor

        /// <summary>
        /// Each ICustomTypeDescriptor member delegates to TypeDescriptor for the wrapped item, so
        /// binding to a node exposes the item's attributes, properties and events rather than the
        /// node's own.
        /// </summary>
        public System.ComponentModel.AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(_item);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(_item);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(_item);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(_item);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(_item);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(_item);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(_item, editorBaseType);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(_item, attributes);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(_item);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(_item, attributes);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(_item);
        }

        /// <summary>
        /// Property descriptors come from the wrapped item, so the item, not this node, is the
        /// object they apply to.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return _item;
        }

        #endregion //ICustomTypeDescriptor
    }
}
