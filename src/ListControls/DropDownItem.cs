using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Defines a ListItem for the <see cref="Infragistics.Web.UI.ListControls.WebDropDown"/> control.
	/// </summary>	
	public class DropDownItem : ListItem, INamingContainer, ICloneable
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownItem"/> class.
		/// </summary>
		public DropDownItem() { }
		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownItem"/> class.
		/// </summary>
		/// <param name="text">Gets or sets the text for this item.</param>
		public DropDownItem(string text) { Text = text; }
		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownItem"/> class.
		/// </summary>
		/// <param name="text">Gets or sets the text for this item.</param>
		/// <param name="value">Gets or sets the value for this item.</param>
		public DropDownItem(string text, string value) { Text = text; Value = value; }
		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownItem"/> class.
		/// </summary>
		/// <param name="text">Gets or sets the text for this item.</param>
		/// <param name="value">Gets or sets the value for this item.</param>        
		/// <param name="navigateUrl">The file or url to link to.</param>        		
		public DropDownItem(string text, string value, string navigateUrl) { Text = text; Value = value; NavigateUrl = navigateUrl; }
		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownItem"/> class.
		/// </summary>
		/// <param name="text">Gets or sets the text for this item.</param>
		/// <param name="value">Gets or sets the value for this item.</param>        
		/// <param name="navigateUrl">The file or url to link to.</param>        		
		/// <param name="tooltip">Gets or sets the text for the tooltip for this item.</param>
		public DropDownItem(string text, string value, string navigateUrl, string tooltip) { Text = text; Value = value; NavigateUrl = navigateUrl; ToolTip = tooltip; }
		#endregion //Constructor

		#region Private Static Members
		/// <summary>
		/// String keys for the style-class slots, kept apart from the numbered slots 0 to 10
		/// counted by PropCount.
		/// </summary>
		private const string CssClassID                 = "DDI1";
        private const string ActiveCssClassID           = "DDI2";
        private const string HoverCssClassID            = "DDI3";
        private const string SelectedCssClassID         = "DDI4";
        private const string DisabledCssClassID         = "DDI5";		
		#endregion //Private Static Members

		#region Public Properties

		/// <summary>
		/// Gets or sets the text for this item.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_P_ItemText")]
		public string Text { get { return GetValue(5, string.Empty); } set { SetValue(5, value); } }
		/// <summary>
		/// Gets or sets the value for this item.
		/// </summary>
		[LocalizedDescription("LD_P_ItemValue")]
		public string Value { get { return GetValue(6, string.Empty); } set { SetValue(6, value); } }
		/// <summary>
		/// Gets or sets whether or not the item is disabled.
		/// </summary>
		[LocalizedDescription("LD_P_ItemDisabled")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Disabled { get { return GetValue(8, false); } set { SetValue(8, value); } }
		/// <summary>
		/// Gets or sets whether or not the item is enabled.
		/// </summary>
		[LocalizedDescription("LD_P_ItemEnabled")]
		public bool Enabled { get { return !Disabled; } set { Disabled = !value; } }
		/// <summary>
		/// Gets or sets whether or not the item is selected.
		/// </summary>
		[LocalizedDescription("LD_P_ItemSelected")]
		public bool Selected { get { return GetValue(7, false); } set { SetValue(7, value); } }
		/// <summary>
		/// Gets or sets whether or not the item is activated.
		/// </summary>
		[LocalizedDescription("LD_P_ItemActivated")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Activated { get { return GetValue(9, false); } }
		/// <summary>
		/// Gets or sets whether or not the item is custom.
		/// </summary>
		[LocalizedDescription("LD_P_ItemIsCustom")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsCustom { get { return GetValue(10, false); } set { SetValue(10, value); } }
		/// <summary>
		/// Gets the items index in the DropDownItemCollection object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_P_ItemIndex")]
		[Browsable(false)]
		public int Index { get {  DropDownItemCollection col = Owner as DropDownItemCollection; if ( col != null ) return col.IndexOf(this); else return -1; } }

		/// <summary>
		/// The address is the item's position in its collection, for example "3" for the fourth
		/// item, or "-1" when the item has no DropDownItemCollection owner.
		/// </summary>
		[LocalizedDescription("LD_P_ItemFullAddress")]
		protected internal override string FullAddress { get { return Index.ToString(System.Globalization.CultureInfo.InstalledUICulture); } }		
		#endregion //Public Properties

		#region Navigation Properties
		/// <summary>
		/// The file or url to link to.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_NavigateUrl")]
		[DefaultValue("")]
		public string NavigateUrl { get { return GetValue(2, string.Empty); } set { SetValue(2, value); } }
		#endregion //Navigation Properties

        #region Server Serialization Methods

        internal void LoadCallbackProps(Dictionary<string, object> list)
        {
            this.LoadClientPropsTransactionList(list);
        }
        /// <summary>
        /// Each CSS class is written to the client only when it is non-empty, so unset classes add
        /// nothing to the client state.
        /// </summary>
        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();

            // These are client-only properties and are not sent back as part of the server
            // property list.
            if(!string.IsNullOrEmpty(CssClass))
                WriteClientOnlyProperty("cssClass", CssClass);
            if (!string.IsNullOrEmpty(ActiveCssClass))
                WriteClientOnlyProperty("activeCssClass", ActiveCssClass);
            if (!string.IsNullOrEmpty(DisabledCssClass))
                WriteClientOnlyProperty("disabledCssClass", DisabledCssClass);
            if (!string.IsNullOrEmpty(SelectedCssClass))
                WriteClientOnlyProperty("selectedCssClass", SelectedCssClass);
            if (!string.IsNullOrEmpty(HoverCssClass))
                WriteClientOnlyProperty("hoverCssClass", HoverCssClass);
        }
        /// <summary>
        /// Covers the numbered slots up to 10 (Text 5, Value 6, Selected 7, Disabled 8, Activated
        /// 9, IsCustom 10), so the count is 11.
        /// </summary>
        protected override int PropCount
        {
            get
            {
                return 11;
            }
        }

        #endregion

        #region Props
        /// <summary>
        /// Gets or sets the CSS class used to display the item.
        /// </summary>
        [LocalizedDescription("LD_P_CssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        public string CssClass { get { return GetValue(CssClassID, string.Empty); } set { SetValue(CssClassID, value); } }
        /// <summary>
        /// Gets or sets the CSS class to use for the activate element.
        /// </summary>
        [LocalizedDescription("LD_P_ActiveCssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        public string ActiveCssClass { get { return GetValue(ActiveCssClassID, string.Empty); } set { SetValue(ActiveCssClassID, value); } }
        /// <summary>
        /// Gets or sets the CSS class to use for the hover state of an element.
        /// </summary>
        [LocalizedDescription("LD_P_HoverCssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        public string HoverCssClass { get { return GetValue(HoverCssClassID, string.Empty); } set { SetValue(HoverCssClassID, value); } }
        /// <summary>
        /// Gets or sets the CSS Class to use for the selected state of an element.
        /// </summary>
        [LocalizedDescription("LD_P_SelectedCssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        public string SelectedCssClass { get { return GetValue(SelectedCssClassID, string.Empty); } set { SetValue(SelectedCssClassID, value); } }
        /// <summary>
        /// Gets or sets the CSS Class to use for the disabled state of an element.
        /// </summary>
        [LocalizedDescription("LD_P_DisabledCssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        public string DisabledCssClass { get { return GetValue(DisabledCssClassID, string.Empty); } set { SetValue(DisabledCssClassID, value); } }
        #endregion

        /// <summary>
        /// Gets a string representation of this item.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Text never returns null from its getter, so an unset item gives an empty string
            // here, not the resource text.
            if (this.Text != null)
            {
                return this.Text;
            }

            return SR.GetString("DropDownItemText");
        }
    }
}
