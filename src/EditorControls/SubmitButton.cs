/*
 * Subclasses the ASP.NET Button and re-declares many of its inherited properties, each forwarding
 * its getter and setter straight to the base Button. Each is re-declared only to carry
 * NotifyParentProperty(true), so a designer notifies the owning property when a button setting
 * changes, while storage and rendering stay those of Button. Text is the only one with its own
 * logic: it supplies a localized caption when none has been set.
 */
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Internal class used for the WebCaptcha rendering
    /// </summary>
    [ToolboxItem(false)]
    public class SubmitButton : Button
    {
        /// <summary>
        /// Only the attribute is new here. The accessors forward to base, so values live in the
        /// base view state exactly as for a plain Button, and the same holds for every forwarding
        /// property below.
        /// </summary>
        [NotifyParentProperty(true)]
        public override string CssClass
        {
            get
            {
                return base.CssClass;
            }
            set
            {
                base.CssClass = value;
            }
        }

        [NotifyParentProperty(true)]
        public override string ValidationGroup
        {
            get
            {
                return base.ValidationGroup;
            }
            set
            {
                base.ValidationGroup = value;
            }
        }

        [NotifyParentProperty(true)]
        public override System.Web.UI.WebControls.Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }
        [NotifyParentProperty(true)]
        public override bool CausesValidation
        {
            get
            {
                return base.CausesValidation;
            }
            set
            {
                base.CausesValidation = value;
            }
        }
        /// <summary>
        /// ID is forwarded unchanged, so the base Control naming and client-ID rules still apply to
        /// this button.
        /// </summary>
        [NotifyParentProperty(true)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }
        [NotifyParentProperty(true)]
        public override System.Web.UI.WebControls.Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }
        [NotifyParentProperty(true)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
        [NotifyParentProperty(true)]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }
        /// <summary>
        /// Declared without override, so it hides the inherited Text rather than replacing it. Code
        /// that reads Text through a Button-typed reference reaches base.Text directly and never
        /// sees the localized fallback.
        /// </summary>
        [NotifyParentProperty(true)]
        public string Text
        {
            get
            {
                // The fallback is computed on read and never stored. With base.Text null or "",
                // the getter returns the SR string for "LD_C_S_SubmitButtonText" while base.Text
                // stays empty. Assigning "" later brings the default caption back, and any
                // non-empty value such as "Send" is returned unchanged.
                if (string.IsNullOrEmpty(base.Text) == false)
                    return base.Text;
                else
                    return SR.GetString("LD_C_S_SubmitButtonText");
            }
            set
            {
                base.Text = value;
            }
        }
        [NotifyParentProperty(true)]
        public override string AccessKey
        {
            get
            {
                return base.AccessKey;
            }
            set
            {
                base.AccessKey = value;
            }
        }
        [NotifyParentProperty(true)]
        public override System.Drawing.Color BorderColor
        {
            get
            {
                return base.BorderColor;
            }
            set
            {
                base.BorderColor = value;
            }
        }
        [NotifyParentProperty(true)]
        public override System.Web.UI.WebControls.BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }
        [NotifyParentProperty(true)]
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        [NotifyParentProperty(true)]
        public override System.Web.UI.WebControls.Unit BorderWidth
        {
            get
            {
                return base.BorderWidth;
            }
            set
            {
                base.BorderWidth = value;
            }
        }
        [NotifyParentProperty(true)]
        public override bool EnableViewState
        {
            get
            {
                return base.EnableViewState;
            }
            set
            {
                base.EnableViewState = value;
            }
        }
        /// <summary>
        /// Only a getter is possible because the base Font is get-only. Callers change the returned
        /// FontInfo in place, for example Font.Bold = true, rather than assigning a new object.
        /// </summary>
        [NotifyParentProperty(true)]
        public override FontInfo Font
        {
            get
            {
                return base.Font;
            }
        }
        [NotifyParentProperty(true)]
        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
        [NotifyParentProperty(true)]
        public override string PostBackUrl
        {
            get
            {
                return base.PostBackUrl;
            }
            set
            {
                base.PostBackUrl = value;
            }
        }
        [NotifyParentProperty(true)]
        public override short TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }
        /// <summary>
        /// Forwarded unchanged. With the base default of true the button renders as a submit input;
        /// false makes the base Button post back through client script instead.
        /// </summary>
        [NotifyParentProperty(true)]
        public override bool UseSubmitBehavior
        {
            get
            {
                return base.UseSubmitBehavior;
            }
            set
            {
                base.UseSubmitBehavior = value;
            }
        }
        /// <summary>
        /// ToolTip forwards to the base WebControl, which renders it as the title attribute of the
        /// button.
        /// </summary>
        [NotifyParentProperty(true)]
        public override string ToolTip
        {
            get
            {
                return base.ToolTip;
            }
            set
            {
                base.ToolTip = value;
            }
        }
    }
}
