/*
 * Keeps slide and fade animation settings for a control, but stores none of them itself. Every
 * setting is read and written as an integer through the owner's GetValue and SetValue, keyed by
 * short IDs, so the object holds only its owner, a property name and the duration defaults.
 * Duration setters clamp negative values to zero. Designer hooks compare each value with its
 * default to decide serialization and reset. SaveToClient flattens all ten settings into one
 * comma-separated string. SparseObjectCollection saves item view state as (index, state) pairs
 * covering only items that produced state, and pads the list with null slots when it loads them
 * back.
 */
using System;
using System.Collections;
using System.Text;
using System.Web.UI.Design.WebControls;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Web.UI;

namespace Infragistics.Web.UI.Framework
{
	/// <summary>
	/// Animation Object for Slide and Fade effects
	/// </summary>
	public class SlideFadeAnimation
	{
        /// <summary>
        /// Keys under which the owner stores each setting. Two properties sharing a key would
        /// overwrite each other's value.
        /// </summary>
        private const string FadeOpenDurationID = "SFA0";
        private const string FadeCloseDurationID = "SFA1";
        private const string FadeOpenEquationTypeID = "SFA2";
        private const string FadeCloseEquationTypeID = "SFA3";
        private const string SlideOpenDurationID = "SFA4";
        private const string SlideCloseDurationID = "SFA5";
        private const string SlideOpenEquationTypeID = "SFA6";
        private const string SlideCloseEquationTypeID = "SFA7";
        private const string SlideOpenDirectionID = "SFA8";
        private const string SlideCloseDirectionID = "SFA9";
        
        /// <summary>
        /// Equation and direction defaults are fixed constants, unlike the duration defaults, which
        /// a constructor can override per instance.
        /// </summary>
        private const AnimationEquationType DefaultFadeOpenEquationType = AnimationEquationType.EaseInOut;
        private const AnimationEquationType DefaultSlideOpenEquationType = AnimationEquationType.EaseInOut;
        private const AnimationEquationType DefaultFadeCloseEquationType = AnimationEquationType.EaseInOut;
        private const AnimationEquationType DefaultSlideCloseEquationType = AnimationEquationType.EaseInOut;

        private const SlideDirection DefaultSlideOpenDirection = SlideDirection.Auto;
        private const SlideDirection DefaultSlideCloseDirection = SlideDirection.Auto;
		
		/// <summary>
		/// Without an owner, getters return defaults and setters discard their values.
		/// </summary>
		private RunBot _owner;
		/// <summary>
		/// Passed to the owner's UpdateDesigner; only names longer than one character trigger that
		/// call.
		/// </summary>
		private string _propName;
		/// <summary>
		/// Instance defaults used by getters, ShouldSerialize, Reset and IsEmpty alike, so a custom
		/// default set in the constructor is also what counts as unchanged.
		/// </summary>
		private int _defaultFadeOpenDuration = 500;
		private int _defaultFadeCloseDuration = 200;
		private int _defaultSlideOpenDuration = 300;
		private int _defaultSlideCloseDuration = 100;
		
		/// <summary>
		/// intializes animation object for slide fade with defaults for the duration properties.
		/// </summary>
		internal SlideFadeAnimation (RunBot owner, string propName)
		{
			_owner = owner;
			_propName = propName;
		}
		
		/// <summary>
		/// intializes animation object for slide fade with the default duration values sepcified.
		/// </summary>
		internal SlideFadeAnimation (RunBot owner, string propName, int defaultFadeOpenDuration, int defaultFadeCloseDuration, int defaultSlideOpenDuration, int defaultSlideCloseDuration)
		{
			// The default durations are not validated, so a negative default is kept here even
			// though the setters would store it as 0.
			_owner = owner;
			_propName = propName;
			
			_defaultFadeOpenDuration = defaultFadeOpenDuration;
			_defaultFadeCloseDuration = defaultFadeCloseDuration;
			_defaultSlideOpenDuration = defaultSlideOpenDuration;
			_defaultSlideCloseDuration = defaultSlideCloseDuration;
		}
		
		/// <summary>
		/// The duration of the fade in effect in milliseconds. The default is 500.
		/// </summary>
		[NotifyParentProperty (true)]
		[LocalizedDescription ("LD_SlideFadeAnimation_FadeOpenDuration")]
		public int FadeOpenDuration
		{
			get
			{
				// Returns the owner's stored value, or 500 (or the constructor's default) when
				// nothing has been stored or there is no owner.
				return GetValue(FadeOpenDurationID, _defaultFadeOpenDuration);
			}
			set
			{
				// Negative input is stored as 0, so setting -50 reads back as 0.
				SetValue(FadeOpenDurationID, value < 0 ? 0 : value);
			}
		}
            
        /// <summary>
        /// ShouldSerializeX and ResetX are the component-model naming pattern that designers
        /// discover by reflection for property X.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected bool ShouldSerializeFadeOpenDuration()
        {
            // Returns true only when the value differs from the instance default, so a value
            // explicitly set equal to the default is not persisted.
            return FadeOpenDuration != _defaultFadeOpenDuration;
        }

        [EditorBrowsable (EditorBrowsableState.Never)]
        public void ResetFadeOpenDuration()
        {
            // Resets through the setter so the owner's stored value is overwritten, then tells the
            // designer about the change.
            this.FadeOpenDuration = _defaultFadeOpenDuration;
            this.UpdateDesigner();
        }
		
		/// <summary>
		/// The duration of the fade out effect in milliseconds. The default is 200.
		/// </summary>
		[NotifyParentProperty (true)]
        [LocalizedDescription("LD_SlideFadeAnimation_FadeCloseDuration")]
		public int FadeCloseDuration
		{
			get
			{
				return GetValue(FadeCloseDurationID, _defaultFadeCloseDuration);
			}
			set
			{
				SetValue(FadeCloseDurationID, value < 0 ? 0 : value);
			}
		}

        [EditorBrowsable (EditorBrowsableState.Never)]
        protected bool ShouldSerializeFadeCloseDuration ()
		{
			return FadeCloseDuration != _defaultFadeCloseDuration;
		}

        [EditorBrowsable (EditorBrowsableState.Never)]
        public void ResetFadeCloseDuration ()
		{
			// Same reset pattern as the fade open duration: write the default through the setter,
			// then notify the owner's designer.
			FadeCloseDuration = _defaultFadeCloseDuration;
			UpdateDesigner ();
		}
        
        /// <summary>
        /// The duration of the slide in effect in milliseconds. The default is 300.
        /// </summary>
		[LocalizedDescription("LD_SlideFadeAnimation_SlideOpenDuration")]
		[NotifyParentProperty (true)]
		public int SlideOpenDuration
		{
			get
			{
				return GetValue(SlideOpenDurationID, _defaultSlideOpenDuration);
			}
			set
			{
				// The clamp keeps slide durations at zero or above, matching the fade durations.
				SetValue(SlideOpenDurationID, value < 0 ? 0 : value);
			}
		}
            
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected bool ShouldSerializeSlideOpenDuration()
        {
            // Compares against the per-instance slide open default, which is 300 unless the
            // constructor supplies another value.
            return SlideOpenDuration != _defaultSlideOpenDuration;
        }

        [EditorBrowsable (EditorBrowsableState.Never)]
        public void ResetSlideOpenDuration()
        {
            this.SlideOpenDuration = _defaultSlideOpenDuration;
            this.UpdateDesigner();
        }

		[LocalizedDescription("LD_SlideFadeAnimation_SlideCloseDuration")]
		[NotifyParentProperty (true)]
        public int SlideCloseDuration
		{
			get
			{
				return GetValue(SlideCloseDurationID, _defaultSlideCloseDuration);
			}
			set
			{
				// Negative values are stored as 0 here too.
				SetValue(SlideCloseDurationID, value < 0 ? 0 : value);
			}
		}
            
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected bool ShouldSerializeSlideCloseDuration()
        {
            return SlideCloseDuration != _defaultSlideCloseDuration;
        }

        [EditorBrowsable (EditorBrowsableState.Never)]
        public void ResetSlideCloseDuration()
        {
            this.SlideCloseDuration = _defaultSlideCloseDuration;
            this.UpdateDesigner();
        }

		/// <summary>
		/// Equation and direction properties have no ShouldSerialize or Reset methods; DefaultValue
		/// gives the designer the value to compare against and reset to.
		/// </summary>
		[DefaultValue (AnimationEquationType.EaseInOut)]
		[LocalizedDescription("LD_SlideFadeAnimation_FadeOpenEquationType")]
		[NotifyParentProperty (true)]
		public AnimationEquationType FadeOpenEquationType
		{
			get
			{
				// Enum values are stored as integers and cast back, so any integer the owner holds
				// becomes an enum value, named or not.
				return (AnimationEquationType)this.GetValue(FadeOpenEquationTypeID, (int)AnimationEquationType.EaseInOut);
			}
			set
			{
				this.SetValue(FadeOpenEquationTypeID, (int)value);
			}
		}

		/// <summary>
		/// The easing equation of the fade out effect. The default is EaseInOut.
		/// </summary>
		[DefaultValue (AnimationEquationType.EaseInOut)]
		[NotifyParentProperty (true)]
        [LocalizedDescription("LD_SlideFadeAnimation_FadeCloseEquationType")]
		public AnimationEquationType FadeCloseEquationType
		{
			get
			{
				return (AnimationEquationType)this.GetValue(FadeCloseEquationTypeID, (int)AnimationEquationType.EaseInOut);
			}
			set
			{
				this.SetValue(FadeCloseEquationTypeID, (int)value);
			}
		}

		/// <summary>
		/// The easing equation of the slide in effect. The default is EaseInOut.
		/// </summary>
		[NotifyParentProperty (true)]
		[LocalizedDescription("LD_SlideFadeAnimation_SlideOpenEquationType")]
		[DefaultValue (AnimationEquationType.EaseInOut)]
		public AnimationEquationType SlideOpenEquationType
		{
			get
			{
				return (AnimationEquationType)this.GetValue(SlideOpenEquationTypeID, (int)AnimationEquationType.EaseInOut);
			}
			set
			{
				this.SetValue(SlideOpenEquationTypeID, (int)value);
			}
		}

		/// <summary>
		/// The easing equation of the slide out effect. The default is EaseInOut.
		/// </summary>
		[DefaultValue (AnimationEquationType.EaseInOut)]
		[NotifyParentProperty (true)]
        [LocalizedDescription("LD_SlideFadeAnimation_SlideCloseEquationType")]
		public AnimationEquationType SlideCloseEquationType
		{
			get
			{
                return (AnimationEquationType)this.GetValue(SlideCloseEquationTypeID, (int)AnimationEquationType.EaseInOut);
			}
			set
			{
				this.SetValue(SlideCloseEquationTypeID, (int)value);
			}
		}
		
		/// <summary>
		/// The direction the element slides into view. The default is Auto. In this mode the direction is automatically calculated to optimized the slide effect. 
		/// </summary>
		[DefaultValue (SlideDirection.Auto)]
		[LocalizedDescription ("LD_SlideFadeAnimation_SlideOpenDirection")]
		[NotifyParentProperty (true)]
		public SlideDirection SlideOpenDirection
		{
			get
			{
				// Auto is returned when no direction has been stored.
				return (SlideDirection)this.GetValue(SlideOpenDirectionID, (int)SlideDirection.Auto);
			}
			set
			{
				this.SetValue(SlideOpenDirectionID, (int)value);
			}
		}

		[NotifyParentProperty (true)]
		[LocalizedDescription("LD_SlideFadeAnimation_SlideCloseDirection")]
		[DefaultValue (SlideDirection.Auto)]
		public SlideDirection SlideCloseDirection
		{
			get
			{
				return (SlideDirection)this.GetValue(SlideCloseDirectionID, (int)SlideDirection.Auto);
			}
			set
			{
				this.SetValue(SlideCloseDirectionID, (int) value);
			}
		}
		
		private void UpdateDesigner()
		{
			// Skips notification without an owner or when the property name is null, empty or a
			// single character.
			if (this._owner != null && this._propName != null && this._propName.Length > 1)
			{
				this._owner.UpdateDesigner(this._propName);
			}
		}
		
		/// <summary>
		/// Centralizes the owner check, so every property getter falls back to the default when
		/// there is no owner.
		/// </summary>
		internal int GetValue(string id, int def)
		{
			if (this._owner != null)
			{
				return this._owner.GetValue(id, def);
			}
			// Reached only when there is no owner.
			return def;
		}
		
		/// <summary>
		/// Without an owner the value is silently dropped, so a following get returns the default.
		/// </summary>
		internal void SetValue(string id, int val)
		{
			if (this._owner != null)
			{
				this._owner.SetValue(id, val);
			}
		}
		
		public void Reset()
		{
			// With no owner the setters would do nothing, so the method returns early.
			if (this._owner == null)
			{
				return;
			}
			
			// Resets through the public setters, which store values in the owner but do not call
			// UpdateDesigner.
			this.FadeOpenDuration = this._defaultFadeOpenDuration;
			this.FadeCloseDuration = this._defaultFadeCloseDuration;
			this.SlideOpenDuration = this._defaultSlideOpenDuration;
			this.SlideCloseDuration = this._defaultSlideCloseDuration;
			
			// Equation types are set from the constant defaults, all EaseInOut.
			this.FadeOpenEquationType = DefaultFadeOpenEquationType;
			this.SlideOpenEquationType = DefaultSlideOpenEquationType;
			this.FadeCloseEquationType = DefaultFadeCloseEquationType;
			this.SlideCloseEquationType = DefaultSlideCloseEquationType;
		}
		
		/// <summary>
		/// determines if it should be serialized. used by object model.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get
			{
				// An ownerless object reports empty because every getter would return a default
				// anyway.
				if (this._owner == null)
				{
					return true;
				}
				
				// True only when all ten settings equal their defaults; a single changed value
				// makes the object non-empty and ToString non-blank.
				return this.FadeOpenDuration == this._defaultFadeOpenDuration
					&& this.FadeCloseDuration == this._defaultFadeCloseDuration
					&& this.SlideOpenDuration == this._defaultSlideOpenDuration
					&& this.SlideCloseDuration == this._defaultSlideCloseDuration
					
					&& FadeOpenEquationType == DefaultFadeOpenEquationType
					&& FadeCloseEquationType == DefaultFadeCloseEquationType
					&& SlideOpenEquationType == DefaultSlideOpenEquationType
					&& SlideCloseEquationType == DefaultSlideCloseEquationType
					
					&& SlideOpenDirection == DefaultSlideOpenDirection
					&& SlideCloseDirection == DefaultSlideCloseDirection;
			}
		}
		
		/// <summary>
		/// Serializes the animation settings for the client object
		/// </summary>
        public string SaveToClient()
        {
            // Produces ten integers: fade duration, fade equation, slide duration, slide equation
            // and slide direction for opening, then the same five for closing. Each value's
            // meaning comes from its position, so reordering these appends changes how the string
            // reads.
            StringBuilder sb = new StringBuilder();
            // Durations are written as plain numbers, so with default durations the string holds
            // 500, 300, 200 and 100 in the first, third, sixth and eighth positions.
            sb.Append(this.FadeOpenDuration).Append(',');
            sb.Append((int)this.FadeOpenEquationType).Append(',');
            sb.Append(this.SlideOpenDuration).Append(',');
            sb.Append((int)this.SlideOpenEquationType).Append(',');
			sb.Append((int)this.SlideOpenDirection).Append(',');
            
            sb.Append(this.FadeCloseDuration).Append(',');
            sb.Append((int)this.FadeCloseEquationType).Append(',');
            sb.Append(this.SlideCloseDuration).Append(',');
            sb.Append((int)this.SlideCloseEquationType).Append(',');
			// The last value has no trailing comma, so the string splits into exactly ten parts.
			sb.Append((int)this.SlideCloseDirection);
            
            return sb.ToString();
        }
        
        public override string ToString()
        {
            // Unchanged settings display as an empty string.
            if (this.IsEmpty)
                return string.Empty;

            // SR.GetString returns an empty string when the resource is missing, which sends
            // control to the literal fallback below.
            string text = SR.GetString("LD_HasData");
            if (text != null && text.Length != 0)
                return text;

            return "(Has Data)";
        }
	}
	
	/// <summary>
	/// Collection whose view state records only items that produced state, each tagged with its
	/// list index.
	/// </summary>
	public abstract class SparseObjectCollection : ObjectCollection
	{
		/// <summary>
		/// disabled 
		/// </summary>
		protected override void OnValidate (object value)
		{
		}
		
        /// <summary>
        /// Hook called after each item's view state is loaded, with the item's index; this default
        /// does nothing.
        /// </summary>
        protected virtual void OnItemViewStateLoaded(int index, ICollectionObject item)
        {
        }

		/// <summary>
		/// Expects the list made by SaveViewStateItems: Pairs of an int index and a non-null state
		/// object.
		/// </summary>
		protected override void LoadViewStateItems(ArrayList itemList)
		{
			int cnt = itemList.Count;

			if (cnt == 0)
				return;

			// Stays empty when the collection type carries no ObjectCollectionItemTypeAttribute;
			// that value is then passed to CreateCollectionObject.
			string defaultType = string.Empty;
			System.ComponentModel.AttributeCollection itemClasses = TypeDescriptor.GetAttributes(this);
			ObjectCollectionItemTypeAttribute attr = itemClasses[typeof(ObjectCollectionItemTypeAttribute)] as ObjectCollectionItemTypeAttribute;
			if (attr != null)
				defaultType = attr.Type.Name;
			

			// Entries that are not Pairs, have no state, or have a non-int index are skipped
			// without error.
			for (int i = 0; i < cnt; i++)
			{
				Pair pair = itemList[i] as Pair;
				if (pair != null &&
					pair.Second != null &&
					pair.First is int)
				{
		
					int item = (int)pair.First;
					
					// A negative index cannot address a slot, so it raises the exception in the
					// else branch.
					if (item >= 0)
					{
						// Pads with nulls until the index exists. Loading pairs for indices 0 and
						// 3 into an empty list grows it to four slots, and slots 1 and 2 stay
						// null.
						while (List.Count <= item)
						{
							List.Add(null);
						}
						
						// An item already in the slot is reused and receives the saved state; only
						// empty slots get a new object.
						object obj = List[item];
						if (obj == null)
							obj = List[item] = this.CreateCollectionObject(defaultType);

						// A null from CreateCollectionObject stops the load with an exception
						// rather than leaving a hole that state could not be loaded into.
						if (obj == null)
						{
							throw new InvalidOperationException(SR.GetString("LE_LoadViewStateException"));
						}
						((IStateManager)obj).LoadViewState(pair.Second);
                        // Passed null when the item is not an ICollectionObject.
                        this.OnItemViewStateLoaded(item, obj as ICollectionObject);
					}
					else
					{
						// Negative indices are treated as corrupt view state.
						throw new InvalidOperationException(SR.GetString("LE_LoadViewStateException"));
					}
				}
			}
		}
		
		protected override ArrayList SaveViewStateItems()
		{
			int itemCnt = List.Count;
			
			ArrayList listViewStates = new ArrayList (itemCnt);
			
			for (int i=0; i < itemCnt; i++)
			{
                // Items that are null or not ICollectionObject get no entry, so their indices are
                // missing from the saved list.
                ICollectionObject colObject = this.InnerList[i] as ICollectionObject;
				if (colObject != null)
				{
                    // Marks the item dirty before asking for its state.
                    colObject.SetDirty();

					object viewState = ((IStateManager)colObject).SaveViewState ();
					
					// Null states are left out, so five items where only items 1 and 3 return
					// state save as two pairs: (1, state) and (3, state).
					if (viewState != null)
						listViewStates.Add (new Pair (i, viewState));
				}
			}
			
			// The index in each pair lets LoadViewStateItems put each state back at its original
			// position despite the gaps.
			return listViewStates;
		}
	}
}
