/*
 * Renders a pane header as a div that holds a one-row table. The first cell carries the caption
 * and an optional icon. When any of the minimize, maximize or close buttons is visible, a second,
 * right-aligned cell holds them, sized 15 pixels per visible button. Property values are kept
 * through GetValue/SetValue under short keys, and the three buttons are built lazily with default
 * images and localized alt text. Their view state is saved, loaded and tracked together with the
 * header's own. Each CSS class is the user's property value passed to the StyleBot of the owner's
 * RunBot together with an AppStyling index, which the owner supplies through SetDefaultCss.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;




using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;




namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// A header within a <see cref="LayoutPane"/>.
	/// </summary>
	[ ToolboxItem( false ) ]
	public class LayoutHeader : ControlObject
	{
		#region Members

		/// <summary>
		/// Keys under which the properties below store their values through GetValue/SetValue;
		/// CaptionText and ImageUrl use the numeric keys 1 and 2 instead.
		/// </summary>
		private const string CaptionAlignmentID = "A";
		private const string ImageAlignmentID = "I";
		private const string ImageAltTextID = "IA";
		private const string RoundedCornersID = "R";
		private const string CssClassID = "C";
		private const string VisibleID = "V";
		private const string ButtonCssClassID = "BC";
		private const string CaptionTextCssClassID = "TC";
		private const string ImageCssClassID = "IC";
		private const string ButtonAreaCssClassID = "CC";
		/// <summary>
		/// Values written as the "mkr" attribute through AddXAttribute; ClientMarkerImage marks the
		/// header icon and ClientMarkerCaption marks the caption span, and the latter is internal
		/// so the rest of the assembly can use it.
		/// </summary>
		private const string ClientMarkerImage = "0";
		internal const string ClientMarkerCaption = "1";
		private const string ClientMarkerPinBox = "2";
		private const string ClientMarkerMinimizeBox = "3";
		private const string ClientMarkerMaximizeBox = "4";
		private const string ClientMarkerCloseBox = "5";
		/// <summary>
		/// Pixel width reserved for each visible header button; RenderContents adds it once per
		/// visible button, so close plus maximize gives a 30px button cell.
		/// </summary>
		internal const int ButtonSize = 15;

		/// <summary>
		/// Null until the matching property getter first runs; the getters create them, so code
		/// that must not create a button tests the field, as the ShouldSerialize methods and
		/// SaveViewState do.
		/// </summary>
		private DialogButton _closeBox;
		private RestoreDialogButton _minimizeBox;
		private RestoreDialogButton _maximizeBox;
		//keep track of the css classes used - to be used for AS
		private int _buttonCss = -1;
		/// <summary>
		/// An index of -1 means no AppStyling class was set, and GetCssClassAttribute then returns
		/// the property's own class unchanged; SetDefaultCss is the only method here that changes
		/// these fields.
		/// </summary>
		internal int _captionCss = -1;
		private int _headerCss = -1;
		private int _headerInactiveCss = -1;
		private int _headerHoverCss = -1;
		private int _headerMouseDownCss = -1;
		private int _imageCss = -1;
		internal int _buttonsContainerCss = -1;

		#endregion //Members

		#region Intialization of dialog buttons

		/// <summary>
		/// Created on first read with the owner's RunBot, which may be null, localized alt texts
		/// for the maximize and restored states, and normal, hover and mouse-down images for both
		/// states. RenderContents, TrackViewState and SaveClientObjects all read this property, so
		/// the button exists once any of them has run.
		/// </summary>
		[
		LocalizedDescription( "LD_LayoutHeader_P_MaximizeBox" ),
		TypeConverter( typeof( ExpandableObjectConverter ) ),
		PersistenceMode( PersistenceMode.InnerProperty ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		NotifyParentProperty( true ),
		]
		public Infragistics.Web.UI.LayoutControls.RestoreDialogButton MaximizeBox
		{
			get
			{
				if ( _maximizeBox == null )
				{
					_maximizeBox = new RestoreDialogButton( this.RunBot, "Maximize", SR.GetString( "LS_DW_Maximize_AltText" ), SR.GetString( "LS_DW_Restore_AltText" ) );
					_maximizeBox.SetupDefaultImages( "igdw_Maximize.gif", "igdw_MaximizeHover.gif", "igdw_MaximizeMouseDown.gif" );
					_maximizeBox.SetupRestoreDefaultImages( "igdw_Restore.gif", "igdw_RestoreHover.gif", "igdw_RestoreMouseDown.gif" );
				}
				return _maximizeBox;
			}
		}

		/// <summary>
		/// False when the button was never created or reports IsEmpty, which keeps it out of
		/// designer-generated markup.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeMaximizeBox( )
		{
			return _maximizeBox != null && !_maximizeBox.IsEmpty;
		}

		/// <summary>
		/// Goes through ShouldSerializeMaximizeBox first, so it never creates the button just to
		/// reset it.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetMaximizeBox()
		{
			if ( this.ShouldSerializeMaximizeBox() )
			{
				this.MaximizeBox.Reset();
			}
		}

		/// <summary>
		/// Built like MaximizeBox, but with the minimize images and alt text; restoring brings back
		/// the same restore images that MaximizeBox uses.
		/// </summary>
		[
		NotifyParentProperty( true ),
		LocalizedDescription( "LD_LayoutHeader_P_MinimizeBox" ),
		TypeConverter( typeof( ExpandableObjectConverter ) ),
		PersistenceMode( PersistenceMode.InnerProperty ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		]
		public Infragistics.Web.UI.LayoutControls.RestoreDialogButton MinimizeBox
		{
			get
			{
				if ( _minimizeBox == null )
				{
					_minimizeBox = new RestoreDialogButton( this.RunBot, "Minimize", SR.GetString( "LS_DW_Minimize_AltText" ), SR.GetString( "LS_DW_Restore_AltText" ) );
					_minimizeBox.SetupDefaultImages( "igdw_Minimize.gif", "igdw_MinimizeHover.gif", "igdw_MinimizeMouseDown.gif" );
					_minimizeBox.SetupRestoreDefaultImages( "igdw_Restore.gif", "igdw_RestoreHover.gif", "igdw_RestoreMouseDown.gif" );
				}
				return _minimizeBox;
			}
		}
		
		/// <summary>
		/// False when the button was never created or holds only default values.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeMinimizeBox( )
		{
			return _minimizeBox != null && !_minimizeBox.IsEmpty;
		}

		/// <summary>
		/// Skips a button that does not exist yet instead of creating it through the getter.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetMinimizeBox()
		{
			if ( this.ShouldSerializeMinimizeBox() )
			{
				this.MinimizeBox.Reset();
			}
		}

		/// <summary>
		/// A plain DialogButton with one alt text and one image set, with no separate restore
		/// state, unlike the other two buttons.
		/// </summary>
		[
		TypeConverter( typeof( ExpandableObjectConverter ) ),
		LocalizedDescription( "LD_LayoutHeader_P_CloseBox" ),
		PersistenceMode( PersistenceMode.InnerProperty ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		NotifyParentProperty( true ),
		]
		public Infragistics.Web.UI.LayoutControls.DialogButton CloseBox
		{
			get
			{
				if ( _closeBox == null )
				{
					_closeBox = new DialogButton( this.RunBot, "Close", SR.GetString( "LS_DW_Close_AltText" ) );
					_closeBox.SetupDefaultImages( "igdw_Close.gif", "igdw_CloseHover.gif", "igdw_CloseMouseDown.gif" );
				}
				return _closeBox;
			}
		}
		
		/// <summary>
		/// False when the button was never created or holds only default values.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeCloseBox( )
		{
			return _closeBox != null && !_closeBox.IsEmpty;
		}

		/// <summary>
		/// Like the other Reset methods, it calls Reset only on a button that already exists and is
		/// not empty.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetCloseBox()
		{
			if ( this.ShouldSerializeCloseBox() )
			{
				this.CloseBox.Reset();
			}
		}

		#endregion //Intialization of dialog buttons


		#region Properties

		#region Action

		[ 
		LocalizedDescription( "LD_LayoutHeader_P_CaptionText" ), 
		DefaultValue( "" ),
		NotifyParentProperty( true )
		]
		public string CaptionText
		{
			get
			{
				// Stored under numeric key 1 with an empty default; an empty caption makes
				// RenderContents skip the caption span entirely.
				object o = GetValue( 1, String.Empty );
				return (string)o;
			}
			set
			{ 
				SetValue( 1, value ); 
			}
		}

		
		[ 
		LocalizedDescription( "LD_LayoutHeader_P_ImageUrl" ), 
		DefaultValue( "" ),
		Editor( typeof(  System.Web.UI.Design.UrlEditor  ), typeof(  System.Drawing.Design.UITypeEditor  ) ),
		NotifyParentProperty( true )
		]
		public string ImageUrl
		{
			get
			{

				// Stored under numeric key 2; RenderContents resolves it through ResolveUrlOfImage
				// before writing it, and an empty value renders no image.
				object o = GetValue( 2, String.Empty );
				return (string)o;
			}
			set
			{ 
				SetValue( 2, value ); 
			}
		}

		[ 
		LocalizedDescription( "LD_LayoutHeader_P_CaptionAlignment" ), 
		DefaultValue( HorizontalAlign.NotSet ),
		NotifyParentProperty( true )
		]
		public HorizontalAlign CaptionAlignment
		{
			get
			{
				// With NotSet, RenderContents writes no align attribute on the caption cell, so
				// the table's own alignment applies.
				const HorizontalAlign DefaultCaptionAlignment = HorizontalAlign.NotSet;
				object o = GetValue( CaptionAlignmentID, DefaultCaptionAlignment );
				return ( HorizontalAlign ) o;
			}
			set
			{ 
				SetValue( CaptionAlignmentID, value ); 
			}
		}

		[ 
		LocalizedDescription( "LD_LayoutHeader_P_ImageAlignment" ),
		DefaultValue( HorizontalAlign.NotSet ),
		NotifyParentProperty( true ),
		]
		public HorizontalAlign ImageAlignment
		{
			get
			{
				// Only Right changes rendering: the image is then written after the caption. Every
				// other value, NotSet included, writes it before the caption.
				const HorizontalAlign DefaultImageAlignment = HorizontalAlign.NotSet;
				object o = GetValue( ImageAlignmentID, DefaultImageAlignment );
				return ( HorizontalAlign ) o;
			}
			set
			{ 
				SetValue( ImageAlignmentID, value ); 
			}
		}


		[ 
		LocalizedDescription( "LD_LayoutHeader_P_ImageAltText" ), 
		DefaultValue( "" ),
		NotifyParentProperty( true )
		]
		public string ImageAltText
		{
			get
			{
				// Written as the img alt attribute only outside design mode; see WriteImage.
				object o = GetValue( ImageAltTextID, String.Empty );
				return (string)o;
			}
			set
			{ 
				SetValue( ImageAltTextID, value ); 
			}
		}

		#endregion //Action


		#region Appearance

		/// <summary>
		/// Specifies the css class to apply to the close/resize buttons. It will be applied
		/// to every button that is out of the Caption area.
		/// </summary>
		[ 
		LocalizedDescription( "LD_LayoutHeader_P_ButtonCssClass" ), 
		DefaultValue( "" ),
		NotifyParentProperty( true )
		]
		public string ButtonCssClass
		{
			get
			{
				// Stored under its own key like the other class properties; RenderContents in this
				// class does not read it.
				object o = GetValue( ButtonCssClassID, String.Empty );
				return (string)o;
			}
			set
			{ 
				SetValue( ButtonCssClassID, value ); 
			}
		}

		/// <summary>
		/// Gets or sets the CSS class to be applied to the caption text.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this property will override the default value set by AppStyling.</p>
		/// </remarks>
		[ 
		LocalizedDescription( "LD_LayoutHeader_P_CaptionTextCssClass" ), 
		DefaultValue( "" ),
		NotifyParentProperty( true )
		]
		public string CaptionTextCssClass
		{
			get
			{
				// Combined with the _captionCss AppStyling index when the caption span is
				// rendered.
				object o = GetValue( CaptionTextCssClassID, String.Empty );
				return (string)o;
			}
			set
			{ 
				SetValue( CaptionTextCssClassID, value ); 
			}
		}


		/// <summary>
		/// Specifies the css  class to apply to the image. It will be applied on the tag 
		/// that displays the icon.
		/// </summary>
		[ 
		LocalizedDescription( "LD_LayoutHeader_P_ImageCssClass" ), 
		DefaultValue( "" ),
		NotifyParentProperty( true )
		]
		public string ImageCssClass
		{
			get
			{
				// Combined with the _imageCss AppStyling index in WriteImage.
				object o = GetValue( ImageCssClassID, String.Empty );
				return (string)o;
			}
			set
			{ 
				SetValue( ImageCssClassID, value ); 
			}
		}

		/// <summary>
		/// Specifies the css class to apply to the area around the buttons. It will be applied
		/// to the td tag hosting the close/resize buttons.
		/// </summary>
		[ 
		LocalizedDescription( "LD_LayoutHeader_P_ButtonAreaCssClass" ), 
		DefaultValue( "" ),
		NotifyParentProperty( true )
		]
		public string ButtonAreaCssClass
		{
			get
			{
				// Combined with _buttonsContainerCss on the td that hosts the buttons; it is only
				// written when at least one button is visible.
				object o = GetValue( ButtonAreaCssClassID, String.Empty );
				return (string)o;
			}
			set
			{ 
				SetValue( ButtonAreaCssClassID, value ); 
			}
		}

		#endregion //Appearance


		#region Misc

		/// <summary>
		/// Gets the number of properties to track statistics for.
		/// </summary>
		protected override int PropCount
		{
			get
			{
				return 3;
			}
		}

		#endregion //Misc


		#region Inherited Control Properties

		[ 
		DefaultValue( "" ), 
		 LocalizedCategory("LD_P_CssClass"), 
		 NotifyParentProperty( true )
		]
		public string CssClass
		{
			get
			{
				const string DefaultCssClass = "";
				// Kept in this object's own state under CssClassID; AddAttributesToRender applies
				// it to the header div together with _headerCss.
				object o = GetValue( CssClassID, DefaultCssClass );
				return ( string ) o;
			}
			set
			{ 
				SetValue( CssClassID, value ); 
			}
		}
		
		[ 
		NotifyParentProperty( true ),
		DefaultValue( true )]
		public bool Visible
		{
			get
			{
				const bool DefaultVisible = true;
				// Kept in this object's own state, not in the base control's visibility. When it
				// is false, AddAttributesToRender writes only the obj attribute and skips the
				// class, the overflow style and the base attributes.
				object o = GetValue( VisibleID, DefaultVisible );
				return ( bool ) o;
			}
			set
			{ 
				SetValue( VisibleID, value ); 
			}
		}

		/// <summary>
		/// This override and the ones below keep the base behaviour and only add
		/// NotifyParentProperty, so a designer edit marks the owning property as changed.
		/// </summary>
		[ NotifyParentProperty( true )]
		public override string ToolTip
		{
			get
			{
				return base.ToolTip;
			}
			set
			{
				base.ToolTip = value;
			}
		}

		[ NotifyParentProperty( true )]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		[ NotifyParentProperty( true )]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		[ NotifyParentProperty( true ) ]
		public override Color BorderColor
		{
			get { return base.BorderColor; }
			set { base.BorderColor = value; }
		}

		[ NotifyParentProperty( true ) ]
		public override BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}

		[ NotifyParentProperty( true ) ]
		public override Unit Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		[ NotifyParentProperty( true ) ]
		public override Unit BorderWidth
		{
			get { return base.BorderWidth; }
			set { base.BorderWidth = value; }
		}

		#endregion //Inherited Control Properties


		#region Hidden Inherited Properties

		// hide the following properties
		/// <summary>
		/// Overriden. Hidden from design time. Inherited 
		/// from Control class property. <see cref="Control.TabIndex"/>
		/// </summary>
		[ 
		EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never ),
		Browsable( false )
		]
		public override short TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		/// <summary>
		/// Overriden. Hidden from design time. Inherited 
		/// from Control class property <see cref="Control.Enabled"/>
		/// </summary>
		[
		Browsable( false ),
		EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )
		]
		public override bool Enabled
		{
			get	{return base.Enabled;}
			set	{	base.Enabled = value; }
		}

		/// <summary>
		/// Overriden. Hidden from design time. Inherited 
		/// from Control class property. <see cref="Control.EnableTheming"/>
		/// </summary>
		[
		Browsable( false ),
		EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )
		]
		public override bool EnableTheming
		{
			get { return base.EnableTheming; }
			set { base.EnableTheming = value; }
		}

		/// <summary>
		/// Overriden. Hidden from design time. Inherited 
		/// from Control class property <see cref="Control.EnableViewState"/>
		/// </summary>
		[ 
		EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never ), 
		Browsable( false )
		]
		public override bool EnableViewState
		{
			get { return base.EnableViewState; }
			set { base.EnableViewState = value; }
		}

		/// <summary>
		/// Overriden. Hidden from design time. Inherited 
		/// from Control class property <see cref="Control.AccessKey"/>
		/// </summary>
		[ 
		Browsable( false ),
		EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )
		]
		public override string AccessKey
		{
			get { return base.AccessKey; }
			set { base.AccessKey = value; }
		}

		/// <summary>
		/// Overriden. Hidden from design time. Inherited 
		/// from WebControl class property. <see cref="WebControl.SkinID"/>
		/// </summary>
		[
		Browsable( false ),
		EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )
		]
		public override string SkinID
		{
			get { return base.SkinID; }
			set { base.SkinID = value; }
		}

		/// <summary>
		/// Overriden. Hidden from design time. Inherited 
		/// from WebControl class property. <see cref="WebControl.Width"/>
		/// </summary>
		[ 
		Browsable( false ),
		EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )
		]
		public override Unit Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		/// <summary>
		/// Overriden. Hidden from design time.
		/// </summary>
		[ 
		Browsable( false ),
		EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public override ITemplate Template
		{
			// Always returns null and discards anything assigned, so a header never takes a
			// template.
			get { return null; }
			set { }
		}

		#endregion //Hidden Inherited Properties

		#region Other
		protected override System.Web.UI.HtmlTextWriterTag TagKey
		{
			get
			{ 
				// The outer element is a div; RenderContents writes the table inside it.
				return HtmlTextWriterTag.Div;
			}
		}
		#endregion //Other

		#endregion //Properties

		#region Methods

		#region Private\Internal


		#region SetDefaultCss
		/// <summary>
		/// Sets the default css indexes for the various header default css classes.
		/// </summary>
		internal void SetDefaultCss( HeaderDefaultCssClass type, int css )
		{
			// An unlisted enum value falls through the switch and leaves every index unchanged.
			switch ( type )
			{
				case HeaderDefaultCssClass.Button:
					_buttonCss = css;
					break;
				case HeaderDefaultCssClass.Caption:
					_captionCss = css;
					break;
				case HeaderDefaultCssClass.Header:
					_headerCss = css;
					break;
				case HeaderDefaultCssClass.Image:
					_imageCss = css;
					break;
				case HeaderDefaultCssClass.ButtonArea:
					_buttonsContainerCss = css;
					break;
				case HeaderDefaultCssClass.HeaderHover:
					_headerHoverCss = css;
					break;
				case HeaderDefaultCssClass.HeaderInactive:
					_headerInactiveCss = css;
					break;
				case HeaderDefaultCssClass.HeaderMouseDown:
					_headerMouseDownCss = css;
					break;
			}
		}
		
		/// <summary>
		/// Returns the index stored for HeaderDefaultCssClass.Button, or -1 if none was set.
		/// </summary>
		internal int GetButtonCss()
		{
			return _buttonCss;
		}
		#endregion //SetDefaultCss

		protected override void RenderContents( System.Web.UI.HtmlTextWriter writer )
		{
			// The table fills the header div. The fixed table layout sizes columns from the first
			// row instead of from their content, so a long caption cannot push the button cell
			// out.
			writer.AddAttribute( HtmlTextWriterAttribute.Cellpadding, "0");
			writer.AddAttribute( HtmlTextWriterAttribute.Cellspacing, "0");
			writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "100%" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.Height, "100%" );
			writer.AddStyleAttribute( "table-layout", "fixed" );
			writer.RenderBeginTag(HtmlTextWriterTag.Table);
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);

			// AddAttribute queues attributes for the next RenderBeginTag, so the align and nowrap
			// attributes land on the caption td opened below, not on the tr.
			if (this.CaptionAlignment != HorizontalAlign.NotSet)
			writer.AddAttribute(HtmlTextWriterAttribute.Align, this.CaptionAlignment.ToString());

			writer.AddAttribute(HtmlTextWriterAttribute.Nowrap, "nowrap");
			
			string img = this.ImageUrl;
			string caption = this.CaptionText;

			writer.RenderBeginTag(HtmlTextWriterTag.Td);

			// An image that is not right-aligned is written before the caption, and img then
			// becomes a single space so the check after the caption fails and the image is not
			// written twice. With Right alignment img keeps its resolved URL and is written after
			// the caption instead.
			if (img.Length > 0)
			{
				img = this.ResolveUrlOfImage(img);
				if (this.ImageAlignment != HorizontalAlign.Right)
				{
					this.WriteImage(writer, img);
					img = " ";
				}
			}

			if (caption.Length > 0)
			{
				// The marker, class and font attributes are queued before the span opens, so they
				// all land on the caption span.
				this.AddXAttribute(writer, "mkr", ClientMarkerCaption);
				this.AddCssClassAttribute(writer, this.CaptionTextCssClass, _captionCss);

				LayoutHeader.AddTextAttributes(writer, this);
				
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				
				writer.Write(caption);
				
				writer.RenderEndTag();
			}
			if (img.Length > 1)
			{
				this.WriteImage(writer, img);
			}
			writer.RenderEndTag();

			// Sums the widths of the visible buttons; with all three visible this gives 45, and
			// the cell is written with width 45px.
			int bWidth = CloseBox.Visible ? ButtonSize : 0;
			if (MinimizeBox.Visible)
				bWidth += ButtonSize;
			if (MaximizeBox.Visible)
				bWidth += ButtonSize;

			//add the buttons
			if (bWidth > 0)
			{
				string bCss = this.ButtonAreaCssClass;

				this.AddCssClassAttribute(writer, bCss, _buttonsContainerCss);
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, String.Format(CultureInfo.InvariantCulture, "{0}px", bWidth));
				writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
				writer.AddAttribute(HtmlTextWriterAttribute.Nowrap, "nowrap");
				writer.RenderBeginTag(HtmlTextWriterTag.Td);
				// Buttons render left to right as minimize, maximize, close inside the single
				// button cell.
				this.MinimizeBox.Render( writer, false );
				this.MaximizeBox.Render( writer, false );
				this.CloseBox.Render(writer);
				writer.RenderEndTag();
			}

			// Closes the tr and then the table; the outer div is closed by the base rendering.
			writer.RenderEndTag();
			writer.RenderEndTag();

		}

		internal void WriteImage(HtmlTextWriter writer, string img)
		{
			// In design mode the image gets no marker and no alt text, only the class, alignment
			// and source.
			if (!this.DesignMode)
			{
				this.AddXAttribute(writer, "mkr", ClientMarkerImage);
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, this.ImageAltText);
			}
			this.AddCssClassAttribute(writer, this.ImageCssClass, _imageCss);
			writer.AddAttribute(HtmlTextWriterAttribute.Align, "middle");
			writer.AddAttribute(HtmlTextWriterAttribute.Src, img);
			writer.RenderBeginTag( HtmlTextWriterTag.Img);
			writer.RenderEndTag();  
		}


		protected override void AddAttributesToRender( HtmlTextWriter writer )
		{
			// The obj attribute is added before the Visible check, so even a hidden header is
			// marked as the header element.
			this.AddXAttribute(writer, "obj", "header");

			if (!Visible)
				return;

			this.AddCssClassAttribute(writer, this.CssClass, _headerCss);

			// Overflow is hidden so content taller or wider than the header is clipped instead of
			// spilling over.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");

			base.AddAttributesToRender(writer);
		}

		#region ViewState

		/// <summary>
		/// Saves the state to viewstate.
		/// </summary>
		protected override object SaveViewState()
		{
			// The state layout is slot 0 for the base state, then slots 1, 2 and 3 for the
			// minimize, maximize and close buttons. If no button has state, only the base state is
			// returned with no array around it, and LoadViewState tells the two forms apart by the
			// length-4 array.
			object baseState = base.SaveViewState();
			object[] objects = new object[4];
			bool states = false;

			if (_minimizeBox != null)
			{
				objects[1] = ((IStateManager)_minimizeBox).SaveViewState();
				if (objects[1] != null)
					states = true;
			}

			if (this._maximizeBox != null)
			{
				objects[2] = ((IStateManager)_maximizeBox).SaveViewState();
				if (objects[2] != null)
					states = true;
			}

			if (_closeBox != null)
			{
				objects[3] = ((IStateManager)_closeBox).SaveViewState();
				if (objects[3] != null)
					states = true;
			}

			if (!states)
				return baseState;

			objects[0] =  baseState ;
			return objects;
		}

		/// <summary>
		/// A null state means nothing was saved. An array of four entries is split back into base
		/// and button states, and anything else is passed to the base whole. Reading the button
		/// properties here creates a button if it does not exist yet.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			if (savedState == null)
				return;

			object state = savedState;

			object[] objects = savedState as object[];
			if (objects != null && objects.Length == 4)
			{
				state = objects[0];

				if (objects[1] != null)
					((IStateManager)MinimizeBox).LoadViewState(objects[1]);

				if (objects[2] != null)
					((IStateManager)MaximizeBox).LoadViewState(objects[2]);

				if (objects[3] != null)
					((IStateManager)CloseBox).LoadViewState(objects[3]);
			}

			if (state != null)
				base.LoadViewState(state);
		}

		/// <summary>
		/// Reading the button properties creates all three buttons, so after this call changes to
		/// any of them are recorded in view state.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();

			((IStateManager)MinimizeBox).TrackViewState();
			((IStateManager)MaximizeBox).TrackViewState();
			((IStateManager)CloseBox).TrackViewState();
		}

		#endregion //ViewState

		/// <summary>
		/// Null when ControlMain is not an IControlMain. Then the buttons get no RunBot,
		/// AddXAttribute writes nothing, and no AppStyling classes are added.
		/// </summary>
		private RunBot RunBot
		{
			get
			{
				IControlMain cm = this.ControlMain as IControlMain;
				return cm != null ? cm.RunBot : null;
			}
		}

		private Infragistics.Web.UI.Framework.AppStyling.StyleBot StyleBot
		{
			get
			{
				RunBot rb = this.RunBot;
				return rb != null ? rb.StyleBot : null;
			}
		}

		/// <summary>
		/// With a StyleBot, the URL is resolved by the StyleBot's ResolveImageUrl; otherwise it
		/// falls back to the control's ResolveClientUrl.
		/// </summary>
		internal string ResolveUrlOfImage(string url)
		{
			StyleBot sb = this.StyleBot;
			return sb != null ? sb.ResolveImageUrl(url, true) : this.ResolveClientUrl( url );
		}

		/// <summary>
		/// Does nothing when there is no RunBot.
		/// </summary>
		internal void AddXAttribute(HtmlTextWriter writer, string attribute, string val)
		{
			RunBot rb = this.RunBot;
			if (rb != null)
				rb.AddXAttribute(writer, attribute, val);
		}

		/// <summary>
		/// Adds no class attribute at all when the combined class comes out empty.
		/// </summary>
		internal void AddCssClassAttribute(HtmlTextWriter writer, string cssClass, int appStylingIndex)
		{
			cssClass = this.GetCssClassAttribute(cssClass, appStylingIndex);

			if (cssClass.Length > 0)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
		}

		/// <summary>
		/// A negative index or a missing StyleBot returns the given class as is; otherwise the
		/// StyleBot combines it with the AppStyling index.
		/// </summary>
		internal string GetCssClassAttribute(string cssClass, int appStylingIndex)
		{
			if (appStylingIndex < 0)
				return cssClass;

			StyleBot sb = this.StyleBot;
			if (sb != null)
				return sb.GetCssClassAttribute(cssClass, appStylingIndex);

			return cssClass;
		}

		

		/// <summary>
		/// Copies a control's font and fore colour as inline CSS onto the next tag the writer
		/// opens. Checking ControlStyleCreated first avoids creating a style object just to read
		/// it. Font names of one character or less are dropped and the rest are joined with commas,
		/// so Arial, X and Tahoma give "Arial,Tahoma". Decorations are joined with spaces, so
		/// underline plus strikeout gives "underline line-through".
		/// </summary>
		internal static void AddTextAttributes( HtmlTextWriter writer, WebControl control )
		{
			Style cs = control.ControlStyleCreated && !control.ControlStyle.IsEmpty ? control.ControlStyle : null;

			if ( cs != null )
			{
				FontInfo fontInfo = cs.Font;
				
				string names = null;

				if ( fontInfo.ShouldSerializeNames() )
				{
					for ( int i = 0; i < fontInfo.Names.Length; i++ )
					{
						if ( fontInfo.Names[i].Length > 1 )
						{
							if ( names != null )
								names += "," + fontInfo.Names[i];
							else
								names = fontInfo.Names[ i ];
						}
					}

					if ( names != null )
						writer.AddStyleAttribute( HtmlTextWriterStyle.FontFamily, names );
				}

				if ( !fontInfo.Size.IsEmpty )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.FontSize, fontInfo.Size.ToString( CultureInfo.InvariantCulture ) ); 
				}

				if ( fontInfo.Bold )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.FontWeight, "bold" );
				}

				if ( fontInfo.Italic )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.FontStyle, "italic" );
				}


				// The names variable is reused here to build the text-decoration value.
				names = null;

				if ( fontInfo.Underline )
				{	
					names = "underline";
				}
				
				if ( fontInfo.Overline )
				{
					if ( names != null )
						names += " overline";
					else
						names = "overline";
				}
				
				if ( fontInfo.Strikeout )
				{
					if ( names != null )
						names += " line-through";
					else
						names = "line-through";
				}

				if ( names != null )
					writer.AddStyleAttribute( HtmlTextWriterStyle.TextDecoration, names );
				
				Color c = cs.ForeColor;
				if ( !c.IsEmpty )
					writer.AddStyleAttribute( HtmlTextWriterStyle.Color, ColorTranslator.ToHtml( c ) );
			}

			// add attributes from control.attributes collection (if any could be like font-size, color, etc. attributes)
			System.Web.UI.AttributeCollection attribs = control.Attributes;
			System.Web.UI.CssStyleCollection  oStyle = attribs == null ? null : attribs.CssStyle;
			if ( oStyle != null && oStyle.Count > 0 )
			{
				foreach (string key in oStyle.Keys)
				{
					string keyUpper = key.ToUpper(CultureInfo.InvariantCulture);
					if (keyUpper.IndexOf("FONT") >= 0 || keyUpper.IndexOf("TEXT") >= 0)
						writer.AddStyleAttribute(key, oStyle[key]);
				}
			}
		}

		#region base overrides

		#region SaveClientObjects
		/// <summary>
		/// Called when the client collections are being saved. This method should be overridden to register
		/// and subobjects that are stored in a property.
		/// </summary>
		protected override void SaveClientObjects(ArrayList propertyObjectList)
		{
			// Reading the three properties creates the buttons if needed; they are added after the
			// base's own entries, in the order close, maximize, minimize.
			base.SaveClientObjects(propertyObjectList);

			propertyObjectList.Add( this.CloseBox );
			propertyObjectList.Add( MaximizeBox );
			propertyObjectList.Add( MinimizeBox );
		}
		#endregion //SaveClientObjects

		#region SaveClientProperties
		protected override void SaveClientProperties()
		{
			// Sends a placeholder file name through the same image URL resolution and then strips
			// it, leaving only the folder prefix that resolution adds. For example, /app/img/XXXY
			// becomes /app/img/. That prefix is written as the client-only "id" property before
			// the base writes its properties.
			string dummyId = this.ResolveUrlOfImage("XXXY");
			dummyId = dummyId.Replace("XXXY", "");
			this.WriteClientOnlyProperty("id", dummyId );

			base.SaveClientProperties();
		}
		#endregion //SaveClientProperties
		

		#endregion //base overrides

		#endregion //Private\Internal

		#endregion //Methods

		
	}
}
