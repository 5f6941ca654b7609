/*
 * A ControlCollection whose indexer casts each child to ItemTemplate; a child of any other type
 * throws InvalidCastException when read.
 */
using System.Web.UI;

namespace Infragistics.Web.UI
{
	public class ItemTemplateCollection : ControlCollection
	{
		// Methods
		public ItemTemplateCollection(Control control) : base(control)
		{
		}

	    // Properties
		public ItemTemplate this[int index]
		{
            get { return (ItemTemplate)base[index]; }
		}
    }
}
