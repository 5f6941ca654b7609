using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// A collection of Animation objects of different types that dictate how scrolling
	/// operation is performed.
	/// </summary>
	[TypeConverter( typeof (System.ComponentModel.ExpandableObjectConverter))]
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public class ScrollAnimations :  ObjectBase
	{

		#region Child Properties
		private Infragistics.Web.UI.ListControls.ContinuousAnimation _continuous;
		private Infragistics.Web.UI.ListControls.NextItemAnimation _nextItem;
		private Infragistics.Web.UI.ListControls.PageAnimation _page;
		#endregion // Child Properties
		#region Method Overrides

		#region DirtyCheck

		/// <summary>
		/// Property implementations should return an override of this property
		/// indicating the numer of local properties the object or collection exposes.
		/// </summary>
		protected override int PropCount
		{
			// Only Type (slot 0) is a local property; the three animation objects are saved as
			// child objects.
			get { return 1; }
		}
		#endregion //DirtyCheck

		#region ToString

		/// <summary>
		/// Override of the ToString() method.
		/// </summary>
		/// <returns>String that represents the current ScrollAnimations object.</returns>
		public override string ToString()
		{
			// The text shows that data exists only when one of the child animations differs from
			// its defaults; changing Type by itself returns an empty string.
			return NextItem.IsDirty() ||
				Continuous.IsDirty() ||
				Page.IsDirty() ? SR.GetString("LD_HasData") : "";
		}
		#endregion //ToString

		#region Client State

		/// <summary>
		/// Override of the SaveState() method to limit the subobjects that participate in the dirty checking process
		/// </summary>
		protected override void SaveClientObjects(System.Collections.ArrayList propertyObjectList)
		{
			// The order Continuous, NextItem, Page has to match the indexes 0, 1 and 2 that
			// LoadClientObjects reads back.
			propertyObjectList.Add(Continuous);
			propertyObjectList.Add(NextItem);
			propertyObjectList.Add(Page);

			base.SaveClientObjects(propertyObjectList);
		}

		/// <summary>
		/// Override of the LoadState() method to limit the subobjects that participate in the dirty checking process
		/// </summary>
		/// <param name="objects">List of primitives.</param>
		/// <returns>Current index in the list of primitives</returns>
		protected override int LoadClientObjects(object[] objects)
		{
			((IClientState)Continuous).LoadClientState(objects[0] as object[]);
			((IClientState)NextItem).LoadClientState(objects[1] as object[]);
			((IClientState)Page).LoadClientState(objects[2] as object[]);
			// The return value is the number of slots consumed, one for each child animation.
			return 3;
		}

		/// <summary>
		/// Overrides the LoadClientObjectsTransactionList method to call 
		/// LoadTransationList for the individual Animation objects -- as suppkorted 
		/// by the clone approach to cbState.
		/// </summary>
		protected override void LoadClientObjectsTransactionList()
		{
			((IClientState)Continuous).LoadTransationList(false);
			((IClientState)NextItem).LoadTransationList(false);
			((IClientState)Page).LoadTransationList(false);
		}

		/// <summary>
		/// Save inidividual client properties to state bag.
		/// </summary>
		protected override void SaveClientProperties()
		{
			base.SaveClientProperties();
		}
		#endregion //Client State
		#endregion //Method Overrides

		#region Properties

		#region Public Properties

		#region Type

		/// <summary>
		/// Returns/sets the type of the animator that is applicable . 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The property indicates the type of algorithm that should be used to determine the scrolling animation. 
		/// By default a continuous scrolling algorithm is used but if you have static sized panels or images, 
		/// you may want to use a next-item type of scrolling algorithum.  
		/// </p>
		/// </remarks>
		[NotifyParentProperty(true)]
		[DefaultValue(ScrollAnimation.Continuous)]
		[LocalizedDescription("LD_SA_Type")]
		public ScrollAnimation Type
		{
			get
			{
				// Continuous scrolling is the default when Type was never set.
				return (ScrollAnimation)this.GetValue(0, (object)ScrollAnimation.Continuous);
			}
			set
			{
				this.SetValue(0, value);
			}
		}
		#endregion Type
		#region Continuous

		/// <summary>
		/// Gets an object that determines how Continuous animator will calculate the duration and easing of an animation.
		/// </summary>		
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("LD_SA_Continuous")]
		public ContinuousAnimation Continuous
		{	
			get
			{
				// Child animations are created lazily on first access, so these getters never
				// return null.
				if (this._continuous == null)
				{
					this._continuous = new Infragistics.Web.UI.ListControls.ContinuousAnimation();

				}
				return this._continuous;
			}
		}
		#endregion Continuous
		#region NextItem

		/// <summary>
		/// Gets an object that determines how Next Item animator will calculate the duration of a constant, distance-based linear animation.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("LD_SA_NextItem")]
		public NextItemAnimation NextItem
		{	
			get
			{
				if (this._nextItem == null)
				{
					this._nextItem = new Infragistics.Web.UI.ListControls.NextItemAnimation();

				}
				return this._nextItem;
			}
		}
		#endregion NextItem

		#region Page
		/// <summary>
		/// Gets an object that determines how Page animator will calculate the duration and easing of an animation.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("LD_SA_Page")]
		public PageAnimation Page
		{
			get
			{
				if (this._page == null)
				{
					this._page = new Infragistics.Web.UI.ListControls.PageAnimation();

				}
				return this._page;
			}
		}
		#endregion Page
		#endregion //Public Properties

		#endregion //Properties			
	}	
}
