/*
 * Keeps the grid's selected cells, rows and columns and carries them between server and client.
 * The three collections are created on first access. OnLoad hooks the grid's rendering,
 * behaviors-loaded and reset events and the paging behavior's page change. While rendering, the
 * behavior adds CSS classes to the selected cells, row selectors and headers. SaveClientProperties
 * writes the selection into positional properties for the client. LoadClientPropsTransactionList
 * and LoadPositionalProperty rebuild it and queue old/new pairs on EventList, which
 * RaiseServerEvents turns into the grid's selection-changed events. SaveSettings and LoadSettings
 * persist the selection by column keys and row data keys.
 */
namespace Infragistics.Web.UI.GridControls
{
    #region Using

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Infragistics.Web.UI.EditorControls;
    using Infragistics.Web.UI.Framework;
    using Infragistics.Web.UI.Framework.AppStyling;

    using Infragistics.Web.UI.Framework.Persistence;

    #endregion // Using

    /// <summary>
    /// Behavior that adds ability to select cells, rows and columns.
    /// </summary>
    [LocalizedDisplayName("BHVR_Selection")]
    [LocalizedDescription("BHVRD_Selection")]
    [BandLevelSupport(false)]
    public class Selection : GridBehavior, ISelectionBehavior, IBehaviorInterface, IHierarchicalBehavior, Infragistics.Web.UI.Framework.Persistence.ISupportPersistence
    {
        #region Constants ...

        /// <summary>
        /// Returned by Name and also passed as the persistence name in SaveSettings.
        /// </summary>
        internal const string BehaviorName = "Selection";

        /// <summary>
        /// Keys for the string-keyed GetValue/SetValue store, used by the four CSS class properties
        /// and the two Enable flags; the other settings use GridSelectionProps positions instead.
        /// </summary>
        private const string SELECTEDCELLCSSCLASS = "P0";
        private const string SELECTEDROWSELECTORIMGCSSCLASS = "P1";
        private const string SELECTEDROWSELECTORCSSCLASS = "P2";
        private const string SELECTEDHEADERCSSCLASS = "P3";

        private const string ENABLEHIDDENSELECTION = "P4";
        private const string ENABLECROSSPAGESELECTION = "P5";

        #endregion // Constants

        #region Members

        /// <summary>
        /// Created lazily by the SelectedCells, SelectedColumns and SelectedRows getters;
        /// SaveSettings reads these fields directly, so saving does not create empty collections.
        /// </summary>
        private SelectedCellCollection _selectedCells;
        private SelectedColumnCollection _selectedColumns;
        private SelectedRowCollection _selectedRows;

        /// <summary>
        /// Kept so OnLoad can detach a previous subscription before adding a new one and OnUnload
        /// can detach them; without this a second load would run BehaviorEvents_PreRender twice and
        /// append every class twice.
        /// </summary>
        private GridBehaviorEvents.RenderingContentHandler _gridPreRender;
        private GridBehaviorEvents.BehaviorsLoadedHandler _behaviorsLoaded;
        /// <summary>
        /// Set by AttachToPaging to the behavior implementing IPaging; it stays null in design mode
        /// or when the grid has no paging behavior.
        /// </summary>
        private IPaging _paging;
        private PageIndexChangedHandler _pageIndexChanged;

        private GridBehaviorEvents.ResetToDefaultHandler _resetToDefault;
        /// <summary>
        /// Set to true only by BehaviorEvents_ResetToDefault and cleared nowhere in this class;
        /// once set, selection sent back from the client is no longer restored.
        /// </summary>
        private bool _hasBeenReset;

		private SelectionAutoPostBackFlags _selectionAutoPostBackFlags;

        /// <summary>
        /// The positions line up with the role index passed to ResolveCssClass: 0 is the cell, 1
        /// the row selector, 2 the selector image and 3 the header. The array length must equal
        /// GetRoleCount. Only entry 0 carries a selector, and OnLoad rebuilds it.
        /// </summary>
        private RoleInfo[] _roleInfos = new RoleInfo[]
        {
            new RoleInfo("SelectedCell", 7, String.Format("TBODY>TR>TD.{0}SelectedCell", "igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder), 300),
            new RoleInfo("SelectedRowSelector", -1, null, 200),
            new RoleInfo("SelectedRowSelectorImage", -1, null, 200),
            new RoleInfo("SelectedHeader", -1, null, 100)
        };

        #endregion // Members;

        #region Overrides

        #region GridBehavior Overrides

        /// <summary>
        /// Invokes when the behavior gets loaded.
        /// </summary>
        protected override void OnLoad()
        {
            // For an IsIE6 user agent the role name gains the suffix "IE6" and the parts of the
            // selector are joined by spaces instead of ">". Otherwise the format gives
            // "TBODY>TR>TD.igg_<placeholder>SelectedCell". With IsIE6 it gives "TBODY TR
            // TD.igg_<placeholder>SelectedCellIE6" and the role name "SelectedCellIE6".
            string suffix = this.Grid.RunBot.UserAgent.IsIE6 ? "IE6" : String.Empty;
            string spaceOrGreater = this.Grid.RunBot.UserAgent.IsIE6 ? " " : ">";
            string selectorFormat = "TBODY{2}TR{2}TD.{0}SelectedCell{1}";
            _roleInfos[0].RoleName += suffix;
            _roleInfos[0].Selector = String.Format(selectorFormat, "igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder, suffix, spaceOrGreater);

            // Removes the handler from an earlier load first, so calling OnLoad again replaces the
            // subscription rather than stacking a second one.
            if (_gridPreRender != null)
                this.Grid.BehaviorEvents.RenderingContent -= _gridPreRender;

            this.Grid.BehaviorEvents.RenderingContent += _gridPreRender = new GridBehaviorEvents.RenderingContentHandler(BehaviorEvents_PreRender);

            if (_behaviorsLoaded != null)
                this.Grid.BehaviorEvents.BehaviorsLoaded -= _behaviorsLoaded;
            this.Grid.BehaviorEvents.BehaviorsLoaded += _behaviorsLoaded = new GridBehaviorEvents.BehaviorsLoadedHandler(BehaviorEvents_BehaviorsLoaded);

            // Unlike the two handlers above, the reset handler is added only when none is stored;
            // OnUnload nulls it so the next load attaches it again.
            if (_resetToDefault == null)
            {
                _resetToDefault = new GridBehaviorEvents.ResetToDefaultHandler(BehaviorEvents_ResetToDefault);
                this.Grid.BehaviorEvents.ResetToDefault += _resetToDefault;
            }

            // BehaviorEvents_BehaviorsLoaded calls this again; the null check on _pageIndexChanged
            // inside keeps the second call from subscribing twice.
            this.AttachToPaging();
        }

        /// <summary>
        /// Hooks the page index changed event of the paging behavior.
        /// </summary>
        private void AttachToPaging()
        {
            // In design mode neither the paging lookup nor the subscription happens, so _paging
            // stays as it was.
            if (!this.Grid.RunBot.DesignMode)
            {
                this._paging = OwnerCollection.GetBehaviorByInterface<IPaging>();
                // _paging is looked up again on each call, but the handler is added only once
                // because _pageIndexChanged is kept until OnUnload.
                if (this._paging != null && _pageIndexChanged == null)
                {
                    _pageIndexChanged = new PageIndexChangedHandler(this.Paging_PageIndexChanged);
                    this._paging.PageIndexChanged += this._pageIndexChanged;
                }
            }
        }

        /// <summary>
        /// Invokes when behavior gets unloaded.
        /// </summary>
        protected override void OnUnload()
        {
            // Detaches every handler OnLoad or AttachToPaging added and nulls the stored
            // delegates, so a later OnLoad starts from a clean state and adds each one exactly
            // once.
            if (_gridPreRender != null)
                this.Grid.BehaviorEvents.RenderingContent -= _gridPreRender;
            _gridPreRender = null;
            if (_behaviorsLoaded != null)
                this.Grid.BehaviorEvents.BehaviorsLoaded -= _behaviorsLoaded;
            _behaviorsLoaded = null;
            if (_resetToDefault != null)
            {
                this.Grid.BehaviorEvents.ResetToDefault -= _resetToDefault;
                _resetToDefault = null;
            }

            if (this._paging != null && _pageIndexChanged != null)
            {
                this._paging.PageIndexChanged -= this._pageIndexChanged;
                this._pageIndexChanged = null;
            }
        }

        /// <summary>
        /// Returns the name of the behavior ("Selection")
        /// </summary>
        public override String Name
        {
            get
            {
                return BehaviorName;
            }
        }

        /// <summary>
        /// Returns the count of rules for this behavior.
        /// </summary>
        protected override int GetRoleCount()
        {
            // Bounds the index check in GetRoleInfo and must equal the length of _roleInfos.
            return 4;
        }

        /// <summary>
        /// Returns a RoleInfo structure with information about how a rule for the behavior should be generated.
        /// <param name="index">Index of the rule requested.</param>
        /// </summary>
        protected override RoleInfo GetRoleInfo(int index)
        {
            // An index outside 0..3 returns null instead of throwing.
            if (index < 0 || index >= this.GetRoleCount())
                return null;

            return _roleInfos[index];
        }

        /// <summary>
        /// Overrides PropCount.
        /// </summary>
        protected override int PropCount { get { return 8; } }

        /// <summary>
        /// Register scripts for the behavior on the page it is using
        /// </summary>
        /// <param name="scriptReferences">The list to which the scripts are to be added</param>
        protected override void RegisterScripts(List<System.Web.UI.ScriptReference> scriptReferences)
        {
            // Adds the base scripts first, then appends the selection script resolved by
            // ControlRunBot.
            base.RegisterScripts(scriptReferences);

            scriptReferences.Add(
                this.ControlRunBot.ResolveScriptReference(
                    "Infragistics.Web.UI.GridControls.WebDataGrid.js", 
                    "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", 
                    "igWebDataGridSelection.js"));
        }
        #endregion // GridBehavior Overrides
        #endregion // Overrides 

        #region Events

        #region Event Handlers

        /// <summary>
        /// Cells and rows are cleared outright. Columns survive a reset while their key still
        /// resolves through Grid.Fields.FromKey.
        /// </summary>
        private void BehaviorEvents_ResetToDefault(object sender, EventArgs e)
        {
            // After this, LoadClientPropsTransactionList and LoadPositionalProperty skip restoring
            // selection, so client state cannot refill the collections just cleared.
            this._hasBeenReset = true;
			this.SelectedCells.Clear();
			this.SelectedRows.Clear();
			// Only remove the selected columns that are no longer fields in the grid.
			for (int i = this.SelectedColumns.Count - 1; i >= 0; i--)
			{
				// The loop runs from Count-1 down to 0, so RemoveAt(i) only shifts entries that
				// were already checked. For example, with three columns, removing index 1 moves
				// the old index 2 into slot 1, which has already been visited.
				if (null == this.Grid.Fields.FromKey(this.SelectedColumns[i].Key))
					this.SelectedColumns.RemoveAt(i);
			}
        }
		/// <summary>
		/// Runs while the grid renders content. It resolves each CSS class once through
		/// ResolveCssClass with its role index, then appends the classes to the XmlAttributes
		/// "class" value of the selected cells, of every cell in selected rows and columns, and of
		/// selected column headers.
		/// </summary>
		private void BehaviorEvents_PreRender(object sender)
		{
			// Optional; when no behavior implements IRowSelectorsBehavior, only the cells and
			// headers are marked.
			IRowSelectorsBehavior rowSelectors = this.OwnerCollection.GetBehaviorByInterface<IRowSelectorsBehavior>();
			string rowSelectorClass = this.ResolveCssClass(this.SelectedRowSelectorCssClass, 1);
			string rowSelectorImage = this.ResolveCssClass(this.SelectedRowSelectorImageCssClass, 2);
			string cellClass = this.ResolveCssClass(this.SelectedCellCssClass, 0);

			foreach (GridRecordItem item in this.SelectedCells)
			{
				if (item != null)
				{
					// A space is added only when a class is already present. For example, "a"
					// becomes "a x" while null or "" becomes "x", where x is the resolved cell
					// class.
					string class1 = item.XmlAttributes["class"] as string;
					if (class1 != null && class1.Length > 0)
						class1 += " ";

					class1 += cellClass;
					item.XmlAttributes["class"] = class1;
					if (null != rowSelectors)
					{
						// A selected cell also marks its own row's selector and selector image, so
						// a row with any selected cell shows the selected selector style.
						rowSelectors.AddSelectorClass(item.Record as GridRecord, rowSelectorClass);
						rowSelectors.AddSelectorImage(item.Record as GridRecord, rowSelectorImage);
					}
				}
			}

			// For each selected row, the selector gets its classes and each non-null item in the
			// row gets the cell class.
			foreach (GridRecord row in this.SelectedRows)
			{
				if (row != null)
				{
					if (null != rowSelectors)
					{
						rowSelectors.AddSelectorClass(row, rowSelectorClass);
						rowSelectors.AddSelectorImage(row, rowSelectorImage);
					}
					
					for (int i = 0; i < row.Items.Count; i++)
					{
						GridRecordItem item = row.Items[i];
						if (item != null)
						{
							string class1 = item.XmlAttributes["class"] as string;
							if (class1 != null && class1.Length > 0)
								class1 += " ";

							class1 += cellClass;
							item.XmlAttributes["class"] = class1;
						}
					}
				}
			}

			// Headers use role index 3; the header class is resolved once here, outside the column
			// loop.
			String headerClass = this.ResolveCssClass(this.SelectedHeaderCssClass, 3);
			foreach (ControlDataField column in this.SelectedColumns)
			{
				if (column != null)
				{
					FieldCaption caption = column.HeaderCaption;
					if (caption != null)
					{
						String class1 = caption.XmlAttributes["class"] as string;
						// IsNullOrEmpty gives the same rule as the length checks above: a
						// separating space is added only after an existing class.
						if (!String.IsNullOrEmpty(class1))
							class1 += " ";

						class1 += headerClass;
						caption.XmlAttributes["class"] = class1;
					}

					// A selected column marks the item at column.Index in every row of Grid.Rows,
					// along with its header caption.
					for (int i = 0; i < this.Grid.Rows.Count; i++)
					{
						GridRecord row = this.Grid.Rows[i];

						GridRecordItem item = row.Items[column.Index];
						if (item != null)
						{
							string class1 = item.XmlAttributes["class"] as string;
							if (class1 != null && class1.Length > 0)
								class1 += " ";

							class1 += cellClass;
							item.XmlAttributes["class"] = class1;
						}
					}
				}
			}
		}

        /// <summary>
        /// Runs after all behaviors have loaded, so a paging behavior that OnLoad did not find can
        /// still be hooked here.
        /// </summary>
        private void BehaviorEvents_BehaviorsLoaded(object sender, EventArgs e)
        {
			this.AttachToPaging();
        }

		/// <summary>
		/// Without cross-page selection, a page change removes every entry for which the collection
		/// indexer returns null. Entries with a resolved item stay, and columns are left untouched.
		/// The loops run backward so RemoveAt does not shift unvisited entries. With the flag on,
		/// unresolved entries remain and SaveClientProperties sends them through _idPairs.
		/// </summary>
		private void Paging_PageIndexChanged(object sender, PagingEventArgs e)
        {
            if (!this.EnableCrossPageSelection)
            {
                int cnt = this.SelectedCells.Count;

                for (int i = cnt - 1; i >= 0; i--)
                {
                    if (this.SelectedCells[i] == null)
                        this.SelectedCells.RemoveAt(i);
                }

                cnt = this.SelectedRows.Count;

                for (int i = cnt - 1; i >= 0; i--)
                {
                    if (this.SelectedRows[i] == null)
                        this.SelectedRows.RemoveAt(i);
                }
            }
        }
        #endregion // Event Handlers
        #endregion // Events

        #region Properties

        #region CellClickAction
        /// <summary>
        /// Specifies what part of the cell is clicked to invole the cell selection.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_CellClickAction")]
        [NotifyParentProperty(true)]
        [DefaultValue(CellClickAction.Cell)]
        public CellClickAction CellClickAction
        {
            get
            {
                // Positional value under GridSelectionProps.CellClickAction; Cell is returned when
                // nothing has been stored.
                return (CellClickAction)this.GetValue((int)GridSelectionProps.CellClickAction, CellClickAction.Cell);
            }
            set { this.SetValue((int)GridSelectionProps.CellClickAction, value); }
        }

        #endregion // CellClickAction

        #region CellSelectType

        /// <summary>
        /// Specifies the cell selection mode.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_CellSelectType")]
        [NotifyParentProperty(true)]
        [DefaultValue(SelectType.Single)]
        public SelectType CellSelectType
        {
            get 
            {
                // Cells default to Single, while rows and columns default to None, so out of the
                // box only cell selection is on.
                return (SelectType)this.GetValue((int)GridSelectionProps.CellSelectType, SelectType.Single);
            }
            set 
            {
                this.SetValue((int)GridSelectionProps.CellSelectType, value);
            }
        }

        #endregion // CellSelectType

        #region RowSelectType
        /// <summary>
        /// Specifies the Row selection mode.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_RowSelectType")]
        [NotifyParentProperty(true)]
        [DefaultValue(SelectType.None)]
        public SelectType RowSelectType
        {
            get 
            {
                return (SelectType)this.GetValue((int)GridSelectionProps.RowSelectType, SelectType.None);
            }
            set 
            {
                this.SetValue((int)GridSelectionProps.RowSelectType, value);
            }
        }

        #endregion // RowSelectType

        #region ColumnSelectType

        /// <summary>
        /// Specifies the column selection mode.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_ColumnSelectType")]
        [NotifyParentProperty(true)]
        [DefaultValue(SelectType.None)]
        public SelectType ColumnSelectType
        {
            get
            {
                // This uses the raw positional index 4 rather than the GridSelectionProps enum the
                // other select types use; the enum value for ColumnSelectType has to stay 4.
                return (SelectType)this.GetValue(4, SelectType.None);
            }
            set { this.SetValue(4, value); }
        }

        #endregion // ColumnSelectType

        #region SelectedCells

        /// <summary>
        /// Gets a collection of the cells currently selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PersistenceIgnore]
        public SelectedCellCollection SelectedCells
        {
            get
            {
                // The collection is bound to this.Grid when it is created; the same lazy pattern
                // is used for rows and columns below.
                if (this._selectedCells == null)
                    this._selectedCells = new SelectedCellCollection(this.Grid);
                return this._selectedCells;
            }
        }

        #endregion // SelectedCells

        #region SelectedRows

        /// <summary>
        /// Gets the collection of selected rows.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PersistenceIgnore]
        public SelectedRowCollection SelectedRows
        {
            get
            {
                if (this._selectedRows == null)
                    this._selectedRows = new SelectedRowCollection(this.Grid);
                return this._selectedRows;
            }
        }

        #endregion // SelectedRows

        #region SelectedColumns

        /// <summary>
        /// Gets a collection of the currently selected columns.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PersistenceIgnore]
        public SelectedColumnCollection SelectedColumns
        {
            get
            {
                if (this._selectedColumns == null)
                    this._selectedColumns = new SelectedColumnCollection(this.Grid);
                return this._selectedColumns;
            }
        }

        #endregion // SelectedColumns

        #region SelectedCellCssClass

        /// <summary>
        /// Get/set the CSS class that defines the selected cell style. This gets attached to a selected cell if there is no additional column formatting.
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_SelectedCellCssClass")]
        [DefaultValue("")]
        public string SelectedCellCssClass
        {
            get
            {
                // The empty default is what ResolveCssClass receives with role index 0 in
                // BehaviorEvents_PreRender and SaveClientProperties.
                return this.GetValue(SELECTEDCELLCSSCLASS, string.Empty);
            }
            set
            {
                this.SetValue(SELECTEDCELLCSSCLASS, value);
            }
        }

        #endregion // SelectedCellCssClass

        #region SelectedHeaderCssClass

        /// <summary>
        /// Get/set the CSS class that is attached to the headers associated to a selected column.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_SelectedHeaderCssClass")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string SelectedHeaderCssClass
        {
            get
            {
                return this.GetValue(SELECTEDHEADERCSSCLASS, "");
            }
            set
            {
                this.SetValue(SELECTEDHEADERCSSCLASS, value);
            }
        }

        #endregion // SelectedHeaderCssClass

        #region SelectedRowSelectorCssClass

        /// <summary>
        /// Get/set the CSS class that defines the state of the row selectors for selected rows.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_SelectedRowSelectorCssClass")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string SelectedRowSelectorCssClass
        {
            get
            {
                return this.GetValue(SELECTEDROWSELECTORCSSCLASS, "");
            }
            set
            {
                this.SetValue(SELECTEDROWSELECTORCSSCLASS, value);
            }
        }

        #endregion // SelectedRowSelectorCssClass

        #region SelectedRowSelectorImageCssClass

        /// <summary>
        /// Gets/sets the CSS Class applied to row selector images on selected rows.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_SelectedRowSelectorImageCssClass")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string SelectedRowSelectorImageCssClass
        {
            get
            {
                return this.GetValue(SELECTEDROWSELECTORIMGCSSCLASS, "");
            }
            set
            {
                this.SetValue(SELECTEDROWSELECTORIMGCSSCLASS, value);
            }
        }

        #endregion // SelectedRowSelectorImageCssClass

        #region EnableCrossPageSelection
        /// <summary>
        /// Indicates whether to persist the selection when navigating between pages.
        /// </summary>
        /// <remarks>
        /// <p class="body">Although an application can enable Cross Page
        /// Selection, it still need to be persisted between postbacks. To
        /// persist changes made to the selected cells, rows or columns between
        /// postbacks or callbacks the application also needs to enable one of
        /// the following event postback/callback
        /// specific properties:</p> 
        /// <p class="body">
        /// When an event postback occurs, the Selected Rows,
        /// Columns or Cells changes will not be saved unless the appropriate
        /// Event Postback Flag is set.
        /// </p> 
        /// <p class="body">
        /// For example, if an application only enables the AutoPostBackFlags -
        /// RowSelectionChanged, then any cell or column changes made to the
        /// Selected Cells or Columns will be lost during an event postback.</p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_EnableCrossPageSelection")]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool EnableCrossPageSelection
        {
            get 
            {
                // Read by Paging_PageIndexChanged to decide whether unresolved selected cells and
                // rows survive a page change.
                return this.GetValue(ENABLECROSSPAGESELECTION, false);
            }

            set 
            {
                this.SetValue(ENABLECROSSPAGESELECTION, value);
            }
        }
        #endregion //EnableCrossPageSelection	

		#region EnableHiddenSelection
		/// <summary>
		/// Gets/Sets if hidden cells should be selected when a parent cell is selected.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property indicates whether or not cells in hidden bands should be included
		/// as a part of the selection such that when a parent
		/// band cell is selected it also selects all descendant cells which are on a hidden 
		/// band. 
		/// </p>
		/// <p class="body">
		/// This property will have no effect if <b>CellSelectType</b> is not enabled (i.e. 
		/// it is <i>None</i>).
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_EnableHiddenSelection")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool EnableHiddenSelection
		{
			get
			{
				// Used by this class only when it is sent to the client as "ehs" in
				// SaveClientProperties.
				return this.GetValue(ENABLEHIDDENSELECTION, false);
			}

			set
			{
				this.SetValue(ENABLEHIDDENSELECTION, value);
			}
		}
		#endregion //EnableHiddenSelection

		#endregion // Properties
			
        #region Methods

        #region SaveClientProperties
        /// <summary>
        /// Saves properties for client.
        /// </summary>
        protected override void SaveClientProperties()
        {
			// Sends the four resolved class names and the hidden-selection flag under the short
			// client keys sc, sr, si, sh and ehs, with the same role indexes used in
			// BehaviorEvents_PreRender.
			this.WriteClientOnlyProperty("sc", this.ResolveCssClass(this.SelectedCellCssClass, 0));
			this.WriteClientOnlyProperty("sr", this.ResolveCssClass(this.SelectedRowSelectorCssClass, 1));
			this.WriteClientOnlyProperty("si", this.ResolveCssClass(this.SelectedRowSelectorImageCssClass, 2));
			this.WriteClientOnlyProperty("sh", this.ResolveCssClass(this.SelectedHeaderCssClass, 3));
			this.WriteClientOnlyProperty("ehs", this.EnableHiddenSelection);

            // Each cell is written as [row IDPair, column index, field key]. When the grid has a
            // date data key, the row pair first passes through FixIdPairForClient.
            if (this.SelectedCells.Count > 0)
            {
                int count = this.SelectedCells.Count;
                ArrayList list = new ArrayList();

                for (int i = 0; i < count; i++)
                {
                    GridRecordItem item = this.SelectedCells[i];
                    if (item != null)
                    {
                        GridRecord row = (GridRecord)item.Owner.Record;
                        list.Add(new object[] {  this.Grid.HasDateDataKey
                                                ? this.Grid.FixIdPairForClient(row.IDPair) as IDPair
                                                : row.IDPair,
                                                item.Index,
                                                this.Grid.Fields[item.Index].Key
                                                });
                    }
                    // When the indexer gives null for position i, the entry is rebuilt from
                    // _idPairs[i]. It uses the stored "rowIDPair", the "index" of "columnIDPair",
                    // and the key of the field at that index. The Count check avoids reading past
                    // the stored pairs.
                    if(item == null && this.SelectedCells._idPairs.Count > i) 
                    {
                        list.Add(new object[] { this.Grid.HasDateDataKey 
                                                ? this.Grid.FixIdPairForClient((this.SelectedCells._idPairs[i]["rowIDPair"] as IDPair)) as IDPair
                                                : this.SelectedCells._idPairs[i]["rowIDPair"] as IDPair,
                                                (this.SelectedCells._idPairs[i]["columnIDPair"] as IDPair)["index"],
                                                 this.Grid.Fields[(int)((this.SelectedCells._idPairs[i]["columnIDPair"] as IDPair)["index"])].Key
                        });
                    }
                }
                // An empty selection stores null rather than an empty array, so the client
                // receives no list at all.
                this.SetValue((int)GridSelectionProps.SelectedCells, list.ToArray());
            }
            else
            {
                this.SetValue((int)GridSelectionProps.SelectedCells, null);
            }

            // Rows are written as their IDPair alone, adjusted by FixIdPairForClient under a date
            // data key; unresolved rows fall back to _idPairs[i] in the same way as cells.
            if (this.SelectedRows.Count > 0)
            {
                int count = this.SelectedRows.Count;
                ArrayList list = new ArrayList();

                for (int i = 0; i < count; i++)
                {
                    GridRecord row = this.SelectedRows[i];
                    if(row  != null )
                        list.Add(this.Grid.HasDateDataKey
                                ? this.Grid.FixIdPairForClient(row.IDPair)
                                : row.IDPair);
                     if(row == null && this.SelectedRows._idPairs.Count > i)
                         list.Add(this.Grid.HasDateDataKey 
                                ? this.Grid.FixIdPairForClient(this.SelectedRows._idPairs[i]) as IDPair
                                : this.SelectedRows._idPairs[i]);
                }

                this.SetValue((int)GridSelectionProps.SelectedRows, list.ToArray());
            }
            else
            {
                this.SetValue((int)GridSelectionProps.SelectedRows, null);
            }

            // Columns are sent only as field indexes, and LoadClientPropsTransactionList and
            // LoadPositionalProperty map them back through Grid.Fields by index.
            if (this.SelectedColumns.Count > 0)
            {
                int count = this.SelectedColumns.Count;
                ArrayList list = new ArrayList();

                for (int i = 0; i < count; i++)
                {
                    ControlDataField column = this.SelectedColumns[i];
                    if (column != null)
                        list.Add(column.Index);
                }

                this.SetValue((int)GridSelectionProps.SelectedColumns, list.ToArray());
            }
            else
            {                
                this.SetValue((int)GridSelectionProps.SelectedColumns, null);
            }

            // The three selection values are stored before base.SaveClientProperties runs.
            base.SaveClientProperties();
        }
        #endregion // SaveClientProperties

		#region LoadClientPropsTransactionList

		/// <summary>
		/// Loads the client properties from the specified state
		/// </summary>
		/// <param name="list">State from which properties should be loaded</param>
		protected override void LoadClientPropsTransactionList(Dictionary<string, object> list)
		{
			// After a reset the whole restore is skipped, but base.LoadClientPropsTransactionList
			// still runs at the end.
			if (_hasBeenReset == false)
			{
				// Null is used as the default, so an absent value comes back as null and each "as
				// object[]" test below fails cleanly.
				object missingValueFlag = null;
				object[] childList = this.GetValue((int)GridSelectionProps.SelectedCells, missingValueFlag) as object[];
				if (childList != null)
				{
					this.GetValue((int)GridSelectionProps.SelectedCells, null as string);

					// Each child is [row dictionary, column index, optional key]. The key comes
					// from child[2] only while the grid has no fields; otherwise it is
					// Fields[child[1]].Key. For example, {row, 2, "Name"} with no fields gives
					// "Name", and with fields it gives the key of field 2.
					foreach (object[] child in childList)
					{
						if (child != null && child[0] != null)
						{
							IDPair row = new IDPair(child[0] as Dictionary<string, object>);
							if (this.Grid.HasDateDataKey)
								row = this.Grid.FixIdPairFromClient(row) as IDPair;

							string key = String.Empty;
							if (this.Grid.Fields.Count == 0 && child.Length > 2)
								key = (string)child[2];
							else
								key = this.Grid.Fields[(int)child[1]].Key;

							// The index is parsed from child[1].ToString(), so a number sent in
							// any numeric type becomes an int.
							ItemIDPair cell = new ItemIDPair(row, new IDPair(new object[] { key }, int.Parse(child[1].ToString())));
							this.SelectedCells.Add(cell);
						}
					}
				}

				// Rows arrive as IDPair dictionaries; a row whose first key value is a string
				// starting with "keyEmptyIG_" is skipped, as in LoadPositionalProperty.
				childList = this.GetValue((int)GridSelectionProps.SelectedRows, missingValueFlag) as object[];
				if (childList != null)
				{
					foreach (object child in childList)
					{
                        if (child != null)
                        {
                            Dictionary<string, object> dicChild = child as Dictionary<string, object>;

                            if (dicChild != null && dicChild["key"] != null)
                            {
                                object[] idPair = dicChild["key"] as object[];
                                if (idPair != null && idPair.Length > 0 && idPair[0] != null && idPair[0] is string &&  ((string)idPair[0]).StartsWith("keyEmptyIG_"))
                                {
                                    continue;
                                }
                            }
                            IDPair row = new IDPair(child as Dictionary<string, object>);
                            if (this.Grid.HasDateDataKey)
                                row = this.Grid.FixIdPairFromClient(row) as IDPair;
                            this.SelectedRows.Add(row);
                        }
					}
				}

				// Columns arrive as the field indexes written by SaveClientProperties.
				childList = this.GetValue((int)GridSelectionProps.SelectedColumns, missingValueFlag) as object[];
				if (childList != null)
				{
					foreach (object child in childList)
					{
						int index = int.Parse(child.ToString());

						ControlDataField field = this.Grid.Fields[index];
						if (field != null)
							this.SelectedColumns.Add(field);
					}
				}
			}

			// The base load runs whether or not the selection was restored.
			base.LoadClientPropsTransactionList(list);
		}

		#endregion //LoadClientPropsTransactionList

		#region LoadPositionalProperty

		/// <summary>
		/// Loads a positional property
		/// </summary>
		/// <param name="index">Positional index</param>
		/// <param name="value">Value of the property.</param>
		protected override void LoadPositionalProperty(int index, object value)
		{
			// Handles the three selection positions. Each one snapshots the current collection
			// into oldState, clears it, and rebuilds it from value. When either side is non-empty
			// it queues Pair(property, Pair(oldState, current)) on EventList, and
			// RaiseServerEvents later turns that into the matching selection-changed event.
			if (this._hasBeenReset == false && index == (int)GridSelectionProps.SelectedCells)
			{
				if (value is object[])
				{
					SelectedCellCollection oldState = new SelectedCellCollection(this.Grid);
					int index2 = 0;
					foreach (GridRecordItem cell in this.SelectedCells)
					{
						if (cell != null)
							oldState.Add(cell);
						else
							oldState.Add(this.SelectedCells.GetIDPair(index2) as Dictionary<string, object>);
						index2++;
					}
					this.SelectedCells.Clear();

					// Children use the same [row dictionary, column index, optional key] layout
					// that LoadClientPropsTransactionList reads.
					object[] childList = (object[])value;
					foreach (object[] child in childList)
					{
                        IDPair row = new IDPair(child[0] as Dictionary<string, object>);
                        if (this.Grid.HasDateDataKey)
                            row = this.Grid.FixIdPairFromClient(row) as IDPair;

						string key = String.Empty;
						if (this.Grid.Fields.Count == 0 && child.Length > 2)
							key = (string)child[2];
						else
							key = this.Grid.Fields[(int)child[1]].Key;

						ItemIDPair cell = new ItemIDPair(row, new IDPair(new object[] { key }, int.Parse(child[1].ToString())));

                        // Cells of rows that have been removed are not selected again.
                        if (cell != null && cell.RecordIDPair != null)
                        {
                            object[] ids = cell.RecordIDPair.Key;

                            if (ids != null && ids.Length > 0 && ids[0] != null && ids[0] is string && ((string)ids[0]).StartsWith("keyEmptyIG_"))
                                continue;
                        }

						this.SelectedCells.Add(cell);
					}

					// When both the old and the new selection are empty, no event is queued. The
					// new side is the live SelectedCells collection itself.
					if (oldState.Count != 0 || this.SelectedCells.Count != 0)
						this.EventList.Add(new Pair(GridSelectionProps.SelectedCells, new Pair(oldState, this.SelectedCells)));
				}
			}
			else if (this._hasBeenReset == false && index == (int)GridSelectionProps.SelectedRows)
			{
				if (value is object[])
				{
					SelectedRowCollection oldState = new SelectedRowCollection(this.Grid);
					int index2 = 0;
					foreach (GridRecord row in this.SelectedRows)
					{
						if (row != null)
							oldState.Add(row);
						else
							oldState.Add(this.SelectedRows.GetIDPair(index2) as Dictionary<string, object>);
						// Same positional fallback as for cells: unresolved rows are snapshotted
						// through their stored dictionary.
						index2++;
					}
					this.SelectedRows.Clear();

					object[] childList = (object[])value;

                    foreach (object child in childList)
                    {
                        Dictionary<string, object> dicChild = child as Dictionary<string, object>;

                        if (dicChild != null && dicChild["key"] != null)
                        {
                            object[] idPair = dicChild["key"] as object[];
                            if (idPair != null && idPair.Length > 0 && idPair[0] != null && idPair[0] is string && ((string)idPair[0]).StartsWith("keyEmptyIG_"))
                            {
                                continue;
                            }
                        }
					    IDPair row = new IDPair(child as Dictionary<string, object>);
					    if (this.Grid.HasDateDataKey)
						    row = this.Grid.FixIdPairFromClient(row) as IDPair;
					     this.SelectedRows.Add(row);
                    }

					if (oldState.Count != 0 || this.SelectedRows.Count != 0)
						this.EventList.Add(new Pair(GridSelectionProps.SelectedRows, new Pair(oldState, this.SelectedRows)));
				}
			}
			else if (this._hasBeenReset == false && index == (int)GridSelectionProps.SelectedColumns)
			{
				if (value is object[])
				{
					// Columns are snapshotted as they are, with no id-pair fallback.
					SelectedColumnCollection oldState = new SelectedColumnCollection(this.Grid);
					foreach (ControlDataField col in this.SelectedColumns)
					{
						oldState.Add(col);
					}
					this.SelectedColumns.Clear();

					object[] childList = (object[])value;
					foreach (object child in childList)
					{
						int index2 = int.Parse(child.ToString());
						// Indexes outside 0..Fields.Count-1 are ignored, so a column removed since
						// the page was rendered is simply not selected.
						if (index2 >= 0 && index2 < this.Grid.Fields.Count)
						{
							ControlDataField col = this.Grid.Fields[index2] as ControlDataField;
							if (col != null)
								this.SelectedColumns.Add(col);
						}
					}

					if (oldState.Count != 0 || this.SelectedColumns.Count != 0)
						this.EventList.Add(new Pair(GridSelectionProps.SelectedColumns, new Pair(oldState, this.SelectedColumns)));
				}
			}
			else
			{
				// Every other positional index, and all three selection indexes after a reset, go
				// to the base class.
				base.LoadPositionalProperty(index, value);
			}
		}

		#endregion //LoadPositionalProperty

        #region SelectionClientEvents
        /// <summary>
        /// Returns SelectionClientEvents instance
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_ClientEvents")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SelectionClientEvents SelectionClientEvents { get { return this.ClientEvents as SelectionClientEvents; } }
        #endregion // SelectionClientEvents

        #endregion // Methods

        #region Evaluate 

		#region AutoPostBackFlags
		/// <summary>
		/// Indicates which Selection AutoPostBackFlags are enabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// <b>SelectionAutoPostBackFlags</b>&nbsp;can be used to set up the
		/// cell, row or column selection changes to automatically cause a
		/// postback to the server. The selection postbacks can be restricted
		/// according to the selection type, such that a selection of rows would
		/// not cause an event postback for cell or column selections.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_P_SelectionAutoPostBackFlags")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public SelectionAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				// Created on first access, and tracking view state if this behavior already is.
				if (this._selectionAutoPostBackFlags == null)
					this._selectionAutoPostBackFlags = new SelectionAutoPostBackFlags(this.IsTrackingViewState);

				return this._selectionAutoPostBackFlags;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoPostBackFlags()
		{
			// The flags are serialized only after they have been created and hold something.
			return this._selectionAutoPostBackFlags != null && this._selectionAutoPostBackFlags.IsEmpty == false;
		}
		#endregion //AutoPostBackFlags	

		#region Overrides
		#region CreateClientEvents
		/// <summary>
		/// Creates a new ClientEvents instance
		/// </summary>
		/// <returns>Returns a sub-class of ClientEvents specific to this object.</returns>
		protected override ClientEventsBase CreateClientEvents()
		{
			// The client events object is bound to both the grid and this behavior.
			return new SelectionClientEvents(this.Grid, this, this.IsTrackingViewState);
		}
		#endregion CreateClientEvents

		#endregion Overrides

		#region Events

		/// <summary>
		/// Occurs when the <see cref="Infragistics.Web.UI.GridControls.SelectedCell"/> collection changes.
		/// </summary>
		public event SelectedCellEventHandler CellSelectionChanged
		{
			// Handlers are stored on the grid rather than on this behavior; OnCellSelectionChanged
			// looks them up in the grid's GridEvents list. The row and column events follow the
			// same pattern.
			add
			{
				this.Grid.CellSelectionChanged += value;
			}
			remove
			{
				this.Grid.CellSelectionChanged -= value;
			}
		}

		/// <summary>
		/// Occurs when the <see cref="Infragistics.Web.UI.GridControls.SelectedRow"/> collection changes.
		/// </summary>
		public event SelectedRowEventHandler RowSelectionChanged
		{
			add
			{
				this.Grid.RowSelectionChanged += value;
			}
			remove
			{
				this.Grid.RowSelectionChanged -= value;
			}
		}

		/// <summary>
		/// Occurs when the <see cref="Infragistics.Web.UI.GridControls.SelectedColumn"/> collection changes.
		/// </summary>
		public event SelectedColumnEventHandler ColumnSelectionChanged
		{
			add
			{
				this.Grid.ColumnSelectionChanged += value;
			}
			remove
			{
				this.Grid.ColumnSelectionChanged -= value;
			}
		}
		#endregion // Events

		#region Event Overrides

		#region OnCellSelectionChanged

        /// <summary>
        /// Invokes on CellSelectionChanged event
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected internal virtual void OnCellSelectionChanged(SelectedCellEventArgs e)
        {
            // The grid, not this behavior, is passed as the sender.
            SelectedCellEventHandler handler = this.Grid.GridEvents[WebDataGrid.EventCellSelectionChangedID] as SelectedCellEventHandler;

            if (handler != null)
                handler(this.Grid, e);

        }
		#endregion //OnCellSelectionChanged

		#region OnRowSelectionChanged

        /// <summary>
        /// Invokes on RowSelectionChanged
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected internal virtual void OnRowSelectionChanged(SelectedRowEventArgs e)
        {
            SelectedRowEventHandler handler = this.Grid.GridEvents[WebDataGrid.EventRowSelectionChangedID] as SelectedRowEventHandler;

            if (handler != null)
                handler(this.Grid, e);
		}
		#endregion //OnRowSelectionChanged

		#region OnColumnSelectionChanged

        /// <summary>
        /// Invokes on ColumnSelectionChanged event.
        /// </summary>
        /// <param name="e">Event arguments</param>
		protected internal virtual void OnColumnSelectionChanged(SelectedColumnEventArgs e)
		{
            SelectedColumnEventHandler handler = this.Grid.GridEvents[WebDataGrid.EventColumnSelectionChangedID] as SelectedColumnEventHandler;

            if (handler != null)
                handler(this.Grid, e);
		}
		#endregion //OnColumnSelectionChanged

        #region RaiseServerEvents
        /// <summary>
        /// Raises server events.
        /// </summary>
        protected internal override void RaiseServerEvents()
        {
            // base works with events from client transactions
            base.RaiseServerEvents();

            // Runs after the base events. Each queued pair from LoadPositionalProperty is
            // dispatched by its GridSelectionProps key, with the old state in First and the new
            // state in Second of the inner pair.
            foreach (Pair mod in this.EventList)
            {
                switch ((GridSelectionProps)mod.First)
                {
                    case GridSelectionProps.SelectedCells:
                        Pair p1 = (Pair)mod.Second;
                        OnCellSelectionChanged(new SelectedCellEventArgs(p1.First as SelectedCellCollection, p1.Second as SelectedCellCollection));
                        break;

                    case GridSelectionProps.SelectedRows:
                        Pair p4 = (Pair)mod.Second;
                        OnRowSelectionChanged(new SelectedRowEventArgs(p4.First as SelectedRowCollection, p4.Second as SelectedRowCollection));
                        break;

                    case GridSelectionProps.SelectedColumns:                        
                        Pair p5 = (Pair)mod.Second;
						OnColumnSelectionChanged(new SelectedColumnEventArgs(p5.First as SelectedColumnCollection, p5.Second as SelectedColumnCollection));
                        break;
                }
            }
        }
        #endregion // RaiseServerEvents

		#endregion // Event Overrides

		#region ISupportPersistence Members

		#region CopyTo

		/// <summary>
		/// Copies the properties of this object to the <paramref name="obj"/>.
		/// </summary>
		/// <param name="obj">The object receiving the properties.</param>
		public override void CopyTo(ObjectBase obj)
		{
			// Besides the base copy, it adds this grid's three selection-changed handlers to the
			// target grid's event list and copies the postback flags. The cast throws
			// InvalidCastException when obj is not a Selection.
			base.CopyTo(obj);

			Selection selection = (Selection)obj;
			if (selection.Grid != null && this.Grid != null)
			{
				if (this.Grid.GridEvents[WebDataGrid.EventCellSelectionChangedID] != null)
					selection.Grid.GridEvents.AddHandler(WebDataGrid.EventCellSelectionChangedID, this.Grid.GridEvents[WebDataGrid.EventCellSelectionChangedID]);

				if (this.Grid.GridEvents[WebDataGrid.EventRowSelectionChangedID] != null)
					selection.Grid.GridEvents.AddHandler(WebDataGrid.EventRowSelectionChangedID, this.Grid.GridEvents[WebDataGrid.EventRowSelectionChangedID]);

				if (this.Grid.GridEvents[WebDataGrid.EventColumnSelectionChangedID] != null)
					selection.Grid.GridEvents.AddHandler(WebDataGrid.EventColumnSelectionChangedID, this.Grid.GridEvents[WebDataGrid.EventColumnSelectionChangedID]);
			}

			// Reading selection.AutoPostBackFlags creates the target's flags if it has none yet.
			if (this._selectionAutoPostBackFlags != null)
				this._selectionAutoPostBackFlags.CopyTo(selection.AutoPostBackFlags);
        }
        #endregion // CopyTo

        #region SaveSettings

        /// <summary>
        /// Saves the current settings to control data.
        /// </summary>
        /// <returns>The filled in structure containing the state of the control.</returns>
        public Infragistics.Web.UI.Framework.Persistence.ControlData SaveSettings()
        {
            // SaveSettings starts from the default persistence of this behavior and returns null
            // when that yields null. It then adds SelectedCells as [column key, row DataKey]
            // pairs, SelectedColumns as keys and SelectedRows as DataKeys. Only resolved, non-null
            // entries are written.
            PersistenceManager pm = PersistenceManager.GetInstance();
            ControlData data = pm.SaveControlByDefault(this, BehaviorName);

            if (data != null)
            {

                ArrayList selectedCells = new ArrayList();
                if (this._selectedCells != null)
                {
                    foreach (GridRecordItem item in this._selectedCells)
                    {
                        if (item != null)
                        {
                            object[] i = new object[2];
                            i[0] = item.Column.Key;
                            i[1] = item.Row.DataKey;
                            selectedCells.Add(i);
                        }
                    }
                }

                PropertyData prop = new PropertyData();
                prop.Name = "SelectedCells";
                prop.Value = selectedCells.ToArray();
                data.Properties.Add(prop);


                ArrayList selectedColumns = new ArrayList();
                if (this._selectedColumns != null)
                {
                    foreach (GridField col in this._selectedColumns)
                    {
                        if (col != null)
                            selectedColumns.Add(col.Key);
                    }
                }

                prop = new PropertyData();
                prop.Name = "SelectedColumns";
                // The typed string[] matters because LoadSettings reads this property back with
                // "as string[]" and would ignore an object[].
                prop.Value = selectedColumns.ToArray(typeof(string)) as string[];
                data.Properties.Add(prop);


                ArrayList selectedRows = new ArrayList();
                if (this._selectedRows != null)
                {
                    foreach (GridRecord row in this._selectedRows)
                    {
                        if (row != null)
                            selectedRows.Add(row.DataKey);
                    }
                }

                prop = new PropertyData();
                prop.Name = "SelectedRows";
                prop.Value = selectedRows.ToArray();
                data.Properties.Add(prop);

                return data;
            }

            return null;
        }
        #endregion // SaveSettings

        #region LoadSettings

        /// <summary>
        /// Loads the control from the stored state.
        /// </summary>
        /// <param name="data">The data that contains the control's state.</param>
        public void LoadSettings(Infragistics.Web.UI.Framework.Persistence.ControlData data)
        {
            // After the default load, each of the three properties that is present replaces its
            // collection. Entries whose row key or column key no longer resolves are dropped, and
            // a missing property leaves its collection as it was.
            if (data == null)
                return;

            PersistenceManager pm = PersistenceManager.GetInstance();
            pm.LoadControl(this, data);

            // SelectedRows
            PropertyData prop = data.Properties.Find(delegate(PropertyData propData)
            {
                return (propData.Name == "SelectedRows");
            });

            if (prop != null)
            {
                this.SelectedRows.Clear();
                object[] selectedRows = prop.Value as object[];
                if (selectedRows != null && selectedRows.Length > 0)
                {
                    foreach (object item in selectedRows)
                    {
                        object[] itemKey = item as object[];
                        // The row is found by its data key array as saved by SaveSettings; rows
                        // not in the current Rows collection are skipped.
                        GridRecord itemRecord = this.Grid.Rows.FromKey(itemKey);
                        if (itemRecord != null)
                            this.SelectedRows.Add(itemRecord);
                    }
                }
            }


            // SelectedCells
            prop = data.Properties.Find(delegate(PropertyData propData)
            {
                return (propData.Name == "SelectedCells");
            });

            if (prop != null)
            {
                this.SelectedCells.Clear();
                object[] selectedCells = prop.Value as object[];
                if (selectedCells != null && selectedCells.Length > 0)
                {
                    foreach (object item in selectedCells)
                    {
                        // Each item must be the [column key, row key array] pair written by
                        // SaveSettings; any other shape makes these casts throw.
                        object[] itemPair = (object[])item;
                        string columnName = (string)itemPair[0];
                        object[] rowPair = (object[])itemPair[1];
                        GridRecord rowRecord = this.Grid.Rows.FromKey(rowPair);
                        if (rowRecord != null)
                        {
                            // The cell is found by column key within the row, so a renamed or
                            // removed column drops the cell.
                            GridRecordItem itemRecord = rowRecord.Items.FindItemByKey(columnName);
                            if (itemRecord != null)
                                this.SelectedCells.Add(itemRecord);
                        }

                    }
                }
            }

            // SelectedColumns
            prop = data.Properties.Find(delegate(PropertyData propData)
            {
                return (propData.Name == "SelectedColumns");
            });

            if (prop != null)
            {
                this.SelectedColumns.Clear();
                string[] selectedColumns = prop.Value as string[];
                if (selectedColumns != null && selectedColumns.Length > 0)
                {
                    foreach (string item in selectedColumns)
                    {
                        // Columns are matched by key rather than by index, unlike the client round
                        // trip.
                        GridField field = this.Grid.Fields.FromKey(item) as GridField;
                        if (field != null)
                            this.SelectedColumns.Add(field);
                    }
                }
            }
        }
        #endregion // LoadSettings

        #endregion // ISupportPersistence Members

        #endregion // Evaluate
    }
}
