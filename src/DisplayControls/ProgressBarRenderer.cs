#region Using directives

using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Shared;
using Infragistics.Web.UI.Framework;

using Infragistics.Web.UI;
#endregion Using directives


namespace Infragistics.Web.UI.DisplayControls
{

    /// <summary>
    /// Renders the layered bar: outer div, container, background layer and label, then clipped fill
    /// and foreground label layers positioned with the snapped percentage.
    /// </summary>
    public class ProgressBarRenderer : RendererBase
    {
        private WebProgressBar _progressBar;

        /// <summary>
        /// Renders the progress bar's markup.
        /// </summary>
        protected internal override void RenderContents(HtmlTextWriter writer)
        {
            // Cached for CalculateSnapping, which reads it after this point.
            _progressBar = Control as WebProgressBar;
            base.RenderContents(writer);

            // Note: we use custom styling here as we need all and control Div elements to have a css class.
            // Weird style copying is based on WebControl.Render.

            AddStyleAttributeToRender(writer);

            // Add client id before the style (recommended XHTML order: id class style name ...).
            writer.AddAttribute(HtmlTextWriterAttribute.Id, _progressBar.ClientID);

            // Reused for the class of each nested element in turn.
            string styleClassString = "";

            // We need this as the FormattedLabel string might 
            // contain any server side edits done in OnPreRender while
            // we need to display it in OnRendered.
            
            string labelString = _progressBar.FormattedLabel;
            

            // We'll use it for all (Fill/Background)_(Horizontal/Vertical) roles.
            HtmlTextWriterStyle directionStyleAttribute, offsetStyleAttribute;
            // Orientation decides which CSS side carries the fill offset: left for horizontal, top
            // for vertical.
            ProgressBarRoles backgroundRole, fillRole;

            if (_progressBar.Orientation == Orientation.Horizontal)
            {
                directionStyleAttribute = HtmlTextWriterStyle.Left;
                offsetStyleAttribute = HtmlTextWriterStyle.Top;
                backgroundRole = ProgressBarRoles.Background_Horiz;
                fillRole = ProgressBarRoles.Fill_Horiz;
            }
            else
            {
                directionStyleAttribute = HtmlTextWriterStyle.Top;
                offsetStyleAttribute = HtmlTextWriterStyle.Left;
                backgroundRole = ProgressBarRoles.Background_Vert;
                fillRole = ProgressBarRoles.Fill_Vert;
            }

            // width and height are base + control classes, because we need height and width in base div.
            styleClassString = StyleBot.GetStyleClassString(
                                               (int)ProgressBarRoles.Control, _progressBar.CssClass);
            // The outer div carries both the Control role class and the user's CssClass.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);

            // tooltip
            if (_progressBar.FormattedTooltip.Length > 0 && _progressBar.FormattedTooltip != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Title, _progressBar.FormattedTooltip);
            }
            else
            {
                // With no tooltip, the label text is also the title.
                writer.AddAttribute(HtmlTextWriterAttribute.Title, _progressBar.FormattedLabel); 
            }

            // width, height - added to the outermost tag now.
            if (_progressBar.Height.ToString().Length <= 0)
            {
                // Unset height defaults to 30px when horizontal and 100px when vertical; width
                // below uses the reverse.
                writer.AddStyleAttribute(HtmlTextWriterStyle.Height, 
                    (_progressBar.Orientation == Orientation.Horizontal) ? "30px" : "100px");
            }
            else
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Height, this._progressBar.Height.ToString());
            }

            if (_progressBar.Width.ToString().Length <= 0)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width,
                    (_progressBar.Orientation == Orientation.Horizontal) ? "100px" : "30px");
            }
            else
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, this._progressBar.Width.ToString());
            }
            
            

            // Outer div with all attributes added above; closed by the last RenderEndTag.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // igpb_ContainerDiv
            styleClassString = StyleBot.GetStyleClassString((int)ProgressBarRoles.Container);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);

            // Container div, closed by the second-to-last RenderEndTag.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            //Background
            styleClassString =
                StyleBot.GetStyleClassString((int)ProgressBarRoles.InnerDiv) 
                + " " 
                + StyleBot.GetStyleClassString((int)backgroundRole);
            
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);
            // "back" marker lets the client script find the background element.
            AddXAttribute(writer, ClientAttributeMarker, "back");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();

            // Computed once and reused for the fill wrapper, fill, and foreground label offsets.
            string snapPercent = CalculateSnapping();

            //Background-label
            styleClassString = StyleBot.GetStyleClassString((int)ProgressBarRoles.InnerDiv);
            
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // igpb_BackgroundLabelDiv
            styleClassString =
                StyleBot.GetStyleClassString((int)ProgressBarRoles.BaseLabel) 
                + " " 
                + StyleBot.GetStyleClassString((int)ProgressBarRoles.BackgroundLabel);
           
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);
            // Background label shows the same text as the foreground label and lies beneath the
            // fill.
            AddXAttribute(writer, ClientAttributeMarker, "b_label");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(labelString);
            writer.RenderEndTag();

            writer.RenderEndTag();

            // Filled

            styleClassString = StyleBot.GetStyleClassString((int)ProgressBarRoles.InnerDiv);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);

            // Zero on the cross axis; only the direction axis moves.
            writer.AddStyleAttribute(offsetStyleAttribute, "0%");

            if (_progressBar.FillMode == ProgressBarFillMode.Expose)
            {
                // set fill to initial 100 - snap%
                // if forward, this is the negative number (so offset is (0, snap-100)
                if (_progressBar.FillDirection == ProgressBarFillDirection.FromLeftOrTop)
                    writer.AddStyleAttribute(directionStyleAttribute, "-" + snapPercent);
                else
                    writer.AddStyleAttribute(directionStyleAttribute, snapPercent);
            }

            // default to 0%
            else
                writer.AddStyleAttribute(directionStyleAttribute, "0%");

            // Fill wrapper div; it and the fill are shifted opposite ways so the fill shows
            // through a moving window.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);


            // Fill
            styleClassString = 
                StyleBot.GetStyleClassString((int)fillRole) 
                + " " 
                + StyleBot.GetStyleClassString((int)ProgressBarRoles.InnerDiv);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);

            writer.AddStyleAttribute(offsetStyleAttribute, "0%");
            // "fill" marker lets the client script find and move the fill element.
            AddXAttribute(writer, ClientAttributeMarker, "fill");

            if (_progressBar.FillMode == ProgressBarFillMode.Expose)
            {
                // Set initial fill to '0 - snap%' or 'snap%' depending on direction.
                // So when forward, if snapping halfway, the fill will work forward and stop half way.
                    if (_progressBar.FillDirection == ProgressBarFillDirection.FromLeftOrTop)
                        writer.AddStyleAttribute(directionStyleAttribute, snapPercent);
                    else
                        writer.AddStyleAttribute(directionStyleAttribute, "-" + snapPercent);
            }
            else
            {
                if (_progressBar.FillDirection == ProgressBarFillDirection.FromLeftOrTop)
                    writer.AddStyleAttribute(directionStyleAttribute, "-" + snapPercent);
                else
                    writer.AddStyleAttribute(directionStyleAttribute, snapPercent);
            }

            // At design time the fill gets the control's own size, since no client script sizes
            // it.
            if (DesignMode)
            {
                writer.AddStyleAttribute("height", _progressBar.Height.ToString());
                writer.AddStyleAttribute("width", _progressBar.Width.ToString());
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();

            // Closes the fill wrapper.
            writer.RenderEndTag();

            // Filled-label

            styleClassString = StyleBot.GetStyleClassString((int)ProgressBarRoles.InnerDiv);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);

            writer.AddStyleAttribute(offsetStyleAttribute, "0%");
            // Foreground label wrapper is shifted the same way as the fill wrapper, and the label
            // opposite, so text stays put while being clipped.
            if (_progressBar.FillDirection == ProgressBarFillDirection.FromLeftOrTop)
                writer.AddStyleAttribute(directionStyleAttribute, "-" + snapPercent);
            else
                writer.AddStyleAttribute(directionStyleAttribute, snapPercent);

            writer.RenderBeginTag(HtmlTextWriterTag.Div);


            //ProgressBarRoles.BaseLabel and ProgressBarRoles.ForegroundLabel
            styleClassString = 
                 StyleBot.GetStyleClassString((int)ProgressBarRoles.BaseLabel) 
                 + " "
                 + StyleBot.GetStyleClassString((int)ProgressBarRoles.ForegroundLabel);
            
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClassString);

            writer.AddStyleAttribute(offsetStyleAttribute, "0%");
            // "f_label" marker for the foreground label element.
            AddXAttribute(writer, ClientAttributeMarker, "f_label");

            if (_progressBar.FillDirection == ProgressBarFillDirection.FromLeftOrTop)
                writer.AddStyleAttribute(directionStyleAttribute, snapPercent);
            else
                writer.AddStyleAttribute(directionStyleAttribute, "-" + snapPercent);

            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(labelString);
            writer.RenderEndTag();


            // close opening tags
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            
        }

        /// <summary>
        /// Returns initial snapping percentage for fill offset.
        /// </summary>
        /// <returns></returns>
        protected string CalculateSnapping()
        {
            // Percent of range reached. Example: value 30 in 0 to 200 gives 15. Maximum equal to
            // Minimum divides by zero and gives NaN or Infinity, not an exception.
            double percent = 100.0 * (_progressBar.FixedValue - _progressBar.Minimum) / (_progressBar.Maximum - _progressBar.Minimum);
            Unit snap = _progressBar.SnapInterval;
            double percentSnapped;
            if (snap.Value > 0)
            {
                if (snap.Type == UnitType.Percentage)
                {
                    // Truncates down to a whole number of snap steps. Example: 47% with a 10%
                    // interval gives 40%.
                    int multiplier = (int) (percent / snap.Value);
                    percentSnapped = multiplier * snap.Value;
                }
                else
                {
                    // Non-percentage intervals are read as pixels along the bar, Width when
                    // horizontal and Height when vertical, 100px when unset as rendered above.
                    // Example: 5px on a 50px bar is 10% a step.
                    Unit length = (_progressBar.Orientation == Orientation.Horizontal) ? _progressBar.Width : _progressBar.Height;
                    double percentPerPixel = 100.0 * snap.Value / (length.IsEmpty ? 100 : length.Value);
                    int multiplierOfPixels = (int)(percent / percentPerPixel);
                    percentSnapped = multiplierOfPixels * percentPerPixel;
                }
            }
            else
            {
                // Zero or negative interval means no snapping.
                percentSnapped = percent;
            }
            // Returns the unfilled remainder. Example: 40% snapped gives "60%"; the double is
            // formatted with the invariant culture.
            string snapPercent = (100.0 - percentSnapped).ToString(CultureInfo.InvariantCulture) + "%";
            return snapPercent;
        }
    }
}
