/*
 * Models a CSS border as root style, width and color values plus four per-side CssBorderDetail
 * objects. Each side is created on first read, and a side's getters fall back to the root when its
 * own value is unset. SetProperty takes a declaration split into name parts, looks properties up
 * through TypeDescriptor by capitalised name, and routes the value to the root or to one or more
 * sides, converting text with ResolveValueFromType or SetBorderDetail. ToString compares every
 * side with the root through EnsureDirtyFlags and writes shorthands where whole groups differ,
 * clearing flags as groups are written, then longhands for what remains. MergeWith lays another
 * border's set values over this one.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace Infragistics.Documents.Reports
{
    #region CssBorder
    /// <summary>
    /// Summary description for CssBorder.
    /// </summary>
	internal class CssBorder : ICssStyleAttribute
	{
		#region Member Variables

		/// <summary>
		/// NotSet and Empty mark a root value as unset; sides return these as their fallback, and
		/// IsDirty treats anything else as set.
		/// </summary>
		private BorderStyle style					= BorderStyle.NotSet;
		private Color color							= Color.Empty;
		private Unit width							= Unit.Empty;
		private BorderCollapse collapse				= BorderCollapse.NotSet;

		/// <summary>
		/// Each flag records whether the matching declaration carried !important, and ToString
		/// appends the marker from them: important covers the full border shorthand, the others the
		/// border-color, border-style and border-width forms.
		/// </summary>
		private bool important						= false;
		private bool colorImportant					= false;
		private bool styleImportant					= false;
		private bool widthImportant					= false;

		/// <summary>
		/// Maps lower-case border-style keywords to BorderStyle values; SetBorderDetail lowercases
		/// a token before the lookup, so keys must stay lower case.
		/// </summary>
		private static readonly Dictionary<string, BorderStyle> borderStyleMap = new Dictionary<string, BorderStyle>();

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// The CssBorder constructor.
		/// </summary>
		public CssBorder()
		{
		}

		/// <summary>
		/// InilializeFields
		/// </summary>
		static CssBorder()
		{
			// Fills the keyword map once, before any instance can use it.
			InitBorderStyleMap();
		}

		#endregion //Constructor

		#region Properties

		#region Style

		/// <summary>
		/// Gets/sets the border style for the CssBorder object.
		/// </summary>
		public BorderStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				// Clearing each side's own style makes every side fall back to the new root style
				// through the CssBorderDetail getter; without this an earlier side-specific style
				// would keep overriding it. Reading Top and the others here creates the side
				// objects if they do not exist yet.
				this.Top.Style		= BorderStyle.NotSet;
				this.Left.Style		= BorderStyle.NotSet;
				this.Right.Style	= BorderStyle.NotSet;
				this.Bottom.Style	= BorderStyle.NotSet;

				this.style = value;
			}
		}

		#endregion //Style

		#region Color

		/// <summary>
		/// Gets/sets the border color for the CssBorder object.
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				// Same reset as Style: sides drop their own colors so they report the new root
				// color.
				this.Top.Color		= Color.Empty;
				this.Left.Color		= Color.Empty;
				this.Right.Color	= Color.Empty;
				this.Bottom.Color	= Color.Empty;

				this.color = value;
			}
		}

		#endregion //Color

		#region Width

		/// <summary>
		/// Gets/sets the border width for the CssBorder object.
		/// </summary>
		public Unit Width
		{
			get
			{
				return this.width;
			}
			set
			{
				// Sides drop their own widths so they report the new root width.
				this.Top.Width	    = Unit.Empty;
				this.Left.Width		= Unit.Empty;
				this.Right.Width	= Unit.Empty;
				this.Bottom.Width	= Unit.Empty;

				this.width = value;
			}
		}

		#endregion //Width

		#region Collapse

		public BorderCollapse Collapse
		{
			get
			{
				return this.collapse;
			}
			set
			{
				this.collapse = value;
			}
		}

		#endregion //Collapse

		#region Bottom

		private CssBorderDetail _borderBottom;

		public CssBorderDetail Bottom
		{
			get
			{
				// Created on first read with this border as parent, so the side's getters can fall
				// back to the root values; an object assigned through the setter is kept as given.
				if( _borderBottom == null )
					_borderBottom = new CssBorderDetail( this );

				return _borderBottom;
			}
			set 
			{
				_borderBottom = value;
			}
		}

		#endregion //Bottom

		#region Left

		private CssBorderDetail _borderLeft;

		public CssBorderDetail Left
		{
			get
			{
				if( _borderLeft == null )
					_borderLeft = new CssBorderDetail( this );

				return _borderLeft;
			}
			set 
			{
				_borderLeft = value;
			}
		}

		#endregion //Left

		#region Right

		private CssBorderDetail _borderRight;

		public CssBorderDetail Right
		{
			get
			{
				if( _borderRight == null )
					_borderRight = new CssBorderDetail( this );

				return _borderRight;
			}
			set 
			{
				_borderRight = value;
			}
		}

		#endregion //Right

		#region Top

		private CssBorderDetail _borderTop;

		public CssBorderDetail Top
		{
			get
			{
				if( _borderTop == null )
					_borderTop = new CssBorderDetail( this );

				return _borderTop;
			}
			set 
			{
				_borderTop = value;
			}
		}

		#endregion //Top

		#region BorderImportant

		/// <summary>
		/// Indicates whether the Border has been marked with the "!important" addendum.
		/// </summary>
		public bool Important
		{
			get
			{
				return this.important;
			}
			set
			{
				this.important = value;
			}
		}

		#endregion //BorderImportant

		#region ColorImportant

		/// <summary>
		/// Indicates whether the Color has been marked with the "!important" addendum.
		/// </summary>
		public bool ColorImportant
		{
			get
			{
				return this.colorImportant;
			}
			set
			{
				this.colorImportant = value;
			}
		}

		#endregion //ColorImportant

		#region StyleImportant

		/// <summary>
		/// Indicates whether the Style has been marked with the "!important" addendum.
		/// </summary>
		public bool StyleImportant
		{
			get
			{
				return this.styleImportant;
			}
			set
			{
				this.styleImportant = value;
			}
		}

		#endregion //StyleImportant

		#region WidthImportant

		/// <summary>
		/// Indicates whether the Width has been marked with the "!important" addendum.
		/// </summary>
		public bool WidthImportant
		{
			get
			{
				return this.widthImportant;
			}
			set
			{
				this.widthImportant = value;
			}
		}

		#endregion //WidthImportant

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Converts text to the type of o, where o is only a sample of the target property's
		/// current value. A Color is read as an HTML color and, if that throws, as a color name. An
		/// enum such as BorderStyle is parsed ignoring case, so "solid" gives BorderStyle.Solid and
		/// an unknown word throws. A Unit goes through GetBorderWidth, and any other type,
		/// including a null o, yields null.
		/// </summary>
		private object ResolveValueFromType(object o, string val)
		{
			object valObj = null;

			// Look for a color
			if(o is System.Drawing.Color)
			{
				try {

                    valObj = System.Drawing.ColorTranslator.FromHtml(val);
				} catch  {
				
					valObj = Color.FromName(val);				
				}															
			}
			else if(o is Enum)
			{
				valObj = Enum.Parse(o.GetType(), val, true);
			}
			else if(o is Unit)
			{
				valObj = GetBorderWidth(val.Trim());
			}
			return valObj;
		}

		/// <summary>
		/// Tries Unit.Parse first and falls back to the keywords thin, medium and thick as 2, 4 and
		/// 6 pixels. For example "1.5pt" parses directly and "thick" gives 6px, while any other
		/// unparsable text, including these keywords in another casing, leaves Unit.Empty.
		/// </summary>
		private Unit GetBorderWidth(string val)
		{			
			Unit width = Unit.Empty;
			bool exceptionOccurred = false;

			// the border-width is not necessarily specified in Unit (px, em, pt, etc.),
			// it could be specified thin, medium, thick (http://www.w3.org/TR/REC-CSS2/box.html#propdef-border-width)
			try
			{
				width = Unit.Parse(val);
			}
			catch
			{
				exceptionOccurred = true;
			}
			if(exceptionOccurred)
			{
				if(val == "thin")
				{
					width = Unit.Pixel(2);
				}
				else if(val == "medium")
				{
					width = Unit.Pixel(4);
				}
				else if(val == "thick")
				{
					width = Unit.Pixel(6);
				}
			}

			return width;
		}

		/// <summary>
		/// Classifies one token of a side shorthand by trying, in this order, a border-style
		/// keyword in any case, a width starting with a digit, the width keywords thin, medium and
		/// thick (2, 4 and 6 pixels), and then a color. For example "2px" sets Width, "DASHED" sets
		/// Style and "#00ff00" sets Color. Callers must pass a non-empty token because its first
		/// character is read.
		/// </summary>
		private void SetBorderDetail( string value, CssBorderDetail borderDetail )
		{
			if( borderStyleMap.ContainsKey( value.ToLower() ) ) 
				borderDetail.Style = borderStyleMap[ value.ToLower() ];
			else if (Char.IsDigit( value[0] ) )
			{
				// Unlike GetBorderWidth, an unparsable digit-led token such as "1xyz" is not
				// caught here, so the Unit.Parse exception reaches the caller.
				borderDetail.Width = Unit.Parse( value );
			}
			else if (value == "thin")
			{
				borderDetail.Width = Unit.Pixel(2);
			}
			else if (value == "medium")
			{
				borderDetail.Width = Unit.Pixel(4);
			}
			else if (value == "thick")
			{
				borderDetail.Width = Unit.Pixel(6);
			}
			else if (value == "inherit")
			{
				return;
			}
			else
			{
				// Conversion failures are swallowed, so a word that is no color leaves the side's
				// color unchanged.
				ColorConverter cc = new ColorConverter();
				try 
				{
					borderDetail.Color = (Color)cc.ConvertFromString( value );
				}
				catch
				{
				}
			}
		}

		private static void InitBorderStyleMap( )
		{
			borderStyleMap.Add( "dashed", BorderStyle.Dashed );
			borderStyleMap.Add( "dotted", BorderStyle.Dotted );
			borderStyleMap.Add( "double", BorderStyle.Double );
			borderStyleMap.Add( "groove", BorderStyle.Groove );
			borderStyleMap.Add( "hidden", BorderStyle.Hidden );
			borderStyleMap.Add( "inherit", BorderStyle.Inherit );
			borderStyleMap.Add( "inset", BorderStyle.Inset );
			borderStyleMap.Add( "none", BorderStyle.None );
			borderStyleMap.Add( "outset", BorderStyle.Outset );
			borderStyleMap.Add( "ridge", BorderStyle.Ridge );
			borderStyleMap.Add( "solid", BorderStyle.Solid );
		}

		#region ICssStyleAttribute Members

		/// <summary>
		/// Applies one parsed declaration, where prop2 names a side or a root field and prop3 a
		/// field of that side. For example, prop2 "top" with prop3 "color" lands the value on
		/// Top.Color. Both parts are capitalised to match this class's public property names for
		/// the TypeDescriptor lookups.
		/// </summary>
		public void SetProperty(CssAttribute attribute, string prop2, string prop3)
		{		
			string value = attribute.Value;

			// assumes fully qualified name
			if( prop2.Length > 0 )
			{
				char pc = prop2[ 0 ];
				// Only the first letter is raised, so "top" becomes "Top"; the rest of the text is
				// kept as given.
				prop2 = pc.ToString( ).ToUpper( ) + prop2.Remove( 0, 1 );
				if( prop3.Length > 0 )
				{
					// border-properties
					prop3 = prop3[ 0 ].ToString( ).ToUpper( ) + prop3.Remove( 0, 1 );

                    // prop2 has to name a property of this class here, because the lookup result
                    // is used directly. For "Top" this returns the side object, created by its
                    // getter if needed, which is then searched for prop3.
                    object borderProps = TypeDescriptor.GetProperties(this )[ prop2 ].GetValue( this );
                    PropertyDescriptor propDescriptor = TypeDescriptor.GetProperties(borderProps)[prop3];

					if( propDescriptor != null )
					{
						// The current value only selects the conversion; for a side it is the
						// effective value falling back to the root, so it carries the property's
						// type.
						propDescriptor.SetValue(
							borderProps,
							ResolveValueFromType( propDescriptor.GetValue( borderProps ), value ) );
					}

					// Set the important flag if it exists
                    propDescriptor = TypeDescriptor.GetProperties(borderProps)[prop3 + "Important"];
					if( propDescriptor != null )
					{
						propDescriptor.SetValue( borderProps, attribute.Important );
					}
				}
				else
				{			
                    PropertyDescriptor propDescriptor = TypeDescriptor.GetProperties(this)[prop2];
					if( propDescriptor != null )
					{
                        // A side shorthand such as border-top: 1px solid red. The side's Important
                        // flag is set once, then each space-separated token is classified by
                        // SetBorderDetail, so the order of the tokens does not matter.
                        if (prop2 == "Top" || prop2 == "Left" || prop2 == "Bottom" || prop2 == "Right")
						{							
                            // set the important flag
                            object borderProps = propDescriptor.GetValue(this);
                            PropertyDescriptor importantDescriptor = TypeDescriptor.GetProperties(borderProps)["Important"];
							if( importantDescriptor != null )
							{
                                importantDescriptor.SetValue(borderProps, attribute.Important);
							}

                            // Splitting on single spaces yields empty strings for runs of spaces;
                            // the length check skips them.
                            foreach (string v in value.Split(new char[] { ' ' }))
                            {
                                value = v.Replace(" ", "");
                                if (value.Length > 0)
                                {
                                    object borderDetail = propDescriptor.GetValue(this);
                                    SetBorderDetail(value, (CssBorderDetail)borderDetail);
                                }
                            }
						}
						else
						{
                            // Set the important flag if it exists
                            PropertyDescriptor propImportant = TypeDescriptor.GetProperties(this)[prop2 + "Important"];
                            if (propImportant != null)
                            {
                                propImportant.SetValue(this, attribute.Important);
                            }

							// shortcut properties
							//  (border: [border-width] [border-style] [border-color]
							//  (border-top: [border-color] [border-style] [border-width]
							string[] values = value.Split( new char[] {' '} );
							// i counts the tokens already handed to sides and picks the next side
							// in Top, Right, Bottom, Left order.
							int i = 0;
							string[] borders	= new string[] {	"Top",
																"Right", 
																"Bottom", 
																"Left"	};

							// Tokens are spread over the sides in order, never past the fourth
							// side. For example "1px 2px" gives Top 1px and Right 2px with i = 2,
							// leaving Bottom and Left on the root width, while "solid dashed
							// dotted double" sets all four styles.
							for( int j = 0; (j < values.Length) && (i < borders.Length); j++ )
							{				
								string v = values[ j ].Replace( " ", "" );

								// We will never have a shortcut border setting 
								// with only two properties where the order is 
								// [border-style] [border-color/width].  We
								// will always have either
								//  [border-width] [border-style] [border-color]
								// or
								//  [border-color] [border-style] [border-width]
								// Therefore, if the last item is the second in the
								// list --and there is one item in the current border
								// object-- we want to make sure we do *not* assign
								// the last value as the border width.
								// i.e. border-top:1px solid
								if( (j + 1) == values.Length && i == 0 )
									break;

								if( v.Length > 0 )
								{
                                    PropertyDescriptor propDesc = TypeDescriptor.GetProperties(this)[borders[i]];
                                    if (propDesc != null)
                                    {
                                        object borderProps = propDesc.GetValue(this);
                                        // prop2 is now a root field name such as "Color", looked
                                        // up again on the side object.
                                        PropertyDescriptor borderPropsDesc = TypeDescriptor.GetProperties(borderProps)[prop2];

                                        if (borderPropsDesc != null)
                                        {
                                            borderPropsDesc.SetValue(borderProps, ResolveValueFromType(borderPropsDesc.GetValue(borderProps), v));
                                        }

                                        // get/set important property
                                        borderPropsDesc = TypeDescriptor.GetProperties(borderProps)[prop2 + "Important"];
                                        if (borderPropsDesc != null)
                                        {
                                            borderPropsDesc.SetValue(borderProps, attribute.Important);
                                        }
									}									
									i++;
								}
							}
							// When at most one side received a token, the whole value goes to the
							// root field. For "border-color: red" the loop breaks before assigning
							// anything, i stays 0, and this.Color becomes red, so every side
							// without its own color reports it. In the i == 1 case the first side
							// also keeps the token it was given.
							if( i <= 1 )
							{
                                propDescriptor = TypeDescriptor.GetProperties(this)[prop2];
                                if (propDescriptor != null)
								{
									object obj = propDescriptor.GetValue( this );
                                    propDescriptor.SetValue(this, ResolveValueFromType(obj, value));
								}
							}
						}
					}				
				}			
			}
			else
			{
				// With no prop2 this is the plain border shorthand: every non-empty token is
				// classified and written to all four sides. So "1px solid red" gives each side its
				// own width, style and color, while the root values stay as they were.
				string[] values = value.Split( new char[] { ' ' } );
				string[] borders = new string[] { "Top", "Bottom", "Left", "Right" };

				// Unless we're dealing with a border color
				// assume the "!important" flag is applicable for the
				// border overall
				this.important = attribute.Important;

				for( int i = 0; i < values.Length; i++ )
				{
					string v = values[ i ].Replace( " ", "" );
					if( v.Length > 0 )
					{
						foreach( string border in borders )
						{
                            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)[border];
							object obj = descriptor.GetValue( this );
							SetBorderDetail( v, (CssBorderDetail)obj );
						}
					}
				}
			}
		}

		#endregion

		#region IsDirty
		/// <summary>
		/// Reports whether anything is set: any root value, or any side flag left by the last
		/// EnsureDirtyFlags run. Side values are not compared here, so a value set only on a side
		/// shows up only through these flags, which this class computes in ToString.
		/// </summary>
		public bool IsDirty()
		{
			if( this.Style != BorderStyle.NotSet ||
				this.Width != Unit.Empty ||
				this.Color != System.Drawing.Color.Empty )
				return true;

			if( this.Top.WidthDirty || 
				this.Bottom.WidthDirty ||
				this.Right.WidthDirty ||
				this.Left.WidthDirty )
				return true;

			if( this.Top.StyleDirty || 
				this.Bottom.StyleDirty ||
				this.Right.StyleDirty ||
				this.Left.StyleDirty )
				return true;

			if( this.Top.ColorDirty || 
				this.Bottom.ColorDirty ||
				this.Right.ColorDirty ||
				this.Left.ColorDirty )
				return true;

			return false;
		}
		#endregion //IsDirty

		#region ToString
		/// <summary>
		/// Overrides ToString.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder( );
		
			// if this is dirty, it means the border-top, border-left, etc. do not have
			// any values that aren't equal to the "root" values
			if( this.Style != BorderStyle.NotSet &&
				this.Width != Unit.Empty &&
				this.Color != Color.Empty )
			{
				// One border shorthand is written only when all three root values are set, e.g.
				// border:solid 1px followed by the HTML form of the color. Otherwise each set root
				// value gets its own longhand below.
				sb.Append( "	border:" + this.Style.ToString().ToLower() + " " + this.Width.ToString() + " " + ColorTranslator.ToHtml(this.Color) );
				if( this.Important )
					sb.Append( " !important" );
				sb.Append( ";\r\n" );
			}
			else
			{
				if( this.Style != BorderStyle.NotSet )
				{
					sb.Append( "	border-style:" + this.Style.ToString().ToLower() );
					if( this.StyleImportant )
						sb.Append( " !important" );
					sb.Append( ";\r\n" );
				}

				if( this.Width != Unit.Empty )
				{
					sb.Append( "	border-width:" + this.Width.ToString() );
					if( this.WidthImportant )
						sb.Append( " !important" );
					sb.Append( ";\r\n" );
				}

				if( this.Color != Color.Empty )
				{
					sb.Append( "	border-color:" + ColorTranslator.ToHtml(this.Color ) );
					if( this.ColorImportant )
						sb.Append( " !important" );
					sb.Append( ";\r\n" );
				}
			}

			// Sides are listed in CSS order (top, right, bottom, left), matching sides[] by index
			// and the four-value shorthands below.
			ArrayList borders = new ArrayList( new object[]{ 
				this.Top, this.Right, this.Bottom, this.Left } );

			string[] sides = new string[]{ "top", "right", "bottom", "left" };
			for( int i = 0; i < borders.Count; i++ )
			{
				CssBorderDetail border = (CssBorderDetail)borders[i];
				// Recomputes the side's flags against the root. A field counts as dirty only when
				// the side's effective value is set and differs from the root, so a side that
				// relies on fallback never counts.
				border.EnsureDirtyFlags( this );

				// A side that differs in all three fields gets its own shorthand. Clearing its
				// flags afterwards stops the four-value and per-side steps below from writing it
				// again. After border: 1px solid red with no root values, each of the four sides
				// is written this way.
				if( border.AllDirty )
				{
					sb.Append(	"	border-" + 
						sides[i] + ":" + 
						border.Style.ToString().ToLower() + " " + 
						border.Width.ToString() + " " + 
						ColorTranslator.ToHtml(border.Color) );

					if( border.Important )
							sb.Append( " !important" );

					sb.Append( ";\r\n" );
					border.ResetDirtyFlags();
				}
			}

			//
			// check the various dirty flags
			//

			// WidthDirty
			if( this.Top.WidthDirty && this.Bottom.WidthDirty && 
				this.Right.WidthDirty && this.Left.WidthDirty )
			{
					// Reached only when every side has a width differing from the root and no side
					// was consumed above. For example, widths 1px, 2px, 1px, 2px over an empty
					// root give border-width:1px 2px 1px 2px, and the flags are then cleared so no
					// per-side widths follow.
					sb.Append(	"	border-width:" + 
						this.Top.Width.ToString() + " " + 
						this.Right.Width.ToString() + " " + 
						this.Bottom.Width.ToString() + " " + 
						this.Left.Width.ToString() );
					
					if( this.WidthImportant )
							sb.Append( " !important" );

					sb.Append( ";\r\n" );

					Top.WidthDirty = Bottom.WidthDirty =
						Right.WidthDirty = Left.WidthDirty = false;
			}

			// StyleDirty
			if( this.Top.StyleDirty && this.Bottom.StyleDirty && 
				this.Right.StyleDirty && this.Left.StyleDirty )
			{
					// Same four-value scheme for styles; the following block does the same for
					// colors.
					sb.Append(	"	border-style:" + 
						this.Top.Style.ToString().ToLower() + " " + 
						this.Right.Style.ToString().ToLower() + " " + 
						this.Bottom.Style.ToString().ToLower() + " " + 
						this.Left.Style.ToString().ToLower() );

					if( this.StyleImportant )
							sb.Append( " !important" );

					sb.Append( ";\r\n" );

					Top.StyleDirty = Bottom.StyleDirty =
						Right.StyleDirty = Left.StyleDirty = false;
			}
			
			// ColorDirty
			if( this.Top.ColorDirty && this.Bottom.ColorDirty && 
				this.Right.ColorDirty && this.Left.ColorDirty )
			{
				sb.Append(	"	border-color:" + 
					ColorTranslator.ToHtml(this.Top.Color) + " " + 
					ColorTranslator.ToHtml(this.Right.Color) + " " + 
					ColorTranslator.ToHtml(this.Bottom.Color) + " " + 
					ColorTranslator.ToHtml(this.Left.Color) );

				if( this.ColorImportant )
					sb.Append( " !important" );

				sb.Append( ";\r\n" );

				Top.ColorDirty = Bottom.ColorDirty =
					Right.ColorDirty = Left.ColorDirty = false;
			}

			//check for any detail-specific dirty flags
			for( int i = 0; i < borders.Count; i++ )
			{
				// Flags still raised after the grouped steps become single longhands; for example
				// root width 1px with Top width 2px yields only border-top-width:2px. These flags
				// are not cleared, so IsDirty sees them afterwards.
				CssBorderDetail border = (CssBorderDetail)borders[i];

				if( border.WidthDirty )
				{
					sb.Append(	"	border-" + 
						sides[i] + "-width:" + 
						border.Width.ToString() );

					if( border.WidthImportant )
							sb.Append( " !important" );

					sb.Append( ";\r\n" );
				}

				if( border.StyleDirty )
				{
					sb.Append(	"	border-" + 
						sides[i] + "-style:" + 
						border.Style.ToString().ToLower() );

					if( border.StyleImportant )
						sb.Append( " !important" );

					sb.Append( ";\r\n" );
				}

				if( border.ColorDirty )
				{
					sb.Append(	"	border-" + 
						sides[i] + "-color:" + 
						ColorTranslator.ToHtml(border.Color) );

					if( border.ColorImportant )
						sb.Append( " !important" );

					sb.Append( ";\r\n" );
				}
			}

			// Collapse does not depend on the side logic and is written last, when set.
			if( this.collapse != BorderCollapse.NotSet )
				sb.Append( "	border-collapse:" + this.collapse.ToString() + ";\r\n" );

			return sb.ToString();			
		}
		#endregion //ToString

		#region CompareStyle

		/// <summary>
		/// Compares the side's effective values with the root. For a side of this border, an unset
		/// field falls back to the root and therefore always matches.
		/// </summary>
		public bool CompareStyle( CssBorderDetail detail )
		{
			return detail.Color == this.Color &&
				detail.Width == this.Width &&
				detail.Style == this.Style;
		}

		#endregion //CompareStyle

		#region MergeWith

		/// <summary>
		/// Root values are merged first because the root setters clear each side's own values; the
		/// side merges after that then bring back the other border's side values. The other
		/// border's side getters fall back to its root, so a root value set there also reaches
		/// these sides as explicit values. Unset values (Empty or NotSet) never overwrite anything.
		/// </summary>
		public void MergeWith( CssBorder border )
		{
			if( !(border.Color.IsEmpty) )
				this.Color = border.Color;

			if( !(border.Width.IsEmpty) )
				this.Width = border.Width;

			if( border.Style != BorderStyle.NotSet )
				this.Style = border.Style;

			if( border.Collapse != BorderCollapse.NotSet )
				this.Collapse = border.Collapse;

			this.Top.MergeWith( border.Top );
			this.Left.MergeWith( border.Left );
			this.Right.MergeWith( border.Right );
			this.Bottom.MergeWith( border.Bottom );
        }

        #endregion //MergeWith

        #endregion //Methods
    }
    #endregion //CssBorder
}
