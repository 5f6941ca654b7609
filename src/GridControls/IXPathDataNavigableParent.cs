using System;
using System.Collections;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Object that can be navigated through XPath and holds child objects.
	/// </summary>
	public interface IXPathDataNavigableParent : IXPathDataNavigableObject
	{
		/// <summary>
		/// Returns the first child object.
		/// </summary>
		IXPathDataNavigableChild GetFirstChild();

		/// <summary>
		/// Returns the child that follows the given child.
		/// </summary>
		IXPathDataNavigableChild GetNextSibling(IXPathDataNavigableChild item);

		/// <summary>
		/// Returns the child that precedes the given child.
		/// </summary>
		IXPathDataNavigableChild GetPrevSibling(IXPathDataNavigableChild item);
	}

	/// <summary>
	/// Represents the delegate that fills the attributes used for XPath navigation.
	/// </summary>
	public delegate void XpathGenerateAttributes(Hashtable xpathAttributes);
}
