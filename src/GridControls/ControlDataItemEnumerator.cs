/*
 * Walks a ControlDataItemCollection by position through its indexer, which creates each item on
 * first access and returns null once the index passes the grid's field count, ending the walk.
 */
using System.Collections;

namespace Infragistics.Web.UI.GridControls 
{
    internal class ControlDataItemEnumerator : IEnumerator
    {
        private ControlDataItemCollection items;
        private int currentIndex = -1;

        public ControlDataItemEnumerator(ControlDataItemCollection items)
        {
            this.items = items;
        }

        #region IEnumerator Members

        public object Current
        {
            get
            {
                return items[currentIndex];
            }
        }

        public bool MoveNext()
        {
			if (items[++currentIndex] == null)
			{
				// Stepping back keeps Current on the last item after the end is reached; with no
				// fields it returns to -1, where Current is null.
				currentIndex--;
				return false;
			}
			return true;
        }

        public void Reset()
        {
			currentIndex = -1;
        }

        #endregion
    }
}
