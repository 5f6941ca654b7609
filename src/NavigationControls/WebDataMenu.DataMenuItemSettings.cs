/*
 * Holds appearance and navigation strings for data menu items: CSS classes for the normal, hover
 * and selected states, an image URL and tooltip, a target and a navigate URL. It also holds an
 * item template. Each string lives in a numbered slot of the ObjectBase base and reads as an empty
 * string until set. IsEmpty checks all seven strings, and ToString reports the result in the same
 * way as the group settings. ResolvedNavigateUrl converts an application-relative navigate URL
 * into an absolute path.
 */
using System;
using System.ComponentModel;
using System.Text;
using Infragistics.Web.UI.Framework;
using System.Web.UI;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// DataMenu.ItemSettings
	/// </summary>
	public class DataMenuItemSettings: ObjectBase
	{

		#region private vars:
		/// <summary>
		/// The template is a plain field, not a slot, so IsEmpty and ToString ignore it.
		/// </summary>
		private ITemplate _template;

		/// <summary>
		/// Slot indices for this class. Index 26 is not used here, and PropCount 33 is one past
		/// _ImageToolTip at 32.
		/// </summary>
		private static class DataMenuItemSettingsResourcesPropCount
		{
			public const int _CssClass = 25;
			public const int _HoverCssClass = 27;
			public const int _ImageUrl = 28;
			public const int _Target = 29;
			public const int _NavigateUrl = 30;
			public const int _SelectedCssClass = 31;
			public const int _ImageToolTip = 32;
			public const int PropCount = 33;
		}
		#endregion //private vars:
		#region public properties:

		#region Appearance

		#region CssClass
		/// <summary>
		/// Gets or sets the CSS class that should be applied to the DataMenu item when it is rendered.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_IS_CssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CssClass
		{
			get 
			{
				// Every string getter in this class falls back to String.Empty, which is the value
				// IsEmpty tests against.
				return (string)GetValue(DataMenuItemSettingsResourcesPropCount._CssClass, String.Empty);
			}
			set
			{
				SetValue(DataMenuItemSettingsResourcesPropCount._CssClass,value);
			}
		}
		#endregion //CssClass	
    
		#region HoverCssClass
		/// <summary>
		/// HoverCssClass.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_IS_HoverCssClass")]         
        [DefaultValue("")]
		[NotifyParentProperty(true)]
		public string HoverCssClass
		{
			get 
			{
				return (string)GetValue(DataMenuItemSettingsResourcesPropCount._HoverCssClass, String.Empty);
			}
			set
			{
				SetValue(DataMenuItemSettingsResourcesPropCount._HoverCssClass,value);
			}
		}
		#endregion //HoverCssClass	
    
		#region ImageUrl
		/// <summary>
		/// ImageUrl.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_IS_ImageUrl")]         
        [Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ImageUrl
		{
			get 
			{
				return (string)GetValue(DataMenuItemSettingsResourcesPropCount._ImageUrl, String.Empty);
			}
			set
			{
				SetValue(DataMenuItemSettingsResourcesPropCount._ImageUrl,value);
			}
		}
		#endregion //ImageUrl	
    	
		#region ImageToolTip
		/// <summary>
		/// ImageToolTip.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_IS_ImageToolTip")]        
        [DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ImageToolTip
		{
			get 
			{
				return (string)GetValue(DataMenuItemSettingsResourcesPropCount._ImageToolTip, String.Empty);
			}
			set
			{
				SetValue(DataMenuItemSettingsResourcesPropCount._ImageToolTip, value);
			}
		}
		#endregion //ImageToolTip	
    
		#region Target
		/// <summary>
		/// Target.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_IS_Target")]        
        [DefaultValue("")]
		[NotifyParentProperty(true)]
		public string Target
		{
			get 
			{
				return (string)GetValue(DataMenuItemSettingsResourcesPropCount._Target, String.Empty);
			}
			set
			{
				SetValue(DataMenuItemSettingsResourcesPropCount._Target,value);
			}
		}
		#endregion //Target	
    
		#region NavigateUrl
		/// <summary>
		/// NavigateUrl.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_IS_NavigateUrl")]        
        [DefaultValue("")]
		[NotifyParentProperty(true)]
		public string NavigateUrl
		{
			get 
			{
				return (string)GetValue(DataMenuItemSettingsResourcesPropCount._NavigateUrl, String.Empty);
			}
			set
			{
				SetValue(DataMenuItemSettingsResourcesPropCount._NavigateUrl,value);
			}
		}
        #region ResolvedNavigateUrl
        /// <summary>
        /// ResolvedNavigateUrl.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]        
        protected internal string ResolvedNavigateUrl
        {
            get
            {
                // The URL is rewritten only when its trimmed form starts with "~/". For example, "
                // ~/pages/a.aspx" in an application rooted at /shop becomes "/shop/pages/a.aspx".
                // Any other value is returned untrimmed, exactly as stored.
                if (this.NavigateUrl != null && this.NavigateUrl.Trim().IndexOf("~/") == 0)
                {
                    return System.Web.VirtualPathUtility.ToAbsolute( this.NavigateUrl.Trim( ) );
                }
                return this.NavigateUrl;
            }
        }
        #endregion //ResolvedNavigateUrl
        #endregion //NavigateUrl	
		#region SelectedCssClass
    
		/// <summary>
		/// SelectedCssClass.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DM_IS_SelectedCssClass")]         
        [DefaultValue("")]
		[NotifyParentProperty(true)]
		public string SelectedCssClass
		{
			get 
			{
				return (string)GetValue(DataMenuItemSettingsResourcesPropCount._SelectedCssClass, String.Empty);
			}
			set
			{
				SetValue(DataMenuItemSettingsResourcesPropCount._SelectedCssClass,value);
			}
		}
		#endregion //SelectedCssClass
		#endregion //Appearance

        #region Template

        /// <summary>
        /// Gets or sets the Template to be applied to the item.
        /// </summary>
        [Browsable(false)]
        public ITemplate Template
        {
            get
            {
                // Holds whatever was last assigned; no copy is made.
                return this._template;
            }
            set
            {
                this._template = value;
            }
        }
        #endregion	Template

        #endregion //public properties:

        #region PropCount
        /// <summary>
        /// Used by the framework to control the number of slots needed for property values.
        /// </summary>
        protected override int PropCount
        {
            get
            {
                // Returns 33 so that every slot index above, up to 32, has storage.
                return DataMenuItemSettingsResourcesPropCount.PropCount;
            }
        }
        #endregion PropCount

        #region ToString
        /// <summary>
        /// Returns a string representation of the control.
        /// </summary>
		public override string ToString()
		{
            // Returns an empty string while all seven strings are empty, and the localized
            // "LD_HasData" text otherwise.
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
		[ Browsable(false)]
		public bool IsEmpty
		{
			get 
			{
				// True only when every string property equals String.Empty. The template takes no
				// part in the check.
				return (CssClass == String.Empty &&  					
					HoverCssClass == String.Empty &&  					
					ImageUrl == String.Empty &&  					
					ImageToolTip == String.Empty &&  					
					Target == String.Empty &&  					
					NavigateUrl == String.Empty &&  					
					SelectedCssClass == String.Empty );
			}
		}
		#endregion IsEmpty


	}
}
