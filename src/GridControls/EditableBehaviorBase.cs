using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
namespace Infragistics.Web.UI.GridControls
{
	#region EditableBehaviorBase
	/// <summary>
	/// Represents a <see cref="GridBehavior"/> caching the modifications and sending the settings to the client side when the current request is processed.
	/// </summary>
	public abstract class EditableBehaviorBase : GridBehavior, Infragistics.Web.UI.GridControls.IColumnSettings, IInheritableBehavior, IHierarchicalBehavior
	{
		#region Member Variables

		private const string EDITCELLCSSCLASS = "EB0";
		private const string EnableInheritanceID = "EB1";

        // used to hold values for EditModeActions
        private EditModeActions _editModeActions;

		// Hashtable used to map column (GridField objects) to the cell value 
		// editors corresponding to the ColumnSetting objects for that column,
		// used to override the the grid's default cell value rendering for
		// input controls embedded into the grid.
		private Hashtable _columnEditors;

		// Collection of column settings that we keep track of.
		private ColumnSettingCollection _columnSettings;

		private Infragistics.Web.UI.GridControls.GridBehaviorEvents.RenderingContentHandler _gridPreRender;
		private Infragistics.Web.UI.GridControls.GridBehaviorEvents.DataBoundHandler _gridDataBound;
		private Infragistics.Web.UI.GridControls.GridBehaviorEvents.FormatCellValueHandler _gridFormatCellValue;
		private Infragistics.Web.UI.GridControls.GridBehaviorEvents.ChildControlsCreatingHandler _gridChildControlsCreating;

		#endregion

		#region CreateColumnSettings
		/// <summary>
		/// When overridden in a derived class, creates a derived <see cref="Infragistics.Web.UI.GridControls.ColumnSettingCollection"/> and returns it.
		/// </summary>
		/// <returns>The derived column setting collection.</returns>
		public abstract Infragistics.Web.UI.GridControls.ColumnSettingCollection CreateColumnSettings();
		#endregion CreateColumnSettings

		#region GetRoleCount

		/// <summary>
		/// A function for getting the count of items role.
		/// </summary>
		/// <returns></returns>
		protected override int GetRoleCount()
		{
			// The array holds a single role, so the count is always 1 and index 0 is the only
			// valid role index.
			return roleInfos.Length;
		}

		#endregion //GetRoleCount

		#region GetRoleInfo

		/// <summary>
		/// A function for getting a <see cref="Infragistics.Web.UI.Framework.AppStyling.RoleInfo"/> for an item.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected override Infragistics.Web.UI.Framework.AppStyling.RoleInfo GetRoleInfo(int index)
		{
			if (index < 0 || index >= this.GetRoleCount())
				return null;

			return roleInfos[index];
		}

		#endregion //GetRoleInfo	
    
		private Infragistics.Web.UI.Framework.AppStyling.RoleInfo[] roleInfos = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo[] { new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("EditCell", -1, null, 500) };

		#region OnLoad
		/// <summary>
		/// Handles the <see cref="Behavior.Load"/> event of the <see cref="Grid"/> and performs pre-render operations as well as columns custom processing.
		/// </summary>
		protected override void OnLoad()
		{
			// Drop any earlier subscription first so a second Load does not attach this handler
			// twice and render settings twice.
			if (this._gridPreRender != null)
				Grid.BehaviorEvents.RenderingContent -= this._gridPreRender;

			Grid.BehaviorEvents.RenderingContent += this._gridPreRender = new Infragistics.Web.UI.GridControls.GridBehaviorEvents.RenderingContentHandler(this.BehaviorEvents_PreRender);

			// The null checks make repeated Load calls idempotent: each handler is attached at
			// most once until OnUnload clears the field.
			if (this._gridFormatCellValue == null)
			{
				this._gridFormatCellValue = new GridBehaviorEvents.FormatCellValueHandler(this.BehaviorEvents_FormatCellValue);
				this.Grid.BehaviorEvents.FormatCellValue += this._gridFormatCellValue;
			}

			// Design mode skips the data-bound and child-control hooks and the default editors,
			// since no page lifecycle runs there.
			if (this._gridChildControlsCreating == null && !this.Grid.RunBot.DesignMode)
			{
				this._gridChildControlsCreating = this.BehaviorEvents_ChildControlsCreating;
				this.Grid.BehaviorEvents.ChildControlsCreating += this._gridChildControlsCreating;
			}

			if (this._gridDataBound == null && !this.Grid.RunBot.DesignMode)
			{
				this._gridDataBound = this.BehaviorEvents_DataBound;
				this.Grid.BehaviorEvents.DataBound += this._gridDataBound;
			}

			if (!this.Grid.RunBot.DesignMode)
			{
				SharedGridEditorsLoader.EnsureDefaultEditors(this.Grid);
			}
		}

		private void BehaviorEvents_ChildControlsCreating(object sender, EventArgs e)
		{
			// On a full postback with data view state and no AJAX, the grid rebuilds from view
			// state and may not data bind, so the editor check runs here instead.
			if(this.Grid.Page != null && this.Grid.Page.IsPostBack && !this.Grid.EnableAjax && this.Grid.EnableDataViewState)
			{
				this.CheckForDefaultEditors();
			}
		}

		private void BehaviorEvents_DataBound(object sender, EventArgs e)
		{
			// Editors are placed only on full requests; on an AJAX postback the shared loader is
			// not available and the check would do nothing.
			if(!this.Enabled || false == this.Grid.Visible || Infragistics.Web.UI.Framework.AppSettings.IsAjaxPostBack)
				return;

			this.CheckForDefaultEditors();
		}

		private void CheckForDefaultEditors()
		{
			// Passing false never creates a loader; with no loader the state falls back to 3 so
			// the method returns at once.
			SharedGridEditorsLoader loader = SharedGridEditorsLoader.GetSharedGridEditorsLoader(this.Grid, false);

			// 3: both the number and the date editors are already requested
			int currentLoaderState = loader == null ? 3 : loader.Flag;
			if ( currentLoaderState == 3 )
				return;

			FieldCollection fields = this.Grid.Fields;
			int fi = -1;
			int fc = fields.Count;
			// Keys are copied so columns with their own editor or read-only setting can be blanked
			// out below without touching the field collection.
			string[] ffieldKeys = new string[fc];
			while( ++fi < fc )
			{
				ffieldKeys[ fi ] = fields[ fi ].Key;
			}

			Infragistics.Web.UI.GridControls.ColumnSettingCollection colSettings = ( this as Infragistics.Web.UI.GridControls.IColumnSettings ).ColumnSettings;
			foreach ( Infragistics.Web.UI.GridControls.ColumnEditSetting ces in colSettings )
			{
				// A column that is read-only or has its own editor never asks for a default
				// editor, whether or not that editor is enabled.
				if ( null != ces.Editor || ! String.IsNullOrEmpty( ces.EditorID ) || ces.ReadOnly )
				{
					// DEFAULT READ ONLY COLUMN STRATEGY
					// We should not use trivial default editors when the (Read Only and/or)
					// custom editor is assigned to the column, no matter if the editor is enabled
					fi = 0;
					// Only the first field with a matching key is cleared; later duplicates keep
					// their key.
					for (; fi < fc; fi++) 
					{
						if (ffieldKeys[fi] == ces.ColumnKey)
						{
							ffieldKeys[fi] = null;
							break;
						}
					}
				}
			} // for each setting

			int oldState;
			int fdataType;
			oldState = currentLoaderState;
			// Walks fields from last to first and stops early once both bits are set, since state
			// 3 cannot grow further.
			while ( fc-- > 0 && currentLoaderState < 3 )
			{
				if ( ffieldKeys[ fc ] != null && fields[ fc ] is GridField )
				{
					fdataType = (fields[fc] as GridField).GetDataType();
					// Data type codes 1 to 11 need the number editor (bit 1) and code 12 needs the
					// date editor (bit 2); a code of 0 or above 12 requests nothing.
					if ( fdataType > 0 && fdataType < 12 )
						currentLoaderState |= 1;

					if ( fdataType == 12 )
						currentLoaderState |= 2;
				}
			}

			// Write back only when a new bit was added, so grids that add nothing never bind the
			// loader to themselves.
			if ( currentLoaderState != oldState )
			{
				loader.Flag = currentLoaderState;
				loader.SetGrid( this.Grid );
			}
		}

		private void BehaviorEvents_FormatCellValue( object sender, FormatCellValueEventArgs e )
		{
			EditorProviderCollection editors;
			// A child grid has no editor providers of its own, so providers are looked up on the
			// main grid.
			if ( this.Grid is ContainerGrid )
				editors = ( this.Grid as ContainerGrid ).MainGrid.EditorProviders;
			else
				editors = this.Grid.EditorProviders;

			Infragistics.Web.UI.GridControls.ColumnSettingCollection colSettings = ( this as Infragistics.Web.UI.GridControls.IColumnSettings ).ColumnSettings;
			foreach ( Infragistics.Web.UI.GridControls.ColumnEditSetting ces in colSettings )
			{
				if ( ces.ColumnKey == e.Field.Key && String.IsNullOrEmpty( ces.EditorID ) == false )
				{
					EditorProviderBase editor = editors[ ces.EditorID ];
					if ( null != editor )
					{
						ISupportEmbeddableEditors supportEmbeddableEdit =
							editor as ISupportEmbeddableEditors;
						// When the editor can render the field type, cancelling the event makes
						// the editor's text replace the grid's default formatting; a later
						// matching setting for the same column overwrites the text.
						if ( supportEmbeddableEdit.CanRenderType( e.Field.Type ) )
						{
							e.Cancel = true;
							e.Text = supportEmbeddableEdit.RenderValue( e.Value );
						}
					}
				}
			}
		}
		#endregion OnLoad

		#region OnUnload
		/// <summary>
		/// Called when the <see cref="Behavior.Unload"/> event is handled by the behavior.
		/// </summary>
		protected override void OnUnload()
		{
			// Each handler is removed and its field nulled, so a later OnLoad attaches fresh
			// handlers.
			if ( this._gridPreRender != null )
				Grid.BehaviorEvents.RenderingContent -= this._gridPreRender;
			this._gridPreRender = null;

			if ( this._gridFormatCellValue != null )
				this.Grid.BehaviorEvents.FormatCellValue -= this._gridFormatCellValue;
			this._gridFormatCellValue = null;

			if(this._gridChildControlsCreating != null)
				this.Grid.BehaviorEvents.ChildControlsCreating -= this._gridChildControlsCreating;
			this._gridChildControlsCreating = null;

			if(this._gridDataBound != null)
				this.Grid.BehaviorEvents.DataBound -= this._gridDataBound;
			this._gridDataBound = null;
		}
		#endregion OnUnload

		#region RegisterScripts
		/// <summary>
		/// Handles the registration of the scripts required by the behavior.
		/// </summary>
		/// <param name="scriptReferences">The list of script references where additional items are to be added.</param>
		protected override void RegisterScripts( List<System.Web.UI.ScriptReference> scriptReferences )
		{
			base.RegisterScripts( scriptReferences );

			scriptReferences.Add( ControlRunBot.ResolveScriptReference( "Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridEditBase.js" ) );
		}
		#endregion RegisterScripts

		#region SaveClientProperties
		/// <summary>
		/// Saves the local behavior properties to the client context.
		/// </summary>
		protected override void SaveClientProperties()
		{            
			// Sent to the client as the resolved CSS class for role index 0, the single EditCell
			// role.
			this.WriteClientOnlyProperty("ecc", this.ResolveCssClass(EditCellCssClass, 0));
			base.SaveClientProperties();
		}
		#endregion SaveClientProperties

        #region SaveClientObjects
        /// <summary>
        /// Saves the client objects of this behavior into the provided ArrayList.
        /// </summary>
        /// <param name="propertyObjectList"></param>
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            base.SaveClientObjects(propertyObjectList);

			// The getter creates the collection on demand, so this test always passes and the edit
			// mode actions always take one slot.
			if (this.EditModeActions != null)
				propertyObjectList.Add(this.EditModeActions);
        }
        #endregion SaveClientObjects

        #region LoadClientObjects
        /// <summary>
        /// Called for behaviors to load their client-objects from the passed-in state
        /// </summary>
        protected override int LoadClientObjects(object[] objects)
        {
			((IClientState)this.EditModeActions).LoadClientState(objects[0] as object[]);
			// Reports one consumed object, matching the single slot written in SaveClientObjects.
			return 1;
        }
        #endregion LoadClientObjects

        #region LoadClientObjectsTransactionList
        /// <summary>
        /// Called for behaviors to load their client-objects from the current transaction list state, if applicable
        /// </summary>
        protected override void LoadClientObjectsTransactionList()
        {
			base.LoadClientObjectsTransactionList();

			((IClientState)this.EditModeActions).LoadTransationList(false);
		}
        #endregion LoadClientObjectsTransactionList

        #region SaveClientCollections
        /// <summary>
        /// Saves the collections of this behavior into the provided ArrayList.
        /// </summary>
        /// <param name="collectionList"></param>
        protected override void SaveClientCollections(System.Collections.ArrayList collectionList)
        {
            base.SaveClientCollections(collectionList);
            // Column settings always take one collection slot; derived classes must read it back
            // in LoadClientCollections.
            collectionList.Add(((Infragistics.Web.UI.GridControls.IColumnSettings)this).ColumnSettings);
        }
        #endregion SaveClientCollections

		#region LoadClientCollections
		/// <summary>
		/// Loads the collections of the behavior from the provided ArrayList object.
		/// </summary>
		/// <param name="data"></param>
		protected override void LoadClientCollections(object[] data)
		{
            // This base cannot rebuild the derived settings collection, so every subclass has to
            // override this method.
            throw new NotImplementedException("An editable behavior must implement LoadClientCollections to restor its column settings.");
		}
		#endregion LoadClientCollections

		#region EditCellCssClass
		/// <summary>
		/// Gets or sets the CSS class name applied to the cells they are in edit mode.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_P_EditCellCssClass" )]
		public string EditCellCssClass
		{
			get { return this.GetValue(EDITCELLCSSCLASS, ""); }
			set { this.SetValue(EDITCELLCSSCLASS, value); }
		}
		#endregion EditCellCssClass

		#region EditModeActions
		/// <summary>
		/// A collection of <see cref="Infragistics.Web.UI.GridControls.EditModeAction"/> that determine the user actions that put the cells into edit mode.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter( typeof( ExpandableObjectConverter ) )]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_P_EditModeActions" )]
		public EditModeActions EditModeActions
		{
			get
			{
				if (this._editModeActions == null)
					this._editModeActions = new EditModeActions();

				return this._editModeActions;
			}
		}
		#endregion //EditModeActions

		#region BehaviorEvents_PreRender
		/// <summary>
		/// Handles the <see cref="Infragistics.Web.UI.GridControls.GridBehaviorEvents.RenderingContent"/> event and performs the operations before the <see cref="WebDataGrid"/> Prerender.
		/// </summary>
		/// <param name="sender">The <see cref="Infragistics.Web.UI.GridControls.GridBehaviorEvents"/> object that triggered the event.</param>
		protected virtual void BehaviorEvents_PreRender(object sender)
		{
			// DesignMode
			if (this.Grid.RunBot.DesignMode == true)
				return;			


			// Create new Hashtable for each prerender, and ensure that if
			// we aren't rendering on the client it remains empty.
			//
			_columnEditors = new Hashtable();

			// For each column setting...
			foreach (Infragistics.Web.UI.GridControls.ColumnEditSetting setting in ((Infragistics.Web.UI.GridControls.IColumnSettings)this).ColumnSettings)
			{
				// Get the specified Editor
				System.Web.UI.Control editor = setting.Editor;
				ISupportEmbeddableEditors supportsEmbeddableEditor = editor as ISupportEmbeddableEditors;

				// A control that is not an embeddable editor is resolved through the grid's editor
				// providers by the setting's EditorID.
				if (supportsEmbeddableEditor == null && editor != null )
				{
					foreach (EditorProviderBase ed in this.Grid.EditorProviders)
					{
						if(ed.ID.Equals(setting.EditorID))
						{
							supportsEmbeddableEditor = ed;
							break;
						}
					}
				}

				// If it wasn't specified, skip it.
				if (supportsEmbeddableEditor != null)
				{
					// Get the specified column
					string columnKey = setting.ColumnKey;
					ControlDataField column = Grid.Fields.FromKey(columnKey);

					// If the Column wasn't found, ignore
					if (column != null)
					{                        
						// Make sure the editor supports editing the column type
						// and if we are to format the value on the client.
						//
						if (!supportsEmbeddableEditor.CanEditType(column.Type))
							throw new Exception(string.Format(SR.GetString("LE_CantEditType_GridEditing"), setting.EditorID, columnKey));
                        
						// If we're rendering client-side, per-column...
						//
						if ( Grid.EnableClientRendering &&
							 supportsEmbeddableEditor.CanRenderType(column.Type))
						{
							// Save it off in the Hash, keyed by the GridField object for the column.                            
							if (_columnEditors.Contains(column))
								throw new Exception(string.Format(SR.GetString("LE_MultipleEditors_GridEditing"), columnKey));

							_columnEditors[ column ] = supportsEmbeddableEditor;
							// The column now formats its cells through RenderCellValue, which
							// reads the table filled above.
							column.FormatFieldMethod = new FormatRecordItemValue( this.RenderCellValue );
					    }
                    }
                }
            }
        }
		#endregion BehaviorEvents_PreRender

		#region RenderCellValue
		/// <summary>
		/// Needs to be public because it is set as the column formatting method (Used to override the the grid's default cell value rendering for input controls embedded into the grid).
		/// </summary>
		/// <param name="column">The <see cref="ControlDataField"/> for which the cell or cell item is rendered.</param>
		/// <param name="value">The data value to render.</param>
		/// <returns>The HTML encoded string from the <paramref name="value"/>.</returns>
		public string RenderCellValue ( ControlDataField column, object value )
		{
			// A column without an entry falls back to the value's plain text; a null value here
			// throws.
			ISupportEmbeddableEditors g = _columnEditors[ column ] as ISupportEmbeddableEditors;
			if (g != null)
				return g.RenderValue(value);

			return value.ToString();
		}
		#endregion RenderCellValue
    
        #region Column Settings

        #region HasColumnSettings
        /// <summary>
        /// Returns true if Column Settings is a non-empty collection.
        /// </summary>
        protected bool HasColumnSettings
        {
            // True once the collection has been created, even when it holds no items.
            get { return _columnSettings != null; }
        }
        #endregion HasColumnSettings

        #region ColumnSettings
        Infragistics.Web.UI.GridControls.ColumnSettingCollection Infragistics.Web.UI.GridControls.IColumnSettings.ColumnSettings
        {
            get
            {
                if (_columnSettings == null)
                {
                    _columnSettings = this.CreateColumnSettings();

						// A collection created after tracking began must start tracking too, or
						// its changes would be lost from view state.
						if (((IStateManager)this).IsTrackingViewState)
						((IStateManager)_columnSettings).TrackViewState();
                }

                return _columnSettings;
            }
        }

		string Infragistics.Web.UI.GridControls.IColumnSettings.ItemName
		{
            get { return this.ColumnSettingName; }
		}

		/// <summary>
		/// Used internally as the tag for ColumnSetting objects contained in a collection for the behavior.
		/// </summary>
		protected virtual string ColumnSettingName
        {
            get { return SR.GetString("ColumnSettingName"); }
        }
        #endregion Column Settings
        #endregion ColumnSettings

		#region ViewState

		#region TrackViewState

		/// <summary>
		/// Raise to signal to track view state.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState ();

			// Only an already created collection is started here; one created later starts in the
			// ColumnSettings getter.
			if (((IStateManager)this).IsTrackingViewState && _columnSettings != null)
				((IStateManager)_columnSettings).TrackViewState();
		}

		#endregion

		#region SaveViewState

		/// <summary>
		/// Use to track view state.
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
				// Slot 0 holds the base state and slot 1 the settings state; LoadViewState reads
				// the same two slots.
				return new ArrayList{
				base.SaveViewState(),
				(this._columnSettings == null ? null : ((IStateManager)this._columnSettings).SaveViewState()) };

		}
		
		#endregion


		#region LoadViewState

		/// <summary>
		/// Used to load the view state of the state of the collections.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadViewState(object savedState)
		{
			ArrayList state = (ArrayList)savedState;

			base.LoadViewState(state[0]);
			// A null slot means no settings were saved, so the collection is not created just to
			// load nothing.
			if (state[1] != null)
			{
				ColumnSettingCollection columnSettings = ((IColumnSettings)this).ColumnSettings;
				((IStateManager)columnSettings).LoadViewState(state[1]);
			}
		}

		#endregion


		#endregion

		#region EnableInheritance
		/// <summary>
		/// Indicates whether the property values of a band level behavior will be inherited from the parent level behavior.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set this property to true to have the properties of the this band level behavior inherit the values of the parent level behavior.
		/// </p>
		/// </remarks>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
		public bool EnableInheritance
		{
			get { return this.GetValue(EnableInheritanceID, false); }
			set { this.SetValue(EnableInheritanceID, value); }
		}
		#endregion //EnableInheritance	
    
		#region CopyBandEvents
		void IInheritableBehavior.CopyBandEvents(IBand band)
		{
		}

		#endregion //CopyBandEvents	
        
		#region CopyTo

		/// <summary>
		/// Copies type specific properties from a source object.
		/// </summary>
		/// <param name="obj">Source object to copy properties from</param>
		/// <param name="deep">If true, also copies any child objects such as columns / fields   collections.</param>
		public override void CopyTo(Infragistics.Web.UI.Framework.ObjectBase obj, bool deep)
		{
			base.CopyTo(obj, deep);

			// The parameter is the copy target despite the local name: this object's values are
			// written into it.
			EditableBehaviorBase source = obj as EditableBehaviorBase;

			if (source == null)
				return;

			// Clones keep the target from sharing edit mode actions or settings with this
			// behavior.
			if (this._editModeActions != null)
				source._editModeActions = (EditModeActions)this._editModeActions.Clone();

			// Copy the editor settings collection.
			if ( deep && this._columnSettings != null && this._columnSettings.Count > 0 )
			{
				// Replaces the target's settings wholesale; a shallow copy or an empty source
				// leaves the target's settings as they were.
				source._columnSettings = source.CreateColumnSettings();
				int csCount = this._columnSettings.Count;
				for ( int i = 0; i < csCount; i++ )
				{
					source._columnSettings.Add( (ColumnSetting)this._columnSettings[i].Clone() );
				}
			}

		}
		#endregion CopyTo
	}
	#endregion EditableBehaviorBase

	#region internal class SharedGridEditorsLoader
	//Internal defintion used by the editable behavior base class
	internal class SharedGridEditorsLoader
	{
		/// <summary>
		/// One loader per HTTP request, stored in the request items, shared by every editable grid
		/// on the page so the default editors are added once.
		/// </summary>
		public SharedGridEditorsLoader()
		{
		}
		private const string DefaultNumericEditorID = "_ig_def_ep_n";
		private const string DefaultDateEditorID = "_ig_def_ep_d";
		private const string DefaultAsyncPrefixID = "_x_";
		private const string EditorsRegistrationKey = "IG_GRID_DEF_EDIT_KEY";

		// -1: not initialized, 0: nothing requested, 1: number editor requested, 2: date editor requested
		internal int Flag = -1;

		/// <summary>
		/// Flag values named by the grids that set them.
		/// </summary>
		internal static class SharedGridEditorsLoaderFlag
		{
			/// <summary>
			/// Both editors: the columns of bands loaded on demand are not known when the page renders.
			/// </summary>
			internal const int LoadOnDemand = 3;
		}
		internal event InitializeDefaultEditorsEventHandler InitializeDefaultEditorsHandler;
		private EventHandler _pagePreRenderComplete;
		private EventHandler _pageLoadComplete;
		private System.Web.UI.Page _page;
		private System.Web.UI.Control _grid;
		private bool _async;

		private bool _gridWasSet = false;
		private bool _unloaded = false;

		internal void SetGrid( System.Web.UI.Control grid )
		{
			// Once an editor has been added for a grid, later grids no longer replace the grid
			// reference used to find async-named editors.
			if (_gridWasSet || grid.Page == null)
				return;
			this._grid = grid;
		}

		internal static bool HasTextEditor()
		{
            var cxt = System.Web.HttpContext.Current;
            if ( cxt == null || cxt.Items == null || Infragistics.Web.UI.Framework.AppSettings.IsAjaxPostBack )
				return false;

			var loader = cxt.Items[ EditorsRegistrationKey ] as SharedGridEditorsLoader;
			if ( loader == null )
				return false;

			// True when either editor bit is set; the -1 state is excluded by the first test.
			return loader.Flag > 0 && ( loader.Flag & 3 ) != 0;
		}

        internal static SharedGridEditorsLoader GetSharedGridEditorsLoader( System.Web.UI.Control ctl, bool create )
		{
			var cxt = System.Web.HttpContext.Current;

            // No loader exists outside a request or during an AJAX postback.
            if ( cxt == null || cxt.Items == null || Infragistics.Web.UI.Framework.AppSettings.IsAjaxPostBack )
				return null;

			System.Web.UI.Page page = null;
			if ( ctl != null )
			{
				page = ctl.Page;
				if ( page == null )
					return null;
			}

			var loader = cxt.Items[ EditorsRegistrationKey ] as SharedGridEditorsLoader;

			if ( loader != null )
			{
				// An unloaded loader stays in the request items but is never handed out again.
				if (loader._unloaded)
					return null;

				// A loader bound to another page is still returned below rather than replaced.
				if ( object.ReferenceEquals( loader._page, page ) )
					return loader;
			}

			if ( loader == null )
			{
				if ( create )
				{
					loader = new SharedGridEditorsLoader();
					cxt.Items[ EditorsRegistrationKey ] = loader;
				}

			}

			if ( loader != null && loader._page == null )
			{
				loader._page = page;
			}

			return loader;
		}

		internal static void EnsureDefaultEditors( System.Web.UI.Control ctl )
        {
			// A grid without an ID cannot give the async editor IDs, which are built from the grid
			// ID.
			if ( String.IsNullOrEmpty( ctl.ID ) )
				return;

            var loader = SharedGridEditorsLoader.GetSharedGridEditorsLoader( ctl, true );

			if ( loader == null )
				return;

			// Only the first grid to reach here hooks the page events; later grids find Flag at 0
			// or above.
			if ( loader.Flag >= 0 )
				return;

			if( loader._unloaded )
				return;

			loader._page = ctl.Page;
			loader._grid = ctl;
			loader.Flag = 0;

			loader._pagePreRenderComplete = loader.Page_PreRenderComplete;
            loader._page.PreRenderComplete += loader._pagePreRenderComplete;

			loader._pageLoadComplete = loader.Page_LoadComplete;
			loader._page.LoadComplete += loader._pageLoadComplete;
		}

		private void Page_LoadComplete(object sender, EventArgs e)
		{
			System.Web.UI.Page page = sender as System.Web.UI.Page;
			if ( page == null )
				page = this._page;
			if ( page == null || this._pageLoadComplete == null )
				return;

			page.LoadComplete -= this._pageLoadComplete;
			this._pageLoadComplete = null;

			var frm = page.Form;

			if ( frm == null )
				return;

			string[] pdkeys = null;
			// During an async postback the posted form keys show whether the default editors
			// already exist on the client.
			if ( page.IsPostBack == true && System.Web.UI.ScriptManager.GetCurrent( page ).IsInAsyncPostBack == true && page.Request != null && page.Request.Form != null )
			{
				pdkeys = page.Request.Form.AllKeys;
				this._async = true;
			}

            var numEdit = frm.FindControl( DefaultNumericEditorID ) as Infragistics.Web.UI.EditorControls.WebNumericEditor;
            var dateEdit = frm.FindControl( DefaultDateEditorID ) as Infragistics.Web.UI.EditorControls.WebDateTimeEditor;
            
			bool numEditMissing = numEdit == null;
			bool dateEditMissing = dateEdit == null;

			if ( numEditMissing == true )
			{
				if ( dateEditMissing == true && _async == true )
				{
					// A key containing the plain default editor ID, not the async-prefixed one,
					// counts as an existing editor; both must be missing for this scan to run.
					var i = pdkeys.Length;
					string s;
					while ( i-- > 0 )
					{
						s = pdkeys[i];
						if ( s != null && s.Length >= DefaultNumericEditorID.Length )
						{
							if ( s.Contains( DefaultNumericEditorID ) )
							{
								if ( s.Contains( DefaultAsyncPrefixID + DefaultNumericEditorID ) )
									continue;

								numEditMissing = false;
								if ( ! dateEditMissing )
									break;
							}

							if ( s.Contains( DefaultDateEditorID ) && ! s.Contains( DefaultAsyncPrefixID + DefaultDateEditorID ) )
							{
								dateEditMissing = false;
								if ( ! numEditMissing )
									break;
							}

						}
					}
				}
			}

			if ( numEditMissing == true )
			{
				// Locks the grid reference so async IDs and parent lookups keep using the grid
				// that created the editors.
				this._gridWasSet = true;

				try
				{
					numEdit = new Infragistics.Web.UI.EditorControls.WebNumericEditor();
					// Async editors get the grid ID and prefix, so they do not clash with the
					// page-level default editor IDs.
					numEdit.ID = this._async ? this._grid.ID + DefaultAsyncPrefixID + DefaultNumericEditorID : DefaultNumericEditorID;

					numEdit.UseHiddenDivWrapper = true;
					numEdit.EnableViewState = false;
					numEdit.Visible = true;
					numEdit.MaxDecimalPlaces = 10;

					// During async postback the editor goes next to the grid, inside the region
					// being refreshed; otherwise it goes in the form.
					if ( this._async && this._grid.Parent != null )
						this._grid.Parent.Controls.Add( numEdit );
					else
						frm.Controls.Add( numEdit );
				}
				catch ( Exception )
				{
				}
			}

			if ( dateEditMissing == true )
			{
				this._gridWasSet = true;

				try
				{
					dateEdit = new Infragistics.Web.UI.EditorControls.WebDateTimeEditor();
					dateEdit.ID = this._async ? this._grid.ID + DefaultAsyncPrefixID + DefaultDateEditorID : DefaultDateEditorID;

					dateEdit.UseHiddenDivWrapper = true;
					dateEdit.EnableViewState = false;
					dateEdit.Visible = true;
					if ( this._async && this._grid.Parent != null )
						this._grid.Parent.Controls.Add( dateEdit );
					else
						frm.Controls.Add( dateEdit );
				}
				catch ( Exception )
				{
				}
			}
		}

        private void Page_PreRenderComplete( object sender, EventArgs e )
        {
            System.Web.UI.Page page = sender as System.Web.UI.Page;
			if ( page == null )
				page = this._page;
            if ( page == null || this._pagePreRenderComplete == null )
				return;

			page.PreRenderComplete -= this._pagePreRenderComplete;
			this._pagePreRenderComplete = null;

			var fg = this.Flag;
			var numRequested = ( fg & 1 ) == 1;
			var dateRequested = ( fg & 2 ) == 2;
			var any = this.InitializeDefaultEditorsHandler != null;

			// With both editors requested and no subscriber, nothing needs hiding or reporting, so
			// the loader unloads at once.
			if ( numRequested == true )
			{
				if ( dateRequested == true && any == false )
				{
					this.Unload();
					return;
				}
			}

			var frm = page == null ? null : page.Form;
            Infragistics.Web.UI.EditorControls.WebNumericEditor numEdit = null;
            Infragistics.Web.UI.EditorControls.WebDateTimeEditor dateEdit = null;

			if ( numRequested == false || any == true )
			{
				if ( frm != null )
                    numEdit = frm.FindControl( DefaultNumericEditorID ) as Infragistics.Web.UI.EditorControls.WebNumericEditor;
				if ( numEdit == null && this._async == true && this._grid.Parent != null )
                    numEdit = this._grid.Parent.FindControl( this._grid.ID + DefaultAsyncPrefixID + DefaultNumericEditorID ) as Infragistics.Web.UI.EditorControls.WebNumericEditor;

				// An editor no grid requested is hidden, so it is neither rendered nor passed to
				// subscribers.
				if ( numEdit != null && numRequested == false )
				{
					numEdit.Visible = false;
					numEdit = null;
				}
			}

			if ( dateRequested == false || any == true )
			{
				if ( frm != null )
					dateEdit = frm.FindControl( SharedGridEditorsLoader.DefaultDateEditorID ) as Infragistics.Web.UI.EditorControls.WebDateTimeEditor;
				if ( dateEdit == null && this._async == true && this._grid.Parent != null )
                    dateEdit = this._grid.Parent.FindControl( this._grid.ID + DefaultAsyncPrefixID + DefaultDateEditorID ) as Infragistics.Web.UI.EditorControls.WebDateTimeEditor;

				if ( dateEdit != null && dateRequested == false )
				{
					dateEdit.Visible = false;
					dateEdit = null;
				}
			}

			if ( any == true )
			{
				// Subscribers are told only when at least one requested editor was found.
				if ( numEdit != null || dateEdit != null )
					this.InitializeDefaultEditorsHandler( page, new DefaultEditorsEventArgs( numEdit, dateEdit ) );
			}

			// Unloading in every path detaches the page handlers and stops reuse of this loader
			// for the rest of the request.
			this.Unload();
		}

		internal static void UnLoad()
		{
			var loader = SharedGridEditorsLoader.GetSharedGridEditorsLoader( null, false );
			if ( loader != null )
				loader.Unload();
		}

		private void Unload()
		{
			if ( this._unloaded )
				return;

			this._unloaded = true;

			if( this._page != null )
			{
				if ( this._pagePreRenderComplete != null )
					this._page.PreRenderComplete -= this._pagePreRenderComplete;

				if ( this._pageLoadComplete != null )
					this._page.LoadComplete -= this._pageLoadComplete;
			}

			this._pagePreRenderComplete = null;
			this._pageLoadComplete = null;

			this._page = null;
			this._grid = null;
			this.InitializeDefaultEditorsHandler = null;
		}
	}
	#endregion //SharedGridEditorsLoader Internal
}
