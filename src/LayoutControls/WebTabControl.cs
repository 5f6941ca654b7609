namespace Infragistics.Web.UI.LayoutControls
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.Web.UI;
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// Represents a container with <see cref="ContentTabItem">ContentTabItems</see>.
    /// </summary>
    [ ParseChildren( true ) ]
    [ ToolboxData( "<{0}:WebTab runat=server Width=\"300px\" Height=\"200px\"><Tabs><{0}:ContentTabItem runat=\"server\" Text=\"Tab 1\"></{0}:ContentTabItem><{0}:ContentTabItem runat=\"server\" Text=\"Tab 2\"></{0}:ContentTabItem></Tabs></{0}:WebTab>" )]
    [ ToolboxBitmap(typeof( WebTab ), "WebTab.png" )]
    [PersistChildren(false)]

    [Designer("Infragistics.Web.UI.Design.TabDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [ UltraLicense("WebTab")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
    public class WebTab : LayoutControl
    {
		#region Private Members

		private TabItemCollection _tabs;
		private TabAutoPostBackFlags _autoPostBackFlags;
		private TabItemCssClasses _tabItemCssClasses;
		private TabCssClasses _cssClasses;
		private TabCloseButton _closeButton;
		private TabAddNewItem _addNewTabItem;
        private TabScrollButtons _scrollButtons;
		private TabContentPane _contentPane;
		private TabPostBackOptions _postBackOptions;
		private TabMoving _tabMoving;
		private TabItemStates _tabItemStates;
		private bool _async;
		internal bool _appStylist;
		private int _newSelectedIndex = -2;
		private int _oldSelectedIndex = -2;
		private int[] _loadedIndexes;
		private bool _wasInstantiated;
		internal ContentTabItem _itemToInstantiate;

		#endregion //Private Members

		#region Constants

		private const int SelectedIndexDefault = 0;
		private const TabsOverflow TabsOverflowDefault = TabsOverflow.Reduce;
		private const bool EnableValidationDefault = true;

		private const string TabLocationID = "A";
		private const string TabOrientationID = "B";
		private const string DisplayModeID = "C";
		private const string EnableOverlappingTabsID = "D";
		private const string VerticalTextModeID = "E";
		private const string EnableActivationID = "F";
		private const string CssClassID = "CC";

		internal const string ServerEvent_SelectedIndexChanged = "SelectedIndexChanged";
		internal const string ServerEvent_TabItemClosed = "TabItemClosed";
		internal const string ServerEvent_TabItemAdded = "TabItemAdded";
		internal const string ServerEvent_TabItemsMoved = "TabItemsMoved";

		#endregion //Constants

		#region Properties

		#region Public Properties

		#region TabOrientation

		/// <summary>
		/// Gets/sets the tab orientation.
		/// </summary>
		/// <seealso cref="TabLocation"/>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_TabOrientation" ) ]
		[ DefaultValue( Orientation.Horizontal ) ]
		public Orientation TabOrientation
		{
			// The string keys "A" to "F" and the numeric keys 1 to 8 index separate values in the
			// RunBot store. A new property needs a key that none of these already use.
			get { return ( Orientation ) RunBot.GetValue( TabOrientationID, 0 ); }
			set 
			{ 
				// Orientation and location depend on each other, so the bot recomputes both after
				// either one changes.
				RunBot.SetValue( TabOrientationID, ( int ) value );
				( ( TabBot ) RunBot ).ResetLocationAndOrientation(); 
			}
		}

		#endregion //TabOrientation

		#region TabLocation
		/// <summary>
		/// Gets/sets the tab location.
		/// </summary>
		/// <seealso cref="TabOrientation"/>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_TabLocation" ) ]
		[ DefaultValue( TabLocation.TopLeft ) ]
		public TabLocation TabLocation
		{
			get { return ( TabLocation ) RunBot.GetValue( TabLocationID, 0 ); }
			set 
			{ 
				RunBot.SetValue( TabLocationID, ( int ) value );
				( ( TabBot ) RunBot ).ResetLocationAndOrientation(); 
			}
		}
		#endregion //TabLocation

		#region DisplayMode
		/// <summary>
		/// Gets/sets the tab display mode.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_DisplayMode" ) ]
		[ DefaultValue( TabDisplayMode.SingleRow ) ]
		public TabDisplayMode DisplayMode
		{
			get { return ( TabDisplayMode ) RunBot.GetValue( DisplayModeID, 0 ); }
			set { RunBot.SetValue( DisplayModeID, ( int ) value ); }
		}
		#endregion //DisplayMode

		#region EnableOverlappingTabs
		/// <summary>
		/// Gets/sets whether tabs should overlap.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_EnableOverlappingTabs" ) ]
		[ DefaultValue( false ) ]
		public bool EnableOverlappingTabs
		{
			get { return RunBot.GetValue( EnableOverlappingTabsID, false ); }
			set { RunBot.SetValue( EnableOverlappingTabsID, value ); }
		}
		#endregion //EnableOverlappingTabs

		#region VerticalTextMode
		/// <summary>
		/// Gets/sets how text should be rendered in vertical tabs.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_VerticalTextMode" ) ]
		[ DefaultValue( TabVerticalTextMode.LineBreaks ) ]
		public TabVerticalTextMode VerticalTextMode
		{
			get { return ( TabVerticalTextMode ) RunBot.GetValue( VerticalTextModeID, 0 ); }
			set { RunBot.SetValue( VerticalTextModeID, ( int ) value ); }
		}
		#endregion //VerticalTextMode

		#region EnableActivation
		/// <summary>
		/// Gets/sets whether selection changes on hover.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_EnableActivation" ) ]
		[ DefaultValue( false ) ]
		public bool EnableActivation
		{
			get { return RunBot.GetValue( EnableActivationID, false ); }
			set { RunBot.SetValue( EnableActivationID, value ); }
		}
		#endregion //EnableActivation

		#region TabItemSize

		/// <summary>
		/// Gets/sets the <see cref="ContentTabItem"/> size.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The size specified through this property will be applied
		/// only to the <see cref="ContentTabItem">ContentTabItems</see>.
		/// For example, if the <see cref="TabOrientation"/> is Vertical
		/// only the width of the items will be modified to match this size.
		/// </para>
		/// </remarks>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_TabItemSize" ) ]
		[ DefaultValue( typeof( Unit ), "" ) ]
		public Unit TabItemSize
		{
			get
			{
				// Key 1 stores the size as a string, either empty, "<n>px" or "<n>%". An empty
				// string reads back as Unit.Empty.
				string val = RunBot.GetValue( 1, string.Empty );
				if ( val.Length == 0 )
					return Unit.Empty;

				return Unit.Parse( val, CultureInfo.InvariantCulture );
			}
			set
			{
				string val = string.Empty;
				if ( !value.IsEmpty )
				{
					// The value is truncated to an int, and only values above zero in pixel or
					// percentage units are stored. For example, 12.7px is stored as "12px", while
					// 0px or 3em store an empty string.
					int v = ( int ) value.Value;
					if ( v > 0 )
					{
						if ( value.Type.Equals( UnitType.Pixel ) )
							val = string.Format( CultureInfo.InvariantCulture, "{0}px", v );
						else if ( value.Type.Equals( UnitType.Percentage ) )
							val = string.Format( CultureInfo.InvariantCulture, "{0}%", v );
					}
				}
				RunBot.SetValue( 1, val );
			}
		}

		#endregion //TabItemSize

		#region TextOverflow
		/// <summary>
		/// Gets/sets how to render overflowing text in the tab headers.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_TextOverflow" ) ]
		[ DefaultValue( TabTextOverflow.Clip ) ]
		public TabTextOverflow TextOverflow
		{
			get { return ( TabTextOverflow ) RunBot.GetValue( 2, 0 ); }
			set { RunBot.SetValue( 2, ( int ) value ); }
		}
		#endregion //TextOverflow

		#region SelectedIndex

		/// <summary>
		/// Gets/sets the index of the selected <see cref="ContentTabItem"/>.
		/// </summary>
		/// <seealso cref="Tabs"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WebTab_P_SelectedIndex")]
		[DefaultValue( SelectedIndexDefault )]
		public int SelectedIndex
		{
			// Key 3 in the RunBot store; its default of 0 selects the first tab.
			get { return RunBot.GetValue( 3, SelectedIndexDefault ); }
			set
			{
				RunBot.SetValue( 3, value );

				// if the value of the property has been changed, 
				// then check whether the templates need to be instantiated.
				bool checkTemplates = false;
				int origIndex = _newSelectedIndex;
				_newSelectedIndex = value;
				// origIndex > -2 shows the index had already been set or read in this request, so
				// a real change with load on demand may have to instantiate the newly selected
				// tab.
				if ( origIndex > -2 && value >= 0 && value != origIndex && PostBackOptions.EnableLoadOnDemand )
				{
					// the value of the property has changed - check whether
					// we need to instantiate the item in the new tab
					checkTemplates = true;
				}
				else if ( _wasInstantiated && _tabs != null 
					&& value >= 0 && value < _tabs.Count // make sure that the value is valid so it doesn't fail
					&& !_tabs[ value ].WasInstantiated )
				{
					// the tab may not have been instantiated during the asynchronous
					// postback, so check whether it needs to be instantiated now
					checkTemplates = true;
				}

				if ( checkTemplates )
				{
					this.CheckTemplates();
				}
			}
		}
		#endregion //SelectedIndex

		#region TabsOverflow
		/// <summary>
		/// Gets/sets how to render tabs when they don't fit in the tab header area.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_TabsOverflow" ) ]
		[ DefaultValue( TabsOverflow.Reduce ) ]
		public TabsOverflow TabsOverflow
		{
			// Key 4 defaults to 1, which is expected to match TabsOverflowDefault, Reduce.
			get { return ( TabsOverflow ) RunBot.GetValue( 4, 1 ); }
			set { RunBot.SetValue( 4, ( int ) value ); }
		}
		#endregion //TabsOverflow

		#region EnableValidation
		/// <summary>
		/// Gets/sets whether the validation controls (RequiredFieldValidator) must validate in order for the tab to be selected.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_EnabledValidation" ) ]
		[ DefaultValue( WebTab.EnableValidationDefault ) ]
		public bool EnableValidation
		{
			get { return RunBot.GetValue( 5, EnableValidationDefault ); }
			set { RunBot.SetValue( 5, value ); }
		}
		#endregion //EnableValidation

		#region VisibleHeader
		/// <summary>
		/// Gets/sets whether to render the tab header area.
		/// </summary>
		/// <seealso cref="VisibleContent"/>
		[ DefaultValue( true ) ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_VisibleHeader" ) ]
		public bool VisibleHeader
		{
			get { return RunBot.GetValue( 7, true ); }
			set { RunBot.SetValue( 7, value ); }
		}
		#endregion //VisibleHeader

		#region VisibleContent
		/// <summary>
		/// Gets/sets whether to render the tab content area.
		/// </summary>
		/// <seealso cref="VisibleHeader"/>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_VisibleContent" ) ]
		[ DefaultValue( true ) ]
		public bool VisibleContent
		{
			get { return RunBot.GetValue( 8, true ); }
			set { RunBot.SetValue( 8, value ); }
		}
		#endregion //VisibleContent

		#region ScrollPosition
		internal int ScrollPosition
		{
			get { return RunBot.GetValue( 6, 0 ); }
			// Negative positions are clamped to 0.
			set { RunBot.SetValue( 6, ( value < 0 ) ? 0 : value ); }
		}
		#endregion //ScrollPosition

		#region AccessKey
		/// <summary>
		/// Gets/sets the accesskey for the control.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This property is currently not used by the <b>WebTab</b>.</p>
		/// </remarks>
        [Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override string AccessKey
		{
			get { return base.AccessKey; }
			set { base.AccessKey = value; }
		}
		#endregion //AccessKey

		#region CssClass
		/// <summary>
		/// Gets/sets the css classname used by the <b>WebTab</b>.
		/// </summary>
		[ Browsable( false ) ]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override string CssClass
		{
			// The CssClass property is hidden and always empty. Styling goes through CssClasses.
			get { return string.Empty; }
			set { }
		}
		#endregion //CssClass

		#region ClientEvents

		/// <summary>
		/// Gets the client events.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_P_ClientEvents" ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		public TabClientEvents ClientEvents
		{
			get { return ( TabClientEvents ) this.GetClientEventsObject(); }
		}

		/// <summary>
		/// Creates a <see cref="ClientEventsBase"/> derived instance for the control.
		/// </summary>
		/// <returns>A new client events instance.</returns>
		protected override ClientEventsBase CreateClientEvents()
		{
			return new TabClientEvents( this, this.IsTrackingViewState );
		}
		#endregion //ClientEvents

		#region AutoPostBackFlags
		/// <summary>
		/// Returns an instance of the <see cref="TabAutoPostBackFlags">AutoPostBackFlags</see> class,
		/// which exposes a number of flags that determine whether a postback will be performed
		/// when differenct member actions are performed against the tab.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_AutoPostBackFlags" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				if ( _autoPostBackFlags == null )
					_autoPostBackFlags = new TabAutoPostBackFlags( this.IsTrackingViewState );
				return _autoPostBackFlags;
			}
		}

		/// <summary>
		/// Returns true if <see cref="AutoPostBackFlags"/> has been initialized and one or more properties exposed by this instance have been modified.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeAutoPostBackFlags()
		{
			return _autoPostBackFlags != null && !_autoPostBackFlags.IsEmpty;
		}

		/// <summary>
		/// Resets the <see cref="AutoPostBackFlags"/> to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This will not destroy the instance but instead it will reset its member values to their defaults.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetAutoPostBackFlags()
		{
			if ( this.ShouldSerializeAutoPostBackFlags() )
				this.AutoPostBackFlags.Reset();
		}
		#endregion //AutoPostBackFlags

		#region Tabs

		/// <summary>
		/// Gets the collection of <see cref="ContentTabItem"/> instances for this instance.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_Tabs" ) ]
		[ Infragistics.Web.UI.Framework.Persistence.PersistenceIgnore ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		[ Editor( "Infragistics.Web.UI.Design.ItemCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) ) ]
		public TabItemCollection Tabs
		{
			get
			{
				// The collection is created lazily and adds a plain Control to Controls on the
				// first access. That control becomes the owner of the item controls.
				if (_tabs == null)
				{
					// We need to create a control that will track the
					// view states of the items, but we don't need this
					// control to subscribe to any events so we'll use a base
					// control instad.
					System.Web.UI.Control c = new System.Web.UI.Control();

					// Controls will be null until it has been initialized which
					// will be before this property is called anyway.
					this.Controls.Add(c);
					
					_tabs = this.CreateLayoutPaneCollection();
					
					_tabs.InitializeReferences(this, c);
				}

				return _tabs;
			}
		}

		/// <summary>
		/// Returns the <see cref="Tabs">Layout Panes</see>.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeTabs()
		{
			return _tabs != null && _tabs.Count > 0;
		}

		/// <summary>
		/// Clears the <see cref="Tabs">tabs</see>.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetTabs()
		{
			if ( this.ShouldSerializeTabs() )
				this.Tabs.Clear();
		}
		#endregion //Tabs

		#region TabItemCssClasses
		/// <summary>
		/// Returns an instance of the <see cref="TabItemCssClasses">ItemCssClasses</see> class,
		/// which exposes a number of CSS class setting strings that the <see cref="WebTab">WebTab</see>
		/// uses on its child <see cref="ContentTabItem">ContentTabItems</see>.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_TabItemCssClasses" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabItemCssClasses TabItemCssClasses
		{
			get
			{
				if ( _tabItemCssClasses == null )
					_tabItemCssClasses = new TabItemCssClasses( this, null );
				return _tabItemCssClasses;
			}
		}

		/// <summary>
		/// Returns true if <see cref="TabItemCssClasses"/> has been initialized and one or more properties exposed by this instance have been modified.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeTabItemCssClasses()
		{
			return _tabItemCssClasses != null && !_tabItemCssClasses.IsEmpty;
		}

		/// <summary>
		/// Resets the <see cref="TabItemCssClasses"/> to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This will not destroy the instance but instead it will reset its member values to their defaults.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetTabItemCssClasses()
		{
			if ( this.ShouldSerializeTabItemCssClasses() )
				this.TabItemCssClasses.Reset();
		}
		#endregion //TabItemCssClasses

		#region CssClasses
		/// <summary>
		/// Returns an instance of the <see cref="TabCssClasses">TabCssClasses</see> class,
		/// which exposes a number of CSS class setting strings that
		/// the component uses when rendering output.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_CssClasses" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabCssClasses CssClasses
		{
			get
			{
				if ( _cssClasses == null )
					_cssClasses = new TabCssClasses( this );
				return _cssClasses;
			}
		}

		/// <summary>
		/// Returns true if <see cref="CssClasses"/> has been initialized and one or more properties exposed by this instance have been modified.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeCssClasses()
		{
			return _cssClasses != null && !_cssClasses.IsEmpty;
		}

		/// <summary>
		/// Resets the <see cref="CssClasses"/> to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This will not destroy the instance but instead it will reset its member values to their defaults.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetCssClasses()
		{
			if ( this.ShouldSerializeCssClasses() )
                this.CssClasses.Reset();
		}
		#endregion //CssClasses

		#region CloseButton
		/// <summary>
		/// Returns an instance of the <see cref="TabCloseButton">Tab Close Button</see> properties,
		/// which exposes properties related to the newly added tab.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_CloseButton" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabCloseButton CloseButton
		{
			get
			{
				if ( _closeButton == null )
					_closeButton = new TabCloseButton( this );
				return _closeButton;
			}
		}

		/// <summary>
		/// Returns true if <see cref="CloseButton"/> has been initialized and one or more properties exposed by this instance have been modified.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeCloseButton()
		{
			return _closeButton != null && !_closeButton.IsEmpty;
		}

		/// <summary>
		/// Resets the <see cref="CloseButton"/> to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This will not destroy the instance but instead it will reset its member values to their defaults.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetCloseButton()
		{
			if ( this.ShouldSerializeCloseButton() )
				this.CloseButton.Reset();
		}
		#endregion //CloseButton

		#region AddNewTabItem
		/// <summary>
		/// Returns an instance of the <see cref="TabAddNewItem">Add New Tab Item</see> properties,
		/// which exposes properties related to the newly added tab.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_AddNewTabItem" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabAddNewItem AddNewTabItem
		{
			get
			{
				if ( _addNewTabItem == null )
				{
					_addNewTabItem = new TabAddNewItem( this );
				}
				return _addNewTabItem;
			}
		}

		/// <summary>
		/// Returns true if <see cref="AddNewTabItem"/> has been initialized and one or more properties exposed by this instance have been modified.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeAddNewTabItem()
		{
			return _addNewTabItem != null && !_addNewTabItem.IsEmpty;
		}

		/// <summary>
		/// Resets the <see cref="AddNewTabItem"/> to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This will not destroy the instance but instead it will reset its member values to their defaults.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetAddNewTabItem()
		{
			if ( this.ShouldSerializeAddNewTabItem() )
				this.AddNewTabItem.Reset();
		}
		#endregion //AddNewTabItem

		#region ScrollButtons
		/// <summary>
		/// Returns an instance of the <see cref="TabScrollButtons">Tab Scroll Buttons</see> properties,
		/// which exposes properties used to control the visual appearance of the scroll buttons.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_ScrollButtons" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabScrollButtons ScrollButtons
		{
			get
			{
				if ( this._scrollButtons == null )
					this._scrollButtons = new TabScrollButtons( this );
				return this._scrollButtons;
			}
		}

		/// <summary>
		/// Returns true if <see cref="ScrollButtons"/> has been initialized and one or more properties exposed by this instance have been modified.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeScrollButtons()
		{
			return this._scrollButtons != null && !this._scrollButtons.IsEmpty;
		}

		/// <summary>
		/// Resets the <see cref="ScrollButtons"/> to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This will not destroy the instance but instead it will reset its member values to their defaults.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetScrollButtons()
		{
			if ( this.ShouldSerializeScrollButtons() )
				this.ScrollButtons.Reset();
		}
		#endregion //ScrollButtons

		#region ContentPane
		/// <summary>
		/// Returns an instance of <see cref="TabContentPane">TabContentPane</see> class,
		/// which defines the properties of the tab's content pane.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription( "LD_WebTab_P_ContentPane" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabContentPane ContentPane
		{
			get
			{
				if (_contentPane == null)
					_contentPane = new TabContentPane( this );
				return _contentPane;
			}
		}


		/// <summary>
		/// Returns True if this property has been modified and shouldly be persisted. Otherwise False to indicate 
		/// that the property should be ignored.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeContentPane()
		{
			return _contentPane != null && !_contentPane.IsEmpty;
		}

		/// <summary>
		/// Resets the property to its default values
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetContentPane()
		{
			if ( ShouldSerializeContentPane() )
				this.ContentPane.Reset();
		}
		#endregion //ContentPane

		#region PostBackOptions

		/// <summary>
		/// Gets the <see cref="TabPostBackOptions">PostBackOptions</see> which defines postback effects on the tab.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_PostBackOptions" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabPostBackOptions PostBackOptions
		{
			get
			{
				if ( _postBackOptions == null )
					_postBackOptions = new TabPostBackOptions( this );
				return _postBackOptions;
			}
		}

		/// <summary>
		/// Returns True if this property has been modified and shouldly be persisted. Otherwise False to indicate 
		/// that the property should be ignored.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializePostBackOptions()
		{
			return _postBackOptions != null && !_postBackOptions.IsEmpty;
		}

		/// <summary>
		/// Resets the property to its default values
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPostBackOptions()
		{
			if ( ShouldSerializePostBackOptions() )
				this.PostBackOptions.Reset();
		}
		#endregion //PostBackOptions

		#region TabMoving
		/// <summary>
		/// Returns an instance of <see cref="TabMoving">TabMoving</see> class,
		/// which defines the properties related to tabs being moved during design-time and runtime.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_TabMoving" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabMoving TabMoving
		{
			get
			{
				if (_tabMoving == null)
					_tabMoving = new TabMoving( this );
				return _tabMoving;
			}
		}


		/// <summary>
		/// Returns True if this property has been modified and shouldly be persisted. Otherwise False to indicate 
		/// that the property should be ignored.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeTabMoving()
		{
			return _tabMoving != null && !_tabMoving.IsEmpty;
		}

		/// <summary>
		/// Resets the property to its default values
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetTabMoving()
		{
			if ( ShouldSerializeTabMoving() )
				this.TabMoving.Reset();
		}
		#endregion //TabMoving

		#region TabItemStates
		/// <summary>
		/// Returns an instance of the <see cref="TabItemStates">Item states</see> properties,
		/// which exposes properties used to configure the visual settings for the states.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_TabItemStates" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public TabItemStates TabItemStates
		{
			get
			{
				if ( _tabItemStates == null )
					_tabItemStates = new TabItemStates( this );
				return this._tabItemStates;
			}
		}

		/// <summary>
		/// Returns true if <see cref="TabItemStates"/> has been initialized and one or more properties exposed by this instance have been modified.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeTabItemStates()
		{
			return _tabItemStates != null && !_tabItemStates.IsEmpty;
		}

		/// <summary>
		/// Resets the <see cref="TabItemStates"/> to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This will not destroy the instance but instead it will reset its member values to their defaults.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetTabItemStates()
		{
			if ( this.ShouldSerializeTabItemStates() )
				this.TabItemStates.Reset();
		}
		#endregion //TabItemStates

		#region AjaxIndicator
		/// <summary>
		/// Gets/sets the image and text to use when the control is in its asynchronous postback to support load on demand and dynamic update panels.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_WebTab_P_AjaxIndicator" ) ]
		[ NotifyParentProperty( true ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ PersistenceMode( System.Web.UI.PersistenceMode.InnerProperty ) ]
		public virtual AjaxIndicator AjaxIndicator
		{
			get { return this.RunBot.AjaxIndicator; }
		}

		/// <summary>
		/// Returns true if <see cref="AjaxIndicator"/> has been initialized and one or more properties exposed by this instance have been modified.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeAjaxIndicator()
		{
			// AjaxIndicator comes from the RunBot and is never null here, so no null check is
			// needed, unlike the other ShouldSerialize methods.
			return !this.AjaxIndicator.IsEmpty;
		}

		/// <summary>
		/// Resets the <see cref="AjaxIndicator"/> to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This will not destroy the instance but instead it will reset its member values to their defaults.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetAjaxIndicator()
		{
			this.AjaxIndicator.Reset();
		}
		#endregion //AjaxIndicator

		#endregion //Public Properties

		#region Protected Properties

		internal bool IsAsyncMode
		{
			get { return _async; }
		}

		#endregion //Protected Properties

		#endregion //Properties

		#region Methods

		#region Protected Methods

		/// <summary>
		/// Creates a new layout pane.
		/// </summary>
		/// <returns>A <see cref="ContentTabItem"/> instance.</returns>
		protected internal override LayoutPane CreateLayoutPane()
		{
			return new ContentTabItem();
		}

		/// <summary>
		/// Creates the collection to be used for layout panes
		/// </summary>
		/// <returns>A <see cref="TabItemCollection"/> instance.</returns>
		protected virtual TabItemCollection CreateLayoutPaneCollection()
		{
			return new TabItemCollection();
		}

		/// <summary>
		/// Creates a new renderer for the tab.
		/// </summary>
		/// <returns>A new <see cref="TabRenderer"/>.</returns>
		protected override RendererBase CreateRenderer()
		{
			return new TabRenderer();
		}

		/// <summary>
		/// Creates the bot for the component
		/// </summary>
		/// <returns>A new <see cref="TabBot"/> instance</returns>
		protected override RunBot CreateRunBot()
		{
			// allow components like the split panels to send this in to utilize the same stylesheet
			if ( !this.DesignMode && this.Attributes["_ig_stylist"] == "xx" )
				this._appStylist = true;

			return new TabBot( this ); 
		}

		/// <summary>
		/// Processes and event <see cref="Control">Control's</see> has raised.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> object.</param>
		protected override void OnInit( EventArgs e )
		{
			// If the tabs are not being viewed in the designer surface, it seems
			// that the EnsureChildren step is being deferred until after the Load
			// event. The designer does not need this call so let's only do it
			// at runtime.
			//
			if (!_wasInstantiated && null != this.Page && false == this.Page.IsPostBack)
			{
				this.EnsureChildControls();
			}

			base.OnInit( e );

			// The CreateChildControls should occur on init
			// but after _ig_pageinit is called to get the kind 
			// of persisted viewstate data. We must have a valid viewstate state manager
			// to handle the viewstate data. We can't instantiate them together
			// otherwise we would have no way to tell what kind of state is persisted
			// for the lp/items because we can't get that data until _pageinit and we need to 
			// recreate the item collection before _pageinit. Basically, this is necessary to maintain
			// version compatiblity.
			//
			if ( false == this.DesignMode && false == _wasInstantiated)
				this.InstantiateTemplates();
		}

		/// <summary>
		/// Processes and event <see cref="Control"/> has raised.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> containing the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			// This covers postbacks, where OnInit skipped EnsureChildControls.
			if ( false == _wasInstantiated )
				this.EnsureChildControls();

			base.OnLoad(e);
		}
	
		#region Base Class Overrides

		/// <summary>
		/// Loads the view state for the control being rendered.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadViewState(object savedState)
		{
			// The postback flags are captured before the base view state is loaded. If view state
			// changes any of them, the templates built earlier in OnInit are instantiated again
			// with the new flags.
			TabPostBackOptions pbo = this.PostBackOptions;

			bool asyncCalendar = pbo.EnableAjax;
			bool dynamicTemplates = pbo.EnableDynamicUpdatePanels;
			bool reloadUnselected = pbo.EnableReloadingUnselectedTab;
			bool loadOnDemand = pbo.EnableLoadOnDemand;

			// Loading the base view state may overwrite the PostBackOptions values captured above.
			base.LoadViewState( savedState );

			if ( asyncCalendar != pbo.EnableAjax || 
				dynamicTemplates != pbo.EnableDynamicUpdatePanels || 
				reloadUnselected != pbo.EnableReloadingUnselectedTab || 
				loadOnDemand != pbo.EnableLoadOnDemand )
			{
				CheckTemplates();
			}
		}

		/// <summary>
		/// CreateChildControls Event handler
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			if ( false == this.DesignMode && false == _wasInstantiated)
				this.InstantiateTemplates();
		}

		/// <summary>
		/// Does nothing for the <b>WebTab</b>.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void EnsureTemplates()
		{
		}

		#endregion //Base Class Overrides

		/// <summary>
		/// Instantiates the templates of the tabs.
		/// </summary>
		public void InstantiateTemplates()
		{
			// While a single item is queued for instantiation before the first full pass, the call
			// returns at once and leaves that item to the later pass.
			if ( null != _itemToInstantiate && false == _wasInstantiated )
			{
				return;
			}

			TabPostBackOptions pbo = this.PostBackOptions;

			bool asyncCalendar = pbo.EnableAjax;

			bool dynamicTemplates = pbo.EnableDynamicUpdatePanels || pbo.EnableLoadOnDemand;

			// When set, each item gets an id of the form "<ClientID>:ajax.<index>". For example, a
			// control with ClientID "WebTab1" gives "WebTab1:ajax.3" to tab 3.
			string asyncID = (pbo.EnableReloadingUnselectedTab || 
				pbo.EnableReloadingOnTabClick || 
				pbo.EnableLoadOnDemand) ? this.ClientID + ":ajax." : null;

			// A result below -1 means the postback gave no index, so the SelectedIndex property is
			// used instead.
			int selectedIndex = GetPostBackSelectedIndex( pbo.EnableLoadOnDemand );

			if (selectedIndex < -1)
			{
				selectedIndex = SelectedIndex;
			}

			// -2 stands for "render every tab". It is forced here when load on demand is off, so
			// all templates are instantiated with render set to true.
			if ( !pbo.EnableLoadOnDemand )
				selectedIndex = -2;

			int loadedCount = null == _loadedIndexes ? 0 : _loadedIndexes.Length;

            // Items are visited in collection order, and index comes from item.Index rather than
            // from a loop counter.
            IEnumerator tabs = this.Tabs.GetEnumerator();
            while (tabs.MoveNext()) 
			{
                ContentTabItem item = (ContentTabItem)tabs.Current;

				// content pane will be a tabpanel that is rendered as a placeholder or is rendered
			if (_itemToInstantiate != null && _itemToInstantiate != item)
				continue;

                int index = item.Index;

                // A tab renders when every tab is rendered, when it is the selected tab, or when
                // it appears in _loadedIndexes, which the loop below checks.
                bool render = selectedIndex < -1 || index == selectedIndex;

                int tmpLoadedCount = loadedCount;

                // if we need to load on demand, we need to instantiate
                // the tabs that were requested previously (via _loadedIndexes)
                while (!render && tmpLoadedCount-- > 0)
                {
                    if (_loadedIndexes[tmpLoadedCount] == index)
                    {
                        render = true;
                    }
                }

                item.InstantiateTemplate(
                    // we should only use update panels when selecting another
                    // tab since thats when any recreation of childnodes will occur.
                    // note: this wasn't true when we rendered only the selected 
                    // ones so they could always change the ajax flag themselves
                    asyncCalendar,
                    dynamicTemplates,
                    null == asyncID ? null : asyncID + index.ToString(),
                    render);
            }

			// This flag lets CheckTemplates re-instantiate later and stops OnInit, OnLoad and
			// CreateChildControls from running this a second time.
			_wasInstantiated = true;
		}

		internal void CheckTemplates()
		{
			// Re-instantiation is only needed after the first instantiation has happened, and is
			// skipped at design time.
			if ( false == _wasInstantiated )
				return;

            // The client needs to be able to show hidden dialogs with this control so we need 
            // to instantiate in design time to get the child content.
            //
            if ( this.DesignMode )
                return;

			InstantiateTemplates();
		}

		internal string GetInputID()
		{
			// The hidden form field that carries the selected and loaded tab indexes has the name
			// "<ClientID>.i".
			return this.ClientID + ".i";
		}

		internal string GetInputValue()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The value written is "SelectedIndex[:loaded...]", which is the layout that
			// GetPostBackSelectedIndex parses.
			sb.Append(this.SelectedIndex);

			if (null != _loadedIndexes)
			{
				for (int i = 0; i < _loadedIndexes.Length; i++)
				{
					sb.Append(':').Append(_loadedIndexes[i]);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Extracts the tab to instantiate from the loadondemand part of the hidden input
		/// if postback occurred with ajax.
		/// </summary>
		/// <param name="loadOnDemand"></param>
		/// <returns>The new selected index, taken from the hidden input if available.</returns>
		internal int GetPostBackSelectedIndex(bool loadOnDemand)
		{
			// Returns early once the hidden input has been parsed into _loadedIndexes and a new
			// index is known, so the form field is read at most once per request; -2 means no
			// index has been read yet.
			if (_newSelectedIndex > -2 && null != _loadedIndexes)
			{
				return _newSelectedIndex;
			}

			Page page = this.Page;

			// The hidden field is parsed only on a postback and only while _loadedIndexes is still
			// null. Its value is "newSelect[:oldSelect[:loadedIndex...]]", for example "2:0:1:2"
			// selects tab 2, was on tab 0, and had loaded tabs 1 and 2 on the client.
			if (_loadedIndexes == null && null != page && page.IsPostBack)
			{
				// extract the differences in the tab to see which tab to focus on
				// while rendering the page
				string value = page.Request.Form[this.GetInputID()];

				if (null != value && value.Length > 0)
				{
					if (value.IndexOf(':') > 0)
					{
						string[] parts = value.Split(':');
						int i = parts.Length;

						// The loaded-index array is kept only when load-on-demand view state is
						// on, or during an async postback with load on demand. Otherwise only the
						// new and old selected indexes are taken from the field.
						if (!this.PostBackOptions.EnableLoadOnDemandViewState)
						{
							ScriptManager sm = loadOnDemand ? ScriptManager.GetCurrent(page) : null;

							if (null != sm && sm.IsInAsyncPostBack)
							{
								// if this is an async postback with load on demand then create
								// an array since we will need to know which tabs are requested
								_loadedIndexes = new int[i];
							}
						}
						else
						{
							_loadedIndexes = new int[i];
						}

						// The parts are walked from last to first. A part that is empty or doesn't
						// start with a digit stays -2, so it never matches a real tab index.
						while (i-- > 0)
						{
							string text = parts[i];

							int val = -2;

							if (null != _loadedIndexes)
								_loadedIndexes[i] = -2;

							if (text.Length > 0)
							{
								// 0:1:2
								// newSelect:oldSelect:loadedKey
								if (char.IsDigit(text[0]))
									val = int.Parse(text, CultureInfo.InvariantCulture);

								if (null != _loadedIndexes)
									_loadedIndexes[i] = val;

								// Part 0 sets the new index only if the SelectedIndex setter has
								// not already set one during this request.
								if (i == 0 && _newSelectedIndex == -2)
									_newSelectedIndex = val;

								if (i == 1)
									_oldSelectedIndex = val;
							}
						}
					}
					else if (_newSelectedIndex == -2 && char.IsDigit(value[0]))
					{
						_newSelectedIndex = int.Parse(value, CultureInfo.InvariantCulture);
					}
				}
			}

			return _newSelectedIndex;
		}

		#region View State Management

		/// <summary>
		/// See <see cref="Control.SaveViewState">Control.SaveViewState</see> for more information.
		/// </summary>
		protected override object SaveAdditionalViewState()
		{
			object tabState = null, autoPostBackState = null;
			if ( _tabs != null )
				tabState = ( ( IStateManager ) _tabs ).SaveViewState();

			if ( _autoPostBackFlags != null )
				autoPostBackState = ( ( IStateManager ) _autoPostBackFlags ).SaveViewState();

			// The array is always two slots, [tabs, autoPostBackFlags], in the same order that
			// LoadAdditionalViewState reads it. When both are null, nothing is saved.
			if ( null != tabState || null != autoPostBackState )
				return new object[] { tabState, autoPostBackState };

			return null;
		}

		/// <summary>
		/// See <see cref="Control.LoadViewState">Control.LoadViewState</see> for more information.
		/// </summary>
		protected override void LoadAdditionalViewState( object savedState )
		{
			object[] array = savedState as object[];

			// Anything that is not a two-slot array is ignored.
			if ( null == array || array.Length < 2 )
				return;

			// Tabs is used rather than _tabs, so the collection is created if it is missing before
			// its state is applied.
			if ( null != array[0] )
				( ( IStateManager ) this.Tabs ).LoadViewState( array[0] );
			if ( null != array[1] )
				( ( IStateManager ) this.AutoPostBackFlags ).LoadViewState( array[1] );
		}

		/// <summary>
		/// See <see cref="Control.TrackViewState"/> for more information.
		/// </summary>
		protected override void TrackViewState()
		{
			// Accessing Tabs and AutoPostBackFlags creates them if needed, so both start tracking
			// changes along with the control.
			base.TrackViewState();

			( ( IStateManager ) this.Tabs ).TrackViewState();
			( ( IStateManager ) this.AutoPostBackFlags ).TrackViewState();
		}
		#endregion //View State Management

		#region Server Events

		/// <summary>
		/// Occurs when a <see cref="ContentTabItem">ContentTabItem's</see> <see cref="ContentTabItem.Selected">Selected</see> property is set to True.
		/// </summary>
		[ LocalizedDescription( "LD_WebTab_E_SelectedIndexChanged" ) ]
		public event TabSelectedIndexChangedEventHandler SelectedIndexChanged
		{
			add { this.Events.AddHandler( ServerEvent_SelectedIndexChanged, value ); }
			remove { this.Events.RemoveHandler( ServerEvent_SelectedIndexChanged, value ); }
		}
		

		/// <summary>
		/// Occurs when a a tab has been closed.
		/// </summary>
		[ LocalizedDescription( "LD_WebTab_E_TabItemClosed" ) ]
		public event TabItemClosedEventHandler TabItemClosed
		{
			add { this.Events.AddHandler( ServerEvent_TabItemClosed, value ); }
			remove { this.Events.RemoveHandler( ServerEvent_TabItemClosed, value ); }
		}
		

		/// <summary>
		/// Occurs when a tab has been added.
		/// </summary>
		[ LocalizedDescription( "LD_WebTab_E_TabItemAdded" ) ]
		public event TabItemAddedEventHandler TabItemAdded
		{
			add { this.Events.AddHandler( ServerEvent_TabItemAdded, value ); }
			remove { this.Events.RemoveHandler( ServerEvent_TabItemAdded, value ); }
		}
		

		/// <summary>
		/// Occurs when tabs have been moved.
		/// </summary>
		[ LocalizedDescription( "LD_WebTab_E_TabItemsMoved" ) ]
		public event TabItemsMovedEventHandler TabItemsMoved
		{
			add { this.Events.AddHandler( ServerEvent_TabItemsMoved, value ); }
			remove { this.Events.RemoveHandler( ServerEvent_TabItemsMoved, value ); }
		}
		

		/// <summary>
		/// Raises the <see cref="SelectedIndexChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="TabSelectedIndexChangedEventArgs"/> instance.</param>
		protected internal virtual void OnSelectedIndexChanged( TabSelectedIndexChangedEventArgs e )
		{
			// Handlers are stored in the Events list under string keys. The "as" cast gives null
			// when no handler has been added, and nothing is raised.
			TabSelectedIndexChangedEventHandler handler = this.Events[ServerEvent_SelectedIndexChanged] as TabSelectedIndexChangedEventHandler;
			if ( handler != null )
				handler( this, e );
		}
		

		/// <summary>
		/// Raises the <see cref="TabItemClosed"/> event.
		/// </summary>
		/// <param name="e">A <see cref="TabItemEventArgs"/> instance.</param>
		protected internal virtual void OnTabItemClosed( TabItemEventArgs e )
		{
			TabItemClosedEventHandler handler = this.Events[ServerEvent_TabItemClosed] as TabItemClosedEventHandler;
			if ( handler != null )
				handler( this, e );
		}
		

		/// <summary>
		/// Raises the <see cref="TabItemAdded"/> event.
		/// </summary>
		/// <param name="e">A <see cref="TabItemEventArgs"/> instance.</param>
		protected internal virtual void OnTabItemAdded( TabItemEventArgs e )
		{
			TabItemAddedEventHandler handler = this.Events[ServerEvent_TabItemAdded] as TabItemAddedEventHandler;
			if ( handler != null )
				handler( this, e );
		}
		

		/// <summary>
		/// Raises the <see cref="TabItemsMoved"/> event.
		/// </summary>
		protected internal virtual void OnTabItemsMoved( EventArgs e )
		{
			TabItemsMovedEventHandler handler = this.Events[ServerEvent_TabItemsMoved] as TabItemsMovedEventHandler;
			if ( handler != null )
				handler( this, e );
		}
		#endregion //Server Events

		#region CallbackRender
		/// <summary>
		/// Answers the tab's callback, which loads a pane on demand with Ajax: the client state
		/// first, then the rendered tab, whose pane of the selected tab the client puts in place.
		/// </summary>
		protected override void CallbackRender( Infragistics.Web.UI.Framework.CallbackObject callbackObject )
		{
			System.Text.StringBuilder state = new System.Text.StringBuilder();
			( ( IClientState )this.RunBot ).WriteClientState( state );
			callbackObject.ReturnList.Add( state.ToString() );

			System.IO.StringWriter html = new System.IO.StringWriter();
			this.RenderContents( new HtmlTextWriter( html ) );
			callbackObject.ReturnList.Add( html.ToString() );
		}
		#endregion //CallbackRender

		#region Hidden methods
		internal string GetSubValue( string id, string def )
		{
			return this.RunBot.GetValue( id, def );
		}

		internal void SetSubValue( string id, string val )
		{
			this.RunBot.SetValue( id, val );
		}

		internal RunBot GetRunBotInternal()
		{
			return this.RunBot;
		}
		#endregion //Hidden methods

		#endregion //Protected Methods

		#region Public Methods

		/// <summary>
		/// Returns a <see cref="ContentTabItem"/> given its <see cref="ContentTabItem.Key"/>.
		/// </summary>
		/// <param name="key">The key property of the <see cref="ContentTabItem"/> which will be returned.
		/// To make the search case insensitive, use <see cref="String.ToLower"/> or <see cref="String.ToUpper"/> before sending in your search key.</param>
		/// <returns>A <see cref="ContentTabItem"/> with the given unique key or null if none exists.</returns>
		public ContentTabItem FindTabFromKey( string key )
		{
			return this.Tabs.FindTabFromKey( key );
		}

		#endregion // Public Methods

		#endregion // Methods

	}
}
