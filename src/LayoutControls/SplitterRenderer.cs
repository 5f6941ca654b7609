using System;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Renders a <see cref="WebSplitter"/>: its panes in order, with a splitter bar between each
	/// two visible panes.
	/// </summary>
	public class SplitterRenderer : RendererBase
	{
		#region Constants

		private const string ClientMarkerPane = "p{0}";
		private const string ClientMarkerBar = "b{0}";
		private const string ClientMarkerCollapsePrevious = "cp{0}";
		private const string ClientMarkerCollapseNext = "cn{0}";

		#endregion //Constants

		#region Member Variables

		private WebSplitter _splitter;
		private bool _horizontal;

		#endregion //Member Variables

		#region RenderContents

		/// <summary>
		/// Renders the splitter element with its panes and bars.
		/// </summary>
		/// <param name="writer">Writer to write content to.</param>
		protected internal override void RenderContents(HtmlTextWriter writer)
		{
			WebSplitter splitter = _splitter = this.Control as WebSplitter;
			// Panes are stacked one above the other when the orientation is horizontal, and
			// side by side when it is vertical.
			_horizontal = splitter.Orientation == Orientation.Horizontal;

			// A callback render returns the client state apart, so the state field is left out.
			if (!splitter.IsAsyncMode)
				base.RenderContents(writer);

			this.AddStyleAttributeToRender(writer);
			this.AddStandardAttributesToRender(writer);
			if (!this.DesignMode)
			{
				string toolTip = splitter.ToolTip;
				if (toolTip.Length > 0)
					writer.AddAttribute(HtmlTextWriterAttribute.Title, toolTip);
			}
			this.RunBot.AddMainCssClassAttribute(writer, splitter.CssClass,
				(int)SplitterRoles.Control, ClientAttributeMain, ClientValueForLayoutAttributeMain);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, splitter.ClientID);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			SplitterPaneCollection panes = splitter.Panes;
			int previous = -1;
			for (int i = 0; i < panes.Count; i++)
			{
				SplitterPane pane = panes[i];
				if (!pane.Visible)
					continue;

				if (previous >= 0)
					this.RenderBar(writer, panes[previous], pane, i);

				this.RenderPane(writer, pane, i);
				previous = i;
			}

			writer.RenderEndTag(); // div

			((SplitterBot)this.RunBot).SaveExtraValues(this.GetCollapseImages());
		}

		#endregion //RenderContents

		#region RenderPane

		/// <summary>
		/// Renders one pane with its size, its min and max size and its collapsed state.
		/// </summary>
		private void RenderPane(HtmlTextWriter writer, SplitterPane pane, int index)
		{
			Unit size = pane.Size;
			// The size the pane starts with is handed to the client with the pane's state.
			pane.InitialSize = size.IsEmpty ? string.Empty : size.ToString(CultureInfo.InvariantCulture);

			string sizeStyle = _horizontal ? "height" : "width";
			if (_horizontal)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			}
			else
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
				writer.AddStyleAttribute("float", "left");
			}

			if (pane.Collapsed)
			{
				writer.AddStyleAttribute(sizeStyle, "0px");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			}
			else if (!size.IsEmpty)
			{
				writer.AddStyleAttribute(sizeStyle, pane.InitialSize);
			}

			Unit min = pane.MinSize;
			if (!min.IsEmpty)
				writer.AddStyleAttribute("min-" + sizeStyle, min.ToString(CultureInfo.InvariantCulture));
			Unit max = pane.MaxSize;
			if (!max.IsEmpty)
				writer.AddStyleAttribute("max-" + sizeStyle, max.ToString(CultureInfo.InvariantCulture));
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto");

			string css = _splitter.PaneCssClass;
			if (pane.CssClass.Length > 0)
				css = css.Length > 0 ? css + " " + pane.CssClass : pane.CssClass;
			css = this.StyleBot.GetCssClassAttribute(css, (int)SplitterRoles.Pane);
			if (css.Length > 0)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, css);

			string index2 = index.ToString(CultureInfo.InvariantCulture);
			// Address and marker go into one attribute, as the client reads them together.
			this.AddXAttribute(writer, ClientAttributeAddress + colon + index2,
				ClientAttributeMarker + colon + string.Format(CultureInfo.InvariantCulture, ClientMarkerPane, index2));

			pane.RenderControl(writer);
		}

		#endregion //RenderPane

		#region RenderBar

		/// <summary>
		/// Renders the bar between two panes, with the buttons that collapse them where their
		/// collapse direction points at this bar.
		/// </summary>
		private void RenderBar(HtmlTextWriter writer, SplitterPane before, SplitterPane after, int index)
		{
			SplitterBar bar = _splitter.SplitterBar;
			string index2 = index.ToString(CultureInfo.InvariantCulture);

			string css = bar.CssClass;
			if (bar.ThicknessCssClass.Length > 0)
				css = css.Length > 0 ? css + " " + bar.ThicknessCssClass : bar.ThicknessCssClass;
			css = this.StyleBot.GetCssClassAttribute(css, (int)(_horizontal ? SplitterRoles.HSplitBar : SplitterRoles.VSplitBar));
			string thickness = this.StyleBot.GetStyleClassString((int)(_horizontal ? SplitterRoles.HSplitBarHeight : SplitterRoles.VSplitBarWidth));
			if (thickness.Length > 0)
				css = css.Length > 0 ? css + " " + thickness : thickness;
			if (css.Length > 0)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, css);

			if (_horizontal)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			}
			else
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
				writer.AddStyleAttribute("float", "left");
			}
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
			this.AddXAttribute(writer, ClientAttributeMarker, string.Format(CultureInfo.InvariantCulture, ClientMarkerBar, index2));
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			if (before.CollapsedDirection == CollapseDirection.NextPane)
				this.RenderButton(writer, bar.CollapsePreviousPaneButton, before.Collapsed, ClientMarkerCollapsePrevious, index2);

			if (after.CollapsedDirection == CollapseDirection.PreviousPane)
				this.RenderButton(writer, bar.CollapseNextPaneButton, after.Collapsed, ClientMarkerCollapseNext, index2);

			writer.RenderEndTag(); // div
		}

		#endregion //RenderBar

		#region RenderButton

		/// <summary>
		/// Renders a collapse button; its image shows whether the pane is collapsed.
		/// </summary>
		private void RenderButton(HtmlTextWriter writer, SplitterButton button, bool collapsed, string marker, string index)
		{
			string css = this.StyleBot.GetCssClassAttribute(_splitter.SplitterBar.CollapseButtonCssClass, (int)SplitterRoles.CollapseSplitBarButton);
			if (css.Length > 0)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
			this.AddXAttribute(writer, ClientAttributeMarker, string.Format(CultureInfo.InvariantCulture, marker, index));
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			string url = collapsed ? button.ExpandImageUrl : button.CollapseImageUrl;
			if (url.Length > 0)
			{
				string alt = collapsed ? button.ExpandAltText : button.CollapseAltText;
				if (alt.Equals("[Default]"))
					alt = string.Empty;
				writer.AddAttribute(HtmlTextWriterAttribute.Src, this.StyleBot.ResolveImageUrl(url));
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, alt);
				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}

			writer.RenderEndTag(); // div
		}

		#endregion //RenderButton

		#region GetCollapseImages

		/// <summary>
		/// The collapse and expand images of both buttons (normal and hover), resolved and
		/// separated by '|'; empty when none is set.
		/// </summary>
		private string GetCollapseImages()
		{
			SplitterBar bar = _splitter.SplitterBar;
			SplitterButton[] buttons = new SplitterButton[] { bar.CollapsePreviousPaneButton, bar.CollapseNextPaneButton };
			StringBuilder images = new StringBuilder();
			bool any = false;
			int count = 0;
			foreach (SplitterButton button in buttons)
			{
				foreach (string url in new string[] { button.CollapseImageUrl, button.CollapseImageHoverUrl, button.ExpandImageUrl, button.ExpandImageHoverUrl })
				{
					if (count++ > 0)
						images.Append('|');
					if (url.Length > 0)
					{
						images.Append(this.StyleBot.ResolveImageUrl(url));
						any = true;
					}
				}
			}
			return any ? images.ToString() : string.Empty;
		}

		#endregion //GetCollapseImages
	}
}
