/*
 * Renders a dialog window as nested HTML: DialogWindowRenderer writes an outer div, then
 * RenderHeader and RenderBody give CSS classes to the header and the content pane before each one
 * renders itself. Class names come from DialogWindowRoundedCorners and are resolved through the
 * StyleBot with an app-styling role index. The header and the pane keep these classes in fields
 * that their own RenderContents methods read, so the setter calls must come before RenderControl.
 * Every table cell gets a marker attribute through RunBot. At design time the code estimates
 * heights and numbers designer regions, and a hidden or design-time-minimized window is written as
 * just its ID.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;






namespace Infragistics.Web.UI.LayoutControls
{
	#region DialogWindowContentPane Class
	/// <summary>
	/// Encapsulates the content pane within <see cref="WebDialogWindow"/> including optional rounded corners.
	/// </summary>
	public class DialogWindowContentPane : ContentPane
	{
		#region Member Variables

		/// <summary>
		/// App-styling role index for the inner content div. It stays -1 until SetDefaultCss runs,
		/// and GetCssClassAttribute treats any negative index as a request to return the CssClass
		/// unchanged.
		/// </summary>
		private int _css = -1;
		/// <summary>
		/// Marker values written under the "mkr" attribute, one for each cell of the two-row table
		/// and one for the inner body div. They are passed unchanged to RunBot.AddXAttribute.
		/// </summary>
		private const string ClientMarkerRoundedLeftTop     = "10";
		private const string ClientMarkerRoundedCenterTop   = "11";
		private const string ClientMarkerRoundedRightTop    = "12";
		private const string ClientMarkerRoundedLeftBottom  = "13";
		private const string ClientMarkerRoundedCenterBottom= "14";
		private const string ClientMarkerRoundedRightBottom = "15";
		private const string ClientMarkerRoundedBody        = "16";
		/// <summary>
		/// The six corner and edge classes are assigned by RoundedCorners, which
		/// DialogWindowRenderer.RenderBody calls before the pane renders. Until that call they are
		/// null.
		/// </summary>
		private string _roundedLeftCssClass;
		private string _roundedRightCssClass;
		private string _roundedCenterCssClass;
		private string _roundedBottomLeftCssClass;
		private string _roundedBottomRightCssClass;
		private string _roundedBottomCssClass;
		/// <summary>
		/// Height for the center cell at design time. Every AddAttributesToRender call resets it to
		/// "99%" and narrows it to a pixel estimate when the window height allows.
		/// </summary>
		private string _designHeight;

		#endregion //Member Variables

		#region Methods

		#region Internal

		/// <summary>
		/// Stores the role index used for the inner div's class. DialogWindowRenderer.RenderBody
		/// passes the BodyContent role on every render.
		/// </summary>
		internal void SetDefaultCss( int css )
		{
			this._css = css;
		}

		/// <summary>
		/// Expects classes already resolved through the style lookup. The order is left, center and
		/// right for the first row, then bottom-left, bottom and bottom-right for the second.
		/// </summary>
		internal void RoundedCorners( string leftCss, string centerCss, string rightCss, string bottomLeftCss, string bottomCss, string bottomRightCss )
		{
			this._roundedLeftCssClass		= leftCss;
			this._roundedCenterCssClass		= centerCss;
			this._roundedRightCssClass		= rightCss;
			this._roundedBottomLeftCssClass	= bottomLeftCss;
			this._roundedBottomCssClass		= bottomCss;
			this._roundedBottomRightCssClass= bottomRightCss;
		}

		#endregion //Internal

		#region Overrides

      /// <summary>
		/// Adds attributes to the HTML of the render output.
		/// </summary>
		/// <param name="writer">A string writer used to generate HTML output on the server; sent to the browser.</param>
		protected override void AddAttributesToRender( HtmlTextWriter writer )
		{
			// Make 99% as the default height.
			//
			this._designHeight = "99%";

			// Take relevant paddings and borders into account when setting the height.
			//
			if ( this.DesignMode )
			{
				// At design time the outer element gets a pixel height: the window's pixel height
				// minus an allowance for header, padding and border. It stays "85%" when the
				// window height is not in pixels or the estimate is too small.
				string height = "85%";
				
				Unit h = this.ControlMain.Height;
				if ( h.Type.Equals( UnitType.Pixel ) )
				{
					// Worked example: a 300px window with a visible 24px header gives 300 - (24 +
					// 8) = 268, so the outer height is "268px" and the center cell gets "258px".
					// If the header height is empty or not in pixels, 32 is subtracted instead.
					// With no visible header, only 12 is subtracted.
					int sizeEstimate = (int)h.Value;
					WebDialogWindow dw = this.ControlMain as WebDialogWindow;
					if ( null != dw && dw.Header.Visible )
					{
						Unit headerHeight = dw.Header.Height;
						// Values added below are the padding in the header + in part of the padding in the content
						// pane + border.
						// 
						sizeEstimate -= ! headerHeight.IsEmpty && headerHeight.Type.Equals( UnitType.Pixel ) ? (int)dw.Header.Height.Value + 8 : 32;
					}
					else
					{
						// Value added below is the part of the padding in the content
						// pane + border.
						//
						sizeEstimate -= 12;
					}

					// An estimate of 2 or less keeps "85%". An estimate from 3 to 15 sets the
					// outer pixel height but leaves the inner height at "99%".
					if ( sizeEstimate > 2 )
					{
						height = string.Format( CultureInfo.InvariantCulture, "{0}px", sizeEstimate );

						// Make an estimate of the inner height as well and assign that to the inner div.
						// Make the inner height 10px less than the value calculated above.
						//
						if ( sizeEstimate > 15 )
						{
							this._designHeight = string.Format( CultureInfo.InvariantCulture, "{0}px", sizeEstimate - 10 );
						}
					}
				}

				if ( ! string.IsNullOrEmpty( height ) )
					writer.AddStyleAttribute( HtmlTextWriterStyle.Height, height );
			}
			else
			{
				// At run time the outer element gets only the "obj" attribute with value "body".
				// This override never calls the base version; the base attributes are added to the
				// inner div in RenderContents instead.
				AddXAttribute( writer, "obj", "body");
			}
		}

		/// <summary>
		/// Renders the contents of the object.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <remarks>
		/// Do not call this method directly instead call <see cref="ClientObjectBase.RenderContainer"/>.
		/// </remarks>
		protected override void RenderContents( HtmlTextWriter writer )
		{
			#region Rounded Corners

			// The content is a two-row, three-column table. The top row holds the left edge, the
			// center body cell and the right edge; the bottom row holds the three bottom corner
			// and edge cells. Zero padding and spacing let the cells meet.
			writer.AddAttribute( HtmlTextWriterAttribute.Cellpadding,"0" );
			writer.AddAttribute( HtmlTextWriterAttribute.Cellspacing,"0" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "100%" );
			writer.AddStyleAttribute("table-layout", "fixed");
			writer.RenderBeginTag( HtmlTextWriterTag.Table );
			writer.RenderBeginTag( HtmlTextWriterTag.Tr );

			bool inDesignMode = this.DesignMode;

			// Each corner or edge cell holds a non-breaking space. Its marker and class must be
			// added before RenderBeginTag, because HtmlTextWriter applies pending attributes to
			// the next tag it opens.
			AddXAttribute( writer, "mkr", ClientMarkerRoundedLeftTop );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, _roundedLeftCssClass );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag();

			AddXAttribute( writer, "mkr", ClientMarkerRoundedCenterTop );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, _roundedCenterCssClass);
			// Only at design time is the center cell sized explicitly, using the value computed in
			// AddAttributesToRender.
			if ( inDesignMode )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Height, this._designHeight );
			}
			writer.RenderBeginTag( HtmlTextWriterTag.Td );

			// The inner div receives the pane's class (resolved with the role index from
			// SetDefaultCss), the base class's attributes, the body marker and a 100% width and
			// height.
			this.AddCssClassAttribute( writer, this.CssClass, _css );
			base.AddAttributesToRender( writer );

			AddXAttribute( writer, "mkr", ClientMarkerRoundedBody );
			writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "100%" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.Height, "100%" );
			bool isUrlOnly = true;
			if ( inDesignMode )
			{
				// Counts the header buttons that DialogWindowHeader turns into designer regions
				// (minimize and close), so the body div takes the next index. With both buttons
				// visible, the header uses 0 and 1 and the body gets 2.
				int count = 0;
				WebDialogWindow dw = (WebDialogWindow)this.ControlMain;
				if ( dw.Header.MinimizeBox.Visible ) count++;
				if ( dw.Header.CloseBox.Visible ) count++;

				// When HasContentOrUserUrl returns NotSet, the div becomes a designer region and
				// the pane's children render into it. Otherwise RenderDesignUrl is called and the
				// children are not rendered. Outside design mode isUrlOnly stays true, so the
				// children always render.
				isUrlOnly = HasContentOrUserUrl() == DefaultableBoolean.NotSet;
				if ( isUrlOnly )
				{
					// Make it on one line, so design time indicator div shows a horizontal line.
					writer.AddAttribute( DesignerRegion.DesignerRegionAttributeName, count.ToString() );
				}
				else
				{
					this.RenderDesignUrl(writer);
				}
			}
			writer.RenderBeginTag( HtmlTextWriterTag.Div );

			if ( isUrlOnly )
			{
				// Base.Base.RenderContents
				base.RenderContents(writer);
			}
			
			// Closes the inner div; the next end tag closes the center cell.
			writer.RenderEndTag();

			writer.RenderEndTag();//end of the center body td

			AddXAttribute( writer, "mkr", ClientMarkerRoundedRightTop );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, _roundedRightCssClass );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag();

			writer.RenderEndTag(); //end of the first row


			// The second row contains only the three bottom placeholder cells, each with its own
			// class and marker.
			writer.RenderBeginTag( HtmlTextWriterTag.Tr );

			AddXAttribute( writer, "mkr", ClientMarkerRoundedLeftBottom );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, _roundedBottomLeftCssClass);
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag();

			AddXAttribute( writer, "mkr", ClientMarkerRoundedCenterBottom );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, _roundedBottomCssClass);
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag();

			AddXAttribute( writer, "mkr", ClientMarkerRoundedRightBottom );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, _roundedBottomRightCssClass);
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag();

			// These two end tags close the second row and then the table opened at the start, so
			// every begin tag in this method is matched.
			writer.RenderEndTag();//end of the row
			writer.RenderEndTag(); //end of the table
			#endregion Rounded Corners

		}
		#endregion //Overrides

		#region Private

		/// <summary>
		/// Returns null when the main control does not implement IControlMain. In that case the
		/// marker helper writes nothing and the style lookup returns classes unchanged.
		/// </summary>
		private RunBot RunBot
		{
			get { return null != this.ControlMain as IControlMain ? ((IControlMain)this.ControlMain).RunBot : null; }
		}

		private StyleBot StyleBot
		{
			get
			{
				RunBot bot = this.RunBot;
				return bot != null ? bot.StyleBot : null;
			}
		}

		/// <summary>
		/// With no RunBot reachable, no marker is added and the attributes pending for the next tag
		/// are left as they are.
		/// </summary>
		private void AddXAttribute(HtmlTextWriter writer, string attribute, string val)
		{
			RunBot bot = this.RunBot;
			if ( bot != null )
				bot.AddXAttribute( writer, attribute, val );
		}

		/// <summary>
		/// Adds a class attribute only when the resolved class is non-empty.
		/// </summary>
		private void AddCssClassAttribute( System.Web.UI.HtmlTextWriter writer, string cssClass, int appStylingIndex )
		{
			cssClass = GetCssClassAttribute( cssClass, appStylingIndex );

			if ( cssClass.Length > 0 )
				writer.AddAttribute( System.Web.UI.HtmlTextWriterAttribute.Class, cssClass );
		}

		/// <summary>
		/// A negative index (the -1 default) or a missing StyleBot returns the class unchanged.
		/// Otherwise the StyleBot builds the class for that role from the given class.
		/// </summary>
		private string GetCssClassAttribute( string cssClass, int appStylingIndex )
		{
			if ( appStylingIndex < 0 ) 
				return cssClass;

			StyleBot stBot = this.StyleBot;
			return null != stBot
				? stBot.GetCssClassAttribute( cssClass, appStylingIndex )
				: cssClass;
		}

		#endregion //Private

		#endregion //Methods

		#region Properties 

		#region Internal Properties

		/// <summary>
		/// This pane reports an empty string as its address.
		/// </summary>
		protected internal override string FullAddress
		{
			get
			{
                return string.Empty;
			}
		}

		#endregion //Internal Properties

		#endregion //Properties
	}
	#endregion //DialogWindowContentPane Class

	#region DialogWindowHeader Class
	/// <summary>
	/// Caption bar of the WebDialogWindow.
	/// </summary>
	public class DialogWindowHeader : LayoutHeader
	{
		#region Member Variables

		/// <summary>
		/// Value MinimizedWidth returns when nothing is stored. DialogWindowRenderer writes it as
		/// the pixel width of a minimized window.
		/// </summary>
		const int DefaultMinimizedWidth = 100;
		/// <summary>
		/// Marker values for the header's caption cell and its two corner cells.
		/// ClientMarkerModalBackground begins the string built by GetButtonScript.
		/// </summary>
		private const string	ClientMarkerContent = "7";
		private const string	ClientMarkerRoundedLeft = "8";
		private const string	ClientMarkerRoundedRight = "9";
		private const string	ClientMarkerModalBackground =	"7";
		/// <summary>
		/// Assigned by DialogWindowRenderer.RenderHeader before the header renders. A visible
		/// header gets the header classes; a hidden one gets the body's top corner and edge
		/// classes.
		/// </summary>
		private string _roundedLeftCssClass;
		private string _roundedRightCssClass;
		private string _roundedCenterCssClass;

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// Gets or sets the width of the <see cref="DialogWindowState.Minimized"/> <see cref="WebDialogWindow"/>.
		/// </summary>
		/// <remarks>
		///<para class="body">
		///The default value is 100.
		///</para>
		/// </remarks>
		[ DefaultValue( DefaultMinimizedWidth ) ]
		[ LocalizedDescription( "LD_DialogWindowHeader_P_MinimizedWidth" ) ]
		[ NotifyParentProperty( true ) ]
		public int MinimizedWidth
		{
			// Stored in property slot 3. Reading the slot before any value is set yields 100.
			set { this.SetValue( 3, value ); }
			get { return this.GetValue( 3, DefaultMinimizedWidth ); }
		}

		#endregion //Properties

		#region Base Class Overrides

		#region PropCount

		/// <summary>
		/// The total number of properties that can be set.
		/// </summary>
		/// <remarks>
		///<para class="note">
		///<b>Note:</b> This property should be overridden by ObjectBase derived classes to increment by the number of properties that it provides.
		///Example:
		///<code>
		///protected override int PropCount { return base.PropCount + 3; }
		///</code>
		///</para>
		/// </remarks>
		protected override int PropCount { get { return 4; } }

		#endregion // PropCount

		#endregion // Base Class Overrides

		#region Internal

		/// <summary>
		/// Expects classes already resolved through the style lookup, for the left, center and
		/// right cells of the single header row.
		/// </summary>
		internal void RoundedCorners( string leftCss, string centerCss, string rightCss )
		{
			this._roundedLeftCssClass	= leftCss;
			this._roundedCenterCssClass	= centerCss;
			this._roundedRightCssClass	= rightCss;
		}

		#endregion //Internal

		#region Overrides

		#region RenderContents

		/// <summary>
		/// Called when container is rendered.
		/// </summary>
		/// <param name="writer">Render output.</param>
		protected override void RenderContents( HtmlTextWriter writer )
		{
			// A visible header gets full height, fixed layout, and the caption and button cells. A
			// hidden header still renders a one-row table with left, center and right cells, using
			// the classes RenderHeader supplied.
			bool visible = this.Visible;
			writer.AddAttribute( HtmlTextWriterAttribute.Cellpadding,"0" );
			writer.AddAttribute( HtmlTextWriterAttribute.Cellspacing,"0" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.Width,"100%" );
			if ( visible )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Height,"100%" );
				writer.AddStyleAttribute("table-layout", "fixed");
			}
			writer.RenderBeginTag( HtmlTextWriterTag.Table );

			writer.RenderBeginTag( HtmlTextWriterTag.Tr );

			AddXAttribute(writer, "mkr", ClientMarkerRoundedLeft );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, _roundedLeftCssClass );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag();

			// The content marker is still pending when the next tag opens. It therefore lands on
			// the caption cell opened in RenderContentsVisible, or on the placeholder cell below.
			AddXAttribute( writer, "mkr", ClientMarkerContent );
			if ( visible )
				this.RenderContentsVisible(writer);
			else
			{
				writer.AddAttribute( HtmlTextWriterAttribute.Class, this._roundedCenterCssClass );
				writer.RenderBeginTag( HtmlTextWriterTag.Td );
				writer.Write( "&nbsp;" );
				writer.RenderEndTag();
			}

			AddXAttribute(writer, "mkr", ClientMarkerRoundedRight );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, _roundedRightCssClass );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag();

			// Closes the row, then the table.
			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		#region RenderContentsVisible

		private void RenderContentsVisible(System.Web.UI.HtmlTextWriter writer)
		{
			if ( HorizontalAlign.NotSet != this.CaptionAlignment )
			{
				// The enum name in lower case becomes the CSS value; for example,
				// HorizontalAlign.Center gives "center". NotSet adds no text-align.
				writer.AddStyleAttribute( HtmlTextWriterStyle.TextAlign, this.CaptionAlignment.ToString().ToLowerInvariant() );
			}
			writer.AddStyleAttribute( HtmlTextWriterStyle.WhiteSpace, "nowrap" );

			string img = this.ImageUrl;
			string captionText = this.CaptionText;

			writer.AddAttribute( HtmlTextWriterAttribute.Class,this._roundedCenterCssClass );
			writer.AddStyleAttribute( HtmlTextWriterStyle.Overflow,"hidden" );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );

			// An image not aligned right is written before the caption, and img is then set to a
			// single space, so the Length > 1 test after the caption fails and the image is not
			// written twice. A right-aligned image skips this block and is written after the
			// caption.
			if ( img.Length > 0 )
			{
				img = ResolveUrlOfImage( img );
				if (HorizontalAlign.Right != ImageAlignment)
				{
					this.WriteImage( writer, img );
					img = " ";
				}
			}

			// An empty caption writes no span. Otherwise the span gets its own marker, the caption
			// class resolved through _captionCss, and the text attributes.
			if ( captionText.Length > 0 )
			{
				AddXAttribute( writer, "mkr", "1" );
				this.AddCssClassAttribute( writer, CaptionTextCssClass, _captionCss );
				AddTextAttributes( writer, this );
				writer.RenderBeginTag( HtmlTextWriterTag.Span );
				writer.Write( captionText );
				writer.RenderEndTag();
			}
 
			if ( img.Length > 1 )
				this.WriteImage( writer, img );

			writer.RenderEndTag(); //display Td for Text and Image
			
			#region Render buttons

			// The button cell width is a sum of fixed allowances: 15px for close and 20px each for
			// minimize and maximize. All three give 55px and close alone gives 15px. With none
			// visible the method returns and the row has no button cell.
			int button_area_buttons_width		= this.CloseBox.Visible ? 15 : 0;
			if ( this.MinimizeBox.Visible )
			{
				button_area_buttons_width		+= 20;
			}
			if ( this.MaximizeBox.Visible )
			{
				button_area_buttons_width		+= 20;
			}
			if ( 0 == button_area_buttons_width )
				return;

			// The header center class is appended to the button-area class, so the button cell
			// also carries it. For example, "a" and "b" give "a b", and an empty button-area class
			// gives just "b".
			string buttonAreaCssClass = this.ButtonAreaCssClass;
			if ( this._roundedCenterCssClass.Length > 0 )
			{
				if ( buttonAreaCssClass.Length == 0 )
					buttonAreaCssClass = this._roundedCenterCssClass;
				else
					buttonAreaCssClass = buttonAreaCssClass + " " + this._roundedCenterCssClass;
			}

			this.AddCssClassAttribute(writer, buttonAreaCssClass, _buttonsContainerCss);
			writer.AddStyleAttribute( HtmlTextWriterStyle.Width,  string.Format( CultureInfo.InvariantCulture, "{0}px", button_area_buttons_width ) );
			writer.AddStyleAttribute( HtmlTextWriterStyle.TextAlign,"right" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.WhiteSpace,"nowrap" );
			
			writer.RenderBeginTag( HtmlTextWriterTag.Td );

			// At design time the minimize and close buttons become designer regions numbered from
			// 0 in render order; maximize gets none. DialogWindowContentPane counts the same two
			// buttons to number its body region.
			WebDialogWindow dw = this.ControlMain as WebDialogWindow;
			int index = 0;
			if ( this.MinimizeBox.Visible )
			{
				if ( this.DesignMode )
				{
					writer.AddAttribute( DesignerRegion.DesignerRegionAttributeName, index.ToString() );
					index++;
				}
				this.AddCssClassAttribute( writer, this.ButtonCssClass, this.GetButtonCss() );
				// The pending class (and designer region) attributes apply to the first tag the
				// button writes. The flag tells whether the window is currently minimized
				// (maximized for the next button).
				this.MinimizeBox.Render( writer, dw.WindowState == DialogWindowState.Minimized );
			}

			if ( this.MaximizeBox.Visible )
			{
				this.AddCssClassAttribute( writer, this.ButtonCssClass, this.GetButtonCss() );
				this.MaximizeBox.Render( writer, dw.WindowState == DialogWindowState.Maximized );
			}

			if ( this.CloseBox.Visible )
			{
				if ( this.DesignMode )
				{
					writer.AddAttribute( DesignerRegion.DesignerRegionAttributeName, index.ToString() );
				}
				this.AddCssClassAttribute( writer, this.ButtonCssClass, this.GetButtonCss() );
				this.CloseBox.Render( writer );
			}

			writer.RenderEndTag();

			#endregion Render buttons

		}

		#endregion RenderContentsVisible

		#endregion RenderContents

		#endregion //Overrides

		#region Methods

		#region Internal

		/// <summary>
		/// Returns an empty string unless the main control is a modal WebDialogWindow. In that case
		/// it returns the modal-background marker followed by the resolved background class, with
		/// each space replaced by "&amp;nbsp;": classes "a b" become "a&amp;nbsp;b".
		/// </summary>
		internal string GetButtonScript()
		{
			var output = new StringBuilder();

			var dw = this.ControlMain as WebDialogWindow;
			if ( null != dw && dw.Modal )
			{
				output.Append( ClientMarkerModalBackground )
					.Append( this.GetCssClassAttribute(dw.ModalBackgroundCssClass,(int)DialogWindowRoles.ModalBackground).Replace(" ","&nbsp;") );
			}

			return output.ToString();
		}

		#endregion //Internal

		#endregion //Methods
	}
	#endregion //DialogWindowHeader Class

	#region DialogWindowRenderer

	
	/// <summary>
	/// A class representing a <see cref="WebDialogWindow"/>
	/// </summary>
	public class DialogWindowRenderer : RendererBase
	{
		#region Member Variables

		/// <summary>
		/// Set at the start of RenderContents and read by RenderHeader and RenderBody, so those
		/// methods rely on RenderContents having run first.
		/// </summary>
		private WebDialogWindow _dialogWindow;
		/// <summary>
		/// Whether the window state is Minimized. RenderContents captures it for RenderBody.
		/// </summary>
		private bool _minimized;
		#endregion //Member Variables

		#region Overrides

		#region RenderContents

		/// <summary>
		/// Render the content of the <see cref="WebDialogWindow"/> which includes the inner HTML
		/// elements that make up the control.
		/// </summary>
		/// <param name="writer"></param>
		protected internal override void RenderContents(HtmlTextWriter writer)
		{
			// The code below dereferences this without a null check.
			this._dialogWindow = this.Control as WebDialogWindow;

			if ( this.DesignMode )
			{
				// At design time a hidden or design-time-minimized window renders only its ID as
				// text, with no div and no children.
				if ( this._dialogWindow.DesignTimeMinimize || this._dialogWindow.WindowState == DialogWindowState.Hidden )
				{
					writer.Write( this._dialogWindow.ID );
					return;
				}
			}

			// Base rendering is skipped in async mode; RenderBody switches the content pane to
			// async instead.
			if ( !this._dialogWindow.IsAsyncMode )
			{
				base.RenderContents(writer);
			}

			DialogWindowHeader header = this._dialogWindow.Header;
			this._minimized = this._dialogWindow.WindowState == DialogWindowState.Minimized;

			// Outside design mode the window is always absolutely positioned. Left and Top are
			// written only when set, and a maximized window is placed at 0px, 0px. At design time
			// no position is written.
			bool isLayoutManaged = false;
			bool isMaximized = false;
			bool isHidden = this._dialogWindow.WindowState == DialogWindowState.Hidden;
			bool designMode = this.DesignMode;
			if ( !designMode )
			{
				isLayoutManaged = true;
				isMaximized = this._dialogWindow.WindowState == DialogWindowState.Maximized;
			}

			this.AddStyleAttributeToRender(writer);
			
			this.AddStandardAttributesToRender( writer );

			string accessKey = string.Empty;
			if ( !this.DesignMode )
			{
				// A TabIndex of 0 adds no tabindex attribute.
				int tabIndex = this._dialogWindow.TabIndex;
				if ( 0 != tabIndex )
				{
					writer.AddAttribute( HtmlTextWriterAttribute.Tabindex, tabIndex.ToString( CultureInfo.InvariantCulture ) );
				}

				accessKey = this._dialogWindow.AccessKey;
				if ( accessKey.Length > 0 )
				{
					// The accesskey attribute is written only when the user agent reports IsWinIE.
					if ( this.RunBot.UserAgent.IsWinIE )
					{
						writer.AddAttribute( HtmlTextWriterAttribute.Accesskey, accessKey );
						accessKey = string.Empty;
					}
				}

				// A tooltip is written as the title attribute only when it is non-empty.
				string toolTip = this._dialogWindow.ToolTip;
				if ( toolTip.Length > 0 )
				{
					writer.AddAttribute( HtmlTextWriterAttribute.Title, toolTip );
				}
			}

			// The outer div's main class, resolved against the Control role, together with the
			// main client attribute and its layout value.
			this.RunBot.AddMainCssClassAttribute(
				writer,
				this._dialogWindow.CssClass,
                /* appStylingIndex */ (int)DialogWindowRoles.Control, 
                ClientAttributeMain,
				ClientValueForLayoutAttributeMain );

			// At run time the div gets the client ID and starts with hidden visibility. Like every
			// attribute added in this method, these apply to the div opened below.
			if ( !designMode )
			{
				writer.AddAttribute( HtmlTextWriterAttribute.Id, this._dialogWindow.ClientID );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Visibility, "hidden" );
			}

			writer.AddStyleAttribute( HtmlTextWriterStyle.Overflow, "hidden" );

			if ( isLayoutManaged || isMaximized )
			{
				Unit u;
				u = this._dialogWindow.Left;
				if ( isMaximized || !u.IsEmpty )
					writer.AddStyleAttribute( HtmlTextWriterStyle.Left, isMaximized ? "0px" : u.ToString( CultureInfo.InvariantCulture ) );

				u = this._dialogWindow.Top;
				if ( isMaximized || !u.IsEmpty )
					writer.AddStyleAttribute( HtmlTextWriterStyle.Top,  isMaximized ? "0px" : u.ToString( CultureInfo.InvariantCulture ) );

				writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "absolute" );
			}

			// An explicit size pair from MinMaxClientSize takes precedence. Only when that value
			// is missing or does not have exactly two entries does a minimized window get
			// MinimizedWidth; the default 100 gives "100px" wide with auto height.
			var sizeArray = this._dialogWindow.MinMaxClientSize;
			if ( sizeArray != null && sizeArray.Length == 2 )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Width, sizeArray[ 0 ] );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Height, sizeArray[ 1 ] );
			}
			else if ( this._minimized )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Width, string.Format( CultureInfo.InvariantCulture, "{0}px", header.MinimizedWidth ) );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Height, "auto" );
			}

			// A hidden window at run time gets display:none in addition to hidden visibility.
			if ( isHidden )
			{
				if ( designMode )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "12px" );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Height, "12px" );
					writer.AddStyleAttribute( "font-size", "1px" );
					writer.AddStyleAttribute( "border", "1px solid #506090" );
					writer.AddStyleAttribute( "background", "#D0E0F0" );
				}
				else
					writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );
			}

			writer.RenderBeginTag( HtmlTextWriterTag.Div );

			// The header and then the body render inside the outer div, using the _dialogWindow
			// and _minimized values set above.
			if ( !designMode || !isHidden )
			{
				this.RenderHeader(writer);
				this.RenderBody(writer);
			}

			writer.RenderEndTag(); //end of outer div
		}

		#endregion RenderContents

		#endregion //Overrides

		
		
		#region Methods

		#region Protected

		#region RenderHeader

		/// <summary>
		/// Renders the header of the dialog window.
		/// </summary>
		/// <param name="writer">Html writer</param>
		protected virtual void RenderHeader(HtmlTextWriter writer)
		{
			// The header's classes must be set before RenderControl, because the header reads them
			// from its fields during its own RenderContents.
			DialogWindowHeader header = this._dialogWindow.Header;
			bool headerVisible = header.Visible;
			DialogWindowRoundedCorners corners = this._dialogWindow.RoundedCorners;

			if ( headerVisible )
			{
				// Each SetDefaultCss call pairs one default header class with its app-styling
				// role.
				header.SetDefaultCss(
					HeaderDefaultCssClass.Header,
					(int)DialogWindowRoles.HeaderArea );
				header.SetDefaultCss(
					HeaderDefaultCssClass.Button,
					(int)DialogWindowRoles.HeaderButton );
				header.SetDefaultCss(
					HeaderDefaultCssClass.Caption,
					(int)DialogWindowRoles.HeaderCaption );
				header.SetDefaultCss(
					HeaderDefaultCssClass.Image,
					(int)DialogWindowRoles.HeaderImage );
				header.SetDefaultCss(
					HeaderDefaultCssClass.ButtonArea,
					(int)DialogWindowRoles.HeaderButtonArea );

				header.RoundedCorners(
					this.GetCssClassAttribute( corners.HeaderCornerLeftCssClass, (int)DialogWindowRoles.HeaderCornerLeft ),
					this.GetCssClassAttribute( corners.HeaderContentCssClass, (int)DialogWindowRoles.HeaderContent ),
					this.GetCssClassAttribute( corners.HeaderCornerRightCssClass, (int)DialogWindowRoles.HeaderCornerRight ) );
			}
			else
			{
				// With the header hidden, its left, center and right cells get the body's
				// top-left, top-edge and top-right classes.
				header.RoundedCorners(
					this.GetCssClassAttribute( corners.BodyCornerTopLeftCssClass, (int)DialogWindowRoles.BodyCornerTopLeft ),
					this.GetCssClassAttribute( corners.BodyEdgeTopCssClass, (int)DialogWindowRoles.BodyEdgeTop ),
					this.GetCssClassAttribute( corners.BodyCornerTopRightCssClass, (int)DialogWindowRoles.BodyCornerTopRight ) );
			}

			header.RenderControl(writer);
		}

		#endregion RenderHeader

		#region RenderBody

		/// <summary>
		/// Renders the Body of the dialog window.
		/// </summary>
		/// <param name="writer">Html writer</param>
		protected virtual void RenderBody(System.Web.UI.HtmlTextWriter writer)
		{
			// Configures the content pane and then renders it. Every setter here must run before
			// RenderControl, since the pane reads these values from its fields while rendering.
			DialogWindowRoundedCorners corners = this._dialogWindow.RoundedCorners;
			var contentPane = this._dialogWindow.ContentPane;

			if ( this._dialogWindow.IsAsyncMode )
			{
				contentPane.SetAsync();
			}

			contentPane.SetDefaultCss(
				(int)DialogWindowRoles.BodyContent );

			// A minimized window renders no body at design time. At run time the body still
			// renders, but the pending display:none and hidden visibility land on the first tag
			// the pane writes.
			if ( this._minimized )
			{
				if ( this.DesignMode )
					return;
				writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Visibility, "hidden" );
			}

			contentPane.RoundedCorners(
				this.GetCssClassAttribute( corners.BodyEdgeLeftCssClass, (int)DialogWindowRoles.BodyEdgeLeft ),
				this.GetCssClassAttribute( corners.BodyContentAreaCssClass, (int)DialogWindowRoles.BodyContentArea ),
				this.GetCssClassAttribute( corners.BodyEdgeRightCssClass, (int)DialogWindowRoles.BodyEdgeRight ),
				this.GetCssClassAttribute( corners.BodyCornerBottomLeftCssClass, (int)DialogWindowRoles.BodyCornerBottomLeft ),
				this.GetCssClassAttribute( corners.BodyEdgeBottomCssClass, (int)DialogWindowRoles.BodyEdgeBottom ),
				this.GetCssClassAttribute( corners.BodyCornerBottomRightCssClass, (int)DialogWindowRoles.BodyCornerBottomRight ) 
				);

			contentPane.RenderControl(writer);
		}

		#endregion //RenderBody

		#endregion //Protected

		#region Private

		/// <summary>
		/// Resolves a class for an app-styling role, or returns it unchanged when there is no
		/// StyleBot. Unlike DialogWindowContentPane's version, a negative index is not checked
		/// here.
		/// </summary>
		private string GetCssClassAttribute( string cssClass, int appStylingIndex )
		{
			var stBot = this.StyleBot;
			return null != stBot
				? stBot.GetCssClassAttribute( cssClass, appStylingIndex )
				: cssClass;
		}

		#endregion //Private

		#endregion //Methods

	}

	#endregion //DialogWindowRenderer

	#region DialogWindowRoundedCorners Class
	/// <summary>
	/// Provides access to CSS class settings of <see cref="WebDialogWindow"/>'s display areas.
	/// </summary>
	public class DialogWindowRoundedCorners : ObjectBase
	{
		#region Member Variables

		/// <summary>
		/// Each key names the slot that one CSS class property is stored under. The twelve keys
		/// must stay distinct, or two properties would share a value.
		/// </summary>
		private const string	HeaderCornerLeftCssClassID	= "HL";
		private const string	HeaderContentCssClassID		= "HC";
		private const string	HeaderCornerRightCssClassID	= "HR";
		private const string	BodyCornerTopLeftCssClassID	= "TL";
		private const string	BodyCornerTopRightCssClassID = "TR";
		private const string	BodyEdgeTopCssClassID		= "T";
		private const string	BodyEdgeLeftCssClassID		= "L";
		private const string	BodyEdgeRightCssClassID		= "R";
		private const string	BodyCornerBottomLeftCssClassID = "BL";
		private const string	BodyContentAreaCssClassID	= "C";
		private const string	BodyCornerBottomRightCssClassID = "BR";
		private const string	BodyEdgeBottomCssClassID	= "B";

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the DialogWindowRoundedCorners.
		/// </summary>
		/// <param name="trackViewState">Whether to save property setting change.</param>
		public DialogWindowRoundedCorners( bool trackViewState )
			: base( trackViewState )
		{
		}

		#endregion //Constructor

		#region Properties

		#region Header

		#region HeaderCornerLeftCssClass
		/// <summary>
		/// Gets or sets CSS class for the header left rounded corner.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_HeaderCornerLeftCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string HeaderCornerLeftCssClass
		{
			set { this.SetValue( HeaderCornerLeftCssClassID, value ); }
			// Reading an unset slot yields an empty string, which is the value IsEmpty tests for;
			// the other properties below follow the same pattern.
			get { return this.GetValue( HeaderCornerLeftCssClassID, string.Empty ); }
		}
		#endregion //HeaderCornerLeftCssClass

		#region HeaderCornerRightCssClass

		/// <summary>
		/// Gets or sets CSS class for the header right rounded corner.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_HeaderCornerRightCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string HeaderCornerRightCssClass
		{
			set { this.SetValue( HeaderCornerRightCssClassID, value ); }
			get { return this.GetValue( HeaderCornerRightCssClassID, string.Empty ); }
		}
		#endregion //HeaderCornerRightCssClass

		#region HeaderContentCssClass

		/// <summary>
		/// Gets or sets CSS class for the header content area.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_HeaderContentCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string HeaderContentCssClass
		{
			set { this.SetValue( HeaderContentCssClassID, value ); }
			get { return this.GetValue( HeaderContentCssClassID, string.Empty ); }
		}
		#endregion //HeaderContentCssClass

		#endregion //Header

		#region Body

		#region BodyCornerTopLeftCssClass

		/// <summary>
		/// Gets or sets CSS class for the top left rounded corner tag.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyCornerTopLeftCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyCornerTopLeftCssClass
		{
			set { this.SetValue( BodyCornerTopLeftCssClassID, value ); }
			get { return this.GetValue( BodyCornerTopLeftCssClassID, string.Empty ); }
		}
		#endregion //BodyCornerTopLeftCssClass

		#region BodyEdgeTopCssClass

		/// <summary>
		/// Gets or sets CSS class for the top rounded corner edge.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyEdgeTopCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyEdgeTopCssClass
		{
			set { this.SetValue( BodyEdgeTopCssClassID, value ); }
			get { return this.GetValue( BodyEdgeTopCssClassID, string.Empty ); }
		}
		#endregion //BodyEdgeTopCssClass

		#region BodyCornerTopRightCssClass

		/// <summary>
		/// Gets or sets CSS class for the top right rounded corner tag.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyCornerTopRightCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyCornerTopRightCssClass
		{
			set { this.SetValue( BodyCornerTopRightCssClassID, value ); }
			get { return this.GetValue( BodyCornerTopRightCssClassID, string.Empty ); }
		}
		#endregion //BodyCornerTopRightCssClass

		#region BodyEdgeLeftCssClass

		/// <summary>
		/// Gets or sets CSS class for the left rounded corner edge.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyEdgeLeftCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyEdgeLeftCssClass
		{
			set { this.SetValue( BodyEdgeLeftCssClassID, value ); }
			get { return this.GetValue( BodyEdgeLeftCssClassID, string.Empty ); }
		}
		#endregion //BodyEdgeLeftCssClass

		#region BodyEdgeRightCssClass

		/// <summary>
		/// Gets or sets CSS class for the right rounded corner edge.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyEdgeRightCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyEdgeRightCssClass
		{
			set { this.SetValue( BodyEdgeRightCssClassID, value ); }
			get { return this.GetValue( BodyEdgeRightCssClassID, string.Empty ); }
		}
		#endregion //BodyEdgeRightCssClass

		#region BodyCornerBottomLeftCssClass
		/// <summary>
		/// Gets or sets CSS class for the bottom left rounded corner.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyCornerBottomLeftCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyCornerBottomLeftCssClass
		{
			set { this.SetValue( BodyCornerBottomLeftCssClassID, value ); }
			get { return this.GetValue( BodyCornerBottomLeftCssClassID, string.Empty ); }
		}
		#endregion //BodyCornerBottomLeftCssClass

		#region BodyCornerBottomRightCssClass

		/// <summary>
		/// Gets or sets CSS class for the bottom right rounded corner.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyCornerBottomRightCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyCornerBottomRightCssClass
		{
			set { this.SetValue( BodyCornerBottomRightCssClassID, value ); }
			get { return this.GetValue( BodyCornerBottomRightCssClassID, string.Empty ); }
		}
		#endregion //BodyCornerBottomRightCssClass

		#region BodyContentAreaCssClass

		/// <summary>
		/// Gets or sets CSS class for the content area.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyContentAreaCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyContentAreaCssClass
		{
			set { this.SetValue( BodyContentAreaCssClassID, value ); }
			get { return this.GetValue( BodyContentAreaCssClassID, string.Empty ); }
		}
		#endregion //BodyContentAreaCssClass

		#region BodyEdgeBottomCssClass

		/// <summary>
		/// Gets or sets CSS class for the bottom rounded corner edge.
		/// </summary>
		[ DefaultValue( "" ) ]
		[ LocalizedDescription( "LD_DialogWindowRoundedCorners_P_BodyEdgeBottomCssClass" ) ]
		[ NotifyParentProperty( true ) ]
		public string BodyEdgeBottomCssClass
		{
			set { this.SetValue( BodyEdgeBottomCssClassID, value ); }
			get { return this.GetValue( BodyEdgeBottomCssClassID, string.Empty ); }
		}
		#endregion //BodyEdgeBottomCssClass

		#endregion //Body

		#region Base Properties Overrides

		#region IsEmpty
		/// <summary>
		/// Indicates whether there are any property values on this object that would be emitted during <see cref="SaveTo"/>.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// When IsDataPossible is false the object reports empty without reading any
				// property. Otherwise it is empty only if all twelve classes have zero length.
				if ( !this.IsDataPossible )
					return true;

				return
					this.HeaderCornerLeftCssClass.Length == 0 &&
					this.HeaderContentCssClass.Length == 0 &&
					this.HeaderCornerRightCssClass.Length == 0 &&

					this.BodyCornerTopLeftCssClass.Length == 0 &&
					this.BodyEdgeTopCssClass.Length == 0 &&
					this.BodyCornerTopRightCssClass.Length == 0 &&
					this.BodyEdgeLeftCssClass.Length == 0 &&
					this.BodyEdgeRightCssClass.Length == 0 &&
					this.BodyCornerBottomLeftCssClass.Length == 0 &&
					this.BodyContentAreaCssClass.Length == 0 &&
					this.BodyCornerBottomRightCssClass.Length == 0 &&
					this.BodyEdgeBottomCssClass.Length == 0;
			}
		}
		#endregion IsEmpty

		#region ToString
		/// <summary>
		/// Debugging aid. Returns a string representation of the object.
		/// </summary>
		/// <returns>String representation of the object.</returns>
		public override string ToString()
		{
			// An empty object prints as an empty string. Otherwise it prints the localized
			// "LD_HasData" text, or "(Has Data)" when that lookup returns null or empty.
			if ( this.IsEmpty )
				return string.Empty;

			string returnVal = SR.GetString( "LD_HasData" );

			return returnVal != null && returnVal.Length > 0 ? returnVal  : "(Has Data)";
		}
		#endregion ToString

		#endregion //Base Properties Overrides
		#endregion //Properties
	}
	#endregion //DialogWindowRoundedCorners Class
}
