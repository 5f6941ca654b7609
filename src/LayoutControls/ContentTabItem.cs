#region Using directives
using System;
using System.Web.UI;
using System.Globalization;
using System.ComponentModel;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.LayoutControls;
using Infragistics.Web.UI.Framework;
#endregion 
namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// A tab page whose settings live in page state under short string keys or small integer slots;
	/// each property reads a default when nothing is stored.
	/// </summary>
	public class ContentTabItem : AJAXContentPane
	{
		#region Members
		/// <summary>
		/// Short keys keep the stored state small; each must stay unique among this item's keys,
		/// and changing one drops values already saved under the old key.
		/// </summary>
		private const string MarginLeadingID="ML";
		private const string MarginTrailingID="MT";
		private const string NextRowID="NR";
		private const string ImageUrlID="IU";
		private const string ImageAlignmentID="IAL";
		private const string ImageAltTextID="IAT";
		private const string EnableLoadOnDemandUrlID="LDU";
		private const string HoverImageUrlID="HIU";
		private const string SelectedImageUrlID="SIU";
		private const string DisabledImageUrlID="DIU";
		private const string ActiveImageUrlID="AIU";
		private const string TabToolTipID = "TTT";
		private TabItemCssClasses _tabCssClasses;
		/// <summary>
		/// Set from outside this file; nothing here reads or writes it.
		/// </summary>
		internal bool _isLast;
		#endregion //Members			
			
		#region Properties
		#region Protected
		protected override int PropCount
		{
			get
			{
				// Tells the base class how many integer-indexed slots to reserve; the highest slot
				// used here is 12, so the count must stay above any new index.
				return 13;
			}
		}
		#endregion //Protected
		#region Public

		#region Hidden

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool Visible
		{
			get {
				return base.Visible;
			}
			set {
				base.Visible = value;
			}
		}
		#endregion //Hidden
		#region overrides

		/// <summary>
		/// Gets or sets if the Tabtem is enabled
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override bool Enabled
		{
			get 
			{
                // Slot 8 is read with a default of true, so a tab is enabled until set otherwise.
                return this.GetValue(8, true);
			}
			set 
			{
                this.SetValue(8, value);
			}
		}
		/// <summary>
		/// Gets or sets whether the frame border is enabled the display the common framing.
		/// </summary>
		[DefaultValue(DefaultableBoolean.False)]
		[NotifyParentProperty(true)]
        [LocalizedDescription("LD_ContentPane_P_FrameBorder")]
		[LocalizedCategory("LC_Appearance")]
		public override DefaultableBoolean FrameBorder
		{
			// Stored as an int and cast back, so the default here must match the DefaultValue
			// attribute above or the designer will persist a value needlessly.
			get { return (DefaultableBoolean)this.GetValue(FrameBorderID, (int)DefaultableBoolean.False);
			}
			set { this.SetValue(FrameBorderID, value);}
		}
		/// <summary>
		/// Gets or sets the Tab ToolTip
		/// </summary>
		[NotifyParentProperty(true)]
		public override string ToolTip
		{
			// Kept under its own key rather than the base ToolTip storage, so the tab header text
			// and any base tooltip stay separate.
			get { return this.GetValue(TabToolTipID, string.Empty);
			}
			set { this.SetValue(TabToolTipID, value);}
		}
		#endregion //overrides
		#region Normal

		/// <summary>
		/// Gets or sets the CssClass property. The CssClass applies CSS to the Tab Item container.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		[LocalizedDescription("LD_ContentTabItem_P_CssClass")]
		[NotifyParentProperty(true)]
		public string CssClass
		{
			get
			{
				return base.CssClass;
			}
			set
			{
				base.CssClass = value;

			}
		}

		/// <summary>
		/// Gets or sets the String that represents the tab header.
		/// </summary>
		[DefaultValue("")]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ContentTabItem_P_Text")]
		[NotifyParentProperty(true)]
		public string Text
		{
			get 
			{
				// "<" is stored as "%3C" and turned back on read, so callers always see the text
				// they set; a literal "%3C" typed by the user also comes back as "<".
				string result = GetValue(6, string.Empty);
				result = result.Replace("%3C", "<");
				return result;
			}
			set 
			{
				// Null becomes empty so Replace below cannot throw and the getter's default and a
				// cleared value look the same.
				if (value == null)
					value = string.Empty;
				value = value.Replace("<", "%3C");
                this.SetValue(6, value);
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the tab is hidden.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_ContentTabItem_P_Hidden")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		public bool Hidden
		{
			get 
			{
                return this.GetValue(9, false);
			}
			set 
			{
                this.SetValue(9, value);
			}
		}
		
		/// <summary>
		/// Gets or sets whether the tab will display the close button.
		/// </summary>
		[DefaultValue(DefaultableBoolean.NotSet)]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ContentTabItem_P_EnableCloseButton")]
		public DefaultableBoolean EnableCloseButton
		{
			get { return (DefaultableBoolean)this.GetValue(11, (int)DefaultableBoolean.NotSet);
			}
			set { this.SetValue(11, (int)value);}
		}


		/// <summary>
		/// Gets or sets whether the tab automatically resizes to fit the width of its content.
		/// </summary>
		[DefaultValue(DefaultableBoolean.NotSet)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ContentTabItem_P_AutoSize")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AutoSize
		{
			get { return (DefaultableBoolean)this.GetValue(7, (int)DefaultableBoolean.NotSet);}
			set { this.SetValue(7, (int)value);}
		}
		
		/// <summary>
		/// Gets or sets the index of the tab relative to other visible tabs.
		/// </summary>
		[DefaultValue(-1)]
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ContentTabItem_P_VisibleIndex")]
		public int VisibleIndex
		{
			get 
			{
                return this.GetValue(10, -1);
			}
			set 
			{
                this.SetValue(10, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the size of the tab heading.
		/// </summary>
		[DefaultValue(typeof(Unit), "")]
		[LocalizedDescription("LD_ContentTabItem_P_TabSize")]
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		public Unit TabSize
		{
			get 
			{
				string tS = GetValue(5, string.Empty);
				
				// An empty stored string stands for Unit.Empty, since Unit.Parse needs a value to
				// parse.
				if (tS.Length == 0)
					return Unit.Empty;

				return Unit.Parse(tS, CultureInfo.InvariantCulture);
			}
			set
			{
				string stringValue = string.Empty;

				if (!value.IsEmpty)
				{
					// The value is truncated to a whole number, so 120.7px is stored as "120px";
					// zero, negatives and any type but pixel or percent store empty and read back
					// as Unit.Empty.
					int intValue = (int)value.Value;
				
					if (intValue > 0)
					{
						// Unit type comparisons need to use Equals and not ==.
						if (value.Type.Equals(UnitType.Pixel))
						{
							// Invariant culture keeps the stored text parseable by the getter
							// whatever the server culture.
							stringValue = string.Format(CultureInfo.InvariantCulture, "{0}px", intValue);
						}
						else if (value.Type.Equals(UnitType.Percentage))
						{
							stringValue = string.Format(CultureInfo.InvariantCulture, "{0}%", intValue);
						}
					}
				}

				this.SetValue(5, stringValue);
			}
		}
		
		/// <summary>
		/// Gets or sets the key that uniquely identifies the tab.
		/// </summary>
		[DefaultValue("")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ContentTabItem_P_Key")]
		public string Key
		{
			get 
			{
                return this.GetValue(12, string.Empty);
			}
			set 
			{

				// Null is stored as empty; markup, quote, ampersand and whitespace control
				// characters are refused because the key would otherwise need escaping wherever it
				// is written out.
				if (value == null)
					value = string.Empty;

				else if (value.IndexOfAny(new char[] {'<','>', '\'', '"', '&', '\n', '\t', '\r'}) >= 0)
				{
					string message = SR.GetString("LS_ContentTabItem_KeyException");
					// Falls back to a built-in message when the resource is missing so the
					// exception never has empty text.
					if (message == null || message.Length == 0)
						message = "Amper sign, new line, tab, greater, less and quote characters are not supported by the Key property";

					throw new Exception(message);
				}
                this.SetValue(12, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the margin to the leading image, if used.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ContentTabItem_P_MarginLeading")]
		[DefaultValue(typeof(Unit), "")]
		[LocalizedCategory("LC_Appearance")]
		public Unit MarginLeading
		{
			get 
			{
				return Framework.ControlObject.ConvertToUnit(GetValue(MarginLeadingID, string.Empty), Unit.Empty, true);
			}
			set
			{
				// Only pixel margins are kept; an empty or non-pixel unit such as 5% clears the
				// stored value and reads back as Unit.Empty.
				this.SetValue(MarginLeadingID, value.IsEmpty || !value.Type.Equals(UnitType.Pixel) ? string.Empty : value.ToString(CultureInfo.InvariantCulture));
			}
		}
		
		/// <summary>
		/// Gets or sets the margin to the trailing image, if used.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ContentTabItem_P_MarginTrailing")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(typeof(Unit), "")]
		public Unit MarginTrailing
		{
			get 
			{
				return Framework.ControlObject.ConvertToUnit(GetValue(MarginTrailingID, string.Empty), Unit.Empty, true);
			}
			set
			{
				this.SetValue(MarginTrailingID, value.IsEmpty || !value.Type.Equals(UnitType.Pixel) ? string.Empty : value.ToString(CultureInfo.InvariantCulture));
			}
		}
		/// <summary>
		/// Gets or sets if the Tab will begin a new row.
		/// </summary>
		[LocalizedDescription("LD_ContentTabItem_P_NextRow")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedCategory("LC_Appearance")]
		public bool NextRow
		{
			get { return GetValue(NextRowID, false);
			}
			set { this.SetValue(NextRowID, value);}
		}
		
		/// <summary>
		/// Gets or sets the alignment of the tab header image.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ContentTabItem_P_ImageAlignment")]
		[NotifyParentProperty(true)]
		[DefaultValue(TabImageAlignment.Leading)]
		public TabImageAlignment ImageAlignment
		{
			get 
			{
                // Stored as an int; Leading is both the default and what an unset slot reads as.
                return (TabImageAlignment)this.GetValue(ImageAlignmentID, (int)TabImageAlignment.Leading);
			}
			set 
			{
                this.SetValue(ImageAlignmentID, (int)value);
			}
		}
		
		/// <summary>
		/// Gets or sets the String that represents the tab header image's alternate text.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ContentTabItem_P_ImageAltText")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ImageAltText
		{
			get { return GetValue(ImageAltTextID, string.Empty);
			}
			set { this.SetValue(ImageAltTextID, value);}
		}
		
		/// <summary>
		/// Gets or sets the URL for the source of the tab header image.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ContentTabItem_P_ImageUrl")]
		[UrlProperty]
		[Editor("Infragistics.Web.UI.Design.CollectionObjectUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ImageUrl
		{
			get { return GetValue(ImageUrlID, string.Empty);
			}
			set { this.SetValue(ImageUrlID, value);}
		}
		
		/// <summary>
		/// Gets or sets the URL for the tab headers image if the cursor is the over the header. 
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ContentTabItem_P_HoverImageUrl")]
		[UrlProperty]
		[Editor("Infragistics.Web.UI.Design.CollectionObjectUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string HoverImageUrl
		{
			get { return GetValue(HoverImageUrlID, string.Empty);
			}
			set { this.SetValue(HoverImageUrlID, value);}
		}
		
		/// <summary>
		/// Gets or sets the URL for the tab header's image if it is selected.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ContentTabItem_P_SelectedImageUrl")]
		[UrlProperty]
		[Editor("Infragistics.Web.UI.Design.CollectionObjectUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string SelectedImageUrl
		{
			get { return GetValue(SelectedImageUrlID, string.Empty);
			}
			set { this.SetValue(SelectedImageUrlID, value);}
		}
		
		/// <summary>
		/// Gets or sets  the URL for the tab header image if the tab is disabled.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[UrlProperty]
		[Editor("Infragistics.Web.UI.Design.CollectionObjectUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[LocalizedDescription("LD_ContentTabItem_P_DisabledImageUrl")]
		[NotifyParentProperty(true)]
		public string DisabledImageUrl
		{
			get { return GetValue(DisabledImageUrlID, string.Empty);
			}
			set { this.SetValue(DisabledImageUrlID, value);}
		}


		/// <summary>
		/// Gets or sets  the URL for the tab header image when the tab is active.
		/// ActiveItemIndex is equal to the VisibleIndex.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		[UrlProperty]
		[Editor("Infragistics.Web.UI.Design.CollectionObjectUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_ContentTabItem_P_ActiveImageUrl")]
		[NotifyParentProperty(true)]
		public string ActiveImageUrl
		{
			get { return GetValue(ActiveImageUrlID, string.Empty);
			}
			set { this.SetValue(ActiveImageUrlID, value);}
		}
		
		
		/// <summary>
		/// Gets or sets wheter the content of TargetUrl would be loaded on demand.
		/// The tab must explicitly be enabled for load-on-demand or the control enables it by default.
		/// </summary>
		[DefaultValue(DefaultableBoolean.NotSet)]
		[LocalizedDescription("LD_ContentTabItem_P_EnableLoadOnDemandUrl")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		public DefaultableBoolean EnableLoadOnDemandUrl
		{
			// NotSet leaves the choice to the owning control; only True or False on the tab
			// override it.
			get { return (DefaultableBoolean)this.GetValue(EnableLoadOnDemandUrlID, (int)DefaultableBoolean.NotSet); }
			set {this.SetValue(	EnableLoadOnDemandUrlID, (int)value); }
		}
		
		/// <summary>
		/// Gets the Tab Item CSS Classes.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_ContentTabItem_P_TabCssClasses")]
		[LocalizedCategory("LC_Appearance")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TabItemCssClasses TabCssClasses
		{
			get
			{
				// Created lazily so untouched tabs carry no class holder and
				// ShouldSerializeTabCssClasses stays false.
				if (this._tabCssClasses == null)
				{
					this._tabCssClasses = new TabItemCssClasses(this, null);
				}
				return this._tabCssClasses;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTabCssClasses()
		{
			// Designer convention: only persist the inner property when it exists and holds a
			// value.
			return (this._tabCssClasses != null && !this._tabCssClasses.IsEmpty);
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetTabCssClasses()
		{
			// Skips creating the holder just to reset it when nothing was set.
			if (this.ShouldSerializeTabCssClasses())
			{
				this.TabCssClasses.Reset();
			}
		}

		#endregion //Normal
		#endregion //Public
		#endregion // Properties
		#region Methods
		
		/// <summary>
		/// Let helper objects read and write this item's state by key; missing keys read as empty.
		/// </summary>
		internal string GetSubValue(string id)
		{
			return base.GetValue(id, string.Empty);
		}
		internal void SetSubValue(string id, string val)
		{
			base.SetValue(id, val);
		}

		protected override void LoadViewState(object state)
		{
			// Captured before state loads so a UserControlUrl change made by restored state can be
			// detected.
			string before = this.UserControlUrl;
			base.LoadViewState(state);
			// Compared case-insensitively, so a URL differing only in case does not reload the
			// content; content already modified is left alone.
			if (this._isContentModified || before.ToLowerInvariant().Equals(this.UserControlUrl.ToLowerInvariant()))
				return;
			WebTab tab = this.ControlMain as WebTab;
			if (tab == null)
				return;
			// The owner instantiates only the item named here; it is cleared afterward so later
			// calls cover all items again.
			tab._itemToInstantiate = this;
			tab.InstantiateTemplates();
			tab._itemToInstantiate = null;
		}
		#endregion //Methods
	}
}
