/*
 * Walks an ObjectCollection by index. The position starts before the first item, and MoveNext
 * advances it while another item remains. Current fetches the item at that position through the
 * collection's GetItem.
 */
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Base class used for typed enumerators used for collectionObjects
    /// </summary>
    public class ObjectEnumeratorBase : IEnumerator
    {
        private ObjectCollection objects;
        private int position = -1;

        public ObjectEnumeratorBase(ObjectCollection objects)
        {
            this.objects = objects;
        }

        #region IEnumerator Members

        public bool MoveNext()
        {
            // Count is read again on each call, so the walk follows the collection's current size.
            // For an empty collection, Count - 1 is -1 and the first call returns false.
            if (position < (objects.Count - 1))
            {
                position++;
                return true;
            }

            return false;
        }

        public void Reset()
        {
            position = -1;
        }

        object IEnumerator.Current
        {
            get
            {
                return objects.GetItem(position);
            }
        }

        #endregion
    }
}
