/*
 * Supplies the styling roles, client script descriptor, view state and client state for a
 * WebHierarchicalDataGrid. SaveClientObjects writes grouping settings, a column count, the
 * columns, a band count and the bands in that order. LoadClientObjects reads them back in the same
 * order and holds the band data in _bandsObjectData until LoadClientStateForBands applies it. View
 * state is a four-slot ArrayList in a fixed order. Callback entries carry "type" and "value" keys:
 * the preload pass hands them to the grid, and the load pass hands them to the grouping settings,
 * whose result SaveClientProperties sends back as cbAct and cbBnd.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Web;


using Infragistics.Web.UI.Framework;
using AppStyling = Infragistics.Web.UI.Framework.AppStyling;


namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Encapsulates features that are specific to the WebHierarchicalDataGrid.
    /// </summary>
    internal class HierarchicalGridBot : RunBot
    {
		protected internal const string CssStylePrefix = "ighg_";
        protected internal const string CssFileName = "ig_hierarchicalDataGrid.css";
		WebHierarchicalDataGrid   _grid;
		WHDG_CallBackAction _callbackAction;

        public HierarchicalGridBot(IControlMain controlMain) : base(controlMain)
        {
            // The as cast yields null for any other control type, and every later use of Grid
            // assumes it succeeded.
            _grid = controlMain as WebHierarchicalDataGrid;
        }

		public WebHierarchicalDataGrid Grid
		{
			get
			{
				return this._grid;
			}
		}

		/// <summary>
        /// Defines the individual roles to register with the RoleManager.
        /// </summary>
        /// <returns></returns>
        protected override AppStyling.AppStyleInfo AppStyleInfo()
        {
            // A role that has a selector builds it from the prefix, the style-set placeholder and
            // the role name, so ExpandableArea becomes "TBODY>TR>TD.ighg_" + placeholder +
            // "ExpandableArea".
            AppStyling.RoleInfo[] roles = new AppStyling.RoleInfo[]
            {
                new AppStyling.RoleInfo("Control", 0, null, 0),
                new AppStyling.RoleInfo("ExpandButton", -1, null, 0),
				new AppStyling.RoleInfo("ExpandableArea", -1,
									    "TBODY>TR>TD." + CssStylePrefix + AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "ExpandableArea", 1000),
                new AppStyling.RoleInfo("ExpansionColumnHeader", -1, null, 0),
                new AppStyling.RoleInfo("ExpansionColumn", -1, null, 0),
                new AppStyling.RoleInfo("ExpansionColumnFooter", -1, null, 0),
				new AppStyling.RoleInfo("GroupArea", -1, null, 0),
				new AppStyling.RoleInfo("GroupIndentHeaderCell", -1, null, 0),
				new AppStyling.RoleInfo("GroupIndentFooterCell", -1, null, 0),
				new AppStyling.RoleInfo("GroupIndentAddNewRowCell", -1, null, 0),
				new AppStyling.RoleInfo("GroupIndentCell", -1,
								"TBODY>TR>TD." + CssStylePrefix + AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "GroupIndentCell", 1200),
				new AppStyling.RoleInfo("GroupedRow", -1,
								"TBODY>TR." + CssStylePrefix + AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "GroupedRow" + ">TD", 1100),
								
				new AppStyling.RoleInfo("GroupedColumn", -1, null, 0),
				new AppStyling.RoleInfo("GroupedColumnRightEdge", -1, null, 0),
				new AppStyling.RoleInfo("GroupedColumnRightEdgeEnd", -1, null, 0),
				new AppStyling.RoleInfo("GroupedBand", -1, null, 0),
				new AppStyling.RoleInfo("GroupedBandRightEdge", -1, null, 0),
				new AppStyling.RoleInfo("ColumnGroupingTopDragIndicator", -1, null, 0),
				new AppStyling.RoleInfo("ColumnGroupingMiddleDragIndicator", -1, null, 0),
				new AppStyling.RoleInfo("ColumnGroupingBottomDragIndicator", -1, null, 0),
				new AppStyling.RoleInfo("GroupedColumnLeftEdge", -1, null, 0),
				
				new AppStyling.RoleInfo("MergedCell", -1,
									"TBODY>TR>TD." + CssStylePrefix + AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "MergedCell", 0),
				new AppStyling.RoleInfo("MergedCellTop", -1,
									"TBODY>TR>TD." + CssStylePrefix + AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "MergedCellTop", 0),
				new AppStyling.RoleInfo("MergedCellBottom", -1,
									"TBODY>TR>TD." + CssStylePrefix + AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "MergedCellBottom", 0),
				
				new AppStyling.RoleInfo("MergedCellExpanded", -1,
									"TBODY>TR>TD." + CssStylePrefix + AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "MergedCellExpanded", 0),
			};

            AppStyling.AppStyleInfo styleInfo = new AppStyling.AppStyleInfo("WebHierarchicalDataGrid", CssFileName, CssStylePrefix, roles);
            return styleInfo;
        }

        protected override AppStyling.StyleBot CreateStyleBot()
        {
            return new HierarchicalGridStyleBot(this.Control, this);
        }


        protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
        {
            base.PopulateScriptDescriptor(descriptor);

            // These are set after the base call, so they are the values left on the descriptor.
            descriptor.Name = Grid.ID;

            descriptor.Type = "Infragistics.Web.UI.WebHierarchicalDataGrid";
        }

        protected override void RegisterIScriptControlScript(Control c, System.Collections.ArrayList scripts)
        {
            //if this is a grid and this is not the primary grid AND this is a callback then we'll skip it because a grid has
            // already been rendered for it and there is no need to send an additional child grid via callback
            if (c is ContainerGrid &&
                this.IsCallback &&
                c != Grid.GridView)
                return;

            base.RegisterIScriptControlScript(c, scripts);    


        }

        /// <summary>
        /// Registers client-side scriptblocks.
        /// </summary>
        public override void RegisterScriptDescriptors()
        {
            base.RegisterScriptDescriptors();

			// The base registers this control's descriptors first, then the inner GridView's run
			// bot registers its own.
			Grid.GridView.RunBot.RegisterScriptDescriptors();
		}

        

        /// <summary>
        /// Stores primitive properties of the control that may 
        /// change due to user interaction.
        /// </summary>
        protected override void SaveClientProperties()
        {
			// The client uses gvId to locate the inner grid view element.
			WriteClientOnlyProperty("gvId", Grid.GridView.ClientID);

			WriteClientOnlyProperty("anim", Grid.ExpandCollapseAnimation.SaveToClient());
			WriteClientOnlyProperty("dataMem", Grid.DataMember);
			
			WriteClientOnlyProperty("key", Grid.Key);
			WriteClientOnlyProperty("idxAdr", ((IBand)Grid).BandIndexAddress );
			// colNum is 0 whenever HasColumns is false, so Columns is not touched.
			WriteClientOnlyProperty("colNum", (((IBand)Grid).HasColumns)? ((IBand)Grid).Columns.Count : 0 );
			
			// cbAct and cbBnd are written only when a grouping callback handled in
			// LoadAdditionalClientState returned an action.
			if (this._callbackAction != null)
			{
				WriteClientOnlyProperty("cbAct", this._callbackAction.Action);
				WriteClientOnlyProperty("cbBnd", this._callbackAction.BandAddress);
			}
			
            base.SaveClientProperties();
		}



        /// <summary>
        /// Loads State.
        /// </summary>
        /// <param name="savedState">State we have saved across postbacks.</param>
        protected override void LoadViewState(object savedState)
        {
			// Slots follow SaveViewState: 0 base, 1 expand button, 2 collapse button, 3 grouping
			// settings. A null slot means nothing was saved for it and is skipped.
			ArrayList recoveredState = (ArrayList)savedState;
			base.LoadViewState(recoveredState[0]);
			if (recoveredState[1] != null)
			{
				((IStateManager)Grid.ExpandButton).LoadViewState(recoveredState[1]);
			}
			if (recoveredState[2] != null)
			{
				((IStateManager)Grid.CollapseButton).LoadViewState(recoveredState[2]);
			}
			if (recoveredState[3] != null)
			{
				((IStateManager)Grid.GroupingSettings).LoadViewState(recoveredState[3]);
			}
        }

        /// <summary>
        /// Saves state for PostBack.
        /// </summary>
        /// <returns>Object that encloses state.</returns>
        protected override object SaveViewState()
        {
            // The buttons are saved only when they exist. The null placeholders keep every later
            // slot at its fixed index.
            return new ArrayList() {
                 base.SaveViewState()
                 ,Grid.HasExpandButton? ((IStateManager) Grid.ExpandButton).SaveViewState():null
                 ,Grid.HasCollapseButton? ((IStateManager) Grid.CollapseButton).SaveViewState():null
				 ,((IStateManager) Grid.GroupingSettings).SaveViewState()

                 };
        }

        protected override bool SupportsAjaxIndicator { get { return true; } }



        //Overridden
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            // Everything appended after the base objects must stay in the order LoadClientObjects
            // reads it.
            base.SaveClientObjects(propertyObjectList);

			propertyObjectList.Add(Grid.GroupingSettings);

            BehaviorCount colBC;
            if (((IBand)Grid).HasColumns)
                colBC = new BehaviorCount(((IBand)Grid).Columns.Count);
            else
                colBC = new BehaviorCount(0);

            // The count goes before the columns so that the loader knows how many slots to step
            // over.
            propertyObjectList.Add(colBC);

            if (((IBand)Grid).HasColumns)
            {
                foreach (GridField col in ((IBand)Grid).Columns)
                    propertyObjectList.Add(col);       
            }
            
			BandsCountObj bandsCountObj;

            bandsCountObj = new BandsCountObj();
			bandsCountObj.Count = Grid.Bands.Count;

			// The band count likewise goes before the bands so that the loader can size
			// _bandsObjectData.
			propertyObjectList.Add(bandsCountObj);

			foreach (Band band in Grid.Bands)
			{
                propertyObjectList.Add( band );
			}
        }

        private object[] _bandsObjectData;

        //Overridden
        protected override int LoadClientObjects(object[] objects)
        {
            // index starts at the first slot after the base objects. For example, if the base
            // returns 5 and there are 3 columns and 2 bands, grouping is at 5, the column count at
            // 6, the columns at 7 to 9, the band count at 10, the bands at 11 and 12, and 13 is
            // returned.
            int index = base.LoadClientObjects(objects);

            //idx incremented within this function appropriately
            HierarchicalGridGroupingSettings groupSettings = Grid.GroupingSettings;
            ((IClientState)groupSettings).LoadClientState( objects[index] as object[] );
			index++;

            BehaviorCount colCount = new BehaviorCount(0);
            ((IClientState)colCount).LoadClientState(objects[index] as object[]);
            index++;

            // Column state is not loaded here; these slots are only skipped.
            index += colCount.Count;

            BandsCountObj bandsCountObj = new BandsCountObj();
            ((IClientState)bandsCountObj).LoadClientState(objects[index] as object[]);         
            index++;

			if (bandsCountObj.Count > 0)
			{
				// Band data is kept aside until LoadClientStateForBands applies it.
				_bandsObjectData = new object[bandsCountObj.Count];
				for (int i = 0; i < _bandsObjectData.Length; i++)
				{
					_bandsObjectData[i] = objects[index + i] as object[];
				}
			}
            
            // The return value advances by the server-side band count, not by bandsCountObj.Count.
            return index + Grid.Bands.Count;
        }

        /// <summary>
        /// Indicates whether the grid should defer actual loading of postback data.
        /// </summary>
        protected override bool DeferLoadPostDataProcessing
        {
            get
            {
                // Loading is deferred when the grid asks for it or when view state has not been
                // loaded yet.
                return this.Grid.DeferLoadPostDataProcessing ||
                       this.LoadViewStateCalled == false;
            }

        }

        internal void LoadClientStateForBands()
        {
            // Nothing is applied when the grid is hidden or when no band data was posted.
            if (this.Grid.Visible == false ||
                this._bandsObjectData == null || this._bandsObjectData.Length == 0)
                return;

            // The loop runs over the server's bands and reads _bandsObjectData at the same
            // position, so it needs the posted count to be at least Grid.Bands.Count.
            for (int i = 0; i < this.Grid.Bands.Count; i++)
            {
                ((IClientState)this.Grid.Bands[i]).LoadClientState(this._bandsObjectData[i] as object[]);
            }
        }

		protected override void PreLoadAdditionalClientState(object state)
		{
			try
			{
				// state is expected to be an object[] of dictionaries. A missing "value" key
				// leaves data null, and an entry without a string "type" is skipped.
				foreach (Dictionary<string, object> cbObject in state as object[])
				{
					Dictionary<string, object> value = cbObject as Dictionary<string, object>;
					
					Dictionary<string, object> data = null;
					if (value.ContainsKey("value"))
						data = value["value"] as Dictionary<string, object>;

					string actionType = null;
					if (value.ContainsKey("type"))
						actionType = value["type"] as string;


					if (actionType != null && value != null)
						Grid.ProcessCallBack(actionType, data);
				}
			}
			catch (Exception)
			{
				// When any step fails, a grid view with an error template and AJAX off is flagged
				// with IsError and the exception is swallowed; in every other case it is rethrown.
				if (Grid.GridView.HasErrorTemplate && !Grid.EnableAjax)
				{
					Grid.GridView.IsError = true;
				}
				else
					throw;

			}
		}

		protected override void LoadAdditionalClientState(object state)
		{
			// The base state is loaded before the grouping callbacks are processed.
			base.LoadAdditionalClientState(state);

			try
			{
				foreach (Dictionary<string, object> cbObject in state as object[])
				{
					Dictionary<string, object> value = cbObject as Dictionary<string, object>;
					
					Dictionary<string, object> data = null;
					if (value.ContainsKey("value"))
						data = value["value"] as Dictionary<string, object>;

					string actionType = null;
					if (value.ContainsKey("type"))
						actionType = value["type"] as string;


					if (actionType != null && value != null)
						this._callbackAction = Grid.GroupingSettings.ProcessCallBack(this.Grid, actionType, data);
				}
			}
			catch (Exception)
			{
				if (Grid.GridView.HasErrorTemplate && !Grid.EnableAjax)
				{
					Grid.GridView.IsError = true;
				}
				else
					throw;

			}
		}
        


        /// <summary>
        /// This mirrors IsCallback, so editor providers see the same callback state as the bot.
        /// </summary>
        internal bool TreatEditorProvidersAsCallBack
        {
            get 
            { 
                return this.IsCallback;
            }
            
        }
    }
}
