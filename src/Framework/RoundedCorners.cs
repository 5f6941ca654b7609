using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
	/// Defines custom rounded image corner information.
	/// </summary>
	public class RoundedCorners : ObjectBase
	{
		/// <summary>
		/// Default value of Enabled property
		/// </summary>
		private const bool DefaultEnabled = false;
		/// <summary>
		/// Default size of edge images
		/// </summary>
		/// <remarks>
		/// If any default image is empty (i.e. all default ImageUrl properties for RoundedCorners are empty) then this property will not be taken into account
		/// </remarks>
		private const int DefaultEdgesSize = 15;
		/// <summary>
		/// ID (index) of the Border Image in the ViewState
		/// </summary>
		private const string CornersImageUrlID = "A";
		/// <summary>
		/// ID (index) of the Left/Right Border Image in the ViewState
		/// </summary>
		private const string LeftRightEdgesImageUrlID = "B";
		/// <summary>
		/// ID (index) of the Top/Bottom Border Image in the ViewState
		/// </summary>
		private const string TopBottomEdgesImageUrlID = "C";
		/// <summary>
		/// ID (index) of the Center Border Image in the ViewState
		/// </summary>
		private const string FillImageUrlID = "D";
		/// <summary>
		/// ID (index) of the Enabled property in the ViewState
		/// </summary>
		private const string EnabledID = "E";
		/// <summary>
		/// ID (index) of the EdgeSize property in the ViewState
		/// </summary>
		private const string EdgesSizeID = "F";

		private string _defaultCorners;
		private string _defaultLeftRightEdges;
		private string _defaultTopBottomEdges;
		private string _defaultFill;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="trackViewState">If true the properties will be persisted to the viewstate.</param>
		internal RoundedCorners(bool trackViewState)
			: base(trackViewState)
		{
		}

		#region Public Properties

		/// <summary>
		/// CornersImageUrl gets the URL of an image to use as a corner image. 
		/// </summary>
		[LocalizedDescription("LD_RoundedCorners_P_CornersImageUrl")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string CornersImageUrl
		{
			get
			{
				// Every image URL falls back to an empty string, never null, which lets IsEmpty
				// and GetRenderImage test Length safely.
				return GetValue(CornersImageUrlID, String.Empty);
			}
			set
			{
				SetValue(CornersImageUrlID, value);
			}
		}

		/// <summary>
		/// CenterImageUrl gets the URL of the image to be used for the center of the object.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_RoundedCorners_P_FillImageUrl")]
		[DefaultValue("")]
		public string FillImageUrl
		{
			get
			{
				return GetValue(FillImageUrlID, String.Empty);
			}
			set
			{
				SetValue(FillImageUrlID, value);
			}
		}

		/// <summary>
		/// LeftRightEdgesImageUrl gets the URL of the image to use for the border vertical edges. 
		/// </summary>
		[LocalizedDescription("LD_RoundedCorners_P_LeftRightEdgesImageUrl")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public virtual string LeftRightEdgesImageUrl
		{
			get
			{
				return GetValue(LeftRightEdgesImageUrlID, String.Empty);
			}
			set
			{
				SetValue(LeftRightEdgesImageUrlID, value);
			}
		}

		/// <summary>
		/// TopBottomEdgesImageUrl gets the URL of the image to use for the border horizontal edges.
		/// </summary>
		[LocalizedDescription("LD_RoundedCorners_P_TopBottomEdgesImageUrl")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public virtual string TopBottomEdgesImageUrl
		{
			get
			{
				return GetValue(TopBottomEdgesImageUrlID, String.Empty);
			}
			set
			{
				SetValue(TopBottomEdgesImageUrlID, value);
			}
		}

		/// <summary>
		/// Enabled determines if the corners should be rendered or not. 
		/// </summary>
		[LocalizedDescription("LD_RoundedCorners_P_Enabled")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultEnabled)]
		public virtual bool Enabled
		{
			get
			{
				return GetValue(EnabledID, DefaultEnabled);
			}
			set
			{
				SetValue(EnabledID, value);
			}
		}    

		/// <summary>
		/// EdgesSize gets or sets the size of the border images.
		/// </summary>
		[LocalizedDescription("LD_RoundedCorners_P_EdgesSize")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultEdgesSize)]
		public int EdgesSize
		{
			get
			{
				return GetValue(EdgesSizeID, DefaultEdgesSize);
			}
			set
			{
				SetValue(EdgesSizeID, value);
			}
		}

		/// <summary>
		/// RenderingType defines the way the corners should be rendered
		/// </summary>
		/// <seealso cref="RoundedCornersType"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual RoundedCornersType RenderingType
		{
			get
			{
				return RoundedCornersType.Full;
			}
		}

		/// <summary>
		/// LeftOrTopHalf defines where the half is located, only works if HalfOnly returns true
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual DefaultableBoolean LeftOrTopHalf
		{
			get
			{
				return DefaultableBoolean.NotSet;
			}
		}

		/// <summary>
		/// Sets the default URLs for the images
		/// </summary>
		/// <param name="corners">The URL of the corners image</param>
		/// <param name="leftRightEdges">the URL of the image used for left/right edges rendering</param>
		/// <param name="topBottomEdges">the URL of the image used for top/bottom edges rendering</param>
		/// <param name="fill">The URL of the image used for the not border place</param>
		public void SetDefaultImages(string corners, string leftRightEdges, string topBottomEdges, string fill)
		{
			_defaultCorners = corners;
			_defaultLeftRightEdges = leftRightEdges;
			_defaultTopBottomEdges = topBottomEdges;
			_defaultFill = fill;
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Gets a value indicating whether there are any rounded corner properties set.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// when IsDataPossible is false this object has no viewstate data and 
				// should be considered empty
				if (!this.IsDataPossible)
					return true;

				// check all the different properties to see if anything is set
				return CornersImageUrl.Length == 0 &&
					FillImageUrl.Length == 0 &&
					LeftRightEdgesImageUrl.Length == 0 &&
					TopBottomEdgesImageUrl.Length == 0 &&
					!Enabled && EdgesSize == DefaultEdgesSize;
			}
		}

		/// <summary>
		/// Returns a description of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			if (IsEmpty) return String.Empty;

			// Falls back to a fixed English text when the localized resource is missing or blank.
			string ret = SR.GetString("LD_HasData");
			if (ret != null && ret.Length > 0) return ret;
			return "(Has Data)";
		}
		#endregion

		/// <summary>
		/// Gets the URL of the image to render for the given location.
		/// </summary>
		/// <param name="location">The location of the image.</param>
		/// <returns>The URL of the image.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual string GetRenderImage(RoundedCornersImageID location)
		{
			string ret;
			switch (location)
			{
				case RoundedCornersImageID.LeftRight:
					ret = LeftRightEdgesImageUrl;
					if (ret.Length != 0)
						return ret;
					// An explicitly set URL wins; otherwise the value passed to SetDefaultImages
					// is used, which stays null until that method is called.
					return _defaultLeftRightEdges;
				case RoundedCornersImageID.TopBottom:
					ret = TopBottomEdgesImageUrl;
					if (ret.Length != 0)
						return ret;
					return _defaultTopBottomEdges;
				case RoundedCornersImageID.Center:
					ret = FillImageUrl;
					if (ret.Length != 0)
						return ret;
					return _defaultFill;
				default:
					ret = CornersImageUrl;
					if (ret.Length != 0)
						return ret;
					return _defaultCorners;
			}
		}

		/// <summary>
		/// Generates the rounded corners html
		/// </summary>
		/// <param name="writer"></param>
		/// <remarks>
		/// Do not override this method but use the RenderImpl family of methods
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Render(HtmlTextWriter writer)
		{
			// Nothing is written when disabled, so the caller's container gets no inner divs.
			if (!Enabled)
				return;
			string fill = null;
			string corners = GetRenderImage(RoundedCornersImageID.Corner);
			string leftRightEdges = GetRenderImage(RoundedCornersImageID.LeftRight);
			string topBottomEdges = GetRenderImage(RoundedCornersImageID.TopBottom);
			string fillOrCorner = null;
			RoundedCornersType renderType = RenderingType;
			if (renderType == RoundedCornersType.Full)
			{
				fill = GetRenderImage(RoundedCornersImageID.Center);
				RenderFull(writer, corners, topBottomEdges, leftRightEdges, fill, EdgesSize);
				return;
			}
			// Bars use only one edge image: the left/right one for vertical bars, the top/bottom
			// one otherwise.
			fillOrCorner = renderType == RoundedCornersType.Vertical ? leftRightEdges : topBottomEdges;
			// NotSet draws the whole bar; True or False draw only the left/top or the right/bottom
			// half.
			if (LeftOrTopHalf == DefaultableBoolean.NotSet)
				RenderBar(writer, renderType == RoundedCornersType.Vertical, corners, fillOrCorner, EdgesSize);
			else
				RenderHalfBar(writer, renderType == RoundedCornersType.Vertical, corners, fillOrCorner, EdgesSize, LeftOrTopHalf == DefaultableBoolean.True);
		}

		/// <summary>
		/// Generates the rounded corners html for bars (only with 2 corners and vertical or horizontal fill)
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="vert"></param>
		/// <param name="corners"></param>
		/// <param name="fill"></param>
		/// <param name="edge"></param>
		/// <param name="leftOrTop"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void RenderHalfBar(HtmlTextWriter writer, bool vert, 
			string corners, string fill, int edge, bool leftOrTop)
		{
			string honepx = "50%";
			// Placing the second half at 49.97% rather than 50% makes it overlap the first
			// slightly so no gap shows between them.
			string hhpx = "49.97%";
			const string oneonehundredpx = "100%";
			writer.AddStyleAttribute("font-size", "1px");
			writer.AddStyleAttribute("line-height", "1px");
			RenderAbsDiv(writer, oneonehundredpx, oneonehundredpx);
			// Invariant culture keeps the number free of locale separators, so an edge of 15
			// yields "15px" and "-15px".
			string edgepx = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}px", edge);
			string invpx = String.Format(System.Globalization.CultureInfo.InvariantCulture, "-{0}", edgepx);
			string bg;
			const string tr = "top right";
			const string bl = "bottom left";
			// Chooses which corner of the sprite to show; for example a vertical bar's left/top
			// half uses "bottom left".
			string s = leftOrTop ? (vert ? bl : tr) : (vert ? tr : bl);
			corners = String.Format(System.Globalization.CultureInfo.InvariantCulture, "url({0})", corners);
			bg = leftOrTop ? corners : String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", corners, s);
			RenderDiv(writer, honepx, oneonehundredpx, bg, vert, null, null, null);
			bg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", corners, leftOrTop ? s : "bottom right");
			RenderDiv(writer, honepx, oneonehundredpx, bg, vert, hhpx, null, null);
			fill = String.Format(System.Globalization.CultureInfo.InvariantCulture, "url({0})", fill);
			bg = leftOrTop ? fill : String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", fill, s);
			RenderDiv(writer, honepx, oneonehundredpx, bg, vert, edgepx, null, null);
			RenderDiv(writer, honepx, oneonehundredpx, bg, vert, honepx, null, invpx);
			// Closes the absolute div opened by RenderAbsDiv above; every begin must be matched
			// here.
			writer.RenderEndTag();
		}

		/// <summary>
		/// Generates the rounded corners html for bars (only with 2 corners and vertical or horizontal fill)
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="vert"></param>
		/// <param name="corners"></param>
		/// <param name="fill"></param>
		/// <param name="edge"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void RenderBar(HtmlTextWriter writer, bool vert, string corners, string fill, int edge)
		{
			// A vertical bar passes its fill as the left/right image and null for top/bottom,
			// which flips the swap flag used inside RenderFull.
			RenderFull(writer, corners, 
				vert ? null : fill, vert ? fill : null, null, edge);
		}

		/// <summary>
		/// Generates the rounded corners html
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="corners"></param>
		/// <param name="fill"></param>
		/// <param name="edge"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void RenderFull(HtmlTextWriter writer, string corners, 
			string fillTopBottom, string fillLeftRight, string fill, int edge)
		{
			writer.AddStyleAttribute("font-size", "1px");
			writer.AddStyleAttribute("line-height", "1px");
			RenderAbsDiv(writer, "100%", "100%"); //absolute div
			// Width 51% against 50% makes neighbouring quarters overlap by about one percent so no
			// seam appears between them.
			const string honepx = "50%", hhpx = "49.97%", honempxpx = "51%";
			string edgepx = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}px", edge);
			string invpx = String.Format(System.Globalization.CultureInfo.InvariantCulture, "-{0}", edgepx);
			const string tr = "top right";
			const string bl = "bottom left";
			corners = String.Format(System.Globalization.CultureInfo.InvariantCulture, "url({0})", corners);
			// The four corner divs each show one quarter of the same corners image, positioned via
			// the background-position keyword appended to the url.
			RenderDiv(writer, honepx, honempxpx, corners, false, null, null, null);
			string pos = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", corners, bl);
			RenderDiv(writer, honempxpx, honepx, pos, false, null, hhpx, null);
			pos = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", corners, tr);
			RenderDiv(writer, honepx, honepx, pos, false, hhpx, null, null);
			pos = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} bottom right", corners);
			RenderDiv(writer, honepx, honepx, pos, false, hhpx, hhpx, null);
			// When no top/bottom image is given the left/right image is drawn instead with width
			// and height swapped, which is how vertical bars reuse this method.
			bool bClassH = fillTopBottom == null;
			string posH = bClassH ? tr : bl;
			fillTopBottom = String.Format(System.Globalization.CultureInfo.InvariantCulture, "url({0})",
			String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", bClassH ? fillLeftRight : fillTopBottom));
			RenderDiv(writer, honepx, honempxpx, fillTopBottom, bClassH, edgepx, null, null);
			RenderDiv(writer, honepx, honempxpx, fillTopBottom, bClassH, honepx, null, invpx);
			pos = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", fillTopBottom, posH);
			RenderDiv(writer, honepx, honepx, pos, bClassH, edgepx, hhpx, null);
			RenderDiv(writer, honepx, honepx, pos, bClassH, honepx, hhpx, invpx);
			// The side fills and centre are drawn only for full rendering, where a fill image is
			// passed; bars pass null and stop after the edges.
			if (fill != null)
			{
				posH = tr;
				fillLeftRight = String.Format(System.Globalization.CultureInfo.InvariantCulture, "url({0})", fillLeftRight);
				RenderDiv(writer, honepx, honempxpx, fillLeftRight, true, edgepx, null, null);
				RenderDiv(writer, honepx, honempxpx, fillLeftRight, true, honepx, null, invpx);
				pos = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", fillLeftRight, posH);
				RenderDiv(writer, honepx, honepx, pos, true, edgepx, hhpx, null);
				RenderDiv(writer, honepx, honepx, pos, true, honepx, hhpx, invpx);
				fill = String.Format(System.Globalization.CultureInfo.InvariantCulture, "url({0})", fill);
				RenderDiv(writer, honepx, honepx, fill, false, edgepx, edgepx, null);
				RenderDiv(writer, honepx, honepx, fill, true, hhpx, edgepx, invpx);
				RenderDiv(writer, honepx, honepx, fill, false, hhpx, edgepx, invpx);
				// This margin is added before RenderDiv, which adds its own margin for the same
				// element, so the last div carries both offsets.
				writer.AddStyleAttribute("margin-top", invpx);
				RenderDiv(writer, honepx, honepx, fill, false, hhpx, hhpx, invpx);
			}
			// Closes the outer absolute div; the writer must be in the same nesting state as on
			// entry.
			writer.RenderEndTag();
		}

		private static void RenderAbsDiv(HtmlTextWriter writer, string width, string height)
		{
			writer.AddStyleAttribute("position", "absolute");
			writer.AddStyleAttribute("width", width);
			writer.AddStyleAttribute("height", height);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
		}

		private static void RenderDiv(HtmlTextWriter writer, string width, string height,
			string back, bool swap, string left, string top, string margin)
		{
			// Attributes are queued on the writer and applied to the next tag, so they must all be
			// added before RenderAbsDiv opens the div.
			writer.AddStyleAttribute("background", back);
			if (margin != null)
				writer.AddStyleAttribute(swap ? "margin-top" : "margin-left", margin);
			// Swapping exchanges width with height and left with top, turning a horizontal strip
			// into a vertical one with the same arguments.
			if (swap)
			{
				string tmp = width;
				width = height;
				height = tmp;
				tmp = left;
				left = top;
				top = tmp;
			}
			if (left != null)
				writer.AddStyleAttribute("left", left);
			if (top != null)
				writer.AddStyleAttribute("top", top);
			RenderAbsDiv(writer, width, height);
			writer.RenderEndTag();
		}

		/// <summary>
		/// Generates the rounded corners html container
		/// </summary>
		/// <param name="writer"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void RenderBeginTag(HtmlTextWriter writer)
		{
			// The relative container is what the absolute inner divs position against; it must be
			// open before Render and closed by the caller.
			writer.AddStyleAttribute("position", "relative");
			writer.AddStyleAttribute("width", "100%");
			writer.AddStyleAttribute("height", "100%");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
		}


		/// <summary>
		/// Generates the rounded corners html
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="corners"></param>
		/// <param name="fill"></param>
		/// <param name="edge"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void RenderCssFull(HtmlTextWriter writer, string corners,
			string fillTopBottom, string fillLeftRight, string fill, int edge)
		{
		
			writer.AddStyleAttribute("position", "absolute");
			writer.AddStyleAttribute("width", "100%");
			writer.AddStyleAttribute("height", "100%");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);

			const string honepx = "50%", hhpx = "49.97%", honempxpx = "51%";
			// CSS-class edges are offset one pixel more than the image ones; for an edge of 15
			// these use "16px" and "-16px" until reset below.
			string edgepx = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}px", edge + 1);
			string invpx = String.Format(System.Globalization.CultureInfo.InvariantCulture, "-{0}", edgepx);
			const string tr = "top right";
			const string bl = "bottom left";
			
			RenderCssElem(writer, honepx, honempxpx, corners, false, null, null, null, null);
			String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", corners, bl);
			RenderCssElem(writer, honempxpx, honepx, corners, false, null, hhpx, null, bl);
			String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", corners, tr);
			RenderCssElem(writer, honepx, honepx, corners, false, hhpx, null, null, tr);
			String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} bottom right", corners);
			RenderCssElem(writer, honepx, honepx, corners, false, hhpx, hhpx, null, "bottom right");
			RenderCssElem(writer, honepx, honempxpx, fillTopBottom, false, edgepx, null, null, null);
			RenderCssElem(writer, honepx, honempxpx, fillTopBottom, false, honepx, null, invpx, null);
			RenderCssElem(writer, honepx, honepx, fillTopBottom, false, edgepx, hhpx, null, "bottom left");
			RenderCssElem(writer, honepx, honepx, fillTopBottom, false, honepx, hhpx, invpx, "bottom left");
			RenderCssElem(writer, honempxpx, honepx, fillLeftRight, true, null, edgepx, null, null);
			RenderCssElem(writer, honempxpx, honepx, fillLeftRight, true, null, honepx, invpx, null);
			RenderCssElem(writer, honepx, honepx, fillLeftRight, true, hhpx, edgepx, null, "top right");
			RenderCssElem(writer, honepx, honepx, fillLeftRight, true, hhpx, honepx, invpx, "top right");

			// The centre pieces go back to the plain edge size, so they sit one pixel inside the
			// edge strips.
			edgepx = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}px", edge);
			invpx = String.Format(System.Globalization.CultureInfo.InvariantCulture, "-{0}", edgepx);
			RenderCssElem(writer, honepx, honepx, fill, false, edgepx, edgepx, null, null);
			RenderCssElem(writer, honepx, honepx, fill, true, edgepx, hhpx, invpx, null);
			RenderCssElem(writer, honepx, honepx, fill, false, hhpx, edgepx, invpx, null);
			writer.AddStyleAttribute("margin-top", invpx);
			RenderCssElem(writer, honepx, honepx, fill, false, hhpx, hhpx, invpx, null);

			writer.RenderEndTag();
		}

		private static void RenderCssElem(HtmlTextWriter writer, string width, string height,
			string back, bool swap, string left, string top, string margin, string pos)
		{
			if (pos != null)
				writer.AddStyleAttribute("background-position", pos);
			// Here the image arguments are CSS class names rather than URLs; the picture comes
			// from the stylesheet and only the position is set inline.
			writer.AddAttribute("class", back);
			if (margin != null)
				writer.AddStyleAttribute(swap ? "margin-top" : "margin-left", margin);
			if (left != null)
				writer.AddStyleAttribute("left", left);
			if (top != null)
				writer.AddStyleAttribute("top", top);
			// Unlike RenderDiv, width and height are never swapped here; the swap flag only picks
			// which margin side receives the offset.
			writer.AddStyleAttribute("width", width);
			writer.AddStyleAttribute("height", height);
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			writer.RenderEndTag();
		}

	}
}
