using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Text;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Provides logic for rendering web tab control on client side.
	/// </summary>
	public class TabRenderer : RendererBase
	{
		internal const string ScrollLeftImageDef = "scrollLeft.gif";
		internal const string ScrollRightImageDef = "scrollRight.gif";
		internal const string ScrollUpImageDef = "scrollUp.gif";
		internal const string ScrollDownImageDef = "scrollDown.gif";

		internal const string ScrollLeftHoverImageDef = "scrollLeftHov.gif";
		internal const string ScrollRightHoverImageDef = "scrollRightHov.gif";
		internal const string ScrollUpHoverImageDef = "scrollUpHov.gif";
		internal const string ScrollDownHoverImageDef = "scrollDownHov.gif";

		internal const string ScrollLeftPressedImageDef = "scrollLeftPres.gif";
		internal const string ScrollRightPressedImageDef = "scrollRightPres.gif";
		internal const string ScrollUpPressedImageDef = "scrollUpPres.gif";
		internal const string ScrollDownPressedImageDef = "scrollDownPres.gif";

		internal const string ScrollLeftDisabledImageDef = "scrollLeftDis.gif";
		internal const string ScrollRightDisabledImageDef = "scrollRightDis.gif";
		internal const string ScrollUpDisabledImageDef = "scrollUpDis.gif";
		internal const string ScrollDownDisabledImageDef = "scrollDownDis.gif";

		internal const string CloseImageDef = "close.gif";
		internal const string CloseImageHoverDef = "closeHov.gif";
		internal const string AddImageDef = "add.gif";
		internal const string AddImageHoverDef = "addHov.gif";


		private const string ClientMarkerContentPanesHolder = "cph"; 
		private const string ClientMarkerHeader = "head";
		private const string ClientMarkerRoundedBack = "rb";
		private const string ClientMarkerScroll = "scroll";
		private const string ClientMarkerScrollButton1 = "sb1";
		private const string ClientMarkerScrollButton2 = "sb2";
		private const string ClientMarkerTabItem = "ti{0}";
		private const string ClientMarkerTabCloseButton = "cb{0}";
		private const string ClientMarkerAddTab = "ads";
		private const string ClientMarkerAddImg = "adi";
		private const string ClientMarkerNewTab = "nts";
		private const string ClientMarkerNewTabDiv = "ntc";
		private const string ClientMarkerRightSpan = "rs";

		private WebTab _tab;
		private bool _isRounded;
		private int _region;
		private int[] _map;
		private TabLocation _location;
		private TabDisplayMode _mode;
		private bool _ieVertical;
		private bool _useTextLineBreaks;
		private int _tabItemSizeInt;
		private string _tabItemSizeStr;


		/// <summary>
		/// Renders contents of a web tab control.
		/// </summary>
		/// <param name="writer">Writer to write content to.</param>
		protected internal override void RenderContents(HtmlTextWriter writer)
		{
			WebTab tab = _tab = this.Control as WebTab;
			_location = tab.TabLocation;
			_mode = tab.DisplayMode;

			_ieVertical = false;
			_useTextLineBreaks = tab.TabOrientation == Orientation.Vertical;
			if (_useTextLineBreaks)
			{
				// Vertical text does not support MultiRow or any mode above it, so those modes
				// fall back to a single row.
				if (_mode >= TabDisplayMode.MultiRow)
				{
					_mode = TabDisplayMode.SingleRow;
				}
				// On IE, vertical text uses line breaks only when LineBreaks is chosen. Otherwise
				// _ieVertical makes RenderItemText use writing-mode instead.
				if (this.RunBot.UserAgent.IsIE)
				{
					_useTextLineBreaks = tab.VerticalTextMode == TabVerticalTextMode.LineBreaks;
					_ieVertical = !_useTextLineBreaks;
				}
			}
			((TabBot)this.RunBot)._useTextLineBreaks = _useTextLineBreaks;

			if (_mode != TabDisplayMode.Scrollable)
			{
				// Later branches compare _location by its order (<= TopRight, <= BottomRight, <=
				// LeftBottom), so the masked value must still fall in the range of the intended
				// side.
				_location &= TabLocation.RightTop; // no more scrolling
			}

			// One time calculation of maping from visible 
			// to real ordering of tab items.
			this.DoMap();

			TabRoundedBackground rounded = tab.ContentPane.RoundedBackground;
			_isRounded = rounded.Enabled;

			bool design = this.DesignMode;
			bool async = tab.IsAsyncMode;
			_region = 0;

			// Render style and standard attributes:
			this.AddStyleAttributeToRender(writer); // tab.Style.CssText

			// Render standard attributes (id, style attributes: width, height)
			this.AddStandardAttributesToRender(writer);

			// Render additional attributes:
			string accessKey = string.Empty;
			if (!design)
			{
				// Outside design mode the outer div is always rendered with visibility hidden.
				writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");

				// Tab Indices
				int i = tab.TabIndex;
				if (i != 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, i.ToString(CultureInfo.InvariantCulture));

				// Access Keys
				accessKey = tab.AccessKey;
				// The access key attribute is written here only for Windows IE.
				if (accessKey.Length > 0 && this.RunBot.UserAgent.IsWinIE)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, accessKey);
					accessKey = string.Empty; // rendered outside
				}

				// Tool Tips
				string toolTip = tab.ToolTip;
				if (toolTip.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Title, toolTip);
			}
			else
			{
				if (tab.HeightOfControl.IsEmpty)
					// No definition of height causes no tab items to render
					writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "98%");
			}

			// Control CSS class:
			this.RunBot.AddMainCssClassAttribute(writer, tab.CssClasses.CssClass,
				0, ClientAttributeMain, ClientValueForLayoutAttributeMain);

			// ID - to find by client script (the ClientTarget also)
			writer.AddAttribute(HtmlTextWriterAttribute.Id, tab.ClientID);

			// Style to render
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
			int s;
			// Min and max width apply only when tabs are on top or bottom. A value of zero or less
			// writes no rule.
			if (_location <= TabLocation.BottomRight)
			{
				s = tab.ContentPane.MinWidth;
				if (s > 0)
					writer.AddStyleAttribute("min-width", string.Format(CultureInfo.InvariantCulture, "{0}px", s));
				s = tab.ContentPane.MaxWidth;
				if (s > 0)
					writer.AddStyleAttribute("max-width", string.Format(CultureInfo.InvariantCulture, "{0}px", s));
			}

			writer.RenderBeginTag(HtmlTextWriterTag.Div); // <tab1>

			bool hhz = tab.TabOrientation == Orientation.Horizontal;
			// Markup order follows the layout: top puts the header before the content, bottom puts
			// the content before the header, and left or right puts the header first.
			if (_location <= TabLocation.TopRight)
			{
				//
				// TOP, TOP-LEFT-RIGHT
				// 
				bool hl = (_location == TabLocation.TopLeft);
				this.RenderHeaderTopBottom(writer, true, hl, hhz, design);
				this.RenderContentHolder(writer, false, false, design);
			}
			else
			//
			if (_location <= TabLocation.BottomRight)
			{
				//
				// BOTTOM, BOTTOM-LEFT-RIGHT
				// 
				bool lBottom = (_location == TabLocation.BottomLeft);
				this.RenderContentHolder(writer, false, false, design);
				this.RenderHeaderTopBottom(writer, false, lBottom, hhz, design);
			}
			else
			{
				//
				// LEFT, RIGHT
				// 
				this.RenderHeaderLeftRight(writer, (_location <= TabLocation.LeftBottom),
					(_location == TabLocation.LeftTop), hhz, design);
				// Only locations after LeftBottom (the right side) get the extra inner content
				// div.
				this.RenderContentHolder(writer, (_location > TabLocation.LeftBottom), hhz, design);
			}

			writer.RenderEndTag(); // </tab1>

			TabBot bot = this.RunBot as TabBot;
			if (bot != null)
			{
				// The hover close image falls back to the normal close image, then to the default
				// file.
				string img = tab.CloseButton.HoverImageUrl;
				if (img.Length == 0)
					img = tab.CloseButton.ImageUrl;
				bot._closeImageHover = this.GetUrl(img, CloseImageHoverDef);
			}
		}

		/// <summary>
		/// Renders the top or the bottom part of the Tab UI control.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="horiz">Orientation is horizontal.</param>
		/// <param name="design">Renders for designer part.</param>
		private void RenderTabsTopBottom(HtmlTextWriter writer, bool horiz, bool design)
		{
			// Items are indexed in visible order. Indexes 0..count-1 are tabs, index count is the
			// hidden new-tab template and count+1 is the add-new item.
			WebTab tab = _tab;
			int visInd = -1;
			int count = tab.Tabs.Count;
			int j = count;
			bool mh = _mode == TabDisplayMode.MultiRow && horiz;
			bool vis = count > 0;

			// CAUTION! do not modify this condition:
			int iMoreTabs = count;
			int iAddNew = count + 1;
			bool addImgDefined = false;
			// With no tabs, the template item is still rendered even when add-new is disabled.
			if (tab.AddNewTabItem.Enabled || count == 0)
			{
				// Render "Add New Tab" item in one more row:
				count++; // ClientMarkerNewTab
				// In top or bottom layout the add-new item exists only below MultiRow. The
				// left/right variant always adds it when enabled.
				if (_mode < TabDisplayMode.MultiRow && tab.AddNewTabItem.Enabled)
				{
					// manual positioning
					count++; // ClientMarkerAddTab
					// Here the flag means an add-new item follows. It stops any tab being marked
					// last below, and it is reset per item in the main loop.
					addImgDefined = true;

					// Register images - AddNewTab - the image only ----------------------
					TabBot bot = this.RunBot as TabBot;
					if (bot != null)
					{
						string img = tab.AddNewTabItem.HoverImageUrl;
						if (img.Length == 0)
							img = tab.AddNewTabItem.ImageUrl;
						bot._addImageHover = this.GetUrl(img, AddImageHoverDef);
					}
				}
			}

			if (count < 1)
				return;

			int tabItemSize = this.CalculateTabItemSize(tab, horiz, design);

			Unit unit;
			TabItemCssClasses styles = tab.TabItemCssClasses;
			string css;
			string s;
			string cssItem = styles.CssClass;
			cssItem = this.GetCssClassAttribute(cssItem, 3); // ati-header-tab
			string cssItemOverlap = tab.CssClasses.OverlappingTabsCssClass;
			if (tab.EnableOverlappingTabs)
				cssItemOverlap = this.GetCssClassAttribute(cssItemOverlap, 9); // ati-tab-overlap

			// Tail is a Tab item itself, all borders are visible excepting the Center that is on the top
			string cssTail = styles.TailCssClass;
			cssTail = this.GetCssClassAttribute(cssTail, 5); // ati-tab-tail

			string cssCenter = styles.CenterCssClass;
			cssCenter = this.GetCssClassAttribute(cssCenter, 4); // ati-tab-center
			// Close button size
			string cssCloseButtonSize = tab.CloseButton.SizeCssClass;
			cssCloseButtonSize = this.GetCssClassAttribute(cssCloseButtonSize, 12); // ati-close-button-size
			// Text
			string cssText = styles.TextCssClass;
			cssText = this.GetCssClassAttribute(cssText, 6); // ati-tab-text
			// Mirror 
			string cssMirror = string.Empty;
			string cssMirrorCenter = string.Empty;
			if (!horiz)
			{
				cssMirror = styles.MirrorCssClass;
				cssMirror = this.GetCssClassAttribute(cssMirror, 7); // ati-tab-mirror
				cssMirrorCenter = styles.MirrorCenterCssClass;
				cssMirrorCenter = this.GetCssClassAttribute(cssMirrorCenter, 8); // ati-tab-mirror-center
			}
			// Text image
			string cssImage = styles.ImageCssClass;
			cssImage = this.GetCssClassAttribute(cssImage, 10); // ati-tab-center-image
			// Close Image - as Img
			string cssClose = tab.CloseButton.CssClass;
			cssClose = this.GetCssClassAttribute(cssClose, 11); // ati-close-button
			string cssCloseImage = tab.CloseButton.ImageUrl;
			cssCloseImage = this.GetUrl(cssCloseImage, CloseImageDef);
			string cssCloseAlt = tab.CloseButton.GetAltText();
			string cssCloseToolTip = tab.CloseButton.ToolTip;

			int sel = tab.SelectedIndex;
			int it = -1;
			bool last = false;

			ContentTabItem tabItem = null;
			if (_isRounded)
			{
				// last item - for rounded corners problem
				if (vis)
				{
					// Walks backward in visible order and flags the last visible tab. In MultiRow
					// it keeps going: a tab with NextRow starts a row, so clearing last makes the
					// next earlier visible tab the last of the previous row.
					while (j-- > 0)
					{
						tabItem = tab.Tabs[_map[j]];
						tabItem._isLast = false;

						if (!tabItem.Hidden && !addImgDefined)
						{
							if (!last)
								tabItem._isLast = true;

							last = true;
							if (!mh)
								break;
						}

						if (mh && tabItem.NextRow)
							last = false;
					}
				}
			}

			bool es = tab.TabItemStates.EnableDisabled; // else overlapping of "disabled" okay
			bool ss = tab.TabItemStates.EnableSelected;
			bool en = tab.Enabled;

			bool next = true;
			// count already includes the extra template and add-new items, so the loop runs past
			// the real tabs.
			while (++it < count)
			{
				// Parameters for individual tab item
				bool selected = false;
				bool hidden = false;
				bool disabled = !en; // to inherit from parent (all tab items disabled when renders "disabled")
				string tooltip = string.Empty;
				bool closeButtonEnabled = tab.CloseButton.Enabled;
				bool makeNewTab = it == iMoreTabs;
				TabItemCssClasses tabStyles = null; // individual

				// separate "add new" item:
				addImgDefined = false;
				if (makeNewTab)
				{
					// Design view never shows the new-tab template.
					if (design)
						continue;

					hidden = true;
				}
				else
				if (it == iAddNew)
				{
					tabStyles = tab.AddNewTabItem.CssClasses;
					tooltip = tab.AddNewTabItem.ToolTip;
					closeButtonEnabled = false;
				}
				else
				{
					// From here the flag means "this item is a real tab", and it guards every
					// tabItem access below.
					addImgDefined = true;
					tabItem = tab.Tabs[visInd = _map[it]];
					selected = tabItem.Index == sel;
					hidden = tabItem.Hidden;
					disabled = !tabItem.Enabled;
					tooltip = tabItem.ToolTip;
					DefaultableBoolean b = tabItem.EnableCloseButton;
					closeButtonEnabled = ((b == DefaultableBoolean.True) ||
						(b == DefaultableBoolean.NotSet && tab.CloseButton.Enabled));
					tabStyles = tabItem.TabCssClasses;
				}

				// next stays true until a visible item is written. A NextRow flag on the first
				// visible item therefore adds no empty row.
				if (mh && !next)
				{
					if (addImgDefined && tabItem.NextRow)
					{
						next = true;
						css = string.Empty;

						writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "0px");
						writer.AddStyleAttribute("clear", "left");
						// Older IE versions other than IE8 get no display rule on the line break
						// span.
						if (!this.RunBot.UserAgent.IsIE || this.RunBot.UserAgent.IsIE8)
							writer.AddStyleAttribute("display", "block");
						writer.RenderBeginTag(HtmlTextWriterTag.Span); // <nextLine>
						writer.RenderEndTag(); // </nextLine>
					}
				}

				if (tooltip.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Title, tooltip);

				css = (tabStyles == null) ? string.Empty : tabStyles.CssClass;
				if (css.Length > 0)
					css = css + " " + cssItem;
				else
					css = cssItem;
				// Add the disabled css class after item css class:
				if (disabled)
				{
					s = styles.DisabledCssClass;
					if (es) s = this.GetCssClassAttribute(s, 31);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-disabled

					s = (tabStyles == null) ? string.Empty : tabStyles.DisabledCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-disabled
				}
				if (selected && !disabled)
				{
					// Add the selected css class after item css class:
					s = styles.SelectedCssClass;
					if (ss) s = this.GetCssClassAttribute(s, 25);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-selected

					s = (tabStyles == null) ? string.Empty : tabStyles.SelectedCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-selected
				}
				// Selected items get z-index 999. Others count down from 500, so earlier items sit
				// above later ones (it 0 gives 500, it 3 gives 497). The overlap class skips the
				// first visible item of a row.
				if (cssItemOverlap.Length > 0)
				{
					if (it > 0 && !next)
						css = css + " " + cssItemOverlap; // ati-tab-overlap
					writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, selected ? "999" :
						(500 - it).ToString(CultureInfo.InvariantCulture));
				}

				// CSS class to render for the element (stylesheet class)
				if (_isRounded)
					writer.AddStyleAttribute("border", "0px"); // force to use only CSS class of uc framework
				writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
				if (hidden)
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
					writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
				}
				// tab item size
				// Common code for RenderTabsLeftRight():
				if (horiz)
				{
					// A pixel TabSize on the item wins. Any other unit is ignored and the shared
					// size is used. In vertical layout the height goes on every item, including
					// the add-new item.
					if (addImgDefined)
					{
						int n = 0;
						unit = tabItem.TabSize;
						if (!unit.IsEmpty && unit.Type.Equals(UnitType.Pixel))
							n = (int)unit.Value;
						if (n == 0)
							n = tabItemSize;
						if (n > 0)
							writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Format(
								CultureInfo.InvariantCulture, "{0}px", n));
					}
				}
				else
				{
					if (tabItemSize > 0)
						writer.AddStyleAttribute(HtmlTextWriterStyle.Height, string.Format(
							CultureInfo.InvariantCulture, "{0}px", tabItemSize));
				}

				// Common code for RenderTabsLeftRight():
				// tab margin
				// MultiRow horizontal does not support margins
				if (addImgDefined && _mode < TabDisplayMode.MultiRow)
				{
					unit = tabItem.MarginLeading;
					if (!unit.IsEmpty)
						writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft,
							unit.ToString(CultureInfo.InvariantCulture));
					unit = tabItem.MarginTrailing;
					if (!unit.IsEmpty)
						writer.AddStyleAttribute(HtmlTextWriterStyle.MarginRight,
							unit.ToString(CultureInfo.InvariantCulture));
				}

				// Additional attributes -----------------------------------------------
				string js = null;
				if (design)
				{
					if (addImgDefined)
					{
						// Region numbers run across all tab items, then continue into the content
						// pane. _region starts at 0 in RenderContents.
						writer.AddAttribute(DesignerRegion.DesignerRegionAttributeName,
							_region.ToString(CultureInfo.InvariantCulture));
						_region++;
					}
				}
				else
				{
					if (addImgDefined)
					{
						// The client marker uses the collection index, not the visible position.
						js = string.Format(CultureInfo.InvariantCulture,
							ClientMarkerTabItem, visInd);
					}
					else if (makeNewTab)
					{
						js = ClientMarkerNewTab;
					}
					else if (it == iAddNew)
					{
						js = ClientMarkerAddTab;
					}
					this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker, js);
				}

				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <item>
				
				// Tail specific start ---------------------------------
				css = (tabStyles == null) ? string.Empty : tabStyles.TailCssClass;
				if (css.Length > 0)
					css = css + " " + cssTail;
				else
					css = cssTail;
				// Add the disabled css class after css class for the tail:
				if (disabled)
				{
					s = styles.TailDisabledCssClass;
					if (es) s = this.GetCssClassAttribute(s, 33);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-tail-disabled

					s = (tabStyles == null) ? string.Empty : tabStyles.TailDisabledCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-tail-disabled
				}
				else
				if (selected)
				{
					// Add the selected css class after item css class:
					s = styles.TailSelectedCssClass;
					if (ss) s = this.GetCssClassAttribute(s, 27);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-tail-selected

					s = (tabStyles == null) ? string.Empty : tabStyles.TailSelectedCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-tail-selected
				}
				// CSS class with multiple classes separated by spaces for the element
				writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
				// Tail start tag
				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <tail>
				// Tail specific end -----------------------------------
				if (!horiz)
				{
					// vertical tabs with mirrors
					writer.RenderEndTag(); // </tail>
					css = (tabStyles == null) ? string.Empty : tabStyles.MirrorCssClass;
					if (css.Length > 0)
						css = css + " " + cssMirror;
					else
						css = cssMirror;
					// Add the disabled css class after css class:
					if (disabled)
					{
						s = styles.MirrorDisabledCssClass;
						if (es) s = this.GetCssClassAttribute(s, 35);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-disabled

						s = (tabStyles == null) ? string.Empty : tabStyles.MirrorDisabledCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-disabled
					}
					else
					if (selected)
					{
						// Add the selected css class after css class:
						s = styles.MirrorSelectedCssClass;
						if (ss) s = this.GetCssClassAttribute(s, 29);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-selected

						s = (tabStyles == null) ? string.Empty : tabStyles.MirrorSelectedCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-selected
					}
					// CSS class with multiple classes separated by spaces for the element
					writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
					// Mirror start tag
					writer.RenderBeginTag(HtmlTextWriterTag.Span); // <mirror>

					// mirror center
					css = (tabStyles == null) ? string.Empty : tabStyles.MirrorCenterCssClass;
					if (css.Length > 0)
						css = css + " " + cssMirrorCenter;
					else
						css = cssMirrorCenter;

					// Add the disabled css class after css class:
					if (disabled)
					{
						s = styles.MirrorCenterDisabledCssClass;
						if (es) s = this.GetCssClassAttribute(s, 36);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-center-disabled

						s = (tabStyles == null) ? string.Empty : tabStyles.MirrorCenterDisabledCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-center-disabled
					}
					else
					if (selected)
					{
						// Add the selected css class after css class:
						s = styles.MirrorCenterSelectedCssClass;
						if (ss) s = this.GetCssClassAttribute(s, 30);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-center-selected

						s = (tabStyles == null) ? string.Empty : tabStyles.MirrorCenterSelectedCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-center-selected
					}
					// CSS class with multiple classes separated by spaces for the element
					writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
					// Start tag
					writer.RenderBeginTag(HtmlTextWriterTag.Span); // <mirrorCenter>
					writer.RenderEndTag(); // </mirrorCenter>

					writer.RenderEndTag(); // </mirror>
				}
				// tab center
				css = (tabStyles == null) ? string.Empty : tabStyles.CenterCssClass;
				if (css.Length > 0)
					css = css + " " + cssCenter;
				else
					css = cssCenter;
				// The close button size class is added only outside design mode.
				if (closeButtonEnabled && !design)
				{
					// Add css for sizes of button
					css = css + " " + cssCloseButtonSize;
				}
				// Add the disabled css class after css class:
				if (disabled)
				{
					s = styles.CenterDisabledCssClass;
					if (es) s = this.GetCssClassAttribute(s, 32);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-center-disabled

					s = (tabStyles == null) ? string.Empty : tabStyles.CenterDisabledCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-center-disabled
				}
				else
				if (selected)
				{
					// Add the selected css class after css class:
					s = styles.CenterSelectedCssClass;
					if (ss) s = this.GetCssClassAttribute(s, 26);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-center-selected

					s = (tabStyles == null) ? string.Empty : tabStyles.CenterSelectedCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-center-selected
				}
				// CSS class with multiple classes separated by spaces for the element
				writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
				// Center start tag
				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <center>

				// Render the inner content of Center element

				// Additional attributes -----------------------------------------------
				js = null;

				// Prepare image markup;
				string src = addImgDefined ? tabItem.ImageUrl : string.Empty;
				if (src.Length > 0)
				{
					css = src;
					if (disabled)
						css = tabItem.DisabledImageUrl;
					else
					if (selected)
						css = tabItem.SelectedImageUrl;

					// A replacement image of one character or less counts as unset, and the normal
					// image is kept.
					if (css.Length > 1)
						src = css;

					src = this.ResolveUrlOfImage(src);
				}

				if (it == iAddNew) // ClientMarkerAddImg
				{
					src = tab.AddNewTabItem.ImageUrl;
					// An empty add image resolves to the default file. "none" or any one- or
					// two-character value renders no image.
					if (src.Length == 0 || (src.Length > 2 && !src.Equals("none")))
						src = this.GetUrl(src, AddImageDef);
					else
						src = string.Empty;
					js = ClientMarkerAddImg;
				}

				// Add the text item css class after full css class
				css = (tabStyles == null) ? string.Empty : tabStyles.TextCssClass;
				if (css.Length > 0)
					css = css + " " + cssText;
				else
					css = cssText;
				// Add the disabled css class after css class:
				if (disabled)
				{
					s = styles.TextDisabledCssClass;
					if (es) s = this.GetCssClassAttribute(s, 34);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-text-disabled

					s = (tabStyles == null) ? string.Empty : tabStyles.TextDisabledCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-text-disabled
				}
				else
				if (selected)
				{
					// Add the selected css class after css class:
					s = styles.TextSelectedCssClass;
					if (ss) s = this.GetCssClassAttribute(s, 28);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-text-selected

					s = (tabStyles == null) ? string.Empty : tabStyles.TextSelectedCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-text-selected
				}

				// text
				string txt = addImgDefined ? tabItem.Text : string.Empty;
				if (it == iAddNew)
					txt = tab.AddNewTabItem.Text;
				if (makeNewTab)
					txt = tab.AddNewTabItem.TextForNewTab;

				// text with image
				string alt;
				if (src.Length > 0)
				{
					// with image ------------------------------
					alt = addImgDefined ? tabItem.ImageAltText : tab.AddNewTabItem.GetAltText();
					s = (tabStyles == null) ? string.Empty : tabStyles.ImageCssClass;
					if (s.Length > 0)
						s = s + " " + cssImage;
					else
						s = cssImage;

					// The add-new image always comes before its text, and the add-image marker
					// goes on that img.
					if (!addImgDefined || (addImgDefined &&
						tabItem.ImageAlignment == TabImageAlignment.Leading))
					{
						if (js != null)
							this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker, js);
						this.RenderItemImage(writer, src, alt, s);
						// Passing false for allow1px means the template's empty text keeps its
						// font size.
						this.RenderItemText(writer, txt, css, !makeNewTab, false);
					}
					else
					{
						this.RenderItemText(writer, txt, css, !makeNewTab, false);
						this.RenderItemImage(writer, src, alt, s);
					}
				}
				else
				{
					this.RenderItemText(writer, txt, css, !makeNewTab, false);
				}

				// Center end tag
				writer.RenderEndTag(); // </center>

				if (horiz)
				{
					// Tail end tag
					writer.RenderEndTag(); // </tail>
				}

				// Close button in the tab item
				if (closeButtonEnabled)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, cssCloseImage);
					writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClose);
					if (design)
					{
						writer.AddStyleAttribute(HtmlTextWriterStyle.Left, "5px");
						writer.AddStyleAttribute("margin", "0px");
						writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "100000");
						writer.AddStyleAttribute(HtmlTextWriterStyle.Top, "2px");
					}
					else
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Alt, cssCloseAlt);
						if (cssCloseToolTip.Length > 0)
							writer.AddAttribute(HtmlTextWriterAttribute.Title, cssCloseToolTip);
						// The template item can still get a close image, but that image carries no
						// marker.
						if (!makeNewTab)
							this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
								string.Format(CultureInfo.InvariantCulture, ClientMarkerTabCloseButton, visInd));
					}
					writer.RenderBeginTag(HtmlTextWriterTag.Img); // <closeButton />
					writer.RenderEndTag(); // </closeButton>
				}

				// Common code for RenderTabsLeftRight():
				writer.RenderEndTag(); // </item>

				// After the first visible item, later items count as following ones for overlap
				// and row breaks.
				if (!hidden)
					next = false;
			}
		}
		/// <summary>
		/// Calculates size (height or width) of tab item - if needed. 
		/// Returns zero if the size is not needed. Tab items can have a size smaller then size
		/// given by a text in the tab item.
		/// </summary>
		/// <param name="tab">Parent tab control.</param>
		/// <param name="horiz">Orientation is horizontal.</param>
		/// <param name="design">Renders for design-time.</param>
		/// <returns>Size (height or width) for tab items.</returns>
		private int CalculateTabItemSize(WebTab tab, bool horiz, bool design)
		{
			// specific size:
			Unit unit = tab.TabItemSize;
			// A pixel TabItemSize wins. Other units count as unset.
			int tabItemSize = 0;
			if (!unit.IsEmpty && unit.Type.Equals(UnitType.Pixel))
				tabItemSize = (int)unit.Value;
			if (tabItemSize > 0)
				return tabItemSize;

			// specific for design time rendering:
			if (!design || horiz)
				return tabItemSize;

			// calculate max. size of tab item:
			int j = tab.Tabs.Count;
			int it = tab.CloseButton.Enabled ? 20 : 10;
			while (j-- > 0)
			{
				ContentTabItem tabItem = tab.Tabs[j];
				string s = tabItem.Text;
				int l = s.IndexOf('<') + 1;
				if (l < 1) l = s.Length;
				// The estimate is 11px per character up to and including the first '<', plus 20
				// with close buttons or 10 without, plus 20 for an image. Example: "Home" with
				// close button and image gives 4*11+20+20 = 84.
				l = l * 11 + it;
				if (tabItem.ImageUrl.Length > 0)
					l += 20;
				if (l > tabItemSize)
					tabItemSize = l;
			}

			return tabItemSize;
		}

		/// <summary>
		/// Same estimate as above, for a single item.
		/// </summary>
		private int GetTabItemSize(WebTab tab, ContentTabItem tabItem)
		{
			int it = tab.CloseButton.Enabled ? 20 : 10;
			string s = tabItem.Text;
			int l = s.IndexOf('<') + 1;
			if (l < 1) l = s.Length;
			l = l * 11 + it;
			if (tabItem.ImageUrl.Length > 0)
				l += 20;
			return l;
		}

		// Common code for RenderTabsTopBottom(), RenderTabsLeftRight():
		private void RenderItemText(HtmlTextWriter writer, string txt, string css, bool allow1px,
			bool allowEmpty)
		{
			// Null text renders a hidden empty span and nothing else.
			if (txt == null)
			{
				writer.AddStyleAttribute("display", "none");
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				writer.RenderEndTag();
				return; // Add New does not have text item
			}

			txt = txt.Trim();
			writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
			if (_ieVertical)
			{
				writer.AddStyleAttribute("writing-mode", "tb-rl");
				writer.AddStyleAttribute("line-height", "normal");
				writer.AddStyleAttribute("display", "inline");
			}
			// Empty text shrinks to font size 0 unless allow1px is off or empty text is allowed.
			if (txt.Length == 0)
			{
				if (allow1px && !allowEmpty)
					writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "0px");
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Span); // <text>

			// Empty text becomes &nbsp; unless empty is allowed.
			if (txt.Length == 0 || txt.Equals("&nbsp;"))
			{
				if (!allowEmpty)
					txt = "&nbsp;";
			}
			else
			if (_useTextLineBreaks)
			{
				// Replace space with <br />
				StringBuilder i = new StringBuilder();
				int hr = -1; // '<'
				int end = -2; // '/'
				int endHref = -2;
				// Inserts <br /> between characters but never inside a tag, right after the '>' of
				// an opening tag, or before the '<' that follows it. Example: "<b>Hi</b>" becomes
				// "<b>H<br />i</b>".
				for (int j = 0; j < txt.Length; j++)
				{
					char c = txt[j];
					// A '<' not followed by a letter, digit or '/' is treated as plain text.
					if (hr >= 0 && j == hr + 1 && c != '/' && !char.IsLetterOrDigit(c))
						hr = -1;
					if (j > 0 && hr < 0 && endHref + 1 != j)
					{
						if (!(endHref > 0 && c == '<'))
							i.Append("<br />");
					}
					if (c == '<')
					{
						hr = j;
						endHref = -2;
						end = j;
					}
					if (c == '>')
					{
						// Only a plain opening tag sets endHref. Closing tags and self-closing
						// tags do not.
						if (end >= 0 && txt[j - 1] != '/' && txt[end + 1] != '/')
							endHref = j;
						end = -2;
						hr = -1;
					}
					i.Append(c);
				}
				txt = i.ToString();
			}

			if (txt.Length > 0)
				writer.Write(txt);
			// Render the inner content of leaf element
			writer.RenderEndTag(); // </text>
		}

		// Common code for RenderTabsTopBottom(), RenderTabsLeftRight():
		private void RenderItemImage(HtmlTextWriter writer, string src, string alt, string css)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
			writer.AddAttribute(HtmlTextWriterAttribute.Src, src);
			writer.AddAttribute(HtmlTextWriterAttribute.Alt, alt);
			writer.RenderBeginTag(HtmlTextWriterTag.Img); // <image />
			writer.RenderEndTag();
		}

		/// <summary>
		/// Renders Header of the Tab UI Control that is on Top or on Bottom.
		/// </summary>
		/// <param name="writer"></param>
		private void RenderHeaderTopBottom(HtmlTextWriter writer, bool top, bool left, bool horiz, bool design)
		{
			WebTab tab = _tab;
			TabRoundedBackground rounded = tab.ContentPane.RoundedBackground;
			TabCssClasses style = tab.CssClasses;
			bool scrollable = _mode == TabDisplayMode.Scrollable;

			// Tab Headres Holder
			string css = style.HeaderHolderCssClass;
			string cssClass = this.GetCssClassAttribute(css, 13); // ati-header-holder
			if (_isRounded)
			{
				css = rounded.HolderOfTabsCssClass;
				cssClass = cssClass + " " + this.GetCssClassAttribute(css, 48); // ati-tab-holder-rounded
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
			if (_mode >= TabDisplayMode.MultiRow) writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "auto");
			this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker, ClientMarkerHeader);
			if (!tab.VisibleHeader)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Span); // <tabHolder>

			// Render an input custom control
			if (!design)
				this.RenderInput(writer, left ? "20px" : "90%", "50%");

			if (scrollable)
			{
				TabScrollButtons sb = tab.ScrollButtons;
				css = sb.CssClass;
				cssClass = this.GetCssClassAttribute(css, 18); // ati-scrollblock
				if (_isRounded)
				{
					css = rounded.HolderOfScrollButtonsCssClass;
					cssClass = cssClass + " " + this.GetCssClassAttribute(css, 47); // ati-scrollblock-rounded
				}
				if (sb.AutoHide)
					writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
				writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <scrollHolder>
				// Render scroll buttons
				this.RenderScrollButtons(writer, true, design);
				writer.RenderEndTag(); // </scrollHolder>
			
				// Tabs Holder with Scroll
				css = style.TabsHolderWithScrollCssClass;
				cssClass = this.GetCssClassAttribute(css, 15); // ati-tabs-scroll
				writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <tabsScroll>
				css = style.TabsHolderInnerWithScrollCssClass;
				cssClass = this.GetCssClassAttribute(css, 16); // ati-tabs-inner-scroll
				this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
					TabRenderer.ClientMarkerScroll); // "scroll"
			}
			else
			{
				// Tabs Holder without Scroll
				css = style.TabsHolderWithoutScrollCssClass;
				cssClass = this.GetCssClassAttribute(css, 14); // ati-tabs-no-scroll 
				// Headers not on the left float right with auto width.
				if (!left)
				{
					writer.AddStyleAttribute("float", "right"); // CSS for Right-To-Left tabs
					writer.AddStyleAttribute("width", "auto");
				}
			}

			// CSS class with multiple classes separated by spaces for the element
			writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
			// Start tag
			writer.RenderBeginTag(HtmlTextWriterTag.Span); // <tabs>

			// Render the inner content:
			// Tab items (only headres) UI rendering:
			RenderTabsTopBottom(writer, horiz, design);

			// Rounded headers on the right get a small spacer span after the tabs.
			if (!left && _isRounded)
			{
				this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
					TabRenderer.ClientMarkerRightSpan); // "rs"
				writer.AddStyleAttribute(HtmlTextWriterStyle.PaddingLeft, "8px");
				writer.AddStyleAttribute("position", "relative");
				writer.AddStyleAttribute("font", "2px");
				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <right>
				writer.Write("&nbsp;");
				writer.RenderEndTag(); // </right>
			}
			
			// End it's standard since the Scrolable property
			if (scrollable)
				writer.RenderEndTag(); // </scroll>

			// End tag
			writer.RenderEndTag(); // </tabs>

			// Render the closing tag of the Tabs Header:
			writer.RenderEndTag(); // </tabHolder>
		}
		/// <summary>
		/// Renders Content of the Tab UI Control that is on Top or on Bottom.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="inner">Inner tab content</param>
		private void RenderContentHolder(HtmlTextWriter writer, bool inner, bool leftRightHoriz, bool design)
		{
			WebTab tab = _tab;

			if (_isRounded)
			{
				writer.AddStyleAttribute("border", "0px"); // force to use only CSS class of uc framework
				writer.AddStyleAttribute("background", "none");
			}
			// On the right side the outer margin is negative and the inner div shifts back by the
			// same amount.
			if (leftRightHoriz)
				writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft, inner ? "-" + _tabItemSizeStr : _tabItemSizeStr);

			// CSS definitions:
			string css = tab.ContentPane.HolderCssClass;
			string cssClass = this.GetCssClassAttribute(css, 2); // ati-content-holder 

			// CSS class with multiple classes separated by spaces for the element
			writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
			// Exactly one element carries the cph marker: the outer holder, or the inner div when
			// inner is true.
			if (!inner)

				this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
					TabRenderer.ClientMarkerContentPanesHolder); // "cph"

			if (!tab.VisibleContent)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
			}

			// Start tag
			writer.RenderBeginTag(HtmlTextWriterTag.Div); // <contentHolder>

			// Extra borders
			if (inner)
			{
				this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
					TabRenderer.ClientMarkerContentPanesHolder); // "cph"
				if (_isRounded)
				{
					writer.AddStyleAttribute("border", "0px"); // force to use only CSS class of uc framework
					writer.AddStyleAttribute("background", "none");
				}
				if (leftRightHoriz)
					writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft, _tabItemSizeStr);
				// CSS definitions:
				css = tab.ContentPane.HolderInnerCssClass;
				cssClass = this.GetCssClassAttribute(css, 52); // ati-content-holder-inner

				// CSS class with multiple classes separated by spaces for the element
				writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
				// Start tag
				writer.RenderBeginTag(HtmlTextWriterTag.Div); // <border>
			}

			// Render the inner content of row element
			this.RenderContentPanes(writer, design);

			if (inner)
			{
				// End tag ---------------------------------------------
				writer.RenderEndTag(); // </border>
			}

			// End tag
			writer.RenderEndTag(); // </contentHolder>
		}

		/// <summary>
		/// Renders Header of the Tab UI Control that is on Left or on Right.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="left">Graphics layer.</param>
		/// <param name="top">"On the top level" from a user perspective.</param>
		private void RenderHeaderLeftRight(HtmlTextWriter writer, bool left, bool top, bool horiz, bool design)
		{
			WebTab tab = _tab;
			bool scrollable = _mode == TabDisplayMode.Scrollable;
			TabRoundedBackground rounded = tab.ContentPane.RoundedBackground;
			TabCssClasses style = tab.CssClasses;

			// Passing false for design returns only an explicit pixel size, never an estimate.
			_tabItemSizeInt = this.CalculateTabItemSize(tab, true, false);
			// _tabItemSizeStr is set only for horizontal text. RenderContentHolder reads it only
			// when leftRightHoriz is true, so the two stay in step.
			if (horiz)
			{
				if (_tabItemSizeInt == 0)
					_tabItemSizeInt = 100; // default
				_tabItemSizeStr = string.Format(CultureInfo.InvariantCulture,
					"{0}px", _tabItemSizeInt);
			}

			// Tab Scroll Buttons Holder:
			string css;
			string cssClass;
			if (scrollable)
			{
				TabScrollButtons sb = tab.ScrollButtons;
				css = sb.CssClass;
				cssClass = this.GetCssClassAttribute(css, 18); // ati-scrollblock
				if (_isRounded)
				{
					css = rounded.HolderOfScrollButtonsCssClass;
					cssClass = cssClass + " " + this.GetCssClassAttribute(css, 47); // ati-scrollblock-rounded
				}
				if (sb.AutoHide)
					writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
				if (horiz)
				{
					if (left)
						writer.AddStyleAttribute(HtmlTextWriterStyle.Left, _tabItemSizeStr);
					else
						writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft, "-" + _tabItemSizeStr);
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
				// Start tag
				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <colls>
				// Render scroll buttons
				this.RenderScrollButtons(writer, false, design);
				// End tag
				writer.RenderEndTag(); // </colls>
			}

			// Main Header holder:
			if (!tab.VisibleHeader)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
			}
			if (horiz)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, _tabItemSizeStr);
				if (!left)
					writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft, "-" + _tabItemSizeStr);
			}
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "999");
			// CSS definitions:
			css = style.HeaderHolderCssClass;
			cssClass = this.GetCssClassAttribute(css, 13); // ati-header-holder
			if (_isRounded || scrollable)
			{
				if (_isRounded && scrollable)
				{
					css = rounded.HolderOfScrollableTabsCssClass;
					cssClass = cssClass + " " + this.GetCssClassAttribute(css, 49); // ati-scrollable-tab-holder-rounded
				}
				else
				if (scrollable)
				{
					css = style.TabsHolderWithScrollCssClass;
					cssClass = cssClass + " " + this.GetCssClassAttribute(css, 15); // ati-tabs-scroll
				}
				else
				{
					css = rounded.HolderOfTabsCssClass;
					cssClass = cssClass + " " + this.GetCssClassAttribute(css, 48); // ati-tab-holder-rounded
				}
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);

			this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
				TabRenderer.ClientMarkerHeader); // "head"

			// Start tag
			writer.RenderBeginTag(HtmlTextWriterTag.Div); // <tabHolder>

			// Main Tabs Header Holder inner:
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			// CSS definitions:
			if (_isRounded || scrollable)
			{
				if (_isRounded && scrollable)
				{
					css = rounded.HolderInnerOfScrollableTabsCssClass;
					cssClass = this.GetCssClassAttribute(css, 51); // ati-scrollable-tab-holder-inner-rounded
				}
				else
				if (scrollable)
				{
					css = style.TabsHolderInnerWithScrollCssClass;
					cssClass = this.GetCssClassAttribute(css, 16); // ati-tabs-inner-scroll
				}
				else
				{
					css = rounded.HolderInnerOfTabsCssClass;
					cssClass = this.GetCssClassAttribute(css, 50); // ati-tab-holder-inner-rounded
				}
				// CSS class with multiple classes separated by spaces for the element
				writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
			}

			// Start tag
			writer.RenderBeginTag(HtmlTextWriterTag.Div); // <tabsInner>
			
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			if (scrollable)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
				this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
					TabRenderer.ClientMarkerScroll); // "scroll"
			}

			// Start tag
			writer.RenderBeginTag(HtmlTextWriterTag.Div); // <scroll>
			
			// Render an input custom control
			if (!design)
				this.RenderInput(writer, "10px", top ? "10px" : "90%");

			// Render the inner content:
			RenderTabsLeftRight(writer, left, horiz, design);

			// End tag: close the tags of scroll">":
			// horizontal item or vertical item
			writer.RenderEndTag(); // </scroll>
			writer.RenderEndTag(); // </tabsInner>
			writer.RenderEndTag(); // </tabHolder>
		}

		/// <summary>
		/// Renders the left part of the Tab UI Control.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="left">Tab UI on the left (true) or on the right (false) of a page.</param>
		private void RenderTabsLeftRight(HtmlTextWriter writer, bool left, bool horiz, bool design)
		{
			WebTab tab = _tab;
			int visInd = -1;
			int count = tab.Tabs.Count;
			int j = count;
			bool vis = count > 0;

			// CAUTION! do not modify this condition:
			int iMoreTabs = count;
			int iAddNew = count + 1;
			bool addImgDefined = false;
			if (tab.AddNewTabItem.Enabled || count == 0)
			{
				// Render "Add New Tab" item in one more row:
				count++; // ClientMarkerNewTab
				// Left and right layouts add the add-new item whenever it is enabled, in every
				// mode.
				if (tab.AddNewTabItem.Enabled)
				{
					// manual positioning
					count++; // ClientMarkerAddTab
					addImgDefined = true;

					// Register images - AddNewTab - the image only ----------------------
					TabBot bot = this.RunBot as TabBot;
					if (bot != null)
					{
						string img = tab.AddNewTabItem.HoverImageUrl;
						if (img.Length == 0)
							img = tab.AddNewTabItem.ImageUrl;
						bot._addImageHover = this.GetUrl(img, AddImageHoverDef);
					}
				}
			}

			if (count < 1)
				return;

			int tabItemSize = this.CalculateTabItemSize(tab, horiz, design);

			Unit unit;
			TabItemCssClasses styles = tab.TabItemCssClasses;
			string css;
			string s;
			string cssItem = styles.CssClass;
			cssItem = this.GetCssClassAttribute(cssItem, 3); // ati-header-tab
			string cssItemOverlap = tab.CssClasses.OverlappingTabsCssClass;
			if (tab.EnableOverlappingTabs)
				cssItemOverlap = this.GetCssClassAttribute(cssItemOverlap, 9); // ati-tab-overlap

			// Tail is a Tab item itself, all borders are visible excepting the Cenetr that is on the top
			string cssTail = styles.TailCssClass;
			cssTail = this.GetCssClassAttribute(cssTail, 5); // ati-tab-tail

			string cssCenter = styles.CenterCssClass;
			cssCenter = this.GetCssClassAttribute(cssCenter, 4); // ati-tab-center
			// Close button size
			string cssCloseButtonSize = tab.CloseButton.SizeCssClass;
			cssCloseButtonSize = this.GetCssClassAttribute(cssCloseButtonSize, 12); // ati-close-button-size
			// Text
			string cssText = styles.TextCssClass;
			cssText = this.GetCssClassAttribute(cssText, 6); // ati-tab-text
			// Mirror 
			string cssMirror = string.Empty;
			string cssMirrorCenter = string.Empty;
			if (horiz)
			{
				cssMirror = styles.MirrorCssClass;
				cssMirror = this.GetCssClassAttribute(cssMirror, 7); // ati-tab-mirror
				cssMirrorCenter = styles.MirrorCenterCssClass;
				cssMirrorCenter = this.GetCssClassAttribute(cssMirrorCenter, 8); // ati-tab-mirror-center
			}
			// Text image
			string cssImage = styles.ImageCssClass;
			cssImage = this.GetCssClassAttribute(cssImage, 10); // ati-tab-center-image
			// Close Image - as Img
			string cssClose = tab.CloseButton.CssClass;
			cssClose = this.GetCssClassAttribute(cssClose, 11); // ati-close-button
			string cssCloseImage = tab.CloseButton.ImageUrl;
			cssCloseImage = this.GetUrl(cssCloseImage, CloseImageDef);
			string cssCloseAlt = tab.CloseButton.GetAltText();
			string cssCloseToolTip = tab.CloseButton.ToolTip;

			int sel = tab.SelectedIndex;
			int it = -1;
			bool last = false;

			ContentTabItem tabItem = null;
			if (_isRounded)
			{
				// last item - for rounded corners problem
				if (vis)
				{
					// There are no rows here, so only the last visible tab is flagged.
					while (j-- > 0)
					{
						tabItem = tab.Tabs[_map[j]];
						tabItem._isLast = false;

						if (!tabItem.Hidden && !addImgDefined)
						{
							if (!last)
								tabItem._isLast = true;

							last = true;
							break;
						}
					}
				}
			}

			bool es = tab.TabItemStates.EnableDisabled; // else overlapping of "disabled" okay
			bool ss = tab.TabItemStates.EnableSelected;
			bool en = tab.Enabled;

			bool next = true;
			while (++it < count)
			{
				// Parameters for individual tab item
				bool selected = false;
				bool hidden = false;
				bool disabled = !en; // to inherit from parent (all tab items disabled when renders "disabled")
				string tooltip = string.Empty;
				bool closeButtonEnabled = tab.CloseButton.Enabled;
				bool makeNewTab = it == iMoreTabs;
				TabItemCssClasses tabStyles = null; // individual

				// separate "add new" item:
				addImgDefined = false;
				if (makeNewTab)
				{
					if (design)
						continue;

					hidden = true;
				}
				else
				if (it == iAddNew)
				{
					tabStyles = tab.AddNewTabItem.CssClasses;
					tooltip = tab.AddNewTabItem.ToolTip;
					closeButtonEnabled = false;
				}
				else
				{
					addImgDefined = true;
					tabItem = tab.Tabs[visInd = _map[it]];
					selected = tabItem.Index == sel;
					hidden = tabItem.Hidden;
					disabled = !tabItem.Enabled;
					tooltip = tabItem.ToolTip;
					DefaultableBoolean b = tabItem.EnableCloseButton;
					closeButtonEnabled = ((b == DefaultableBoolean.True) ||
						(b == DefaultableBoolean.NotSet && tab.CloseButton.Enabled));
					tabStyles = tabItem.TabCssClasses;
				}

				if (tooltip.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Title, tooltip);

				css = (tabStyles == null) ? string.Empty : tabStyles.CssClass;
				if (css.Length > 0)
					css = css + " " + cssItem;
				else
					css = cssItem;
				// Add the disabled css class after item css class:
				if (disabled)
				{
					s = styles.DisabledCssClass;
					if (es) s = this.GetCssClassAttribute(s, 31);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-disabled

					s = (tabStyles == null) ? string.Empty : tabStyles.DisabledCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-disabled
				}
				else
				if (selected)
				{
					// Add the selected css class after item css class:
					s = styles.SelectedCssClass;
					if (ss) s = this.GetCssClassAttribute(s, 25);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-selected

					s = (tabStyles == null) ? string.Empty : tabStyles.SelectedCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-selected
				}
				if (cssItemOverlap.Length > 0)
				{
					if (it > 0 && !next)
						css = css + " " + cssItemOverlap; // ati-tab-overlap
					writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, selected ? "999" :
						(500 - it).ToString(CultureInfo.InvariantCulture));
				}

				// CSS class to render for the element (stylesheet class)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
				if (hidden)
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
					writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
				}
				// tab item size
				// Common code for RenderTabsTopBottom():
				if (!horiz)
				{
					if (addImgDefined)
					{
						int n = 0;
						unit = tabItem.TabSize;
						if (!unit.IsEmpty && unit.Type.Equals(UnitType.Pixel))
							n = (int)unit.Value;
						if (n == 0)
							n = tabItemSize;
						if (n > 0)
							writer.AddStyleAttribute(HtmlTextWriterStyle.Height, string.Format(
								CultureInfo.InvariantCulture, "{0}px", n));
					}
				}
				else
				{
					if (tabItemSize > 0)
						writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Format(
							CultureInfo.InvariantCulture, "{0}px", tabItemSize));
				}

				// Common code for RenderTabsTopBottom():
				// tab margin
				if (addImgDefined)
				{
					unit = tabItem.MarginLeading;
					if (!unit.IsEmpty)
						writer.AddStyleAttribute(HtmlTextWriterStyle.MarginTop,
							unit.ToString(CultureInfo.InvariantCulture));
					unit = tabItem.MarginTrailing;
					if (!unit.IsEmpty)
						writer.AddStyleAttribute(HtmlTextWriterStyle.MarginBottom,
							unit.ToString(CultureInfo.InvariantCulture));
				}

				// Additional attributes -----------------------------------------------
				string js = null;
				if (design)
				{
					if (addImgDefined)
					{
						writer.AddAttribute(DesignerRegion.DesignerRegionAttributeName,
							_region.ToString(CultureInfo.InvariantCulture));
						_region++;
					}
				}
				else
				{
					if (addImgDefined)
					{
						js = string.Format(CultureInfo.InvariantCulture,
							ClientMarkerTabItem, visInd);
					}
					else if (makeNewTab)
					{
						js = ClientMarkerNewTab;
					}
					else if (it == iAddNew)
					{
						js = ClientMarkerAddTab;
					}
					this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker, js);
				}

				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <item>

				// Tail Start
				if (horiz)
				{
					css = (tabStyles == null) ? string.Empty : tabStyles.TailCssClass;
					if (css.Length > 0)
						css = css + " " + cssTail;
					else
						css = cssTail;
					// Add the disabled css class after css class for the tail:
					if (disabled)
					{
						s = styles.TailDisabledCssClass;
						if (es) s = this.GetCssClassAttribute(s, 33);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-tail-disabled

						s = (tabStyles == null) ? string.Empty : tabStyles.TailDisabledCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-tail-disabled
					}
					else
					if (selected)
					{
						// Add the selected css class after css class for the tail:
						s = styles.TailSelectedCssClass;
						if (ss) s = this.GetCssClassAttribute(s, 27);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-tail-selected

						s = (tabStyles == null) ? string.Empty : tabStyles.TailSelectedCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-tail-selected
					}
					// CSS class with multiple classes separated by spaces for the element
					writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
					// Start tag
					writer.RenderBeginTag(HtmlTextWriterTag.Span); // <tail>
				}

				// Center of the tab item
				css = (tabStyles == null) ? string.Empty : tabStyles.CenterCssClass;
				if (css.Length > 0)
					css = css + " " + cssCenter;
				else
					css = cssCenter;
				if (closeButtonEnabled && !design)
				{
					// Add css for sizes of button
					css = css + " " + cssCloseButtonSize;
				}
				// Add the disabled css class after css class:
				if (disabled)
				{
					s = styles.CenterDisabledCssClass;
					if (es) s = this.GetCssClassAttribute(s, 32);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-center-disabled

					s = (tabStyles == null) ? string.Empty : tabStyles.CenterDisabledCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-center-disabled
				}
				else
				if (selected)
				{
					// Add the selected css class after css class:
					s = styles.CenterSelectedCssClass;
					if (ss) s = this.GetCssClassAttribute(s, 26);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-center-selected

					s = (tabStyles == null) ? string.Empty : tabStyles.CenterSelectedCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-center-selected
				}
				// CSS class with multiple classes separated by spaces for the element
				writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
				// Center start tag
				writer.RenderBeginTag(HtmlTextWriterTag.Span); // <center>

				// Render the inner content of Center element

				// Additional attributes -----------------------------------------------
				js = null;

				// Prepare image markup;
				string src = addImgDefined ? tabItem.ImageUrl : string.Empty;
				if (src.Length > 0)
				{
					css = src;
					if (disabled)
						css = tabItem.DisabledImageUrl;
					else
					if (selected)
						css = tabItem.SelectedImageUrl;

					if (css.Length > 1)
						src = css;

					src = this.ResolveUrlOfImage(src);
				}

				if (it == iAddNew) // ClientMarkerAddImg
				{
					src = tab.AddNewTabItem.ImageUrl;
					if (src.Length == 0 || (src.Length > 2 && !src.Equals("none")))
						src = this.GetUrl(src, AddImageDef);
					else
						src = string.Empty;
					js = ClientMarkerAddImg;
				}

				// Add the text item css class after full css class
				css = (tabStyles == null) ? string.Empty : tabStyles.TextCssClass;
				if (css.Length > 0)
					css = css + " " + cssText;
				else
					css = cssText;
				// Add the disabled css class after css class:
				if (disabled)
				{
					s = styles.TextDisabledCssClass;
					if (es) s = this.GetCssClassAttribute(s, 34);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-text-disabled

					s = (tabStyles == null) ? string.Empty : tabStyles.TextDisabledCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-text-disabled
				}
				else
				if (selected)
				{
					// Add the selected css class after css class:
					s = styles.TextSelectedCssClass;
					if (ss) s = this.GetCssClassAttribute(s, 28);
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-text-selected

					s = (tabStyles == null) ? string.Empty : tabStyles.TextSelectedCssClass;
					if (s.Length > 0)
						css = css + " " + s; // ati-tab-text-selected
				}

				// text
				string txt = addImgDefined ? tabItem.Text : string.Empty;
				if (it == iAddNew)
				{
					txt = tab.AddNewTabItem.Text;
					// An empty add-new text in vertical layout becomes null, which RenderItemText
					// renders hidden.
					if (txt.Length == 0 && !horiz)
						// empty item is invisible
						txt = null;
				}
				if (makeNewTab)
					txt = tab.AddNewTabItem.TextForNewTab;

				// text with image
				string alt;
				if (src.Length > 0)
				{
					// with image ------------------------------
					alt = addImgDefined ? tabItem.ImageAltText : tab.AddNewTabItem.GetAltText();
					s = (tabStyles == null) ? string.Empty : tabStyles.ImageCssClass;
					if (s.Length > 0)
						s = s + " " + cssImage;
					else
						s = cssImage;

					if (!addImgDefined || (addImgDefined &&
						tabItem.ImageAlignment == TabImageAlignment.Leading))
					{
						if (js != null)
							this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker, js);
						this.RenderItemImage(writer, src, alt, s);
						// With vertical text, empty text is allowed and gets no &nbsp;.
						this.RenderItemText(writer, txt, css, !makeNewTab, !horiz);
					}
					else
					{
						this.RenderItemText(writer, txt, css, !makeNewTab, !horiz);
						this.RenderItemImage(writer, src, alt, s);
					}
				}
				else
				{
					this.RenderItemText(writer, txt, css, !makeNewTab, !horiz);
				}

				// Center end tag
				writer.RenderEndTag(); // </center>

				if (horiz)
				{
					// Tail specific end -----------------------------------
					writer.RenderEndTag(); // </tail>
				}

				// Mirror (the right part of the tab item)
				if (horiz)
				{
					css = (tabStyles == null) ? string.Empty : tabStyles.MirrorCssClass;
					if (css.Length > 0)
						css = css + " " + cssMirror;
					else
						css = cssMirror;
					// Add the disabled css class after css class:
					if (disabled)
					{
						s = styles.MirrorDisabledCssClass;
						if (es) s = this.GetCssClassAttribute(s, 35);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-disabled

						s = (tabStyles == null) ? string.Empty : tabStyles.MirrorDisabledCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-disabled
					}
					else
					if (selected)
					{
						// Add the selected css class after css class:
						s = styles.MirrorSelectedCssClass;
						if (ss) s = this.GetCssClassAttribute(s, 29);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-selected

						s = (tabStyles == null) ? string.Empty : tabStyles.MirrorSelectedCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-selected
					}
					// CSS class with multiple classes separated by spaces for the element
					writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
					// Mirror start tag
					writer.RenderBeginTag(HtmlTextWriterTag.Span); // <mirror>

					// mirror center
					css = (tabStyles == null) ? string.Empty : tabStyles.MirrorCenterCssClass;
					if (css.Length > 0)
						css = css + " " + cssMirrorCenter;
					else
						css = cssMirrorCenter;
					// Add the disabled css class after css class:
					if (disabled)
					{
						s = styles.MirrorCenterDisabledCssClass;
						if (es) s = this.GetCssClassAttribute(s, 36);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-center-disabled

						s = (tabStyles == null) ? string.Empty : tabStyles.MirrorCenterDisabledCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-center-disabled
					}
					else
					if (selected)
					{
						// Add the selected css class after css class:
						s = styles.MirrorCenterSelectedCssClass;
						if (ss) s = this.GetCssClassAttribute(s, 30);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-center-selected

						s = (tabStyles == null) ? string.Empty : tabStyles.MirrorCenterSelectedCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-mirror-center-selected
					}
					// CSS class with multiple classes separated by spaces for the element
					writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
					// Start tag
					writer.RenderBeginTag(HtmlTextWriterTag.Span); // <mirrorCenter>
					writer.RenderEndTag(); // </mirrorCenter>

					writer.RenderEndTag(); // </mirror>
				}
				else
				{
					// Tail specific start ---------------------------------
					css = (tabStyles == null) ? string.Empty : tabStyles.TailCssClass;
					if (css.Length > 0)
						css = css + " " + cssTail;
					else
						css = cssTail;
					// Add the disabled css class after css class for the tail:
					if (disabled)
					{
						s = styles.TailDisabledCssClass;
						if (es) s = this.GetCssClassAttribute(s, 33);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-tail-disabled

						s = (tabStyles == null) ? string.Empty : tabStyles.TailDisabledCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-tail-disabled
					}
					else
					if (selected)
					{
						// Add the selected css class after item css class:
						s = styles.TailSelectedCssClass;
						if (ss) s = this.GetCssClassAttribute(s, 27);
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-tail-selected_

						s = (tabStyles == null) ? string.Empty : tabStyles.TailSelectedCssClass;
						if (s.Length > 0)
							css = css + " " + s; // ati-tab-tail-selected_
					}
					// CSS class with multiple classes separated by spaces for the element
					writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
					// Tail start tag with end tag
					writer.RenderBeginTag(HtmlTextWriterTag.Span); // <tail>
					writer.RenderEndTag(); // </tail>
					// Tail specific end -----------------------------------
				}

				// Close button in the tab item
				if (closeButtonEnabled)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, cssCloseImage);
					writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClose);
					if (design)
					{
						writer.AddStyleAttribute(HtmlTextWriterStyle.Left, "5px");
						writer.AddStyleAttribute("margin", "0px");
						writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "100000");
						writer.AddStyleAttribute(HtmlTextWriterStyle.Top, "2px");
					}
					else
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Alt, cssCloseAlt);
						if (cssCloseToolTip.Length > 0)
							writer.AddAttribute(HtmlTextWriterAttribute.Title, cssCloseToolTip);
						if (!makeNewTab)
							this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
								string.Format(CultureInfo.InvariantCulture, ClientMarkerTabCloseButton, visInd));
					}
					writer.RenderBeginTag(HtmlTextWriterTag.Img); // <closeButton />
					writer.RenderEndTag(); // </closeButton>
				}

				// Common code for RenderTabsTopBottom():
				writer.RenderEndTag(); // </item>

				if (!hidden)
					next = false;
			}
		}

		/// <summary>
		/// Renders scroll buttons in the TabControl.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="horiz">Tab items laid out horizontally left to right or right to left.</param>
		private void RenderScrollButtons(HtmlTextWriter writer, bool horiz, bool design)
		{
			TabScrollButtons sb = _tab.ScrollButtons;
			TabScrollButton prev = sb.PreviousButton;
			TabScrollButton next = sb.NextButton;

			string up = GetUrl(prev.ImageUrl, horiz ? ScrollLeftImageDef : ScrollUpImageDef);
			string down = GetUrl(next.ImageUrl, horiz ? ScrollRightImageDef : ScrollDownImageDef);

			string css = GetCssClassAttribute(prev.CssClass, 17); // ati-buttons
			writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
			writer.AddAttribute(HtmlTextWriterAttribute.Src, up);
			if (!design)
			{
				this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
					TabRenderer.ClientMarkerScrollButton1); // "sb1"
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, sb.GetAltText(true, horiz));
				if (prev.ToolTip.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Title, prev.ToolTip);
			}

			// Render an image of a piece of tab control
			writer.RenderBeginTag(HtmlTextWriterTag.Img); // <image />
			writer.RenderEndTag();

			css = GetCssClassAttribute(next.CssClass, 17); // ati-buttons
			writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
			writer.AddAttribute(HtmlTextWriterAttribute.Src, down);
			if (!design)
			{
				this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
					TabRenderer.ClientMarkerScrollButton2); // "sb2"
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, sb.GetAltText(false, horiz));
				if (next.ToolTip.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Title, next.ToolTip);
			}

			// Render an image of a piece of tab control
			writer.RenderBeginTag(HtmlTextWriterTag.Img); // <image />
			writer.RenderEndTag();

			// Images #1 - hover, #2 - pressed, #3 - disabled
			TabBot bot = this.RunBot as TabBot;
			if (bot != null)
			{
				// Slots 0-2 are previous hover, pressed and disabled, and slots 3-5 are the same
				// for next.
				if (bot._scrollImages == null)
					bot._scrollImages = new string[6];

				bot._scrollImages[0] = this.GetUrl(prev.GetImgUrl(1),
					horiz ? ScrollLeftHoverImageDef : ScrollUpHoverImageDef);
				bot._scrollImages[1] = this.GetUrl(prev.GetImgUrl(2),
					horiz ? ScrollLeftPressedImageDef : ScrollUpPressedImageDef);
				bot._scrollImages[2] = this.GetUrl(prev.GetImgUrl(3),
					horiz ? ScrollLeftDisabledImageDef : ScrollUpDisabledImageDef);

				bot._scrollImages[3] = this.GetUrl(next.GetImgUrl(1),
					horiz ? ScrollRightHoverImageDef : ScrollDownHoverImageDef);
				bot._scrollImages[4] = this.GetUrl(next.GetImgUrl(2),
					horiz ? ScrollRightPressedImageDef : ScrollDownPressedImageDef);
				bot._scrollImages[5] = this.GetUrl(next.GetImgUrl(3),
					horiz ? ScrollRightDisabledImageDef : ScrollDownDisabledImageDef);
			}
		}

		/// <summary>
		/// Renders the content panes of the Tab UI control.
		/// </summary>
		/// <param name="writer"></param>
		private void RenderContentPanes(HtmlTextWriter writer, bool design)
		{
			WebTab tab = _tab;
			TabRoundedBackground rbg = tab.ContentPane.RoundedBackground;
			bool ol = tab.PostBackOptions.EnableLoadOnDemandUrl;

			string cssClassAttribute;
			string css;

			string left = null;
			string t = null;
			string width = null;
			string height = null;

			// Rendering 
			// - margins
			// - background + rounded image background
			if (_isRounded)
			{
				// The percentages leave room for the rounded corners and differ by side and
				// orientation.
				if (_location >= TabLocation.LeftTop)
				{
					height = "95%";
					width = tab.TabOrientation == Orientation.Horizontal ? "75%" : "95%";
				}
				else
				{
					width = "95%";
					height = tab.TabOrientation == Orientation.Horizontal ? "92%" : "75%";
				}

				// for background
				this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
					TabRenderer.ClientMarkerRoundedBack); // "rb"

				// set CSS classes for corners:
				string cssBack = rbg.CornersCssClass;
				string cssBL = GetCssClassAttribute(cssBack, 45);
				string cssBR = GetCssClassAttribute(cssBack, 44);
				string cssTL = GetCssClassAttribute(cssBack, 43);
				string cssTR = GetCssClassAttribute(cssBack, 46);

				// render the background:
				RoundedCorners.RenderCssFull(writer, cssBL, cssTL, cssBR, cssTR, rbg.SizeOfCorners);

				// position of the content renderer (holder) inside the background:
				left = string.Format(CultureInfo.InvariantCulture, "{0}px", rbg.ContentPaddingLeft);
				t = string.Format(CultureInfo.InvariantCulture, "{0}px", rbg.ContentPaddingTop);
			}

			css = tab.ContentPane.CssClass;
			css = GetCssClassAttribute(css, 1); // ati-content

			int j = -1;
			int count = tab.Tabs.Count;
			int sel = tab.SelectedIndex;

			while (++j < count)
			{
				// single pane for every page
				if (design && j != sel)
					continue;

				ContentTabItem tabPage = tab.Tabs[j];

				if (left != null)
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.Left, left);
					writer.AddStyleAttribute(HtmlTextWriterStyle.Top, t);
					writer.AddStyleAttribute(HtmlTextWriterStyle.Width, width);
					writer.AddStyleAttribute(HtmlTextWriterStyle.Height, height);
				}

				// Add the css class just after full css class
				cssClassAttribute = tabPage.CssClass;
				if (cssClassAttribute.Length > 0)
					cssClassAttribute = cssClassAttribute + " " + css;
				else
					cssClassAttribute = css;
				// CSS class with multiple classes separated by spaces for the element
				writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClassAttribute);

				if (design)
				{
					// Render the content or the url of the selected page; see ContentTabItem.HasContentOrUserUrl():
					if (tabPage.HasContentOrUserUrl() == DefaultableBoolean.NotSet)
					{
						writer.AddAttribute(DesignerRegion.DesignerRegionAttributeName,
							_region.ToString(CultureInfo.InvariantCulture));
						_region++;
						tabPage.RenderControl(writer);
					}
					else
					{
						tabPage.RenderDesignUrl(writer);
					}
					return;
				}
				else
				{
					// Only the selected pane is shown, and only if it is not hidden.
					if (j != sel || tabPage.Hidden)
					{
						writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
						writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
					}

					bool lua = ol;
					DefaultableBoolean b = tabPage.EnableLoadOnDemandUrl;
					// The page's own setting wins. NotSet follows the control's option.
					if (b == DefaultableBoolean.True ||
						(lua && b == DefaultableBoolean.NotSet))
						tabPage._loadUrl = false;

					// Optimization just to register these attributes at once:
					string group = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}",
						TabRenderer.ClientAttributeAddress, ":", j.ToString(CultureInfo.InvariantCulture));
					string ids = string.Format(CultureInfo.InvariantCulture, "{0}{1}c{2}",
						TabRenderer.ClientAttributeMarker, ":", j.ToString(CultureInfo.InvariantCulture));
					this.AddXAttribute(writer, group, ids);

					// Render an item
					tabPage.RenderControl(writer);
				}

			} // while

			// Render the "empty page" and it can be used for the AddNewTabItem
			if (!design)
			{
				// The hidden empty pane follows the same rule as the template header item, so it
				// also exists when there are no tabs.
				if (tab.AddNewTabItem.Enabled || count == 0)
				{
					if (left != null)
					{
						writer.AddStyleAttribute(HtmlTextWriterStyle.Left, left);
						writer.AddStyleAttribute(HtmlTextWriterStyle.Top, t);
						writer.AddStyleAttribute(HtmlTextWriterStyle.Width, width);
						writer.AddStyleAttribute(HtmlTextWriterStyle.Height, height);
					}

					writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
					writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
					writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
					this.AddXAttribute(writer, TabRenderer.ClientAttributeMarker,
						TabRenderer.ClientMarkerNewTabDiv);
					writer.RenderBeginTag(HtmlTextWriterTag.Div);
					writer.RenderEndTag();
				}
			}
		} // End RenderContentPanes()

		/// <summary>
		/// Renders an input characters for the tab control. Must have an accesask 
		/// and a tabindex. Used in Web Browsers: IE, FF, Opera, Safari.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="left">Left position of an Input type="text"; Width="1px" Height="1px" Border="0"</param>
		private void RenderInput(HtmlTextWriter writer, string left, string top)
		{
			// Render the hidden input tag:
			// 1. used for focus handling
			// 2. must be the first (per tab item) object 
			//    in the Document Object Model tree (for TAB focus handling)
			this.RenderClientStateField(writer);
			WebTab tab = _tab;
			string id = tab.GetInputID();

			writer.AddAttribute(HtmlTextWriterAttribute.Id, id);
			writer.AddAttribute(HtmlTextWriterAttribute.Name, id);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, tab.GetInputValue());

			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "-1");
			bool safari = this.RunBot.UserAgent.IsSafari;
			if (safari)
				writer.AddStyleAttribute("outline", "0");
			// Safari gets a 1px input and an outline reset. Other browsers get 0px.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, safari ? "1px" : "0px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, safari ? "1px" : "0px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "1px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Padding, "0px");

			writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, null);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Left, left);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Top, top);
			writer.AddStyleAttribute("border", "0px"); // to eliminate safari focus marker

			// Tab and Access keys
			int tabInd;
			// A tab index is written only when activation is enabled and the index is not zero.
			if (tab.EnableActivation)
			{
				tabInd = tab.TabIndex;
				if (tabInd != 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Tabindex,
						tabInd.ToString(CultureInfo.InvariantCulture));
			}
			string accessKey = tab.AccessKey;
			if (accessKey.Length > 0 && this.RunBot.UserAgent.IsWinIE)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, accessKey);
				accessKey = string.Empty; // rendered outside
			}

			writer.RenderBeginTag(HtmlTextWriterTag.Input); // <input />
			writer.RenderEndTag();

			// The hidden label points at the input by id.
			writer.AddAttribute(HtmlTextWriterAttribute.For, id);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "1px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
			writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "-1");
			writer.RenderBeginTag(HtmlTextWriterTag.Label);
			writer.Write("&nbsp;");
			writer.RenderEndTag();
		}


		/// <summary>
		/// Builds _map from visible position to collection index. Items with a VisibleIndex are
		/// pinned first, and the rest fill the free slots in collection order. Example: three tabs
		/// with VisibleIndex -1, 0 and 5 give map [1, 0, 2]. The 5 is clamped to slot 2, and tab 0
		/// takes the one free slot, 1.
		/// </summary>
		private void DoMap()
		{
			WebTab tab = _tab;
			int j = -1;
			int ms = tab.Tabs.Count;
			// The array is reused when it is large enough, so every slot is reset to -1 first.
			// Only the first Tabs.Count slots are read.
			if (_map == null || _map.Length < ms)
				_map = new int[ms];
			while (++j < ms)
				_map[j] = -1;

			j = -1;
			while (++j < ms)
			{
				ContentTabItem ti = tab.Tabs[j];
				int vi = ti.VisibleIndex;
				if (vi >= 0) // author uses this.VisibleIndex property
				{
					// An index past the end is clamped to the last slot instead of being rejected.
					if (vi >= ms)
						vi = ms - 1; // last item
					// On a clash the search goes upward first, then downward. The slot found is
					// written back to VisibleIndex, so the item is treated as pinned from then on.
					if (_map[vi] >= 0)
					{
						// busy
						int g = vi;
						while (++g < ms)
						{
							if (_map[g] < 0)
							{
								_map[g] = j; // update the original map only
								ti.VisibleIndex = g; // becomes locked on behind the scenes
								// Setting g to 0 signals success for the check below. An upward
								// search that fails leaves g equal to ms.
								g = 0;
								break;
							}
						}

						// the "low" end is "falled off":
						if (g < ms)
							continue;

						g = vi;
						while (g-- > 0)
						{
							if (_map[g] < 0)
							{
								_map[g] = j;
								ti.VisibleIndex = g;
								break;
							}
						}
					}
					else
						// free
						_map[vi] = j;
				}
			}

			// tab items without user defined VisibleIndex:
			// find only busy vi's
			int g2 = j = -1;
			// g2 never restarts, so unpinned items take the free slots left to right in collection
			// order.
			while (++j < ms)
			{
				ContentTabItem ti = tab.Tabs[j];

				if (ti.VisibleIndex >= 0)
					continue; // means tab item with index was already mapped

				while (++g2 < ms)
				{
					if (_map[g2] < 0)
					{
						// map this item to the "body"
						_map[g2] = j;
						break;
					}
				} // while map
			} // while tab items

			// for "last item"
			j = -1;
			// Every visible position must map to a real item, because the render loops index Tabs
			// through _map without checking.
			while (++j < ms)
			{
				if (_map[j] < 0)
				{
					string message = SR.GetString("LS_TabRenderer_VisibleIndexException");
					if (message == null || message.Length == 0)
					{
						message = "Failure to calculate missing VisibleIndex property of tab items";
					}
					throw new Exception(message);
				}
			}
		}

		private string GetUrl(string url, string def)
		{
			// Null or one-character URLs fall back to the packaged default. Example: "" with
			// "close.gif" gives "igtab_close.gif".
			if (url == null || url.Length < 2)
				url = string.Format(CultureInfo.InvariantCulture, "igtab_{0}", def);
			return this.ResolveUrlOfImage(url);
		}

		private void AddCssClassAttribute(HtmlTextWriter writer, string cssClass, int appStylingIndex)
		{
			cssClass = this.GetCssClassAttribute(cssClass, appStylingIndex);
			if (cssClass.Length > 0)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
		}

		private string GetCssClassAttribute(string cssClass, int appStylingIndex)
		{
			return this.StyleBot.GetCssClassAttribute(cssClass, appStylingIndex);
		}

		private string ResolveUrlOfImage(string url)
		{
			return this.StyleBot.ResolveImageUrl(url, true);
		}

		private bool IsAppStyling
		{
			get
			{
				return (this.StyleBot.EnableAppStylingResolved || 
					this.StyleBot.CompatibilityMode);
			}
		}

	}
}
