/*
 * Represents one record of a hierarchical container grid: it owns the child row islands (nested
 * ContainerGrid instances), tracks expanded, populated and empty-parent state, and emits the HTML
 * wrapper and client attributes for the island row. The constructor sets the first expansion from
 * the main grid's InitialExpandDepth. The Expanded setter raises the collapsing and
 * expanded-changed events, drops islands on collapse at deep levels, and asks the owner to
 * populate an empty parent on expand. Every state change goes through NotifyPropertyChange, which
 * marks the record's index in its owning collection. View state is a two-item list, base state
 * then island state, and LoadViewState reads back that same layout.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	#region ContainerGridRecord

	public class ContainerGridRecord : GridRecord, IXPathDataNavigableParent, IHierarchicalDataObject
	{
		#region Members
		/// <summary>
		/// Key under which the Expanded flag is kept in the base GetValue/SetValue property store.
		/// </summary>
		private const string EXPANDED = "P0";
		private ContainerGrid _ownerControl = null;
		private ContainerGridCollection _rowIslands = null;

		#endregion

		#region Constructor
		/// <summary>
		/// Expansion is decided here only on a first request (Page set and not a postback); on
		/// postback the state comes from view state. InitialExpandDepth -1 expands every level,
		/// otherwise e.g. depth 2 expands records whose owner Level is 0 or 1.
		/// </summary>
		public ContainerGridRecord(ContainerGrid owner)
		{
			// Must be assigned before Expanded is set below, because the Expanded setter reads
			// OwnerControl.MainGrid.
			_ownerControl = owner;
			//Only if not postback
            if (owner.Page != null && !owner.Page.IsPostBack)
            {
                // process InitialExpandDepth
                if (owner.MainGrid.InitialExpandDepth == -1 || (owner.Level < owner.MainGrid.InitialExpandDepth))
                {
                    this.Expanded = true;
                }
            }
		}
		#endregion //Constructor

        #region Properties

        #region Internal

        #region OwnerControl
        /// <summary>
        /// Gets the ContainerGrid for this row
        /// </summary>
        internal ContainerGrid OwnerControl
        {
            get
            {
                return _ownerControl;
            }
        }
        #endregion //OwnerControl


        #endregion //Internal

        #region Public

        #region DataPath

        string _dataPath = string.Empty;
        /// <summary>
        /// returns the datapath of new ContainerGridRecord object 
        /// </summary>
        [NotifyParentProperty(true), Browsable(false), DefaultValue("")]
        public string DataPath
        {
            get
            {
                // A non-empty field wins; when the field is empty but view state holds a path,
                // that saved path is returned, which covers a record rebuilt on postback.
                if (this.ViewState["DataPath"] != null)
                {
                    // if _dataPath is empty, check the ViewState for this information
                    if (string.IsNullOrEmpty(_dataPath))
                        return this.ViewState["DataPath"] as String;
                }
                return _dataPath;
            }
            set
            {
                _dataPath = value;
                // Also written to ViewState so the path survives a postback when the field starts
                // out empty again.
                this.ViewState["DataPath"] = value;
                this.NotifyPropertyChange();
            }
        }

        #endregion //DataPath

        #region Populated

        private bool _populated = false;

        /// <summary>
        /// Determines if the record has been populated with its rowislands.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Populated
        {
            // Any expanded record reports itself as populated, even if the flag was never set.
            get { return _populated || this.Expanded; }
            set { _populated = value; }
        }

        #endregion  //Populated

        #region IsEmptyParent

        private bool _isEmptyParent = false;

        /// <summary>
        /// This will get flagged true when the record has never been expanded.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmptyParent
        {
            get { return _isEmptyParent; }
            set { 
                _isEmptyParent = value;
                NotifyPropertyChange();
            }
        }

        #endregion //IsEmptyParent

        #region Level
        /// <summary>
        /// Returns the GridRecord Level Value
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int Level
        {
            get
            {
				return _ownerControl.Level;
            }
        }
        #endregion //Level

		#region PropCount and ShouldSerialize
		protected override int PropCount
		{
			get { return 4; }
		}

		protected bool ShouldSerializeExpanded()
		{
			// Every bool property should return true so that they are serialized into viewstate
			// since they may control collections.
			return true;
		}

		#endregion	//PropCount
		
		#region Expanded

		/// <summary>
		/// Determines if the record is expanded or collapsed
		/// </summary>
		public bool Expanded
		{
			get
			{
				return GetValue(EXPANDED, false);
			}
			set
			{
				// The old value is read before storing the new one so the collapse and expand
				// transitions below can be told apart.
				bool oldv = this.Expanded;
				SetValue(EXPANDED, value);
				int _initialDataBindDepth = this.OwnerControl.MainGrid.InitialDataBindDepth;
				// Collapse path: handlers see the record after the new value is stored. When
				// InitialDataBindDepth is 0 or more and this level is at or below it, the child
				// islands are discarded.
				if (oldv == true && value == false)
				{
                    this.OwnerControl.MainGrid.BehaviorEvents.OnRowCollapsing(this);
                    if (_initialDataBindDepth >= 0 && this.OwnerControl.Level >= _initialDataBindDepth)
					{
						this.RowIslands.Clear();
					}
				}
				else if (oldv == false)
				{
					if(value == true)
					{
						if (_initialDataBindDepth>= 0 && this.OwnerControl.Level >= _initialDataBindDepth )
						{
							// Example: InitialDataBindDepth 1, owner Level 1, record going from
							// collapsed to expanded with no islands and IsEmptyParent true, so
							// OwnerControl.PopulateRecord(this, false) fills it.
							if (this.RowIslands.Count == 0 && this.IsEmptyParent)
							{
								this.OwnerControl.PopulateRecord(this,false);
							}
						}
					}
				}
				// Notification and the expanded-changed event fire only on a real change, and the
				// event only for a record placed in a collection (Index above -1).
				if (value != oldv)
				{
					NotifyPropertyChange();
                    if (OwnerControl != null && Index > -1)
                    {
                        this.OwnerControl.BehaviorEvents.OnContainerGridRecordExpandedChanged(this);
                    }
				}
			}
		}

        #endregion	//Expanded

        #region DataKey

         /// <summary>
        /// Overridden
        /// </summary>
        public override object[] DataKey
        {
            get
            {
                // With no base key but a saved one, the saved key is returned; otherwise every
                // read copies the base key into ViewState so it is kept for the next request.
                if (this.ViewState["DataKey"] != null && base.DataKey == null)
                {
                    // if _dataKey is empty, check the ViewState for this information
                    return this.ViewState["DataKey"] as object[];
                }
                this.ViewState["DataKey"] = base.DataKey;
                return base.DataKey;
            }
        }
        #endregion //DataKey

        #region RowIslands
        /// <summary>
        /// returns true if any row islands are contained within the record
        /// </summary>
        public bool HasRowIslands
        {
            get
            {
                // Only tells whether the collection object exists; it is true with zero islands
                // once RowIslands has been read.
                return (this._rowIslands != null);
            }
        }

        /// <summary>
        /// returns the ContainerGridCollection of row islands with in the container
        /// </summary>
        public ContainerGridCollection RowIslands
        {
            get
            {
                // Created lazily on first read, so reading RowIslands alone makes HasRowIslands
                // true.
                if (this._rowIslands == null)
                    this._rowIslands = new ContainerGridCollection(this);

                return this._rowIslands;
            }
        }
        #endregion //RowIslands

        #region owner
         /// <summary>
        /// Gets the collection containing the row.
        /// </summary>
        public new ContainerGridRecordCollection Owner
        {
            get { return (ContainerGridRecordCollection)base.Owner; }
        }

        #endregion   //owner

        #endregion //Public

        #endregion //Properties

        #region Methods

        #region Public

        /// <summary>
        ///Expands all descendant. 
        /// </summary>
        public void ExpandChildren()
        {
            // Expands this record first, which may populate its islands through the setter, then
            // recurses into every row of every island.
            this.Expanded = true;
            foreach (ContainerGrid g in this.RowIslands)
            {
                foreach (ContainerGridRecord r in g.Rows)
                {
                    r.ExpandChildren();
                }
            }            
        }

        /// <summary>
        ///Ensures ancestors (parent and all parents above it) are rendered in an Expanded state.
        /// </summary>
        public void ExpandAnscestors()
        {
            // Walks upward through ParentRow, expanding each ancestor, and stops at a grid that
            // has no parent row.
            if (this.OwnerControl != null && this.OwnerControl.ParentRow != null)
            {
                this.OwnerControl.ParentRow.Expanded = true;
                this.OwnerControl.ParentRow.ExpandAnscestors();
            }
        }
        /// <summary>
        /// Collapses all descendant
        /// </summary>
        public void CollapseChildren()
        {
            // Collapses this record first; if it was expanded at or below InitialDataBindDepth the
            // setter has cleared RowIslands, so the loop then finds nothing to visit.
            this.Expanded = false;
            foreach (ContainerGrid g in this.RowIslands)
            {
                foreach (ContainerGridRecord r in g.Rows)
                {
                    r.CollapseChildren();
                }
            }            
        }

        /// <summary>
        /// Ensures ancestors (parent and all parents above it) are rendered in a Collapsed state.
        /// </summary>
        public void CollapseAncestors()
        {
            if (this.OwnerControl != null && this.OwnerControl.ParentRow != null)
            {
                this.OwnerControl.ParentRow.Expanded = false;
                this.OwnerControl.ParentRow.CollapseAncestors();
            }
        }
        
        #endregion //Public

        #region Internal
        /// <summary>
        /// Returns the island for the data member, or creates one at Level + 1 with AutoID client
        /// IDs. It is added to RowIslands before OnRowIslandCreated is raised, so handlers see it
        /// already attached.
        /// </summary>
        internal ContainerGrid GetRowIsland(string dataMember)
        {
            ContainerGrid isRow = this.RowIslands.FindByDataMember(dataMember);
            
            if (isRow == null)
            {
                WebHierarchicalDataGrid grid = this._ownerControl.MainGrid;
                
                isRow = new ContainerGrid(grid, this.RowIslands, null);
                isRow.ClientIDMode = ClientIDMode.AutoID;
                isRow.DataMember = dataMember;
				isRow.Level = this.Level+1;
                this.RowIslands.Add(isRow);

                grid.OnRowIslandCreated(new RowIslandEventArgs(isRow));
            }

            return isRow;
        }

        /// <summary>
        /// Same find-or-create as the string overload, but the new island is built from the band
        /// and keyed by the band's DataMember.
        /// </summary>
        internal ContainerGrid GetRowIsland(IBand band)
        {
            ContainerGrid isRow = this.RowIslands.FindByDataMember(band.DataMember);

            if (isRow == null)
            {
                WebHierarchicalDataGrid grid = this._ownerControl.MainGrid;

                isRow = new ContainerGrid(grid, this.RowIslands, band);
                isRow.ClientIDMode = ClientIDMode.AutoID;
                isRow.DataMember = band.DataMember;
				isRow.Level = this.Level + 1;
                this.RowIslands.Add(isRow);

                grid.OnRowIslandCreated(new RowIslandEventArgs(isRow));
            }

            return isRow;
        }

        #region Rendering Methods
        /// <summary>
        /// Closes the div, td and tr opened by GetRowIslandStartHTML.
        /// </summary>
        internal string GetRowIslandEndHTML()
        {
            return "</div></td></tr>";
        }

        private string _rowIslandHTML = null;
        internal string GetRowIslandStartHTML()
        {
			// Built on first call and cached in _rowIslandHTML; later calls return the same
			// markup.
			if (_rowIslandHTML == null)
			{
				// The indent cell appears only when the band groups columns and has grouped rows.
				// Its width is GroupByExpansionTDWith times IndentationFactor, e.g. 15 and 2 give
				// 30px, or 20px when the factor is 0 or less.
				bool EnableColGrouping = this.OwnerControl.Band != null && this.OwnerControl.Band.GroupingSettings.EnableColumnGroupingResolved && this.OwnerControl.GroupedRows.Count >0;
				int IndentationFactor = this.OwnerControl.Band != null ? this.OwnerControl.Band.GroupingSettings.IndentationFactorResolved : 0;
				_rowIslandHTML = string.Format("<tr {0}=\"{1}\" style=\"{2}\">{3}<td colspan=\"{4}\" class=\"{5}\" style=\"overflow:visible;\"><div {6}>",
					 this.OwnerControl.RunBot.XAttribute,
					RowIslandXAttribute,
					RowIslandStyle,
					EnableColGrouping ? string.Format("<td style=\"width:{0}px;\" class=\"{1}\"></td>", IndentationFactor > 0? this.OwnerControl.GroupByExpansionTDWith * IndentationFactor : 20 , this.OwnerControl.MainGrid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.GroupIndentCellCssClass) ) : "",
					SpanCount,
					ExpAreaCssClassResolved,
					string.Empty);
			}
            return _rowIslandHTML;
        }
        #endregion //Rendering Methods

        #endregion //Internal

        #endregion //Methods

        #region Overriden Methods
  
        /// <summary>
        /// Records not yet in a collection have no Owner, so the change is not recorded anywhere.
        /// </summary>
        protected internal override void NotifyPropertyChange()
        {
            if (this.Owner != null)
            {
                this.Owner.MarkRecordChange(this.Index);
            }
            return;
        }	
        #endregion //Overriden Methods

        #region Implementation

        #region Properties

        private string RowIslandXAttribute
        {
            get
            {
                // The island's client address is the record's RenderIndex.
                return this.OwnerControl.RunBot.GetXAttributeValue("mkr", "rowIsland", "adr", this.RenderIndex.ToString(), "type", "rowIsland");
            }
        }

        #region AllEmpty

        private bool? _allEmptyKids = null;

        /// <summary>
        /// Checks if there are child records and row islands for this record.
        /// </summary>
        internal bool AllEmpty
        {
            get
            {
				// Computed once and cached. It is true only when the band enables childless
				// population, disallows empty islands, has at least one island, and every island
				// has zero rows. Islands with 0,0,0 rows set true at i = 2; with 0,4,0 the loop
				// breaks at i = 1 and leaves false. With no islands the loop never runs and the
				// value stays false.
				if (!_allEmptyKids.HasValue)
            	{
	                _allEmptyKids = false;
	                if (this.OwnerControl.HasBand &&
	                    this.OwnerControl.Band.EnableChildlessRowsPopulation &&
	                    this.OwnerControl.Band.EnableEmptyRowIslands == false)
	                {
	                    for (int i = 0; i < this.RowIslands.Count; i++)
	                    {
	                        if (this.RowIslands[i].Rows.Count > 0)
	                            break;
	                        if (i == (this.RowIslands.Count - 1))
	                            _allEmptyKids = true;
	                    }
	                }
				}
                return (bool)_allEmptyKids && _allEmptyKids != null;
            }
        }
        #endregion //AllEmpty

        private string RowIslandStyle
        {
            get
            {
                // The island row is hidden while collapsed or when all its islands are empty.
                if (!this.Expanded || this.AllEmpty)
                    return "display:none;";
                return string.Empty;
            }
        }

		private int _spanCount = -1;

		/// <summary>
		/// Cached after the first read. The count starts at 1 for the row selector cell, adds each
		/// field that is neither Hidden nor HiddenByParent, then adds what
		/// OnContainerGridSpanCalculating returns. For example, five fields with one hidden give 1
		/// + 4 = 5 plus that extra.
		/// </summary>
		private int SpanCount
		{
			get
			{
				if (this._spanCount == -1)
				{
					this._spanCount = 1;
					// Always need to include rowSelectors, start at 1.
					foreach (GridField field in this.OwnerControl.Fields)
					{
						if (!field.Hidden && !field.HiddenByParent)
						{
							this._spanCount++;
						}
					}
					this._spanCount += this.OwnerControl.BehaviorEvents.OnContainerGridSpanCalculating();
				}
				return this._spanCount;
			}
		}
        private string ExpAreaCssClassResolved
        {
            get
            {
                return this.OwnerControl.MainGrid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.ExpandableAreaCssClass, this.OwnerControl.ExpandableAreaCssClass);
            }
        }
        #endregion //Properties

        #region Overridden Methods
        /// <summary>
        /// Overridden.  Replicates the attributes that are rendered onto the container grid records html element.
        /// </summary>
        /// <param name="attributes"></param>
        protected override void GenerateAttributes(Hashtable attributes)
        {
            // Mirrors record state into client attributes; chlGCnt uses HasRowIslands so a record
            // without a collection reports "0" without creating one here.
            base.GenerateAttributes(attributes);
            attributes["xAttr"] = RowIslandXAttribute;
            attributes["IsExpanded"] = this.Expanded.ToString();
            attributes["IsEmptyParent"] = this.IsEmptyParent.ToString();
            attributes["chlGCnt"] = this.HasRowIslands ? this.RowIslands.Count.ToString() : "0";
            attributes["AllEmptyKids"] = this.AllEmpty.ToString();
            attributes["Populated"] = this.Populated.ToString();
            attributes["DataPath"] = this.DataPath;
            attributes["cntnrStyle"] = this.RowIslandStyle;
            attributes["expAreaCss"] = this.ExpAreaCssClassResolved;
            attributes["spanCount"] = this.SpanCount.ToString();
        }

        #region ViewState

        /// <summary>
        /// Layout: index 0 holds the base state, index 1 holds the island state, or null when no
        /// collection exists.
        /// </summary>
        protected override object SaveViewState()
        {
            return new ArrayList()
                { 
                    base.SaveViewState(), //0
                    !HasRowIslands ? null : ((IStateManager)this.RowIslands).SaveViewState() //1
                };
        }

        /// <summary>
        /// Expects the two-item list from SaveViewState; the island collection is created only when
        /// index 1 holds state.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            ArrayList oAL = (ArrayList)savedState;

            base.LoadViewState(oAL[0]);
            if (oAL[1] != null)
            {
                ((IStateManager)this.RowIslands).LoadViewState(oAL[1]);
            }

        }

        protected override void TrackViewState()
        {
            base.TrackViewState();
            if (this._rowIslands != null)
            {
                ((IStateManager)this.RowIslands).TrackViewState();
            }

        }
        #endregion //ViewState

        #endregion //Overridden Methods

        #region IXPathDataNavigableParent Members

        /// <summary>
        /// XPath navigation treats the record's Items as its first child and RowIslands as the next
        /// one, when islands exist.
        /// </summary>
        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
        {
            if (item is ControlDataItemCollection && this.HasRowIslands && this.RowIslands.Count > 0)
            {
                return this.RowIslands;
            }
            return null;
        }

        /// <summary>
        /// Stepping back from the islands returns the record's Items.
        /// </summary>
        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
        {
            if (item is ContainerGridCollection)
            {
                return this.Items;
            }
            return null;
        }

        #endregion
        
        #endregion //Implementation
    }
    #endregion //ContainerGridRecord
}
