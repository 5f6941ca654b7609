namespace Infragistics.Web.UI.LayoutControls
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing.Design;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Infragistics.Web.UI.Framework;

	/// <summary>
	/// Represents a collection of <see cref="SplitterPane"/> objects.
	/// </summary>
	public class SplitterPaneCollection : LayoutPaneCollection
	{
		#region Properties
		/// <summary>
		/// Gets the WebSplitter that owns this panes collection.
		/// </summary>
		internal WebSplitter WebSplitter
		{
			get
			{
				// Null when the owning control is not a WebSplitter.
				return this.ControlMain as WebSplitter;
			}
		}
		#endregion //Properties

		#region Methods

		/// <summary>
		/// Creates a new empty <see cref="SplitterPane"/> which is added to the collection.
		/// </summary>
		/// <returns>The new <see cref="SplitterPane"/> pane object.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public SplitterPane Add()
		{
			// The cast assumes CreateLayoutPane returns a SplitterPane for this collection.
			SplitterPane newPane = (SplitterPane)this.CreateLayoutPane();
			// The pane is added before being returned, so the caller gets one that is already part
			// of the collection.
			this.Add(newPane);
			return newPane;
		}

		/// <summary>
		/// Adds a pane object to the collection.
		/// </summary>
		/// <param name="pane">The pane to add.</param>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void Add(SplitterPane pane)
		{
			this.InternalAdd(pane);
		}

		/// <summary>
		/// Inserts a pane object to the collection at the specified position.
		/// </summary>
		/// <param name="index">The position to insert the pane at.</param>
		/// <param name="pane">The pane to insert.</param>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void Insert(int index, SplitterPane pane)
		{
			this.InternalInsert(index, pane);
		}

		/// <summary>
		/// Removes a pane object from the collection.
		/// </summary>
		/// <param name="pane">The pane object to remove.</param>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void Remove(SplitterPane pane)
		{
			base.Remove(pane);
		}

		/// <summary>
		/// Returns the index of the pane in the collection.
		/// </summary>
		/// <param name="pane">The item to find in the collection.</param>
		/// <returns>The ordinal 0-based position of the item in the collection.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public int IndexOf(SplitterPane pane)
		{
			// Returns the base collection's result; the base decides what a missing pane gives.
			return base.IndexOf(pane);
		}

		/// <summary>
		/// Very similar to IndexOf. Returns whether or not there is an instance of the
		/// specified <see cref="SplitterPane"/> object in the collection.
		/// </summary>
		/// <param name="pane">The pane to search for.</param>
		public bool Contains(SplitterPane pane)
		{
			return base.Contains(pane);
		}

		#endregion //Methods

		#region indexer

		/// <summary>
		/// Gets or sets the <see cref="SplitterPane"/> object at the specified position.
		/// </summary>
		public SplitterPane this[int index]
		{
			get
			{
				// The cast throws if some other pane type was placed in the base collection.
				return (SplitterPane)base[index];
			}

			set
			{
				base[index] = value;
			}
		}
		#endregion //indexer
	}
}
