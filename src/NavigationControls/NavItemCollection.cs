using System;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Base class of the item collections of the navigation controls.
	/// </summary>
	public class NavItemCollection : HierarchicalObjectCollection
	{
		#region Properties

		/// <summary>
		/// Returns the navigation control that owns the collection.
		/// </summary>
		protected internal NavControl NavControl
		{
			get
			{
				NavControl control = this.ControlMain as NavControl;
				// A collection made for an item that is not yet in a control's collection reaches
				// the control through that item.
				if (control == null && this.Owner is NavItem)
					control = ((NavItem)this.Owner).NavControl;
				return control;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Sets the control and owner of every item of the collection and of their children, for
		/// items that were added without passing through the collection's Add, as the page parser
		/// does.
		/// </summary>
		internal void InitializeItemReferences()
		{
			foreach (NavItem item in this)
			{
				item.ControlMain = this.ControlMain;
				item.Owner = this;
				if (item.HasChildren)
				{
					NavItemCollection children = (NavItemCollection)item.InnerItems;
					children.InitializeReferences(this.ControlMain, item);
					children.InitializeItemReferences();
				}
			}
		}

		/// <summary>
		/// Finds the first item, searching the children of each item before its next sibling,
		/// whose text equals the given text.
		/// </summary>
		protected NavItem FindNavItemByText(string text)
		{
			foreach (NavItem item in this)
			{
				if (item.Text == text)
					return item;

				NavItem found = item.HasChildren ? ((NavItemCollection)item.InnerItems).FindNavItemByText(text) : null;
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Finds the first item, searching the children of each item before its next sibling,
		/// whose value equals the given value.
		/// </summary>
		protected NavItem FindNavItemByValue(string value)
		{
			foreach (NavItem item in this)
			{
				if (item.Value == value)
					return item;

				NavItem found = item.HasChildren ? ((NavItemCollection)item.InnerItems).FindNavItemByValue(value) : null;
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Finds the first item, searching the children of each item before its next sibling,
		/// whose key equals the given key.
		/// </summary>
		protected NavItem FindNavItemByKey(string key)
		{
			foreach (NavItem item in this)
			{
				if (item.Key == key)
					return item;

				NavItem found = item.HasChildren ? ((NavItemCollection)item.InnerItems).FindNavItemByKey(key) : null;
				if (found != null)
					return found;
			}
			return null;
		}

		#endregion //Methods
	}
}
