using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using System.Drawing.Design;
using System.Web.UI.Design;
using Infragistics.Web.UI.Framework.Persistence;

[assembly: WebResource(Infragistics.Web.UI.LayoutControls.TabAssemblyRef.TabFolder + "." + Infragistics.Web.UI.LayoutControls.TabAssemblyRef.TabBehavior, "text/javascript")]

namespace Infragistics.Web.UI.LayoutControls
{
	#region TabAssemblyRef Class

	/// <summary>
	/// Names for the tab's script resource, with a separate resource name for the release build of
	/// the script.
	/// </summary>
	internal class TabAssemblyRef
	{
		internal const string TabTypeName = "Infragistics.Web.UI.WebTab";

		internal const string TabBehavior = "igTab.js";
		internal const string TabFolder = "Infragistics.Web.UI.LayoutControls.WebTab.js";
		internal const string TabFolder_release = "Infragistics.Web.UI.LayoutControls.WebTab.js_obf";
	}

	#endregion // TabAssemblyRef Class

	#region TabSelectedIndexChangedEventArgs Class

	/// <summary>
	/// Object passed to <see cref="WebTab.TabSelectionChanged"/> event handler.
	/// </summary>
	/// <remarks>
	/// See <see cref="WebTab.TabSelectionChanged"/>
	/// </remarks>
	public class TabSelectedIndexChangedEventArgs : EventArgs
    {
		private int _oldIndex;
		private int _newIndex;

		/// <summary>
		/// Indexes are stored as given; no range check is made here.
		/// </summary>
		internal TabSelectedIndexChangedEventArgs(int oldIndex, int newIndex)
        {
			_oldIndex = oldIndex;
			_newIndex = newIndex;
        }

		/// <summary>
		/// Current selected tab index.
		/// </summary>
		public int OldIndex
        {
			get { return _oldIndex; }
        }

		/// <summary>
		/// New selected tab index.
		/// </summary>
		public int NewIndex
        {
			get { return _newIndex; }
        }
    }

	#endregion // TabSelectedIndexChangedEventArgs Class

	#region TabItemEventArgs Class

	/// <summary>
	/// Object passed to WebTab events, which want to expose the WebTab item, for which event is fired.
	/// </summary>
	/// <remarks>
	/// See <see cref="WebTab.TabClosing"/>
	/// </remarks>
	public class TabItemEventArgs: EventArgs
    {
		private ContentTabItem _tabItem;

		internal TabItemEventArgs(ContentTabItem tabItem)
		{
			_tabItem = tabItem;
		}

		/// <summary>
		/// Gets the tab item for which an event has been raised.
		/// </summary>
		public ContentTabItem TabItem
        {
			get { return _tabItem; }
        }
    }

	#endregion // TabItemEventArgs Class

    #region AddNewButton Class

    /// <summary>
    /// Encapsulates setting for the 'Add new tab' tab strip item.
    /// </summary>
    public class TabAddNewItem
    {
        #region Constants

        /// <summary>
        /// Upper bound used by AnimationDuration's setter when clamping.
        /// </summary>
        private const int MaxAnimationDuration = 1500;
        /// <summary>
        /// Each key is "ANT" plus an index from 0 to 10; Reset and IsEmpty rebuild the keys as
        /// "ANT" + i, so the numbering must stay contiguous and match NumberOfProps.
        /// </summary>
        const string EnabledID          = "ANT0";
        const string AnimationDurationID= "ANT1";
        const string ImageUrlID         = "ANT2";
        const string HoverImageUrlID    = "ANT3";
        const string TextID             = "ANT4";
        const string ImageAltTextID     = "ANT5";
        const string ToolTipID          = "ANT6";
        const string TextForNewTabID    = "ANT7";
        const string EnableTextEditingOnAddID       = "ANT8";
        const string EnableTextEditingOnDoubleClickID = "ANT9";
        const string EnableSelectID     = "ANT10";

        /// <summary>
        /// Must equal the number of "ANT" keys above, or Reset and IsEmpty skip or invent
        /// properties.
        /// </summary>
        const int NumberOfProps = 11;

        #endregion //Constants

        #region Member variables

        /// <summary>
        /// All values live in the owner's sub-value store; with no owner, reads return defaults and
        /// writes are dropped.
        /// </summary>
        private WebTab _owner;
        private TabAddNewItemCssClasses _cssClasses;
        private string _textForNewTab;
        #endregion //Member variables

        #region Constructor
        internal TabAddNewItem( WebTab owner )
        {
            this._owner = owner;
        }
        #endregion //Constructor

        #region Methods

        #region ToString
        /// <summary>
        /// Happens automatically.
        /// </summary>
        /// <returns>An custom string representation of the structure.</returns>
        public override string ToString( )
        {
            if ( this.IsEmpty )
                return string.Empty;

            string s = SR.GetString( "LD_HasData" );
            // Falls back to a fixed English string when the resource is missing or empty.
            return ( s != null && s.Length > 0 ) ? s : "(Has Data)";
        }
        #endregion //ToString
 
        #region GetValue

        internal string GetValue( string id )
		{
			if ( this._owner == null )
				return string.Empty;

			return this._owner.GetSubValue( id, string.Empty );
		}

		internal string GetValue( string id, string def )
		{
			if ( this._owner == null )
				return def;

			return this._owner.GetSubValue( id, def );
		}
		#endregion //GetValue

		#region SetValue
		internal void SetValue( string id, string val )
		{
			if ( this._owner == null )
				return;

			this._owner.SetSubValue( id, val );
		}
		#endregion //SetValue

        #region GetAltText

        internal string GetAltText()
        {
            string s = this.ImageAltText;

            // "[Default]" is a marker meaning no alt text was set, so the localized default is
            // used instead.
            if (!s.Equals("[Default]"))
                return s;

            s = SR.GetString("LD_TabAddNewItem_AltText");

            return (s != null && s.Length > 0) ? s : "Add tab";
        }
        #endregion //GetAltText

        #region Reset

        /// <summary>
        /// Resets the fields to their default values.
        /// </summary>
        public void Reset()
        {
            if ( this._owner == null ) return;

            // Index 5 (alt text) and index 7 (text for new tab) have non-empty defaults, so they
            // are reset through their own rules instead of being cleared to an empty string.
            for (int i = 0; i < NumberOfProps; i++)
            {
                if (i == 5)
                {
                    if (!this.ImageAltText.Equals("[Default]"))
                        this.ImageAltText = "[Default]";
                }
                else if (i == 7)
                {
                    this.ResetTextForNewTab();
                }
                else
                {
                    // Writes only when a value is present, so resetting an empty item does not
                    // mark state dirty.
                    if (this.GetValue("ANT" + i).Length > 0)
                        this.SetValue("ANT" + i, string.Empty);
                }
            }

            this.ResetCssClasses();
        }
        #endregion //Reset
        
        #endregion //Methods

        #region Properties

        #region IsEmpty

        /// <summary>
        /// Gets a value that indicates whether the AddNewButton is blank.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is used for performance reasons when determining whether serialization is necessary.</p>
        /// </remarks>
        /// <seealso cref="Reset"/>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool IsEmpty
        {
            get
            {
                if ( this._owner == null )
                    return true;

                // Mirrors Reset: an item is empty when every key holds its default, including the
                // two special defaults at 5 and 7.
                for ( int i = 0; i < NumberOfProps; ++i )
                {
                    if (i == 5)
                    {
                        if (!this.ImageAltText.Equals("[Default]"))
                            return false;
                    }
                    else if (i == 7)
                    {
                        if (this.ShouldSerializeTextForNewTab())
                            return false;
                    }
                    else
                    {
                        if ( this.GetValue( "ANT" + i ).Length > 0 )
                            return false;
                    }
                }

                if (this.ShouldSerializeCssClasses())
                    return false;

                return true;
            }
        }
        #endregion //IsEmpty
        
        #region Enabled

        /// <summary>
        /// Gets or sets whether an additional tab item is rendered at the end of the tab strip allowing the end user to add new tab items at run-time.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        [LocalizedDescription("LD_TabAddNewItem_P_Enabled")]
        public bool Enabled
        {
            // Flags are stored as "1" for true and an empty string for false, so an unset key
            // reads as false.
            get { return GetValue(EnabledID).Length > 0; }
            set { SetValue(EnabledID, value ? "1" : string.Empty); }
        }

        #endregion //Enabled

        #region ImageUrl

        /// <summary>
        /// Gets or sets the URL of the image to display for the add new button.
        /// </summary>
        [Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [UrlProperty()]
        [LocalizedDescription("LD_TabAddNewItem_P_ImageUrl")]
        public string ImageUrl
        {
            get { return GetValue(ImageUrlID); }
            set { SetValue(ImageUrlID, value); }
        }

        #endregion //ImageUrl

        #region HoverImageUrl

        /// <summary>
        /// Gets or sets the image URL of the image to display for the add new button on hover.
        /// </summary>
        [Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        [UrlProperty()]
        [DefaultValue("")]
        [LocalizedDescription("LD_TabAddNewItem_P_HoverImageUrl")]
        public string HoverImageUrl
        {
            get { return GetValue(HoverImageUrlID); }
            set { SetValue(HoverImageUrlID, value); }
        }

        #endregion //HoverImageUrl

        #region ImageAltText

        /// <summary>
        /// Gets or sets the alternative text for the add new button image.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("[Default]")]
        [LocalizedDescription("LD_TabAddNewItem_P_ImageAltText")]
        public string ImageAltText
        {
            get
            {
                return GetValue(ImageAltTextID, "[Default]");
            }
            set { SetValue(ImageAltTextID, value); }
        }

        #endregion //ImageAltText

        #region Text

        /// <summary>
        /// Gets or sets the text that will be rendered for the add new button.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_TabAddNewItem_P_Text")]
        public string Text
        {
            get { return GetValue(TextID); }
            set { SetValue(TextID, value); }
        }

        #endregion //Text

        #region ToolTip

        /// <summary>
        /// Gets or sets the tool tip that will be displayed on mouseover of the 'add new tab' button.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_TabAddNewItem_P_ToolTip")]
        public string ToolTip
        {
            get { return GetValue(ToolTipID); }
            set { SetValue(ToolTipID, value); }
        }

        #endregion //ToolTip

        #region TextForNewTab

        /// <summary>
        /// Gets or sets the value that will be supplied as tab item's Text when a new tab item is added.
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_TabAddNewItem_P_TextForNewTab")]
        public string TextForNewTab
        {
            // When nothing is stored, the localized default is returned, so
            // ShouldSerializeTextForNewTab is false until a different value is set.
            get { return GetValue(TextForNewTabID, this.DefaultTextForNewTab); }
            set { SetValue(TextForNewTabID, value); }
        }

        /// <summary>
        /// Determines whether to serialize the TextForNewTab.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeTextForNewTab()
        {
            return !this.TextForNewTab.Equals(this.DefaultTextForNewTab);
        }

        /// <summary>
        /// Resets the TextForNewTab property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetTextForNewTab()
        {
            if (this.ShouldSerializeTextForNewTab())
                this.SetValue(TextForNewTabID, null);
        }

        private string DefaultTextForNewTab
        {
            get
            {
                // The localized default is looked up once per instance and cached.
                if (this._textForNewTab == null)
                {
                    string s = SR.GetString("LD_TabAddNewItem_TextForNewTab");
                    this._textForNewTab = (s == null || s.Length == 0) ? "New Tab" : s;
                }

                return this._textForNewTab;
            }
        }
        #endregion //TextForNewTab
        
        #region AnimationDuration

        /// <summary>
        /// Gets or sets the animation duration for inserting a new tab item.
        /// </summary>
        /// <remarks>
        /// <p class="body">The default value is 0 which results in instant insertion of the new tab. 
        /// The property accepts values between 0 and 1500 which is the maximum animation duration. Values out of this range are clamped to it.
        /// </p>
        /// </remarks>
        [NotifyParentProperty(true)]
        [DefaultValue(0)]
        [LocalizedDescription("LD_TabAddNewItem_P_AnimationDuration")]
        public int AnimationDuration
        {
            get
            {
                string val = GetValue(AnimationDurationID);

                // Stored values come only from the setter, which writes an invariant-culture
                // integer, or an empty string for 0.
                if (val.Length > 0)
                    return int.Parse(val, System.Globalization.CultureInfo.InvariantCulture);

                return 0;
            }
            set
            {
                string val = string.Empty;
 
                // Out-of-range values are clamped, not rejected: -5 becomes 0, 2000 becomes 1500.
                if (value < 0)
                    value = 0;
                if (value > MaxAnimationDuration)
                    value = MaxAnimationDuration;

                // Zero, the default, is stored as an empty string so it reads as empty for IsEmpty
                // and Reset.
                if (value != 0)
                    val = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                SetValue(AnimationDurationID, val);
            }
        }

        #endregion //AnimationDuration

        #region EnableTextEditingOnAdd

        /// <summary>
        /// Gets or sets whether the tab title will enter edit mode on tab add by the UI of the control.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        [LocalizedDescription("LD_TabAddNewItem_P_EnableTextEditingOnAdd")]
        public bool EnableTextEditingOnAdd
        {
            get { return GetValue(EnableTextEditingOnAddID).Length > 0; }
            set { SetValue(EnableTextEditingOnAddID, value ? "1" : string.Empty); }
        }

        #endregion //EnableTextEditingOnAdd

        #region EnableTextEditingOnDoubleClick

        /// <summary>
        /// Gets or sets whether the tab title will enter edit mode when tab header area is double clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        [LocalizedDescription("LD_TabAddNewItem_P_EnableTextEditingOnDoubleClick")]
        public bool EnableTextEditingOnDoubleClick
        {
            get { return GetValue(EnableTextEditingOnDoubleClickID).Length > 0; }
            set { SetValue(EnableTextEditingOnDoubleClickID, value ? "1" : string.Empty); }
        }

        #endregion //EnableTextEditingOnDoubleClick

        #region EnableSelect

        /// <summary>
        /// Gets or sets whether the tab item will be selected after it is added.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        [LocalizedDescription("LD_TabAddNewItem_P_EnableSelect")]
        public bool EnableSelect
        {
            // Stored inverted, so the default true is kept as an empty string: "1" means selection
            // is off.
            get { return GetValue(EnableSelectID).Length == 0; }
            set { SetValue(EnableSelectID, value ? string.Empty : "1"); }
        }

        #endregion //EnableSelect
        
        #region CssClasses
        /// <summary>
        /// Properties used to style the 'add new' tab strip item in different states.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_WebTab_P_CssClasses")]
        public TabAddNewItemCssClasses CssClasses
        {
            get
            {
                if (_cssClasses == null)
                {
                    // The class settings share the owner's store under the "AN" prefix rather than
                    // holding their own values.
                    _cssClasses = new TabAddNewItemCssClasses(this._owner, "AN");
                }

                return _cssClasses;
            }
        }
        #region ShouldSerializeCssClasses
        /// <summary>
        /// Decides whether the CssClasses property should be serialized
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCssClasses()
        {
            // Reads the field so the check never creates the CSS classes object.
            return this._cssClasses != null && !this._cssClasses.IsEmpty;
        }
        #endregion

        #region ResetCssClasses
        /// <summary>
        /// Resets the CssClasses cached object
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCssClasses()
        {
            if (this.ShouldSerializeCssClasses())
                this.CssClasses.Reset();
        }
        #endregion
        #endregion //CssClasses
        
        #endregion //Properties
    }

    #endregion //AddNewButton Class
}
