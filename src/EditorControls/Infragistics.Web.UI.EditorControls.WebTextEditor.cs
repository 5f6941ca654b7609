/*
 * Connects the WebTextEditor server control to its client-side script object. It picks the client
 * type from the editor's edit type, registers the scripts, and packs client-only settings into the
 * comma-separated strings "prop", "buts" and "prop1", plus the optional "nt" and "list". On
 * postback, LoadAdditionalClientState reads the posted value, sets it on the editor and queues
 * named events in EventList. RaisePostDataChangedEvent later drains that list in the same order,
 * so the queueing step must run first. GetUrl resolves button images by falling back from a
 * state-specific URL to the normal URL and then to a built-in default file.
 */
namespace Infragistics.Web.UI.EditorControls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.Web.UI;
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// Defines the default runbot of a text editor.
    /// </summary>
    internal class TextEditorRunBot : RunBot
    {
        /// <summary>
        /// Default spin-button image file names, used by GetUrl only when neither the
        /// state-specific URL nor ImageUrl of a button is set.
        /// </summary>
        internal const string DefaultSpinUpperImage = "igte_upper.gif";
        internal const string DefaultSpinLowerImage = "igte_lower.gif";
        internal const string DefaultSpinUpperHoverImage = "igte_upperHover.gif";
        internal const string DefaultSpinLowerHoverImage = "igte_lowerHover.gif";
        internal const string DefaultSpinUpperPressedImage = "igte_upperPress.gif";
        internal const string DefaultSpinLowerPressedImage = "igte_lowerPress.gif";
        internal const string DefaultSpinUpperDisabledImage = "igte_upperDisable.gif";
        internal const string DefaultSpinLowerDisabledImage = "igte_lowerDisable.gif";

        /// <summary>
        /// Default image file names for the custom button, chosen by GetUrl when the button type is
        /// 2.
        /// </summary>
        internal const string DefaultCustomImage = "igte_custom.gif";
        internal const string DefaultCustomHoverImage = "igte_customHover.gif";
        internal const string DefaultCustomPressedImage = "igte_customPress.gif";
        internal const string DefaultCustomDisabledImage = "igte_customDisable.gif";

        /// <summary>
        /// Set with an `as` cast, so it is null for a control that is not a WebTextEditor; later
        /// members dereference it without a check.
        /// </summary>
        private WebTextEditor _editor;

        public TextEditorRunBot(IControlMain iControlMain) : base(iControlMain)
        {
            _editor = iControlMain as WebTextEditor;
        }

        protected internal override void PopulateScriptDescriptor(System.Web.UI.ScriptBehaviorDescriptor descriptor)
        {
            base.PopulateScriptDescriptor(descriptor);

            descriptor.Name = Control.ClientID;
            // Used for TextEdit and for any edit type not matched below; for example, Currency
            // gives "Infragistics.Web.UI.WebCurrencyEditor".
            string type = "Infragistics.Web.UI.WebTextEditor";
            switch (_editor._editType)
            {
                case WebTextEditor.MaskedEdit: type = "Infragistics.Web.UI.WebMaskEditor"; break;
                case WebTextEditor.DateTimeEdit: type = "Infragistics.Web.UI.WebDateTimeEditor"; break;
                case WebTextEditor.DatePickerEdit: type = "Infragistics.Web.UI.WebDatePicker"; break;
                case WebTextEditor.NumericEdit: type = "Infragistics.Web.UI.WebNumericEditor"; break;
                case WebTextEditor.Currency: type = "Infragistics.Web.UI.WebCurrencyEditor"; break;
                case WebTextEditor.Percent: type = "Infragistics.Web.UI.WebPercentEditor"; break;
            }
            descriptor.Type = type;
        }

        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            // The shared animation script is added before the editor's own script.
            scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js"));
            scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.EditorControls.WebTextEditor.js", "Infragistics.Web.UI.EditorControls.WebTextEditor.js_obf", "igTextEditor.js"));
        }

        // this property persists client-only property values
        protected override void SaveClientProperties()
        {
            // Builds "prop" as positional fields. A boolean field holds '1' or nothing, and every
            // field is closed by a comma, so the client reads each value by its position and a new
            // field would shift all later ones.
            StringBuilder buf = new StringBuilder();
            WebTextEditor t = _editor;
            TextEditorButtons buttons = t.Buttons;

            if (t.Nullable)
                buf.Append('1');
            buf.Append(',');

            // Packs three AutoPostBackFlags values into one number with weights 1, 4 and 16,
            // adding 64 for CausesValidation. For example, ValueChanged=1, EnterKeyDown=2 and
            // CustomButtonClick=0 with validation on give 1+8+0+64=73.
            int iProperty =
                (int)t.AutoPostBackFlags.ValueChanged +
                4 * ((int)t.AutoPostBackFlags.EnterKeyDown) +
                16 * ((int)t.AutoPostBackFlags.CustomButtonClick);
            if (t.CausesValidation)
                iProperty += 64;
            buf.Append(iProperty.ToString(CultureInfo.InvariantCulture));
            buf.Append(',');

            buf.Append(t.ValidationGroup);
            buf.Append(',');

            buf.Append(t.MaxLength).Append(',');
            buf.Append(t.GetSpinDelta().ToString(CultureInfo.InvariantCulture)).Append(',');

            if (buttons.SpinOnArrowKeys)
                buf.Append('1');
            buf.Append(',');

            if (t.GetSpinOnlyOneField())
                buf.Append('1');
            buf.Append(',');

            if (t.HideEnterKey)
                buf.Append('1');
            buf.Append(',');

            buf.Append((int)t.SelectionOnFocus).Append(',');

            if (t.EnableAltPlusDigits)
                buf.Append('1');
            buf.Append(',');

            // The focus field gets '1' only when focus was asked for, either by a postback
            // (setFocus) or by FocusOnInitialization, and Enabled0 is also true.
            if (t.setFocus || t.FocusOnInitialization)
                if (t.Enabled0)
                    buf.Append('1');
            buf.Append(',');

            if (t.ReadOnly)
                buf.Append('1');
            buf.Append(',');

            if (buttons.SpinWrap)
                buf.Append('1');
            buf.Append(',');

            // SpeedUpRate is sent offset by 3, so a rate of 0 is written as "3".
            buf.Append(buttons.SpeedUpRate + 3).Append(',');

            if (buttons.SpinOnReadOnly)
                buf.Append('1');
            buf.Append(',');

            buf.Append(buttons.SpinDelay).Append(',');
            if (buttons.EnsureFocus)
                buf.Append('1');
            buf.Append(',');

            // Hot keys of the custom button are written in the format that CalendarRunBot shares
            // for drop-down hot keys.
            CalendarRunBot.AppendDropDownHotKeys(buf, buttons.CustomButtonHotKeys);
            buf.Append(',');

            // Each class name is written through StyleBot together with a numeric code that the
            // client pairs with it.
            buf.Append(StyleBot.GetCssClassAttribute(t.FocusCssClass, 4)).Append(',');
            buf.Append(StyleBot.GetCssClassAttribute(t.HoverCssClass, 5)).Append(',');
            buf.Append(StyleBot.GetCssClassAttribute(t.NullTextCssClass, 16)).Append(',');
            // The inner focus and hover classes are added only for editors with buttons. The last
            // field has no trailing comma, so "prop" ends with a comma only when there are no
            // buttons.
            if (t.HasButtons)
            {
                buf.Append(StyleBot.GetCssClassAttribute(buttons.InnerFocusCssClass, 13)).Append(',');
                buf.Append(StyleBot.GetCssClassAttribute(buttons.InnerHoverCssClass, 14));
            }

            WriteClientOnlyProperty("prop", buf.ToString());

            // "buts" lists four button class names and then the image URLs: three for the upper
            // spin button, three for the lower, and three for the custom button, each group only
            // when that button is displayed.
            TextImageButton button;
            if (t.HasButtons)
            {
                // The builder is reused; clearing its Length drops the text already written to
                // "prop".
                buf.Length = 0;
                buf.Append(StyleBot.GetCssClassAttribute(buttons.ButtonHoverCssClass, 8)).Append(',');
                buf.Append(StyleBot.GetCssClassAttribute(buttons.ButtonPressedCssClass, 9)).Append(',');
                buf.Append(StyleBot.GetCssClassAttribute(buttons.ButtonDisabledCssClass, 10)).Append(',');
                buf.Append(StyleBot.GetCssClassAttribute(buttons.ButtonFocusCssClass, 11)).Append(',');
                if (buttons.SpinButtonsDisplay != ButtonDisplay.None)
                {
                    button = buttons.UpperSpinButton;
                    // The test uses the old value before the increment, so the body runs with
                    // iProperty 1, 2 and 3. That yields the hover, pressed and disabled images;
                    // the normal image (state 0) is not written here.
                    for (iProperty = 0; iProperty++ < 3; )
                        buf.Append(GetUrl(button, 0, iProperty)).Append(',');
                    button = buttons.LowerSpinButton;
                    for (iProperty = 0; iProperty++ < 3; )
                        buf.Append(GetUrl(button, 1, iProperty)).Append(',');
                }
                if (buttons.CustomButtonDisplay != ButtonDisplay.None)
                {
                    button = buttons.CustomButton;
                    for (iProperty = 0; iProperty++ < 3; )
                        buf.Append(GetUrl(button, 2, iProperty)).Append(',');
                }
                WriteClientOnlyProperty("buts", buf.ToString());
            }

            buf.Length = 0;
            // For every edit type except TextEdit, the output of RenderProps is wrapped in square
            // brackets.
            if (t._editType != WebTextEditor.TextEdit)
                buf.Append('[');
            t.RenderProps(buf);
            if (t._editType != WebTextEditor.TextEdit)
                buf.Append(']');
            WriteClientOnlyProperty("prop1", buf.ToString());

            string s = t.NullText;
            // NullText is sent only when it is not empty.
            if (s.Length > 0)
                WriteClientOnlyProperty("nt", s);

            s = buttons.ListOfValues;
            // ListOfValues is sent only when it is longer than one character, so a single
            // character is not written.
            if (s.Length > 1)
                WriteClientOnlyProperty("list", s);
            // The base class writes its own client properties after this control's properties.
            base.SaveClientProperties();
        }

        /// <summary>
        /// Handles the <b>Init</b> event of a page.
        /// </summary>
        /// <param name="context">
        /// An <b>HttpContext</b> that represents the context of the current Web request.
        /// </param>
        public override void HandleOnInit(HttpContext context)
        {
            base.HandleOnInit(context);
        }

        protected internal override bool HandleLoadPostData(string postDataKey,
            NameValueCollection postCollection)
        {
            bool changed = base.HandleLoadPostData(postDataKey, postCollection);

            return changed;
        }

        protected override void LoadAdditionalClientState(object state)
        {
            // The posted state holds one event digit, then one flags digit, then the value text.
            // For example, "14abc" means event 1 (EnterKeyPress), flags 4 (focus requested) and
            // the value "abc". Anything that is not a string, or is shorter than 2 characters, is
            // ignored.
            string clientState = state is string ? (string)state : null;
            if (clientState == null || clientState.Length < 2)
                return;

            int evt = clientState[0] - '0';
            int flags = clientState[1] - '0';

            // An event digit outside 0..2 becomes 0, which means no event; a flags digit outside
            // 0..9 becomes 0.
            if (evt < 0 || evt > 2)
                evt = 0;
            if (flags < 0 || flags > 9)
                flags = 0;

            // This only ever sets setFocus to true; it is never cleared here.
            bool setFocus = ((flags & 4) == 4); // checking bit of value 4
            if (setFocus)
                _editor.setFocus = true;

            clientState = clientState.Substring(2);

            // Both reads of Value and the call to SetPostValue happen while numericFactorState is
            // 1; the state is put back to 0 afterward.
            _editor.numericFactorState = 1;
            object ov = _editor.Value; // old value
            _editor.SetPostValue(clientState);
            object nv = _editor.Value; // new value
            _editor.numericFactorState = 0;

            // Compares with nulls in mind: null to null means no change, null to a value or a
            // value to null means a change, and otherwise Equals decides.
            bool raiseValueChanged = false;
            if (nv == null)
                raiseValueChanged = (ov != null);
            else if (ov == null)
                raiseValueChanged = true;
            else
                raiseValueChanged = !ov.Equals(nv);

            // Event 1 queues EnterKeyPress and event 2 queues CustomButtonClick, each with empty
            // EventArgs.
            if (evt > 0)
                EventList.Add(new Pair(evt == 1 ? "EnterKeyPress" : "CustomButtonClick",
                    new EventArgs()));

            // invalidValue is read only after SetPostValue, and its event is queued ahead of any
            // ValueChanged.
            if (_editor.invalidValue != null) // InvalidNumberEventArgs or InvalidDateEventArgs
            {
                EventList.Add(new Pair("InvalidValue", _editor.invalidValue));
                InvalidValueType type = InvalidValueType.Invalid;
                if (_editor.invalidValue is InvalidDateEventArgs)
                    type = ((InvalidDateEventArgs)_editor.invalidValue).Type;
                else if (_editor.invalidValue is InvalidNumberEventArgs)
                    type = ((InvalidNumberEventArgs)_editor.invalidValue).Type;
                // A MinMaxLimit result raises ValueChanged even when the old and new values
                // compare equal.
                if (type == InvalidValueType.MinMaxLimit)
                    raiseValueChanged = true; // text value is set to min or max
            }

            // ValueChanged is queued last, so it is raised after any key, button or invalid-value
            // event from the same postback.
            if (raiseValueChanged)
                EventList.Add(new Pair("ValueChanged", new TextEditorValueChangedEventArgs(nv, ov)));
        }
        protected override void RaisePostDataChangedEvent()
        {
            // Raises the queued events in the order LoadAdditionalClientState added them; entries
            // whose first item is not a string are skipped.
            foreach (Pair pair in EventList)
            {
                string eventName = pair.First as string;
                if (eventName != null)
                {
                    if (eventName.Equals("EnterKeyPress"))
                        _editor.OnEnterKeyPress(pair.Second as EventArgs);
                    else if (eventName.Equals("ValueChanged"))
                    {
                        // TextChanged is raised first, with new empty args, and then ValueChanged
                        // with the queued old and new values.
                        _editor.OnTextChanged(new EventArgs());
                        _editor.OnValueChanged(pair.Second as TextEditorValueChangedEventArgs);
                    }
                    else if (eventName.Equals("CustomButtonClick"))
                        _editor.OnCustomButtonClick(pair.Second as EventArgs);
                    else if (eventName.Equals("InvalidValue"))
                    {
                        // The handler chosen depends on _editType: MaskedEdit goes to the mask
                        // editor, the date types go to the date editor, and any type at or above
                        // NumericEdit goes to the numeric editor. Each cast relies on the
                        // control's real class matching its edit type.
                        int editType = _editor._editType;
                        if (editType == WebTextEditor.MaskedEdit)
                            ((WebMaskEditor)_editor).OnInvalidValue(
                                pair.Second as EventArgs);
                        if (editType == WebTextEditor.DateTimeEdit || editType == WebTextEditor.DatePickerEdit)
                            ((WebDateTimeEditor)_editor).OnInvalidValue(
                                pair.Second as InvalidDateEventArgs);
                        if (editType >= WebTextEditor.NumericEdit)
                            ((WebNumericEditor)_editor).OnInvalidValue(
                                pair.Second as InvalidNumberEventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Reports that load-post-data processing is not deferred for this control.
        /// </summary>
        protected override bool DeferLoadPostDataProcessing { get { return false; } }

        // button image type: 0 spin up, 1 spin down, 2 custom
        // state: 0 .. normal, 1 .. mouse over, 2 .. button down, 3 .. disabled
        internal string GetUrl(TextImageButton button, int type, int state)
        {
            // For each state, the URL falls back from the state-specific URL to ImageUrl and then
            // to the default for the type. For example, type 1 and state 2 with both URLs empty
            // give "igte_lowerPress.gif". Any type other than 0 or 2 uses the lower spin defaults,
            // and any state other than 1..3 uses the normal image.
            string url = null;
            switch (state)
            {
                case 1:
                    url = button.HoverImageUrl;
                    if (url.Length == 0)
                        url = button.ImageUrl;
                    if (url.Length == 0)
                        url = type == 2 ? DefaultCustomHoverImage : type == 0 ? DefaultSpinUpperHoverImage : DefaultSpinLowerHoverImage;
                    break;
                case 2:
                    url = button.PressedImageUrl;
                    if (url.Length == 0)
                        url = button.ImageUrl;
                    if (url.Length == 0)
                        url = type == 2 ? DefaultCustomPressedImage : type == 0 ? DefaultSpinUpperPressedImage : DefaultSpinLowerPressedImage;
                    break;
                case 3:
                    url = button.DisabledImageUrl;
                    if (url.Length == 0)
                        url = button.ImageUrl;
                    if (url.Length == 0)
                        url = type == 2 ? DefaultCustomDisabledImage : type == 0 ? DefaultSpinUpperDisabledImage : DefaultSpinLowerDisabledImage;
                    break;
                default:
                    url = button.ImageUrl;
                    if (url.Length == 0)
                        url = type == 2 ? DefaultCustomImage : type == 0 ? DefaultSpinUpperImage : DefaultSpinLowerImage;
                    break;
            }
            // The chosen URL, whether custom or default, is resolved through StyleBot before it is
            // returned.
            return StyleBot.ResolveImageUrl(url, true);
        }

        protected override Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo AppStyleInfo()
        {
            // Lists the style roles by name, each with the numeric values that AppStyleInfo takes.
            Infragistics.Web.UI.Framework.AppStyling.RoleInfo[] roleInfo = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo[]
                {
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("EditWithButtons", -1, null, 0),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("Edit", -1, null, 0),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("EditInContainer", -1, null, 0),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("TextArea", -1, null, 0),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("Focus", -1, null, 2),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("Hover", -1, null, 4),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ButtonSize", -1, null, 0),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("Button", -1, null, 0),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ButtonHover", -1, null, 3),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ButtonPressed", -1, null, 5),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ButtonDisabled", -1, null, 7),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ButtonFocus", -1, null, 2),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("Inner", -1, null, 0),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("InnerFocus", -1, null, 2),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("InnerHover", -1, null, 4),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ButtonImg", -1, null, 0),
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("NullText", -1, null, 3),
                };
            // The role list is tied to "ig_texteditor.css" and the "igte_" prefix, the same prefix
            // the default image file names use.
            return new Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo("WebTextEditor", "ig_texteditor.css", "igte_", roleInfo);
        }
    }
}
