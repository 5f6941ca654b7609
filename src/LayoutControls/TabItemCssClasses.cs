using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Globalization;
using System.Text;
using System.Resources;

#region Infragistics Using Statements
using Infragistics.Web;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
#endregion

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// TabItemCssClasses allows developers to set or access CSS class names for the components of the WebTab control.
	/// </summary>
	public class TabItemCssClasses
    {
			 
		#region DECLARATIONS

		/// <summary>
		/// Every stored key is this prefix plus a number from 0 to 30. Reset, IsEmpty and
		/// AppendCssForClient rebuild keys as BaseID + i, so each number below must stay equal to
		/// its position. For example, BaseID + 12 gives "TCS12", which is the same as
		/// SelectedCssClassID.
		/// </summary>
		const string BaseID						= "TCS";

		/// <summary>
		/// The numbers are grouped six per state (whole tab, tail, center, text, mirror, mirror
		/// center), and that order is the same in every group. AppendCssForClient sends these
		/// numbers to the client as property ids, so changing them changes what the browser
		/// receives.
		/// </summary>
		const string CssClassID					= BaseID + "0";
        const string TailCssClassID             = BaseID + "1";
        const string CenterCssClassID           = BaseID + "2";
		const string TextCssClassID				= BaseID + "3";
        const string MirrorCssClassID           = BaseID + "4";
		const string MirrorCenterCssClassID		= BaseID + "5";

		const string HoverCssClassID			= BaseID + "6";
        const string TailHoverCssClassID        = BaseID + "7";
        const string CenterHoverCssClassID      = BaseID + "8";
		const string TextHoverCssClassID		= BaseID + "9";
        const string MirrorHoverCssClassID      = BaseID + "10";
		const string MirrorCenterHoverCssClassID = BaseID + "11";

		const string SelectedCssClassID			= BaseID + "12";
        const string TailSelectedCssClassID     = BaseID + "13";
        const string CenterSelectedCssClassID   = BaseID + "14";
		const string TextSelectedCssClassID		= BaseID + "15";
        const string MirrorSelectedCssClassID   = BaseID + "16"; 
		const string MirrorCenterSelectedCssClassID = BaseID + "17";

		const string ActiveCssClassID			= BaseID + "18";
        const string TailActiveCssClassID       = BaseID + "19";
        const string CenterActiveCssClassID     = BaseID + "20";
		const string TextActiveCssClassID		= BaseID + "21";
        const string MirrorActiveCssClassID     = BaseID + "22";  
		const string MirrorCenterActiveCssClassID = BaseID + "23";

		const string DisabledCssClassID			= BaseID + "24";
        const string TailDisabledCssClassID     = BaseID + "25";
        const string CenterDisabledCssClassID   = BaseID + "26";
		const string TextDisabledCssClassID		= BaseID + "27";
        const string MirrorDisabledCssClassID   = BaseID + "28";
		const string MirrorCenterDisabledCssClassID = BaseID + "29";

		/// <summary>
		/// ImageCssClass is the last key. AppendCssForClient stops before it, so this value is
		/// stored but never sent in the client string.
		/// </summary>
		const string ImageCssClassID			= BaseID + "30";


		/// <summary>
		/// This must equal the highest key number plus one. If a new key is added without raising
		/// this count, Reset and IsEmpty never see that key.
		/// </summary>
		const int NumberOfProps = 31;

		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// The owner is either a ContentTabItem or a WebTab; GetValue and SetValue pick the storage
		/// by type. When it is null, every getter returns an empty string and every setter does
		/// nothing.
		/// </summary>
		object _owner;
		/// <summary>
		/// When this is not null, it is put in front of every key, so several instances can share
		/// one owner without clashing. For example, with _id "A", CssClass is stored under "ATCS0".
		/// </summary>
		string _id;


		/// <summary>
		/// Internal, so only the owning control creates instances and decides the prefix.
		/// </summary>
		internal TabItemCssClasses(object owner, string id) {	
			_owner = owner;
			_id = id;
		}

		#endregion


		#region OVERRIDES

        /// <summary>
        /// Provides a quick way to determine if there is no value stored in this instance.
        /// </summary>
		public override string ToString() 
		{
			// Property grids use this text, so an instance with no values shows as blank.
			if (IsEmpty)
				return string.Empty;
			string text = SR.GetString("LD_HasData");
			// Falls back to a fixed text when the resource lookup gives nothing.
			return string.IsNullOrEmpty(text) ? "(Has Data)" : text;
		}

		#endregion

		#region PROPERTIES

		#region BASEVIEW PROPS

		/// <summary>
       /// Gets or sets the CSS class name to be applied to the given tab, both in Normal and Hover states.
       /// </summary>
       [LocalizedDescription("LD_TabItemCssClasses_P_CssClass")]
       [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string CssClass
       {
	       get
	       {
		    	// An unset value comes back as an empty string rather than null, both here and in
		    	// every other getter.
		    	return GetValue(CssClassID);		 
	       }
	       set
	       {
		       SetValue(CssClassID, value);
 	        }
        }

       /// <summary>
       /// Gets or sets the CSS class name to be applied to the given tab’s tails, both in Normal and Hover states.
       /// </summary>
       [LocalizedDescription("LD_TabItemCssClasses_P_TailCssClass")]
       [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string TailCssClass
	   {
	       get
	       {
		    	return GetValue(TailCssClassID);		 
	       }
	       set
	       {
			   SetValue(TailCssClassID, value);
		   }
        }

       /// <summary>
       /// Gets or sets the CSS class name to be applied to the given tab’s center, both in Normal and Hover states.
       /// </summary>
       [LocalizedDescription("LD_TabItemCssClasses_P_CenterCssClass")]
       [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string CenterCssClass
	   {
	       get
	       {
		    	return GetValue(CenterCssClassID);		 
	       }
	       set
	       {
			   SetValue(CenterCssClassID, value);
	       }
        }

       /// <summary>
       /// Gets or sets the CSS class name to be applied to the given tab’s text, both in Normal and Hover states.
       /// </summary>
       [LocalizedDescription("LD_TabItemCssClasses_P_TextCssClass")]
       [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string TextCssClass
	   {
	       get
	       {
		    	return GetValue(TextCssClassID);
	       }
	       set
	       {
	           SetValue(TextCssClassID, value);
           }
        }
		
		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab, including both tails and the center frame, in Normal state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorCssClass")]
		[NotifyParentProperty(true)]
        [DefaultValue("")]
        public string MirrorCssClass
        {
	        get
	        {
		        return GetValue(MirrorCssClassID);		 
	        }
	        set
	        {
		        SetValue(MirrorCssClassID, value);
			}
        }

		/// <summary>
        /// Gets or sets the CSS class name to be applied to the given tab’s center frame, in Normal state.
        /// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorCenterCssClass")]
		[NotifyParentProperty(true)]
        [DefaultValue("")]
        public string MirrorCenterCssClass
        {
	        get
	        {
		        return GetValue(MirrorCenterCssClassID);		 
	        }
	        set
	        {
				SetValue(MirrorCenterCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the image displayed on the expand/collapse and auto-scroll buttons.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_ImageCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string ImageCssClass
        {
	        get
	        {
		        return GetValue(ImageCssClassID);		 
	        }
	        set
	        {
				SetValue(ImageCssClassID, value);
			}
        }

		#endregion

		#region HOVER PROPS


		/// <summary>
		/// Gets or sets the CSS class name used to style the given tab when the user places the pointer over its caption in the browser.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_HoverCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]		
		public string HoverCssClass
		{
			get
			{
				return GetValue(HoverCssClassID);		 
			}
			set
			{
				SetValue(HoverCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s tails when the user places the pointer over its caption in the browser.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_TailHoverCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TailHoverCssClass
		{
			get
			{
				return GetValue(TailHoverCssClassID);		 
			}
			set
			{
				SetValue(TailHoverCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when the user places the pointer over its caption in the browser.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_CenterHoverCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CenterHoverCssClass
		{
			get
			{
				return GetValue(CenterHoverCssClassID);		 
			}
			set
			{
				SetValue(CenterHoverCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s text when the user places the pointer over its caption in the browser.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_TextHoverCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TextHoverCssClass
		{
			get
			{
				return GetValue(TextHoverCssClassID);		 
			}
			set
			{
				SetValue(TextHoverCssClassID, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when the user places the pointer over its caption in the browser. This includes the center frame and the tails.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorHoverCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string MirrorHoverCssClass
		{
			get
			{
				return GetValue(MirrorHoverCssClassID);		 
			}
			set
			{
				SetValue(MirrorHoverCssClassID, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when the user places the pointer over its caption in the browser.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorCenterHoverCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string MirrorCenterHoverCssClass
		{
			get
			{
				return GetValue(MirrorCenterHoverCssClassID);		 
			}
			set
			{
				SetValue(MirrorCenterHoverCssClassID, value);
			}
		}


		#endregion

		#region SELECTED PROPS

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the selected state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_SelectedCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string SelectedCssClass
		{
			get
			{
				return GetValue(SelectedCssClassID);		 
			}
			set
			{
				SetValue(SelectedCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s tails when it is in the selected state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_TailSelectedCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string TailSelectedCssClass
		{
			get
			{
				return GetValue(TailSelectedCssClassID);		 
			}
			set
			{
				SetValue(TailSelectedCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the selected state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_CenterSelectedCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string CenterSelectedCssClass
		{
			get
			{
				return GetValue(CenterSelectedCssClassID);		 
			}
			set
			{
				SetValue(CenterSelectedCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s text when it is in the selected state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_TextSelectedCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string TextSelectedCssClass
		{
			get
			{
				return GetValue(TextSelectedCssClassID);		 
			}
			set
			{
				SetValue(TextSelectedCssClassID, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the selected state. This includes the center frame and the tails.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorSelectedCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string MirrorSelectedCssClass
		{
			get
			{
				return GetValue(MirrorSelectedCssClassID);		 
			}
			set
			{
				SetValue(MirrorSelectedCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the selected state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorCenterSelectedCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string MirrorCenterSelectedCssClass
		{
			get
			{
				return GetValue(MirrorCenterSelectedCssClassID);		 
			}
			set
			{
				SetValue(MirrorCenterSelectedCssClassID, value);
			}
		}

		#endregion

		#region ACTIVE PROPS

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the active state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_ActiveCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
        public string ActiveCssClass
        {
	        get
	        {
		        return GetValue(ActiveCssClassID);		 
	        }
	        set
	        {
				SetValue(ActiveCssClassID, value);		        
	        }
        }

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s tails when it is in the active state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_TailActiveCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TailActiveCssClass
		{
			get
			{
				return GetValue(TailActiveCssClassID);		 
			}
			set
			{
				SetValue(TailActiveCssClassID, value);		        
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the active state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_CenterActiveCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CenterActiveCssClass
		{
			get
			{
				return GetValue(CenterActiveCssClassID);		 
			}
			set
			{
				SetValue(CenterActiveCssClassID, value);		        
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s text when it is in the active state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_TextActiveCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TextActiveCssClass
		{
			get
			{
				return GetValue(TextActiveCssClassID);		 
			}
			set
			{
				SetValue(TextActiveCssClassID, value);		        
			}
		}
		
		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the active state. This includes the center frame and the tails.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorActiveCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string MirrorActiveCssClass
		{
			get
			{
				return GetValue(MirrorActiveCssClassID);		 
			}
			set
			{
				SetValue(MirrorActiveCssClassID, value);		        
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the active state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorCenterActiveCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string MirrorCenterActiveCssClass
		{
			get
			{
				return GetValue(MirrorCenterActiveCssClassID);		 
			}
			set
			{
				SetValue(MirrorCenterActiveCssClassID, value);		        
			}
		}

		#endregion

		#region DISABLED PROPS

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the disabled state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_DisabledCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string DisabledCssClass
        {
	        get
	        {		
				return GetValue(DisabledCssClassID);		 
	        }
	        set
	        {
				SetValue(DisabledCssClassID, value);		        
	        }
        }

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s tails when it is in the disabled state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_TailDisabledCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string TailDisabledCssClass
		{
			get
			{
				return GetValue(TailDisabledCssClassID);		 
			}
			set
			{
				SetValue(TailDisabledCssClassID, value);		        
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the disabled state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_CenterDisabledCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string CenterDisabledCssClass
		{
			get
			{
				return GetValue(CenterDisabledCssClassID);		 
			}
			set
			{
				SetValue(CenterDisabledCssClassID, value);		        
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s text when it is in the disabled state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_TextDisabledCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string TextDisabledCssClass
		{
			get
			{
				return GetValue(TextDisabledCssClassID);		 
			}
			set
			{
				SetValue(TextDisabledCssClassID, value);		        
			}
		}
		
		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the disabled state. This includes the center frame and the tails.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorDisabledCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string MirrorDisabledCssClass
		{
			get
			{
				return GetValue(MirrorDisabledCssClassID);		 
			}
			set
			{
				SetValue(MirrorDisabledCssClassID, value);		        
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the disabled state.
		/// </summary>
		[LocalizedDescription("LD_TabItemCssClasses_P_MirrorCenterDisabledCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string MirrorCenterDisabledCssClass
		{
			get
			{
				return GetValue(MirrorCenterDisabledCssClassID);		 
			}
			set
			{
				SetValue(MirrorCenterDisabledCssClassID, value);		        
			}
		}

		#endregion

		#endregion

		#region METHODS

		/// <summary>
		/// All getters go through here. The id passed in has no prefix yet; the prefix is added
		/// once, here. It returns an empty string when there is no owner.
		/// </summary>
		internal string GetValue( string id ) 
        {
			if (_owner == null)
                return string.Empty;
			if(_id != null)
				id = _id + id;

			// A ContentTabItem reads its own sub-values. Any other owner is cast to WebTab, and
			// that cast throws when the owner is of another type.
			ContentTabItem contentTab = _owner as ContentTabItem;
			if (contentTab != null)
			{
				return contentTab.GetSubValue(id);	
			}
			// When a WebTab owns the value, an empty string is the default for a missing key.
			return ((WebTab)_owner).GetSubValue( id, string.Empty);
		}

	    /// <summary>
	    /// All setters go through here. When there is no owner, the value is dropped without any
	    /// error.
	    /// </summary>
	    internal void SetValue( string id, string val) 
        {
		    if (_owner == null)
                return;

			if(_id != null)
				id = _id + id;

			// The client string uses '|' and ',' as separators, so both are taken out of the value
			// here. A comma becomes a space, so a comma list turns into several CSS classes. For
			// example, "a|b,'c'" is stored as "ab c". Null and empty values are stored as they
			// are.
			if(!string.IsNullOrEmpty(val))
				val = val.Replace("|", "").Replace("\"", "").Replace("'", "").Replace(",", " ");
			// Same owner dispatch as GetValue. A ContentTabItem returns early so the WebTab cast
			// is never reached.
			ContentTabItem contentTab = _owner as ContentTabItem;
			if (contentTab != null)
			{
				contentTab.SetSubValue(id, val);
				return;
			}
			((WebTab)_owner).SetSubValue(id, val);
		}
        
        /// <summary>
        /// Resets all properties to their default values.
        /// </summary>
		 
		public void Reset() 
        {
			// With no owner there is nothing to clear.
			if (_owner == null)
                return;

			// Only keys that hold a value are written, so values that are already empty cause no
			// set call. This loop goes through the raw keys, so it also clears values that a
			// subclass hides behind no-op properties.
			for (int i = 0; i < NumberOfProps; i++) 
			{
				// GetValue never returns null for these keys on the paths shown, so Length is read
				// directly.
				if ( GetValue( BaseID + i ).Length > 0 ) 
				{
					SetValue( BaseID + i, string.Empty);
				}
			}
		}
        

		/// <summary>
		/// Gets a value indicating whether the object is empty
		/// </summary>		 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]		
		public bool IsEmpty 
        {
			// This checks the raw keys, not the public properties. Values stored under keys that
			// TabAddNewItemCssClasses hides therefore still count as data.
			get 
			{
				// An instance without an owner can hold no data.
				if (_owner == null)
					return true;

				for (int i = 0; i < NumberOfProps; i++) 
				{
					if ( GetValue( BaseID + i ).Length > 0 ) 
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Appends one entry per non-empty value, in the form "tabIndex,propId|value". Entries are
		/// separated by '|' from whatever the builder already holds, including entries from other
		/// tabs. For example, tab 2 with HoverCssClass "h" adds "2,6|h".
		/// </summary>
		internal void AppendCssForClient(StringBuilder str, int index)
		{
			if (_owner == null)
				return;

			string val;

			// The loop stops at NumberOfProps - 1, so key 30 (ImageCssClass) is never written to
			// the client string.
			for (int i = 0; i < NumberOfProps - 1; i++)
			{
				val = GetValue(BaseID + i);
				// Empty values are skipped, so the property ids in the output can have gaps.
				if (val.Length < 1)
					continue;

				// A separator is added only between entries, so the string never starts with '|'.
				if (str.Length > 0) 
					str.Append('|');

				// append the tab index, prop id comma and then the css value
				str.Append(index.ToString(CultureInfo.InvariantCulture));
				// The comma separates the tab index from the property id. That is why SetValue
				// turns commas inside values into spaces.
				str.Append(',');
				// Invariant culture keeps the numbers as plain digits whatever the server culture
				// is.
				str.Append(i.ToString(CultureInfo.InvariantCulture));
				// This '|' ends the id part. The value follows, and SetValue has already removed
				// any '|' from it.
				str.Append('|');
				str.Append(val);
			}
		}
		
		#endregion
            
	}

    /// <summary>
	/// Represents the CSS class names applied to the AddNew tab of the WebTab control.
	/// </summary>
    public class TabAddNewItemCssClasses: TabItemCssClasses
    {
    	
		  
		#region CONSTRUCTOR

		/// <summary>
		/// Uses the same storage and prefix rules as the base class.
		/// </summary>
		internal TabAddNewItemCssClasses(object owner, string id) : base(owner, id) {}

		#endregion

		#region PROPERTIES

		#region SELECTED PROPS

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the selected state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string SelectedCssClass
		{
			// The AddNew tab has no selected look. Reads always return an empty string, and writes
			// are ignored, so nothing is stored under this key.
			get
			{
				// The stored key is not read, so a value already saved under it stays invisible
				// here. IsEmpty, Reset and AppendCssForClient still see that value.
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s tails when it is in the selected state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string TailSelectedCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the selected state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string CenterSelectedCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s text when it is in the selected state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string TextSelectedCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}
		
		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the selected state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        public override string MirrorSelectedCssClass
        {
	        get
	        {
				return string.Empty;
	        }
	        set
	        {
				// NOOP
	        }
        }

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the selected state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string MirrorCenterSelectedCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}

		#endregion

		#region DISABLED PROPS

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the disabled state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string DisabledCssClass
        {
	        // The AddNew tab has no disabled look either. The same always-empty read and ignored
	        // write apply to every disabled property below.
	        get
	        {
				return string.Empty;
	        }
	        set
	        {
				// NOOP
	        }
        }

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s tails when it is in the disabled state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string TailDisabledCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the disabled state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string CenterDisabledCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s text when it is in the disabled state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string TextDisabledCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}
		
		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab when it is in the disabled state. This includes the center frame and the tails.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string MirrorDisabledCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}

		/// <summary>
		/// Gets or sets the CSS class name to be applied to the given tab’s center when it is in the disabled state.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string MirrorCenterDisabledCssClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// NOOP
			}
		}

		#endregion

		#endregion

       
    }
    

    /// <summary>
	/// Represents the behavior when the client fires a post back due to a change to the WebTab control.
	/// </summary>
	public class TabAutoPostBackFlags : ObjectBase
	{

		#region DECLARATIONS
		/// <summary>
		/// These two-letter keys are stored in the base ObjectBase state, separate from the "TCS"
		/// keys used for CSS classes.
		/// </summary>
		const string SelectedIndexChangedID		= "TI";
		const string TabAddedID					= "TA";
		const string TabClosedID				= "TC";
		const string TabMovedID					= "TM";
		#endregion

		#region CONSTRUCTOR

	    /// <summary>
	    /// The flag is passed on to ObjectBase, which decides whether changes are tracked in view
	    /// state.
	    /// </summary>
	    public TabAutoPostBackFlags( bool trackViewState ) : base (trackViewState) {}
		#endregion

		#region OVERRIDES

        /// <summary>
        /// Provides a quick way to determine if there is no value stored in this instance.
        /// </summary>
		public override string ToString() 
		{
			// An instance with every flag set to Off shows as blank in property grids.
			if (IsEmpty)
				return string.Empty;
			string text = SR.GetString("LD_HasData");
			return string.IsNullOrEmpty(text) ? "(Has Data)" : text;
		}

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Gets or sets the AutoPostBack flag property for the SelectedIndexChanged event.
		/// </summary>
		[LocalizedDescription("LD_TabAutoPostBackFlags_P_SelectedIndexChanged")]
		[DefaultValue(AutoPostBackFlag.Off)]
		[NotifyParentProperty(true)]
        public AutoPostBackFlag SelectedIndexChanged
        {
	        get
	        {
		        // The enum is stored as an int. When nothing is stored, the value reads as Off,
		        // which matches the DefaultValue attribute.
		        return (AutoPostBackFlag)base.GetValue( SelectedIndexChangedID,  (int)AutoPostBackFlag.Off );		 
	        }
	        set
	        {
				base.SetValue( SelectedIndexChangedID,  (int)value );		        
	        }
        }

		/// <summary>
		/// Gets or sets the AutoPostBack flag property for the TabAdded event.
		/// </summary>
		[LocalizedDescription("LD_TabAutoPostBackFlags_P_TabAdded")]
		[DefaultValue(AutoPostBackFlag.Off)]
		[NotifyParentProperty(true)]
        public AutoPostBackFlag TabAdded
        {
	        get
	        {
		        return (AutoPostBackFlag)base.GetValue( TabAddedID,  (int)AutoPostBackFlag.Off );		 
	        }
	        set
	        {
				base.SetValue( TabAddedID,  (int)value );		        
	        }
        }

		/// <summary>
		/// Gets or sets the AutoPostBack flag property for the TabMoved event.
		/// </summary>
		[LocalizedDescription("LD_TabAutoPostBackFlags_P_TabMoved")]
		[DefaultValue(AutoPostBackFlag.Off)]
		[NotifyParentProperty(true)]
        public AutoPostBackFlag TabMoved
        {
	        get
	        {
		        return (AutoPostBackFlag)base.GetValue( TabMovedID,  (int)AutoPostBackFlag.Off );		 
	        }
	        set
	        {
				base.SetValue( TabMovedID,  (int)value );		        
	        }
        }

		/// <summary>
		/// Gets or sets the AutoPostBack flag property for the TabClosed event.
		/// </summary>
		[LocalizedDescription("LD_TabAutoPostBackFlags_P_TabClosed")]
		[DefaultValue(AutoPostBackFlag.Off)]
		[NotifyParentProperty(true)]
        public AutoPostBackFlag TabClosed
        {
	        get
	        {
		        return (AutoPostBackFlag)base.GetValue( TabClosedID,  (int)AutoPostBackFlag.Off );		 
	        }
	        set
	        {
				base.SetValue( TabClosedID,  (int)value );		        
	        }
        }

		#endregion


		#region BASE CLASS EXPOSURE
		/// <summary>
		/// IsEmpty will return a boolean value indicating if there is a value set for this instance.
		/// </summary>		 
		public override bool IsEmpty 
        {
			// This counts as empty when the base class reports that no data is possible, or when
			// every flag is Off. A flag set explicitly to Off still counts as empty.
			get 
			{
				if( ! IsDataPossible )
					return true;

				// All four flags must be checked here. A new flag added to this class and left out
				// of this check would not make the instance non-empty.
				return ( 
					this.SelectedIndexChanged == AutoPostBackFlag.Off 
					&& this.TabAdded == AutoPostBackFlag.Off
					&& this.TabClosed == AutoPostBackFlag.Off
					&& this.TabMoved == AutoPostBackFlag.Off
					);
			}
		}
		#endregion
	}
}
