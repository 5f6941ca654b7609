/*
 * Connects the WebDropDown server control to its client script in both directions. On render it
 * writes a CSS class string for each style role, the button image URLs, paging and binding details
 * and, with client rendering, an array of item objects. On postback,
 * LoadClientPropsTransactionList records the value and selected index before the client changes
 * are applied. LoadClientCollections snapshots the selected items, and
 * LoadClientCollectionsTransactionList compares the new state with the recorded one and queues
 * "ValueChanged" or "SelectionChanged" pairs in EventList. RaisePostDataChangedEvent then sends
 * queued pairs to the control's handlers, or runs built-in filtering for item requests.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;

namespace Infragistics.Web.UI.ListControls
{
    public class DropDownBot: ListBot
    {
        /// <summary>
        /// Set with an "as" cast, so it is null when the owner is not a WebDropDown, and almost
        /// every member dereferences it.
        /// </summary>
        private WebDropDown _dropDown;
        /// <summary>
        /// Selected items captured after item client state loads; null means no capture, so no
        /// multiple-selection event fires, and it is cleared once used.
        /// </summary>
        private object[] _oldSelectedItems;

        /// <summary>
        /// Selected index before the client transactions are applied.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Selected index after the base has applied item transactions.
        /// </summary>
        private int _newIndex;

        /// <summary>
        /// Value before property transactions are applied.
        /// </summary>
        private string _currentValue;
        /// <summary>
        /// Value after property transactions; it stays unassigned when the client sent none, which
        /// stops the value comparison.
        /// </summary>
        private string _newValue;
        /// <summary>
        /// Set when the client sent no property transactions; LoadClientCollectionsTransactionList
        /// clears it and queues no change events that round.
        /// </summary>
        private bool _skipEvents;
        /// <summary>
        /// Makes event dispatch run at most once per bot instance, even if
        /// RaisePostDataChangedEvent is called again.
        /// </summary>
        private bool _raisePostDataChangedEventProccessed;

		public DropDownBot( IControlMain iControlMain )
			: base( iControlMain )
		{
			_dropDown = iControlMain as WebDropDown;
		}

        /// <summary>
        /// Adds one ArrayList of every item after the base class's collections, so its position
        /// follows theirs.
        /// </summary>
        protected override void SaveClientCollections( System.Collections.ArrayList collectionList )
        {
            base.SaveClientCollections( collectionList );

            System.Collections.ArrayList itemData = new System.Collections.ArrayList();
            foreach ( DropDownItem item in _dropDown.Items )
                itemData.Add( item );
            collectionList.Add( itemData );
        }

		protected override void SaveClientObjects( System.Collections.ArrayList propertyObjectList )
		{
			base.SaveClientObjects( propertyObjectList );
		}

		/// <summary>
		/// Resolves the class string for each style role and writes each one to the client under a
		/// fixed property name, followed by image URLs, paging, binding and tooltip values.
		/// </summary>
		protected override void SaveClientProperties()
		{
			string hoverStyle = StyleBot.GetStyleClassString( ( int )DropDownRoles.ListItemHover );
			string selectedStyle = StyleBot.GetStyleClassString( ( int )DropDownRoles.ListItemSelected );
            string disabledStyle = StyleBot.GetStyleClassString( ( int )DropDownRoles.ListItemDisabled );
            string cssClass = StyleBot.GetStyleClassString( ( int )DropDownRoles.ListItem );
            string activeCssClass = StyleBot.GetStyleClassString( ( int )DropDownRoles.ListItemActive );
            string inputStyle = StyleBot.GetStyleClassString( ( int )DropDownRoles.ValueDisplay );
            string inputFocusStyle = StyleBot.GetStyleClassString( ( int )DropDownRoles.ValueDisplayFocus );
            string inputHoverStyle = StyleBot.GetStyleClassString( ( int )DropDownRoles.ValueDisplayHover );
            string inputDisabled = StyleBot.GetStyleClassString( ( int )DropDownRoles.ValueDisplayDisabled );
            string disabledCssClass = StyleBot.GetStyleClassString((int)DropDownRoles.ControlDisabled);
			string normalClasses = StyleBot.GetStyleClassString( ( int )DropDownRoles.Control);
			string buttonClasses = StyleBot.GetStyleClassString( ( int )DropDownRoles.DropDownButton );
			string sharedClasses = StyleBot.GetStyleClassString( ( int )DropDownRoles.ControlArea );
			string sharedFocusClasses = StyleBot.GetStyleClassString( ( int )DropDownRoles.ControlFocus );
			string sharedHoverClasses = StyleBot.GetStyleClassString( ( int )DropDownRoles.ControlHover );

            WriteClientOnlyProperty( "dropDownItemHover", hoverStyle );
			WriteClientOnlyProperty( "dropDownItemSelected", selectedStyle );
            WriteClientOnlyProperty( "dropDownItemDisabled", disabledStyle );
            WriteClientOnlyProperty("dropDownItemClass", cssClass);
            WriteClientOnlyProperty( "dropDownItemActiveClass", activeCssClass );
            WriteClientOnlyProperty( "dropDownInputClass", inputStyle);
            WriteClientOnlyProperty( "dropDownInputFocusClass", inputFocusStyle);
            WriteClientOnlyProperty( "dropDownInputHoverClass", inputHoverStyle );
            WriteClientOnlyProperty( "dropDownInputDisabledClass", inputDisabled );
			WriteClientOnlyProperty( "controlDisabledClass", disabledCssClass );
			WriteClientOnlyProperty( "controlClass", normalClasses );

			WriteClientOnlyProperty( "dropDownButtonClass", buttonClasses );
			WriteClientOnlyProperty( "controlAreaFocusClass", sharedFocusClasses );
			WriteClientOnlyProperty( "controlAreaClass", sharedClasses );
			WriteClientOnlyProperty( "controlAreaHoverClass", sharedHoverClasses );
			WriteClientOnlyProperty( "pageCount", _dropDown.PageCount );

			// A custom image URL is resolved through StyleBot. If it is null or empty, the default
			// file name is appended to the resolved image directory, e.g.
			// "igdd_DropDownButton.png". Hover, pressed and disabled images follow the same rule
			// below.
			if ( _dropDown.Button.ImageUrl != null && _dropDown.Button.ImageUrl != string.Empty )
			{
				WriteClientOnlyProperty( "dropDownButtonNormalImageUrl", StyleBot.ResolveImageUrl( _dropDown.Button.ImageUrl ) );
			}
			else
				WriteClientOnlyProperty( "dropDownButtonNormalImageUrl", StyleBot.ImageDirectoryResolved() + "igdd_DropDownButton.png" );

			if ( _dropDown.Button.HoverImageUrl != null && _dropDown.Button.HoverImageUrl != string.Empty )
				WriteClientOnlyProperty( "dropDownButtonHoverImageUrl", StyleBot.ResolveImageUrl( _dropDown.Button.HoverImageUrl ) );
			else
				WriteClientOnlyProperty( "dropDownButtonHoverImageUrl", StyleBot.ImageDirectoryResolved() + "igdd_DropDownButtonHover.png" );

			if ( _dropDown.Button.PressedImageUrl != null && _dropDown.Button.PressedImageUrl != string.Empty )
				WriteClientOnlyProperty( "dropDownButtonPressedImageUrl", StyleBot.ResolveImageUrl( _dropDown.Button.PressedImageUrl ) );
			else
				WriteClientOnlyProperty( "dropDownButtonPressedImageUrl", StyleBot.ImageDirectoryResolved() + "igdd_DropDownButtonPressed.png" );

			if ( _dropDown.Button.DisabledImageUrl != null && _dropDown.Button.DisabledImageUrl != string.Empty )
				WriteClientOnlyProperty( "dropDownButtonDisabledImageUrl", StyleBot.ResolveImageUrl( _dropDown.Button.DisabledImageUrl ) );
			else
				WriteClientOnlyProperty( "dropDownButtonDisabledImageUrl", StyleBot.ImageDirectoryResolved() + "igdd_DropDownButtonDisabled.png" );

			// Field names are sent only with client rendering, matching WriteDropDownItemJSON,
			// which adds an entry keyed by the text field.
			if ( _dropDown.EnableClientRendering )
			{
				if (!string.IsNullOrEmpty(_dropDown.DropDownItemBinding.TextField))
					WriteClientOnlyProperty("textField", _dropDown.DropDownItemBinding.TextField);

				if (!string.IsNullOrEmpty(_dropDown.DropDownItemBinding.ValueField))
					WriteClientOnlyProperty("valueField", _dropDown.DropDownItemBinding.ValueField);
			}
			
            string nullTextCssClass = StyleBot.GetStyleClassString((int)DropDownRoles.NullText);
            WriteClientOnlyProperty( "nullTextCssClass", nullTextCssClass);

            // The checked and unchecked tooltips are needed only for checkbox-style multiple
            // selection.
            if ( _dropDown.EnableMultipleSelection && _dropDown.MultipleSelectionType == DropDownMultipleSelectionType.Checkbox )
			{
				WriteClientOnlyProperty( "chkAT", SR.GetString( "LDV_WDG_CBF_ToolTipChecked" ) );
				WriteClientOnlyProperty( "unchkAT", SR.GetString( "LDV_WDG_CBF_ToolTipUnchecked" ) );
			}

			// CurrentValue is swapped for its escaped form while the base writes properties, e.g.
			// "a b&c" becomes "a%20b%26c", and the original is restored afterwards so server code
			// never sees the escaped text. LoadPositionalProperty reverses the escaping on
			// postback. A null or empty value is left as it is.
			string oldVal = _dropDown.CurrentValue;
			if ( !string.IsNullOrEmpty( oldVal ) )
				_dropDown.CurrentValue = Uri.EscapeDataString( oldVal );

			base.SaveClientProperties();

			if ( !string.IsNullOrEmpty( oldVal ) )
				_dropDown.CurrentValue = oldVal;
		}

        /// <summary>
        /// With client rendering, a comma and the item array follow the base's properties in the
        /// same output.
        /// </summary>
        protected override void WriteAdditionalClientProperties( StringBuilder builder )
        {
            base.WriteAdditionalClientProperties( builder );
            
            if ( _dropDown.EnableClientRendering )
            {
                builder.Append( "," );
                WriteDropDownJSON( builder, _dropDown.Items );
			}
        }

        /// <summary>
        /// Writes "[" and then each item with commas between them, then "]". Two items give
        /// "[{...},{...}]", and an empty collection gives "[]".
        /// </summary>
        internal void WriteDropDownJSON( StringBuilder builder, DropDownItemCollection items )
        {
            builder.Append( "[" );
            int count = items.Count;
            for ( int i = 0; i < count; i++ )
            {
                WriteDropDownItemJSON( builder, items[i] );
                if ( i < count - 1 )
                    builder.Append( "," );
            }
            builder.Append( "]" );
        }

        /// <summary>
        /// Builds one JavaScript object literal with mostly unquoted keys. Text, FullAddress and
        /// Index are always written. The other keys appear only when their string is non-empty or
        /// their flag is set.
        /// </summary>
        private void WriteDropDownItemJSON( StringBuilder builder, DropDownItem item )
        {
            builder.Append( "{" );

            builder.AppendFormat( "Text:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.Text ) );
            // The bound text field name becomes an extra quoted key holding the item text, e.g.
            // TextField "Name" adds ,"Name":"<item text>".
            if (!string.IsNullOrEmpty(_dropDown.DropDownItemBinding.TextField))
                builder.AppendFormat(",\"{0}\":\"{1}\"", HttpUtility.JavaScriptStringEncode( _dropDown.DropDownItemBinding.TextField ), HttpUtility.JavaScriptStringEncode( item.Text ));

            if ( !string.IsNullOrEmpty( item.Value ) )
                builder.AppendFormat( ",Value:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.Value ) );

			if ( !string.IsNullOrEmpty( item.Key ) )
				builder.AppendFormat( ",Key:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.Key ) );

            if ( !string.IsNullOrEmpty(item.Target))
                builder.AppendFormat( ",Target:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.Target ));

            builder.AppendFormat( ",FullAddress:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.FullAddress ) );
            builder.AppendFormat( ",Index:{0}", item.Index );

            if ( !string.IsNullOrEmpty( item.NavigateUrl ) )
                builder.AppendFormat( ",NavigateUrl:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.NavigateUrl ) );

            if ( !string.IsNullOrEmpty( item.CssClass ) )
                builder.AppendFormat( ",cssClass:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.CssClass ) );

            if ( !string.IsNullOrEmpty( item.SelectedCssClass ) )
                builder.AppendFormat( ",selectedCssClass:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.SelectedCssClass ) );

            if ( !string.IsNullOrEmpty( item.DisabledCssClass ) )
                builder.AppendFormat( ",disabledCssClass:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.DisabledCssClass ) );

            if ( !string.IsNullOrEmpty( item.ActiveCssClass ) )
                builder.AppendFormat( ",activeCssClass:\"{0}\"",HttpUtility.JavaScriptStringEncode( item.ActiveCssClass ) );

            if ( !string.IsNullOrEmpty( item.HoverCssClass ) )
                builder.AppendFormat( ",hoverCssClass:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.HoverCssClass ) );

            // State flags are written as the int value of a ClientUIFlags member and only when the
            // condition holds. Visible is written only for hidden items, as the string 'false'.
            if ( item.Selected )
                builder.AppendFormat( ",Selected:{0}", ( int )ClientUIFlags.Selected );
            
            if ( !item.Visible )
                builder.Append(",Visible:'false'");       

            if ( item.Activated )
                builder.AppendFormat(",Active:{0}", (int)ClientUIFlags.Focused );

            if ( item.Disabled )
                builder.AppendFormat( ",Disabled:{0}", ( int )ClientUIFlags.Enabled );

            if ( !string.IsNullOrEmpty( item.ToolTip ) )
                builder.AppendFormat( ",Tooltip:\"{0}\"", HttpUtility.JavaScriptStringEncode( item.ToolTip ) );

            builder.Append( "}" );
        }
        /// <summary>
        /// View state is wrapped in a one-element array, and LoadViewState unwraps index 0, so the
        /// two methods must change together.
        /// </summary>
        protected override object SaveViewState()
        {
            return new object[]{
                    base.SaveViewState()
                };
        }

        /// <summary>
        /// data[0] maps item full addresses to client property arrays. Addresses that ResolveItem
        /// cannot find are skipped.
        /// </summary>
        protected override void LoadClientCollections( object[] data )
        {
            Dictionary<string,object> itemData = data[0] as Dictionary<string,object>;
            foreach( KeyValuePair<string,object> itemPair in itemData )
            {
                DropDownItem item = (DropDownItem)ResolveItem(itemPair.Key);
                if (item != null)
                {
                    ( ( IClientState )item ).LoadClientProperties(itemPair.Value as object[]);
                }   
            }

            //Take a snapshot of selected items so that a single selection changed event can be fired
            //after the transactions have been loaded.
            DropDownItem[] items = _dropDown.SelectedItems.ToArray();
            _oldSelectedItems = items;
        }

		/// <summary>
		/// No client objects are read, so this always reports 0.
		/// </summary>
		protected override int LoadClientObjects( object[] objects )
		{
			return 0;
        }

        protected override void LoadClientObjectsTransactionList()
        {
        }

        /// <summary>
        /// The base applies item transactions first, through FormatCollectionEvent, so the selected
        /// index read next already reflects the client's changes.
        /// </summary>
        protected override void LoadClientCollectionsTransactionList( object[] collections )
        {
            base.LoadClientCollectionsTransactionList( collections );

            // This relies on LoadClientPropsTransactionList having already set _currentIndex,
            // _currentValue and _skipEvents for this postback.
            _newIndex = _dropDown.SelectedItemIndex;

            //Skip if there is no data in client-state.
            if ( _skipEvents )
            {
                _skipEvents = false;
                return;
            }

            // A value change is queued only when property transactions produced a value that
            // differs from the earlier one, e.g. "A" then "B" queues args built from ("B", "A").
            if ( _newValue != null && ! _newValue.Equals( _currentValue ) )
            {
                DropDownValueChangedEventArgs args = new DropDownValueChangedEventArgs( _newValue, _currentValue );
                EventList.Add( new System.Web.UI.Pair( "ValueChanged", args ) );
            }

            // Index comparison applies only to single selection; multiple selection gets one event
            // in RaisePostDataChangedEvent, built from the snapshot.
            if ( ! _dropDown.EnableMultipleSelection && _newIndex != _currentIndex )
            {
                DropDownSelectionChangedEventArgs args = new DropDownSelectionChangedEventArgs( _newIndex, _currentIndex );
                EventList.Add( new System.Web.UI.Pair( "SelectionChanged", args ) );
            }
        }

        /// <summary>
        /// The before-state is captured before the base applies the list. A null or empty list
        /// skips the base load and marks the round as having no change events.
        /// </summary>
        protected override void LoadClientPropsTransactionList( Dictionary<string,object> list )
        {
            _currentValue = _dropDown.CurrentValue;
            _currentIndex = _dropDown.SelectedItemIndex;
            if ( list == null || list.Count == 0 )
            {
                _skipEvents = true;
                return;
            }

            base.LoadClientPropsTransactionList( list );
            _newValue = _dropDown.CurrentValue;
        }

        /// <summary>
        /// Only the CurrentValue position is unescaped, the reverse of the escaping in
        /// SaveClientProperties, e.g. "a%20b" becomes "a b".
        /// </summary>
        protected override void LoadPositionalProperty( int index, object value )
        {
            if ( index == (int)DropDownProps.CurrentValue && value != null )
                value = Uri.UnescapeDataString( value.ToString() );

            base.LoadPositionalProperty( index, value );
        }

        /// <summary>
        /// Expects the object array built by SaveViewState.
        /// </summary>
        protected override void LoadViewState( object savedState )
		{
            object[] stateData = ( object[] )savedState;
            base.LoadViewState( stateData[ 0 ] );
        }

		/// <summary>
		/// The client component is named after the control ID and created as the WebDropDown client
		/// type.
		/// </summary>
		protected internal override void PopulateScriptDescriptor( ScriptBehaviorDescriptor descriptor )
		{
			base.PopulateScriptDescriptor( descriptor );
			descriptor.Name = Control.ID;
			descriptor.Type = "Infragistics.Web.UI.WebDropDown";
		}



		/// <summary>
		/// Adds three script references after the base ones: the shared animation script, the
		/// shared drop-down script, and then the WebDropDown script named in DropDownAssemblyRef.
		/// </summary>
		protected override void RegisterScripts( System.Collections.Generic.List<System.Web.UI.ScriptReference> scriptReferences )
		{
            base.RegisterScripts( scriptReferences );
            scriptReferences.Add( ResolveScriptReference( "Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js" ) );
            scriptReferences.Add( ResolveScriptReference( "Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igDropDown.js" ) );
			scriptReferences.Add( ResolveScriptReference("Infragistics.Web.UI.ListControls.WebDropDown.js", "Infragistics.Web.UI.ListControls.WebDropDown.js_obf", "igWebDropDown.js"));
		}

        protected override int PropCount
        {
            get
            {
                return 51;
            }
        }

        /// <summary>
        /// Sets defaults for these flags after the base's: enabled, hoverable and selectable on,
        /// drag and drop off.
        /// </summary>
        protected override void EnsureFlags()
        {
            base.EnsureFlags();
            EnsureFlag(ClientUIFlags.Enabled, DefaultableBoolean.True);
            EnsureFlag(ClientUIFlags.Hoverable, DefaultableBoolean.True);
            EnsureFlag(ClientUIFlags.Draggable, DefaultableBoolean.False);
            EnsureFlag(ClientUIFlags.Droppable, DefaultableBoolean.False);
            EnsureFlag(ClientUIFlags.Selectable, DefaultableBoolean.True);
        }

        /// <summary>
        /// Post-data processing is deferred only when view state is disabled and the control has no
        /// items.
        /// </summary>
        protected override bool DeferLoadPostDataProcessing
        {
            get
            {
                if ( ! _dropDown.EnableViewState && _dropDown.Items.Count == 0 )
                    return true;
                
                return false;
            }
        }

        /// <summary>
        /// Walks EventList in order and dispatches each pair by its string key. Pairs with
        /// non-string keys, such as the int-keyed ones from FormatCollectionEvent, are skipped
        /// here.
        /// </summary>
        protected override void RaisePostDataChangedEvent()
        {
            //Raise postdata-changed events only once.
            if ( _raisePostDataChangedEventProccessed )
                return;

            _raisePostDataChangedEventProccessed = true;

            foreach ( System.Web.UI.Pair pair in EventList )
            {
                if ( !( pair.First is string ) )
                    continue;

                if ( ( string )pair.First == "itemsRequested" )
                {
                    // An item request resets paging to the first page before items are reloaded.
                    if (_dropDown.EnablePaging)
                        _dropDown.CurrentPage = 0;

                    // A registered handler takes over the request; without one, the built-in
                    // filter below rebuilds the items from the data view.
                    if ( _dropDown.DropDownEvents[ WebDropDown.ServerEvent_ItemsRequested ] != null )
                        _dropDown.OnItemsRequested( pair.Second as DropDownItemsRequestedEventArgs );
                    else
                    {
                        // Records the current text as the previous filter and builds a rule on the
                        // text field. It then removes the old rule's part from a DataView
                        // adapter's row filter, sets the new rule, and stores it for the next
                        // request.
                        _dropDown.PreviousFilterValue = _dropDown.CurrentValue;
                        string filterRule = _dropDown.GetFilterRuleString( _dropDown.TextField, null );
                        string oldFilterExpression = _dropDown.OldFilterExpression;
                        if ( _dropDown.IsGridEditor && !String.IsNullOrEmpty( _dropDown._dataSourceID ) )
                            _dropDown.SetDataSourceId( _dropDown._dataSourceID );
                        if ( !String.IsNullOrEmpty( oldFilterExpression ) && _dropDown.GetDataView().DataAdapter is Framework.Data.DataViewDataSourceAdapter )
                            ( ( Framework.Data.DataViewDataSourceAdapter )_dropDown.GetDataView().DataAdapter ).ClearPartOfRowFilter( oldFilterExpression );
                        _dropDown.GetDataView().OwnerDataSource.RowFilter = filterRule;
                        _dropDown.OldFilterExpression = filterRule;
                        // A non-empty rule limits rows to AutoFilterResultSize. An empty rule
                        // takes its limit from EmptyFilterBehavior: CompleteItemsList gives 0,
                        // EmptyItemsList gives 1, LimitToAutoFilterResultSize gives
                        // AutoFilterResultSize, and any other value gives 0.
                        if ( filterRule != String.Empty )
                            _dropDown.GetDataView().OwnerDataSource.MaximumRows = _dropDown.AutoFilterResultSize;
                        else
                        {
                            switch ( _dropDown.EmptyFilterBehavior )
                            {
                                case EmptyFilterBehavior.CompleteItemsList:
                                    {
                                        _dropDown.GetDataView().OwnerDataSource.MaximumRows = 0;
                                        break;
                                    }
                                case EmptyFilterBehavior.EmptyItemsList:
                                    {
                                        _dropDown.GetDataView().OwnerDataSource.MaximumRows = 1;
                                        break;
                                    }
                                case EmptyFilterBehavior.LimitToAutoFilterResultSize:
                                    {
                                        _dropDown.GetDataView().OwnerDataSource.MaximumRows = _dropDown.AutoFilterResultSize;
                                        break;
                                    }
                                default:
                                    {
                                        _dropDown.GetDataView().OwnerDataSource.MaximumRows = 0;
                                        break;
                                    }

                            }
                        }
                        // Rebinds so the new filter and row limit produce the item list.
                        _dropDown.DataBind();
                    }
                    
                }
				else if ( ( string )pair.First == "added" )
				{
					// Added, removed, inserted, value and selection events are raised only when
					// the matching handler is registered.
					if ( _dropDown.DropDownEvents[WebDropDown.ServerEvent_ItemAdded] != null )
						_dropDown.OnItemAdded(pair.Second as DropDownItemAddedEventArgs);
				}
				else if ((string)pair.First == "removed")
				{
					if (_dropDown.DropDownEvents[WebDropDown.ServerEvent_ItemRemoved] != null)
						_dropDown.OnItemRemoved(pair.Second as DropDownItemRemovedEventArgs);
				}
				else if ((string)pair.First == "inserted")
				{
					if (_dropDown.DropDownEvents[WebDropDown.ServerEvent_ItemInserted] != null)
						_dropDown.OnItemInserted(pair.Second as DropDownItemInsertedEventArgs);
				}					
                else if ( ( string )pair.First == "ValueChanged" )
                {
                    if ( _dropDown.DropDownEvents[ WebDropDown.ServerEvent_ValueChanged ] != null )
                        _dropDown.OnValueChanged( pair.Second as DropDownValueChangedEventArgs );
                }
                else if ( ( string )pair.First == "SelectionChanged" )
                {
                    if ( _dropDown.DropDownEvents[ WebDropDown.ServerEvent_SelectionChanged ] != null )
                        _dropDown.OnSelectionChanged( pair.Second as DropDownSelectionChangedEventArgs );
                }
            }

            //A single selection change event is fired if multiple-selection property is set to true.
            bool shouldFireMultipleSelect = _dropDown.ShouldFireMultipleSelect;
            // Multiple selection fires one combined event only when a snapshot exists and the
            // control's ShouldFireMultipleSelect is set. The args carry the current and snapshot
            // arrays.
            if ( _dropDown.EnableMultipleSelection && _oldSelectedItems != null )
            {
                if ( shouldFireMultipleSelect )
                {
                    _dropDown.SelectedItems.ToArray();
                    DropDownSelectionChangedEventArgs e = new DropDownSelectionChangedEventArgs( _dropDown.SelectedItems.ToArray(), _oldSelectedItems );
                    _dropDown.OnSelectionChanged( e );
                }

                _oldSelectedItems = null;
            }
            // The flag is cleared in every case so it cannot carry into a later round.
            _dropDown.ShouldFireMultipleSelect = false;
        }

        /// <summary>
        /// A change at property index 0 whose int value has the Selected flag queues an int-keyed
        /// item event and returns true, so ListBot still applies the property. Every other change
        /// is left to the base.
        /// </summary>
        protected override bool FormatCollectionEvent( ListItem item, int propIndex, object value )
        {
            if ( propIndex == 0 && Framework.StateBot.CheckBoolFlag( ( int )value, ClientUIFlags.Selected ) )
            {
                DropDownItemEventArgs e = new DropDownItemEventArgs( ( DropDownItem )item );
                EventList.Add( new System.Web.UI.Pair( propIndex, e ) );
                return true;
            }
            return base.FormatCollectionEvent( item, propIndex, value );
        }

        /// <summary>
        /// Lists the style role names with their settings for the WebDropDown style set, which uses
        /// the ig_dropDown.css stylesheet and the igdd_ class prefix.
        /// </summary>
        protected override Framework.AppStyling.AppStyleInfo AppStyleInfo()
        {
            Framework.AppStyling.RoleInfo[] rules = new Framework.AppStyling.RoleInfo[] {
				new Framework.AppStyling.RoleInfo("Control", 0, null, 0 ),
				new Framework.AppStyling.RoleInfo("ControlDisabled", 8, null, 0 ),
				new Framework.AppStyling.RoleInfo("ControlHover", 6, null, 0),
				new Framework.AppStyling.RoleInfo("ControlFocus", -1, null, 0),
				new Framework.AppStyling.RoleInfo("ControlArea", -1, null, 0),	
				new Framework.AppStyling.RoleInfo("ValueDisplay", -1, null, 0),
				new Framework.AppStyling.RoleInfo("ValueDisplayHover", 6, null, 0),
				new Framework.AppStyling.RoleInfo("ValueDisplayFocus", -1, null, 0),
				new Framework.AppStyling.RoleInfo("ValueDisplayDisabled", 8, null, 0),
				new Framework.AppStyling.RoleInfo("ValueDisplayReadOnly", -1, null, 0),				
				
				new Framework.AppStyling.RoleInfo("DropDownList", -1, null, 0),
				new Framework.AppStyling.RoleInfo("DropDownListHover", 6, null, 0),
				new Framework.AppStyling.RoleInfo("DropDownListReadOnly", -1, null, 0),
				new Framework.AppStyling.RoleInfo("DropDownListContainer", -1, null, 0),
				new Framework.AppStyling.RoleInfo("DropDownListContainerHover", -1, null, 0),	
				
				new Framework.AppStyling.RoleInfo("DropDownButton", -1, null, 0 ),
				new Framework.AppStyling.RoleInfo("DropDownButtonHover", 3, null, 0 ),
				
				new Framework.AppStyling.RoleInfo("ListItem", -1, null, 0 ),
				new Framework.AppStyling.RoleInfo("ListItemActive", -1, null, 0 ),
				new Framework.AppStyling.RoleInfo("ListItemHover", -1, null, 0 ),
				new Framework.AppStyling.RoleInfo("ListItemSelected", -1, null, 0 ),
				new Framework.AppStyling.RoleInfo("ListItemDisabled", -1, null, 0 ),
				
				new Framework.AppStyling.RoleInfo("Pager", -1, null, 0),
				new Framework.AppStyling.RoleInfo("LoadingItemsMessage", -1, null, 0),
				new Framework.AppStyling.RoleInfo("PageCurrent", -1, null, 0 ),
				new Framework.AppStyling.RoleInfo("PageLink", -1, null, 0 ),
                new Framework.AppStyling.RoleInfo("NullText", -1, null, 0)
			};

            return new Framework.AppStyling.AppStyleInfo( "WebDropDown", "ig_dropDown.css", "igdd_", rules );
        }

        /// <summary>
        /// No AJAX indicator is used when loading-message text or a loading-message template is
        /// set.
        /// </summary>
        protected override bool SupportsAjaxIndicator 
        {
            get
            {
                if ( _dropDown.LoadingItemsMessageText != null || _dropDown.LoadingItemsMessageTemplate != null )
                    return false;

                return true;
            }
        }
	}	
}
