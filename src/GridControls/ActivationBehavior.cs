using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Web.Script.Serialization;

namespace Infragistics.Web.UI.GridControls
{
	#region Activation

	/// <summary>
	/// The Activation behavior is a core Grid behavior which provides an API for getting and setting an active cell and an active group.
	/// Using the Activation behavior also provides the Grid with auto scrolling capabilities.
	/// </summary>
	[BandLevelSupport(false)]
    [Framework.LocalizedDisplayName("BHVR_Activation")]
    [LocalizedDescription("BHVRD_Activation")]
	public class Activation : GridBehavior, IActivationBehavior, IBehaviorInterface, IHierarchicalBehavior, Framework.Persistence.ISupportPersistence
	{
		private Framework.AppStyling.RoleInfo[]	_roleInfos = new Framework.AppStyling.RoleInfo[] {
		new Framework.AppStyling.RoleInfo("ActiveCell",				-1, 
			string.Format("TBODY>TR>TD.{0}ActiveCell", string.Concat("igg_", Framework.AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder)), 400),
		new Framework.AppStyling.RoleInfo("ActiveRow",					-1, null, 400), 
		new Framework.AppStyling.RoleInfo("ActiveColumn",				-1, null, 400),
		new Framework.AppStyling.RoleInfo("ActiveRowSelectorImage",		-1, null, 400), 
		new Framework.AppStyling.RoleInfo("ActiveRowSelector",			-1, null, 400) 

		};
		internal const string BehaviorName = "Activation";
		private const string ACTIVECELLCSSCLASS				= "P0";
		private const string ACTIVECOLUMNCSSCLASS			= "P1";
		private const string ACTIVEROWCSSCLASS				= "P2";
		private const string ACTIVEROWSELECTORIMAGECSSCLASS = "P3";
		private const string ACTIVEROWSELECTORCSSCLASS		= "P4";


		
		#region Member variables

		private ItemIDPair _activeCellIDPair;

		private GridBehaviorEvents.RenderingContentHandler			_gridPreRender;
		private GridHierarchicalBehaviorEvents.RowCollapsingHandler _rowCollapsing;
		private GridHierarchicalBehaviorEvents.GroupedColumnsChangingHandler _groupedColumnsChanging;
		private GridBehaviorEvents.ColumnHiddenHandler				_columnHidden;

		private object[]			_activeGroupedRowIndecies;

		ItemIDPair _prevActiveCellIDPair;
		#endregion

		#region Overrides

		#region OnLoad / OnUnload
		/// <summary>
		/// Adds event handlers for the rendering and column hidden events and 
		/// for the row collapsing and grouped columns changing hierarchical events.
		/// </summary>
		protected override void OnLoad() 
		{
            // OnLoad can run more than once, and role 0 is changed in place here, so each call
            // appends the browser identifier to the role name again. The selector, in contrast, is
            // rebuilt from the format string every time.
            string browserIdentifier = Grid.RunBot.UserAgent.IsIE6 ? "IE6" : string.Empty;
            // IE6 gets a descendant (space) selector in place of the child combinator ">"; the
            // same string also fills the {2} slots of the format below.
            string lastPartOfSelectorFormat = Grid.RunBot.UserAgent.IsIE6 ? " " : ">";
            string cellSelectorFormatString = "TBODY{2}TR{2}TD.{0}ActiveCell{1}";
            _roleInfos[0].RoleName += browserIdentifier;
            _roleInfos[0].Selector = string.Format(cellSelectorFormatString, "igg_" + Framework.AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder, browserIdentifier, lastPartOfSelectorFormat);
			

			// The old handler is removed before a new one is attached, so a repeated OnLoad never
			// leaves two pre-render handlers on the grid.
			if (_gridPreRender != null)
			{
				Grid.BehaviorEvents.RenderingContent -= _gridPreRender;
			}
			Grid.BehaviorEvents.RenderingContent += _gridPreRender = 
				new GridBehaviorEvents.RenderingContentHandler(BehaviorEvents_PreRender);

			if (_columnHidden != null)
			{
				Grid.BehaviorEvents.ColumnHidden -= _columnHidden;
			}
			Grid.BehaviorEvents.ColumnHidden += _columnHidden = new GridBehaviorEvents.ColumnHiddenHandler(BehaviorEvents_ColumnHidden);


			// This is an exact type check, so types derived from ContainerGrid do not get the
			// hierarchical handlers. Those handlers attach to the MainGrid events and not to this
			// grid's own events.
			if (Grid.GetType() == typeof(ContainerGrid))
			{
				// The hierarchical handlers are only created when none exists, so a repeated
				// OnLoad keeps the first subscription and does not add another.
				if (_rowCollapsing == null)
				{
					_rowCollapsing = new GridHierarchicalBehaviorEvents.RowCollapsingHandler(BehaviorEvents_RowCollapsing);
					((ContainerGrid)(Grid)).MainGrid.BehaviorEvents.RowCollapsing += _rowCollapsing;
				}

				if (_groupedColumnsChanging == null)
				{
					_groupedColumnsChanging = new GridHierarchicalBehaviorEvents.GroupedColumnsChangingHandler(BehaviorEvents_GroupedColumnsChanging);
					((ContainerGrid)(Grid)).MainGrid.BehaviorEvents.GroupedColumnsChanging += _groupedColumnsChanging;
				}

			}
		}

		private void BehaviorEvents_ColumnHidden(object sender, ColumnEventArgs e)
		{
			//set new active cell
			if (ActiveCell != null && ActiveCell.Column == e.Column)
			{
				// The scan first steps left from the hidden column and stops at the first visible
				// one. If it reaches -1, it then searches to the right. For example, with columns
				// 0..3 where column 0 is hidden and column 2 is hidden too, the scan ends at -1
				// and then picks column 1.
				int index = e.Column.Index;
				//find first visible column on the left
				while (index >= 0)
				{
					--index;
					if (index >= 0 && !Grid.Fields[index].Hidden)
					{
						break;
					}
				}
				//if there is no visible column on the left -> find first visible column from left to right 
				if (index == -1)
				{
					index = e.Column.Index;
					while (index < Grid.Fields.Count)
					{
						++index;
						if (index < Grid.Fields.Count && !Grid.Fields[index].Hidden)
						{
							break;
						}
					}
				}
				// When no other column is visible, index ends at Fields.Count and the active cell
				// is left unchanged.
				if (index >= 0 && index < Grid.Fields.Count)
				{
					ActiveCell = ActiveCell.Row.Items[index];
				}
			}
		}

		private void BehaviorEvents_GroupedColumnsChanging(
			object sender, GridHierarchicalBehaviorEvents.GroupedColumnsChangingInternalEventArgs e)
		{
			// The grouped row is only cleared when regrouping affects this grid's own band. The
			// stored indices would not match the new grouping, so they are dropped here.
			if (((ContainerGrid)(Grid)).Band == e.Band && _activeGroupedRowIndecies != null)
			{
				// After this call ActiveGroupedRow will become null
				// In Load props it will be to restored to last value.
				ActiveGroupedRow = null;
			}
		}

		private void BehaviorEvents_RowCollapsing(object sender, GridHierarchicalBehaviorEvents.RowCollapsingEventArgs e)
		{
			// A null e.Row means that a grouped row, not a data row, is collapsing. In that case
			// e.GroupedRow carries the row.
			if (e.Row != null)
			{
				if (ActiveCell != null)
				{
					ContainerGridRecord parent = ActiveCell.Record as ContainerGridRecord;
					WebHierarchicalDataGrid band =  sender as WebHierarchicalDataGrid;
					
					// The loop walks up the chain of parent rows until it reaches the collapsing
					// band. If the active cell lies beneath the collapsed row, activation moves to
					// that row's first visible cell.
					while (parent != null && parent.OwnerControl.Band != band) 
					{
						parent = parent.OwnerControl.ParentRow;
						if (parent == e.Row)
						{
							ActiveCell = null;

							int columnIndex = e.Row.OwnerControl.Fields.GetFirstVisibleColumn().Index;
							// Activation moves to the collapsed row's own grid, which is a
							// different Activation instance, so this grid only gives up its own
							// state.
							e.Row.OwnerControl.Behaviors.Activation.ActiveCell = e.Row.Items[columnIndex];
							break;
						}
					}
				}
				else if (ActiveGroupedRow != null)
				{
					GroupRecordEnumerator rows = ActiveGroupedRow.Rows;
					//enumerator should stay at the first (and only one) row
					if (rows != null)
					{
						// The enumerator is reset so that MoveNext yields the first row of the
						// active grouped row and not a position left over from earlier use.
						rows.Reset();
					}
					if (rows != null && rows.MoveNext())
					{
						ContainerGridRecord parent = (ContainerGridRecord)rows.Current;
						WebHierarchicalDataGrid band = sender as WebHierarchicalDataGrid;

						while (parent != null && parent.OwnerControl.Band != band) 
						{
							parent = parent.OwnerControl.ParentRow;
							if (parent == e.Row)
							{
								ActiveGroupedRow = null;

								int columnIndex = e.Row.OwnerControl.Fields.GetFirstVisibleColumn().Index;
								e.Row.OwnerControl.Behaviors.Activation.ActiveCell = e.Row.Items[columnIndex];
								break;
							}
						}
					}
				}
			}
			else
			{
				if (ActiveCell != null)
				{
					ContainerGridRecord parent = ActiveCell.Record as ContainerGridRecord;
					while (parent != null)
					{
						// Only the ancestor record that lives in the grid owning the collapsing
						// group is compared. Its index has to fall within the group's inclusive
						// Start/EndRowIndex range.
						if (parent.OwnerControl == e.GroupedRow.OwnerCollection.Owner)
						{
							int rowIndex = parent.Index;
							if (e.GroupedRow.StartRowIndex <= rowIndex && 
								rowIndex <= e.GroupedRow.EndRowIndex)
							{
								ActiveCell = null;
								// The collapsed group in the owning grid becomes active in place
								// of the hidden cell.
								e.GroupedRow.OwnerCollection.Owner.Behaviors.Activation.ActiveGroupedRow = e.GroupedRow;
								break;
							}
						}
						parent = parent.OwnerControl.ParentRow;
					}
				}
				else if (ActiveGroupedRow != null)
				{
					//try and find the parent of ActiveGroupedRow, if it this one then restore acitive
					//if there is no parent row then return
					// otherwiese step back a level and check again
					GroupedRecord grid = ActiveGroupedRow;
					// The loop walks up the grouped-row ancestors of the active group. lastGrid
					// keeps the topmost grouped row that was reached, for the fallback below.
					GroupedRecord row = grid.OwnerCollection.ParentRow;

					GroupedRecord lastGrid = grid;
					bool found = false;
					while (row != null)
					{
						if (row == e.GroupedRow)
						{
							ActiveGroupedRow = null;
							e.GroupedRow.OwnerCollection.Owner.Behaviors.Activation.ActiveGroupedRow = e.GroupedRow;
							found = true;
							break;						
						}
						else 
							lastGrid = row;
						row = row.OwnerCollection.ParentRow;
					}

					//if not found
					//find the row atcive row and up until the collapsed row
					if (row == null && !found && lastGrid != null)
					{
						GroupRecordEnumerator rows = lastGrid.Rows;
						//enumerator should stay at the first (and only one) row
						if (rows != null)
						{
							rows.Reset();
						}
						if (rows != null && rows.MoveNext())
						{
							ContainerGridRecord parent = (ContainerGridRecord)rows.Current;
							while (parent != null)
							{
								if (parent.OwnerControl == e.GroupedRow.OwnerCollection.Owner)
								{
									int rowIndex = parent.Index;
									if (e.GroupedRow.StartRowIndex <= rowIndex &&
										rowIndex <= e.GroupedRow.EndRowIndex)
									{
										ActiveGroupedRow = null;
										e.GroupedRow.OwnerCollection.Owner.Behaviors.Activation.ActiveGroupedRow = e.GroupedRow;
										break;
									}
								}
								parent = parent.OwnerControl.ParentRow;
							}
						}
					}
				}
			}
			
		}

		/// <summary>
		/// Removes the event handlers for the rendering and column hidden events and for the 
		/// hierarchical events, when the control unloads.
		/// </summary>
		protected override void OnUnload() 
		{
			if (_gridPreRender != null)
			{
				Grid.BehaviorEvents.RenderingContent -= _gridPreRender;
				_gridPreRender = null;

			}

			if (_columnHidden != null)
			{
				Grid.BehaviorEvents.ColumnHidden -= _columnHidden;
				_columnHidden = null;
			}

			// Grid may already be null here, unlike in OnLoad, so it is checked before the type
			// test.
			if (Grid != null && Grid.GetType() == typeof(ContainerGrid))
			{
				if (_rowCollapsing != null)
				{
					((ContainerGrid)(Grid)).MainGrid.BehaviorEvents.RowCollapsing -= _rowCollapsing;
					_rowCollapsing = null;
				}

				if (_groupedColumnsChanging != null)
				{
					((ContainerGrid)(Grid)).MainGrid.BehaviorEvents.GroupedColumnsChanging -= _groupedColumnsChanging;
					_groupedColumnsChanging = null;
				}
			}
		}

		#endregion OnLoad / OnUnload

		#region Name

		/// <summary>
		/// A read-only convenience property to retrieve the name of the Behavior.
		/// </summary>
		public override string Name 
		{ 
			get { return BehaviorName; }
		}
		#endregion // Name

		#endregion

		#region Appearance and stylable

		/// <summary>
		/// Returns the total number of the roles that has the behavior, these include the ones that contain 
		/// particular images as well.
		/// </summary>
		/// <returns>An int value representing the total count of the roles</returns>
		protected override int GetRoleCount()
		{
			// This count has to match the length of _roleInfos, because GetRoleInfo indexes that
			// array after a bounds check against this value.
			return 5;
		}

		/// <summary>
		/// Gets the RoleInfo at the postion sent.
		/// </summary>
		/// <param name="index">An int value corresponding to the index.</param>
		/// <returns>returns a RoleInfo element that is of type RoleInfo.</returns>
		protected override Framework.AppStyling.RoleInfo GetRoleInfo(int index)
		{
			if (index < 0 || index >= GetRoleCount())
			{
				return null;
			}

			return _roleInfos[index];
		}

		#endregion // Appearance and stylable

		#region Properties

		#region Public

		#region ActiveCell

		/// <summary>
		/// Gets/Sets the active cell in the grid. The underlying member variable is of ItemIDPair 
		/// type which holds the ID (index etc) of the column. The ActiveCell property returns 
		/// the active cell based on the underlying member value of type ItemIDPair.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Framework.Persistence.PersistenceIgnore]
		public GridRecordItem ActiveCell
		{
			get
			{
				// The cell is looked up again from the stored ID pair on every get, so it follows
				// the current Rows collection. It returns null when the pair no longer resolves.
				if (_activeCellIDPair == null)
					return null;
				else
					return Grid.Rows.GetCellFromIDPair( _activeCellIDPair );
			}

			set
			{
				// Setting a cell in a hidden column is ignored silently, so the previous active
				// cell stays in place.
				if (value != null && value.Column != null  && value.Column.Hidden)
				{
					return;
				}

				// Encapsulate cell into ItemIDPair and save it in the member variable.
				if ( value != null )
				{
					// If we are being hidden don't allow setting the active cell.					
					if (Grid != null && Grid is ContainerGrid && IsCellHidden(value))
					{
						return;
					}

					// A cell and a grouped row are mutually exclusive. Setting one clears the
					// other.
					_activeCellIDPair = value.IDPair;
					if (ActiveGroupedRow != null)
					{
						ActiveGroupedRow = null;
					}
				}
				else
					_activeCellIDPair = null;
			}

		}
		#endregion // ActiveCell

		#region ActiveGroupedRow

		/// <summary>
		/// Gets/Sets the active grouped row in the grid. The underlying member variable is an int array 
		/// which holds the indecies of the grouped rows needed to uniquely select a grouped row. 
		/// The ActiveGroupedRow property returns the active grouped row based on 
		/// the underlying member value.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Framework.Persistence.PersistenceIgnore]
		public GroupedRecord ActiveGroupedRow
		{ 
			get 
			{
				// Grouped rows exist only on a ContainerGrid. On other grids this getter always
				// returns null.
				if (_activeGroupedRowIndecies == null || !(Grid is ContainerGrid))
				{
					return null;
				}

				GroupedRecord returnVal = null;
				GroupedRecord parent = null;
				// enumerate the array backwards -> the indecies are sstored from the last one to the first one
				for (int i = _activeGroupedRowIndecies.Length - 1; i >= 0; i--)
				{
					int index = (int)_activeGroupedRowIndecies[i];
					if (parent == null) // the first iteration
					{
						if (index < ((ContainerGrid)Grid).GroupedRows.Count) // verify validity
						{
							returnVal = ((ContainerGrid)Grid).GroupedRows[index];
						}
						else
						{
							return null;
						}
					}
					else
					{
						if (index < parent.ChildGroupRows.Count) // verify validity
						{
							returnVal = parent.ChildGroupRows[index];
						}
						else
						{
							return null;
						}
					}
					parent = returnVal;
				}

				return returnVal;
			} 
            set
            {
                // A value without an OwnerCollection clears the active grouped row, just as null
                // does.
                if (value != null && value.OwnerCollection != null)
                {
                    if (IsGroupedRowHidden(value))
                    {
                        return;
                    }

                    // Encapsulate cell into int indecies and save it in the member variable.
                    int count = value.OwnerCollection.Indent + 1;//columns and rows are not included in the indent
                    object[] indecies = new object[count];
                    GroupedRecord grid = value;
                    for (int i = 0; i < count; i++)
                    {
                        indecies[i] = grid.Index;
                        grid = grid.OwnerCollection.ParentRow;
                    }
                    _activeGroupedRowIndecies = indecies;

                    if (ActiveCell != null)
                    {
                        ActiveCell = null;
                    }
                }
                else
                    _activeGroupedRowIndecies = null;
            }
		}

		#endregion // ActiveGroupedRow

		#region ActiveCellCssClass
		/// <summary>
		/// Gets/Sets the css class applied to the active cell.
		/// </summary>
		[LocalizedDescription("LD_Act_ActiveCellCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ActiveCellCssClass
		{
			get { return GetValue( ACTIVECELLCSSCLASS, string.Empty ); }
			set { SetValue( ACTIVECELLCSSCLASS, value ); }
		}

		#endregion // ActiveCellCssClass

		#region ActiveRowCssClass

		/// <summary>
		/// Gets/Sets the css class applied to the active row.
		/// </summary>
		[LocalizedDescription("LD_Act_ActiveRowCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ActiveRowCssClass
		{
			get { return GetValue( ACTIVEROWCSSCLASS, string.Empty ); }
			set { SetValue( ACTIVEROWCSSCLASS, value ); }
		}

		#endregion // ActiveRowCssClass

		#region ActiveColumnCssClass
		/// <summary>
		/// Gets/Sets the css class applied to the header of the active column.
		/// </summary>
		[LocalizedDescription("LD_Act_ActiveColumnCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ActiveColumnCssClass
		{
			get { return GetValue( ACTIVECOLUMNCSSCLASS, string.Empty ); }
			set { SetValue( ACTIVECOLUMNCSSCLASS, value ); }
		}

		#endregion // ActiveColumnCssClass

		#region ActiveRowSelectorImageCssClass
		/// <summary>
		/// Gets/Sets the css class applied to the row selector image of the active row.
		/// </summary>
		[LocalizedDescription("LD_Act_ActiveRowSelectorImageCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ActiveRowSelectorImageCssClass
		{
			get { return GetValue( ACTIVEROWSELECTORIMAGECSSCLASS, string.Empty ); }
			set { SetValue( ACTIVEROWSELECTORIMAGECSSCLASS, value ); }
		}
		#endregion // ActiveRowSelectorImageCssClass

		#region ActiveRowSelectorCssClass
		/// <summary>
		/// Gets/Sets the css class applied to the row selector of the active row.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_Act_ActiveRowSelectorCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ActiveRowSelectorCssClass
		{
			get { return GetValue( ACTIVEROWSELECTORCSSCLASS, string.Empty ); }
			set { SetValue( ACTIVEROWSELECTORCSSCLASS, value ); }
		}
		#endregion // ActiveRowSelectorCssClass

		#endregion // Public

		#endregion // Properties

		#region Methods

		#region Protected

		#region State members


		/// <summary>
		/// An integer that specifies how many properties are persisted.
		/// Used to optimize persistence. Index 0 is reserved for base.
		/// Unlike the <see cref="GridBehavior.PropCount"/> property, this
		/// counts the positional properties only and not the entire amount
		/// of persisted properties in this <see cref="GridBehavior"/>
		/// </summary>
		protected override int PropCount { get { return 3; } }



		/// <summary>
		/// Saves the client properties to the client configuration collection.
		/// </summary>
		protected override void SaveClientProperties()
		{
			this.WriteClientOnlyProperty("acc", ResolveCssClass(ActiveCellCssClass, 0));
			this.WriteClientOnlyProperty("arc", ResolveCssClass(ActiveRowCssClass, 1));
			this.WriteClientOnlyProperty("arsi", ResolveCssClass(ActiveRowSelectorImageCssClass, 3));
			this.WriteClientOnlyProperty("arsc", ResolveCssClass(ActiveRowSelectorCssClass, 4));
			this.WriteClientOnlyProperty("ahc", ResolveCssClass(ActiveColumnCssClass, 2));

			// Date data keys are converted to the client form before being sent. The converted
			// pair also replaces the server-side field.
			if (this.Grid.HasDateDataKey)
				this._activeCellIDPair = this.Grid.FixIdPairForClient(this._activeCellIDPair) as ItemIDPair;

			// Slots 1 and 2 are the positional properties counted by PropCount, and slot 0 belongs
			// to the base class. The case numbers in LoadPositionalProperty depend on this
			// numbering.
			SetValue( 1, this._activeCellIDPair);
			SetValue( 2, this._activeGroupedRowIndecies);
			base.SaveClientProperties();
		}


		/// <summary>
		/// Loads the provided view state object.
		/// </summary>
		/// <param name="savedState">State to be loaded.</param>
		protected override void LoadViewState(object savedState)
		{
			ArrayList stateArr = (ArrayList)savedState;
			base.LoadViewState(stateArr[0]);

			// The restored pair is only the baseline used for change detection in
			// LoadPositionalProperty; the active cell itself is not set here.
			if (stateArr[1] != null)
			{
				// We need to save it in the member variable, otherwise ActiveCell will try to find 
				// the active cell in the Rows collection which might not be populated at the moment.
				this._prevActiveCellIDPair = new ItemIDPair();
				((IStateManager)this._prevActiveCellIDPair).LoadViewState(stateArr[1]);
			}
		}


		/// <summary>
		/// Returns an object that represents the current state of the <see cref="Activation"/>.
		/// </summary>
		/// <returns>A state object representing the current state of the 
		/// <see cref="Activation"/>.
		/// </returns>
		protected override object SaveViewState()
		{
			ArrayList arr = new ArrayList();
			arr.Add(base.SaveViewState());
			// Only the active cell goes into view state; the grouped-row indices travel through
			// the client properties.
			arr.Add(this._activeCellIDPair == null ? null : ((IStateManager)this._activeCellIDPair).SaveViewState());
			return arr;
		}


		/// <summary>
		/// Loads the provided positional [int] property value.
		/// </summary>
		/// <param name="index">Property index in the CustomDictionary.</param>
		/// <param name="value">Property value.</param>
		protected override void LoadPositionalProperty(int index, object value)
		{
			switch (index)
			{
				case 1: // ActiveCell
					ItemIDPair oldActiveCell = this._prevActiveCellIDPair;
					// From the client, a dictionary means a new cell and null means none. Any
					// other value leaves the current cell unchanged.
					if (value is Dictionary<string, object>)
					{
						this._activeCellIDPair = new ItemIDPair(value as Dictionary<string, object>);

						if (this.Grid.HasDateDataKey)
							this._activeCellIDPair = this.Grid.FixIdPairFromClient(this._activeCellIDPair) as ItemIDPair;

						object[] keys = this._activeCellIDPair.RecordIDPair.Key;
						// A first key with the "keyEmptyIG_" prefix marks a cell that does not
						// resolve to a real row, so activation is cleared.
						if (keys != null && keys.Length > 0 &&
							keys[0] != null && keys[0] is string && ((string)keys[0]).StartsWith("keyEmptyIG_"))
						{
							ActiveCell = null;
						}
					}
					else if (value == null)
						ActiveCell = null;

					// If before lopading client data, the active cell was the empty add row, we don't need to raise an event.
					// If after loading client data we are going to set the active cell as the empty add row, again don't raise the event.
					if (oldActiveCell != this._activeCellIDPair && 
						(!this.IdPairWillBeNullCell(oldActiveCell) || !this.IdPairWillBeNullCell(this._activeCellIDPair)))
					{
						this.EventList.Add(new Pair(GridActivationProps.ActiveCell, new Pair(oldActiveCell, this._activeCellIDPair)));
					}
					break;

				case 2:// ActiveGroupedRow
					// The old row is resolved before the indices are replaced, so that the change
					// event can report both the old row and the new one.
					GroupedRecord oldActiveGroupedRow = this.ActiveGroupedRow;
					if (value is Dictionary<string, object>)
					{
						Dictionary<string, object> d = value as Dictionary<string, object>;
						// The raw indices are used without a hidden-row check, unlike the setter.
						this._activeGroupedRowIndecies = d["key"] as object[];
					}
					else if (value == null)
						this.ActiveGroupedRow = null;

					if (oldActiveGroupedRow != this.ActiveGroupedRow)
					{
						this.EventList.Add(new Pair(GridActivationProps.ActiveGroupedRow, new Pair(oldActiveGroupedRow, this.ActiveGroupedRow)));
					}
					break;

				default:
					base.LoadPositionalProperty(index, value);
					break;
			}
		}

		private bool IdPairWillBeNullCell(ItemIDPair idPair)
		{
			// The cast assumes that RecordIDPair always holds an int under "index".
			return
				idPair == null ||
				(int)idPair.RecordIDPair["index"] == -1;
		}

		/// <summary>
		/// Loads the client properties from the client configuration collection.
		/// </summary>
		/// <param name="list">The collection containing the client properties.</param>
		protected override void LoadClientPropsTransactionList(Dictionary<string, object> list)
		{
			// Simulate loading of the client config dictionary:
			// If the properties are found in the dict: set the values
			Dictionary<string, object> tmpDict;
			object[] tmpIndecies;

			// This repeats the client handling for slots 1 and 2 outside the positional path, and
			// raises no change events.
			tmpDict = GetValue( 1, (object)null ) as Dictionary<string, object>;
			if ( tmpDict != null )
			{
				this._activeCellIDPair = new ItemIDPair( tmpDict );

				if (this.Grid.HasDateDataKey)
					this._activeCellIDPair = this.Grid.FixIdPairFromClient(this._activeCellIDPair) as ItemIDPair;

				object[] keys = this._activeCellIDPair.RecordIDPair.Key;
				if (keys != null && keys.Length > 0 &&
					keys[0] != null && keys[0] is string && ((string)keys[0]).StartsWith("keyEmptyIG_"))
				{
					ActiveCell = null;
				}
			}

			tmpIndecies = GetValue( 2, (object)null ) as object[];
			if ( tmpIndecies != null )
			{
				this._activeGroupedRowIndecies = tmpIndecies;
			}

			base.LoadClientPropsTransactionList(list);
		}

		#endregion // State members

		#endregion // Protected

		#region Internal

		#region RegisterScripts

        /// <summary>
        /// Called from WebDataGrid.RegisterScripts where all behaviors are loaded.
        /// </summary>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            base.RegisterScripts(scriptReferences);
			
            scriptReferences.Add(ControlRunBot.ResolveScriptReference(
            "Infragistics.Web.UI.GridControls.WebDataGrid.js",
            "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf",
            "igWebDataGridActivation.js"));
        }

		#endregion // RegisterScripts

		#region ClientEvents

		/// <summary>
		/// Contains properties that define client side event handlers.
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_ClientEvents")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ActivationClientEvents ActivationClientEvents
		{
			get
			{
				return this.ClientEvents as ActivationClientEvents;
			}
		}
		#endregion // ClientEvents

		#region AutoPostBackFlags

		/// <summary>
		/// Gets if the autopostback will be trigered on client.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_P_ActivationAutoPostBackFlags")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]		
		public ActivationAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				if (_activationAutoPostBackFlags == null)
					_activationAutoPostBackFlags = new ActivationAutoPostBackFlags(this.IsTrackingViewState);

				return _activationAutoPostBackFlags;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoPostBackFlags()
		{
			return _activationAutoPostBackFlags != null && !this._activationAutoPostBackFlags.IsEmpty;
		}

		private ActivationAutoPostBackFlags _activationAutoPostBackFlags;

		#endregion // AutoPostBackFlags

		#region CreateClientEvents

		/// <summary>
		/// Creates a new instance of the <see cref="Framework.ClientEventsBase"/> object.
		/// Client events must always be associated with something (in this case, this
		/// <see cref="GridBehavior"/>). As such, when creating client events, a relationship
		/// is automatically established. If the client events require an ID, it is expected
		/// that the implementer resolves this ID. In this case, the ID for the grid is also determined.
		/// </summary>
		/// <returns>A new instance of a <see cref="Framework.ClientEventsBase"/> (or derived class).</returns>
		protected override Framework.ClientEventsBase CreateClientEvents()
		{
			return new ActivationClientEvents( this.Grid, this, true );
		}

		#endregion

		#region IGrid Members

		private void BehaviorEvents_PreRender(object sender)
		{
			// A cell and a grouped row are never both active, so only one branch applies its
			// classes.
			if ( ActiveCell != null )
			{
				object styleInfo = this.Grid.RunBot.StyleBot.StyleInfo;

				// Add the style class (css) for the active cell
				string active_cell_style_class = this.ResolveCssClass(this.ActiveCellCssClass, 0);
				// The active class is appended after any existing class and separated by a space,
				// so classes that are already there are kept.
				string newClass = ActiveCell.XmlAttributes[ "class" ] as string;
				if ( newClass != null && newClass.Length > 0 )
					newClass += " ";
				newClass += active_cell_style_class;
				ActiveCell.XmlAttributes[ "class" ] = newClass;

				// Row-selector classes are only applied when a row selectors behavior is present.
				IRowSelectorsBehavior iRowSelectors = this.OwnerCollection.GetBehaviorByInterface<IRowSelectorsBehavior>();
				if ( iRowSelectors != null )
				{
					iRowSelectors.AddSelectorClass( ActiveCell.Record as GridRecord, this.ResolveCssClass(this.ActiveRowCssClass, 1) );
					iRowSelectors.AddSelectorClass( ActiveCell.Record as GridRecord, this.ResolveCssClass(this.ActiveRowSelectorCssClass, 4) );
					iRowSelectors.AddSelectorImage( ActiveCell.Record as GridRecord, this.ResolveCssClass(this.ActiveRowSelectorImageCssClass, 3) );
				}

				// Add the style class (css) for the active row
				string active_row_style_class = this.ResolveCssClass(this.ActiveRowCssClass, 1);
				newClass = ActiveCell.Row.XmlAttributes[ "class" ] as string;
				if ( newClass != null && newClass.Length > 0 )
					newClass += " ";
				newClass += active_row_style_class;
				ActiveCell.Row.XmlAttributes[ "class" ] = newClass;

				// Add the style class (css) for the active header
				FieldCaption hc = ActiveCell.Column.HeaderCaption;

				if ( hc != null )
				{
					newClass = hc.XmlAttributes[ "class" ] as string;
					if ( ! string.IsNullOrEmpty( newClass ) )
						newClass += " ";
					string active_column_style_class = this.ResolveCssClass(this.ActiveColumnCssClass, 2);
					newClass += active_column_style_class;
					hc.XmlAttributes[ "class" ] = newClass;

				}
			}
			else if (ActiveGroupedRow != null)
			{
				GroupedRecord gr = ActiveGroupedRow;
				gr.ActiveRowCss = this.ResolveCssClass(this.ActiveRowCssClass, 1);
				gr.ActiveCellCss = this.ResolveCssClass(this.ActiveCellCssClass, 0);
			}
		}

		#endregion

		#region ActiveCellChanged

		/// <summary>
		/// Occurs when the ActiveCell is changed.
		/// </summary>
		public event ActiveCellChangedEventHandler ActiveCellChanged
		{
			add { this.Grid.ActiveCellChanged += value; }
			remove { this.Grid.ActiveCellChanged -= value; }
		}
		/// <summary>
		/// Raises the ActiveCellChanged event.
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected internal virtual void OnActiveCellChanged(ActiveCellEventArgs e)
		{
			ActiveCellChangedEventHandler hnd = this.Grid.GridEvents[
				WebDataGrid.EventActiveCellChangedID] as ActiveCellChangedEventHandler;
			if (hnd != null)
				hnd(this.Grid, e);
		}
		#endregion

		#region ActiveGroupedRowChanged
		/// <summary>
		/// Occurs when the ActiveGroupedRow is changed.
		/// </summary>
		public event ActiveGroupedRowChangedEventHandler ActiveGroupedRowChanged
		{
			// The casts mean that this event can only be subscribed on a ContainerGrid.
			add { ((ContainerGrid)this.Grid).ActiveGroupedRowChanged += value; }
			remove { ((ContainerGrid)this.Grid).ActiveGroupedRowChanged -= value; }
		}
		/// <summary>
		/// Raises the ActiveGroupedRowChanged event.
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected internal virtual void OnActiveGroupedRowChanged(ActiveGroupedRowEventArgs e)
		{
			ActiveGroupedRowChangedEventHandler hnd = this.Grid.GridEvents[
				ContainerGrid.EventActiveGroupedRowChangedID] as ActiveGroupedRowChangedEventHandler;
			if (hnd != null)
				hnd(this.Grid, e);
		}
		#endregion

		#region RaiseServerEvents

        protected internal override void RaiseServerEvents()
        {
            base.RaiseServerEvents();

            // Events that were queued while properties loaded are raised here, in the order they
            // were loaded.
            foreach (Pair p in this.EventList)
            {
                switch ((GridActivationProps)p.First)
                {
                    case GridActivationProps.ActiveCell:
                        Pair idPairs = (Pair)p.Second;
                        // The ID pairs are resolved to cells at this point, so a pair whose row is
                        // gone gives a null cell in the event args.
                        this.OnActiveCellChanged(new ActiveCellEventArgs(
                            this.Grid.Rows.GetCellFromIDPair(idPairs.First as ItemIDPair),
                            this.Grid.Rows.GetCellFromIDPair(idPairs.Second as ItemIDPair)));

                        // RecordList's enumerator needs to be reset to restore its indeces to the default state (-1)
                        // otherwise you may receive "Index was out of range" exceptions with paging later on
                        if (this.Grid.GetDataView().DataAdapter.Records != null)
                            this.Grid.GetDataView().DataAdapter.Records.GetEnumerator().Reset();
                        break;

                    case GridActivationProps.ActiveGroupedRow:
                        Pair grpRows = (Pair)p.Second;
                        this.OnActiveGroupedRowChanged(new ActiveGroupedRowEventArgs(grpRows.First as GroupedRecord, grpRows.Second as GroupedRecord));
                        break;
                }
            }
        }

        #endregion // RaiseServerEvents

        #region CopyTo
        /// <summary>
        /// Copies the instance members of the current object to the target.
        /// </summary>
        /// <param name="obj">The destination <see cref="Framework.ObjectBase"/> object.</param>
        public override void CopyTo(Framework.ObjectBase obj)
        {
			base.CopyTo(obj);
        	Activation act = (Activation)obj;

              // The target's active cell is cleared whenever this one has an active cell, so the
              // active state is never copied.
              if (this.ActiveCell != null)
                  act.ActiveCell = null;

			// Only the ActiveCellChanged handlers are copied to the target grid's events.
			// Grouped-row handlers are not.
			if (act.Grid != null && this.Grid != null && this.Grid.GridEvents[WebDataGrid.EventActiveCellChangedID] != null)
				act.Grid.GridEvents.AddHandler(WebDataGrid.EventActiveCellChangedID, this.Grid.GridEvents[WebDataGrid.EventActiveCellChangedID]);

			if (this._activationAutoPostBackFlags != null)
				this._activationAutoPostBackFlags.CopyTo(act.AutoPostBackFlags);
        }
        #endregion //CopyTo

		#region IsGroupedRowHidden

		private bool IsGroupedRowHidden(GroupedRecord groupedRow)
		{
			GroupedRecordCollection gr = groupedRow.OwnerCollection;
			// Any collapsed ancestor group hides the row; the walk stops at a top-level
			// collection.
			while (gr != null && gr.ParentRow != null)
			{
				if (gr.ParentRow.Expanded == false)
				{
					return true;
				}
				gr = gr.ParentRow.OwnerCollection;
			}

			// This assumes that Grid is a ContainerGrid. On any other grid, the ParentRow access
			// throws.
			ContainerGrid grid = this.Grid as ContainerGrid;
			ContainerGridRecord row = grid.ParentRow;
			if (row != null)
			{
				if (row.Expanded == true)
				{
					grid = row.OwnerControl;
					bool isHidden = IsRowHiddenByCollapsedRow(grid, row);
					// The check climbs child grids up to the main grid view. A collapsed parent
					// row or group at any level hides the row.
					while (isHidden == false && grid != grid.MainGrid.GridView)
					{
						row = grid.ParentRow;
						grid = grid.ParentRow.OwnerControl;
						isHidden = IsRowHiddenByCollapsedRow(grid, row);
					}

					return isHidden;
				}
				else
				{
					return true;
				}
			}

			return false;
		}
		#endregion // IsGroupedRowHidden

		#region IsCellHidden

		private bool IsCellHidden(GridRecordItem cell)
		{
			bool hidden = false;
			Infragistics.Web.UI.GridControls.ContainerGrid grid = this.Grid as ContainerGrid;
			Infragistics.Web.UI.GridControls.ContainerGridRecord row = (Infragistics.Web.UI.GridControls.ContainerGridRecord)cell.Row;
			hidden = IsRowHiddenByCollapsedRow(grid, row);
			while (!hidden && grid != grid.MainGrid.GridView)
			{
				row = grid.ParentRow;
				grid = grid.ParentRow.OwnerControl;
				hidden = IsRowHiddenByCollapsedRow(grid, row);
			}
			return hidden;
		}

		private bool IsRowHiddenByCollapsedRow(ContainerGrid grid, ContainerGridRecord row)
		{
			if (grid.ParentRow != null && grid.ParentRow.Expanded == false)
			{
				return true;
			}

			if (grid.GroupedRows.Count > 0)
			{
				// Grouping is followed down through nested child groups; the row is hidden if any
				// group on its path is collapsed.
				GroupedRecord groupedRow = grid.GroupedRows.GetGroupedRow(row);
				return IsRowHiddenByGroupedRecord(groupedRow, row);
			}

			return false;
		}

		private bool IsRowHiddenByGroupedRecord(GroupedRecord groupedRow, ContainerGridRecord row)
		{
			if (groupedRow != null && groupedRow.Expanded == false)
			{
				return true;
			}
			else
			{
				if (groupedRow != null && groupedRow.HasChildGroupRows)
					return IsRowHiddenByGroupedRecord(groupedRow.ChildGroupRows.GetGroupedRow(row), row);

			}

			return false;
		}
		#endregion // IsCellHidden

		#region ISaveLoadState Members



		public Framework.Persistence.ControlData SaveSettings()
		{
			Infragistics.Web.UI.Framework.Persistence.PersistenceManager pm = Infragistics.Web.UI.Framework.Persistence.PersistenceManager.GetInstance();
			Framework.Persistence.ControlData data = pm.SaveControlByDefault(this, BehaviorName);
			if (data != null)
			{
				// The indices and the serialized pair are added next to the default-persisted
				// properties, because both properties are marked PersistenceIgnore.
				if (this._activeGroupedRowIndecies != null)
				{
					Framework.Persistence.PropertyData data2 = new Framework.Persistence.PropertyData();
					data2.Name = "ActiveGroupedRow";
					data2.Value = this._activeGroupedRowIndecies;
					data.Properties.Add(data2);
				}
				if (this._activeCellIDPair != null)
				{
					Framework.Persistence.PropertyData data3 = new Framework.Persistence.PropertyData();
					data3.Name = "ActiveCell";
					data3.Value = new JavaScriptSerializer().Serialize(this._activeCellIDPair);
					data.Properties.Add(data3);
				}
				return data;
			}
			else
			{
				return null;
			}
		}



		public void LoadSettings(Framework.Persistence.ControlData data)
		{
			if (data == null)
			{
				return;
			}
			Infragistics.Web.UI.Framework.Persistence.PersistenceManager pm = Infragistics.Web.UI.Framework.Persistence.PersistenceManager.GetInstance();
			pm.LoadControl(this, data);

			Framework.Persistence.PropertyData data2 = data.Properties.Find(delegate(Framework.Persistence.PropertyData propData)
					{
						return propData.Name == "ActiveGroupedRow";
					});
			if (data2 != null)
			{
				this._activeGroupedRowIndecies = (object[])data2.Value;
			}
			else
			{
				// A property that is missing from the data clears the state instead of keeping the
				// current value.
				this._activeGroupedRowIndecies = null;

			}

			data2 = data.Properties.Find(delegate(Framework.Persistence.PropertyData propData)
					{
						return propData.Name == "ActiveCell";
					});
			if (data2 != null)
			{
				// The active cell is stored as JSON and read back with the same serializer that
				// SaveSettings uses.
				this._activeCellIDPair = new JavaScriptSerializer().Deserialize<ItemIDPair>((string)data2.Value);
			}
			else
			{
				this._activeCellIDPair = null;
			}
		}
		#endregion



		#endregion // Internal

		#endregion // Methods
	}

	#endregion // Activation
}
