/*
 * Holds the layout and animation settings for the group of child items under one data menu item:
 * offsets, width and height, orientation, expand direction and animation options. Each value lives
 * in a numbered property slot of the ObjectBase base and is read and written through GetValue and
 * SetValue. Each getter passes its own fallback for a slot that was never set. IsEmpty compares
 * every public setting with those fallbacks, and ToString uses the result to show whether anything
 * was changed. The owner item's address is stored in a slot of its own and returned as
 * FullAddress, and Clone copies the public settings into a new instance bound to a different
 * address.
 */
using System;
using System.Text;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.NavigationControls
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public class DataMenuGroupSettings : ObjectBase
	{
        #region Property slots
        /// <summary>
        /// Slot indices passed to GetValue and SetValue. The numbering starts at 14, not 0, and
        /// PropCount (25) is one past the highest index, _OwnerItemFullAddress at 24. A new setting
        /// would take index 25 and raise PropCount to 26, because the base sizes its slot storage
        /// from PropCount.
        /// </summary>
        private static class DataMenuGroupResourcesPropCount
        {
            public const int _OffsetX = 14;
            public const int _OffsetY = 15;
            public const int _Height = 16;
            public const int _Width = 17;
            public const int _Orientation = 18;
            public const int _ExpandDirection = 19;
            public const int _EnableAnimation = 20;
            public const int _AnimationType = 21;
            public const int _AnimationDuration = 22;
            public const int _AnimationEquationType = 23;
            public const int _OwnerItemFullAddress = 24;
            public const int PropCount = 25;
        }
        #endregion //Property slots

        #region Constructor
        
        /// <summary>
        /// The address is written before any other setting, so FullAddress is available as soon as
        /// the object exists.
        /// </summary>
        public DataMenuGroupSettings(String fullAddress):base()
		{ 
            this.OwnerItemFullAddress = fullAddress; 
		}

        /// <summary>
        /// Chains to the address constructor with an empty string, so settings created without an
        /// address report an empty FullAddress until OwnerItemFullAddress is set.
        /// </summary>
        public DataMenuGroupSettings():this("")
        { }
		#endregion //Constructor

        #region OwnerItem


        /// <summary>
        ///  Gets or sets the full address of the owner item. This address is used by the data menu item events in order to select the proper item
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), NotifyParentProperty(true), Browsable(false)]        
        internal String OwnerItemFullAddress
        {
            get
            {
                // Falls back to an empty string when the slot was never written.
                return (String)this.GetValue(DataMenuGroupResourcesPropCount._OwnerItemFullAddress, string.Empty);
            }

            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._OwnerItemFullAddress, value);
            }
        }
        #region FullAddress impl

        /// <internalonly />
        protected internal override string FullAddress
        {
            // Bypasses the base computation entirely, so the result is exactly what the
            // constructor or the OwnerItemFullAddress setter last stored.
            get
            {
                //since we dont manage this settings via Infragistics.Web.UI.Framework.Collections.UIObjectCollection it is not 
                //useful to have the FullAddress define so to just return the OwnerItemFullAddress
                return this.OwnerItemFullAddress;
            }
        }
        #endregion //FullAddress impl
        #endregion OwnerItem


        #region EnableAnimation

        /// <summary>
        /// Gets or sets whether the animation is enabled
        /// </summary>
        [LocalizedDescription("LD_DM_GS_EnableAnimation")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool EnableAnimation
        {
            get
            {
                // The fallback true matches both the DefaultValue attribute and the
                // EnableAnimation == true test in IsEmpty.
                return (bool)this.GetValue(DataMenuGroupResourcesPropCount._EnableAnimation, true);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._EnableAnimation, value);
            }
        }
        #endregion //EnableAnimation	

        #region AnimationType

        /// <summary>
        /// Gets or sets the animation type
        /// </summary>
        [LocalizedDescription("LD_DM_GS_AnimationType")]        
        [DefaultValue(AnimationType.OpacityAnimation)]
        [NotifyParentProperty(true)]
        public AnimationType AnimationType
        {
            get
            {
                // The fallback is the integer 0, unboxed as AnimationType. For IsEmpty to treat an
                // unset slot as unchanged, 0 has to be the value of OpacityAnimation, the member
                // named in DefaultValue.
                return (AnimationType)this.GetValue(DataMenuGroupResourcesPropCount._AnimationType, 0);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._AnimationType, value);
            }
        }
        #endregion //AnimationType	

        #region AnimationDuration

        /// <summary>
        /// Gets or sets the animation duration
        /// </summary>
        [LocalizedDescription("LD_DM_GS_AnimationDuration")]          
        [DefaultValue(500)]
        [NotifyParentProperty(true)]
        public int AnimationDuration
        {
            get
            {
                // An unset duration reads as 500, the same value DefaultValue declares and IsEmpty
                // tests for.
                return (int)this.GetValue(DataMenuGroupResourcesPropCount._AnimationDuration, 500);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._AnimationDuration, value);
            }
        }
        #endregion //AnimationDuration	
        
        #region AnimationEquationType

        /// <summary>
        /// Gets or sets the animation Equation type
        /// </summary>
        [LocalizedDescription("LD_DM_GS_AnimationEquationType")]         
        [DefaultValue(AnimationEquationType.EaseInOut)]
        [NotifyParentProperty(true)]
        public AnimationEquationType AnimationEquationType
        {
            get
            {
                // Like AnimationType, the fallback is a raw integer, here 3. It has to equal
                // EaseInOut for an unset slot to satisfy the IsEmpty check.
                return (AnimationEquationType)this.GetValue(DataMenuGroupResourcesPropCount._AnimationEquationType, 3);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._AnimationEquationType, value);
            }
        }
        #endregion //AnimationEquationType	
        #region OffsetX

        /// <summary>
        /// Gets or sets the amount of pixels item should be offset on the x-axis when it gets expanded
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_GS_OffsetX")]        
        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        public int OffsetX
        {
            get
            {
                // An unset offset reads as 0 pixels, so the expanded group is not shifted on the
                // x-axis.
                return (int)this.GetValue(DataMenuGroupResourcesPropCount._OffsetX, 0);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._OffsetX, value);
            }
        }
        #endregion //OffsetX	

        #region OffsetY

        /// <summary>
        /// Gets or sets the amount of pixels item should be offset on the y-axis when it gets expanded
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_GS_OffsetY")]   
        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        public int OffsetY
        {
            get
            {
                // Same rule as OffsetX: 0 when unset, which IsEmpty treats as unchanged.
                return (int)this.GetValue(DataMenuGroupResourcesPropCount._OffsetY, 0);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._OffsetY, value);
            }
        }
        #endregion //OffsetY
        #region Height

        /// <summary>
        /// Gets or sets the height of the item
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_GS_Height")]        
        [DefaultValue(typeof(Unit), "")]
        [NotifyParentProperty(true)]
        public Unit Height
        {
            get
            {
                // Unit.Empty stands for "no explicit height" and matches the empty-string
                // DefaultValue declared for the Unit type.
                return (Unit)this.GetValue(DataMenuGroupResourcesPropCount._Height, Unit.Empty);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._Height, value);
            }
        }
        #endregion //Height

        #region Width

        /// <summary>
        /// Gets or sets the width of the item
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_GS_Width")]       
        [DefaultValue(typeof(Unit), "")]
        [NotifyParentProperty(true)]
        public Unit Width
        {
            get
            {
                // Same fallback as Height; IsEmpty treats Unit.Empty as unchanged.
                return (Unit)this.GetValue(DataMenuGroupResourcesPropCount._Width, Unit.Empty);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._Width, value);
            }
        }
        #endregion //Width	

        #region Orientation

        /// <summary>
        /// Gets or sets the orientation
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_GS_Orientation")]        
        [DefaultValue(Orientation.Vertical)]
        [NotifyParentProperty(true)]
        public Orientation Orientation
        {
            get
            {
                // Vertical when unset, matching the DefaultValue attribute and IsEmpty.
                return (Orientation)this.GetValue(DataMenuGroupResourcesPropCount._Orientation, (Orientation)Orientation.Vertical);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._Orientation, value);
            }
        }
        #endregion //Orientation	

        #region ExpandDirection

        /// <summary>
        /// Gets or sets the expand direction
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_GS_ExpandDirection")]        
        [DefaultValue(ExpandDirection.Auto)]
        [NotifyParentProperty(true)]
        public ExpandDirection ExpandDirection
        {
            get
            {
                // Auto when unset, matching the DefaultValue attribute and IsEmpty.
                return (ExpandDirection)this.GetValue(DataMenuGroupResourcesPropCount._ExpandDirection, (ExpandDirection)ExpandDirection.Auto);
            }
            set
            {
                this.SetValue(DataMenuGroupResourcesPropCount._ExpandDirection, value);
            }
        }
        #endregion //ExpandDirection

        #region PropCount
        /// <summary>
        /// Used by the framework to control the number of slots needed for property values.
        /// </summary>
        protected override int PropCount
        {
            get
            {
                // Returns 25, one past _OwnerItemFullAddress, so every slot index above has
                // storage.
                return DataMenuGroupResourcesPropCount.PropCount;
            }
        }
        #endregion PropCount

        #region ToString
        /// <summary>
        /// Returns a string representation of the control.
        /// </summary>
		public override string ToString()
		{
            // Returns an empty string while all settings are at their fallbacks, and the localized
            // "LD_HasData" text as soon as any one differs.
            if (IsEmpty)
                return String.Empty;
            else
                return SR.GetString("LD_HasData");
		}
		#endregion ToString

        #region IsEmpty
        /// <summary>
        /// Gets a value indicating whether any properties on the object are non-default values
        /// </summary>
		[Browsable(false)]
		public bool IsEmpty
		{
			get 
			{
				// Tests ten public settings and leaves out OwnerItemFullAddress, so two instances
				// that differ only in owner both report empty. For example, setting OffsetX to 5
				// makes this false, and setting it back to 0 makes it true again.
				return (AnimationDuration == 500 &&
					AnimationEquationType == AnimationEquationType.EaseInOut &&
					AnimationType == AnimationType.OpacityAnimation &&
					EnableAnimation == true &&
					ExpandDirection == ExpandDirection.Auto &&
					Height == Unit.Empty &&
					Width == Unit.Empty &&
					OffsetX == 0 &&
					OffsetY == 0 &&
					Orientation == Orientation.Vertical);					
			}
		}
		#endregion IsEmpty

        #region Clone
        /// <summary>
        /// The parameter named FullAddress hides the inherited property inside this method. The
        /// copy gets the supplied address, not this instance's. The initializer runs after the
        /// constructor, so the address is stored first and then the ten public settings are copied
        /// one by one.
        /// </summary>
        public DataMenuGroupSettings Clone(string FullAddress)
        {
            return new DataMenuGroupSettings(FullAddress)
            {
                AnimationDuration = this.AnimationDuration,
                AnimationEquationType = this.AnimationEquationType,
                AnimationType = this.AnimationType,
                EnableAnimation = this.EnableAnimation,
                ExpandDirection = this.ExpandDirection,
                Height = this.Height,               
                OffsetX = this.OffsetX,
                OffsetY = this.OffsetY,               
                Orientation = this.Orientation,               
                Width = this.Width                   
            };
        }
        #endregion Clone

    }
}
