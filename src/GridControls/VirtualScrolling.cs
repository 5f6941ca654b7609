namespace Infragistics.Web.UI.GridControls
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;
    using System.Web.UI;

    using Infragistics.Web.UI.Framework;
    using Infragistics.Web.UI.Framework.AppStyling;
    using Infragistics.Web.UI.Framework.Data;

    using ScriptReference = System.Web.UI.ScriptReference;

    #endregion // Using directives

    /// <summary>
    /// Behavior that renders a window of the grid's rows and brings the next rows from the server,
    /// by a callback, as the grid is scrolled. The grid needs a height.
    /// </summary>
    [LocalizedDescription("BHVRD_VirtualScrolling")]
    [LocalizedDisplayName("BHVR_VirtualScrolling")]
    public class VirtualScrolling : GridBehavior, IRecordOffsetIndex
    {
        #region Constants

        internal const string BehaviorName = "VirtualScrolling";

        private const int DefaultDataFetchDelay = 500;
        private const int DefaultRowCacheOffsetIndex = 0;
        private const int DefaultRowCacheSize = 100;
        private const int DefaultAverageRowHeight = 22;

        #endregion // Constants

        #region Member Variables

        private int _startRowIndex;
        private bool _rowsRequested;

        private GridBehaviorEvents.DataBindingHandler _dataBinding;
        private GridBehaviorEvents.ScrollTopChangedHandler _scrollTopChanged;
        private GridBehaviorEvents.ResetToDefaultHandler _resetToDefault;
        private GridBehaviorEvents.BeforeContentRenderHandler _beforeContentRender;

        private RoleInfo[] _roleInfos = new RoleInfo[] { new RoleInfo("Tooltip", -1, null, 0) };

        #endregion // Member Variables

        #region Properties

        /// <summary>
        /// Gets the unique name of the behavior.
        /// </summary>
        public override string Name
        {
            get { return BehaviorName; }
        }

        /// <summary>
        /// Gets or sets a value that determines if the behavior is Enabled or not.
        /// </summary>
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;

                // Turning virtual scrolling on or off changes which rows are bound.
                if (this.Grid != null)
                {
                    this.Grid.RequireDataBinding(true);
                    this.Grid.RequireRecordsClear = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the delay, in milliseconds, after the grid stops scrolling before the client requests rows.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_VS_P_DataFetchDelay")]
        [NotifyParentProperty(true)]
        [DefaultValue(DefaultDataFetchDelay)]
        public int DataFetchDelay
        {
            get { return this.GetValue((int)VirtualScrollingProps.DataFetchDelay, DefaultDataFetchDelay); }
            set { this.SetValue((int)VirtualScrollingProps.DataFetchDelay, value); }
        }

        /// <summary>
        /// Gets or sets the CSS class of the tooltip that shows, while scrolling, the row the grid scrolls to.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_VS_P_TooltipCssClass")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string TooltipCssClass
        {
            get { return this.GetValue((int)VirtualScrollingProps.TooltipCssClass, string.Empty); }
            set { this.SetValue((int)VirtualScrollingProps.TooltipCssClass, value); }
        }

        /// <summary>
        /// Gets or sets the index, among the rows kept on the client, of the row whose value the tooltip shows.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [NotifyParentProperty(true)]
        [DefaultValue(DefaultRowCacheOffsetIndex)]
        public int RowCacheOffsetIndex
        {
            get { return this.GetValue((int)VirtualScrollingProps.RowCacheOffsetIndex, DefaultRowCacheOffsetIndex); }
            set { this.SetValue((int)VirtualScrollingProps.RowCacheOffsetIndex, value); }
        }

        /// <summary>
        /// Gets or sets the number of rows that the grid renders and keeps on the client at a time.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [NotifyParentProperty(true)]
        [DefaultValue(DefaultRowCacheSize)]
        public int RowCacheSize
        {
            get { return this.GetValue((int)VirtualScrollingProps.RowCacheSize, DefaultRowCacheSize); }
            set { this.SetValue((int)VirtualScrollingProps.RowCacheSize, value); }
        }

        /// <summary>
        /// Gets or sets the height, in pixels, of a row, from which the client sizes the scroll area of all the rows.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_VS_P_AverageRowHeight")]
        [NotifyParentProperty(true)]
        [DefaultValue(DefaultAverageRowHeight)]
        public int AverageRowHeight
        {
            get { return this.GetValue((int)VirtualScrollingProps.AverageRowHeight, DefaultAverageRowHeight); }
            set { this.SetValue((int)VirtualScrollingProps.AverageRowHeight, value); }
        }

        /// <summary>
        /// Gets or sets whether the tooltip shows while scrolling.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_VS_P_TooltipVisibility")]
        [NotifyParentProperty(true)]
        [DefaultValue(Visibility.Visible)]
        public Visibility TooltipVisibility
        {
            get { return (Visibility)this.GetValue((int)VirtualScrollingProps.TooltipVisibility, (object)Visibility.Visible); }
            set { this.SetValue((int)VirtualScrollingProps.TooltipVisibility, value); }
        }

        /// <summary>
        /// Gets the index, in the data source, of the first row that the grid renders.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int StartRowIndex
        {
            get { return this._startRowIndex; }
        }

        /// <summary>
        /// The number of positional properties.
        /// </summary>
        protected override int PropCount
        {
            get { return (int)VirtualScrollingProps.Count; }
        }

        /// <summary>
        /// The rows to render depend on the data, so the grid binds.
        /// </summary>
        protected override bool RequiresDataBinding
        {
            get { return this.Enabled; }
        }

        #endregion // Properties

        #region Events

        /// <summary>
        /// Occurs when the client asks for the rows from a row index, before the grid binds them.
        /// </summary>
        [LocalizedDescription("LD_WDG_E_VirtualScrollingRowsRequested")]
        public event RowsRequestedHandler RowsRequested;

        /// <summary>
        /// Raises the <see cref="RowsRequested"/> event.
        /// </summary>
        protected virtual void OnRowsRequested(VirtualScrollingEventArgs e)
        {
            if (this.RowsRequested != null)
                this.RowsRequested(this.Grid, e);
        }

        #endregion // Events

        #region Methods

        /// <summary>
        /// Attaches to the grid's events.
        /// </summary>
        protected override void OnLoad()
        {
            if (this.Grid == null)
                return;

            if (this._dataBinding == null)
            {
                this._dataBinding = new GridBehaviorEvents.DataBindingHandler(this.DataBinding);
                this.Grid.BehaviorEvents.DataBinding += this._dataBinding;
            }
            if (this._scrollTopChanged == null)
            {
                this._scrollTopChanged = new GridBehaviorEvents.ScrollTopChangedHandler(this.ScrollTopChanged);
                this.Grid.BehaviorEvents.ScrollTopChanged += this._scrollTopChanged;
            }
            if (this._resetToDefault == null)
            {
                this._resetToDefault = new GridBehaviorEvents.ResetToDefaultHandler(this.ResetToDefault);
                this.Grid.BehaviorEvents.ResetToDefault += this._resetToDefault;
            }
            if (this._beforeContentRender == null)
            {
                this._beforeContentRender = new GridBehaviorEvents.BeforeContentRenderHandler(this.BeforeContentRender);
                this.Grid.BehaviorEvents.BeforeContentRender += this._beforeContentRender;
            }
        }

        /// <summary>
        /// Detaches from the grid's events.
        /// </summary>
        protected override void OnUnload()
        {
            if (this._dataBinding != null)
            {
                this.Grid.BehaviorEvents.DataBinding -= this._dataBinding;
                this._dataBinding = null;
            }
            if (this._scrollTopChanged != null)
            {
                this.Grid.BehaviorEvents.ScrollTopChanged -= this._scrollTopChanged;
                this._scrollTopChanged = null;
            }
            if (this._resetToDefault != null)
            {
                this.Grid.BehaviorEvents.ResetToDefault -= this._resetToDefault;
                this._resetToDefault = null;
            }
            if (this._beforeContentRender != null)
            {
                this.Grid.BehaviorEvents.BeforeContentRender -= this._beforeContentRender;
                this._beforeContentRender = null;
            }
        }

        /// <summary>
        /// Limits the rows that the grid binds to the window from <see cref="StartRowIndex"/>.
        /// </summary>
        private void DataBinding(object sender, EventArgs e)
        {
            if (!this.Enabled)
                return;

            DataSourceObject ds = this.Grid.GetDataView().OwnerDataSource;
            ds.StartRowIndex += this._startRowIndex;
            ds.MaximumRows = this.RowCacheSize;
        }

        /// <summary>
        /// A scroll position set on the grid, by the client or in code, moves the window to the
        /// row at that position.
        /// </summary>
        private void ScrollTopChanged(object sender, int oldValue)
        {
            if (!this.Enabled)
                return;

            int start = this.AverageRowHeight > 0 ? this.Grid.ScrollTop / this.AverageRowHeight : 0;
            this.MoveTo(start);
        }

        private void ResetToDefault(object sender, EventArgs e)
        {
            this.MoveTo(0);
        }

        /// <summary>
        /// Virtual scrolling needs the height of the grid to size its scroll area.
        /// </summary>
        private void BeforeContentRender(object sender, RenderEventArgs e)
        {
            if (this.Enabled && this.Grid.HeightOfControl.IsEmpty && !this.Grid.RunBot.DesignMode)
                throw new InvalidOperationException(SR.GetString("LS_VirtualScrolling_HeightException"));
        }

        /// <summary>
        /// Moves the window of rows to start at a row index and has the grid bind again.
        /// </summary>
        private void MoveTo(int startRowIndex)
        {
            if (startRowIndex < 0)
                startRowIndex = 0;
            if (startRowIndex == this._startRowIndex)
                return;

            this._startRowIndex = startRowIndex;
            if (this.Grid != null)
            {
                this.Grid.RequireDataBinding(true);
                this.Grid.RequireRecordsClear = true;
            }
        }

        /// <summary>
        /// Creates the client events of the behavior.
        /// </summary>
        protected override ClientEventsBase CreateClientEvents()
        {
            return new VirtualScrollingClientEvents(this.Grid, this, this.IsTrackingViewState);
        }

        /// <summary>
        /// Gets the client events of the behavior.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_ClientEvents")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public VirtualScrollingClientEvents VirtualScrollingClientEvents
        {
            get { return this.ClientEvents as VirtualScrollingClientEvents; }
        }

        /// <summary>
        /// Handles the client's request for the rows from a row index ("MoreRows", the value is the index).
        /// </summary>
        protected override void OnAction(string actionType, object id, object value, object tag)
        {
            base.OnAction(actionType, id, value, tag);

            if (actionType == "MoreRows" && this.Enabled)
            {
                int start = value == null ? 0 : Convert.ToInt32(value);
                if (start < 0)
                    start = 0;

                this.OnRowsRequested(new VirtualScrollingEventArgs(start, this.RowCacheSize));

                this.MoveTo(start);
                if (this.Grid.EnableDataViewState)
                    this.Grid.InvalidateDataSource();
                this.Grid.DataBind();
                this._rowsRequested = true;
            }
        }

        /// <summary>
        /// The rows of the new window replace the grid's rows, so the grid renders again.
        /// </summary>
        protected override void OnCallbackCreated(CallbackObject callbackObject)
        {
            base.OnCallbackCreated(callbackObject);
            this.Grid.RequestFullAsyncRender();
        }

        /// <summary>
        /// Tells the client the window of rows that the response holds.
        /// </summary>
        protected override void OnCallbackRender(CallbackObject callbackObject, StringBuilder responseJSONString)
        {
            base.OnCallbackRender(callbackObject, responseJSONString);

            if (this._rowsRequested)
            {
                responseJSONString.Append("\"vsStart\":");
                responseJSONString.Append(this._startRowIndex);
                responseJSONString.Append(",\"vsCount\":");
                responseJSONString.Append(this.Grid.Rows.Count);
            }
        }

        /// <summary>
        /// Saves the properties that the client reads.
        /// </summary>
        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();

            this.WriteClientOnlyProperty("vsStart", this._startRowIndex);
            this.WriteClientOnlyProperty("vsRecCount", this.Grid.GetDataView().DataAdapter.GetRecordCount());
            this.WriteClientOnlyProperty("vsTip", this.ResolveCssClass(this.TooltipCssClass, 0));
        }

        /// <summary>
        /// Keeps the start of the window of rows over postbacks.
        /// </summary>
        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), this._startRowIndex);
        }

        /// <summary>
        /// Loads the start of the window of rows.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            Pair state = (Pair)savedState;
            base.LoadViewState(state.First);
            this._startRowIndex = (int)state.Second;
        }

        /// <summary>
        /// The number of style roles of the behavior.
        /// </summary>
        protected override int GetRoleCount()
        {
            return (int)WebDataGridVirtualScrollingRoles.Count;
        }

        /// <summary>
        /// Returns the style role at an index.
        /// </summary>
        protected override RoleInfo GetRoleInfo(int index)
        {
            if (index < 0 || index >= this.GetRoleCount())
                return null;
            return this._roleInfos[index];
        }

        /// <summary>
        /// Registers the script of the behavior.
        /// </summary>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            base.RegisterScripts(scriptReferences);

            scriptReferences.Add(
                this.ControlRunBot.ResolveScriptReference(
                "Infragistics.Web.UI.GridControls.WebDataGrid.js",
                "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf",
                WebDataGridAssemblyRef.WebDataGridVirtualScrollingScript));
        }

        #endregion // Methods

        #region IRecordOffsetIndex Members

        int IRecordOffsetIndex.RecordOffsetIndex
        {
            get { return this.Enabled ? this._startRowIndex : 0; }
        }

        #endregion // IRecordOffsetIndex Members
    }

    /// <summary>
    /// The client events of virtual scrolling.
    /// </summary>
    public class VirtualScrollingClientEvents : BehaviorClientEventsBase
    {
        private static string[] _namesLocal = new string[] { "MoreRowsRequesting", "MoreRowsReceived", "FormatToolTip" };

        private const int MoreRowsRequestingID = 3;
        private const int MoreRowsReceivedID = 4;
        private const int FormatToolTipID = 5;

        /// <summary>
        /// Total count of the client events.
        /// </summary>
        protected const int NumberOfProperties = BehaviorClientEventsBase.NumberOfProperties + 3;

        private VirtualScrolling _virtualScrolling;

        /// <summary>
        /// Initializes a new instance of the VirtualScrollingClientEvents class.
        /// </summary>
        public VirtualScrollingClientEvents(WebDataGrid owner, VirtualScrolling virtualScrolling, bool trackViewState)
            : base(owner, trackViewState)
        {
            this.AddNames(_namesLocal);
            _virtualScrolling = virtualScrolling;
        }

        /// <summary>
        /// Gets or sets the client handler that runs before the grid asks the server for more rows.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_VirtualScrollingClientEvents_MoreRowsRequesting")]
        public string MoreRowsRequesting
        {
            get { return GetProperty(MoreRowsRequestingID); }
            set { SetProperty(MoreRowsRequestingID, value); }
        }

        /// <summary>
        /// Gets or sets the client handler that runs when the rows from the server arrived.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_VirtualScrollingClientEvents_MoreRowsReceived")]
        public string MoreRowsReceived
        {
            get { return GetProperty(MoreRowsReceivedID); }
            set { SetProperty(MoreRowsReceivedID, value); }
        }

        /// <summary>
        /// Gets or sets the client handler that formats the text of the tooltip shown while scrolling.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_VirtualScrollingClientEvents_FormatToolTip")]
        public string FormatToolTip
        {
            get { return GetProperty(FormatToolTipID); }
            set { SetProperty(FormatToolTipID, value); }
        }

        /// <summary>
        /// The request for more rows always goes to the server as a callback; the other events do not post.
        /// </summary>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            if (indexOfClientEventName == MoreRowsRequestingID)
                return AutoPostBackFlag.Async;
            if (indexOfClientEventName == MoreRowsReceivedID || indexOfClientEventName == FormatToolTipID)
                return AutoPostBackFlag.Off;
            return base.PostBackAction(indexOfClientEventName);
        }
    }

    /// <summary>
    /// Event arguments of the request of rows by virtual scrolling.
    /// </summary>
    public class VirtualScrollingEventArgs : EventArgs
    {
        private int _startRowIndex;
        private int _rowCount;

        /// <summary>
        /// Initializes a new instance of the VirtualScrollingEventArgs class.
        /// </summary>
        /// <param name="startRowIndex">The index of the first row requested.</param>
        /// <param name="rowCount">The number of rows requested.</param>
        public VirtualScrollingEventArgs(int startRowIndex, int rowCount)
        {
            this._startRowIndex = startRowIndex;
            this._rowCount = rowCount;
        }

        /// <summary>
        /// The index, in the data source, of the first row requested.
        /// </summary>
        public int StartRowIndex
        {
            get { return this._startRowIndex; }
        }

        /// <summary>
        /// The number of rows requested.
        /// </summary>
        public int RowCount
        {
            get { return this._rowCount; }
        }
    }
}
