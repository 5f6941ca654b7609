/*
 * A typed collection of LayoutPane objects owned by a LayoutControl. Every new item, whatever type
 * name is requested, comes from the owner's CreateLayoutPane, so the owner decides which pane
 * class is built. Remove finds the pane by index, and the indexer casts stored items to
 * LayoutPane.
 */
using System;




using Infragistics.Web.UI.Framework;





namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Collection of <see cref="LayoutPane"/> objects.
	/// </summary>
	public class LayoutPaneCollection : ObjectCollection
	{
		#region Methods

		#region Protected\Internal Methods

		/// <summary>
		/// The LayoutControl that owns this collection.
		/// </summary>
		protected internal virtual LayoutControl LayoutControl
		{
			get
			{
				return this.ControlMain as LayoutControl;
			}
		}	

		/// <summary>
		/// The objectType argument is ignored; every created object is a pane from
		/// CreateLayoutPane.
		/// </summary>
		protected internal override ICollectionObject CreateCollectionObject( string objectType )
		{
			return CreateLayoutPane();
		}

		protected internal LayoutPane CreateLayoutPane()
		{
			// LayoutControl is null when ControlMain is not a LayoutControl, and this call then
			// throws a NullReferenceException.
			return this.LayoutControl.CreateLayoutPane();
		}

		#endregion //Protected\Internal Methods	

		#endregion //Methods


		#region Properties


		public void Remove( Infragistics.Web.UI.LayoutControls.LayoutPane item ) 
		{
			// Looks up the item's position and removes it by index.
			base.RemoveAt( base.IndexOf( item ) );
		}

		#region Indexer
		public new Infragistics.Web.UI.LayoutControls.LayoutPane this[ int index ] 
		{
			get
			{
				return ( LayoutPane ) this.List[ index ];
			}
			set
			{
				this.List[ index ] = value;
			}
		}
		#endregion //Indexer

		#endregion //Properties
	}
}
