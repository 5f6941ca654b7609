using System;
using System.Text;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Represents a collection of <see cref="GridBehavior"/> objects on a <see cref="Band"/>
    /// </summary>
    public class BandBehaviors : Behaviors
    {
		#region Member Variables

		private bool _behaviorsLoaded = false;

		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public BandBehaviors()
		{
		}
		#endregion // Constructor

		#region Base class overrides

		/// <summary>
		/// Validates to ensure the <paramref name="item"/> can be added to the collection.
		/// </summary>
		/// <param name="item">The CollectionObject to validate.</param>
		/// <exception cref="System.Exception">
		/// The owner of this collection is not an <see cref="IBand"/>.
		/// </exception>
		protected override void ValidateOwner(GridBehavior item)
		{
			System.Type band = typeof(IBand);
			if (!band.IsAssignableFrom(this.Owner.GetType()))
				throw new System.Exception(string.Format("The behavior of type {0} being added requires that it has a owner object of type {1}. However, the owner type detected is {2}",
					item.GetType().FullName, band.FullName, this.Owner.GetType().FullName));
		}

		/// <summary>
		/// Initializes the runtime behaviors object
		/// </summary>
		protected internal override void LoadBehaviors()
		{
			base.LoadBehaviors();
			this._behaviorsLoaded = true;
		}

		/// <summary>
		/// Un-initialize the runtime Behaviors object.
		/// </summary>
		protected internal override void UnloadBehaviors()
		{
			// Only unload after a completed load, so an unload without a prior load never reaches
			// the base.
			if (this._behaviorsLoaded)
				base.UnloadBehaviors();

			// The flag is reset even when nothing was unloaded, so the next unload is skipped
			// until the behaviors are loaded again.
			this._behaviorsLoaded = false;
		}

		/// <summary>
		/// Inserts a collection object to a specific position in the collection. This internal helper is called by the InsertComplete method which also should be called by derived collections of object.
		/// </summary>
		/// <param name="index">The zero-based position.</param>
		/// <param name="collectionObject">The collection object to be inserted.</param>
		/// <returns>
		/// The index at which the ICollectionObject is inserted.
		/// </returns>
		protected internal override int InternalInsert(int index, ICollectionObject collectionObject)
		{
			// A direct cast throws if the owner is not an IBand, so ValidateOwner must hold before
			// inserting.
			IBand band = (IBand)this.Owner;
			System.Type objectType = collectionObject.GetType();

			// Hierarchical behaviors may only go on the hierarchical grid itself, unless they also
			// implement IInheritableBehavior.
			if (band != null &&
				! typeof(WebHierarchicalDataGrid).IsAssignableFrom(band.GetType()) && 
				! typeof(IInheritableBehavior).IsAssignableFrom(objectType) &&
				typeof(IHierarchicalBehavior).IsAssignableFrom(objectType) )
			{
				throw new System.Exception(string.Format(SR.GetString("LD_WHDG_IHierarchicalBehaviorAddedSubBand_Exception"), objectType.Name));
			}

			return base.InternalInsert(index, collectionObject);
		}

		#endregion // Base class overrides
	}
}
