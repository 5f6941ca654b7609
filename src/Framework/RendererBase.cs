#region Using directives

using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;


#endregion Using directives

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// The base class for all renderers.
    /// </summary>
    public class RendererBase
    {
        #region Public Constants

        /// <summary>
        /// Attribute for marking stored addresses.
        /// </summary>
        public const string ClientAttributeAddress = "adr";

        /// <summary>
        /// Attribute for marking object addresses
        /// </summary>
        public const string ClientAttributeObject = "obj";

        /// <summary>
        /// Attribute for marking stored element references.
        /// </summary>
        public const string ClientAttributeMarker = "mkr";
        /// <summary>
        /// Attribute for denoting elements that should not be walked.
        /// </summary>
        public const string ClientAttributeNoWalk = "nw";

        /// <summary>
        /// Name and value of attribute that marks main container in object hierarchy.
        /// </summary>
        public const string ClientAttributeMain = "CtlMain";
        /// <summary>
        /// Value of attribute that marks main container in object hierarchy.
        /// </summary>
        public const string ClientValueForLayoutAttributeMain = "layout";

        /// <summary>
        /// State name suffix for hidden field.
        /// </summary>
        public const string ClientStateIDSuffix = "_clientState";

        #endregion // Public Constants

        #region Protected / Internal Constants
        /// <summary>
        /// Commonly used constant
        /// </summary>
        public const string quotes = "\"";

        /// <summary>
        /// Commonly used constant
        /// </summary>
        public const string space = " ";

        /// <summary>
        /// Commonly used constant
        /// </summary>
        public const string comma = ",";

        /// <summary>
        /// Commonly used constant
        /// </summary>
        public const string dash = "-";

        /// <summary>
        /// Commonly used constant
        /// </summary>
        public const string semicolon = ";";

        /// <summary>
        /// Commonly used constant
        /// </summary>
        public const string colon = ":";

        /// <summary>
        /// Commonly used constant
        /// </summary>
        public const string forwardSlash = "/";

        /// <summary>
        /// Commonly used constant
        /// </summary>
        public const string period = ".";
        #endregion // Private Constants

        #region Private Members

        /// <summary>
        /// Set from outside the class; AddXAttribute and AddXAttributeToClassName need it to be
        /// non-null.
        /// </summary>
        internal RunBot _runBot;

        internal Infragistics.Web.UI.Framework.AppStyling.StyleBot _styleBot;

        /// <summary>
        /// Must be set before rendering; Page, ClientID, UniqueID and every Add method read it
        /// directly.
        /// </summary>
        internal WebControl _control;

        #endregion // Private Members

        /// <summary>
        /// Creates an instance of the RendererBase class.
        /// </summary>
        public RendererBase()
        {
        }

        #region Protected Properties

        /// <summary>
        /// Returns the runbot associated with the control.
        /// </summary>
        protected RunBot RunBot
        {
            get
            {
                return _runBot;
            }
        }

        /// <summary>
        /// Returns the stylebot associated with the control.
        /// </summary>
        protected Infragistics.Web.UI.Framework.AppStyling.StyleBot StyleBot
        {
            get
            {
                return _styleBot;
            }
        }

        /// <summary>
        /// Returns the control associated with this renderer.
        /// </summary>
        protected WebControl Control
        {
            get
            {
                return _control;
            }
        }
        #endregion // Protected Properties

        #region Public Properties / Methods

        /// <summary>
        /// Returns the associated ASP.NET web form. 
        /// </summary>
        /// <value>The ASP.NET web form for the control.</value>
        /// <remarks>
        /// Use the Page property to access properties and methods of the web form to implement your control.
        /// </remarks>
        public Page Page
        {
            get { return _control.Page; }
        }

        /// <summary>
        /// Client ID of the icontrol. Corresponds to this.Control.ClientID
        /// </summary>
        public string ClientID
        {
            get
            {
                return _control.ClientID;
            }
        }

        /// <summary>
        /// Corresponds to this.Control.UniqueID
        /// </summary>
        public string UniqueID
        {
            get
            {
                return _control.UniqueID;
            }
        }

        /// <summary>
        /// Checks web context for non-null value.
        /// </summary>
        public bool DesignMode
        {
            // Treats no current HTTP request as design time, so any code run outside a request
            // counts as design mode.
            get { return HttpContext.Current == null; }
        }
        #endregion // Public Properties / Methods

        #region Virtual Methods


        /// <summary>
        /// By default writes client hidden field. Overwrite with your _own implementation if needed. 
        /// Warning: Rendering method must write the same sequence of attributes of the end tag throughout the web workflow.
        /// </summary>
        /// <param name="writer"></param>
        protected internal virtual void RenderContents(HtmlTextWriter writer)
        {
            // The hidden state input is written before any markup a subclass renders after calling
            // this.
            RenderClientStateField(writer);
        }

        /// <summary>
        /// Renders hidden field to the client containing the control's client ID. The field can
        /// subsequently be used by client-side code to locate control's state.
        /// </summary>
        /// <param name="writer"></param>
        protected void RenderClientStateField(HtmlTextWriter writer)
        {
            // No state field at design time, since there is no client script to read it.
            if (DesignMode)
                return;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            // Example: ClientID "pb1" gives the field id and name "pb1_clientState".
            string id = _control.ClientID + ClientStateIDSuffix;
            writer.AddAttribute(HtmlTextWriterAttribute.Id, id);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, id);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        /// <summary>
        /// Placeholder for new line mark-up; writes nothing.
        /// </summary>
        protected void NewLine(HtmlTextWriter writer)
        {
        }

        /// <summary>
        /// A method to add already formatted attribute pairs. Warning: they should be formatted as follows: 'adr"treeGrid_0","obj"treeGrid_0_0'
        /// </summary>
        /// <param name="attributes"></param>
        protected void AddXAttribute(HtmlTextWriter writer, string attributes)
        {
            // Null value means the string already holds preformatted attribute pairs.
            AddXAttribute(writer, attributes, null);
        }

        /// <summary>
        /// A method to add X attribute to a tag.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="attribute"></param>
        /// <param name="value"></param>
        protected void AddXAttribute(HtmlTextWriter writer, string attribute, string value)
        {
            RunBot.AddXAttribute(writer, attribute, value);
        }

        /// <summary>
        /// Should be NOT used for non-class attributes (like onclick, etc).
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="className"></param>
        /// <param name="attribute"></param>
        /// <param name="val"></param>
        protected void AddXAttributeToClassName(HtmlTextWriter writer, string className, string attribute, string val)
        {
            RunBot.AddXAttributeToClassName(writer, className, attribute, val);
        }

        #endregion //Virtual Methods

        #region Wrappers

        /// <summary>
        /// By default gets all attributes which need to be rendered by the end tag. Warning: Rendering method must write the same sequence of attributes of the end tag throughout the web workflow.
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void AddAttributesToRender(HtmlTextWriter writer)
        {
            // Order is ID and standard properties, then styles, then other attributes; subclasses
            // should keep it so attributes render the same on every request.
            AddStandardPropertiesToRender(writer);
            AddStyleAttributeToRender(writer);
            AddStandardAttributesToRender(writer);
        }

        /// <summary>
        /// Copied from WebControl.RenderBeginTag to use protected properties
        /// </summary>
        protected virtual void AddStandardPropertiesToRender(HtmlTextWriter writer)
        {
            // ID
            if (Control.ID != null)
            {
                // ViewState must be enabled for properties like UniqueID to work      
                writer.AddAttribute(HtmlTextWriterAttribute.Id, Control.ClientID);
            }

            // ACCESSKEY
            string accessKey = Control.AccessKey;
            // AccessKey and ToolTip come from WebControl, which returns empty strings when unset,
            // so Length is read without a null check.
            if (accessKey.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, accessKey);
            }

            // DISABLED
            if (!Control.Enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            // TAB INDEX
            int tabIndex = Control.TabIndex;
            // Tab index 0 is the default and is not written.
            if (tabIndex != 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Tabindex,
                    tabIndex.ToString(NumberFormatInfo.InvariantInfo));
            }

            // TOOLTIP
            string toolTip = Control.ToolTip;
            if (toolTip.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Title, toolTip);
            }
        }

        /// <summary>
        /// Copied from WebControl.RenderBeginTag to use properties.
        /// </summary>
        protected virtual void AddStyleAttributeToRender(HtmlTextWriter writer)
        {
            // CssClass is cleared during style rendering so ControlStyle does not write a class;
            // the caller writes the class itself.
            string oldCssClass = Control.CssClass;

            // Protect ourselves from being reentrant.
            Control.CssClass = string.Empty;

            // This does not use the ControlStyle.CssClass to add the
            // Control's CssClass.
            if (Control.ControlStyleCreated && !Control.ControlStyle.IsEmpty)
            {
                // ControlStyleCreated is checked first so reading ControlStyle does not create an
                // empty style object.
                Control.ControlStyle.AddAttributesToRender(writer, Control);
            }

            // Emit attributes set via the CSSStyle collection
            CssStyleCollection styles = Control.Attributes.CssStyle;
            foreach (string key in styles.Keys)
            {
                writer.AddStyleAttribute(key, styles[key]);
            }

            // Restore the CssClass.
            Control.CssClass = oldCssClass;
        }

        /// <summary>
        /// Copied from WebControl.RenderBeginTag to use properties.
        /// </summary>
        protected virtual void AddStandardAttributesToRender(HtmlTextWriter writer)
        {
            // Style and class are left out here because AddStyleAttributeToRender and the caller
            // write them.
            AddStandardAttributesToRender(writer, Control.Attributes);
        }

        /// <summary>
        /// Added because of the implementation for a protected method not to be called with incorrect parameters.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="attrs"></param>
        protected virtual void AddStandardAttributesToRender(HtmlTextWriter writer, System.Web.UI.AttributeCollection attrs)
        {
            // Emit other attrbutes
            foreach (string key in attrs.Keys)
            {
                // Invariant upper-casing makes the skip case-insensitive under any current
                // culture.
                string upperKey = key.ToUpper(CultureInfo.InvariantCulture);
                if (upperKey != "STYLE" && upperKey != "CLASS")
                    writer.AddAttribute(key, attrs[key]);
            }
        }

        #endregion
    }

}
