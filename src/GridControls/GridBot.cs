/*
 * Drives the server side of a data grid. It registers the grid's client scripts and writes its
 * properties, columns, behaviors and bound data for the client, then on postback reads that client
 * state back in the same order. SaveClientObjects and LoadClientObjects share a layout of
 * count-prefixed blocks, and LoadClientObjects keeps the internal column and behavior entries in
 * fields that LoadClientCollections consumes later. Actions posted from the client go to the grid
 * or to a behavior by owner name, and the resulting flags decide whether the grid must rebind. It
 * also builds the style roles for the grid and its behaviors.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Xsl;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework.AppStyling;
using System.Text;

#endregion // Using Directives

namespace Infragistics.Web.UI.GridControls
{
	#region GridBot class

	/// <summary>
	/// Ties the base run-time machinery to a WebDataGrid; members reach the grid through Grid or
	/// _grid, which both hold the constructor's argument cast to WebDataGrid.
	/// </summary>
	internal class GridBot : RunBot
    {
        /// <summary>
        /// Class-name prefix and stylesheet name handed to AppStyleInfo; the prefix also starts the
        /// item and alternate-row selectors built there.
        /// </summary>
        protected internal const string CssStylePrefix = "igg_";
        protected internal const string CssFileName = "ig_dataGrid.css";

        #region Member Variables

        private WebDataGrid _grid;
        /// <summary>
        /// Index in the client object list where SaveClientObjects put the client binding data
        /// context; SaveClientProperties writes it out, and it stays 0 until SaveClientObjects has
        /// run with client rendering on.
        /// </summary>
        private int _positionOfClientBindingDataContext;

        /// <summary>
        /// Every entry after the behavior count, as LoadClientObjects copied them;
        /// LoadClientCollections hands them to enabled behaviors in order, and
        /// HasOtherCollectionData tests this array for null.
        /// </summary>
        object[] _behaviorClientObjects;
        /// <summary>
        /// One entry per internal column, in ColumnsInternal order, as LoadClientObjects read them.
        /// </summary>
        object[] _internalColumnsClientObjects;
        /// <summary>
        /// Exposed as CopyVisibleIndex; it is false only while field properties are copied under a
        /// header layout and is set back to true afterwards.
        /// </summary>
        bool _copyIndex = true;


        #endregion // Member Variables

        #region Ctor


        /// <summary>
        /// Initializes a new instance of the <see cref="GridBot"/> class.
        /// </summary>
        /// <param name="iControlMain">The control that this bot manages.</param>
        public GridBot(IControlMain iControlMain) 
            : base(iControlMain) 
        {
            _grid = iControlMain as WebDataGrid;
        }

        #endregion // Ctor

        #region Properties

        public WebDataGrid Grid
        {
            get
            {
                return _grid;
            }
        }
        #endregion Properties

        #region Overrides

        protected override StyleBot CreateStyleBot()
        {

            return new GridStyleBot( this.Control , this );
        }

        #region PopulateScriptDescriptor

        /// <summary>
        /// Allows the control to set any properties on the script descriptor that it created.
        /// </summary>
        /// <param name="descriptor">The ScriptDescriptor object that is used to establish initialization parameters.</param>
		internal protected override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
		{
			// Base settings are applied first and the name and client type are then overwritten,
			// so these two values win over anything the base set.
			base.PopulateScriptDescriptor(descriptor);

			// set the script descriptor name property to the id of the control
			descriptor.Name = this.Control.ID;

			// set the type of the script descriptor (and thus the objects instatiated script-side
			descriptor.Type = "Infragistics.Web.UI.WebDataGrid";
		}

		#endregion // PopulateScriptDescriptor

        #region RegisterScripts

        protected virtual string AssemblyName
        {
            // Virtual so a derived bot can supply another assembly name.
            get { return typeof( GridBot ).Assembly.FullName; }
        }

        protected override void RegisterScripts( System.Collections.Generic.List<ScriptReference> scriptReferences )
        {
            ScriptReference reference = new ScriptReference();
            reference.Assembly = AssemblyName;
            // Scripts go in a fixed order: the base grid script, editor providers when the grid
            // needs them, the main grid script, client binding when client rendering is on,
            // animation, and last whatever the behaviors add.
            scriptReferences.Add( ResolveScriptReference( "Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridBase.js" ) );

            if ( Grid.ShouldRegisterEditorProviders )
            {
                scriptReferences.Add( ResolveScriptReference( "Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridEditorProviders.js" ) );
            }

            scriptReferences.Add( ResolveScriptReference( "Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGrid.js" ) );

            if ( Grid.EnableClientRendering )
            {
                scriptReferences.Add( ResolveScriptReference( "Infragistics.Web.UI.GridControls.WebDataGrid.js" , "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridClientBinding.js" ) );
			}
            
            scriptReferences.Add( ResolveScriptReference( "Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js" ) );

            // Behaviors append to the same list, after all of the grid's own references.
            this.Grid.BehaviorEvents.OnRegisterScripts( scriptReferences );
        }

        #endregion RegisterScripts

        #region SaveClientProperties

        protected override void SaveClientProperties()
        {
            // Slot 1 of the base property array receives the current row count.
            this.SetValue(1, Grid.Rows.Count);

            // This flag goes out as the strings true or false, while the visibility flag below is
            // written only when set and otherwise left out.
            if(Grid.IsWidthEmpty)
                this.WriteClientOnlyProperty("we", "true");
            else
                this.WriteClientOnlyProperty("we", "false");

            if(Grid.IsSetVisibleOnClient)
                this.WriteClientOnlyProperty("sv", "1");

            this.WriteClientOnlyProperty("shH", Grid.ShowHeader);           
            // Lower-cased so these values travel as true or false text.
            this.WriteClientOnlyProperty("ea", Grid.EnableAjax.ToString().ToLower());
            this.WriteClientOnlyProperty("en", Grid.Enabled.ToString().ToLower());
            this.WriteClientOnlyProperty("ti", Grid.TabIndex);

            this.WriteClientOnlyProperty("ecr", _grid.EnableClientRendering);
            this.WriteClientOnlyProperty("cbc", _grid.ClientBindingSettings.Count);
            // Client rendering needs the row template, and the empty-rows template when one is
            // set; both come from the renderer, which must then be a GridClientRenderer or the
            // cast throws.
            if (Grid.EnableClientRendering)
            {
                this.WriteClientOnlyProperty("tmpl", ((GridClientRenderer)_grid.Renderer).GenerateRowTemplate());

                if (Grid.HasEmptyRowsTemplate)
                    this.WriteClientOnlyProperty("ertmpl", ((GridClientRenderer)_grid.Renderer).GenerateEmptyRowsTemplate());
            }

            // The alternate-row class string is built by the style bot from the AltItem role and
            // the grid's AltItemCssClass.
            this.WriteClientOnlyProperty("rac", StyleBot.GetStyleClassString((int)WebDataGridRoles.AltItem, Grid.AltItemCssClass));

            // Carries the position SaveClientObjects recorded, so the client can find the data
            // context entry in the object list.
            this.WriteClientOnlyProperty("cbdci", _positionOfClientBindingDataContext);
            this.WriteClientOnlyProperty("dcwidth", Grid.DefaultColumnWidth.ToString());

            if (Grid.HasDateDataKey)
                this.WriteClientOnlyProperty("ddkf", Grid._dateIndeces);

            this.WriteClientOnlyProperty("hdlay", Grid.HasHeaderLayout);

            // Sent as the text 0 when there are no internal columns, otherwise as their count.
            this.WriteClientOnlyProperty("incolcnt", !Grid.HasColumnsInternal ? "0" : Grid.ColumnsInternal.Count.ToString());
            this.WriteClientOnlyProperty("hmcf", Grid.HasMultiColFooters);


            base.SaveClientProperties();
        }

        #endregion // SaveClientProperties

        #region SaveClientObjects

        protected override void SaveClientObjects(System.Collections.ArrayList propertyObjectList)
        {
            base.SaveClientObjects(propertyObjectList);

            // The internal columns block is a count object followed by every internal column;
            // LoadClientObjects reads it back in exactly this shape.
            BehaviorCount behaviorCount = new BehaviorCount( !Grid.HasColumnsInternal ? 0 : Grid.ColumnsInternal.Count);
            propertyObjectList.Add(behaviorCount);
            
            if (Grid.HasColumnsInternal)
            {
                foreach (GridField column in Grid.ColumnsInternal)
                {
                    propertyObjectList.Add(column);
                }
            }

            int enabledBehaviorCount = 0;
            // The behavior count is only known after the loop, so its position is remembered and
            // the count inserted there afterwards, ahead of the behaviors it counts. Example: with
            // 6 entries so far and 2 of 3 behaviors enabled, the count lands at 6 and the
            // behaviors at 7 and 8.
            int tempIndex = propertyObjectList.Count;
            for (int i = 0; i < Grid.BehaviorsInternal.Count; i++)
            {
                // Only enabled behaviors are written; LoadClientCollections skips disabled ones
                // the same way, so entries and behaviors stay aligned.
                if (Grid.BehaviorsInternal[i].Enabled)
                {
                    enabledBehaviorCount++;
                    propertyObjectList.Add( Grid.BehaviorsInternal[i] );
                }
            }
            propertyObjectList.Insert(tempIndex, new BehaviorCount(enabledBehaviorCount));

            if (Grid.EnableClientRendering)
            {
                // The data context's index is kept for SaveClientProperties; in the example above
                // it would be 9, followed by one entry per client binding.
                _positionOfClientBindingDataContext = propertyObjectList.Count;
                propertyObjectList.Add(Grid.ClientBindingDataContext);

                foreach (ClientBinding cb in Grid.ClientBindingSettings)
                {
                    propertyObjectList.Add(cb);
                }
            }


        }

        #endregion // SaveClientObjects

        #region SaveClientCollections

        protected override void SaveClientCollections(ArrayList collectionList)
        {
            base.SaveClientCollections(collectionList);
            // Fields are added before editor providers, the same order in which
            // LoadClientCollections reads field data and then provider data.
            collectionList.Add(_grid.Fields);
            collectionList.Add(_grid.EditorProviders);
        }

        #endregion // SaveClientCollections

        #region WriteAdditionalClientProperties

        protected override void WriteAdditionalClientProperties(StringBuilder builder)
        {
            base.WriteAdditionalClientProperties(builder);
            // A comma separates the base output from the JSON data source appended at the end.
            builder.Append(",");
            List<string> dataFields = new List<string>();
            List<string> unboundFields = new List<string>();
            // Bound fields contribute their data field name once, however many fields share it;
            // unbound fields contribute their key. Example: two bound fields on Name plus an
            // unbound field Total give data fields [Name] and unbound [Total].
            for (int i = 0; i < Grid.Fields.Count; i++)
            {
                ControlDataField field = Grid.Fields[i];
                if (field is BoundDataField && !dataFields.Contains(((BoundDataField)field).DataFieldName))
                {
                    dataFields.Add(((BoundDataField)field).DataFieldName);
                }
                else if (field is UnboundField)
                {
                    unboundFields.Add(field.Key);
                }
            }
            
            // Data key fields and the fields that the client bindings name are added even when no
            // column binds them, so the client data always carries the keys and what the bindings
            // read; a name already present is not repeated.
            string[] keys = Grid.DataKeyFields.Split( new char[] { ',' } );
            foreach (string key in keys)
            {
                if ( ! dataFields.Contains( key ) )
                {
                    dataFields.Add( key );
                }
            }
            foreach (ClientBinding cb in Grid.ClientBindingSettings)
            {
                if ( ! dataFields.Contains( cb.FieldName ) )
                {
                    dataFields.Add( cb.FieldName );
                }
            }

            // Continuing the example, with DataKeyFields set to ID and one client binding on
            // Price, the data fields sent are [Name, ID, Price].
            builder.Append(Grid.GetJSONDataSource(new StringBuilder(), dataFields, unboundFields)); 
        }

        #endregion WriteAdditionalClientProperties

        #region LoadClientObjects

        protected override int LoadClientObjects(object[] objects)
        {
            // Reads back the layout SaveClientObjects wrote: after the base entries come a count
            // object, that many internal column entries, a second count object, then the behavior
            // entries.
            int baseCount = base.LoadClientObjects(objects);

            BehaviorCount internalColumnsCount = new BehaviorCount(0);
            ((IClientState)internalColumnsCount).LoadClientState(objects[baseCount] as object[]);
            baseCount++;

            _internalColumnsClientObjects = new object[internalColumnsCount.Count];

            // Example: 12 objects with 3 used by the base; objects[3] holds a count of 2, so
            // entries 4 and 5 become the internal column states and reading resumes at 6.
            Array.Copy(objects, baseCount, _internalColumnsClientObjects, 0, internalColumnsCount.Count);
            baseCount += internalColumnsCount.Count;
            

            BehaviorCount behaviorCount = new BehaviorCount(0);
            ((IClientState)behaviorCount).LoadClientState(objects[baseCount] as object[]);
            baseCount++;

            // Every remaining entry is kept, client binding entries included;
            // LoadClientCollections takes from the front only as many as there are enabled
            // behaviors.
            _behaviorClientObjects = new object[objects.Length - baseCount];

            Array.Copy(objects, baseCount, _behaviorClientObjects, 0, objects.Length - baseCount);

            // The total returned counts the entries consumed: continuing the example, a behavior
            // count of 2 read at index 6 gives 7 + 2 = 9, plus 1 for the data context and one per
            // client binding when client rendering is on.
            if (Grid.EnableClientRendering)
            {
                int clientBindingDataContextCount = (1 + Grid.ClientBindingSettings.Count);
                return baseCount + behaviorCount.Count + clientBindingDataContextCount;
            }

            return baseCount + behaviorCount.Count;
        }
        #endregion //LoadClientObjects

        protected override void LoadClientObjectsTransactionList()
        {
            if (Grid.HasColumnsInternal)
            {
                // While this flag is set, group fields load their transaction lists and their
                // properties are shallow-copied onto the column FindColumn returns for the same
                // key.
                Grid.IsLoadingClientCollections = true;

                for (int i = 0; i < Grid.ColumnsInternal.Count; i++)
                {
                    if (Grid.ColumnsInternal[i] is GroupField)
                    {
                        ((IClientState)Grid.ColumnsInternal[i]).LoadTransationList(false);
                        GridField field = (GridField)Grid.FindColumn(Grid.ColumnsInternal[i].Key);
                        if (field != null)
                            ((GroupField)Grid.ColumnsInternal[i]).ShallowCopyPropertiesTo(field);
                    }
                }


                Grid.IsLoadingClientCollections = false;
            }

            // Every behavior loads its transaction list here, enabled or not, unlike in
            // LoadClientCollections.
            for (int i = 0; i < Grid.BehaviorsInternal.Count; i++)
            {
                ((IClientState)Grid.BehaviorsInternal[i]).LoadTransationList(false);
            }

        }

        /// <summary>
        /// False only during the field-copy steps of LoadClientCollections and
        /// LoadClientCollectionsTransactionList when the grid has a header layout.
        /// </summary>
        internal bool CopyVisibleIndex
        {
            get { return _copyIndex; }
        }

        protected override bool HasOtherCollectionData()
        {
            // True once LoadClientObjects has filled the behavior array.
            return _behaviorClientObjects != null;
        }

        #region LoadClientCollections
        protected override void LoadClientCollections(object[] collections)
        {
            // With a header layout the loading flag spans the whole method and is cleared only
            // after the base call at the end.
            if (Grid.HasHeaderLayout)
            {
                Grid.IsLoadingClientCollections = true;
            }

            if (Grid.HasColumnsInternal)
            {
                int index = 0;
                if (_internalColumnsClientObjects != null)
                {
                    // index advances for every internal column, group field or not, because
                    // SaveClientObjects wrote an entry for each; only group fields load state and
                    // push it to their matching column.
                    for (int i = 0; i < Grid.ColumnsInternal.Count; i++)
                    {
                        if (Grid.ColumnsInternal[i] is GroupField)
                        {
                            ((IClientState)Grid.ColumnsInternal[i]).LoadClientState(_internalColumnsClientObjects[index] as object[]);
                            GridField field = (GridField)Grid.FindColumn(Grid.ColumnsInternal[i].Key);
                            if (field != null)
                                ((GroupField)Grid.ColumnsInternal[i]).ShallowCopyPropertiesTo(field);
                        }

                        index++;
                    }
                }
            }

            int behaviorIndex = 0;
            if (_behaviorClientObjects != null)
            {
                // behaviorIndex moves only on enabled behaviors, mirroring SaveClientObjects, so
                // the Nth enabled behavior gets the Nth entry.
                for (int i = 0; i < Grid.BehaviorsInternal.Count; i++)
                {
                    if ( Grid.BehaviorsInternal[i].Enabled )
                    {
                        ((IClientState)Grid.BehaviorsInternal[i]).LoadClientState(_behaviorClientObjects[behaviorIndex] as object[]);
                        behaviorIndex++;
                    }
                }
            }

            // Under a header layout CopyVisibleIndex reads false during the copies below; the
            // visible indices are then loaded from the client in one step by the header layout.
            _copyIndex = ! Grid.HasHeaderLayout;

            //Now get the column propertied
            Dictionary<string, object> select = (collections != null && collections.Length > 0) ? collections[0] as Dictionary<string, object> : new Dictionary<string, object>();

            foreach (KeyValuePair<string, object> item in select)
            {
                // The key is parsed with the current culture and indexes Grid.Fields directly.
                GridField field = (GridField)Grid.Fields[int.Parse(item.Key)];
                if (field != null)
                {
                    ((IClientState)field).LoadClientProperties(item.Value as object[]);
                    
                    // The loaded properties go to the matching column, searched in the header
                    // layout when there is one, and also to the internal column with the same key.
                    GridField gridField = ( Grid.HasHeaderLayout ? Grid.FindColumn(field.Key) : Grid.Columns.FromKey(field.Key)) as GridField;
                    if (gridField != null)
                        field.CopyPropertiesTo(gridField);

                    if (Grid.HasHeaderLayout)
                    {
                        GridField internalGridField = Grid.FindInternalColumn(field.Key) as GridField;
                        if (internalGridField != null)
                            field.CopyPropertiesTo(internalGridField);
                    }
                }
            }

            _copyIndex = true;
            
            if (Grid.HasHeaderLayout)
            {
                Grid.HeaderLayout.LoadVisibleIndeciesFromClient();
            }

            // collections[1], when present, maps an editor provider's index to its property data;
            // a failure on one entry, such as a non-numeric key, is ignored and the next entry is
            // processed.
            if (collections != null && collections.Length > 1)
            {
                Dictionary<string, object> editorProviderData = collections[1] as Dictionary<string, object>;
                if (editorProviderData != null)
                {
                    foreach (KeyValuePair<string, object> item in editorProviderData)
                    {
                        var providerID = item.Key;
                        if (providerID != null && providerID.Length > 0)
                        {
                            try
                            {
                                var providerIndex = int.Parse(item.Key, CultureInfo.InvariantCulture);
                                var data = item.Value as object[];
                                var provider = Grid.EditorProviders[providerIndex];
                                if (null != provider && null != data)
                                    ((IClientState)provider).LoadClientProperties(data);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }

            // The base call runs after the grid's own collections have loaded and before the
            // loading flag is cleared.
            base.LoadClientCollections(collections);

            if (Grid.HasHeaderLayout)
            {
                Grid.IsLoadingClientCollections = false;
            }
        }
        #endregion //LoadClientCollections

        #region LoadClientCollectionsTransactionList
        protected override void LoadClientCollectionsTransactionList(object[] collections)
        {
            base.LoadClientCollectionsTransactionList(collections);

            // Each entry's value is an array of field index text, property index and new value,
            // applied through LoadPositionalProperty.
            Dictionary<string, object> values = collections[0] as Dictionary<string, object>;
            if (values != null && values.Count > 0)
            {

                // These flags are raised only when there are entries and are restored after the
                // loop; with a header layout CopyVisibleIndex also reads false meanwhile.
                Grid.IsLoadingFieldsFromClient = true;
                if (Grid.HasHeaderLayout)
                {
                    Grid.IsLoadingClientCollections = true;
                    _copyIndex = false;
                }
              
                foreach (KeyValuePair<string, object> entry in values)
                {
                    object[] keyValue = (object[])entry.Value;
                    GridField field = Grid.Fields[int.Parse((string)keyValue[0])] as GridField;
                    if (field != null)
                    {
                        ((IClientState)field).LoadPositionalProperty((int)keyValue[1], keyValue[2]);
                        // As in LoadClientCollections, the changed field is copied to its column
                        // and, under a header layout, to the internal column with the same key.
                        GridField gridField =(Grid.HasHeaderLayout ? Grid.FindColumn(field.Key) : Grid.Columns.FromKey(field.Key)) as GridField;
                        if (gridField != null)
                            field.CopyPropertiesTo(gridField);
                        
                        if (Grid.HasHeaderLayout)
                        {
                            GridField internalGridField = Grid.FindInternalColumn(field.Key) as GridField;
                            if (internalGridField != null)
                                field.CopyPropertiesTo(internalGridField);
                        }
                    }
                }

                if (Grid.HasHeaderLayout)
                {
                    Grid.IsLoadingClientCollections = false;
                    _copyIndex = true;
                }

                Grid.IsLoadingFieldsFromClient = false;
            }
        }
        #endregion //LoadClientCollectionsTransactionList

		protected override int PropCount
		{
			get
			{
				return 4; 
            }
        }

        #endregion //Overrides

        #region Private Methods

        internal void RefreshAppStyleInfo()
        {
            this.AppStyleInfo();
        }

        protected override AppStyleInfo AppStyleInfo()
        {
            // The grid has 11 fixed roles in slots 0 to 10, and the behaviors' roles fill the
            // slots after them. Example: if the behaviors report 5 roles in all, the array has 16
            // slots and their roles fill 11 to 15.
            const int expectedRoleCount = 11;
            int roleCount = expectedRoleCount + Grid.BehaviorsInternal.GetRoleCount();
            RoleInfo[] roles = new RoleInfo[roleCount];

            roles[0] = new RoleInfo( "Control" , (int)AppStyleRoles.Scrollable, null , DOHINT.NONE );
            roles[1] = new RoleInfo( "Header" , (int)AppStyleRoles.Header , null , DOHINT.NONE );
            roles[2] = new RoleInfo( "HeaderCaption" , -1, null, DOHINT.NONE);
            roles[3] = new RoleInfo( "Footer" , (int)AppStyleRoles.Footer , null , DOHINT.NONE );
            roles[4] = new RoleInfo( "FooterCaption" , -1, null, DOHINT.NONE);
            // IE6 uses a descendant combinator; other browsers use the child combinator.
            string iE6 = UserAgent.IsIE6 ? "IE6" : string.Empty;
            string combinator = UserAgent.IsIE6 ? " " : ">";
            // Outside IE6 this yields TBODY.igg_, the style set placeholder, then Item>TR>TD;
            // under IE6 the class gains an IE6 suffix and the parts are joined by spaces.
            string itemAppStyleRoleElementTemplate = "TBODY.{0}Item{1}{2}TR{2}TD";
            roles[5] = new RoleInfo("Item" + iE6, (int)AppStyleRoles.Item, string.Format(itemAppStyleRoleElementTemplate, CssStylePrefix + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder, iE6, combinator), DOHINT.NONE);

            // Here the class sits on the row: outside IE6 the result is TBODY>TR.igg_, the
            // placeholder, then Alt>TD.
            string altItemAppStyleRoleElementTemplate = "TBODY{2}TR.{0}Alt{1}{2}TD";
            roles[6] = new RoleInfo( "Alt" + iE6, (int)AppStyleRoles.Secondary, string.Format(altItemAppStyleRoleElementTemplate, CssStylePrefix + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder, iE6, combinator), DOHINT.SECONDARY );

            roles[7] = new RoleInfo( "ScrollbarIntersection" , -1, null , DOHINT.NONE );
            roles[8] = new RoleInfo( "HeaderScrollbarIntersection" , -1, null , DOHINT.SEPARATOR );
            roles[9] = new RoleInfo( "FooterScrollbarIntersection" , -1, null , DOHINT.SEPARATOR );

            roles[10] = new RoleInfo("GroupFieldHeaderCaption", -1, null, DOHINT.MINIMAL);

            int roleIndex = expectedRoleCount;
            this.FillBehaviorsRoleInfoArray(roles, roleIndex, Grid.BehaviorsInternal);

            return new AppStyleInfo( "WebDataGrid" , CssFileName , CssStylePrefix , roles );
        }

        /// <summary>
        /// Walks the behaviors depth first: each behavior's roles take consecutive slots, and the
        /// roles of any nested container behaviors follow before the next sibling. Each role info
        /// is stamped with its slot and stored as a clone. The next free slot is returned so
        /// recursive calls continue from it; a null collection leaves the index unchanged.
        /// </summary>
        private int FillBehaviorsRoleInfoArray( RoleInfo[] roles, int roleIndex, GridBehaviorCollection behaviors)
        {
            if (behaviors == null)
                return roleIndex;

            for (int i = 0; i < behaviors.Count; i++)
            {
                for (int roleCounter = 0; roleCounter < ((IGridBehavior)behaviors[i]).GetRoleCount(); roleCounter++)
                {
                    RoleInfo info = ((IGridBehavior)behaviors[i]).GetRoleInfo(roleCounter);
                    info.Index = roleIndex;
                    roles[roleIndex++] = info.Clone();
                }

                if (behaviors[i] is IGridBehaviorContainer)
                {
                    roleIndex = this.FillBehaviorsRoleInfoArray(roles, roleIndex, ((IGridBehaviorContainer)behaviors[i]).Behaviors);
                }
            }

            return roleIndex;
        }
        #endregion //Private Methods

        #region RegisterScriptDescriptors
        public override void RegisterScriptDescriptors()
        {
            // When there is an error and an error template, no script descriptors are registered,
            // neither the behaviors' nor the base ones.
            if ( Grid.IsError && Grid.HasErrorTemplate)
                return;
            this.Grid.BehaviorEvents.OnRegisterScriptDescriptors();
            base.RegisterScriptDescriptors();
        }

        #endregion // RegisterScriptDescriptors
        
        #region HandlePreRender

        /// <summary>
        /// Called inside the handler of the Page.PreRender notification; 
        /// it extends the state of the control to capture any end-of-lifecycle-common
        /// cleanup.  
        /// </summary>
        public override void HandlePreRender()
        {
            base.HandlePreRender();

            // Behaviors get their pre-render notification after the base has run.
            this.Grid.BehaviorEvents.OnPreRender();
        }
        #endregion // HandlePreRender

		#region HandleLoadPostData

		/// <summary>
		/// Handles the LoadPostData notification from a control.
		/// </summary>
		/// <param name="postDataKey"></param>
		/// <param name="postCollection"></param>
		/// <returns>True if the bot should simulate a postback; otherwise false.</returns>
        protected internal override bool HandleLoadPostData( string postDataKey, NameValueCollection postCollection )
        {

            // RequireDataBinding(false) is called here when processing is not deferred; when it is
            // deferred, HandleRaisePostDataChangedEvent makes that call instead.
            if ( ! this.DeferLoadPostDataProcessing )
            {
                Grid.RequireDataBinding( false );
            }

            return base.HandleLoadPostData(postDataKey, postCollection);
        }

		#endregion // HandleLoadPostData

        #region LoadClientState

        protected override void LoadAdditionalClientState(object state)
        {
            base.LoadAdditionalClientState(state);
            // Each state entry is a dictionary with owner name, action type, value and tag, plus
            // an id for behavior actions; entries owned by grid go to the grid, and any other
            // owner name is looked up among the behaviors.
            foreach (object o in state as object[])
            {
                Dictionary<string, object> data = o as Dictionary<string, object>;

                string owner = data["ownerName"] as string;


                if (owner == "grid")
                {
                    try
                    {
                        Grid.ProcessGridAction(data["type"] as string, data["value"], data["tag"]);
                    }
                    catch (Exception ex)
                    {
                        // Outside a callback the error is recorded on the grid, the inner
                        // exception's stack trace replacing the outer one when present; with an
                        // error template it is bound and the loop moves on, otherwise the
                        // exception is rethrown. In a callback it is always rethrown.
                        if (!IsCallback)
                        {
                            _grid.IsError = true;
                            _grid.ErrorMessage = ex.Message;
                            _grid.ErrorStackTrace = ex.StackTrace;
                            if (ex.InnerException != null)
                                _grid.ErrorStackTrace = ex.InnerException.StackTrace;

                            if (_grid.HasErrorTemplate)
                            {
                                _grid.ErrorTemplateContainer.DataBind();
                            }
                            else
                                throw;
                        }
                        else
                            throw;
                    }
                }
                else
                {
                        
                    GridBehavior behavior = Grid.BehaviorsInternal.GetBehavior(data["ownerName"] as string);
                    try
                    {
                        ((IGridBehavior)behavior).OnAction(data["type"] as string, data["id"], data["value"], data["tag"]);
                    }
                    catch (Exception ex)
                    {
                        // Behavior errors are handled exactly as grid errors above.
                        if (!IsCallback)
                        {
                            _grid.IsError = true;
                            _grid.ErrorMessage = ex.Message;
                            _grid.ErrorStackTrace = ex.StackTrace;
                            if (ex.InnerException != null)
                                _grid.ErrorStackTrace = ex.InnerException.StackTrace;

                            if (_grid.HasErrorTemplate)
                            {
                                _grid.ErrorTemplateContainer.DataBind();
                            }
                            else
                                throw;
                        }
                        else
                            throw;
                    }
                }
            }

            // An invalidated data source returns at once after requiring binding, so the
            // records-clear, filtering and binding flags below stay untouched for this request.
            if ( this.Grid.NeedsDataSourceInvalidated )
            {
                this.Grid.InvalidateDataSource();
                this.Grid.RequireDataBinding( true );
                return;
            }

            // The pending clear is moved into RequireRecordsClear and its pending flag reset, so
            // it is not carried over again.
            if ( this.Grid.NeedsRecordsClear )
            {
                this.Grid.NeedsRecordsClear = false;
                this.Grid.RequireRecordsClear = true;
            }

            // Delayed filtering is switched off both on the grid and, when the view and its
            // adapter exist, on the CRUD view's data adapter.
            if ( this.Grid.DelaySourceFiltering )
            {
                this.Grid.DelaySourceFiltering = false;
                DataSourceObjectView view = this.Grid.GetCrudDataView( false );
                if ( null != view && null != view.DataAdapter )
                    view.DataAdapter.DelayFiltering = false;
            }


            // A pending binding request is consumed and turned into RequireDataBinding(true).
            if ( this.Grid.NeedsBinding )
            {
                this.Grid.NeedsBinding = false;
                this.Grid.RequireDataBinding( true );
            }
        }

		#endregion //LoadClientState

        #region HandleRaisePostDataChangedEvent

		/// <summary>
		/// Handles the RaisePostDataChangedEvent notification from a control.
        /// </summary>
        protected internal override void HandleRaisePostDataChangedEvent()
        {
            // The custom data bind suspension is lifted before the base raises post data changes.
            Grid._suspendCustomDataBind = false;

            if (this.DeferLoadPostDataProcessing)
            {
                Grid.RequireDataBinding(false);
            }

            base.HandleRaisePostDataChangedEvent();

            // On callbacks, load the post data of editors that have not received it yet.
            EditorProviderCollection items = this.IsCallback ? Grid.EditorProviders : null;
            int count = null == items ? 0 : items.Count;
            // The loop runs from the last provider to the first; outside a callback count is 0 and
            // nothing runs.
            while (count-- > 0)
            {
                var editor = items[count].GetEditor();
                var editorBot = editor is IControlMain ? ((IControlMain)editor).RunBot : null;

                // Only editors whose bot has not yet loaded client data get the load and raise
                // sequence, reading the page's form collection under the editor's client id.
                if (null != editorBot && !editorBot._loadClientDataCalled)
                {
                    editorBot.HandleLoadPostData(editor.ClientID, Grid.Page.Request.Form);
                    editorBot.HandleRaisePostDataChangedEvent();
                }
            }
        }

        #endregion // HandleRaisePostDataChangedEvent

        protected override void RaisePostDataChangedEvent()
        {
            base.RaisePostDataChangedEvent();

            // Behavior server events are raised after the grid's own.
            RaiseBehaviorServerEvents(Grid.BehaviorsInternal );
        }
        /// <summary>
        /// Recurses into a container right after its own events, so nested behaviors raise before
        /// the next sibling.
        /// </summary>
        private void RaiseBehaviorServerEvents(GridBehaviorCollection behaviors)
        {
            if (behaviors == null)
                return;

            for (int i = 0; i < behaviors.Count; i++)
            {
                behaviors[i].RaiseServerEvents();

                if (behaviors[i] is IGridBehaviorContainer)
                {
                    RaiseBehaviorServerEvents(((IGridBehaviorContainer)behaviors[i]).Behaviors);
                }
            }
        }

        protected internal bool DeferDataLoading
        {
            get
            {
                return this.DeferLoadPostDataProcessing;
            }
        }

        /// <summary>
        /// Returns true if a control defers its processing of the LoadPostData call until its own Load event. 
        /// </summary>
        protected override bool DeferLoadPostDataProcessing
        {
            get
            {
                // Deferred when the grid asks for it, or when view state has not been loaded yet.
                return Grid.DeferLoadPostDataProcessing || ! LoadViewStateCalled;
            }
        }

        protected override bool SupportsAjaxIndicator
        {
            get { return true; }
        }
    }

	#endregion
}
