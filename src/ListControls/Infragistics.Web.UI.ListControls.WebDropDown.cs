using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Security.Permissions;
using System.Drawing.Design;
using System.Drawing;
using System.Web.Script.Serialization;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.ListControls
{
    #region WebDropDown
    /// <summary>
    /// Drop-down list control with filtering, paging, load on demand and multiple selection.
    /// </summary>
    [LicenseProviderAttribute(typeof(UltraLicenseProvider))]
    [ValidationProperty("CurrentValue")]
    [DefaultEvent("SelectionChanged")]
    [PersistChildren(false)]
    [Designer("Infragistics.Web.UI.Design.DropDownDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [ToolboxData("<{0}:WebDropDown runat=\"server\" Width=\"200px\"></{0}:WebDropDown>")]
    [ToolboxBitmap(typeof(WebDropDown), "WebDropDown.png")]
    [UltraLicense("WebDropDown")]
    [ParseChildren(true)]
    public class WebDropDown : ListControl, ISupportClientRendering
    {
        #region Private variables
        private DropDownItem _selectedItem;
        private DropDownItemCollection _items;
        private DropDownCaptionArea _headerTemplate;
        private DropDownCaptionArea _footerTemplate;
        private DropDownCaptionArea _loadingMessageTemplate;
        private PagerSettings _pagerSettings;
        private string cachedSelectedValue;
        private DropDownAutoPostBackFlags _autoPostBackFlags;
        private DisabledImageButton _dropDownButton;
        private DropDownValueDisplay _dropDownValueDisplay;
        private DropDownDisplayMode _displayMode;
        private bool _isUserSet = false;
        private bool _isSelectedValueUserSet = false;
        private bool _isLoadOnDemand = false;
        private bool _isPagingRequest = false;
        private bool _isAutoFilterOnServer = false;
        private List<int> _selectedBeforeLoD = null;
        private bool _isGridEditor = false;
        private ITemplate _clientRenderingTemplate = null;
        private TemplateContainer _clientRenderingTemplateContainer = null;
        private bool _keepCustomValue = false;
        private bool _callbackCreatedProcessed = false;
        private object[] _controlState;
        private string _displayTextFieldKey = "dd_displayTextField";
        private string _displayValueFieldKey = "dd_displayValueField";
        private string _rightToLeftSupport = "dd_rightToLeft";
        private string _showDropDownButton = "dd_showDropDownButton";
        private string _lastPageIndex = "dd_lastPageIndex";
        internal string _dataSourceID = string.Empty;
        #endregion //Private variables

        #region Constants
        internal const string MultiSelectDelimiter = ",";
        internal const string QueryType = "startsWith";
        internal const int ResultSize = 0;
        internal const int DropDownContainerMaxHeightDEF = 0;
        internal const string DefaultValue = null;
        internal const string DefaultNullText = "";
        internal const int DefaultOffsetX = 0;
        internal const int DefaultOffsetY = 0;
        internal const int DefaultPageSize = 20;
        internal const int ContainerWidth = 0;
        internal const int ContainerHeight = 200;
        internal const int DefaultSelectedItemIndex = -1;
        internal const string DefaultSelectedValue = "";
        internal const string OLDEXPRESSION = "DD_OLDEXPR";
        internal const string DropDownButtonImageUrl = "igdd_DropDownButton.png";
        internal const string DropDownButtonHoverImageUrl = "igdd_DropDownButtonHover.png";
        internal const string DropDownButtonPressedImageUrl = "igdd_DropDownButtonPressed.png";
        internal const string DropDownButtonDisabledImageUrl = "igdd_DropDownButtonDisabled.png";
        internal const string ServerEvent_ValueChanged = "ValueChanged";
        internal const string ServerEvent_SelectionChanged = "SelectionChanged";
        internal const string ServerEvent_ItemsRequested = "ItemsRequested";
        internal const string ServerEvent_ItemBound = "ItemBound";
        internal const string ServerEvent_ItemAdded = "ItemAdded";
        internal const string ServerEvent_ItemRemoved = "ItemRemoved";
        internal const string ServerEvent_ItemInserted = "ItemInserted";
        #endregion //Constants

        #region Constructor
        /// <summary>
        /// Creates a new instance of the WebDropDown
        /// </summary>
        public WebDropDown() : base()
        {
            _headerTemplate = new DropDownCaptionArea();
            _footerTemplate = new DropDownCaptionArea();
            _loadingMessageTemplate = new DropDownCaptionArea();
        }
        #endregion // Constructor

        #region RunBot Extensibility
        #region CreateRunBot (override)

        /// <summary>
        ///   ¡¡ DO NOT USE !! - for internal purposes only
        /// </summary>
        protected override RunBot CreateRunBot()
        {
            return new DropDownBot(this);
        }
        #endregion //CreateRunBot

        #endregion //RunBot Extensibility

        #region Public Members
        #region Grid Specific
        protected internal bool IsGridEditor
        {
            get { return _isGridEditor; }
            set { _isGridEditor = value; }
        }

        public override string DataSourceID
        {
            get
            {
                // In the designer, the local copy is shown, so that a grid editor's ID stays
                // visible there.
                if ((this.RunBot != null && this.RunBot.DesignMode) && !string.IsNullOrEmpty(_dataSourceID))
                {
                    return _dataSourceID;
                }
                else
                {
                    return base.DataSourceID;
                }
            }
            set
            {
                // A grid editor stores the ID only in the local copy, so that the base control
                // does not bind on its own. SetDataSourceId and OnPreRender pass it on to the base
                // control later.
                if (_isGridEditor == false)
                    base.DataSourceID = value;
                _dataSourceID = value;
            }
        }

        internal void SetDataSourceId(string id)
        {
            if (this._isGridEditor && base.DataSourceID != id)
                base.DataSourceID = id;
        }
        #endregion // Grid Specific

        #region Value Display
        protected DropDownValueDisplay ValueDisplay { get { return _dropDownValueDisplay; } }
        #endregion // Value Display

        #region Button
        /// <summary>
        /// Used for serialization
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags()
        {
            return (null != _autoPostBackFlags && !_autoPostBackFlags.IsEmpty);
        }
        #endregion //Button

        /// <summary>
        /// Returns the autopostback flags
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_DD_P_AutoPostBackFlags")]
        [NotifyParentProperty(true)]
        public DropDownAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                if (_autoPostBackFlags == null)
                {
                    // The flags start tracking view state right away if this control is already
                    // tracking, so changes made later are saved.
                    _autoPostBackFlags = new DropDownAutoPostBackFlags(this.IsTrackingViewState);
                }
                return _autoPostBackFlags;
            }
        }

        /// <summary>
        /// Determines whether or not the right-to-left layout should be enabled.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("LD_DD_P_EnableRightToLeftSupport")]
        public bool EnableRightToLeftSupport
        {
            get { return this.RunBot.GetValue(_rightToLeftSupport, false); }
            set { this.RunBot.SetValue(_rightToLeftSupport, value); }
        }

        /// <summary>
        /// Returns the dropdown button that is rendered in the Combo display mode.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_DD_P_DropDownButton")]
        public DisabledImageButton Button
        {
            get
            {
                if (_dropDownButton == null)
                {
                    // The button is created on first access, with the default images.
                    _dropDownButton = new DisabledImageButton(this.RunBot, "ButtonImage", SR.GetString("LS_DD_DropDownButton_Alt"));
                    _dropDownButton.SetupDefaultImages(DropDownButtonImageUrl, DropDownButtonHoverImageUrl, DropDownButtonPressedImageUrl);
                }
                return _dropDownButton;
            }
        }

        #region AutoPostBack

        /// <summary>
        /// (Deprecated) Specifies whether or not the <see cref="SelectionChanged"/> or <see cref="ValueChanged"/> AutoPostBackFlag should be enabled.
        /// </summary>
        [LocalizedDescription("LD_DD_P_AutoPostBack")]
        [DefaultValue(false)]
        [Obsolete("The AutoPostBack property has been deprecated. Please use AutoPostBackFlags for ValueChanged or SelectionChanged instead.")]
        public bool AutoPostBack
        {
            get { return RunBot.GetValue("DA1", false); }
            set { RunBot.SetValue("DA1", value); }
        }
        #endregion //AutoPostBack

        /// <summary>
        /// Returns/sets the ID of the dropdown the button objects should be associated with.
        /// </summary>
        [DefaultValue(DefaultValue)]
        [LocalizedDescription("LD_DD_P_EditorID")]
        public string EditorID
        {
            get { return RunBot.GetValue(33, DefaultValue); }
            set { RunBot.SetValue(33, value); }
        }

        /// <summary>
        /// Gets/sets the display mode of the WebDropDown.
        /// </summary>
        [DefaultValue(DropDownDisplayMode.DropDown)]
        [LocalizedDescription("LD_DD_P_DisplayMode")]
        public DropDownDisplayMode DisplayMode
        {
            get { return (DropDownDisplayMode)RunBot.GetValue(1, DropDownDisplayMode.DropDown); }
            set { RunBot.SetValue(1, value); }
        }

        /// <summary>
        /// Returns or sets the current value in the editor.
        /// </summary>
        [LocalizedDescription("LD_DD_P_CurrentValue")]
        [DefaultValue(DefaultValue)]
        public string CurrentValue
        {
            get { return RunBot.GetValue(23, DefaultValue); }
            set
            {
                // While _keepCustomValue is set, non-empty text that is already there is kept.
                // Only an empty value can be replaced.
                if (!this._keepCustomValue || string.IsNullOrEmpty(this.CurrentValue))
                {
                    RunBot.SetValue(23, value);
                }
            }
        }

        /// <summary>
        /// Gets/sets the text shown in the editor when the selected value is either empty or null.
        /// </summary>
        [LocalizedDescription("LD_DD_P_NullText")]
        [DefaultValue(DefaultNullText)]
        public string NullText
        {
            get { return RunBot.GetValue(49, DefaultNullText); }
            set { RunBot.SetValue(49, value); }
        }

        /// <summary>
        /// Returns the value of the selected item, or the cached value when no item is selected.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        [LocalizedDescription("LD_DD_P_SelectedValue")]
        [Browsable(false)]
        [Bindable(true, BindingDirection.TwoWay)]
        public string SelectedValue
        {
            get
            {
                int selectedIndex = this.SelectedItemIndex;
                // With no selected index, or one beyond the items, this returns the value cached by
                // the setter. This lets a value set before binding survive until DataBind looks it up again.
                if (selectedIndex >= 0 && selectedIndex < this.Items.Count)
                {
                    return this.Items[selectedIndex].Value;
                }
                else
                {
                    return RunBot.GetValue("cachedSelectedValue", "");
                }
            }
            set
            {
                this._isSelectedValueUserSet = true;
                RunBot.SetValue("cachedSelectedValue", value);
                // Any earlier selection is cleared first. A value that matches no item, or only a
                // disabled item, leaves nothing selected but is still cached.
                ClearSelectionInternal();
                if (value != null)
                {
                    DropDownItem item = this.Items.FindItemByValue(value);
                    if (item != null && !item.Disabled)
                    {
                        item.Selected = true;
                        RunBot.SetValue(7, item.Index);
                    }
                    // Only a real match updates the editor text. An empty string clears the
                    // selection without changing the text.
                    if (value != string.Empty && item != null)
                    {
                        this.CurrentValue = item.Text;
                    }
                }
                cachedSelectedValue = value;
            }
        }

        /// <summary>
        /// Returns/sets the selected Item, working with the public Items collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_DD_P_SelectedItemIndex")]
        [Browsable(false)]
        [DefaultValue(DefaultSelectedItemIndex)]
        public int SelectedItemIndex
        {
            get
            {
                // In multi-select mode there is no single index, so -1 is always returned.
                if (EnableMultipleSelection)
                {
                    return DefaultSelectedItemIndex;
                }
                // When slot 7 is unset, the first item flagged as selected is used instead.
                int index = RunBot.GetValue(7, DefaultSelectedItemIndex);
                if (index == DefaultSelectedItemIndex)
                {
                    for (int i = 0; i < this.Items.Count; i++)
                    {
                        if (this.Items[i].Selected)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                // The getter has a side effect: it clears every item flag and flags only the
                // resolved item. This keeps single selection consistent each time the index is
                // read.
                ClearSelectionInternal();
                if (index != DefaultSelectedItemIndex && this.Items.Count > index)
                {
                    this.Items[index].Selected = true;
                }
                return index;
            }
            set
            {
                this._isUserSet = true;
                RunBot.SetValue(7, value);
                // The condition groups as (Count != 0 && value < Count) || value == -1. A negative
                // index other than -1 passes the first part and is then ignored by the value >= 0
                // check, and an index that is too large is stored but does not change the flags.
                if (this.Items.Count != 0 && value < this.Items.Count || value == -1)
                {
                    ClearSelectionInternal();
                    if (value >= 0)
                    {
                        this.Items[value].Selected = true;
                        this.CurrentValue = this.Items[value].Text;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the currently active item
        /// </summary>
        [LocalizedDescription("LD_DD_P_ActiveItemIndex")]
        [DefaultValue(DefaultSelectedItemIndex)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int ActiveItemIndex
        {
            get { return RunBot.GetValue(41, DefaultSelectedItemIndex); }
            set
            {
                RunBot.SetValue(41, value);
                // Only an index inside the collection marks the item as active. Any value is still
                // stored.
                if (this.Items.Count > value && value > -1)
                {
                    this.Items[value].SetValue(9, true);
                }
            }
        }

        /// <summary>
        /// Determines whether dropdown showing button will be rendered (used to render dropdown in combo, but not in context menu mode)
        /// </summary>
        [LocalizedDescription("LD_DD_P_ShowDropDownButton")]
        [Browsable(false)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool ShowDropDownButton
        {
            get { return RunBot.GetValue(24, true); }
            set { RunBot.SetValue(24, value); }
        }

        /// <summary>
        /// Gets/sets the maximum height of the DropDown container
        /// </summary>
        [DefaultValue(typeof(Unit), "0")]
        [LocalizedDescription("LD_DD_P_DropDownContainerMaxHeight")]
        public Unit DropDownContainerMaxHeight
        {
            get { return (Unit)RunBot.GetValue(2, DropDownContainerMaxHeightDEF); }
            set { RunBot.SetValue(2, (int)value.Value); }
        }

        /// <summary>
        /// Gets/sets the horizontal offset for container
        /// </summary>
        [DefaultValue(DefaultOffsetX)]
        [LocalizedDescription("LD_DD_P_DropDownOffsetX")]
        public int DropDownOffsetX
        {
            get { return RunBot.GetValue(3, DefaultOffsetX); }
            set { RunBot.SetValue(3, value); }
        }

        /// <summary>
        /// Gets/sets the vertical offset for container
        /// </summary>
        [LocalizedDescription("LD_DD_P_DropDownOffsetY")]
        [DefaultValue(DefaultOffsetY)]
        public int DropDownOffsetY
        {
            get { return RunBot.GetValue(4, DefaultOffsetY); }
            set { RunBot.SetValue(4, value); }
        }

        /// <summary>
        /// Gets/sets whether or not paging should be enabled.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("LD_DD_P_EnablePaging")]
        public bool EnablePaging
        {
            get { return RunBot.GetValue(5, false); }
            set { RunBot.SetValue(5, value); }
        }

        /// <summary>
        /// Gets/sets the pager settings
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [LocalizedDescription("LD_DD_P_PagerSettings")]
        public PagerSettings PagerSettings
        {
            get
            {
                if (_pagerSettings == null)
                {
                    _pagerSettings = new PagerSettings(this);
                }
                return _pagerSettings;
            }
        }

        #region Properties specific to dropped-down container
        #region BackColor
        /// <summary>
        /// Get or sets the background color that will be used for the container
        /// </summary>
        [EditorAttribute("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        public override System.Drawing.Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        #endregion //BackColor

        #region ForeColor
        /// <summary>
        /// Gets or sets the main foreground color that the container will be rendered
        /// </summary>
        [EditorAttribute("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        public override System.Drawing.Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        #endregion //ForeColor

        #region BorderColor
        /// <summary>
        /// Returns or sets the Border Color.
        /// </summary>
        [NotifyParentProperty(true)]
        [EditorAttribute("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public override System.Drawing.Color BorderColor
        {
            get { return base.BorderColor; }
            set { base.BorderColor = value; }
        }
        #endregion //BorderColor

        #region BorderWidth
        /// <summary>
        /// Returns or sets the Border Width.
        /// </summary>
        [NotifyParentProperty(true)]
        public override Unit BorderWidth
        {
            get { return base.BorderWidth; }
            set { base.BorderWidth = value; }
        }
        #endregion //BorderWidth

        #region BorderStyle
        /// <summary>
        /// Returns or sets the border style.
        /// </summary>
        [NotifyParentProperty(true)]
        public override BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        #endregion //BorderStyle

        /// <summary>
        /// Gets/sets number of items per page. The WebDropDown is paged only when EnablePaging property = true. Default is 20.
        /// </summary>
        [DefaultValue(DefaultPageSize)]
        [LocalizedDescription("LD_DD_P_PageSize")]
        public int PageSize
        {
            get { return RunBot.GetValue(6, DefaultPageSize); }
            set
            {
                // A negative page size falls back to the default of 20. Zero is allowed and makes
                // the page count 0.
                if (value < 0)
                {
                    RunBot.SetValue(6, DefaultPageSize);
                }
                else
                {
                    RunBot.SetValue(6, value);
                }
            }
        }
        #endregion //Properties specific to dropped-down container

        #region Client Rendering
        /// <summary>
        /// Determines whether client rendering is enabled for the DropDowns
        /// </summary>
        [DefaultValue(false)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DD_P_EnableClientRendering")]
        public bool EnableClientRendering
        {
            get { return RunBot.GetValue(50, false); }
            set { this.RunBot.SetValue(50, value); }
        }

        /// <summary>
        /// Gets and sets the ITemplate for the item in the options list while using the EnableClientRendering feature.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        [TemplateContainer(typeof(TemplateContainer))]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DD_P_ClientRenderingTemplate")]
        public ITemplate ClientRenderingTemplate
        {
            get { return this._clientRenderingTemplate; }
            set { this._clientRenderingTemplate = value; }
        }

        /// <summary>
        /// Gets the container for the ClientRendering template instance
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(false)]
        [LocalizedDescription("LD_DD_P_ClientRenderingTemplateContainer")]
        public TemplateContainer ClientRenderingTemplateContainer
        {
            get
            {
                if (_clientRenderingTemplateContainer == null)
                    _clientRenderingTemplateContainer = new TemplateContainer(this);
                return _clientRenderingTemplateContainer;
            }
        }
        #endregion //Client Rendering

        #region Multiple Selection

        /// <summary>
        /// Gets/sets whether the multiple selection is enabled.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableMultipleSelection")]
        [DefaultValue(false)]
        public bool EnableMultipleSelection
        {
            get { return RunBot.GetValue(11, false); }
            set { RunBot.SetValue(11, value); }
        }
        #endregion //Multiple Selection

        /// <summary>
        /// Returns or sets the type of the multi selection.
        /// </summary>
        [DefaultValue(DropDownMultipleSelectionType.Checkbox)]
        [LocalizedDescription("LD_DD_P_MultipleSelectionType")]
        public DropDownMultipleSelectionType MultipleSelectionType
        {
            get { return (DropDownMultipleSelectionType)RunBot.GetValue(32, DropDownMultipleSelectionType.Checkbox); }
            set { RunBot.SetValue(32, value); }
        }

        /// <summary>
        /// When true, dropdown container will be closed when an option is selected. This property is meaningful only when EnableMultipleSelection property is set to true
        /// </summary>
        [DefaultValue(true)]
        [LocalizedDescription("LD_DD_P_EnableClosingDropDownOnSelect")]
        public bool EnableClosingDropDownOnSelect
        {
            get { return RunBot.GetValue(12, true); }
            set { RunBot.SetValue(12, value); }
        }

        /// <summary>
        /// Gets the currently selected item. If EnableMultipleSelection is set to true null is returned. To get all selected items use the SelectedItems property.
        /// </summary>
        [Browsable(false)]
        [LocalizedDescription("LD_DD_P_SelectedItem")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DropDownItem SelectedItem
        {
            get
            {
                // The index is read before the multi-select check, because reading it also resets
                // the item flags.
                _selectedItem = SelectedItemIndex >= 0 && SelectedItemIndex < Items.Count ? Items[SelectedItemIndex] : null;
                if (EnableMultipleSelection)
                {
                    return null;
                }
                return _selectedItem;
            }
        }

        /// <summary>
        /// Returns the items that are currently selected.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_DD_P_SelectedItems")]
        public List<DropDownItem> SelectedItems
        {
            get
            {
                List<DropDownItem> items = new List<DropDownItem>();
                foreach (DropDownItem item in Items)
                {
                    if (item.Selected)
                    {
                        items.Add(item);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Returns the collection of items.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_DD_P_Items")]
        public new DropDownItemCollection Items { get { return base.Items as DropDownItemCollection; } }

        /// <summary>
        /// Gets/sets delimiter for items in the editor for multi select control.
        /// </summary>
        [LocalizedDescription("LD_DD_P_MultiSelectValueDelimiter")]
        [DefaultValue(MultiSelectDelimiter)]
        public string MultiSelectValueDelimiter
        {
            get { return RunBot.GetValue(9, MultiSelectDelimiter); }
            set { RunBot.SetValue(9, value); }
        }

        /// <summary>
        /// Gets/sets whether persisting custom values is enabled . Meaningful only if EnableCustomValues is set to true.
        /// </summary>
        [LocalizedDescription("LD_DD_P_PersistCustomValues")]
        [DefaultValue(false)]
        public bool EnablePersistingCustomValues
        {
            get { return RunBot.GetValue(13, false); }
            set { RunBot.SetValue(13, value); }
        }

        /// <summary>
        /// Returns or sets the editor value preview display type. Default is <see cref="DropDownValueDisplayType.Simple"/>
        /// </summary>
        [Browsable(false)]
        [LocalizedDescription("LD_DD_P_ValueDisplayType")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DropDownValueDisplayType.Simple)]
        public DropDownValueDisplayType ValueDisplayType
        {
            get { return (DropDownValueDisplayType)RunBot.GetValue(25, DropDownValueDisplayType.Simple); }
            set { RunBot.SetValue(25, value); }
        }

        /// <summary>
        /// Gets/sets whether the enabling of custom values is enables. If it is not enabled only the items present in the "Items" collection can be selected.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableCustomValueSelection")]
        [DefaultValue(true)]
        public bool EnableCustomValueSelection
        {
            get { return RunBot.GetValue(10, true); }
            set { RunBot.SetValue(10, value); }
        }

        /// <summary>
        /// Determines when auto filtering occurs.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableAutoFiltering")]
        [DefaultValue(AutoFiltering.Off)]
        public AutoFiltering EnableAutoFiltering
        {
            get { return (AutoFiltering)RunBot.GetValue(14, AutoFiltering.Off); }
            set { RunBot.SetValue(14, value); }
        }

        /// <summary>
        /// Gets/sets whether auto select on match is enabled. If enabled, a matching item is selected when typing in the editor.
        /// </summary>
        [LocalizedDescription("LD_DD_P_AutoSelectOnMatch")]
        [DefaultValue(true)]
        public bool AutoSelectOnMatch
        {
            get { return RunBot.GetValue(46, true); }
            set { RunBot.SetValue(46, value); }
        }

        /// <summary>
        /// Gets/sets whether keeping the focus will be enabled. If enabled when item is selected we have focus on the input element of the dropdown.
        /// </summary>
        [DefaultValue(true)]
        [LocalizedDescription("LD_DD_P_KeepFocusOnSelection")]
        public bool KeepFocusOnSelection
        {
            get { return RunBot.GetValue(47, true); }
            set { RunBot.SetValue(47, value); }
        }

        /// <summary>
        /// Gets/sets the query type used for filtering. This property is being used also to generate the data view's row filter when DataSource is set.
        /// </summary>
        [DefaultValue(AutoFilterQueryTypes.StartsWith)]
        [LocalizedDescription("LD_DD_P_AutoFilterQueryType")]
        public AutoFilterQueryTypes AutoFilterQueryType
        {
            get { return (AutoFilterQueryTypes)RunBot.GetValue(15, AutoFilterQueryTypes.StartsWith); }
            set { RunBot.SetValue(15, value); }
        }

        /// <summary>
        /// Get/sets after how many typed characters the items should be filtered. Default is 0.
        /// </summary>
        [LocalizedDescription("LD_DD_P_AutoFilterResultSize")]
        [DefaultValue(ResultSize)]
        public int AutoFilterResultSize
        {
            get { return RunBot.GetValue(16, ResultSize); }
            set
            {
                // A negative result size falls back to 0.
                if (value < 0)
                {
                    RunBot.SetValue(16, ResultSize);
                }
                else
                {
                    RunBot.SetValue(16, value);
                }
            }
        }

        /// <summary>
        /// Determines the behavior of the control if the filtering results in an empty set of options
        /// </summary>
        [DefaultValue(Infragistics.Web.UI.ListControls.EmptyFilterBehavior.CompleteItemsList)]
        [LocalizedDescription("LD_DD_P_EmptyFilterBehavior")]
        public EmptyFilterBehavior EmptyFilterBehavior
        {
            get { return (EmptyFilterBehavior)(RunBot.GetValue("dd_efb", Infragistics.Web.UI.ListControls.EmptyFilterBehavior.CompleteItemsList)); }
            set { RunBot.SetValue("dd_efb", value); }
        }

        /// <summary>
        /// Returns/sets whether to enable custom values.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableCustomValues")]
        [DefaultValue(true)]
        public bool EnableCustomValues
        {
            get { return RunBot.GetValue(43, true); }
            set { RunBot.SetValue(43, value); }
        }

        /// <summary>
        /// Returns/sets whether to enable marking matched text when auto filtering.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableMarkingMatchedText")]
        [DefaultValue(false)]
        public bool EnableMarkingMatchedText
        {
            get { return RunBot.GetValue(44, false); }
            set { RunBot.SetValue(44, value); }
        }

        /// <summary>
        /// Gets/sets whether caching on the client is enabled.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableCachingOnClient")]
        [DefaultValue(false)]
        public bool EnableCachingOnClient
        {
            get { return RunBot.GetValue(31, false); }
            set { RunBot.SetValue(31, value); }
        }

        /// <summary>
        /// Gets/sets the server filter timeout in milliseconds.
        /// </summary>
        [LocalizedDescription("LD_DD_P_AutoFilterTimeoutMs")]
        [DefaultValue(ContainerHeight)]
        public int AutoFilterTimeoutMs
        {
            get { return RunBot.GetValue(30, ContainerHeight); }
            set { RunBot.SetValue(30, value); }
        }

        /// <summary>
        /// Determines the sort order on the server when DataSource is set.
        /// </summary>
        [DefaultValue(DropDownAutoFilterSortOrder.None)]
        [LocalizedDescription("LD_DD_P_AutoFilterSortOrder")]
        public DropDownAutoFilterSortOrder AutoFilterSortOrder
        {
            get { return (DropDownAutoFilterSortOrder)RunBot.GetValue(17, DropDownAutoFilterSortOrder.None); }
            set { RunBot.SetValue(17, value); }
        }

        /// <summary>
        /// Gets/sets whether auto complete through first matching item is enabled.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableAutoCompleteFirstMatch")]
        [DefaultValue(true)]
        public bool EnableAutoCompleteFirstMatch
        {
            get { return RunBot.GetValue(18, true); }
            set { RunBot.SetValue(18, value); }
        }

        /// <summary>
        /// Gets/sets whether Load on Demand(LoD) feature is enabled.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableLoadOnDemand")]
        [DefaultValue(false)]
        public bool EnableLoadOnDemand
        {
            get { return RunBot.GetValue(19, false); }
            set { RunBot.SetValue(19, value); }
        }

        /// <summary>
        /// Gets sets the message displayed when LoD is enabled and data is being fetched.
        /// </summary>
        [LocalizedDescription("LD_DD_P_LoadingItemsMessageText")]
        [DefaultValue(DefaultValue)]
        public string LoadingItemsMessageText
        {
            get { return RunBot.GetValue(35, DefaultValue); }
            set { RunBot.SetValue(35, value); }
        }

        /// <summary>
        /// Gets/sets whether closing the dropdown once it  loses focus is enabled
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableClosingDropDownOnBlur")]
        [DefaultValue(true)]
        public bool EnableClosingDropDownOnBlur
        {
            get { return RunBot.GetValue(29, true); }
            set { RunBot.SetValue(29, value); }
        }

        /// <summary>
        /// Gets sets the text field that will be used for the Text property for the items of the WebDropDown.
        /// </summary>
        [LocalizedDescription("LD_DD_P_TextField")]
        [DefaultValue("")]
        public string TextField
        {
            get
            {
                // The binding's TextField is used until a value is set directly on this control.
                // The setter writes both places so that they stay the same.
                if (this.RunBot.GetValue(this._displayTextFieldKey, string.Empty) == string.Empty && this.DropDownItemBinding.TextField != string.Empty)
                {
                    return this.DropDownItemBinding.TextField;
                }
                return this.RunBot.GetValue(this._displayTextFieldKey, string.Empty);
            }
            set
            {
                this.RunBot.SetValue(this._displayTextFieldKey, value);
                this.DropDownItemBinding.TextField = value;
            }
        }

        /// <summary>
        /// Gets sets the value field that will be used for the Value property for the items of the WebDropDown.
        /// </summary>
        [LocalizedDescription("LD_DD_P_ValueField")]
        [DefaultValue("")]
        public string ValueField
        {
            get
            {
                // The fallback is the same as in TextField, here for the value field.
                if (this.RunBot.GetValue(this._displayValueFieldKey, string.Empty) == string.Empty && this.DropDownItemBinding.ValueField != string.Empty)
                {
                    return this.DropDownItemBinding.ValueField;
                }
                return this.RunBot.GetValue(this._displayValueFieldKey, string.Empty);
            }
            set
            {
                this.RunBot.SetValue(this._displayValueFieldKey, value);
                this.DropDownItemBinding.ValueField = value;
            }
        }

        /// <summary>
        /// Represents the number of the currently display page.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(0)]
        [Browsable(false)]
        [LocalizedDescription("LD_DD_P_CurrentPage")]
        public int CurrentPage
        {
            get { return RunBot.GetValue("DD0", 0); }
            set { RunBot.SetValue("DD0", value); }
        }

        #region Animations
        /// <summary>
        /// Gets/sets the animation duration. Applies to both show and hide animations.
        /// </summary>
        [DefaultValue(500)]
        [LocalizedDescription("LD_DD_P_DropDownAnimationsDuration")]
        public int DropDownAnimationDuration
        {
            get { return RunBot.GetValue(26, 500); }
            set { RunBot.SetValue(26, value); }
        }

        /// <summary>
        /// Gets/sets whether animations are enabled.
        /// </summary>
        [DefaultValue(true)]
        [LocalizedDescription("LD_DD_P_EnableAnimations")]
        public bool EnableAnimations
        {
            get { return RunBot.GetValue(39, true); }
            set { RunBot.SetValue(39, value); }
        }

        /// <summary>
        /// Gets/sets the type of the animations.
        /// </summary>
        [DefaultValue(DropDownAnimationTypes.Linear)]
        [LocalizedDescription("LD_DD_P_DropDownAnimationType")]
        public DropDownAnimationTypes DropDownAnimationType
        {
            get { return (DropDownAnimationTypes)RunBot.GetValue(34, DropDownAnimationTypes.Linear); }
            set { RunBot.SetValue(34, value); }
        }
        #endregion //Animations

        #region Positioning
        /// <summary>
        /// Gets/sets the main orientation of dropped-down container.
        /// </summary>
        [DefaultValue(Infragistics.Web.UI.ListControls.DropDownOrientation.BottomLeft)]
        [LocalizedDescription("LD_DD_P_DropDownOrientation")]
        public DropDownOrientation DropDownOrientation
        {
            get { return (DropDownOrientation)RunBot.GetValue(27, Infragistics.Web.UI.ListControls.DropDownOrientation.BottomLeft); }
            set { RunBot.SetValue(27, value); }
        }

        /// <summary>
        /// If set to true the dropdown container will be rendered as child of the control's element.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableDropDownAsChild")]
        [DefaultValue(true)]
        public bool EnableDropDownAsChild
        {
            get { return RunBot.GetValue(42, true); }
            set { RunBot.SetValue(42, value); }
        }

        /// <summary>
        /// Gets/sets whether anchor rendering is enabled. If enabled anchor tags are rendered instead of plain text in dropdown value for each item.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableRenderingAnchors")]
        [DefaultValue(true)]
        public bool EnableRenderingAnchors
        {
            get { return RunBot.GetValue("dd_renderAnchors", true); }
            set { RunBot.SetValue("dd_renderAnchors", value); }
        }

        /// <summary>
        /// Gets/sets the width of the dropped-down container.
        /// </summary>
        [DefaultValue(typeof(Unit), "0")]
        [LocalizedDescription("LD_DD_P_DropDownContainerWidth")]
        public Unit DropDownContainerWidth
        {
            get { return (Unit)RunBot.GetValue(20, ContainerWidth); }
            set { RunBot.SetValue(20, (int)value.Value); }
        }

        /// <summary>
        /// Gets/sets the height of the container rendered when the dropdown drops.
        /// </summary>
        [LocalizedDescription("LD_DD_P_DropDownContainerHeight")]
        [DefaultValue(typeof(Unit), "200")]
        public Unit DropDownContainerHeight
        {
            get { return (Unit)RunBot.GetValue(21, ContainerHeight); }
            set { RunBot.SetValue(21, (int)value.Value); }
        }
        #endregion //Positioning

        #region Case sensitive
        /// <summary>
        /// Gets/sets whether the editor value should be case sensitive.
        /// </summary>
        [LocalizedDescription("LD_DD_P_EnableCaseSensitivity")]
        [DefaultValue(false)]
        public bool EnableCaseSensitivity
        {
            get { return RunBot.GetValue(22, false); }
            set { RunBot.SetValue(22, value); }
        }
        #endregion //Case sensitive

        #region Enabled
        /// <summary>
        /// Gets or sets a value indicating whether the control is enabled.
        /// </summary>
        [LocalizedDescription("LD_DD_P_Enabled")]
        [Bindable(true)]
        [Themeable(false)]
        [DefaultValue(true)]
        public override bool Enabled
        {
            get
            {
                // The base Enabled is the source of truth. Slot 48 is updated to match whenever it
                // differs, so the client copy follows changes made through the base class.
                bool value = RunBot.GetValue(48, true);
                if (value != base.Enabled)
                {
                    RunBot.SetValue(48, base.Enabled);
                }
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                RunBot.SetValue(48, value);
            }
        }
        #endregion // Enabled

        /// <summary>
        /// Get/sets AjaxIndicator defaults.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_DD_P_AjaxIndicator")]
        [NotifyParentProperty(true)]
        public AjaxIndicator AjaxIndicator
        {
            get { return this.RunBot.AjaxIndicator; }
        }

        /// <summary>
        /// Determines whether the AjaxIndicator property needs to be persisted
        /// </summary>
        protected bool ShouldSerializeAjaxIndicator()
        {
            return !this.AjaxIndicator.IsEmpty;
        }

        /// <summary>
        /// Resets the AjaxIndicator.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAjaxIndicator()
        {
            this.AjaxIndicator.Reset();
        }

        #region Templates
        /// <summary>
        /// Returns/sets the custom header template.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TemplateContainer(typeof(TemplateContainer))]
        [Browsable(false)]
        [Bindable(false)]
        [LocalizedDescription("LD_DD_P_HeaderTemplate")]
        public virtual ITemplate HeaderTemplate
        {
            get { return this._headerTemplate.Template; }
            set
            {
                _headerTemplate.Template = value;
                // The template is instantiated in the container as soon as it is set.
                RunBot.InstantiateTemplate(_headerTemplate, _headerTemplate.Template);
            }
        }

        /// <summary>
        /// Returns or sets the custom footer template.
        /// </summary>
        [TemplateContainer(typeof(TemplateContainer))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [Bindable(false)]
        [LocalizedDescription("LD_DD_P_FooterTemplate")]
        public virtual ITemplate FooterTemplate
        {
            get { return this._footerTemplate.Template; }
            set
            {
                _footerTemplate.Template = value;
                RunBot.InstantiateTemplate(_footerTemplate, _footerTemplate.Template);
            }
        }

        /// <summary>
        /// Returns or sets the template that contains the 'Loading' message.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(TemplateContainer))]
        [Browsable(false)]
        [Bindable(false)]
        [LocalizedDescription("LD_DD_P_LoadingItemsMessageTemplate")]
        public virtual ITemplate LoadingItemsMessageTemplate
        {
            get { return this._loadingMessageTemplate.Template; }
            set
            {
                _loadingMessageTemplate.Template = value;
                RunBot.InstantiateTemplate(_loadingMessageTemplate, _loadingMessageTemplate.Template);
            }
        }

        ///<summary>
        /// Returns or sets the header caption area.
        ///</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual DropDownCaptionArea HeaderTemplateObject
        {
            get { return this._headerTemplate; }
            set { _headerTemplate = value; }
        }

        ///<summary>
        /// Returns or sets the footer caption area.
        ///</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual DropDownCaptionArea FooterTemplateObject
        {
            get { return this._footerTemplate; }
            set { _footerTemplate = value; }
        }

        ///<summary>
        /// Returns or sets the 'Loading' message template.
        ///</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DropDownCaptionArea LoadingItemsMessageTemplateObject
        {
            get { return this._loadingMessageTemplate; }
            set { _loadingMessageTemplate = value; }
        }
        #endregion //Templates
        #endregion //Public Members

        #region Overrides
        #region ItemBinding
        /// <summary>
        /// Returns the DropDownItemBinding that is used for binding.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_DD_P_DropDownItemBinding")]
        public DropDownItemBinding DropDownItemBinding
        {
            get { return this.ItemBinding as DropDownItemBinding; }
        }

        /// <summary>
        /// Internal wrapper used to access protected OnItemBound.
        /// </summary>
        /// <param name="args"></param>
        internal void CallOnItemBound(DropDownItemBoundEventArgs args)
        {
            this.OnItemBound(args);
        }
        #endregion //ItemBindings

        #region ClientEvents (override)

        /// <summary>
        /// Returns client-side events that are supported for this control
        /// </summary>
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_DD_P_ClientEvents")]
        [LocalizedCategory("LC_Behavior")]
        public DropDownClientEvents ClientEvents
        {
            get { return (DropDownClientEvents)GetClientEventsObject(); }
        }

        /// <summary>
        /// Creates the client events object.
        /// </summary>
        protected override ClientEventsBase CreateClientEvents()
        {
            return new DropDownClientEvents(this, this.IsTrackingViewState);
        }
        #endregion //ClientEvents

        #region Renderer (override)

        /// <summary>
        /// Returns the control rendering engine
        /// </summary>
        protected override RendererBase CreateRenderer()
        {
            // The designer always uses the server renderer, because client rendering depends on
            // script that does not run there.
            if (this.EnableClientRendering && !this.DesignMode)
                return new DropDownClientRenderer();
            else
                return new DropDownRenderer();
        }
        #endregion //Renderer

        #endregion //Overrides

        #region Overridden Properties

        /// <summary>
        /// Internal event handler containers so we can touch Events from extended classes
        /// </summary>
        protected internal virtual EventHandlerList DropDownEvents { get { return this.Events; } }
        #endregion //Overridden Properties

        #region Event Handlers (internal)

        #region HttpHandler Events
        #region OnInit

        /// <summary>
        /// Registers the control for control state.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Control state is used so that the current value, the page and the selection survive
            // even when view state is turned off.
            this.Page.RegisterRequiresControlState(this);
        }
        #endregion //OnInit

        #region OnUnload
        /// <summary>
        /// Explicitly clear the DataSource on Unload if the control is used as grid editor
        /// </summary>
        protected override void OnUnload(EventArgs e)
        {
            base.OnUnload(e);
            if (_isGridEditor && !string.IsNullOrEmpty(base.DataSourceID))
            {
                // A grid editor's data source is removed on unload so that the next use does not
                // bind against it automatically. DataSourceID keeps its own copy, which
                // OnPreRender puts back.
                base.DataSourceID = string.Empty;
                this.RequiresDataBinding = false;
            }
        }
        #endregion //OnUnload

        #region OnPreRender

        /// <summary>
        /// Synchronizes the selection and current value before rendering.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e)
        {
            // A grid editor removes its DataSourceID on unload. It is restored and bound again
            // here before the selection is synced.
            if (_isGridEditor && !string.IsNullOrEmpty(this._dataSourceID) && base.DataSourceID != this._dataSourceID)
            {
                base.DataSourceID = this._dataSourceID;
                this.DataBind();
            }
            // This reads the raw stored index and compares it with the computed getter, which may
            // have found a selected item on its own. The stored slot is then brought into line
            // with that result.
            int selectedIndex = RunBot.GetValue(7, -1);
            if (this.SelectedItemIndex != selectedIndex)
            {
                RunBot.SetValue(7, this.SelectedItemIndex);
            }
            // When there is no bound data source, DataBind never rebuilds the multi-select text,
            // so it is rebuilt here.
            if ((string.IsNullOrEmpty(this.DataSourceID) || this.DataSource == null))
            {
                if (this.EnableMultipleSelection && this.SelectedItems.Count > 0)
                {
                    this.ConstructCurrentValue();
                }
            }
            base.OnPreRender(e);
            // In any mode other than DropDown and ReadOnlyList, the first item is selected when
            // nothing is. The flag stops CurrentValue from overwriting text the user already
            // typed.
            if (this.DisplayMode != DropDownDisplayMode.DropDown && this.DisplayMode != DropDownDisplayMode.ReadOnlyList)
            {
                if ((this.SelectedItemIndex == -1 && this.Items.Count > 0 && !this.EnableMultipleSelection) || (this.EnableMultipleSelection && this.SelectedItems.Count == 0 && this.Items.Count > 0))
                {
                    this._keepCustomValue = true;
                    this.SelectedItemIndex = 0;
                    this.SelectedValue = this.Items[0].Value;
                    this._keepCustomValue = false;
                }
            }
        }
        #endregion //OnPreRender
        #endregion //HttpHandler Events
        #endregion //Event Handlers (internal)

        #region DataBind (Override)
        /// <summary>
        /// Binds a data source to the invoked server control and all its child controls.
        /// </summary>
        public override void DataBind()
        {
            // Rebinding clears Items, which drops the flags on items selected before the rebind.
            // In load-on-demand multi-select mode their indexes are saved here and reapplied after
            // binding. This works because load on demand keeps earlier rows at the same positions.
            if (this.EnableLoadOnDemand && this.EnableMultipleSelection)
            {
                _selectedBeforeLoD = new List<int>();
                foreach (DropDownItem item in this.SelectedItems)
                {
                    if (item != null)
                    {
                        _selectedBeforeLoD.Add(item.Index);
                    }
                }
            }
            // OnDataBinding runs before the data source check, so DataBinding handlers fire even
            // when there is nothing to bind.
            OnDataBinding(EventArgs.Empty);
            if (this.DataSource == null && this.DataSourceID.Length == 0)
            {
                return;
            }
            string oldFilterString = string.Empty;
            // With auto filtering off, this method temporarily puts its own row filter on the
            // shared data source. The filter found here is restored at the very end of the method,
            // so the temporary filter does not stay on the data source. A return before that point
            // leaves the temporary filter in place.
            if (this.EnableAutoFiltering == AutoFiltering.Off)
            {
                oldFilterString = this.GetDataView().OwnerDataSource.RowFilter;
            }
            // Items are cleared before anything is fetched. If the view turns out to be null on
            // the next lines, the control is left with no items.
            this.Items.Clear();
            DataSourceObjectView view = this.GetDataView();
            if (view == null)
                return;
            // Paging offsets are added onto StartRowIndex in DataBinding, so it has to start from
            // zero on every bind.
            view.OwnerDataSource.StartRowIndex = 0;
            bool itemsRequestedSubscribed = false;
            // A client-side "itemsRequested" entry queued by the callback counts as a
            // subscription. In that case the server does not build its own filter, and the event
            // arguments carry the filter text instead.
            foreach (Pair eventPair in RunBot.EventList)
            {
                if (eventPair.First is string && (string)eventPair.First == "itemsRequested")
                {
                    itemsRequestedSubscribed = true;
                    break;
                }
            }
            // The server builds a row filter from the text field only when nobody handles
            // ItemsRequested, neither on the client nor on the server, and auto filtering is off.
            // CustomFilterValue, when set, takes the place of the stored previous filter text.
            if (!itemsRequestedSubscribed && this.EnableAutoFiltering == AutoFiltering.Off && DropDownEvents[ServerEvent_ItemsRequested] == null)
            {
                string filterString;
                if (CustomFilterValue == null)
                    filterString = GetFilterRuleString(this.TextField, this.PreviousFilterValue);
                else
                    filterString = GetFilterRuleString(this.TextField, CustomFilterValue);
                this.GetDataView().OwnerDataSource.RowFilter = filterString;
            }

            // With EmptyFilterBehavior EmptyItemsList and no typed text, the bind finishes with no rows. It
            // is still marked as done so that RequiresDataBinding does not trigger it again.
            if (this.EmptyFilterBehavior == Infragistics.Web.UI.ListControls.EmptyFilterBehavior.EmptyItemsList && this.EnableAutoFiltering == AutoFiltering.Off && string.IsNullOrEmpty(this.CurrentValue))
            {
                this.RequiresDataBinding = false;
                this.MarkAsDataBound();
                this.OnDataBound(EventArgs.Empty);
                return;
            }

            // MaximumRows is set to 0 so that DataBinding computes a fresh window from CurrentPage
            // and PageSize.
            if (this.EnablePaging || this.EnableLoadOnDemand)
            {
                view.OwnerDataSource.MaximumRows = 0;
                this.DataBinding(this, new EventArgs());
            }

            // Sort is only applied when an order was picked. The Sort property always starts with
            // TextField, so an empty TextField gives a sort string with no column name.
            if (this.AutoFilterSortOrder != DropDownAutoFilterSortOrder.None)
            {
                this.GetDataView().OwnerDataSource.Sort = this.Sort;
            }

            #region BindDataSource
            // Having both DataSource and DataSourceID set is rejected, as the base data-bound
            // controls also do.
            if (this.DataSource != null && this.DataSourceID.Length > 0)
                throw new System.InvalidOperationException(SR.GetString("DataBot_MultipleDataSources", this.ID));
            if (this.DataSource == null && this.DataSourceID.Length == 0)
                return;
            DataBindingManager.DataBind(this.GetDataSourceObject());
            // Auto-complete only runs on postbacks and callbacks, because the first render has no
            // typed value to match. Paging callbacks skip it so that changing pages does not
            // replace the text the user typed.
            if (this.EnableAutoCompleteFirstMatch && this.Page != null && (this.Page.IsPostBack || this.Page.IsCallback))
            {
                if (!_isPagingRequest)
                {
                    this.AutoCompleteFirstMatch();
                    _isPagingRequest = false;
                }
            }
            #endregion //BindDataSource

            // After a load-on-demand request the existing selection and text are kept as they are.
            // Every other bind reconciles the selection from the stored index and value.
            if (!_isLoadOnDemand)
            {
                _isLoadOnDemand = false;
                ActiveItemIndex = -1;
                int selectedIndex = RunBot.GetValue(7, -1);
                // Slot 7 holds the selected index. It is reapplied only when code set
                // SelectedItemIndex during this request. Otherwise it is cleared, and on a
                // postback that is not a server filter the text and selection are also reset,
                // because the rebound items may be different ones.
                if (selectedIndex != -1 && _isUserSet)
                {
                    SelectedItemIndex = selectedIndex;
                }
                else
                {
                    RunBot.SetValue(7, -1);
                    if (!_isAutoFilterOnServer && this.Page != null && this.Page.IsPostBack)
                    {
                        this.CurrentValue = null;
                        this.ClearSelectionInternal();
                        _isAutoFilterOnServer = false;
                    }
                }
                string valueFromRunbot = RunBot.GetValue("cachedSelectedValue", "");
                // The same reconciling is done for SelectedValue. A value set by code is looked up
                // again in the new items, so it can select an item that only exists after binding.
                if (valueFromRunbot != "" && _isSelectedValueUserSet)
                {
                    SelectedValue = valueFromRunbot;
                }
                else
                {
                    RunBot.SetValue("cachedSelectedValue", "");
                    if (!_isAutoFilterOnServer && this.Page != null && this.Page.IsPostBack)
                    {
                        this.CurrentValue = null;
                        this.ClearSelectionInternal();
                        _isAutoFilterOnServer = false;
                    }
                }
            }
            if (this.EnableLoadOnDemand && this.EnableMultipleSelection && _selectedBeforeLoD != null && _selectedBeforeLoD.Count > 0)
            {
                foreach (int index in _selectedBeforeLoD)
                {
                    // The saved indexes are checked against the new item count, because the rebind
                    // may return fewer rows than before.
                    if (index < this.Items.Count && index >= 0)
                    {
                        this.Items[index].Selected = true;
                    }
                }
            }

            RequiresDataBinding = false;
            MarkAsDataBound();
            OnDataBound(EventArgs.Empty);
            // In multi-select mode the editor text is rebuilt from the texts of the selected
            // items, joined by the delimiter.
            if (this.EnableMultipleSelection && this.SelectedItems != null && this.SelectedItems.Count > 0)
            {
                this.ConstructCurrentValue();
            }
            if (this.EnableAutoFiltering == AutoFiltering.Off)
            {
                this.GetDataView().OwnerDataSource.RowFilter = oldFilterString;
            }
        }
        #endregion //Overridden DataBind

        #region Utils

        /// <summary>
        /// Returns the number of pages.
        /// </summary>
        [Browsable(false)]
        [LocalizedDescription("LD_DD_P_PageCount")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageCount
        {
            get { return CalculatePageCount(); }
        }

        /// <summary>
        /// Gets/sets the last page index calculated in datasource binding.
        /// </summary>
        [LocalizedDescription("LD_DD_P_LastPageIndex")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int LastPageIndex
        {
            get { return RunBot.GetValue(37, -1); }
            set { RunBot.SetValue(37, value); }
        }

        #region Filtering
        /// <summary>
        /// The last filter value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string PreviousFilterValue
        {
            get { return RunBot.GetValue("dd_pfv", ""); }
            set { RunBot.SetValue("dd_pfv", value); }
        }

        /// <summary>
        /// A custom filter value used instead of the previous filter value when binding.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CustomFilterValue { get; set; }
        #endregion // Filtering

        #region internal
        /// <summary>
        /// The previous filter expression.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        internal string OldFilterExpression
        {
            get { return RunBot.GetValue(OLDEXPRESSION, ""); }
            set { RunBot.SetValue(OLDEXPRESSION, value); }
        }

        /// <summary>
        /// Used internally to keep information about multiple select
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_DD_P_ShouldFireMultipleSelect")]
        internal bool ShouldFireMultipleSelect
        {
            get { return RunBot.GetValue(38, false); }
            set { RunBot.SetValue(38, value); }
        }
        #endregion //internal
        #endregion //Utils

        #region DataBinding handlers

        int CalculatePageCount()
        {
            // in design mode a fixed page count is assumed
            if (this.RunBot.DesignMode)
                return 5;
            // A PageSize of zero would divide by zero below, so it yields zero pages. Because
            // PageSize itself turns negative input into the default, zero is the only value that
            // reaches this guard.
            if (PageSize == 0)
                return 0;
            DataSourceObjectView view = GetDataView();
            if (view == null || view.DataAdapter == null)
                return 0;
            int recordCount = view.DataAdapter.GetRecordCount();
            if (recordCount < 0)
                return 0;
            // Worked example: 45 records with a PageSize of 20 give 45 / 20 = 2 whole pages, and
            // the remainder of 5 adds a third page, so LastPageIndex is 2. With 0 records the
            // quotient is 0, which still counts as one page, so LastPageIndex is 0 rather than -1.
            int pageCount = recordCount / PageSize;
            if (pageCount <= 0 || recordCount % PageSize > 0)
                pageCount++;
            // Computing the page count also stores LastPageIndex as a side effect. The "nextPage"
            // and "lastPage" callbacks read that stored value.
            LastPageIndex = pageCount - 1;
            return pageCount;
        }

        /// <summary>
        /// Creates the arguments used to select data from the data source.
        /// </summary>
        protected override DataSourceSelectArguments CreateDataSourceSelectArguments()
        {
            DataSourceSelectArguments args = new DataSourceSelectArguments();
            if (this.DesignMode)
            {
                args.RetrieveTotalRowCount = true;
            }
            else
            {
                DataSourceObjectView view = this.GetDataView();
                if (view != null)
                    view.FillSelectArguments(args);
            }
            return args;
        }

        /// <summary>
        /// <see cref="Control.CreateChildControls"/>
        /// </summary>
        protected override void CreateChildControls()
        {
            // Binding before the children are built makes sure the rendered items come from the
            // data.
            EnsureDataBound();
            base.CreateChildControls();
        }

        /// <summary>
        /// <see cref="Control.EnsureChildControls"/>
        /// </summary>
        protected override void EnsureChildControls()
        {
            // Children are created only when there is data to bind, or on a postback that restores
            // item data.
            if (this.HasDataSource || (null != this.Page && this.Page.IsPostBack && this.EnableDataViewStateInternal))
            {
                base.EnsureChildControls();
            }
        }

        /// <summary>
        /// Used to determine whether we need to request the View state.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDataSource { get { return !string.IsNullOrEmpty(DataSourceID) || this.DataSource != null; } }

        private void DataBound(object sender, System.EventArgs e)
        {
        }

        private void DataBinding(object sender, System.EventArgs e)
        {
            // as for paging settings
            DataSourceObject dataSourceObject = this.GetDataView().OwnerDataSource;
            if (EnablePaging)
            {
                // The offset is added to StartRowIndex, not assigned. DataBind resets
                // StartRowIndex to 0 before calling this method, so page 2 with PageSize 20 starts
                // at row 40. Calling this method without that reset would add the offset twice.
                dataSourceObject.StartRowIndex += (CurrentPage * PageSize);
            }
            else
            {
                dataSourceObject.StartRowIndex = 0;
            }
            int start = dataSourceObject.StartRowIndex;
            if (dataSourceObject.MaximumRows > 0)
            {
                // This branch is only reached when MaximumRows was already positive. DataBind sets
                // it to 0 first, so that call always takes the else branch.
                if ((CurrentPage * PageSize) < start + dataSourceObject.MaximumRows)
                {
                    dataSourceObject.MaximumRows = (CurrentPage + 1) * PageSize - dataSourceObject.StartRowIndex;
                }
            }
            else
            {
                if (this.EnableLoadOnDemand)
                    dataSourceObject.MaximumRows = (CurrentPage + 1) * PageSize;
                else
                    dataSourceObject.MaximumRows = this.PageSize;
            }
            // Reading PageCount recalculates the record count and also writes LastPageIndex, so
            // the assignment here repeats that value.
            this.LastPageIndex = PageCount - 1;
        }
        #endregion // DataBinding handlers

        #region ServerEvents
        #region ValueChanged
        /// <summary>
        /// This event is fired when the value changes.
        /// </summary>
        [LocalizedDescription("LD_DD_E_ValueChanged")]
        public event DropDownValueChangedEventHandler ValueChanged
        {
            add { Events.AddHandler(ServerEvent_ValueChanged, value); }
            remove { Events.RemoveHandler(ServerEvent_ValueChanged, value); }
        }
        #endregion //ValueChanged

        #region SelectionChanged
        /// <summary>
        /// This event is fired when the selection of the items changes.
        /// </summary>
        [LocalizedDescription("LD_DD_E_SelectionChanged")]
        public event DropDownSelectionChangedEventHandler SelectionChanged
        {
            add { Events.AddHandler(ServerEvent_SelectionChanged, value); }
            remove { Events.RemoveHandler(ServerEvent_SelectionChanged, value); }
        }
        #endregion //SelectionChanged

        #region ItemsRequested
        /// <summary>
        /// This event is fired during call back.
        /// </summary>
        [LocalizedDescription("LD_DD_E_ItemsRequested")]
        public event DropDownItemsRequestedEventHandler ItemsRequested
        {
            add { Events.AddHandler(ServerEvent_ItemsRequested, value); }
            remove { Events.RemoveHandler(ServerEvent_ItemsRequested, value); }
        }
        #endregion //ItemsRequested

        #region ItemAdded
        /// <summary>
        /// This event is fired when an item is added on client side.
        /// </summary>
        [LocalizedDescription("LD_DD_E_ItemAdded")]
        public event DropDownItemAddedEventHandler ItemAdded
        {
            add { Events.AddHandler(ServerEvent_ItemAdded, value); }
            remove { Events.RemoveHandler(ServerEvent_ItemAdded, value); }
        }
        #endregion //ItemAdded

        #region ItemRemoved
        /// <summary>
        /// This event is fired when an item is removed on client side.
        /// </summary>
        [LocalizedDescription("LD_DD_E_ItemRemoved")]
        public event DropDownItemRemovedEventHandler ItemRemoved
        {
            add { Events.AddHandler(ServerEvent_ItemRemoved, value); }
            remove { Events.RemoveHandler(ServerEvent_ItemRemoved, value); }
        }
        #endregion //ItemRemoved

        #region ItemInserted
        /// <summary>
        /// This event is fired when an item is inserted on client side.
        /// </summary>
        [LocalizedDescription("LD_DD_E_ItemInserted")]
        public event DropDownItemInsertedEventHandler ItemInserted
        {
            add { Events.AddHandler(ServerEvent_ItemInserted, value); }
            remove { Events.RemoveHandler(ServerEvent_ItemInserted, value); }
        }
        #endregion //ItemInserted

        #region ItemBound
        /// <summary>
        /// This event is fired when an item is bound to a data source.
        /// </summary>
        [LocalizedDescription("LD_DD_E_ItemBound")]
        public event DropDownItemBoundEventHandler ItemBound
        {
            add { Events.AddHandler(ServerEvent_ItemBound, value); }
            remove { Events.RemoveHandler(ServerEvent_ItemBound, value); }
        }
        #endregion //ItemBound

        #region FireEvents
        /// <summary>
        /// Fires after the value changes.
        /// </summary>
        /// <param name="e">DropDownValueChangedEventArgs</param>
        protected internal virtual void OnValueChanged(DropDownValueChangedEventArgs e)
        {
            DropDownValueChangedEventHandler d = (DropDownValueChangedEventHandler)Events[ServerEvent_ValueChanged];
            if (null != d)
                d(this, e);
        }

        /// <summary>
        /// Fires after the selection of the items changes.
        /// </summary>
        /// <param name="e">DropDownSelectionChangedEventArgs</param>
        protected internal virtual void OnSelectionChanged(DropDownSelectionChangedEventArgs e)
        {
            DropDownSelectionChangedEventHandler d = (DropDownSelectionChangedEventHandler)Events[ServerEvent_SelectionChanged];
            if (null != d)
                d(this, e);
        }

        /// <summary>
        /// Fires on callback.
        /// </summary>
        /// <param name="e">DropDownItemsRequestedEventArgs</param>
        protected internal virtual void OnItemsRequested(DropDownItemsRequestedEventArgs e)
        {
            DropDownItemsRequestedEventHandler d = (DropDownItemsRequestedEventHandler)Events[ServerEvent_ItemsRequested];
            if (null != d)
                d(this, e);
        }

        /// <summary>
        /// Fires after an item was added during callback.
        /// </summary>
        /// <param name="e">DropDownItemAddedEventArgs</param>
        protected internal virtual void OnItemAdded(DropDownItemAddedEventArgs e)
        {
            DropDownItemAddedEventHandler d = (DropDownItemAddedEventHandler)Events[ServerEvent_ItemAdded];
            if (null != d)
                d(this, e);
        }

        /// <summary>
        /// Fires after an item was removed during callback.
        /// </summary>
        /// <param name="e">DropDownItemRemovedEventArgs</param>
        protected internal virtual void OnItemRemoved(DropDownItemRemovedEventArgs e)
        {
            DropDownItemRemovedEventHandler d = (DropDownItemRemovedEventHandler)Events[ServerEvent_ItemRemoved];
            if (null != d)
                d(this, e);
        }

        /// <summary>
        /// Fires after an item was inserted during callback.
        /// </summary>
        /// <param name="e">DropDownItemInsertedEventArgs</param>
        protected internal virtual void OnItemInserted(DropDownItemInsertedEventArgs e)
        {
            DropDownItemInsertedEventHandler d = (DropDownItemInsertedEventHandler)Events[ServerEvent_ItemInserted];
            if (null != d)
                d(this, e);
        }

        /// <summary>
        /// Fires local DropDown event for item bound.
        /// </summary>
        /// <param name="e">DropDownItemBoundEventArgs</param>
        protected internal virtual void OnItemBound(DropDownItemBoundEventArgs e)
        {
            DropDownItemBoundEventHandler d = (DropDownItemBoundEventHandler)Events[ServerEvent_ItemBound];
            if (null != d)
                d(this, e);
        }
        #endregion //FireEvents
        #endregion //Events

        #region Child control utilities
        #region CreateItemsCollection

        /// <summary>
        ///   ¡¡ DO NOT USE !! - for internal purposes only
        /// </summary>
        protected internal override ObjectCollection CreateItemsCollection(CollectionUIObject item)
        {
            return new DropDownItemCollection();
        }
        #endregion //CreateItemsCollection

        #region CreateItem

        /// <summary>
        ///   ¡¡ DO NOT USE !! - for internal purposes only
        /// </summary>
        protected internal override CollectionUIObject CreateItem()
        {
            return new DropDownItem();
        }

        /// <summary>
        /// Wrapper for virtual method...
        /// </summary>
        /// <returns></returns>
        internal CollectionUIObject CallCreateItem()
        {
            return this.CreateItem();
        }
        #endregion //CreateItem

        #region CreateBindingManager

        /// <summary>
        ///   ¡¡ DO NOT USE !! - for internal purposes only
        /// </summary>
        protected override DataBindingManager CreateDataBindingManager(WebControl control)
        {
            return new DropDownDataBindingManager(control);
        }
        #endregion //CreateBindingManager

        #region CreateDataBinding

        /// <summary>
        ///   ¡¡ DO NOT USE !! - for internal purposes only
        /// </summary>
        protected override Infragistics.Web.UI.Framework.Data.DataBinding CreateDataBinding()
        {
            return new DropDownItemBinding(this);
        }
        #endregion //CreateDataBinding

        #endregion //Child control utilities

        #region Callback

        /// <summary>
        /// Will get called from base.Callback(CallbackObject)
        /// </summary>
        protected override void CallbackCreated(CallbackObject callbackObject)
        {
            // avoiding processing callback events twice with grid editor
            if (_isGridEditor && _callbackCreatedProcessed)
            {
                return;
            }
            _callbackCreatedProcessed = true;
            // When no type is given, the callback is an auto postback. CallbackRender applies the
            // same default, so both methods branch on the same value.
            if (!callbackObject.Context.ContainsKey("type"))
                callbackObject.Context["type"] = "autopostback";
            string type = callbackObject.Context["type"] as string;
            List<DropDownItem> items = new List<DropDownItem>();
            if (type == "add")
            {
                DropDownItem newItem = new DropDownItem();
                string callJSONString = (string)callbackObject.Context["props"];
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                Dictionary<string, object> props = serializer.DeserializeObject(callJSONString) as Dictionary<string, object>;
                if (props != null && props.Count > 0)
                {
                    newItem.LoadCallbackProps(props);
                    this.Items.Add(newItem);
                    items.Add(newItem);
                    DropDownItemAddedEventArgs e = new DropDownItemAddedEventArgs(newItem);
                    // The server events are not raised here. A Pair is queued in RunBot.EventList
                    // under a string key, and DataBind looks for the "itemsRequested" key in that
                    // same list.
                    RunBot.EventList.Add(new Pair("added", e));
                }
            }
            else if (type == "remove")
            {
                // The index comes from the client's callback context and is used to index Items
                // directly. A value outside the collection makes the indexer throw.
                int index = (int)callbackObject.Context["index"];
                DropDownItem removedItem = this.Items[index];
                this.Items.RemoveAt(index);
                DropDownItemRemovedEventArgs e = new DropDownItemRemovedEventArgs(removedItem);
                RunBot.EventList.Add(new Pair("removed", e));
            }
            else if (type == "insert")
            {
                DropDownItem newItem = new DropDownItem();
                int index = (int)callbackObject.Context["index"];
                string callJSONString = (string)callbackObject.Context["props"];
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                Dictionary<string, object> props = serializer.DeserializeObject(callJSONString) as Dictionary<string, object>;
                if (props != null && props.Count > 0)
                {
                    newItem.LoadCallbackProps(props);
                    this.Items.Insert(index, newItem);
                    items.Add(newItem);
                    DropDownItemInsertedEventArgs e = new DropDownItemInsertedEventArgs(newItem, index);
                    RunBot.EventList.Add(new Pair("inserted", e));
                }
            }
            else if (type == "itemsRequested")
            {
                // This flag stops DataBind from clearing the typed text and the selection during a
                // server-side filter request.
                this._isAutoFilterOnServer = true;
                string callJSONString = (string)callbackObject.Context["props"];
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                Dictionary<string, object> props = serializer.DeserializeObject(callJSONString) as Dictionary<string, object>;
                string filterValue = null;
                if (props != null && props.Count > 0)
                {
                    foreach (KeyValuePair<string, object> param in props)
                    {
                        object[] pair = param.Value as object[];
                        // Each entry in props is an [key, value] array. The entry whose key is the
                        // integer 28 carries the filter text, which is the same slot that is read
                        // below when props is empty. The slot is cleared afterwards so that an old
                        // filter is not reused.
                        if (pair.Length > 0 && pair[0] is int && (int)pair[0] == 28)
                            filterValue = pair[1] as string;
                    }
                }
                else
                {
                    filterValue = RunBot.GetValue(28, (string)null);
                }
                if (filterValue == null)
                {
                    // As a last resort the current text is used, after undoing the client's URI
                    // escaping. A null CurrentValue is treated as empty text.
                    filterValue = Uri.UnescapeDataString(this.CurrentValue ?? string.Empty);
                }
                DropDownItemsRequestedEventArgs e = new DropDownItemsRequestedEventArgs(filterValue);
                RunBot.EventList.Add(new Pair("itemsRequested", e));
                RunBot.SetValue(28, null);
            }
            else if (type == "pagerMoreResults")
            {
                // loading additional items from server
                this._isLoadOnDemand = true;
                CurrentPage = CurrentPage + 1;
                DataBind();
            }
            else if (type == "gotoPage")
            {
                this._isPagingRequest = true;
                string newValue = callbackObject.Context["value"] as string;
                // The pager posts either the text of the first or last page link or a one-based
                // page number. That number is converted to the zero-based CurrentPage. Text that
                // is not a number leaves the page unchanged.
                if (newValue == this.PagerSettings.FirstPageText)
                {
                    CurrentPage = 0;
                }
                else if (newValue == this.PagerSettings.LastPageText)
                {
                    CurrentPage = LastPageIndex;
                }
                else
                {
                    int newPageIndex = 0;
                    if (int.TryParse(callbackObject.Context["value"] as string, out newPageIndex))
                    {
                        CurrentPage = newPageIndex - 1;
                    }
                }
                DataBind();
            }
            else if (type == "prevPage")
            {
                this._isPagingRequest = true;
                // Page 0 is the lower bound, and the data is rebound even when the page did not
                // change.
                if (CurrentPage - 1 >= 0)
                {
                    CurrentPage -= 1;
                }
                DataBind();
            }
            else if (type == "nextPage")
            {
                this._isPagingRequest = true;
                // The upper bound is the LastPageIndex stored by the last page count. Unlike
                // prevPage, nothing is rebound when the page is already the last one.
                if (CurrentPage + 1 <= LastPageIndex)
                {
                    CurrentPage += 1;
                    DataBind();
                }
            }
            else if (type == "firstPage")
            {
                this._isPagingRequest = true;
                CurrentPage = 0;
                DataBind();
            }
            else if (type == "lastPage")
            {
                this._isPagingRequest = true;
                CurrentPage = LastPageIndex;
                DataBind();
            }

            // The items that were added are handed to CallbackRender through the shared context,
            // so their addresses can be sent back to the client.
            if (items.Count > 0)
            {
                callbackObject.Context.Add("newItems", items);
            }
        }

        /// <summary>
        /// Will get called by the base framework after the CallbackCreated()
        /// </summary>
        protected override void CallbackRender(CallbackObject callbackObject)
        {
            if (!callbackObject.Context.ContainsKey("type"))
                callbackObject.Context["type"] = "autopostback";
            string type = callbackObject.Context["type"] as string;
            List<DropDownItem> newItems = null;
            if (callbackObject.Context.ContainsKey("newItems"))
            {
                newItems = callbackObject.Context["newItems"] as List<DropDownItem>;
            }
            // The return list has a fixed order: client state first, then the items HTML, then the
            // pager HTML (only when paging is enabled), then the addresses of new items. The
            // client reads the entries by position, so this order must not change.
            StringBuilder outerBuilder = new StringBuilder();
            ((IClientState)this.RunBot).WriteClientState(outerBuilder);
            callbackObject.ReturnList.Add(outerBuilder.ToString());
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);

            // Item changes, filtering and auto postbacks all render the full item list again.
            if (type.Equals("itemsRequested") || type.Equals("add") || type.Equals("remove") || type.Equals("insert") || type.Equals("autopostback"))
            {
                this.RunBot.InitializeXAttributes();
                ((DropDownRenderer)this.Renderer).RenderItems(htw, false);
            }
            else if (type.Equals("pagerMoreResults") || type.Equals("prevPage") || type.Equals("nextPage") || type.Equals("gotoPage") || type.Equals("firstPage") || type.Equals("lastPage"))
            {
                this.RunBot.InitializeXAttributes();
                // Load on demand renders only the rows that were appended. The other paging
                // actions render the full list for the new page.
                if (type.Equals("pagerMoreResults"))
                    ((DropDownRenderer)this.Renderer).RenderLoadOnDemandItems(htw);
                else
                    ((DropDownRenderer)this.Renderer).RenderItems(htw, false);
            }
            // The items HTML entry is added even when it is empty, so that the entries after it
            // keep their positions.
            callbackObject.ReturnList.Add(sw.ToString());
            if (this.EnablePaging)
            {
                StringWriter sw2 = new StringWriter();
                HtmlTextWriter htw2 = new HtmlTextWriter(sw2);
                ((DropDownRenderer)this.Renderer).RenderPager(htw2); //render pager html
                callbackObject.ReturnList.Add(sw2.ToString());
            }
            if (newItems != null)
            {
                string[] addrs = new string[newItems.Count];
                for (int i = 0; i < newItems.Count; i++)
                {
                    // the client accesses the new items through their full addresses
                    addrs[i] = newItems[i].FullAddress;
                }
                callbackObject.ReturnList.Add(addrs);
            }
        }
        #endregion //Callback

        #region Internal Methods

        #region ClearSelection
        /// <summary>
        /// Clears the selection, the current value and the active item.
        /// </summary>
        public void ClearSelection()
        {
            ClearSelectionInternal();
            RunBot.SetValue(7, -1);
            this.CurrentValue = null;
            // The active item's flag is cleared as well. This only uses the indexer when the
            // stored active index is not -1.
            if (this.ActiveItemIndex != DefaultSelectedItemIndex)
            {
                this.Items[this.ActiveItemIndex].SetValue(9, false);
                RunBot.SetValue(41, -1);
            }
        }

        /// <summary>
        /// Iterates the Items collection and calls DropDownItem.Selected = false
        /// </summary>
        private void ClearSelectionInternal()
        {
            // This clears only the item flags. Slot 7 and CurrentValue are left alone, which lets
            // the property setters set their own values afterwards.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (null != this.Items[i])
                {
                    this.Items[i].Selected = false;
                }
            }
        }
        #endregion //ClearSelection

        #region AutoCompleteFirstMatch
        /// <summary>
        /// Method that checks for matches and if there is a match selects it.
        /// </summary>
        internal void AutoCompleteFirstMatch()
        {
            // There is nothing to match against an empty text.
            if (CurrentValue == null || CurrentValue == string.Empty)
                return;
            if (EnableCaseSensitivity)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    // This selects the first item whose text starts with the typed text, then
                    // widens CurrentValue to that item's full text. The item is marked selected
                    // only when AutoSelectOnMatch is on. For example, "ap" becomes "Apple" in the
                    // case-insensitive branch. It does not become "Apple" in the case-sensitive
                    // branch unless the typed text is "Ap".
                    if (Items[i].Text.StartsWith(this.CurrentValue))
                    {
                        this.CurrentValue = Items[i].Text;
                        if (this.AutoSelectOnMatch)
                        {
                            this.Items[i].Selected = true;
                        }
                        return;
                    }
                }
                return;
            }
            else
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    // ToLowerInvariant makes the comparison ignore case in the same way for every
                    // culture.
                    if (Items[i].Text.ToLowerInvariant().StartsWith(CurrentValue.ToLowerInvariant()))
                    {
                        this.CurrentValue = Items[i].Text;
                        if (this.AutoSelectOnMatch)
                        {
                            this.Items[i].Selected = true;
                        }
                        break;
                    }
                }
            }
        }
        #endregion //AutoCompleteFirstMatch

        #region Filtering
        /// <summary>
        /// Gets the filter rule's string... Used in overriding DataBind
        /// </summary>
        /// <param name="columnKey"></param>
        /// <param name="prev"></param>
        /// <returns></returns>
        internal string GetFilterRuleString(string columnKey, string prev)
        {
            // A null prev falls back to the editor text. The value is URL-decoded because the
            // client sends the text URL-encoded.
            string currentValue = prev == null ? this.CurrentValue : prev;
            if (!string.IsNullOrEmpty(currentValue))
            {
                currentValue = HttpUtility.UrlDecode(currentValue);
            }
            if (string.IsNullOrEmpty(currentValue))
                return "";
            DataSourceObjectView view = GetDataView();
            // The adapter type decides the filter syntax. A queryable adapter gets method-call
            // expressions, a dynamic adapter gets Entity SQL with the it. prefix, and everything
            // else gets DataView RowFilter syntax.
            if (view != null && view.DataAdapter != null && view.DataAdapter is IQueryableDataSourceAdapter)
            {
                return this.GetFilterRuleStringLQ(columnKey, currentValue);
            }
            else if (view != null && view.DataAdapter != null && view.DataAdapter is DynamicDataSourceAdapter)
            {
                return this.GetFilterRuleStringEntity(columnKey, currentValue);
            }
            else
            {
                return this.GetFilterRuleStringGeneral(columnKey, currentValue);
            }
        }

        /// <summary>
        /// Returns the filter rule string for general data source
        /// </summary>
        /// <param name="columnKey"></param>
        /// <param name="filterValue"></param>
        /// <returns></returns>
        protected string GetFilterRuleStringGeneral(string columnKey, string filterValue)
        {
            return this.GetFilterRuleStringInternal(columnKey, filterValue, false, false);
        }

        /// <summary>
        /// Builds row filter rule considering Entity data source.
        /// </summary>
        /// <param name="columnKey"></param>
        /// <param name="filterValue"></param>
        /// <returns></returns>
        protected string GetFilterRuleStringEntity(string columnKey, string filterValue)
        {
            return this.GetFilterRuleStringInternal(columnKey, filterValue, true, false);
        }

        /// <summary>
        /// Gets the filter rule string for general and Entity data sources
        /// </summary>
        /// <param name="columnKey">The column key string used to build the filter rule</param>
        /// <param name="filterValue">The filter value string used to build the filter rule</param>
        /// <param name="isEntity">the criteria string is entity sql</param>
        /// <param name="allowEmptyVals">whether an empty filter value builds a rule</param>
        /// <returns></returns>
        protected string GetFilterRuleStringInternal(string columnKey, string filterValue, bool isEntity, bool allowEmptyVals)
        {
            if (string.IsNullOrEmpty(filterValue) && !allowEmptyVals)
            {
                return "";
            }
            // Brackets keep column names that contain spaces or reserved words valid in the filter
            // expression.
            columnKey = isEntity ? EntityEncodeColumnName(columnKey) : SQLEncodeColumnName(columnKey);
            switch (this.AutoFilterQueryType)
            {
                case AutoFilterQueryTypes.StartsWith:
                    // StartsWith, Contains and EndsWith map onto LIKE with % wildcards around the
                    // encoded value. For example, "ab" with StartsWith on column Name gives [Name]
                    // LIKE 'ab%'.
                    return columnKey + " LIKE '" + this.SQLEncode(filterValue) + "%'";
                case AutoFilterQueryTypes.Contains:
                    return columnKey + " LIKE '%" + this.SQLEncode(filterValue) + "%'";
                case AutoFilterQueryTypes.DoesNotContain:
                    return columnKey + " NOT LIKE '%" + this.SQLEncode(filterValue) + "%'";
                case AutoFilterQueryTypes.DoesNotEqual:
                    int iValue;
                    // A value that parses as a number is compared without quotes, for example
                    // [Id]<>5. Anything else is compared as a quoted string, with single quotes
                    // doubled.
                    if (int.TryParse(filterValue, out iValue))
                        return columnKey + "<>" + iValue;
                    float fValue;
                    if (float.TryParse(filterValue, out fValue))
                        return columnKey + "<>" + fValue;
                    return columnKey + "<>'" + HttpUtility.HtmlDecode(filterValue).Replace("'", "''") + "'";
                case AutoFilterQueryTypes.EndsWith:
                    return columnKey + " LIKE '%" + this.SQLEncode(filterValue) + "'";
                case AutoFilterQueryTypes.Equals:
                    int i;
                    // The same number check as above, so that "5" compares as [Id]=5 against
                    // numeric columns.
                    if (int.TryParse(filterValue, out i))
                        return columnKey + "=" + i;
                    float f;
                    if (float.TryParse(filterValue, out f))
                        return columnKey + "=" + f;
                    return columnKey + "='" + HttpUtility.HtmlDecode(filterValue).Replace("'", "''") + "'";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Gets the filter rule string used for queryable data sources.
        /// </summary>
        /// <param name="columnKey">The column key string used to build the filter rule</param>
        /// <param name="filterValue">The filter value string used to build the filter rule</param>
        /// <returns></returns>
        protected string GetFilterRuleStringLQ(string columnKey, string filterValue)
        {
            if (string.IsNullOrEmpty(filterValue))
                return "";
            // The value goes inside a double-quoted string literal in the expression, so its
            // double quotes are doubled first.
            filterValue = QueryStringLiteralEncode(filterValue);
            AutoFilterQueryTypes queryType = this.AutoFilterQueryType;
            switch (queryType)
            {
                case AutoFilterQueryTypes.StartsWith:
                    return columnKey + ".StartsWith(\"" + filterValue + "\")";
                case AutoFilterQueryTypes.Contains:
                    return columnKey + ".Contains(\"" + filterValue + "\")";
                case AutoFilterQueryTypes.DoesNotContain:
                    return "!(" + columnKey + ".Contains(\"" + filterValue + "\"))";
                case AutoFilterQueryTypes.DoesNotEqual:
                    return "!(" + columnKey + ".Equals(\"" + filterValue + "\"))";
                case AutoFilterQueryTypes.EndsWith:
                    return columnKey + ".EndsWith(\"" + filterValue + "\")";
                case AutoFilterQueryTypes.Equals:
                    return columnKey + ".Equals(\"" + filterValue + "\")";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Doubles the double quotes of a value placed inside a double-quoted query string literal.
        /// </summary>
        private static string QueryStringLiteralEncode(string text)
        {
            // For example, say "hi" becomes say ""hi"" inside the literal.
            return text.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Encloses a column name in brackets.
        /// </summary>
        internal string SQLEncodeColumnName(string column)
        {
            // A closing bracket in the name is escaped, so the bracketed name cannot end early.
            column = column.Replace("]", "\\]");
            return "[" + column + "]";
        }

        /// <summary>
        /// Encloses a column name in brackets for Entity SQL.
        /// </summary>
        internal string EntityEncodeColumnName(string column)
        {
            column = column.Replace("]", "\\]");
            return "it." + "[" + column + "]";
        }

        /// <summary>
        /// Escapes a value for use inside a LIKE pattern.
        /// </summary>
        private string SQLEncode(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // The client may send quotes and backslashes still URL-encoded, so %22 and %5C are
                // turned back into those characters before HTML decoding.
                text = text.Replace("%22", "\"").Replace("%5C", "\\");
            }
            text = HttpUtility.HtmlDecode(text);
            // [ and ] are wrapped first, because the later steps add brackets of their own. For
            // example, a[b becomes a[[]b.
            if (text.Contains("[") || text.Contains("]"))
            {
                string encodedString = string.Empty;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '[')
                    {
                        encodedString += "[[]";
                    }
                    else if (text[i] == ']')
                    {
                        encodedString += "[]]";
                    }
                    else
                    {
                        encodedString += text[i];
                    }
                }
                text = encodedString;
            }
            // Single quotes are doubled so they stay inside the quoted literal. % and * are
            // wrapped in brackets so they match literally instead of acting as wildcards.
            text = text.Replace("'", "''");
            text = text.Replace("%", "[%]");
            text = text.Replace("*", "[*]");
            return text;
        }
        #endregion //Filtering

        #region Multiselection
        /// <summary>
        /// Builds the current value from the texts of the selected items.
        /// </summary>
        private void ConstructCurrentValue()
        {
            List<DropDownItem> items = this.SelectedItems;
            StringBuilder sb = new StringBuilder();
            string separator = this.MultiSelectValueDelimiter;
            // An empty delimiter falls back to the default comma, so the item texts are never run
            // together.
            if (string.IsNullOrEmpty(separator))
                separator = MultiSelectDelimiter;
            int index = 0;
            foreach (DropDownItem item in items)
            {
                if (index > 0)
                {
                    sb.Append(separator);
                    sb.Append(item.Text);
                }
                else
                {
                    sb.Append(item.Text);
                }
                index++;
            }
            // CurrentValue is not overwritten when no item is selected, so custom text is kept in
            // that case.
            if (sb.ToString() != string.Empty)
            {
                this.CurrentValue = sb.ToString();
            }
        }
        #endregion //Multiselection

        #region AutoFilter Sort Order
        /// <summary>
        /// Returns the sort string generated from the sort order  selected
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue("")]
        public string Sort
        {
            get
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder(128);
                builder.Append(this.TextField);
                if (this.AutoFilterSortOrder == DropDownAutoFilterSortOrder.Descending)
                {
                    builder.Append(" DESC");
                }
                else if (this.AutoFilterSortOrder == DropDownAutoFilterSortOrder.Ascending)
                {
                    builder.Append(" ASC");
                }
                return builder.ToString();
            }
            set
            {
            }
        }
        #endregion //AutoFilter Sort Order

        #region Control State
        protected internal object ControlState
        {
            get { return _controlState; }
        }

        /// <summary>
        /// Restores the current value, page and selected index.
        /// </summary>
        protected override void LoadControlState(object savedState)
        {
            // The array layout matches SaveControlState: [0] CurrentValue, [1] CurrentPage, [2]
            // LastPageIndex, [3] SelectedItemIndex. Entry 2 is not restored here.
            if (savedState != null)
            {
                this._controlState = (object[])savedState;
                this.CurrentPage = (int)_controlState[1];
                int newSelIndex = (int)_controlState[3];
                // Selection is restored before CurrentValue, because the SelectedItemIndex setter
                // overwrites CurrentValue with the item's text. The saved text, which may be
                // custom text, has to be applied last.
                if (newSelIndex != SelectedItemIndex)
                {
                    SelectedItemIndex = newSelIndex;
                }
                CurrentValue = (string)_controlState[0];
            }
        }

        /// <summary>
        /// Saves the current value, page, last page index and selected index.
        /// </summary>
        protected override object SaveControlState()
        {
            // With no NullText to show, an empty editor takes the text of the selected item, or of
            // the first item when nothing is selected. This is skipped during load-on-demand
            // requests.
            if (!_isLoadOnDemand && this.CurrentValue == null && Items.Count > 0 && this.NullText == string.Empty)
            {
                CurrentValue = Items[SelectedItemIndex == -1 ? 0 : SelectedItemIndex].Text;
            }
            _controlState = new object[] { CurrentValue, CurrentPage, LastPageIndex, SelectedItemIndex };
            return _controlState;
        }
        #endregion // Control State

        #region Utility methods
        /// <summary>
        /// Returns false if view state is disabled for this control or any of its parents.
        /// </summary>
        internal bool EnableViewStateInternal
        {
            get
            {
                // This walks up the parent chain. Any ancestor with view state turned off disables
                // it for this control.
                for (Control control = this; null != control; control = control.Parent)
                {
                    if (!control.EnableViewState)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Optimized collection state is supported.
        /// </summary>
        protected internal override bool IsOptimizeCollectionsStateSupported
        {
            get { return true; }
        }
        #endregion //Utility methods

        #endregion //Internal Methods
    }
    #endregion // WebDropDown
}
