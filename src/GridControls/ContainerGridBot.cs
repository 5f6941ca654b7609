/*
 * Renders a child grid nested inside a hierarchical grid and carries its state between client and
 * server, leaning on GridBot and falling back to the main grid's bot for styling, events and
 * scripts. During pre-render it registers a CSS rule, and the class name it gets back is later
 * sent to the client as szTRCl. SaveClientProperties and SaveClientObjects write the hierarchy
 * data, the expand and collapse buttons and the child descriptors. LoadClientObjects reads these
 * back in the same order, using the descriptor count kept in ViewState. LoadAdditionalClientState
 * applies posted row expansion, resizing data and grouped-row expansion, and binds child data on
 * demand when a row is expanded.
 */
namespace Infragistics.Web.UI.GridControls
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Text;
    using System.Linq;
    using System.Collections.Generic;
	using Framework = Infragistics.Web.UI.Framework;


	internal class ContainerGridBot : GridBot
	{
		#region Fields

		/// <summary>
		/// Child-combinator selector for the cells of rows that carry the registered class; {0}
		/// stands for that class.
		/// </summary>
		string _tdCssSelector = "TBODY>TR.{0}>TD";
		/// <summary>
		/// Descendant-selector form, used instead when UserAgent.IsIE6 is true.
		/// </summary>
		string _tdCssSelectorIE6 = "TBODY TR.{0} TD";

		/// <summary>
		/// These declarations zero the cell's borders, vertical padding and font size, so rows
		/// carrying the class add no height of their own.
		/// </summary>
		string _stopperStyle = "border-width: 0px; padding-top: 0px; padding-bottom: 0px; font-size: 0px; height: auto;";
		/// <summary>
		/// The class name returned by the CSS registry in HandlePreRender. It stays null when that
		/// registration is skipped and is written to the client as szTRCl.
		/// </summary>
		string _sizeRowClass;
		/// <summary>
		/// Holds the second element of the additional client state array, when the client sends
		/// one; set in LoadAdditionalClientState.
		/// </summary>
		internal object[] _resizingInfos;

		private ContainerGrid _grid;

		#endregion // Fields

		public ContainerGridBot( IControlMain iControlMain ) : base( iControlMain )
		{
			// The members below dereference Grid, so the owner passed in must be a ContainerGrid.
			this._grid = iControlMain as ContainerGrid;
		}

		#region Methods

		#region Public

		/// <summary>
		/// Performs actions that need to happen before the HTML for the webcontrol is rendered.
		/// </summary>
		public override void HandlePreRender()
		{
			// cache the style rules that will be used to set the dimensions of a container grid
			// the rule is cashed only if this is a regular post-back or entire page callback to reduce the
			// comlexity of the grid bot, since the size rule will not be requested in other situations
			if ( !Infragistics.Web.UI.Framework.AppSettings.IsAjaxPostBack ||
				this.IsCallback ||
				this._grid.MainGrid.RunBot.IsCallback ||
				this._grid.IsLoadingOnDemand )
			{
				string stopperSelector = UserAgent.IsIE6 ? this._tdCssSelectorIE6 : this._tdCssSelector;

				// The returned class name is kept so SaveClientProperties can send it to the
				// client.
				this._sizeRowClass = Infragistics.Web.UI.Framework.AppSettings.AppStylingManager.CssRegistry.Add(this._stopperStyle, stopperSelector, true);
			}

			base.HandlePreRender();
		}

		protected override void WriteClientEvents(System.Text.StringBuilder builder)
		{
			// Only the top-level band renders its own client events. Nested grids render the
			// handlers of the main grid's GridView run bot instead, and write nothing when it has
			// none.
			if (this.Grid.Band == this.Grid.MainGrid)
			{
				base.WriteClientEvents(builder);
				return;
			}
			Infragistics.Web.UI.Framework.RunBot runbot = Grid.MainGrid.GridView.RunBot;
			if (runbot.HasClientEvents)
			{
				runbot.ClientEvents.Render(builder);
			}
			return;
		}

		#endregion//Public

		#region Internal

		#region Properties

		public ContainerGrid Grid
		{
			get
			{
				return this._grid;
			}
		}

		public override string StyleSetName
		{
			get
			{
                // An unset style set name falls back to the main grid's, so child grids share its
                // styling unless given their own.
                if ( string.IsNullOrEmpty( base.StyleSetName ) )
                    return this.Grid.MainGrid.RunBot.StyleSetName;

				return base.StyleSetName;
			}
			set
			{
				base.StyleSetName = value;

			}
		}

		public override bool EnableEmbeddedJavaScript
		{
			get
			{
				// Always delegates to the main grid's bot.
				return this.Grid.MainGrid.RunBot.EnableEmbeddedJavaScript;
			}
		}

		public override string StyleSetPath
		{
			get
			{
				// Same fallback as StyleSetName: an empty path means the main grid's path is used.
				if (string.IsNullOrEmpty(base.StyleSetPath))
					return this.Grid.MainGrid.RunBot.StyleSetPath;

				return base.StyleSetPath;
			}
			set
			{
				base.StyleSetPath = value;
			}
		}

		#endregion // Properties

		#region Methods

		#region Public

		/// <summary>
		/// Populates the supplied ScriptBehaviorDescriptor object with the client side properties to create the client-side igWebDataGrid in the browser.
		/// </summary>
		/// <param name="descriptor">A ScriptBehaviorDescriptor instance that provides the client-side properties to create the client-side igWebDataGrid.</param>
		protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
		{
			base.PopulateScriptDescriptor(descriptor);

			// Name and Type are set after the base call, so they replace what the base wrote; the
			// client object is typed as a ContainerGrid under the grid's ID.
			descriptor.Name = this.Grid.ID;
			descriptor.Type = "Infragistics.Web.UI.ContainerGrid";
		}

		#endregion // Public

		#region Protected

		protected override void RegisterScripts(List<ScriptReference> scriptReferences)
		{
			base.RegisterScripts(scriptReferences);

            // The drag-drop script is added only when the main grid's group area is visible.
            if (this.Grid.MainGrid.GroupingSettings.GroupAreaVisibility == Visibility.Visible)
                scriptReferences.Add(Grid.RunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igDragDrop.js"));
            // The hierarchical grid script is added in every case.
            scriptReferences.Add(Grid.RunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebHierarchicalDataGrid.js", "Infragistics.Web.UI.GridControls.WebHierarchicalDataGrid.js_obf", "igWebHierarchicalDataGrid.js"));
		}
		
		/// <summary>
		/// Prepares control state change (conveys to client changes done on server side without the need of full page request, i.e. ExpandedRows changes).
		/// Register descriptors for all child grids (if any)
		/// </summary>
		public override void RegisterScriptDescriptors()
		{
			// Child grid descriptors are registered before this grid's own.
			this.Grid.RegisterScriptDescriptorsForChildGrids();
			
			base.RegisterScriptDescriptors();
		}

		protected override void RegisterIScriptControlScript(Control c, ArrayList scripts)
		{
			// When the band is the hierarchical grid itself, a leftover error template is reset if
			// no error is flagged.
			if (this.Grid.Band is WebHierarchicalDataGrid)
			{
				if (this.Grid.HasErrorTemplate)
				{
					if (!this.Grid.IsError)
					{
						this.Grid.ResetErrorTemplate();
					}
				}
			}
			// Container grids themselves are skipped; only other controls go through the base
			// registration.
			if (c != null && c.GetType() != typeof(ContainerGrid))
			{
				base.RegisterIScriptControlScript(c, scripts);
			}
		}

		#endregion //Protected

		#endregion // Methods

		#region XAttribute

		public override String GetXAttributeString(params string[] attributes)
		{
			int nLevel = Grid.Level;
			return base.GetXAttributeString(attributes);
		}
		#endregion  // XAttribute

		#region ClientState

		/// <summary>
		/// Returns the output of WriteClientState as a string.
		/// </summary>
		protected internal String GetClientStatePropsString()
		{
			StringBuilder sb = new StringBuilder();
			this.WriteClientState(sb);
			return sb.ToString();
		}

		protected override void SaveClientProperties()
		{
			this.WriteClientOnlyProperty("cgxah", this.Grid.RunBot.XAttributeHash);

			this.WriteClientOnlyProperty("mgId", this.Grid.MainGrid.ClientID);

			// The increment gains one when the band groups columns and grouping actually produced
			// rows. For example, a base increment of 1 is sent as 2.
			int rowIndOffInc = this.Grid.CellIndexOffIncrement;
			if (this.Grid.Band != null && this.Grid.Band.GroupingSettings.EnableColumnGroupingResolved && 
				this.Grid.Band.GroupingSettings.GroupedColumns.Count > 0 && this.Grid.GroupedRows.Count > 0)
			{
				rowIndOffInc++;
			}
			this.WriteClientOnlyProperty("inccio", rowIndOffInc);

			// Only enabled behaviors are counted: with 4 behaviors of which 1 is disabled, behCnt
			// is 3.
			int behCount = this.Grid.Behaviors.Count;
			for (int i = 0; i < this.Grid.Behaviors.Count; i++)
			{
				if (!this.Grid.Behaviors[i].Enabled)
				{
					behCount--;
				}
			}
			this.WriteClientOnlyProperty("behCnt", behCount);
			
			// The count is kept in ViewState because LoadClientObjects needs it on the next
			// postback to step past the descriptor entries.
			ViewState["descCnt"] = this.Grid.ChildDescriptors.Count;
			this.WriteClientOnlyProperty("descCnt", this.Grid.ChildDescriptors.Count);

			this.WriteClientOnlyProperty("expRows", BaseGrid.JavaScriptSerializer.Serialize(this.Grid.VisibleChildGridRowIndecies));
			this.WriteClientOnlyProperty("lvl", this.Grid.Level);

			this.WriteClientOnlyProperty("grpRowCnt", this.Grid.GroupedRows.Count);
			this.WriteClientOnlyProperty("grpingEnbl", this.Grid.Band != null ? this.Grid.Band.GroupingSettings.EnableColumnGroupingResolved : false);

			// An empty address is sent when there is no band.
			this.WriteClientOnlyProperty("bandAdr", this.Grid.Band != null ? this.Grid.Band.BandIndexAddress : "");

			// Null when HandlePreRender skipped the CSS registration.
			this.WriteClientOnlyProperty("szTRCl", this._sizeRowClass);

			// hmc is written only when merging is needed; otherwise it is left out rather than
			// sent as false.
			if (this.Grid._needsMerging == true)
				this.WriteClientOnlyProperty("hmc", true);

            this.WriteClientOnlyProperty("chldlsPop", ((IBand)this.Grid).EnableChildlessRowsPopulation);
            this.WriteClientOnlyProperty("emptRowIs", ((IBand)this.Grid).EnableEmptyRowIslands);
			
			base.SaveClientProperties();
		}

        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            // The order is relied on by LoadClientObjects: expand button at the base offset, then
            // the collapse button, then one entry per descriptor.
            base.SaveClientObjects(propertyObjectList);

            propertyObjectList.Add(this.Grid.ExpandButton);
            propertyObjectList.Add(this.Grid.CollapseButton);

            foreach (DescriptorObject o in this.Grid.ChildDescriptors)
            {
                propertyObjectList.Add(o);
            }
        }

		/// <summary>
		/// Copies any enumerable into an ArrayList so it can go through WriteClientObjects.
		/// </summary>
		internal void WriteClientObjectsInternal(System.Text.StringBuilder sb, IEnumerable objects)
		{
			ArrayList propertyObjectList = new ArrayList();
            IEnumerator enumerator = objects.GetEnumerator();
            while (enumerator.MoveNext())
            {
                propertyObjectList.Add(enumerator.Current);
            }
			     
			this.WriteClientObjects(sb, propertyObjectList);
		}

		protected override int LoadClientObjects(object[] objects)
		{
			int off = base.LoadClientObjects(objects);

			((IClientState)this.Grid.ExpandButton).LoadClientState(objects[off] as object[]);
			((IClientState)this.Grid.CollapseButton).LoadClientState(objects[off + 1] as object[]);

			// Descriptors are not loaded back; their count only moves the offset, and a missing
			// ViewState entry counts as zero.
			int count = this.ViewState["descCnt"] == null ? 0 : int.Parse(this.ViewState["descCnt"].ToString());

			// The two buttons plus the descriptors are skipped. For example, a base offset of 5
			// with 3 descriptors returns 5 + 3 + 2 = 10.
			return off + count + 2;
		}
		
		/// <summary>
		/// The state array holds row expansion entries in slot 0, resizing data in slot 1,
		/// grouped-row expansion in slot 2 and base state in slot 3. Slots 1 to 3 are optional.
		/// </summary>
		protected override void LoadAdditionalClientState(object state)
		{
			object[] stateArray = state as object[];
			if (stateArray != null)
			{
				try
				{
					// If slot 0 is not an object array, the row entries are skipped, but grouped
					// rows and base state are still applied.
					object[] statusArray = stateArray[0] as object[];
					if (statusArray != null)
					{
						if (stateArray.Length > 1)
						{
							this._resizingInfos = stateArray[1] as object[];
						}


						for (int i = 0; i < statusArray.Length; i++)
						{
							Dictionary<String, object> rowState = statusArray[i] as Dictionary<String, object>;
							IDPair idPair = new IDPair(rowState["idPair"] as Dictionary<String, object>);
							if (idPair.Key != null)
							{
								for (int keyIndex = 0; keyIndex < idPair.Key.Length; keyIndex++)
								{
									object keyValue = idPair.Key[keyIndex];
									// Key parts whose index appears in _dateIndeces as "index,"
									// are converted from client date strings, and other string
									// parts are URL-decoded. For example, with "1," the second
									// part becomes a server date.
									if (this.Grid.HasDateDataKey && this.Grid._dateIndeces.Contains(keyIndex + ","))
									{
										idPair.Key[keyIndex] = this.Grid.ConvertClientStringToServerDate((String)keyValue);
									}
									else
									{
										if (keyValue != null && keyValue is String)
										{
											idPair.Key[keyIndex] = HttpUtility.UrlDecode(idPair.Key[keyIndex] as String);
										}
									}
								}
							}
							// Entries whose row can no longer be found are ignored.
							ContainerGridRecord dataRow = this.Grid.Rows.FromIDPair(idPair);
							if (dataRow != null)
							{
								bool expand = (bool)rowState["expanded"];
								if (dataRow.Expanded != expand)
								{
									if (expand)
									{
										int depth = this.Grid.MainGrid.InitialDataBindDepth;
										// Beyond the initial data-bind depth, a row with no
										// islands binds its children only on first expand. If that
										// fails, the row stays collapsed and no expanded event is
										// raised.
										if (depth >= 0 && this.Grid.Level >= depth &&
											dataRow.RowIslands.Count == 0) 
										{
											// DataBind
											if (!this.Grid.PopulateRecord(dataRow, true))
										{
											expand = false; // This should set the row to be collapsed
										}
									}
										if (expand)
									{
										dataRow.Expanded = expand;
											// The event is raised after Expanded is set, so
											// handlers see the row as expanded.
											this.Grid.MainGrid.OnEventRowExpanded(dataRow);
										}
									}
									else
									{
										dataRow.Expanded = expand;
										this.Grid.MainGrid.OnEventRowCollapsed(dataRow);
									}
								}
								else if (!expand && dataRow.HasRowIslands && // Collapsed
											this.Grid.MainGrid.InitialDataBindDepth >= 0 &&
											this.Grid.Level >= this.Grid.MainGrid.InitialDataBindDepth)
								{
									// Dropping the islands of a collapsed deep row leaves
									// RowIslands empty, so the populate branch above runs again on
									// the next expand.
									dataRow.RowIslands.Clear(); // clear the row islands when depth changes to nonvisible
								}
							}
							
						}
					}
					
					if (stateArray.Length > 2)
					{
						object[] groupedRowStatus = stateArray[2] as object[];
						if (groupedRowStatus != null)
						{
							for (int i = 0; i < groupedRowStatus.Length; i++)
							{
								Dictionary<String, object> rowState = groupedRowStatus[i] as Dictionary<String, object>;

								object[] rowIndecies = rowState["indecies"] as Object[];

								GroupedRecord grpRow = null;
								GroupedRecord prevGrpRow = null;
								// Indices are walked from last to first: the last picks a
								// top-level grouped row and each earlier one a child group of it.
								// For example, [2, 0] selects GroupedRows[0].ChildGroupRows[2].
								for (int i2 = rowIndecies.Length - 1; i2 >= 0; i2--)
								{
									int rowIndex = (int)rowIndecies[i2];
									if (prevGrpRow == null)
									{
										grpRow = this.Grid.GroupedRows[rowIndex];
									}
									else
									{
										grpRow = prevGrpRow.ChildGroupRows[rowIndex];
									}
									prevGrpRow = grpRow;
								}
								// grpRow stays null only when the index list is empty.
								if (grpRow != null)
								{
									grpRow.Expanded = (bool)rowState["expanded"];
								}
							}
						}
					}

					if (stateArray.Length > 3)
					{
						base.LoadAdditionalClientState(stateArray[3]);
					}
				}
				catch (Exception)
				{
					// On any failure, the main grid view is marked as in error when it has an
					// error template and Ajax is off; otherwise the exception is rethrown.
					if (this.Grid.MainGrid.GridView.HasErrorTemplate && !this.Grid.MainGrid.EnableAjax)
					{
						this.Grid.MainGrid.GridView.IsError = true;
					}
					else
					{
						throw;
					}
				}

			}
		}

		#region TemplateInstantiated

		/// <summary>
		/// Gets a value that indicates whether the Bot supports AjaxIndicator.
		/// </summary>
		protected override bool SupportsAjaxIndicator
		{
			get { return false; }
		}
		protected override void TemplateInstantiated(TemplateContainer tc)
		{
			base.TemplateInstantiated(tc);

			// Data-bound literal controls in the template container are set not to keep view
			// state.
			for(int i=0;i<tc.Controls.Count;i++)
			{
				Type t = tc.Controls[i].GetType();
				if (t == typeof(DataBoundLiteralControl))
				{
					tc.Controls[i].EnableViewState = false;
				}
			}
		}

		#endregion // TemplateInstantiated

		#endregion  // ClientState

		#endregion // Internal

		#endregion // Methods
	}
}
