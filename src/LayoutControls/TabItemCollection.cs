/*
 * Holds a WebTab's tab items as a typed list over the layout pane collection. Adding or inserting
 * an item also has the owning WebTab build templates for just that item; removing an item does
 * not.
 */
#region Using directives
using System;
#endregion //Using directives
namespace Infragistics.Web.UI.LayoutControls
{
	public class TabItemCollection : LayoutPaneCollection
	{
		#region Methods
		#region Public
		public ContentTabItem Add()
		{
			// The cast expects the base pane factory to create ContentTabItem objects, and routing
			// through Add builds the new item's templates.
			ContentTabItem item = (ContentTabItem)this.CreateLayoutPane();
			this.Add(item);
			return item;
		}

			
		public void Add(ContentTabItem tabItem)
		{
			InternalAdd(tabItem);
			this.FixTemplate (tabItem);			
		}

			
		public void Insert(int index, ContentTabItem tabItem)
		{
			base.InternalInsert(index, tabItem);
			this.FixTemplate (tabItem);
		}

			
		public void Remove(ContentTabItem tabItem)
		{
			base.Remove(tabItem);
		}
		private void FixTemplate ( ContentTabItem tab )
		{
			WebTab owner = this.WebTab;
			if (owner == null)
				return;
			// Limits InstantiateTemplates to this one tab, then clears the mark so later calls are
			// not limited to it.
			owner._itemToInstantiate = tab;
			owner.InstantiateTemplates();
			owner._itemToInstantiate = null;
		}
			
		public int IndexOf(ContentTabItem tabItem)
		{
			return base.IndexOf(tabItem);
		}
			
		public bool Contains(ContentTabItem tabItem)
		{
			return base.Contains(tabItem);
		}
		
		public ContentTabItem FindTabFromKey(string key)
		{
			// A null or empty key returns null at once; otherwise the first tab whose Key is an
			// exact, case-sensitive match is returned.
			if (!string.IsNullOrEmpty(key))
			{
				foreach (ContentTabItem item in this)
				{
					if (item.Key.Equals(key))
						return item;
				}
			}
			return null;
		}
		#endregion //Public
		#endregion //Methods
		#region Properties
		#region Internal
		internal WebTab WebTab
		{
			get
			{
				return this.ControlMain as WebTab;
			}
		}
		#endregion //Internal
		#region Public
		/// <summary>
		/// Gets a <see cref="ContentTabItem"/> object at the requested zero based index.
		/// </summary>
		public ContentTabItem this[int index]
		{
			get
			{
				return (ContentTabItem)base[index];
			}
			set
			{
				base[index] = value;
			}
            
		}
		#endregion //Public
		#endregion //Properties
	}
}
