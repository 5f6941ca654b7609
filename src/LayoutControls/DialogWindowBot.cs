using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Handles the client side of WebDialogWindow. It registers the scripts, writes the client-only
	/// properties, reads the state sent back by the browser, and turns changes into server Move,
	/// Resize and State events.
	/// </summary>
	internal class DialogWindowBot : RunBot
	{

		#region Constructor

		public DialogWindowBot( IControlMain iControlMain ) : base( iControlMain )
		{
			// Stays null if the owner is not a WebDialogWindow. Every later member reads
			// _dialogWindow without a check, so the owner is expected to be one.
			_dialogWindow = iControlMain as WebDialogWindow;
		}

		#endregion //Constructor

		#region Base class overrides


		#region Script Descriptor Related

		#region PopulateScriptDescriptor
		protected internal override void PopulateScriptDescriptor( ScriptBehaviorDescriptor descriptor )
		{
			base.PopulateScriptDescriptor( descriptor );

			// since the html id is populated at design-time we don't want to overwrite it
			descriptor.Name = this.Control.ID;
			// Must match the client-side type name defined in the registered dialog window script.
			descriptor.Type = "Infragistics.Web.UI.WebDialogWindow";
		} 
		#endregion //PopulateScriptDescriptor

		#region RegisterScripts

		protected override void RegisterScripts( List<ScriptReference> scriptReferences )
		{
			// The shared pane and resize scripts are added ahead of the dialog window script,
			// which is listed last.
			scriptReferences.Add( this.ResolveScriptReference( "Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igLayoutPane.js" ) );
			scriptReferences.Add( this.ResolveScriptReference( "Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igResizeBehavior.js" ) );
			scriptReferences.Add( this.ResolveScriptReference( "Infragistics.Web.UI.LayoutControls.WebDialogWindow.js", "Infragistics.Web.UI.LayoutControls.WebDialogWindow.js_obf", "igDialogWindow.js" ) );
		}

		#endregion //RegisterScripts

		#region AppStyleInfo

		protected override Framework.AppStyling.AppStyleInfo AppStyleInfo()
		{
			Framework.AppStyling.RoleInfo[] roles;
			// The order of these roles is kept as it stands. The HeaderArea role is the only one
			// given 9 in the second argument; every role after it uses -1.
			roles = new Framework.AppStyling.RoleInfo[]{
				new Framework.AppStyling.RoleInfo("Control", 0, null, 0),	
				new Framework.AppStyling.RoleInfo("HeaderArea", 9, null, 0),
				new Framework.AppStyling.RoleInfo("BodyContent", -1, null, 0),
				new Framework.AppStyling.RoleInfo("HeaderButton", -1, null, 0),
				new Framework.AppStyling.RoleInfo("HeaderButtonArea", -1, null, 0),
				new Framework.AppStyling.RoleInfo("HeaderImage", -1, null, 0),
				new Framework.AppStyling.RoleInfo("HeaderCaption", -1, null, 0),
				new Framework.AppStyling.RoleInfo("ModalBackground", -1, null, 0),
				new Framework.AppStyling.RoleInfo("ResizingHandle", -1, null, 0),
				new Framework.AppStyling.RoleInfo("HeaderCornerLeft", -1, null, 0),
				new Framework.AppStyling.RoleInfo("HeaderContent", -1, null, 0),
				new Framework.AppStyling.RoleInfo("HeaderCornerRight", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyEdgeLeft", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyEdgeRight", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyCornerBottomLeft", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyContentArea", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyCornerBottomRight", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyEdgeBottom", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyCornerTopLeft", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyEdgeTop", -1, null, 0),
				new Framework.AppStyling.RoleInfo("BodyCornerTopRight", -1, null, 0),
			};
			
			// The "igdw_" prefix matches the default resizer image name "igdw_ResizingHandle.gif"
			// used in SaveClientProperties.
			return new Framework.AppStyling.AppStyleInfo( "WebDialogWindow", "ig_dialogwindow.css", "igdw_", roles );
		}

		#endregion // AppStyleInfo

		#endregion //Script Descriptor Related

		#region Resource Url Related

		#region method: ResolveUrlOfImage
		/// <summary>
		/// Returns the resolved url for an image depending on several flags such as if the returned url is to be used in script or app styling is enabled
		/// </summary>
		/// <param name="url">The url of the image to resolve</param>
		/// <returns></returns>
		private string ResolveUrlOfImage( string url )
		{
			return StyleBot.ResolveImageUrl( url, true );
		}

		#endregion //method: ResolveUrlOfImage

		/// <summary>
		/// App-styled images are used when app styling is enabled or compatibility mode is on.
		/// </summary>
		private bool IsAppStyling { get { return this.StyleBot.EnableAppStylingResolved || this.StyleBot.CompatibilityMode; } }

		#endregion // Resource Url Related

		#region RaisePostDataChangedEvent

		protected override void RaisePostDataChangedEvent()
		{
            // Events are raised in the order they were queued. A State event queued by
            // LoadAdditionalClientState comes before the Resize or Move events queued later from
            // the transaction list.
            foreach (Pair clientEvent in this.EventList)
            {
                // Tags that match none of these cases are ignored. The tags must match the strings
                // used when events are added to EventList.
                switch (clientEvent.First as string)
                {
                    case "Move":
                        _dialogWindow.OnMoved(clientEvent.Second as DialogWindowMovedEventArgs);
                        break;
                    case "Resize":
                        _dialogWindow.OnResized(clientEvent.Second as DialogWindowResizedEventArgs);
                        break;
                    case "State":
                        _dialogWindow.OnStateChanged( clientEvent.Second as DialogWindowStateChangedEventArgs );
                        break;
                }
            }
		}

		#endregion //RaisePostDataChangedEvent

		#region SaveClientObjects

		/// <summary>
		/// The header comes first and the content pane second. LoadClientObjects reads them back by
		/// the same index, 0 and 1.
		/// </summary>
		protected override void SaveClientObjects( System.Collections.ArrayList propertyObjectList )
		{
			base.SaveClientObjects( propertyObjectList );

			// make the header load/save its client properties
			propertyObjectList.Add( _dialogWindow.Header );

			// make the content pane load/save its client properties
			propertyObjectList.Add( this._dialogWindow.ContentPane );
		}

		#endregion //SaveClientObjects

		#region LoadClientObjects

		/// <summary>
		/// Always returns 2, the number of client objects this control owns, even when the array is
		/// missing or short.
		/// </summary>
		protected override int LoadClientObjects( object[] objects )
		{
			// since the header can change the width/height of the root element it's rendered in we
			// want to make sure that when that happens we'll go in and set the width/height ourselves.
			this._dialogWindow.fixWidthHeight = true;

			// Missing or short client data leaves the header and pane unloaded. The width and
			// height fix is still turned on above.
			if ( objects == null || objects.Length < 2 )
				return 2;

			( (IClientState)_dialogWindow.Header ).LoadClientState( objects[ 0 ] as object[] );
			( (IClientState)_dialogWindow.ContentPane ).LoadClientState( objects[ 1 ] as object[] );

			return 2;
		}

		#endregion //LoadClientObjects

		#region LoadClientObjectsTransactionList

		protected override void LoadClientObjectsTransactionList()
		{
			// we need to make sure that the client state objects contain a transaction list so they get loaded
			// correctly for each AJAX request (if appropriate)
			( (IClientState)_dialogWindow.Header ).LoadTransationList( false );

			( (IClientState)_dialogWindow.ContentPane ).LoadTransationList( false );
		}

		#endregion //LoadClientObjectsTransactionList

		#region LoadClientPropsTransactionList

		protected override void LoadClientPropsTransactionList( Dictionary<string, object> list )
		{
			// With no transactions nothing changed, so no Resize or Move event is queued.
			if ( list == null || list.Count == 0 )
				return;

			// Since we will be raising client side events capture the original values before we call the base class implementation
			// that loads the properties from the transaction list.
			Unit ouTop = this._dialogWindow.Top;
			// Left and Top are captured before the base load, which may overwrite them. The Move
			// event needs the old position.
			Unit ouLeft = this._dialogWindow.Left;
			Unit ouHeight = this._dialogWindow.HeightOfControl;
			Unit ouWidth = this._dialogWindow.WidthOfControl;
			Unit euTop;
			Unit euLeft;


			// call the base class implementation to load the properties from the transaction list
			base.LoadClientPropsTransactionList( list );



			// Set again here because the load below reassigns Width and Height, which the fix
			// depends on.
			this._dialogWindow.fixWidthHeight = true;
			Unit newWidth = this._dialogWindow.Width;
			Unit newHeight = this._dialogWindow.Height;

			// when not explicitly set the width/height come from the root element. If we couldn't find the root
			// element earlier, then we need to read the current values from the control and fix them for the
			// overall control appearance.

			if (newHeight.IsEmpty)
				newHeight = this._dialogWindow.HeightOfControl;

            // The height is written both to the property and to the inline style, so the rendered
            // element matches the loaded value.
            this._dialogWindow.Height = newHeight;
			// Invariant culture keeps the decimal point as "." under any server culture, for
			// example "150.5px".
			this._dialogWindow.Attributes.CssStyle[HtmlTextWriterStyle.Height] = newHeight.ToString( System.Globalization.CultureInfo.InvariantCulture );

			if (newWidth.IsEmpty)
				newWidth = this._dialogWindow.WidthOfControl;

            this._dialogWindow.Width = newWidth;
			this._dialogWindow.Attributes.CssStyle[HtmlTextWriterStyle.Width] = newWidth.ToString( System.Globalization.CultureInfo.InvariantCulture );

			
			// capture the new values that were loaded from the transaction list.
			euTop = this._dialogWindow.Top;
			// Read after the base load, so these hold the new position from the client.
			euLeft = this._dialogWindow.Left;

			// Raise client side events as needed
			if ( !newWidth.Equals( ouWidth ) || !newHeight.Equals( ouHeight ) )
				this.EventList.Add( new Pair( "Resize", new DialogWindowResizedEventArgs( ouWidth, ouHeight, newWidth, newHeight ) ) );

			// Only one Move is queued per request. If LoadAdditionalClientState already queued
			// one, a second is not added here.
			if ( !_movedEvtRaised && 
				( !euTop.Equals( ouTop ) || !euLeft.Equals( ouLeft ) ) )
			{
				_movedEvtRaised = true;
				this.EventList.Add( new Pair( "Move", new DialogWindowMovedEventArgs( ouLeft, ouTop, euLeft, euTop ) ) );
			}

		}

		#endregion //LoadClientPropsTransactionList

		#region SaveClientProperties

		/// <summary>
		/// Implements SaveClientProperties
		/// </summary>
		protected override void SaveClientProperties()
		{
			#region Options

			// set the enabled property from the WebControl 'Enabled' property - which can't be tagged as persistable (due to set visibility issues)
			if ( !_dialogWindow.Enabled )
			{
				// Enabled is pushed to the client on every save from the WebControl property,
				// because it cannot be marked persistable.
				SetValue(ClientUIFlags.Enabled, DefaultableBoolean.False);
			}
			else
			{
				SetValue(ClientUIFlags.Enabled, DefaultableBoolean.True);
			}

			#endregion

			#region ClientOnly

			#region buts

			DialogWindowHeader header = _dialogWindow.Header;

			// A hidden header sends no button script, so "buts" is left out.
			string buttonsScript = header.Visible==true ? header.GetButtonScript( ) : string.Empty;
			if ( buttonsScript.Length > 0 )
				WriteClientOnlyProperty( "buts", buttonsScript);

			#endregion // buts

			#region rp

			// Resizer settings go to the client only when both the resizer and the whole control
			// are enabled.
			Resizer resizer = _dialogWindow.Resizer;
			if ( resizer.Enabled && _dialogWindow.Enabled )
			{
				StringBuilder sb = new StringBuilder( );

				// only render css and image when enabled

				// cssClass
				string cssClass = StyleBot.GetCssClassAttribute( resizer.CssClass,(int)DialogWindowRoles.ResizingHandle );
				if ( cssClass.Length > 0 )
				{
					if ( sb.Length > 0 ) sb.Append( '|' );
                    // The format is id|value pairs joined by "|". A pipe inside a value is written
                    // as "&pipe;" so it does not split the list. For example, a class "a|b"
                    // becomes "0|a&pipe;b".
                    sb.Append( "0|").Append(cssClass.Replace("|", "&pipe;"));
				}

				// imageUrl
				string imageUrl = resizer.ImageUrl;
				// With app styling, a missing image falls back to the default handle image.
				if ( imageUrl.Length == 0 && this.IsAppStyling )
					imageUrl = "igdw_ResizingHandle.gif";

				// Only URLs longer than one character are sent. A single-character URL is skipped.
				if ( imageUrl.Length > 1 )
				{
					imageUrl = ResolveUrlOfImage( imageUrl );

					// Each pair after the first is preceded by a separator. This check repeats
					// before every pair.
					if ( sb.Length > 0 ) sb.Append( '|' );
                    sb.Append("1|").Append(imageUrl.Replace("|", "&pipe;"));
				}

				// minWidth
				if ( resizer.MinWidth > 0 )
				{
					if ( sb.Length > 0 ) sb.Append( '|' );
					// Only positive limits are written. Zero or negative means the limit is not
					// sent.
					sb.Append("3|").Append( resizer.MinWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) );
				}

				// minHeight
				if ( resizer.MinHeight > 0 )
				{
					if ( sb.Length > 0 ) sb.Append( '|' );
					sb.Append("4|").Append( resizer.MinHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) );
				}

				// maxWidth
				if ( resizer.MaxWidth > 0 )
				{
					if ( sb.Length > 0 ) sb.Append( '|' );
					sb.Append("5|").Append( resizer.MaxWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) );
				}

				// maxHeight
				if ( resizer.MaxHeight > 0 )
				{
					if ( sb.Length > 0 ) sb.Append( '|' );
					sb.Append("6|").Append( resizer.MaxHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) );
				}

				string toolTip = resizer.GetToolTip( );
				if ( toolTip.Length > 0 )
				{
					if ( sb.Length > 0 ) sb.Append( '|' );
					sb.Append( "12|" ).Append( toolTip.Replace( "|", "&pipe;" ) );
				}

				// The client is never sent an empty "rp" value. A minWidth of 0 is sent in its
				// place, as "3|0".
				if ( sb.Length == 0 )
					sb.Append( "3|0" );	//minWidth (dummy)

				this.WriteClientOnlyProperty("rp",sb.ToString());
			}

			#endregion // rp

			#region mh

			// "mh" is sent only when ModalTabIndices is false.
			if (_dialogWindow.ModalTabIndices == false )
				WriteClientOnlyProperty("mh", "1");

			#endregion // mh

			#region ub

			if (_dialogWindow.UseBodyAsParent == true )
			{
				Control control = (Control)_dialogWindow;
				// Walks up the parent chain looking for an UpdatePanel. The walk stops at the
				// first one found.
				while((control = control.Parent) != null)
				{
					if(control is System.Web.UI.UpdatePanel)
					{
						break;
					}
				}

				// "ub" is sent only when no UpdatePanel is an ancestor. Inside an UpdatePanel the
				// window keeps its own parent even if UseBodyAsParent is set.
				if(control == null)
					WriteClientOnlyProperty("ub", "1");
				
			}

			#endregion // ub

			#region mbc

			// Written on every save, even when the resolved class is empty.
			WriteClientOnlyProperty( "mbc", this.StyleBot.GetCssClassAttribute( this._dialogWindow.ModalBackgroundCssClass,(int)DialogWindowRoles.ModalBackground ) );
			#endregion // mbc

			#endregion // ClientOnly

			// call the base class' save properties method
			base.SaveClientProperties( );
		}

		#endregion //SaveClientProperties

		#region PropCount

		protected override int PropCount
		{
			get
			{
				// The number of client properties this bot exchanges. It must stay in step with
				// the property layout the base class and the client script use.
				return 12;
			}
		}

		#endregion //PropCount

		#endregion //Base class overrides

		#region Methods

		#region LoadAdditionalClientState

		/// <summary>
		/// Load additional client state values. This API is invoked before any additional data from the AdditionalClientState method that isn't part of the client state data
		/// </summary>
		/// <remarks>
		/// This was specifically made for the dialog window - where we need to load the WindowState, Top and Left properties beforehand.
		/// </remarks>
		/// <param name="state"></param>
		protected override void LoadAdditionalClientState( object state )
		{
			// Anything other than a string is ignored, and the window state is left as it was.
			if ( !(state is string) )
				return;

			string[] values = ( (string)state ).Split( ',' );
			
			// At least seven comma-separated fields are needed, because field 6 is read below. For
			// example "2,0,10px,20px,x,x,1" gives new state 2 and old state 0, with the change
			// flag at index 6.
			if ( values.Length < 7 )
				return;

			// Load WindowState; the last state stays the one that the client posted with the change
			object last = this.GetValue( 11, (object)DialogWindowState.Normal );
			DialogWindowState ws = this._dialogWindow.WindowState = (DialogWindowState)int.Parse( values[ 0 ] );
			this.SetValue( 11, last );

			// Load Top and Left since we will fire these events during transaction list handling if necessary
			if ( values.Length > 6 )
			{
				// handle the state changing
				if ( values[ 6 ].Equals( "1" ) )
				{
					// Field 6 equal to "1" means the state changed: the old state is in field 1
					// and the new state in field 0. A non-numeric field makes int.Parse throw.
					DialogWindowState os = (DialogWindowState)int.Parse( values[ 1 ] );
					this.EventList.Add( new Pair( "State", new DialogWindowStateChangedEventArgs( os, ws ) ) );
				}
				else
				// handle the moving
				if ( !_movedEvtRaised && values[ 6 ].Equals( "2" ) )
				{
					// Field 6 equal to "2" means a move. Left is in field 2 and Top in field 3.
					// The flag is set so the transaction-list pass does not queue a second Move.
					_movedEvtRaised = true;
					Unit ouTop = this._dialogWindow.Top;
					Unit ouLeft = this._dialogWindow.Left;

                    Unit euTop;
                    Unit euLeft;
                    // Top and Left are assigned before the transaction list loads. The old values
                    // are read first so the event holds both positions.
                    euTop = this._dialogWindow.Top = Unit.Parse(values[3]);
                    euLeft = this._dialogWindow.Left = Unit.Parse(values[2]);


					this.EventList.Add( new Pair( "Move", new DialogWindowMovedEventArgs( ouLeft, ouTop, euLeft, euTop ) ) );

				}

			}
		}

		#endregion //LoadAdditionalClientState

		#endregion //Methods

		#region Private Members

		WebDialogWindow _dialogWindow;
		bool _movedEvtRaised;

		#endregion //Private Members
	}
}
