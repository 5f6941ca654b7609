namespace Infragistics.Web.UI.EditorControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.Web.UI.Framework;
    using Framework.Persistence;

    [
        ToolboxData("<{0}:WebMaskEditor runat=\"server\"></{0}:WebMaskEditor>"),
        UltraLicense("WebMaskEditor"),
        ToolboxBitmap(typeof(WebMaskEditor), "WebMaskEditor.png"),
        LicenseProvider(typeof(UltraLicenseProvider)),
        ValidationProperty("Value"),
        DefaultProperty("InputMask")
    ]
    public class WebMaskEditor : WebTextEditor, ISupportPersistence
    {
        #region Private Members

        /// <summary>
        /// View state key for DisplayMode; other properties use single-letter keys inline, so this
        /// key must not collide with any of them.
        /// </summary>
        private const string DisplayModeID = "A1";
        private const string ShowMaskOnFocusID = "B1";
        /// <summary>
        /// Twelve 'C' positions, which is the same value as the DefaultValue attribute on
        /// InputMask; the two must stay equal for designer serialization to work.
        /// </summary>
        private const string DefInputMask = "CCCCCCCCCCCC";
        // Max flag id
        private const int LastFlag = 21;

        /// <summary>
        /// Parsed mask: a flag code per editable position, or the literal character itself. Always
        /// rebuilt by DoMask, so its length equals the number of output positions.
        /// </summary>
        private StringBuilder mask;
        /// <summary>
        /// Current text, same length as mask once DoMask has run: entered characters where typed,
        /// otherwise the flag code copied from mask.
        /// </summary>
        private StringBuilder txt;
        /// <summary>
        /// True when txt was seeded from a non-empty RealText; DoMask skips rebuilding while this
        /// holds and the buffers agree in length.
        /// </summary>
        private bool realText;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WebMaskEditor"/> class.
        /// </summary>
        public WebMaskEditor()
            :
            base()
        {
            this._editType = WebTextEditor.MaskedEdit;
        }

        #endregion

        #region InputMask

        /// <summary>
        /// Gets or sets the InputMask.
        /// </summary>
        /// <remarks>
        /// <seealso cref="PadChar"/>
        /// <seealso cref="PromptChar"/>
        /// <seealso cref="MaxLength"/>
        /// </remarks>
        [
        DefaultValue("CCCCCCCCCCCC"),
        Editor("Infragistics.Web.UI.Design.MaskUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)),
        NotifyParentProperty(true),
        LocalizedDescription("LD_MaskEditor_InputMask"),
        LocalizedCategory("LC_Behavior")
        ]
        public string InputMask
        {
            get
            {
                object x = this.ViewState["P"];
                if (x is string)
                {
                    return (string)x;
                }
                return DefInputMask;
            }
            set
            {
                object x = this.ViewState["P"];
                // Skipping the unchanged case avoids DoMask reparsing and, through its raw-text
                // carry-over, rewriting the current text.
                if (x is string && ((string)x).Equals(value))
                {
                    return;
                }
                this.ViewState["P"] = (object)value;
                // Reparses immediately so the existing raw characters are refitted into the new
                // mask's editable positions.
                this.DoMask(value);
            }
        }

        #endregion

        #region PadChar

        /// <summary>
        /// Gets or sets padding char.
        /// </summary>
        [
        DefaultValue(' '),
        NotifyParentProperty(true),
        LocalizedDescription("LD_MaskEditor_PadChar"),
        LocalizedCategory("LC_Behavior")
        ]
        public char PadChar
        {
            get
            {
                object x = this.ViewState["L"];
                if (x is char)
                {
                    return (char)x;
                }
                return ' ';
            }
            set
            {
                // Control characters below space are mapped to space, because codes up to 21 would
                // be read as mask flags.
                this.ViewState["L"] = (object)((value < ' ') ? ' ' : value);
            }
        }

        #endregion

        #region PromptChar

        /// <summary>
        /// Gets or sets prompt char.
        /// </summary>
        [
        DefaultValue('_'),
        NotifyParentProperty(true),
        LocalizedDescription("LD_MaskEditor_PromptChar"),
        LocalizedCategory("LC_Behavior")
        ]
        public char PromptChar
        {
            get
            {
                object x = this.ViewState["M"];
                if (x is char)
                {
                    return (char)x;
                }
                return '_';
            }
            set
            {
                this.ViewState["M"] = (object)((value < ' ') ? ' ' : value);
            }
        }

        #endregion

        #region EmptyPositionChar

        /// <summary>
        /// Gets or sets empty position char.
        /// </summary>
        [
        DefaultValue(' '),
        NotifyParentProperty(true),
        LocalizedDescription("LD_MaskEditor_EmptyPositionChar"),
        LocalizedCategory("LC_Data")
        ]
        public char EmptyPositionChar
        {
            get
            {
                object x = this.ViewState["O"];
                if (x is char)
                {
                    return (char)x;
                }
                return ' ';
            }
            set
            {
                this.ViewState["O"] = (object)((value < ' ') ? ' ' : value);
            }
        }

        #endregion

        #region DataMode

        /// <summary>
        /// Gets or sets data mode.
        /// </summary>
        [
        DefaultValue(MaskDataMode.RawTextWithRequiredPrompts),
        NotifyParentProperty(true),
        LocalizedDescription("LD_MaskEditor_DataMode"),
        LocalizedCategory("LC_Data")
        ]
        public MaskDataMode DataMode
        {
            get
            {
                object x = this.ViewState["F"];
                if (x is MaskDataMode)
                {
                    return (MaskDataMode)x;
                }
                return MaskDataMode.RawTextWithRequiredPrompts;
            }
            set
            {
                this.ViewState["F"] = (object)value;
            }
        }

        #endregion

        #region DisplayMode

        /// <summary>
        /// Gets or sets display mode.
        /// </summary>
        [
        DefaultValue(MaskDisplayMode.BlankWhenEmpty),
        NotifyParentProperty(true),
        LocalizedDescription("LD_MaskEditor_DisplayMode"),
        LocalizedCategory("LC_Behavior")
        ]
        public MaskDisplayMode DisplayMode
        {
            get
            {
                object x = this.ViewState[DisplayModeID];
                if (x is MaskDisplayMode)
                {
                    return (MaskDisplayMode)x;
                }
                return MaskDisplayMode.BlankWhenEmpty;
            }
            set
            {
                this.ViewState[DisplayModeID] = (object)value;
            }
        }

        #endregion

        #region ShowMaskOnFocus

        /// <summary>
        /// Gets or sets a value indicating whether show mask on focus.
        /// </summary>
        [
        DefaultValue(true),
        NotifyParentProperty(true),
        LocalizedDescription("LD_MaskEditor_ShowMaskOnFocus"),
        LocalizedCategory("LC_Behavior")
        ]
        public bool ShowMaskOnFocus
        {
            get
            {
                object x = this.ViewState[ShowMaskOnFocusID];
                if (x is bool)
                {
                    return (bool)x;
                }
                return true;
            }
            set
            {
                this.ViewState[ShowMaskOnFocusID] = (object)value;
            }
        }

        #endregion

        #region MaxLength

        /// <summary>
        /// Gets or sets the MaxLength.
        /// </summary>
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override int MaxLength
        {
            get
            {
                // The mask length fixes the maximum, so this always reports 0 and ignores writes.
                return 0;
            }
            set
            {
            }
        }

        #endregion

        #region SelectionOnFocus

        /// <summary>
        /// Gets or sets a value indicating whether there will be automatic selection when the text box gets focus.
        /// </summary>
        [
        DefaultValue(Infragistics.Web.UI.EditorControls.SelectionOnFocus.SelectAll)
        ]
        public override SelectionOnFocus SelectionOnFocus
        {
            get
            {
                object x = this.ViewState["B"];
                if (x is SelectionOnFocus)
                {
                    return (SelectionOnFocus)x;
                }
                return Infragistics.Web.UI.EditorControls.SelectionOnFocus.SelectAll;
            }
            set
            {
                this.ViewState["B"] = (object)value;
            }
        }

        #endregion

        #region TextMode

        /// <summary>
        /// Gets or sets text mode.
        /// </summary>
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override TextBoxMode TextMode
        {
            get
            {
                return base.TextMode;
            }
            set
            {
            }
        }

        #endregion

        #region MultiLine

        /// <summary>
        /// Gets a value which determines whether the editor has several lines.
        /// </summary>
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override MultiLine MultiLine
        {
            get
            {
                return base.MultiLine;
            }
        }

        #endregion
        
        #region RawText

        /// <summary>
        /// Gets or sets raw text.
        /// </summary>
        /// <remarks>
        /// <seealso cref="DataMode"/>
        /// <seealso cref="EmptyPositionChar"/>
        /// </remarks>
        [
        PersistenceIgnore(),
        LocalizedDescription("LD_MaskEditor_RawText"),
        LocalizedCategory("LC_Data"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public string RawText
        {
            get
            {
                return this.GetRawTxt(MaskDataMode.RawText, false);
            }
            set
            {
                this.SetRawTxt(value);
            }
        }

        #endregion

        #region Value

        /// <summary>
        /// Gets or sets the value of the editor.
        /// </summary>
        [
        PersistenceIgnore(),
        LocalizedDescription("LD_TextEditor_Value")
        ]
        public override object Value
        {
            get
            {
                // Relies on enum ordering: modes before AllText produce raw text, AllText and
                // later produce the full masked text.
                if (DataMode < Infragistics.Web.UI.EditorControls.MaskDataMode.AllText)
                {
                    return this.GetRawTxt(this.DataMode, false);
                }
                return this.GetTxt(this.DataMode, this.EmptyPositionChar);
            }
            set
            {
                if (null == value)
                {
                    // Null is treated as empty, which clears every editable position.
                    value = string.Empty;
                }
                if (this.DataMode < Infragistics.Web.UI.EditorControls.MaskDataMode.AllText)
                {
                    this.SetRawTxt(value.ToString());
                }
                else
                {
                    this.Text = value.ToString();
                }
            }
        }

        #endregion

        #region Text

        #region Protected Methods

        protected override bool ShouldSerializeText()
        {
            return this.ShouldSerializeRealText();
        }

        #endregion//Protected Methods

        #region Public Methods

        #region ResetText
        /// <summary>
        /// Resets text to its initial state.
        /// </summary>
        public override void ResetText()
        {
            this.ResetRealText();
        }
        #endregion//ResetText
        #endregion //Public Methods

        /// <summary>
        /// Gets or sets the text of the editor.
        /// </summary>
        [
        LocalizedDescription("LD_TextEditor_Text"),
        PersistenceIgnore(),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public override String Text
        {
            get
            {
                return this.GetTxt(MaskDataMode.AllText, this.PadChar);
            }
            set
            {
                this.SetTxt(value);
            }
        }
        #endregion

        #region RealText
        /// <summary>
        /// Gets or sets real text to support roundtrip serialization.
        /// </summary>
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public string RealText
        {
            get
            {
                return this.PersistantText;
            }
            set
            {
                PersistantText = value;
            }
        }

        /// <summary>
        /// Checks whether to serialize the RealText or not
        /// </summary>
        /// <returns>true if the RealText needs to be serialized, false otherwise</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeRealText()
        {
            this.DoMask(null);
            // Scans backward and stops at the first editable position holding a real character,
            // meaning the text differs from the bare mask.
            for (int ii = this.mask.Length; ii-- > 0; )
            {
                if (this.mask[ii] <= LastFlag)
                {
                    // RealText restored from state may be shorter than the mask, so the index is
                    // bounds-checked.
                    if (ii < this.txt.Length)
                    {
                        if (this.txt[ii] > LastFlag)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Resets RealText to its initial state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetRealText()
        {
            if (txt == null)
            {
                return;
            }
            this.DoMask(null);
            for (int ii = this.txt.Length; ii-- > 0; )
            {
                // Puts the flag code back into every editable slot, emptying it while keeping
                // literals.
                if (this.mask[ii] <= LastFlag)
                {
                    this.txt[ii] = this.mask[ii];
                }
            }
            this.UpdateDesigner0();
        }
        #endregion
        #region Client Editing
        /// <summary>
        /// Provides the client text value to be sent when client editing is enabled.
        /// </summary>
        public override string GetClientText()
        {
            DoMask(null);
            return GetTxt(MaskDataMode.RawTextWithRequiredPromptsAndLiterals, (int)this.PadChar, this.txt);
        }
        #endregion Client Editing

        #region ViewState

        /// <summary>
        /// Loads Viewstate to the control
        /// </summary>
        /// <param name="savedState">Viewstate</param>
        protected override void LoadViewState(object savedState)
        {
            this.txt = null;
            this.realText = false;
            String origMask = this.InputMask;
            // The mask before loading is kept so that, if view state brings a different mask, the
            // text can be refitted from RealText.
            base.LoadViewState(savedState);
            if (!origMask.Equals(this.InputMask))
            {
                this.UpdateFromRealText();
            }
        }

        private void UpdateFromRealText()
        {
            this.DoMask(null);
            string rt = this.RealText;
            for (int ii = 0; ii < mask.Length; ii++)
            {
                // Character codes of 31 or lower in RealText count as empty and fall back to the
                // flag; literal positions keep what DoMask produced.
                this.txt[ii] = (this.mask[ii] <= LastFlag) ? ((ii < rt.Length && 31 < rt[ii]) ? rt[ii] : this.mask[ii]) : this.txt[ii];
            }
        }

        #endregion

        #region RenderProps

        /// <summary>
        /// Appropriately renders WebMaskEditor's client side properties.
        /// </summary>
        /// <param name="str"></param>
        public override void RenderProps(StringBuilder str)
        {
            str.Append('\"').Append(this.ToClientString(GetRawTxt(MaskDataMode.RawTextWithAllPrompts, true))).Append("\",\"");
            str.Append(this.ToClientString(this.InputMask)).Append("\",\"");
            str.Append(this.ToClientString(this.PromptChar)).Append(this.ToClientString(this.PadChar));
            str.Append(this.ToClientString(this.EmptyPositionChar));
            // DisplayMode is inverted for the client (0 becomes 1 and 1 becomes 0), and
            // ShowMaskOnFocus false adds 4; together these form a digit string the client script
            // parses by position.
            str.Append((int)this.DataMode).Append(1 - (int)this.DisplayMode);
            str.Append((this.ShowMaskOnFocus ? 0 : 4)).Append("0\"");
        }
        #endregion

        #region IsRequiredMaskFilled

        /// <summary>
        /// Determines if any part of the mask specifies a required element that has not be provided by the user.
        /// </summary>
        /// <returns>True if the current value represents a valid value according to the InputMask.</returns>
        public bool IsRequiredMaskFilled()
        {
            this.DoMask(null);
            for (int ii = 0; ii < txt.Length; ii++)
            {
                // LastFlag ('#') is never required. Among the other flag codes, odd values mark
                // required positions: '&' is 1, 'A' is 7, 'L' is 13, '0' is 19. Case shifts add 2
                // or 4, which keeps the parity.
                if (this.txt[ii] != LastFlag && this.txt[ii] <= LastFlag && (this.txt[ii] & 1) == 1)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion // IsRequiredMaskFilled

        #region Overrides

        protected override string[] GetExtraPropertiesToUpdate()
        {
            return new string[] { "RealText", "RawText", "RawTextWithPrompts" };
        }
        /// <summary>
        /// Retrieves clone text.
        /// </summary>
        /// <param name="prompts">Indicates data mode.</param>
        /// <param name="emptyChar">Indicates empty character.</param>
        /// <returns>Clone text.</returns>
        private String GetTxt(MaskDataMode prompts, char emptyChar)
        {
            return this.GetTxt(prompts, (int)emptyChar, null);
        }
        /// <summary>
        /// Retrieves cloned text.
        /// </summary>
        /// <param name="prompts">Indicates data mode.</param>
        /// <param name="emptyChar">Indicates empty position character.</param>
        /// <param name="text">Editor masked value.</param>
        /// <returns>Cloned text.</returns>
        private String GetTxt(MaskDataMode prompts, int emptyChar, StringBuilder text)
        {
            // Make sure any pending mask definitions are fully processed.
            this.DoMask(null);

            // Passing an explicit buffer enables the blank-when-empty check; the internal buffer
            // never blanks.
            bool noValue = (null != text);
            if (!noValue)
            {
                text = this.txt;
            }
            else
            {
                noValue = (this.DisplayMode == MaskDisplayMode.BlankWhenEmpty);
            }

            StringBuilder insert = new StringBuilder(text.Length);

            for (int i = 0; i < text.Length; i++)
            {
                int c = text[i];

                // Only a typed character in an editable position clears noValue; a literal alone
                // does not.
                if (c > LastFlag)
                {
                    // Set a flag if we still have some data.
                    if (noValue && this.mask[i] <= LastFlag)
                    {
                        noValue = false;
                    }
                }
                else
                {
                    if (prompts == MaskDataMode.RawTextWithLiterals ||
                        (prompts == MaskDataMode.RawTextWithRequiredPromptsAndLiterals && (c & 1) == 0))
                    {
                        continue;
                    }
                    else if ((c = emptyChar) < 1)
                    {
                        continue;
                    }
                }
                insert.Append((char)c);
            }
            if (!noValue)
            {
                return insert.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets cloned text.
        /// </summary>
        /// <param name="v">Input text value.</param>
        /// <returns>Text walue.</returns>
        private StringBuilder SetTxt(String v)
        {
            return this.SetTxt(v, false);
        }

        /// <summary>
        /// Sets cloned text.
        /// </summary>
        /// <param name="v">Input text value.</param>
        /// <param name="renderValue">Render value.</param>
        /// <returns>Text value.</returns>
        private StringBuilder SetTxt(String v, bool renderValue)
        {
            // Make sure any pending mask definitions are fully processed.
            this.DoMask(null);
            int maxLength = mask.Length;
            StringBuilder insert = renderValue ? new StringBuilder(maxLength) : this.txt;
            insert.Length = 0;
            insert.Append(this.mask.ToString());

            if (null == v)
            {
                v = string.Empty;
            }

            for (int i = 0; i < maxLength; i++)
            {
                // Matches input by absolute position, so the input must include the literals: for
                // mask "00-00", "12-34" fills all four digits.
                insert[i] = (this.mask[i] <= LastFlag && i < v.Length) ?
                    (char)this.FilterChar(mask[i], v, i) :
                    (char)insert[i];
            }

            if (!renderValue)
            {
                this.txt = insert;
                RealText = insert.ToString();
                // Enhancement EEN00006359 - Add support of value serialization to WebMaskedEditor.
                UpdateDesigner0();
            }
            return insert;
        }

        #endregion // Overrides

        #region Raw Text

        /// <summary>
        /// Retrieves raw text.
        /// </summary>
        /// <param name="prompts">Data mode.</param>
        /// <param name="script">Indicates whether there is scripting.</param>
        /// <returns>Raw text.</returns>
        private String GetRawTxt(MaskDataMode prompts, bool script)
        {
            // Script output uses code 3 as the empty marker. That value is below 32, so an
            // untouched mask yields an empty string.
            return this.GetRawTxt(prompts, (script ? 3 : this.EmptyPositionChar), null, script);
        }

        /// <summary>
        /// Retrieves raw text.
        /// </summary>
        /// <param name="prompts">Data mode.</param>
        /// <param name="emptyChar">Indicates empty position character.</param>
        /// <param name="text">Editor masked value.</param>
        /// <param name="script">Indicates whether there is scripting.</param>
        /// <returns>Raw text.</returns>
        private String GetRawTxt(MaskDataMode prompts, int emptyChar, StringBuilder text, bool script)
        {
            StringBuilder value = new StringBuilder();

            // Make sure any pending mask definitions are fully processed.
            this.DoMask(null);

            if (null == text)
            {
                text = this.txt;
            }
            bool bHasEnteredValue = false;

            for (int i = 0; i < this.mask.Length; i++)
            {
                if (this.mask[i] <= LastFlag)
                {
                    int c = text[i];
                    if (c > LastFlag)
                    {
                        //If valid key is pressed by the user
                        value.Append((char)c);
                        bHasEnteredValue = true;
                    }
                    else if (prompts != MaskDataMode.RawTextWithRequiredPrompts || (c & 1) != 0)
                    {
                        //If the rendering mode should be raw text with its required Prompts (this will be set to RawText and Raw text with All prompts)
                        if (prompts != Infragistics.Web.UI.EditorControls.MaskDataMode.RawText && 0 < emptyChar)
                        {
                            //If the rendering mode is not raw text, when empty character should be inserted
                            if (script)
                            {
                                // This sequence marks an empty position for the client script and
                                // must match the script's own encoding.
                                value.Append("~^+=");
                            }
                            else
                            {
                                value.Append((char)emptyChar);
                            }
                        }
                    }
                }
            }
            // With no typed character and a non-printing empty char, the result is empty instead
            // of a run of placeholders.
            if (emptyChar < 32 && !bHasEnteredValue)
            {
                //if the rendering mode is raw text, Prompts and Empty char is not set (set to space internally) and the mask is empty return an empty string
                return string.Empty;
            }
            return value.ToString();
        }

        /// <summary>
        /// Sets raw text.
        /// </summary>
        /// <param name="v">Raw text value.</param>
        /// <returns>Raw text value.</returns>
        private StringBuilder SetRawTxt(String v)
        {
            return this.SetRawTxt(v, false);
        }

        /// <summary>
        /// Sets raw text.
        /// </summary>
        /// <param name="v">Raw text value.</param>
        /// <param name="renderValue">Render value.</param>
        /// <returns>Raw text value.</returns>
        private StringBuilder SetRawTxt(String v, bool renderValue)
        {
            // Make sure any pending mask definitions are fully processed.
            this.DoMask(null);
            int maxLength = mask.Length;
            StringBuilder insert = renderValue ? new StringBuilder(maxLength) : this.txt;
            insert.Length = 0;
            insert.Append(this.mask.ToString());

            if (null == v)
            {
                v = string.Empty;
            }

            // Unlike SetTxt, j advances only over editable slots, so the input holds raw
            // characters only: for mask "00-00", "1234" gives "12-34".
            for (int i = 0, j = 0; i < maxLength; i++)
            {
                if (this.mask[i] <= LastFlag && j < v.Length)
                {
                    insert[i] = (char)this.FilterChar(this.mask[i], v, j++);
                }
            }

            if (!renderValue)
            {
                this.txt = insert;
                this.RealText = insert.ToString();
                // Enhancement EEN00006359 - Add support of value serialization to WebMaskedEditor.
                UpdateDesigner0();
            }
            return insert;
        }

        #endregion // Raw Text

        #region Text

        /// <summary>
        /// Does masking.
        /// </summary>
        /// <param name="m">Input mask value.</param>
        private void DoMask(string m)
        {
            bool isoldmask = (null == m);
            string raw = null;

            // The buffers count as current only when both exist with equal length and came from
            // RealText.
            bool justdoit = this.realText && null != this.mask &&
                            null != this.txt && this.txt.Length == this.mask.Length;

            if (isoldmask)
            {
                if (justdoit)
                {
                    return;
                }
                m = this.InputMask;
            }
            else if (justdoit)
            {
                // With a new mask, the raw characters are captured first so they can be reapplied
                // after the rebuild.
                raw = this.GetRawTxt(MaskDataMode.RawText, 0, null, false);
            }

            int upLow = 0;
            int flag;
            string orgExistingValue = string.Empty;
            string newExistingValue = string.Empty;
            if (isoldmask)
            {
                // Only reparsing the current mask seeds from RealText; a new mask relies on the
                // raw text captured earlier.
                newExistingValue = this.RealText;
            }

            this.txt = new StringBuilder(newExistingValue); //for filling the text with the existing value
            this.realText = newExistingValue.Length > 0;

            if (null != this.mask) //user changing the mask dynamically
            {
                StringBuilder org_txt = new StringBuilder();
                for (int i = 0; i < mask.Length; i++) //fetch the chars from the masked textbox
                {
                    if (this.mask[i] <= LastFlag && i < this.txt.Length)
                        org_txt.Append(this.txt[i]);
                }
                orgExistingValue = org_txt.ToString(); //this is the old mask value 
            }

            //Defect fix: IG00012654. Resetting mask to null, so that RealText will not be inserted into textbox for changed mask value.
            this.txt = new StringBuilder();
            this.mask = new StringBuilder();

            //variable rawI, strI used so that orgExistingValue is filled up in the new mask and fully insert newExistingvalue in case the new mask provided is bigger
            //the old mask need to obey the ne mask in case the end chars do not fit the mask
            int rawI = 0, strI = 0;

            for (int i = 0; i < m.Length; i++)
            {
                char c = m[i];
                int tc = c;
                if ((flag = Flag(c, upLow)) != 0)
                {
                    if (flag < 0)
                    {
                        // '>' and '<' toggle a case mode. Repeating the same marker turns it off,
                        // and switching markers replaces it. Neither emits a position.
                        upLow = (upLow == -flag) ? 0 : -flag;
                        continue;
                    }
                    this.mask.Append((char)flag);
                    if (rawI < orgExistingValue.Length)
                    {
                        // Characters that fail the filter return the flag, leaving the slot empty.
                        flag = this.FilterChar(flag, orgExistingValue, rawI);
                    }
                    else if (strI < newExistingValue.Length)
                    {
                        flag = this.FilterChar(flag, newExistingValue, strI);
                    }
                    rawI++;
                    strI++;
                }
                else
                {
                    // A backslash makes the following flag character a literal: "\0" emits a
                    // literal '0'.
                    if (tc == '\\' && i + 1 < m.Length && Flag(m[i + 1], 0) != 0)
                    {
                        this.mask.Append((char)(flag = m[++i]));
                    }
                    else
                    {
                        this.mask.Append((char)(flag = tc));
                    }
                    strI++;
                }
                this.txt.Append((char)flag);
            }


            if (raw != null)
            {
                SetRawTxt(raw);
            }
        }

        /// <summary>
        /// Determines flag.
        /// </summary>
        /// <param name="c">Char flag.</param>
        /// <param name="upLow">Flag.</param>
        /// <returns>Flag.</returns>
        internal static int Flag(int c, int upLow)
        {
            switch (c)
            {
                case '>': return -1;
                case '<': return -2;
                case '&': c = 1; break;
                case 'C': c = 2; break;
                case 'A': c = 7; break;
                case 'a': c = 8; break;
                case 'L': c = 13; break;
                case '?': c = 14; break;
                case '0': return c = 19;
                case '9': return c = 20;
                case '#': return c = LastFlag;
                default: return 0;
            }
            // Case mode 1 adds 2 and mode 2 adds 4, so 'C' (2) gives 4 under '>' and 6 under '<'.
            // Digit flags return early and never shift.
            return c + (upLow << 1);
        }

        /// <summary>
        /// Determines filter character.
        /// </summary>
        /// <param name="f">StringPartition flag.</param>
        /// <param name="s">Input string.</param>
        /// <param name="i">Start index.</param>
        /// <returns>Filter character.</returns>
        private int FilterChar(int f, string s, int i)
        {
            int ret = s[i];
            // An empty-slot code in the source leaves the position empty.
            if (ret <= LastFlag)
            {
                return f;
            }

            // Groups the flags by (f-1)/6: 7-12 is alphanumeric, 13-18 is letters, 19-21 is
            // digits. 1-6 ('&', 'C') accept anything.
            switch ((f - 1) / 6)
            {
                case 1: // A, a
                    if (!char.IsLetter((char)ret))
                    {
                        // Alphanumeric slots accept digits unchanged, skipping case conversion.
                        return char.IsDigit((char)ret) ? ret : f;
                    }
                    break;
                case 2: // L, ?
                    if (!char.IsLetter((char)ret))
                    {
                        return f;
                    }
                    break;
                case 3: // 0, 9, #
                    // Only '#' also accepts a sign.
                    return ((f == LastFlag) && (ret == '-' || ret == '+')) ||
                        (char.IsDigit((char)ret)) ? ret : f;
            }

            // (f-1)/2%3 recovers the case mode: 'A' is 7, so 7→0; under '>' 9→1; under '<' 11→2.
            switch ((f = (f - 1) / 2 % 3))
            {
                case 0: // no case conversion
                    return ret;
                case 1: // >
                    return char.ToUpper((char)ret, System.Globalization.CultureInfo.InvariantCulture);
                default: // <
                    return char.ToLower((char)ret, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        #endregion // Text

        #region ISupportPostValue Members

        /// <summary>
        /// Sets value originated from client.
        /// </summary>
        /// <param name="value">Current input value</param>
        protected internal override void SetPostValue(string value)
        {
            // First reset cached mask and text arrays
            if (!String.IsNullOrEmpty(value))
            {
                // Check whether client value carries mask info.
                int maskEndIndex = value.IndexOf('\u001F');
                if (maskEndIndex >= 0)
                {
                    this.txt = null;
                    this.realText = false;

                    string[] values = value.Split('\u001F');
                    value = values[0];
                    this.ViewState["P"] = (object)values[1];
                }
            }
            this.SetTxt(value);
            if (!this.IsRequiredMaskFilled())
            {
                // A non-null EventArgs here is what OnInvalidValue later checks before raising the
                // event.
                this.invalidValue = new EventArgs();
            }

        }
        #endregion

        #region Server Events

        protected internal virtual void OnInvalidValue(EventArgs e)
        {
            if (e == null)
            {
                return;
            }
            InvalidValueHandler handler = this.Events[ServerEvent_InvalidValue] as InvalidValueHandler;
            if (null != handler)
            {
                handler(this, e);
            }
            return;
        }

        [
        LocalizedDescription("LD_WebMaskEditor_E_InvalidValue")
        ]
        public event InvalidValueHandler InvalidValue
        {
            add
            {
                this.Events.AddHandler(ServerEvent_InvalidValue, value);
            }

            remove
            {
                this.Events.RemoveHandler(ServerEvent_InvalidValue, value);
            }
        }
        #endregion

        #region Control State

        /// <summary>
        /// Loads state to the control.
        /// </summary>
        /// <param name="savedState">Control state.</param>
        protected override void LoadControlState(object savedState)
        {
            // Drops the cached buffers so the next access reparses using the restored state.
            this.txt = null;
            this.realText = false;
            base.LoadControlState(savedState);
        }

        #endregion
        #region ISupportPersistence Interface
        ControlData ISupportPersistence.SaveSettings()
        {
            ControlData data = PersistenceManager.GetInstance().SaveControlByDefault(this, this.ID);
            foreach (PropertyData property in data.Properties)
            {
                if (property.Name == "RealText")
                {
                    string value = property.Value as string;
                    if (value != null)
                    {
                        // Codes 1..31 are replaced with a token on save, and on load every token
                        // becomes code 20. Empty slots stay empty after the round trip, but their
                        // original flag codes are not kept.
                        for (int i = 1; i <= 31; i++)
                            value = value.Replace(((char)i).ToString(), "~*~");

                        property.Value = value;
                    }
                }
            }
            return data;
        }

        void ISupportPersistence.LoadSettings(ControlData data)
        {
            foreach (PropertyData property in data.Properties)
            {
                if (property.Name == "RealText")
                {
                    string value = property.Value as string;
                    if (value != null)
                    {
                        value = value.Replace("~*~", ((char)20).ToString());
                        property.Value = value;
                    }
                }
            }
            PersistenceManager.GetInstance().LoadControl(this, data);
        }
        #endregion //ISupportPersistence Interface
    }
}
