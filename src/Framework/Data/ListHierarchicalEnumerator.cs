/*
 * Enumerates a list while flattening one level of nesting: each outer element that is itself a
 * non-string collection is replaced by its own items. A list of child collections therefore yields
 * their elements one after another.
 */
using System.Collections;

namespace Infragistics.Web.UI.Framework.Data
{
    internal class ListHierarchicalEnumerator : IEnumerator
    {
        private object _currentItem;
        private IEnumerator _mainEnumerator;
        private IEnumerator _nestedEnumerator;

        public ListHierarchicalEnumerator(IEnumerable list)
        {
            _mainEnumerator = list.GetEnumerator();
        }

        #region IEnumerator Members

        public object Current
        {
            get { return _currentItem; }
        }

        public bool MoveNext()
        {
            // Drains the current inner collection first, and takes the next outer element once
            // that collection is exhausted.
            if (_nestedEnumerator != null)
            {
                if (_nestedEnumerator.MoveNext())
                {
                    _currentItem = _nestedEnumerator.Current;
                    return true;
                }

                _nestedEnumerator = null;
            }

            if (_mainEnumerator.MoveNext())
            {
                if (ListHierarchicalEnumerable.IsCollection(_mainEnumerator.Current.GetType()))
                {
                    _nestedEnumerator = ((IEnumerable)_mainEnumerator.Current).GetEnumerator();
                    // The recursion lets an empty inner collection fall through to the next outer
                    // element. Elements of an inner collection are returned as they are, even when
                    // they are collections themselves.
                    return MoveNext();
                }

                _currentItem = _mainEnumerator.Current;
                return true;
            }

            return false;
        }

        public void Reset()
        {
            // Restarts from the first outer element; whether this works depends on the wrapped
            // list's enumerator supporting Reset.
            _currentItem = null;
            _mainEnumerator.Reset();
            _nestedEnumerator = null;
        }

        #endregion
    }
}
