/*
 * Represents one cell of a grid record and produces what the grid's XML rendering reads for it:
 * its text child node and its element attributes. Text, Tooltip and CssClass live in ViewState,
 * the field is found by the cell's position, and the row comes from the owning collection.
 * GenerateAttributes builds class and width strings, adds checkbox data, and copies the
 * XmlAttributes table into the output. GetTextNode builds the cell text once, writes the
 * serialized value into the same table as a data-ig attribute, and caches the node. Anything
 * either method writes to the table before that final copy reaches the output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;



namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Used to represent an item in a <see cref="GridRecord"/> collection. Encapsulates the information of a record in a <see cref="WebDataGrid"/> .
	/// </summary> 
	public class GridRecordItem : ControlDataItem
	{  
        /// <summary>
        /// Attributes for this cell's element, created on first use and copied into the rendered
        /// attributes at the end of GenerateAttributes.
        /// </summary>
        private System.Collections.Hashtable _xmlAttributes;
        /// <summary>
        /// Template renderer of this cell's own, used only when the owner is not a
        /// GridRecordItemCollection.
        /// </summary>
        private TemplateControlRender _tmlRender;
        /// <summary>
        /// Cached text child built by GetTextNode; once set, it is returned without being rebuilt.
        /// </summary>
        private XPathNavigableText _textNode;
        /// <summary>
        /// Created on first read of ExtraInternalProps; if it holds any key, GenerateAttributes
        /// raises the cell-attributes behavior event.
        /// </summary>
        private Dictionary<string, object> _extraInternalProps = null;
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GridRecordItem" /> class.
        /// </summary>
		public GridRecordItem( GridRecordItemCollection ownerCollection) :
			base (ownerCollection)
		{ 
		}
        #endregion //Constructor

		#region Properties
		#region Public Properties
		#region Protected Properties

			/// <summary>
			/// Gets a reference to the associated <see cref="WebDataGrid" /> object.		
			/// </summary>
			protected WebDataGrid Grid
			{ 
				get
				{ 
					return this.Owner.Grid as WebDataGrid;
				}
			} 
		#endregion //Protected Properties

        /// <summary>
        /// Gets a reference to the containing <see cref="GridRecord"/>.
        /// </summary>
        public GridRecord Row
        {
            get
            {
                return this.Owner.Record as GridRecord;
            }
        }

        /// <summary>
        /// Gets a reference to the data repressented by this cell.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new ControlDataRecord Record
        {
            get
            {
                return base.Record;
            }
        }

		/// <summary>
		/// Reference to the field corresponding to this cell.
		/// </summary>
		public GridField Column
		{
			get
			{
                // The field is picked by position, so cell Index n maps to the nth entry of the
                // grid's Fields; the result is null if that entry is not a GridField.
                return this.Grid.Fields[this.Index] as GridField;
			}
		}
		#endregion //Public Properties
		#region Internal/Protected/Private Properties

        protected internal System.Collections.Hashtable XmlAttributes
        {			
			get
			{
                if (this._xmlAttributes == null)
                {
                    // The table is created empty with room for ten entries, so reading this
                    // property never returns null.
                    this._xmlAttributes = new System.Collections.Hashtable(10);
                }

				return this._xmlAttributes;
			}
        }
		#endregion //Internal/Protected/Private Properties
		#endregion // Properties

        #region Base class overrides

        /// <summary>
        /// ViewState keys under which Text, Tooltip and CssClass store their values.
        /// </summary>
        private static string _textProp = "GRI1";
        private static string _tooltipProp = "GRI2";
        private static string _cssClassProp = "GRI0";



        #endregion // Base class overrides	

        #region Public Overridden Methods

        /// <summary>
        /// Base attributes are added first, and the XmlAttributes entries are copied last, so a key
        /// set here replaces the base value for that key.
        /// </summary>
        protected override void GenerateAttributes(System.Collections.Hashtable attributes)
        {
            base.GenerateAttributes(attributes);

            StringBuilder sbCls = new StringBuilder();

            // Here we only need to generate the cell width style
            StringBuilder sbStyle = new StringBuilder();

            // Class names are joined with single spaces in a fixed order: the cell class, then the
            // column's CssClass, HiddenCssClass, HiddenByParentCssClass and
            // HiddenByChildrenCssClass.
            if (!String.IsNullOrEmpty(this.CssClass))
                sbCls.Append(this.CssClass);
            if (this.Column != null)
            {
                if (!String.IsNullOrEmpty(this.Column.CssClass))
                {
                    if (sbCls.Length > 0)
                        sbCls.Append(" ");

                    sbCls.Append(this.Column.CssClass);
                }
                if (!String.IsNullOrEmpty(this.Column.HiddenCssClass))
                {
                    if (sbCls.Length > 0)
                        sbCls.Append(" ");

                    sbCls.Append(this.Column.HiddenCssClass);
                }
                if (!String.IsNullOrEmpty(this.Column.HiddenByParentCssClass))
                {
                    if (sbCls.Length > 0)
                        sbCls.Append(" ");

                    sbCls.Append(this.Column.HiddenByParentCssClass);
                }
                if (!String.IsNullOrEmpty(this.Column.HiddenByChildrenCssClass))
                {
                    if (sbCls.Length > 0)
                        sbCls.Append(" ");

                    sbCls.Append(this.Column.HiddenByChildrenCssClass);
                }

                // Width is written only on the record with RenderIndex 0, and only if the column
                // or the grid has a width; the column width wins. For example, an empty column
                // width with a grid default of 100px gives "width:100px;".
                if ( !(this.Column.Width.IsEmpty && this.Grid.DefaultColumnWidth.IsEmpty) &&	// If they have width or default col width
                    this.Row != null && this.Row.RenderIndex == 0)										// and if this is the first record
                {														// Then we want to explicitly generate the width
                    // Get the column width from the associated grid field
                    sbStyle.Append("width:");
                    sbStyle.Append(
                        this.Column.Width.IsEmpty 
                        ? this.Grid.DefaultColumnWidth.ToString()
                        : this.Column.Width.ToString());
                    sbStyle.Append(";");
                }

                // For checkbox fields the state is computed from the value and drives the image
                // URL, alt text and state id. The alt format gets the cell's text, or "null" when
                // the value is null. The data-ig written here replaces any set earlier by
                // GetTextNode during this call.
                if (this.Column is ICheckBoxField)
                {
                    ICheckBoxField field = (ICheckBoxField)this.Column;
                    CheckBoxState state = field.CalculateState(this.Value);

                    this.XmlAttributes["checkUrl"] = field.CalculateImageUrl(state);
                    this.XmlAttributes["checkAlt"] = String.Format(field.CalculateImageAlt(state), this.Value != null ? this.GetTextNode().Xml.Value : "null");
                    this.XmlAttributes["checkText"] = field.CellText;
                    this.XmlAttributes["checkId"] = this.Grid.RunBot.GetXAttributeValue("chkState", ((int)state).ToString());
                    this.XmlAttributes["data-ig"] = this.Grid.RunBot.GetXAttributeValue("val", this.Value != null ? BaseGrid.JavaScriptSerializer.Serialize(this.Value) : "null");
                }
            }
            // The event gets the class builder, so handlers can add class names before they are
            // merged.
            if (this.ExtraInternalProps.Keys.Count > 0)
                this.Grid.BehaviorEvents.OnGeneratingCellAttributes(sbCls, this);

            if (sbCls.Length > 0)
            {
                string cls = this.XmlAttributes["class"] as string;

                // New classes are added after any class already in the table, so an existing "a"
                // plus built "b c" becomes "a b c".
                if (!string.IsNullOrEmpty(cls))
                    cls = cls + " " + sbCls.ToString();
                else
                    cls = sbCls.ToString();

                this.XmlAttributes["class"] = cls;
            }

            #region Width Fix
            // Append the cell width to any existing value of the style attribute
            if (sbStyle.Length > 0)
            {
                string style = this.XmlAttributes["style"] as string;

                // A separator is added only if the existing style lacks a trailing ";", so
                // "color:red" becomes "color:red;width:100px;".
                if (!string.IsNullOrEmpty(style))                
                    style = style + (style.EndsWith(";") ? String.Empty : ";") + sbStyle.ToString();
                else
                    style = sbStyle.ToString();

                this.XmlAttributes["style"] = style;
            }
            #endregion // Width Fix

            if (!string.IsNullOrEmpty(this.Tooltip))
                this.XmlAttributes["title"] = this.Tooltip;

            // The copy is skipped only when nothing has created the table, meaning no extra
            // attributes exist.
            if ( this._xmlAttributes != null )
            { 
				foreach(object attrib in this.XmlAttributes.Keys )
					attributes[ attrib ] = this.XmlAttributes[ attrib ];
            }
		}

        #endregion // Public Overrides

        private TemplateControlRender TemplateRender
        {
            get
            {
                if (this._tmlRender == null)
                {
                    this._tmlRender = new TemplateControlRender();
                }
                return this._tmlRender;
            }
        }

        #region Xml navigation methods

        /// <summary>
        /// The text is worked out in one of two ways. With a template, the template container is
        /// rendered to a string; otherwise a Text stored in ViewState is used, or else the field's
        /// formatted value.
        /// </summary>
        protected override IXPathDataNavigableObject GetTextNode()
        {
            if (this._textNode == null)
            {
                GridField fld = this.Column;

                object val = this.Value;
                string txt = this.ViewState[_textProp] as string;

                // Templated cells of a GridRecordItemCollection share the collection's renderer
                // rather than each creating one.
                if (this.HasTemplate )
                {
                    // If we have a grid record item collection then we
                    // want to reuse the control to render the template.
                    //
                    GridRecordItemCollection coll = this.Owner as GridRecordItemCollection;
                    TemplateControlRender templateRenderer;

                    if (null != coll)
                    {
                        templateRenderer = coll.TemplateRender;
                    }
                    else
                    {
                        templateRenderer = this.TemplateRender;
                    }
                    
                    txt = templateRenderer.RenderControlToString(this.TemplateContainer);
                }
                else if (txt == null)
                {
                    txt = fld.FormatValue(val);
                }

                // When there is text, or the field's type is DateTime, the raw value is serialized
                // into data-ig for the client.
                if (txt != null || fld.Type.FullName == typeof(DateTime).FullName)
                {
                    if (val != null)
                    {
                        #region DateTime hack
                        // Dates are passed to the client as "~" separated parts
                        if (val == DBNull.Value)
                        {
                            val = string.Empty;
                        }
                        else if (val is DateTime)
                        {
                            DateTime dt = (DateTime)val;
                            val = string.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}",
                                dt.Year.ToString(), dt.Month.ToString(), dt.Day.ToString(), dt.Hour.ToString(), dt.Minute.ToString(), dt.Second.ToString(), dt.Millisecond.ToString());
                        }
                        #endregion
                        string val1 = BaseGrid.JavaScriptSerializer.Serialize(val);

                        // Colons in the serialized value are escaped, so a serialized "a:b" is
                        // sent as "a%3Ab".
                        val1 = val1.Replace(":", "%3A");

                        // Templated cells also get a tmpl flag of "1" next to the value.
                        if (!string.IsNullOrEmpty(this.TemplateId) || this.Template != null)
                        {
                            this.XmlAttributes["data-ig"] = this.Grid.RunBot.GetXAttributeValue("val", val1, "tmpl", "1");
                        }
                        else
                        {
                            this.XmlAttributes["data-ig"] = this.Grid.RunBot.GetXAttributeValue("val", val1);
                        }

                        if (txt == null)
                        {
                            if (val is DateTime)
                            {
                                txt = ((DateTime)val).ToString("d");
                            }
                            else
                                txt = val.ToString();
                        }
                    }

                    if (string.IsNullOrEmpty(txt))
                    {
                        // Empty text becomes an empty comment for IE user agents and an empty
                        // string for all others.
                        txt = this.Grid.RunBot.UserAgent.IsIE ? "<!---->" : string.Empty;
                    }
                }
                else if (val is bool)
                {
                    // Booleans are shown in lower case, so true becomes "true".
                    txt = val.ToString().ToLower();
                }
                else if (val != null && val != DBNull.Value && !(val is string && (string)val == string.Empty))
                {
                    txt = val.ToString();
                }
                else
                {
                    // An empty-string value still gets its serialized value in data-ig, even
                    // though its displayed text is empty.
                    if (val is string && (string)val == string.Empty)
                    {
                        this.XmlAttributes["data-ig"] = this.Grid.RunBot.GetXAttributeValue("val", BaseGrid.JavaScriptSerializer.Serialize(val));
                    }

                    txt = this.Grid.RunBot.UserAgent.IsIE ? "<!---->" : string.Empty;
                }
                this._textNode = new XPathNavigableText(
                    ((IXPathDataNavigableObject)this).Xml, txt);
            }
            return this._textNode;
        }

        #endregion // Xml navigation methods

        #region Xml _public overrides
        #region Text

        /// <summary>
        /// Gets the raw value of the cell
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue("")]
        public virtual string Text
        {
            get
            {
                // A Text set explicitly wins; otherwise the value's string form is returned, and a
                // null value gives an empty string.
                string result = this.ViewState[_textProp] as string;
                if ( result != null )
					return result;

				if ( this.Value == null )
					return string.Empty;

				return this.Value.ToString(); 
			}
			set 
			{ 
                // The stored Text also replaces the formatted value in GetTextNode for cells
                // without a template.
                this.ViewState[_textProp] = value; 
				this.NotifyPropertyChange();
			}
		}

		#endregion // Text

        /// <summary>
        /// Gets or sets the Tooltip to be displayed for this cell.
        /// </summary>
        [DefaultValue("")]
        public virtual string Tooltip
        {
            get
            {
                // A non-empty tooltip is written as the title attribute by GenerateAttributes.
                string result = ViewState[_tooltipProp] as string;
                if (result != null)
                    return result;

                return string.Empty;
            }
            set
            {
                ViewState[_tooltipProp] = value;
                this.NotifyPropertyChange();
            }
        }

		#region CssClass
		/// <summary>
		/// Gets or sets the CSS class that should be applied to this cell.
		/// This property is provided for encapsulation of the generated markup.
		/// </summary>
		[DefaultValue( "" )]
		public string CssClass
		{
			get
			{
				// This class comes first in the class list that GenerateAttributes builds.
				string result = ViewState[_cssClassProp] as string;
				if ( result == null )
					return string.Empty;

				return result;
			}
			set
			{
                ViewState[_cssClassProp] = value;
				this.NotifyPropertyChange();
			}
		}

		#endregion // CssClass
        #endregion // Xml _public overrides

        #region Internal/Private properties

        internal Dictionary<string, object> ExtraInternalProps
        {
            get
            {
                if (null == this._extraInternalProps)
                    this._extraInternalProps = new Dictionary<string, object>();

                return this._extraInternalProps;
            }
        }

        #endregion // Internal/Private properties
    }
}
