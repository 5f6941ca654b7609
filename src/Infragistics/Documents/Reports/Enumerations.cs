#region Using Directives

using System;
using Infragistics.Web.UI.Framework;

#endregion

namespace Infragistics.Documents.Reports
{
	#region enums
	/// <summary>
    /// Specifies the background attachment
	/// </summary>
	internal enum BackgroundAttachment {
		/// <summary>
		/// Member names follow CSS keywords, with a hyphen written as an underscore, for example
		/// No_Repeat.
		/// </summary>
		NotSet,
		Inherit,
		Fixed, 
		Scroll 
	}
    /// <summary>
    /// Specifies the object position
    /// </summary>
	internal enum BackgroundPosition { 
		NotSet, 
		Inherit, 
		Bottom, 
		Center, 
		Left, 
		Right, 
		Top 
	}
    /// <summary>
    /// Specifies the background repeat type.
    /// </summary>
	internal enum BackgroundRepeat {
		NotSet, 
		Inherit, 
		No_Repeat, 
		Repeat, 
		Repeat_X, 
		Repeat_Y 
	}
    /// <summary>
    /// Specifies the border collapse type
    /// </summary>
	internal enum BorderCollapse {
		NotSet, 
		Inherit, 
		Collapse, 
		Separate
	}
    /// <summary>
    /// Specifies the border style type
    /// </summary>
	internal enum BorderStyle {
		/// <summary>
		/// Shares its simple name with System.Web.UI.WebControls.BorderStyle. A file that imports
		/// both namespaces needs the full name.
		/// </summary>
		NotSet, 
		Inherit, 
		Double, 
		Groove, 
		Inset, 
		None, 
		Outset, 
		Ridge, 
		Solid, 
		Dotted, 
		Dashed, 
		Hidden
	}
    /// <summary>
    /// Specifies the cursor type
    /// </summary>
	internal enum CssCursor {
		NotSet,	
		Inherit,
		Auto,
		Crosshair,
		Default,
		E_Resize,
		Help,
		Move,
		N_Resize,
		NE_Resize,
		NW_Resize,
		Pointer,
		Progress,
		S_Resize,
		SE_Resize,
		SW_Resize,
		Text,
		W_Resize,
		Wait,
		Hand
	}
    /// <summary>
    /// Specifies the CSS properties type
    /// </summary>
	internal enum CssPropertyType {
		Color,
		Enum,
		Composite,
		Url,
		Enum_Length,
		Length,
		String,
		Font
	}
    /// <summary>
    /// Specifies the font size
    /// </summary>
	internal enum FontSize {
		NotSet, 
		Inherit, 
		Large, 
		Larger, 
		Medium, 
		Small, 
		Smaller, 
		X_Large, 
		X_Small, 
		XX_Large, 
		XX_Small
	}
    /// <summary>
    /// Specifies the font style
    /// </summary>
	internal enum FontStyle {
		/// <summary>
		/// Shares its simple name with System.Drawing.FontStyle. A file that imports both
		/// namespaces needs the full name.
		/// </summary>
		NotSet, 
		Inherit, 
		Italic, 
		Normal, 
		Oblique
	}
    /// <summary>
    /// Specifies the font variant
    /// </summary>
	internal enum FontVariant {
		NotSet, 
		Normal, 
		Small_Caps
	}
    /// <summary>
    /// Specifies the font weight
    /// </summary>
	internal enum FontWeight {
		/// <summary>
		/// Inherit is last here, so its number differs from the Inherit = 1 used by most enums in
		/// this file.
		/// </summary>
		NotSet,
		Bold, 
		Bolder, 
		Lighter, 
		Normal, 
		Inherit
	}
	/// <summary>
	/// There is no NotSet member, so default(LexType) is Keyword.
	/// </summary>
	internal enum LexType {
		Keyword,
		WhiteSpace,
		Colon,
		SemiColon,
		NewLine,
		Comment,
		LParen,
		RParen,
		String,
		Important,
		AtBlock
	}
    /// <summary>
    /// Specifies the text align
    /// </summary>
	internal enum TextAlign {
		NotSet, 
		Inherit, 
		Center, 
		Justify,
		Left,
		Right
	}
    /// <summary>
    /// Specifies the text decoration
    /// </summary>
	internal enum TextDecoration {
		NotSet,
		Underline, 
		Overline, 
		Line_Through, 
		Blink
	}
    /// <summary>
    /// Specifies the vertical align
    /// </summary>
	internal enum VerticalAlign {
		/// <summary>
		/// Inherit sits between Bottom and Middle, not second as in most enums here, so its number
		/// is 3.
		/// </summary>
		NotSet,
		Baseline,
		Bottom,
		Inherit,
		Middle,
		Sub,
		Super,
		Text_Bottom,
		Text_Top,
		Top
	}
	/// <summary>
	/// default(AttributeType) is Normal.
	/// </summary>
	internal enum AttributeType {
		Normal,
		Comment
	}
	#endregion

}
