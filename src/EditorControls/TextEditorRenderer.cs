/*
 * Writes the HTML for a WebTextEditor as a plain input, a textarea, or a one-row table that places
 * the input among spin and custom buttons. RenderContents is the entry point: it stores the editor
 * in _editor, computes the display text into inputText (and, at design time, extra classes into
 * designInputCss), then hands off to the table or non-table helpers, which read that shared state.
 * At design time the text can be replaced by the null text, and the control can be wrapped in a
 * div that carries its layout styles. At runtime the output carries the client state field, the
 * client id and marker attributes instead. The helpers rely on HtmlTextWriter queuing attributes
 * and styles for the next RenderBeginTag, so each attribute is added before its tag is opened.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.Web.UI;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.Framework;
using System.Resources;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Renderer class for rendering the TextEditor control.
    /// </summary>
    public class TextEditorRenderer : RendererBase
    {
        #region Constants
        // The same ids are used for all the marker buttons defined in this class.
        internal const string Client_MarkerButton1 = "0", Client_MarkerButton2 = "1", Client_MarkerButton = "2", Client_MarkerInput = "3";
        internal const string ClientStateSuffix = "_i";
        #endregion Constants

        #region Private Members

        /// <summary>
        /// Editor being rendered; it is assigned at the start of RenderContents and read by the
        /// helpers, so they must not run before RenderContents has set it.
        /// </summary>
        private WebTextEditor _editor;
        /// <summary>
        /// Extra CSS classes for the design-time input: the null-text class, the negative-value
        /// class, or both. It is reset to empty at design time in RenderContents and read only in
        /// the helpers' design-mode branches, where it is appended after the regular class.
        /// </summary>
        private string designInputCss = null;
        /// <summary>
        /// Text for the input's value or the textarea body, already passed through ToElementValue;
        /// empty text means no value attribute or body is written.
        /// </summary>
        private string inputText = null;
        #endregion Private Members

        #region Methods

        #region Override


        #region RenderContents

        /// <summary>
        /// Renders the contents of the editor.
        /// </summary>
        /// <param name="writer"></param>
        protected internal override void RenderContents(HtmlTextWriter writer)
        {
            // Caches the editor in _editor so the helpers called below can reach it.
            WebTextEditor editor = _editor = Control as WebTextEditor;
            bool isDesign = this.DesignMode;
            // Becomes true once a design-time div wrapper has been opened; it then keeps the
            // standard style attributes off the input and makes the method close that div at the
            // end.
            bool notDesignWrapper = false;

            TextBoxMode mode = editor.TextMode;

            bool isMultiLine = mode == TextBoxMode.MultiLine;

            #region Input Render

            if (isDesign == false)
            {
                // Render the hidden div wrapper if requested
                if (editor.UseHiddenDivWrapper)
                {
                    // The wrapper is both invisible and removed from layout; it is closed by the
                    // RenderEndTag at the end of this method.
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                }

                RenderClientStateField(writer);

                string toolTip = editor.GetToolTip(mode);

                if (toolTip.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, toolTip);
                }
                // Title and id are queued now and land on the next tag opened, which is either the
                // table or the input/textarea chosen below.
                writer.AddAttribute(HtmlTextWriterAttribute.Id, editor.ClientID);

                AddStandardAttributesToRender(writer);
                // At runtime the value is the client text converted to element form; null text is
                // not substituted here.
                inputText = editor.ToElementValue(editor.GetClientText());
            }
            else
            {
                string text = editor.GetClientText();
                
                string nullText = editor.NullText;
                bool isNull = false;
                // Logic for null text.
                if (nullText.Length > 0)
                {
                    // NullText is shown at design time only when the value counts as empty: null,
                    // the string "NaN", an empty string, or DateTime.MinValue. For example, a NaN
                    // value with NullText "Enter amount" shows "Enter amount", styled with
                    // NullTextCssClass.
                    object value = editor.Value;
                    if (value == null || value.ToString() == "NaN" || value.ToString() == "" || (value is DateTime && (DateTime)value == DateTime.MinValue))
                        isNull = true;
                }

                // Reset on each design-time render so classes from an earlier render are not
                // carried over.
                designInputCss = String.Empty;

                if (isNull)
                {
                    designInputCss = GetCssClassAttribute(editor.NullTextCssClass, 16);
                    text = nullText;
                }

                inputText = editor.ToElementValue(text);

                // Reflect negative values at design time
                if (editor._editType >= WebTextEditor.NumericEdit && editor.Value != null && editor.Value.ToString().Length > 1 && editor.Value.ToString()[0] == '-')
                {
                    // Edit types at or above NumericEdit are handled as numeric editors. A value
                    // whose text starts with '-' and has at least one more character, such as -5
                    // giving "-5", gets NegativeCssClass appended, so the design surface shows
                    // negative styling.
                    String negativeCss = ((WebNumericEditor)editor).NegativeCssClass;
                    if (negativeCss.Length > 0)
                        designInputCss += " " + negativeCss;
                }
                
                AddStandardAttributesToRender(writer);
                // Only editors without buttons try the div wrapper. RenderDesignDivWrapper returns
                // false for a multiline editor that is not absolutely positioned, and then no
                // wrapper is opened.
                notDesignWrapper = !editor.HasButtons;

                if (notDesignWrapper)
                {
                    notDesignWrapper = RenderDesignDivWrapper(writer, isMultiLine);
                }
            }

            // An open wrapper has already taken the layout styles, so the normal style attributes
            // are added only when no wrapper exists.
            if (notDesignWrapper == false)
            {
                AddStyleAttributeToRender(writer);
            }

            // With buttons, the input lives inside a table cell, and the table helpers handle
            // disabled, readonly and sizing themselves.
            if (editor.HasButtons)
            {
                RenderTableControl(writer);
            }
            else
            {
                // When Enabled0 is false, disabled is queued for the input or textarea rendered
                // next.
                if (editor.Enabled0 == false)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }

                if (!isDesign)
                {
                    // At runtime the element is emitted readonly whatever the value of Enabled0.
                    writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");

                    // Don't want to use a name attribute during design-time.
                    writer.AddAttribute(HtmlTextWriterAttribute.Name, editor.ClientID);

                    if (editor._editType > WebTextEditor.MaskedEdit)//year, month, day, hr, min, sec, ampm
                        writer.AddStyleAttribute("ime-mode", "disabled");
                }

                if (isMultiLine)
                {
                    RenderMultiLineControl(writer);
                }
                else
                {
                    RenderNoTableInputControl(writer);
                }
            }

            // Render end div tag
            if (notDesignWrapper || editor.UseHiddenDivWrapper)
            {
                // Closes the design wrapper or the hidden runtime wrapper. At runtime
                // notDesignWrapper stays false, so only UseHiddenDivWrapper opens a div there.
                writer.RenderEndTag();
            }

            #endregion Input Render
        }

        #endregion //RenderContents

        #endregion Override

        #region Render Conents helpers

        #region Normal Rendering

        #region RenderNoTableInputControl
        /// <summary>
        /// Emits a single empty input element for the non-multiline modes, using appearance class
        /// index 1.
        /// </summary>
        private void RenderNoTableInputControl(HtmlTextWriter writer)
        {
            WebTextEditor editor = _editor;

            if (DesignMode)
            {
                // At design time the class is built directly so designInputCss can be appended,
                // for example the base class followed by the null-text class.
                string css = GetCssClassAttribute(editor.CssClass, 1);
                if (designInputCss.Length > 0)
                    css = css + " " + designInputCss;

                writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
            }
            else
            {
                // Tab index, access key and max length are written only at runtime.
                RenderTabIndexAccessKey(writer);
                AddCssClassAttribute(writer, editor.CssClass, 1);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Type, GetTextType(editor.TextMode));

            // Don't allow empty strings
            if (inputText.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Value, inputText);

            // Alignment is written inline as the lower-cased enum name; for example,
            // HorizontalAlign.Right gives text-align:right.
            if (editor.HorizontalAlign != HorizontalAlign.NotSet)
                writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, editor.HorizontalAlign.ToString().ToLowerInvariant());

            // Opening and then closing produces an input tag carrying every attribute queued
            // above.
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        #endregion //RenderNoTableInputControl

        #region RenderMultiLineControl

        /// <summary>
        /// Works like the single-line path but emits a textarea whose text is the element body,
        /// using appearance class index 3.
        /// </summary>
        private void RenderMultiLineControl(HtmlTextWriter writer)
        {
            WebTextEditor editor = _editor;

            if (DesignMode)
            {
                string css = GetCssClassAttribute(editor.CssClass, 3);
                if (designInputCss.Length > 0)
                    css = css + " " + designInputCss;

                writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
            }
            else
            {
                RenderTabIndexAccessKey(writer);
                AddCssClassAttribute(writer, editor.CssClass, 3);
            }

            // Columns and rows use the invariant culture so the digits never pick up locale
            // formatting.
            writer.AddAttribute(HtmlTextWriterAttribute.Cols, editor.MultiLine.Columns.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, editor.MultiLine.Rows.ToString(CultureInfo.InvariantCulture));
            // Only Wrap false writes wrap="off"; otherwise nothing is written and the browser
            // default applies.
            if (!editor.MultiLine.Wrap)
            {
                writer.AddAttribute("wrap", "off");
            }
            // Visible overflow is not written; any other value becomes an overflow style set to
            // the lower-cased enum name.
            if (editor.MultiLine.Overflow != ContentOverflow.Visible)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, editor.MultiLine.Overflow.ToString().ToLowerInvariant());
            }

            if (editor.HorizontalAlign != HorizontalAlign.NotSet)
                writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, editor.HorizontalAlign.ToString().ToLowerInvariant());


            // The attributes queued above go onto the textarea tag, and the text is then written
            // as its body.
            writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
            // Don't allow empty strings
            if (inputText.Length > 0)
                writer.Write(inputText);

            writer.RenderEndTag();
        }


        #endregion  //RenderMultiLineControl

        #region RenderTabIndexAccessKey
        /// <summary>
        /// Adds runtime-only keyboard attributes; a TabIndex of 0 and a null or empty access key
        /// are omitted.
        /// </summary>
        private void RenderTabIndexAccessKey(HtmlTextWriter writer)
        {
            int tabindex = _editor.TabIndex;
            if (tabindex != 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, tabindex.ToString(CultureInfo.InvariantCulture));

            string accessKey = _editor.AccessKey;
            if (!String.IsNullOrEmpty(accessKey))
                writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, accessKey);

            // The tabindex variable is reused for MaxLength. Maxlength is written only when it is
            // positive and the edit type is below DateTimeEdit, so edit types from DateTimeEdit
            // upward get no maxlength attribute.
            tabindex = _editor.MaxLength;// max length
            if (tabindex > 0 && _editor._editType < WebTextEditor.DateTimeEdit)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, tabindex.ToString(CultureInfo.InvariantCulture));
            }
        }
        #endregion //RenderTabIndexAccessKey

        #endregion Normal Rendering

        #region Table Rendering

        #region RenderTableControl
        /// <summary>
        /// Builds a one-row table holding the input cell plus optional spin and custom button
        /// cells, ordered by the button display settings. The table gets the editor class with
        /// appearance index 0, along with the id and title queued by RenderContents.
        /// </summary>
        private void RenderTableControl(HtmlTextWriter writer)
        {
            WebTextEditor editor = _editor;
            TextEditorButtons buttons = editor.Buttons;

            #region table rendering

            AddCssClassAttribute(writer, editor.CssClass, 0);
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, buttons.CellSpacing.ToString(CultureInfo.InvariantCulture));

            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            // Display inline is added only for IE user agents when InlineRendering is set.
            if (buttons.InlineRendering && (RunBot.UserAgent.IsIE))
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "inline");

            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            // Button classes are resolved once and passed down. The custom button cell gets both
            // the button and size classes, while the spin buttons put the size class on their cell
            // and the button class on each button.
            string buttonCss = buttons.ButtonCssClass;
            buttonCss = GetCssClassAttribute(buttonCss, 7);
            string buttonSizeCss = buttons.ButtonSizeCssClass;
            buttonSizeCss = GetCssClassAttribute(buttonSizeCss, 6);


            // There are five fixed slots, left to right: 0 custom-left, 1 spin-left, 2 input, 3
            // spin-right, 4 custom-right. For example, spins OnRight and custom OnLeft give
            // {3,0,1,2,0}, which renders the custom button, the input, then the spin buttons.
            int[] order = new int[] { 0, 0, 1, 0, 0 }; //1 - Input, //2 - Spin buttons, //3 - Custom button, //0 - Don't render anything
            ButtonDisplay spin = buttons.SpinButtonsDisplay;
            // Any display value other than None and OnLeft puts the buttons on the right.
            if (spin != ButtonDisplay.None)
                order[spin == ButtonDisplay.OnLeft ? 1 : 3] = 2;

            spin = buttons.CustomButtonDisplay;
            if (spin != ButtonDisplay.None)
                order[spin == ButtonDisplay.OnLeft ? 0 : 4] = 3;

            // Slots holding 0 render nothing, so only the chosen cells are produced, in slot
            // order.
            for (int i = 0; i < 5; i++)
            {
                if (order[i] == 1) //1 -  RenderTableInputTD
                {
                    RenderTableInputTD(writer);
                }
                if (order[i] == 2) //2 -  RenderSpinButtonsTD
                {
                    RenderSpinButtonsTD(writer, buttonCss, buttonSizeCss);
                }
                if (order[i] == 3)//3 - Custom Button
                {
                    RenderButton(writer, 2, buttonCss + " " + buttonSizeCss);
                }
            }

            // Closes the row, then the table.
            writer.RenderEndTag();
            writer.RenderEndTag();

            #endregion table rendering
        }
        #endregion RenderTableControl

        #region RenderTableInputTD
        /// <summary>
        /// Renders the cell that holds the input; attributes queued after the td is opened go onto
        /// the input, not the cell.
        /// </summary>
        private void RenderTableInputTD(HtmlTextWriter writer)
        {
            WebTextEditor editor = _editor;
            bool isDesign = DesignMode;

            // The cell uses InnerCssClass with appearance index 12, and valign top applies to the
            // cell only.
            AddCssClassAttribute(writer, editor.Buttons.InnerCssClass, 12);

            writer.AddAttribute("valign", "top");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            // Disabled is queued after the td opens, so it lands on the input.
            if (editor.Enabled0 == false)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
            }

            string css;
            if (!isDesign)
            {
                RenderTabIndexAccessKey(writer);

                writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");

                if (editor._editType > WebTextEditor.MaskedEdit)//year, month, day, hr, min, sec, ampm
                    writer.AddStyleAttribute("ime-mode", "disabled");

                // Tags the input with marker value "3"; the button cells use "0", "1" and "2".
                AddXAttribute(writer, ClientAttributeMarker, Client_MarkerInput);

                AddCssClassAttribute(writer, editor.CssClass, 2);
            }
            else
            {
                css = GetCssClassAttribute(editor.CssClass, 2);
                if (designInputCss.Length > 0)
                    css = css + " " + designInputCss;

                writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
            }

            // Non-IE user agents get zero padding on the input.
            if (!RunBot.UserAgent.IsIE)
                writer.AddStyleAttribute("padding", "0px");

            // The input is floated left at full cell height, and the editor's colors and font are
            // repeated on it as inline styles.
            writer.AddStyleAttribute("float", "left");
            writer.AddStyleAttribute("height", "100%");

            Color color = editor.ForeColor;
            if (!color.IsEmpty)
                writer.AddStyleAttribute("color", ColorTranslator.ToHtml(color));

            color = editor.BackColor;
            if (!color.IsEmpty)
                writer.AddStyleAttribute("background-color", ColorTranslator.ToHtml(color));

            if (editor.Font.Bold)
                writer.AddStyleAttribute("font-weight", "bold");

            if (editor.Font.Italic)
                writer.AddStyleAttribute("font-style", "italic");

            // Decorations are joined with spaces. Underline alone gives "underline", Overline
            // alone gives " overline", and no flags give an empty string, which the length check
            // below skips.
            string style = editor.Font.Underline ? "underline" : string.Empty;

            if (editor.Font.Overline)
                style += " overline";

            if (editor.Font.Strikeout)
                style += " line-through";

            if (style.Length > 1)
                writer.AddStyleAttribute("text-decoration", style);

            style = editor.Font.Name;

            // Empty and one-character font names are skipped.
            if (style.Length > 1)
                writer.AddStyleAttribute("font-family", style);

            if (!editor.Font.Size.IsEmpty)//the value can be pixel or with %
                writer.AddStyleAttribute("font-size", editor.Font.Size.ToString(CultureInfo.InvariantCulture));

            // The input width is a percentage of the cell, chosen from the control's pixel width;
            // a non-pixel or missing width leaves size at 0.
            double perc = 98.0;
            Unit unit = editor.WidthOfControl;
            int size = unit.Type.Equals(UnitType.Pixel) ? (int)(unit.Value) : 0;

            // Worked values: 50px gives 96%, 75px gives 97%, 150px gives 98%, 250px gives 99.3%
            // and 400px gives 99.7%. A width under 2px, or any non-pixel unit, sets size to 100
            // and keeps the initial 98%.
            if (size < 2)
                size = 100;//for nothing or in case wierd value is given
            else if ((perc = size) < 60)
                perc = 96;
            else if (perc < 90)
                perc = 97;
            else if (perc > 300)
                perc = 99.7;
            else if (perc > 200)
                perc = 99.3;
            else perc = 98.0;

            // Formatted with the invariant culture, so 99.3 is written with a dot.
            writer.AddStyleAttribute("width", String.Format(CultureInfo.InvariantCulture, "{0}%", perc));

            // The type comes from GetTextType, so password mode yields a password input here as
            // well.
            writer.AddAttribute(HtmlTextWriterAttribute.Type, GetTextType(editor.TextMode));

            int len = inputText.Length;
            if (len > 0)
            {
                // The value is written when the text length is under (size - 18) / 8, or the agent
                // is not IE7, or at design time. For example, 200px gives (200 - 18) / 8 = 22, so
                // under IE7 at runtime a text of 22 or more characters gets no value attribute.
                if (len < (size - 18) / 8 || !RunBot.UserAgent.IsIE7 || isDesign)// a bug in IE was cutting the negative sing on NumEdit.
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, inputText);
            }

            if (editor.HorizontalAlign != HorizontalAlign.NotSet)
                writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, editor.HorizontalAlign.ToString().ToLowerInvariant());

            // The input is closed at once, then the td is closed.
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.RenderEndTag();
        }
        #endregion //RenderTableInputTD

        #region RenderSpinButtonsTD
        /// <summary>
        /// Renders a cell holding a nested table with two rows: the upper spin button in the first
        /// and the lower in the second.
        /// </summary>
        private void RenderSpinButtonsTD(HtmlTextWriter writer, string css, string sizeCss)
        {
            bool isDesign = DesignMode;

            writer.AddAttribute(HtmlTextWriterAttribute.Class, sizeCss);
            writer.AddStyleAttribute("height", "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            // These attributes go onto the nested table; the size class is set on both the cell
            // and the table.
            writer.AddAttribute("cellspacing", "0");
            writer.AddAttribute("cellpadding", "0");
            writer.AddAttribute("border", "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, sizeCss);

            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            RenderButton(writer, 0, css);
            RenderButton(writer, 1, css);

            writer.RenderEndTag();
            writer.RenderEndTag();
        }
        #endregion //RenderSpinButtonsTD

        #region RenderButton
        // The type is the index of the button, which can be more than 1.
        private void RenderButton(HtmlTextWriter writer, int type, string css)
        {
            // Type 0 is the upper spin button, 1 the lower spin button and 2 the custom button.
            // Each spin button opens its own row inside the spin table, while the custom button is
            // a bare td in the outer table's row.
            WebTextEditor editor = _editor;
            bool isDesign = DesignMode;

            TextEditorButtons buttons = editor.Buttons;

            // Client_MarkerButton identifies the custom button.
            if (type < 2)
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            else if ((RunBot.UserAgent.IsIE6 || RunBot.UserAgent.IsIE7 || RunBot.UserAgent.IsIE8) == true)
                writer.AddStyleAttribute("height", "auto");

            // The marker goes on the td: "0" or "1" for the spin cells and "2" for the custom
            // cell.
            AddXAttribute(writer, ClientAttributeMarker, type == 2 ? Client_MarkerButton : type == 0 ? Client_MarkerButton1 : Client_MarkerButton2);

            writer.AddAttribute("align", "center");
            writer.AddAttribute("valign", "middle");

            TextImageButton button = type == 2 ? buttons.CustomButton : (type == 0 ? buttons.UpperSpinButton : buttons.LowerSpinButton);
            // GetAlt resolves the alt text, which is used only when the button shows an image.
            string alt = GetAlt(button, type), text = button.Text, tooltip = button.ToolTip;

            // A tooltip of a single space counts as no tooltip.
            if (tooltip.Length > 0 && !tooltip.Equals(" "))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Title, tooltip);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, css);

            // With no text, the cell drops to a 1px line height and font size so its size follows
            // the image rather than the font.
            if (text.Length == 0)
            {
                writer.AddStyleAttribute("line-height", "1px");
                writer.AddStyleAttribute("font-size", "1px");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            // Text buttons write their text into the cell; image buttons get an img with the URL
            // from GetUrl and class index 15.
            if (text.Length > 0)
            {
                writer.Write(text);
            }
            else
            {
                AddCssClassAttribute(writer, editor.Buttons.ButtonImgCssClass, 15);

                string url = _editor.GetUrl(button, type, 0);

                writer.AddAttribute(HtmlTextWriterAttribute.Src, url);

                if (alt.Length > 0 && !alt.Equals(" "))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Alt, alt);
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }

            // Closes the td, and for spin buttons the row as well.
            writer.RenderEndTag();
            if (type < 2)
                writer.RenderEndTag();
        }
        #endregion //RenderButton 

        #endregion Table Rendering

        #region Other
        /// <summary>
        /// Design-time only: splits the control's inline CSS into styles for an outer div
        /// (position, size, offsets, z-index, margins) and styles queued for the inner element,
        /// then opens the div. Returns true when the div was opened and false when nothing was
        /// written.
        /// </summary>
        private bool RenderDesignDivWrapper(HtmlTextWriter writer, bool multiline)
        {
            WebTextEditor editor = _editor;

            bool hasWidth = false, hasHeight = false, hasPosition = false;
            // The div is inline-block only for single-line editors that have no absolute position
            // and no display style.
            bool _render = !multiline;

            ArrayList innerStyles = new ArrayList();
            ArrayList outerStyles = new ArrayList();
            CssStyleCollection styles = editor.Attributes.CssStyle;

            if (styles != null && styles.Count != 0)
            {
                bool isOuterStyle;
                string prop, val;
                foreach (string key in styles.Keys)
                {
                    isOuterStyle = false;
                    // Names and values are lower-cased, so the checks ignore case and values are
                    // written in lower case.
                    prop = key.ToLower(CultureInfo.InvariantCulture);
                    val = styles[key].ToLower(CultureInfo.InvariantCulture);

                    // Any position style moves to the outer div; only absolute also turns off
                    // inline-block.
                    if (prop.Equals("position"))
                    {
                        isOuterStyle = true;

                        if (val.Equals("absolute"))
                        {
                            _render = false;
                            hasPosition = true;
                        }
                    }
                    else if (prop.Equals("width"))
                        isOuterStyle = hasWidth = true;
                    else if (prop.Equals("height"))
                        isOuterStyle = hasHeight = true;
                    else if (prop.Equals("display"))
                        _render = false;


                    if (!isOuterStyle)
                    {
                        // IndexOf catches margin as well as margin-left and the other margin
                        // properties.
                        if (prop.Equals("left") || prop.Equals("right") || prop.Equals("top") || prop.Equals("bottom") ||
                            prop.Equals("height") || prop.Equals("z-index") || prop.IndexOf("margin") >= 0)
                        {
                            isOuterStyle = true;
                        }
                    }

                    if (isOuterStyle)
                    {
                        // Pairs are stored flat, with the name at an even index and its value at
                        // the next odd index. For example, "position:absolute; color:red" gives
                        // outer [position, absolute] and inner [color, red].
                        outerStyles.Add(prop);
                        outerStyles.Add(val);
                    }
                    else
                    {
                        innerStyles.Add(prop);
                        innerStyles.Add(val);
                    }
                }
            }

            // A multiline editor is wrapped only when absolutely positioned; otherwise false is
            // returned before any style is queued.
            if (!hasPosition)
            {
                if (multiline)
                {
                    return false;
                }
            }

            if (_render)
            {
                writer.AddStyleAttribute("display", "inline-block");
            }

            for (int i = 0; i + 1 < outerStyles.Count; i += 2)
            {
                writer.AddStyleAttribute((string)outerStyles[i], (string)outerStyles[i + 1]);
            }

            // Without a width style, Width is used, falling back to 180px for multiline or 128px
            // otherwise.
            if (!hasWidth)
            {
                Unit width = editor.Width;
                string widthv = width.IsEmpty ? (editor.TextMode == TextBoxMode.MultiLine ? "180px" : "128px") :
                    width.ToString(CultureInfo.InvariantCulture);
                writer.AddStyleAttribute("width", widthv);
            }

            // Height is written only if it is set; hasHeight then makes the inner element fill
            // 100% of the height.
            if (!hasHeight)
            {
                Unit height = editor.Height;
                if (!height.IsEmpty)
                {
                    hasHeight = true;
                    writer.AddStyleAttribute("height", height.ToString(CultureInfo.InvariantCulture));
                }
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Styles queued after the div opens attach to the next tag the caller opens, the input
            // or textarea.
            for (int i = 0; i + 1 < innerStyles.Count; i += 2)
            {
                writer.AddStyleAttribute((string)innerStyles[i], (string)innerStyles[i + 1]);
            }

            // The inner element fills the wrapper's width, while the wrapper carries the real
            // size.
            writer.AddStyleAttribute("width", "100%");
            if (hasHeight)
            {
                writer.AddStyleAttribute("height", "100%");
            }

            // The control's colors, border and font are also added to the inner element.
            this.AddControlStylesWhenInDesignDivWrapper(writer);

            return true;
        }

        /// <summary>
        /// Password gives "password", SingleLine gives "text", and any other mode gives the
        /// lower-cased enum name.
        /// </summary>
        private string GetTextType(TextBoxMode mode)
        {
            if (mode == TextBoxMode.Password)
                return "password";
            else if (mode == TextBoxMode.SingleLine)
                return "text";
            else
                return mode.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Queues the control's border, colors and font as inline styles for the element inside the
        /// design wrapper; empty colors, a NotSet border style and empty units are skipped.
        /// </summary>
        private void AddControlStylesWhenInDesignDivWrapper(HtmlTextWriter writer)
        {
            WebTextEditor editor = _editor;

            Color color = editor.BorderColor;
            if (!color.IsEmpty)
                writer.AddStyleAttribute("border-color", ColorTranslator.ToHtml(color));

            color = editor.BackColor;
            if (!color.IsEmpty)
                writer.AddStyleAttribute("background-color", ColorTranslator.ToHtml(color));

            color = editor.ForeColor;
            if (!color.IsEmpty)
                writer.AddStyleAttribute("color", ColorTranslator.ToHtml(color));

            BorderStyle borderStyle = editor.BorderStyle;
            if (borderStyle != BorderStyle.NotSet)
                writer.AddStyleAttribute("border-style", borderStyle.ToString().ToLowerInvariant());

            Unit unit = editor.BorderWidth;
            if (!unit.IsEmpty)
                writer.AddStyleAttribute("border-width", unit.ToString(CultureInfo.InvariantCulture));

            FontInfo font = editor.Font;
            // Empty and one-character font names are skipped.
            if (font.Name.Length > 1)
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, font.Name);

            if (font.Bold)
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");

            if (font.Italic)
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontStyle, "italic");

            string style;
            if (!font.Size.IsEmpty)
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, font.Size.ToString(CultureInfo.InvariantCulture));

            // Decorations are joined the same way as on the table input: flags are space-joined
            // and an empty result is dropped by the length check.
            style = string.Empty;
            if (font.Underline)
                style = "underline";

            if (font.Overline)
                style += " overline";

            if (font.Strikeout)
                style += " line-through";

            if (style.Length > 1)
                writer.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, style);
        }

        /// <summary>
        /// Any AltText other than the literal "[Default]" is returned unchanged, even when empty.
        /// "[Default]" picks a resource key by button type and edit type. An empty or null resource
        /// falls back to an English word: Increment, Decrement, or Drop Down for a date picker and
        /// Custom otherwise.
        /// </summary>
        private string GetAlt(TextImageButton button, int type)
        {
            string alt = button.AltText;

            if (!"[Default]".Equals(alt))
                return alt;

            if (type == 0)
                alt = "LS_TextEditor_UpperSpinButton_AltText";
            else if (type == 1)
                alt = "LS_TextEditor_LowerSpinButton_AltText";
            else
                alt = _editor._editType == WebTextEditor.DatePickerEdit ? "LS_DatePicker_CustomButton_AltText" : "LS_TextEditor_CustomButton_AltText";

            alt = SR.GetString(alt);

            if (alt == null || alt.Length == 0)
            {
                if (type == 0)
                    alt = "Increment";
                else if (type == 1)
                    alt = "Decrement";
                else
                    alt = _editor._editType == WebTextEditor.DatePickerEdit ? "Drop Down" : "Custom";
            }

            return alt;
        }

        #endregion Other

        #region Utility Methods

        #region AddCssClassAttribute
        /// <summary>
        /// Adds appfx cssClass, a combiation for appfx cssClass and the cssClass.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="cssClass"></param>
        /// <param name="appStylingIndex"></param>
        private void AddCssClassAttribute(HtmlTextWriter writer, string cssClass, int appStylingIndex)
        {
            // A class attribute is written only when the resolved string is non-empty.
            cssClass = GetCssClassAttribute(cssClass, appStylingIndex);

            if (cssClass.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
        }
        #endregion //AddCssClassAttribute

        #region GetCssClassAttribute
        /// <summary>
        /// Passes the class and appearance index straight through to StyleBot.
        /// </summary>
        private string GetCssClassAttribute(string cssClass, int appStylingIndex)
        {
            return this.StyleBot.GetCssClassAttribute(cssClass, appStylingIndex);
        }

        /// <summary>
        /// True when app styling resolves as enabled or compatibility mode is on.
        /// </summary>
        bool IsAppStyling
        {
            get
            {
                return (StyleBot.EnableAppStylingResolved || StyleBot.CompatibilityMode);
            }
        }
        #endregion //GetCssClassAttribute

        #endregion Utility Methods

        #endregion //Render Conents helpers

        #endregion Methods
    }
}
