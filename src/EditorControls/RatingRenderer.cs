/*
 * Renders the WebRating as HTML: an outer div sized to hold every item, then either three stacked
 * layers of image spans (empty, selected and hovered) or an empty canvas placeholder when HTML5
 * rendering is on outside design mode. RenderContents has to run first, because it fills the
 * fields that RenderImages reads: the control, the orientation and direction flags, and the image
 * sizes along and across the track. The selected and hovered layers are sized from ValueForLength.
 * They are then moved with left/top offsets and negative span margins so that the fill starts at
 * the right item and grows in the configured direction.
 */
#region Using directives

using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.EditorControls;

#endregion //Using directives

namespace Infragistics.Web.UI.EditorControls {
    /// <summary>
    /// Renderer Class for the WebRating control.
    /// </summary>
    public class RatingRenderer : RendererBase {

        #region Properties

        /// <summary>
        /// Set at the start of each RenderContents call from the renderer's Control; RenderImages
        /// dereferences it without checking, so RenderImages must not run before RenderContents.
        /// </summary>
        private Infragistics.Web.UI.EditorControls.WebRating _webRating;

        /// <summary>
        /// Orientation and fill direction, cached per render so every layer and branch in
        /// RenderImages uses the same values.
        /// </summary>
        private bool _isHor;
        private bool _isReverse;
        private bool _isCustom;

        /// <summary>
        /// Image size along the track: ImageWidth when horizontal, ImageHeight when vertical. Every
        /// length, offset and modulo in RenderImages is measured in this unit.
        /// </summary>
        private int _critLength;
        /// <summary>
        /// Image size across the track; every layer uses it unchanged as its thickness.
        /// </summary>
        private int _minorLength;

        #endregion //Properties

        #region RenderContents

        /// <summary>
        /// Renders the contents of the WebRating.
        /// </summary>
        /// <param name="writer">HtmlTextWriter used to render the control contents to.</param>
        protected internal override void RenderContents(HtmlTextWriter writer) {
            // The cast yields null if the control is not a WebRating, and the next property access
            // would then throw.
            this._webRating = this.Control as WebRating;
            base.RenderContents(writer);
            this.AddStyleAttributeToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this._webRating.ClientID);

            HtmlTextWriterStyle lengthStyle;
            HtmlTextWriterStyle minorLengthStyle;
            int length = 0;
            int minorLength = 0;

            // These fields must be set before RenderImages is called below, because it reads them
            // rather than recomputing them.
            this._isHor = this._webRating.Orientation == Orientation.Horizontal;
            this._isReverse = this._webRating.FillDirection == RatingFillDirection.FromRightOrBottom;
            this._isCustom = this._webRating.IsCustom;

            this._critLength = this._isHor ? this._webRating.ImageWidth : this._webRating.ImageHeight;
            this._minorLength = this._isHor ? this._webRating.ImageHeight : this._webRating.ImageWidth;
            
            // The outer div holds ItemCountResolved images laid end to end, for example 5 items of
            // 20×24 give 100px by 24px when horizontal, or 24px by 120px when vertical. The
            // overflow:hidden below clips any layer that is shifted past these bounds.
            if(this._isHor) {
                lengthStyle = System.Web.UI.HtmlTextWriterStyle.Width;
                minorLengthStyle = System.Web.UI.HtmlTextWriterStyle.Height;
                length = this._webRating.ItemCountResolved * this._webRating.ImageWidth;
                minorLength = this._webRating.ImageHeight;
            }
            else {
                lengthStyle = System.Web.UI.HtmlTextWriterStyle.Height;
                minorLengthStyle = System.Web.UI.HtmlTextWriterStyle.Width;
                length = this._webRating.ItemCountResolved * this._webRating.ImageHeight;
                minorLength = this._webRating.ImageWidth;
            }

            writer.AddStyleAttribute(lengthStyle, length + "px");
            writer.AddStyleAttribute(minorLengthStyle, minorLength + "px");

            writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
            this.AddStandardAttributesToRender(writer);
            var styleClasses = "";


            // add style classes
            styleClasses = StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.Rating);

            if(!this._webRating.Enabled) {
                styleClasses = styleClasses + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.Disabled);
            }

            if(this._webRating.CssClass != null && this._webRating.CssClass.Length > 0) {
                styleClasses = styleClasses + " " + this._webRating.CssClass;
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClasses);


            if(this._webRating.ToolTip != null && this._webRating.ToolTip.Length > 0) {
                writer.AddAttribute(HtmlTextWriterAttribute.Title, this._webRating.ToolTip);
            }

            if(!this._webRating.Enabled) {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            // Only String.Empty is excluded here, so any other AccessKey value is written as
            // given.
            if(this._webRating.AccessKey != String.Empty) {
                writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, this._webRating.AccessKey);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // In the classic path, all three layers are emitted in the order empty, selected,
            // hovered. The selected and hovered top offsets subtract the heights of the layers
            // before them, so this order must not change.
            if(!this._webRating.EnableHtml5RenderingResolved || this._runBot.DesignMode) {                
                this.RenderImages(writer, 0);
                this.RenderImages(writer, 1);
                this.RenderImages(writer, 2);
            }
            else {
                // Marks the canvas so client code can locate it by its marker attribute; width and
                // height are written as element attributes rather than CSS, matching the outer
                // div's size.
                RunBot.AddXAttribute(writer, ClientAttributeMarker, "canvas");
                
                if(this._isHor) {
                    writer.AddAttribute(HtmlTextWriterAttribute.Width, length + "px");
                    writer.AddAttribute(HtmlTextWriterAttribute.Height, minorLength + "px");
                }
                else {
                    writer.AddAttribute(HtmlTextWriterAttribute.Height, length + "px");
                    writer.AddAttribute(HtmlTextWriterAttribute.Width, minorLength + "px");
                }

                // Custom images are validated here too, because the canvas path never reaches
                // RenderImages, where the same check otherwise runs.
                if(this._isCustom) {
                    this._webRating.CustomImages.RecalculateValues();
                    if(!this._webRating.CustomImages.IsMonoIncreasing) {
                        throw new Exception(SR.GetString("WR_E_MonoIncreasing"));
                    }
                }

                writer.RenderBeginTag("canvas");
                writer.RenderEndTag();
            }

            writer.RenderEndTag();

        }
        #endregion // RenderContents

        #region RenderImages

        /// <summary>
        /// Renders the images
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="state">State 0 - 2 respectively.</param>
        protected virtual void RenderImages(HtmlTextWriter writer, int state) {

            // No hovered layer is rendered in design mode or when the control is disabled, so that
            // layer simply does not appear in the markup.
            if(state == 2) {
                if(this._runBot.DesignMode || !this._webRating.Enabled) {
                    return;
                }
            }

            string styleClass = "";

            // Orientation class shared by every span in the layer. The custom branch restarts each
            // span's class from it.
            var commonClasses = this._isHor ? StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.HorImage) : StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.VertImage);

            string thisClasses = commonClasses;

            var classDisplayState = "";
            // Design-mode background for each span: White unless the control has a BackColor. For
            // example, RGB(255,128,0) becomes "#FF8000" through two-digit uppercase hex per
            // channel.
            var webColor = "White";

            if(this.DesignMode) {
                Color bgcol = this._webRating.BackColor;

                if(!bgcol.IsEmpty)
                {
                     webColor = "#" + this._webRating.BackColor.R.ToString("X2") + this._webRating.BackColor.G.ToString("X2") + this._webRating.BackColor.B.ToString("X2");
                }
            }

            int length = 0;
            int minorLength = 0;
            int hardLeft = 0;
            int hardTop = 0;
            int specialOffset = 0;

            HtmlTextWriterStyle lengthStyle;
            HtmlTextWriterStyle minorLengthStyle;
            HtmlTextWriterStyle offSetStyle;
            // The margin style is used to pull spans backwards along the track: margin-left when
            // horizontal, margin-top when vertical.
            if(this._isHor) {
                lengthStyle = System.Web.UI.HtmlTextWriterStyle.Width;
                minorLengthStyle = System.Web.UI.HtmlTextWriterStyle.Height;
                offSetStyle = System.Web.UI.HtmlTextWriterStyle.MarginLeft;
            }
            else {
                lengthStyle = System.Web.UI.HtmlTextWriterStyle.Height;
                minorLengthStyle = System.Web.UI.HtmlTextWriterStyle.Width;
                offSetStyle = System.Web.UI.HtmlTextWriterStyle.MarginTop;
            }

            minorLength = this._minorLength;

            // State picks the layer: 0 empty, 1 selected, 2 hovered. Each case resolves the span
            // classes, the layer's own class and marker, its length along the track, and its
            // left/top offset.
            switch(state){
                case 0:
                    // empty
                    if(this._webRating.Enabled) {
                        // For non-custom images the class comes from RatingImage when it is set
                        // and non-empty; otherwise the built-in class is used. Custom images
                        // resolve their classes per item further down, so here they always take
                        // the built-in class.
                        if(!this._isCustom && this._webRating.RatingImage != null && this._webRating.RatingImage.ImageCssClass != String.Empty) {
                            thisClasses = thisClasses + " " + this._webRating.RatingImage.ImageCssClass;
                        }
                        else {
                            thisClasses = thisClasses + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImage);
                        }
                    }
                    else {
                        if(!this._isCustom && this._webRating.RatingImage != null && this._webRating.RatingImage.DisabledImageCssClass != String.Empty) {
                            thisClasses = thisClasses + " " + this._webRating.RatingImage.DisabledImageCssClass;
                        }
                        else {
                            thisClasses = thisClasses + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImageDisabled);
                        }

                    }
                    styleClass = StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.EmptyState);
                    classDisplayState = "emptyDiv";
                    
                    // The empty layer always spans the full track, for example 5 × 20 = 100px.
                    length = this._webRating.ItemCountResolved * this._critLength;

                    break;
                case 1:
                    //selected
                    if(this._webRating.Enabled) {
                        if(!this._isCustom && this._webRating.RatingImage != null && this._webRating.RatingImage.SelectedImageCssClass != String.Empty) {
                            thisClasses = thisClasses + " " + this._webRating.RatingImage.SelectedImageCssClass;
                        }
                        else {
                            thisClasses = thisClasses + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImageSelected);
                        }
                    }
                    else {
                        if(!this._isCustom && this._webRating.RatingImage != null && this._webRating.RatingImage.DisabledSelectedImageCssClass != String.Empty) {
                            thisClasses = thisClasses + " " + this._webRating.RatingImage.DisabledSelectedImageCssClass;
                        }
                        else {
                            thisClasses = thisClasses + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImageDiabledSelected);
                        }
                    }
                    styleClass = StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.SelectedState);
                    classDisplayState = "selectedDiv";

                    // The selected length is the value scaled to pixels and rounded, for example
                    // 2.5 × 20 = 50px. Without continuous selection, the whole items before the
                    // last touched one are removed, leaving only the last item's part: 50 − 2×20 =
                    // 10px, and for 3.0, 60 − 2×20 = 20px.
                    length = (int)Math.Round(this._webRating.ValueForLength * this._critLength);
                    if(!this._webRating.EnableContinuousSelection) {
                        length -= this.underForVal(this._webRating.ValueForLength) * this._critLength;
                    }
                    
                    // Moves the layer back by one image height, which is the empty layer's height
                    // when horizontal. In the vertical branches the top offset equals the layer's
                    // start position along the track minus the empty layer's full height.
                    hardTop = -1 * this._webRating.ImageHeight;
                    if(this._isHor) {
                        if(this._isReverse) {
                            // Filling from the right, the layer starts where the unfilled part
                            // ends: with 5 items, a value of 2 and 20px width, left is (5 − 2) ×
                            // 20 = 60px.
                            hardLeft = (int)Math.Round(this.oppositeVal(this._webRating.ValueForLength) * this._webRating.ImageWidth);
                        } else if(!this._webRating.EnableContinuousSelection){
                            // In the non-continuous case the layer starts at the item that holds
                            // the value, for example value 2.5 gives left 2 × 20 = 40px.
                            hardLeft = (int)Math.Round((double)(this.underForVal(this._webRating.ValueForLength) * this._webRating.ImageWidth));
                        }
                    }
                    else {
                        if(this._isReverse) {
                            // Filling from the bottom, the start (count − value)×h minus the empty
                            // layer's count×h reduces to −value×h. For example, a value of 2 with
                            // h=24 gives −48px.
                            hardTop = (int)Math.Round(-1 * this._webRating.ValueForLength * this._webRating.ImageHeight);
                        }
                        else if(this._webRating.EnableContinuousSelection) {
                            // Starts at the top of the track, so it moves up by the whole empty
                            // layer: −h × count.
                            hardTop = hardTop * this._webRating.ItemCountResolved;
                        }
                        else {
                            // Starts at item underForVal(value), so it moves up by the empty layer
                            // less that many item heights. For example, 5 items, value 2.5 and
                            // h=24 give −24 × 3 = −72px.
                            hardTop = (int)Math.Round(((double)hardTop) * (this._webRating.ItemCountResolved - this.underForVal(this._webRating.ValueForLength)));
                        }
                    }
                    // A zero length, such as a value of 0, leaves the selected layer empty.
                    if(length == 0) {
                        if(this._runBot.DesignMode) {
                            // in design mode, if we hide/show the selected div we don't get a chance to modify it through any design mode script.
                            // this will break the script.
                            return;
                        }

                        // Only vertical layers are hidden. A horizontal zero-width layer keeps its
                        // one-image height, which matches the fixed −2×height offset the hovered
                        // layer uses.
                        if(!this._isHor) {
                            writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                        }
                    }
                    break;
                case 2:
                    // hovered
                    if(!this._isCustom && this._webRating.RatingImage != null && this._webRating.RatingImage.HoveredImageCssClass != String.Empty) {
                        thisClasses = thisClasses + " " + this._webRating.RatingImage.HoveredImageCssClass;
                    }
                    else {
                        thisClasses = thisClasses + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImageHovered);
                    }
                    styleClass = StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.HoveredState);
                    classDisplayState = "hoveredDiv";

                    // Moves the layer back by two image heights, which are the empty and selected
                    // layers' heights when horizontal.
                    hardTop = -2 * this._webRating.ImageHeight;

                    // Same sizing as the selected layer, but the cast truncates instead of
                    // rounding, so 2.55 × 20 = 51.0 gives 51 and 2.57 × 20 = 51.4 gives 51.
                    length = (int)(this._critLength * this._webRating.ValueForLength);
                    if(!this._webRating.EnableContinuousSelection) {
                        length -= this.underForVal(this._webRating.ValueForLength) * this._critLength;
                    }
                    if(this._isHor) {
                        if(this._isReverse) {
                            // The same start positions as the selected layer, with the products
                            // truncated rather than rounded.
                            hardLeft = (int)(this.oppositeVal(this._webRating.ValueForLength) * this._webRating.ImageWidth);
                        }
                        else if(!this._webRating.EnableContinuousSelection){
                            hardLeft = this.underForVal(this._webRating.ValueForLength) * this._webRating.ImageWidth;
                        }
                    }
                    else {
                        if(this._isReverse) {
                            if(this._webRating.EnableContinuousSelection) {
                                // The start (count − value)×h minus the empty layer (count×h) and
                                // the selected layer (value×h) gives −2×value×h. For example, a
                                // value of 2 with h=24 gives −96px.
                                hardTop = (int)(-2.0 * this._webRating.ValueForLength * this._webRating.ImageHeight);
                            } else {
                                // Here the selected layer above has the same length as this one,
                                // so the offset is the reversed start minus count×h minus that
                                // length. That reduces to −h×value − length.
                                hardTop = (int)((-1) * this._webRating.ImageHeight * this._webRating.ValueForLength - length);
                            }
                        }
                        else if(this._webRating.EnableContinuousSelection) {
                            // Moves up past the full empty layer and a selected layer of value×h:
                            // −h × (count + value).
                            hardTop = (int)((-1) * this._webRating.ImageHeight * (this._webRating.ValueForLength + this._webRating.ItemCountResolved));
                        }
                        else {
                            // Moves up past the empty layer and the equal-length selected layer,
                            // then down by underForVal(value) items to reach the item that holds
                            // the value.
                            hardTop = (-1 * this._webRating.ImageHeight * (this._webRating.ItemCountResolved - this.underForVal(this._webRating.ValueForLength))) - length;
                        }
                    }
                    // The hovered layer is always emitted hidden.
                    writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                    break;
            }


            // The marker records which layer this div is: emptyDiv, selectedDiv or hoveredDiv.
            RunBot.AddXAttribute(writer, ClientAttributeMarker, classDisplayState);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClass);

            writer.AddStyleAttribute(lengthStyle, length + "px");
            writer.AddStyleAttribute(minorLengthStyle, minorLength + "px");

            // Zero offsets are not written, which leaves the empty layer and unshifted layers
            // without left/top styles.
            if(hardLeft != 0) {
                writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Left, hardLeft + "px");
            }
            if(hardTop != 0) {
                writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Top, hardTop + "px");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // When the length is not a whole number of images, filling from the right or bottom
            // needs the first span pulled back by the missing part so the visible part lines up
            // with the far end. For example, length 50 with crit 20 gives 10, then −10. Exact
            // multiples stay 0.
            if(this._isReverse) {
                specialOffset = length % this._critLength;
                if(specialOffset > 0) {
                    specialOffset -= this._critLength;
                }
            }

            // Every span here shares the same classes, so only the partial-image alignment needs
            // correcting. Addresses count down from ItemCountResolved−1 when reversed so each
            // span's address follows the fill direction.
            if(!this._isCustom) {
                int step = this._isReverse ? this._webRating.ItemCountResolved - 1 : 0;
                int delta = this._isReverse ? -1 : 1;
                for(int i = 0; i < this._webRating.ItemCountResolved; i++) {
                    
                    RunBot.AddXAttribute(writer, ClientAttributeAddress, step.ToString());
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, thisClasses);

                    // Sizes are written inline only when they differ from 20 pixels.
                    if(this._webRating.ImageHeight != 20) {
                        writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Height, this._webRating.ImageHeight + "px");
                    }

                    if(this._webRating.ImageWidth != 20) {
                        writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, this._webRating.ImageWidth + "px");
                    }

                    // The empty layer never needs the margin because it always holds whole images.
                    if(i == 0 && state != 0) {
                        if(specialOffset != 0) {
                            writer.AddStyleAttribute(offSetStyle, specialOffset + "px");
                        }
                    }
    
                    if(this.DesignMode) {
                        writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, webColor);
                    }
                    
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    // Each span holds one empty element named xsl:comment and no other content.
                    writer.RenderBeginTag("xsl:comment");
                    writer.RenderEndTag();

                    writer.RenderEndTag();
                    
                    step += delta;
                }
            }
            else {

                // Recalculates the custom image values and throws with the WR_E_MonoIncreasing
                // resource message if they are not monotonically increasing. This happens before
                // any span of the layer is written.
                this._webRating.CustomImages.RecalculateValues();
                if(!this._webRating.CustomImages.IsMonoIncreasing) {
                    throw new Exception(SR.GetString("WR_E_MonoIncreasing"));
                }
                
                int step = this._isReverse ? this._webRating.CustomImages.Count - 1 : 0;
                int delta = this._isReverse ? -1 : 1;

                // This replaces the modulo-based offset set above. Custom spans differ from each
                // other, so the whole stretch before the layer's start must be skipped. For
                // example, reversed with 5 items, value 2.5 and crit 20: round(−2.5 × 20) = −50.
                if(this._isReverse) {
                    specialOffset = (int)Math.Round(-1.0 * this.oppositeVal(this._webRating.ValueForLength) * this._critLength);
                }
                else if(!this._webRating.EnableContinuousSelection) {
                    // The non-continuous layer starts at item underForVal(value), so that many
                    // items are skipped. For example, a value of 2.5 gives −2 × 20 = −40.
                    specialOffset = (int)Math.Round(-1.0 * this._critLength * this.underForVal(this._webRating.ValueForLength));
                }

                for(int i = 0; i < this._webRating.CustomImages.Count; i++) {
                    // Each span's class is rebuilt from the orientation class and resolved in
                    // three steps: the item's own class, else the matching RatingImage class, else
                    // the built-in class.
                    styleClass = commonClasses;
                    RatingImageItem customProperties = this._webRating.CustomImages[step];

                    RunBot.AddXAttribute(writer, ClientAttributeAddress, step.ToString());
                    
                    switch(state){
                        case 0:
                            // empty
                            if(this._webRating.Enabled) {
                                if(customProperties.ImageCssClass != String.Empty) {
                                    styleClass = styleClass + " " + customProperties.ImageCssClass;
                                }
                                else {
                                    if(this._webRating.RatingImage != null && this._webRating.RatingImage.ImageCssClass != String.Empty) {
                                        styleClass = styleClass + " " + this._webRating.RatingImage.ImageCssClass;
                                    }
                                    else {
                                        styleClass = styleClass + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImage);
                                    }
                                }
                            }
                            else {
                                if(customProperties.DisabledImageCssClass != String.Empty) {
                                    styleClass = styleClass + " " + customProperties.DisabledImageCssClass;
                                }
                                else {
                                    if(this._webRating.RatingImage != null && this._webRating.RatingImage.DisabledImageCssClass != String.Empty) {
                                        styleClass = styleClass + " " + this._webRating.RatingImage.DisabledImageCssClass;
                                    }
                                    else {
                                        styleClass = styleClass + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImageDisabled);
                                    }
                                }

                            }
                            break;
                        case 1:
                            //selected
                            if(this._webRating.Enabled) {
                                if(customProperties.SelectedImageCssClass != String.Empty) {
                                    styleClass = styleClass + " " + customProperties.SelectedImageCssClass;
                                }
                                else {
                                    if(this._webRating.RatingImage != null && this._webRating.RatingImage.SelectedImageCssClass != String.Empty) {
                                        styleClass = styleClass + " " + this._webRating.RatingImage.SelectedImageCssClass;
                                    }
                                    else {
                                        styleClass = styleClass + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImageSelected);
                                    }
                                }
                            }
                            else {
                                if(customProperties.DisabledSelectedImageCssClass != String.Empty) {
                                    styleClass = styleClass + " " + customProperties.DisabledSelectedImageCssClass;
                                }
                                else {
                                    if(this._webRating.RatingImage != null && this._webRating.RatingImage.DisabledSelectedImageCssClass != String.Empty) {
                                        styleClass = styleClass + " " + this._webRating.RatingImage.DisabledSelectedImageCssClass;
                                    }
                                    else {
                                        styleClass = styleClass + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImageDiabledSelected);
                                    }
                                }
                            }
                            break;
                        case 2:
                            // hovered
                            if(customProperties.HoveredImageCssClass != String.Empty) {
                                styleClass = styleClass + " " + customProperties.HoveredImageCssClass;
                            }
                            else {
                                if(this._webRating.RatingImage != null && this._webRating.RatingImage.HoveredImageCssClass != String.Empty) {
                                    styleClass = styleClass + " " + this._webRating.RatingImage.HoveredImageCssClass;
                                }
                                else {
                                    styleClass = styleClass + " " + StyleBot.GetStyleClassString(Infragistics.Web.UI.EditorControls.WebRating.RatingStyleMarker.RatingImageHovered);
                                }
                            }
                            break;
                    }

                    writer.AddAttribute(HtmlTextWriterAttribute.Class, styleClass);

                    if(this._webRating.ImageHeight != 20) {
                        writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Height, this._webRating.ImageHeight + "px");
                    }

                    if(this._webRating.ImageWidth != 20) {
                        writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, this._webRating.ImageWidth + "px");
                    }

                    // The negative offset is used up one image at a time. Each span takes at most
                    // one crit length of margin until the total reaches zero. For example, −50
                    // with crit 20 gives margins −20, −20 and −10, and the remaining spans get
                    // none.
                    if(state != 0 && specialOffset < 0) {
                        if(specialOffset <= (-1 * this._critLength)) {
                            writer.AddStyleAttribute(offSetStyle, (-1 * this._critLength) + "px");
                        }
                        else {
                            writer.AddStyleAttribute(offSetStyle, specialOffset + "px");
                        }
                        specialOffset += this._critLength;
                    }

                    if(this.DesignMode) {
                        writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, webColor);
                    }
                    
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    
                    writer.RenderBeginTag("xsl:comment");
                    writer.RenderEndTag();
                    
                    writer.RenderEndTag();
                    
                    step += delta;
                }
            }

            writer.RenderEndTag();
        }

        /// <summary>
        /// Returns the index of the item that holds the value: a whole, non-zero value belongs to
        /// the item before it. Examples: 3.0 gives 2, 2.5 gives 2, 0 gives 0. The fraction is
        /// tested as a decimal so that an exact integer compares equal to 0.
        /// </summary>
        private int underForVal(double ValLength) {
            decimal valDeci = (decimal)(ValLength - (int)ValLength);
            if(valDeci == 0 && ValLength != 0) {
                return (int)ValLength - 1;
            }

            return (int)ValLength;
        }

        /// <summary>
        /// Distance from the value to the end of the track in items, for example 5 items and a
        /// value of 2 give 3. The reversed layouts use it to place the start of the fill.
        /// </summary>
        private double oppositeVal(double Val) {
            return (double)(this._webRating.ItemCountResolved - Val);
        }
        #endregion // RenderImages

        #region Constructor

        /// <summary>
        /// RatingRenderer Constructor
        /// </summary>
        public RatingRenderer() {
        }

        #endregion //Constructor
    }
}
