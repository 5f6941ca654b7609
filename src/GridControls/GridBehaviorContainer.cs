/*
 * Holds a collection of child grid behaviors and passes lifecycle, copying, view state and client
 * state work on to them. The collection is created on first access through the explicit Behaviors
 * property, which also ties it to the grid while it has no grid yet. Unloading and client state
 * cover only enabled children. Client objects are written and read back in the order of the
 * enabled children, so both passes must see the same enabled set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework;
using System.Web.UI;

namespace Infragistics.Web.UI.GridControls
{
	[ChildObjectsProperty("Behaviors")]
	public abstract class GridBehaviorContainer : GridBehavior, IGridBehaviorContainer
	{
		/// <summary>
		/// Stays null until GetBehaviors first runs, which then also sets this container as its
		/// owner.
		/// </summary>
		private GridBehaviorCollection _behaviors;

		/// <summary>
		/// Subclasses supply the concrete collection; GetBehaviors calls this once per instance.
		/// </summary>
		protected abstract GridBehaviorCollection CreateBehaviors();

		protected override void OnLoad()
		{
			IGridBehaviorContainer container = this;

			container.Behaviors.ControlMain = Grid;
			container.Behaviors.LoadBehaviors();
		}

		protected override void OnUnload()
		{
			IGridBehaviorContainer container = this;
			for (int i = 0; i < container.Behaviors.Count; i++)
			{
				// Disabled children are skipped, so neither their column settings handlers nor
				// their OnUnload are touched here.
				if (container.Behaviors[i].Enabled)
				{
					IColumnSettings columnSettings = container.Behaviors[i] as IColumnSettings;
					if (columnSettings != null)
						columnSettings.ColumnSettings.DetachEventHandlers();
					IGridBehavior behavior = container.Behaviors[i];
					behavior.OnUnload();
				}
			}
		}

		protected override void OnPartialClear()
		{
			IGridBehaviorContainer container = this;
			container.Behaviors.PartiallyClearBehaviors();
		}

		#region CopyTo
		/// <summary>
		/// Overridden. Copies settings from this instance to another instance. 
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="deep"></param>
		public override void CopyTo(ObjectBase obj, bool deep)
		{
			base.CopyTo( obj, deep );

			// The target is expected to implement IGridBehaviorContainer, because the loop
			// dereferences this cast result.
			IGridBehaviorContainer behavior = obj as IGridBehaviorContainer;
			
			foreach( GridBehavior behaviorToBeCopied in ( (IGridBehaviorContainer)this).Behaviors )
			{
				// A child is copied unless the inheritance check is on and the child is
				// inheritable with EnableInheritance false; children that are not inheritable are
				// always copied.
				if (!this.CheckEnableInheritance || !(behaviorToBeCopied is IInheritableBehavior) || ((IInheritableBehavior)behaviorToBeCopied).EnableInheritance)
				{
					// When the target has no behavior of this exact type, one is created through
					// the parameterless constructor; the lookup below then fetches whichever
					// instance the target holds.
					if (behavior.Behaviors.GetBehaviorByType(behaviorToBeCopied.GetType()) == null)
						behavior.Behaviors.Add(Activator.CreateInstance(behaviorToBeCopied.GetType()) as GridBehavior);
				
					GridBehavior behaviorToBeCreated = behavior.Behaviors.GetBehaviorByType(behaviorToBeCopied.GetType());
					behaviorToBeCopied.CopyTo(behaviorToBeCreated, deep);
				}
			}
		}
		#endregion //CopyTo

		protected virtual GridBehaviorCollection GetBehaviors()
		{
			if (this._behaviors == null)
			{
				this._behaviors = this.CreateBehaviors();
				this._behaviors.Owner = this;
			}
			// Runs on every access, so a collection created before Grid was available gets its
			// ControlMain once a grid exists.
			this.EnsureReferences();
			return this._behaviors;
		}

		protected virtual void EnsureReferences()
		{
			if (this._behaviors != null && this._behaviors.ControlMain == null)
				this._behaviors.ControlMain = this.Grid;
		}

		GridBehaviorCollection IGridBehaviorContainer.Behaviors
		{
			get
			{
				return this.GetBehaviors();
			}
		}

		#region IStateManager Members

		protected override object SaveViewState()
		{
			IGridBehaviorContainer container = this;
			// State layout is [base state, collection state]; LoadViewState accepts only a list of
			// exactly two items.
			return new ArrayList(){
				base.SaveViewState(),
				container.Behaviors == null ? null : (container.Behaviors as IStateManager).SaveViewState()};
		}

		protected override void LoadViewState(object savedState)
		{
			IGridBehaviorContainer container = this;
			ArrayList state = savedState as ArrayList;
			// Null or any other shape is ignored, which leaves both base and child state
			// unchanged.
			if (state != null && state.Count == 2)
			{
				base.LoadViewState(state[0]);
				if (state[1] != null)
					(container.Behaviors as IStateManager).LoadViewState(state[1]);
			}
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			IGridBehaviorContainer container = this;
			if (container.Behaviors != null)
				(container.Behaviors as IStateManager).TrackViewState();
		}

		#endregion // IStateManager Members

		#region Save Client Object State
		/// <summary>
		/// Overridden. Saves client objects.
		/// </summary>
		/// <param name="propertyObjectList"></param>
		protected override void SaveClientObjects(ArrayList propertyObjectList)
		{
			base.SaveClientObjects(propertyObjectList);
			IGridBehaviorContainer container = this;
			if (container.Behaviors == null)
				return;
			for (int i = 0; i < container.Behaviors.Count; i++)
			{
				// Enabled children are added in collection order; LoadClientObjects relies on this
				// same order.
				if (container.Behaviors[i].Enabled)
					propertyObjectList.Add(container.Behaviors[i]);
			}
		}
		#endregion //Save Client Object State

		#region Load Client Object State

		/// <summary>
		/// Overridden. Loads client objects.
		/// </summary>
		/// <param name="objects"></param>
		/// <returns></returns>
		protected override int LoadClientObjects(object[] objects)
		{
			// Base entries come first. For example, if base consumes 3 entries and two children
			// are enabled, they read objects[3] and objects[4], and the method returns 5.
			int objectTotal = base.LoadClientObjects(objects);

			IGridBehaviorContainer container = this;
			int loaded = 0;
			if (container.Behaviors != null)
			{
				for (int i = 0; i < container.Behaviors.Count; i++)
				{
					if (container.Behaviors[i].Enabled)
					{
						(container.Behaviors[i] as IClientState).LoadClientState(objects[objectTotal + loaded] as object[]);
						loaded++;
					}
				}
			}
			return objectTotal + loaded;
		}

		/// <summary>
		/// Overridden. Loads client objects transaction list.
		/// </summary>
		protected override void LoadClientObjectsTransactionList()
		{
			IGridBehaviorContainer container = this;
			if (container.Behaviors == null)
				return;
			for (int i = 0; i < container.Behaviors.Count; i++)
			{
				if (container.Behaviors[i].Enabled)
					(container.Behaviors[i] as IClientState).LoadTransationList(false);
			}
		}
		#endregion //Load Client Object State
	}
}
