/*
 * Represents a grid column's header or footer caption that keeps its Text, Tooltip and CSS class
 * in step with the same-keyed field in the grid, and exposes itself as an XPath-navigable
 * "Caption" node for rendering. Each setter stores the value locally and then looks up the
 * matching field, either through the grid's internal columns or its Fields collection. It pushes
 * the value to that field's header or footer caption, picked by reference comparison with the
 * owner's captions. The navigable and its text node are built lazily, cached, and discarded
 * together by Reset. TemplateContainer and FindControl borrow the template of a same-keyed field
 * when this caption has none.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
	/// Represents the html and any runbot extra info of a GridField caption;
	/// </summary>
    public class GridFieldCaption : FieldCaption, IXPathDataNavigableObject
    {
        /// <summary>
        /// Key under which CssClass stores the caption's own class through GetValue and SetValue;
        /// an empty stored value makes the getter inherit the owner field's header or footer class.
        /// </summary>
        private const string CSSCLASS = "GFC0";

        /// <summary>
        /// Null until the explicit Xml getter first runs, and set back to null by Reset.
        /// </summary>
        private XPathDataNavigable _xml;
        private TemplateControlRender _tmlRender;
        /// <summary>
        /// Cached by GetTextNode, so changes to Text or the template after it is built show only
        /// once Reset clears it.
        /// </summary>
        private XPathNavigableText _textNode;
        /// <summary>
        /// Backing store for the PropertyChanged event, keyed by the string "PropertyChanged".
        /// </summary>
        private System.ComponentModel.EventHandlerList gridFieldCaptionEvents = new System.ComponentModel.EventHandlerList();
        /// <summary>
        /// Starts as header; CssClassResolved treats any role other than HeaderCaption with the
        /// footer base class.
        /// </summary>
        private WebDataGridRoles _role = WebDataGridRoles.HeaderCaption;

        /// <summary>
		/// Initializes a new instance of the <see cref="GridFieldCaption"/> class.
        /// </summary>
        public GridFieldCaption()
        {
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="GridFieldCaption"/> class.
        /// </summary>
		/// <param name="ownerField">The owner field.</param>
		public GridFieldCaption(ControlDataField ownerField) : base(ownerField)
        {
        }

        /// <summary>
		/// Gets the grid.
        /// </summary>
		/// <value>The grid.</value>
		protected WebDataGrid Grid
        {
            get
            {
                // Returns null when the caption has no owner field or the field has no collection;
                // the setters then change only the local value.
                if (this.OwnerField == null || this.OwnerField.OwnerCollection == null){return (null);}
                return this.OwnerField.OwnerCollection.Grid as WebDataGrid;
            }
        }

        /// <summary>
		/// Gets or sets the text.
        /// </summary>
		/// <value>The text.</value>
		[LocalizedDescription("WDG_GFC_P_Text")]
        [System.ComponentModel.DefaultValue("")]
        public override string Text
        {
            get { return base.Text;}
            set
            {
                // The local value is stored first, and the sync below runs only when the caption
                // is attached to a grid.
                base.Text = value;
                if (this.Grid != null)
                {
                    ControlDataField fld = null;

                    // When the grid has internal columns that contain this field, the field is
                    // looked up by key there; otherwise, if the public Columns collection holds
                    // it, it is looked up by key in Fields. If neither holds it, fld stays null
                    // and nothing is propagated.
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this.OwnerField as GridField))
                    {
                        // find the grid field
                        fld = this.Grid.FindInternalColumn(this.OwnerField.Key);
                    }
                    else if (this.Grid.Columns.Contains(this.OwnerField)) // find the grid direct from columns collection
                    {
                        // find the grid field
                        fld = this.Grid.Fields.FromKey(this.OwnerField.Key);
                    }

                    // if found, set the value
                    if (fld != null)
                    {
                        // Reference comparison decides header versus footer; a caption that is
                        // neither of its owner's captions changes only itself.
                        if (this == this.OwnerField.HeaderCaption)
                        {
                            fld.HeaderCaption.Text = value;
                        }
                        else if (this == this.OwnerField.FooterCaption)
                        {
                            fld.FooterCaption.Text = value;
                        }
                    }
                }
            }
        }

        /// <summary>
		/// Gets or sets the tooltip.
        /// </summary>
		/// <value>The tooltip.</value>
		[System.ComponentModel.DefaultValue("")]
        [LocalizedDescription("WDG_GFC_P_Tooltip")]
        public override string Tooltip
        {
            get{return base.Tooltip;}
            set
            {
                // Mirrors the Text setter: store locally, then propagate to the same-keyed field's
                // caption of the same kind.
                base.Tooltip = value;
                if (this.Grid != null)
                {
                    ControlDataField fld = null;

                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this.OwnerField as GridField))
                    {
                        // find the grid field
                        fld = this.Grid.FindInternalColumn(this.OwnerField.Key);
                    }
                    else if (this.Grid.Columns.Contains(this.OwnerField)) // find the grid direct from columns collection
                    {
                        // find the grid field
                        fld = this.Grid.Fields.FromKey(this.OwnerField.Key);
                    }

                    // if found, set the value
                    if (fld != null)
                    {
                        if (this == this.OwnerField.HeaderCaption)
                        {
                            fld.HeaderCaption.Tooltip = value;
                        }
                        else if (this == this.OwnerField.FooterCaption)
                        {
                            fld.FooterCaption.Tooltip = value;
                        }
                    }
                }
            }
        }

        /// <summary>
		/// Gets or sets the role.
        /// </summary>
		/// <value>The role.</value>
		[System.ComponentModel.DesignerSerializationVisibilityAttribute( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
        [System.ComponentModel.Browsable( false )]
        public WebDataGridRoles Role
        {
            get
            {
                return _role;
            }
            set
            {
                _role = value;
            }
        }

        /// <summary>
		/// Gets or sets the cascading style sheet class.
        /// </summary>
		/// <value>The class of the CSS.</value>
		[LocalizedDescription("WDG_GFC_P_CssClass")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string CssClass
        {
            get
            {
                string cssClass = GetValue(CSSCLASS, string.Empty);
                if (string.IsNullOrEmpty(cssClass) && this.OwnerField != null)
                {
                    return this.IsHeaderCaption ? this.OwnerField.HeaderCssClass : this.OwnerField.FooterCssClass;
                }

                return cssClass;
            }
            set
            {
                // Captured before anything is written, so the no-change check compares against the
                // effective class, which may be inherited.
                string currentCssClass = this.CssClass;

                if (IsHeaderCaption) {
                    // Header captions write to the owner's HeaderCssClass even when the value is
                    // unchanged; footer captions never touch FooterCssClass here.
                    OwnerField.HeaderCssClass = value;
                }
                
                // Example: with no own class and an owner HeaderCssClass of "a", setting "a"
                // returns here without storing under CSSCLASS, so the caption keeps inheriting.
                if (value == currentCssClass){return;}

                SetValue(CSSCLASS, value);

                if (this.Grid != null)
                {
                    ControlDataField fld = null;

                    // In the internal-columns case both the internal column and the same-keyed
                    // entry in Fields get the class through Header or Footer; the casts require
                    // both entries to be GridField.
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this.OwnerField as GridField))
                    {
                        fld = this.Grid.FindInternalColumn(this.OwnerField.Key);
                        if (fld != null)
                        {
                            if (this == this.OwnerField.HeaderCaption)
                            { ((GridField)fld).Header.CssClass = value;}
                            else if (this == this.OwnerField.FooterCaption)
                            { ((GridField)fld).Footer.CssClass = value;}
                        }

                        fld = this.Grid.Fields.FromKey(this.OwnerField.Key);
                        if (fld != null)
                        {
                            if (this == this.OwnerField.HeaderCaption)
                            { ((GridField)fld).Header.CssClass = value;}
                            else if (this == this.OwnerField.FooterCaption)
                            { ((GridField)fld).Footer.CssClass = value;}
                        }
                    }
                    else if ( this.Grid.Columns.Contains(this.OwnerField) )
                    {
                        // In the public-columns case only the entry in Fields is updated.
                        fld = this.Grid.Fields.FromKey(this.OwnerField.Key);
                        if (fld != null)
                        {
                            if (this == this.OwnerField.HeaderCaption)
                            { ((GridField)fld).Header.CssClass = value;}
                            else if (this == this.OwnerField.FooterCaption)
                            { ((GridField)fld).Footer.CssClass = value;}
                        }
                    }
                }
            }
        }

        /// <summary>
		/// Gets the resolved cascading style sheet class for the current field caption.
        /// </summary>
		/// <value>The resolved CSS class.</value>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
        [System.ComponentModel.Browsable( false )]
        public string CssClassResolved
        {
            get
            {
                string baseClassName;

                // The base class is the grid-level one for the role; Grid must be non-null for
                // this getter.
                if (this.Role == WebDataGridRoles.HeaderCaption)
                {baseClassName = Grid.HeaderCaptionCssClass;}
                else // WebDataGridRoles.FooterCaption
                {baseClassName = Grid.FooterCaptionCssClass;}

                // Example: base "hdr" with own "x" gives "hdr x"; an empty base gives "x"; an
                // empty own class gives "hdr".
                if (string.IsNullOrEmpty(baseClassName))
                {return this.CssClass;}

                if (string.IsNullOrEmpty(this.CssClass))
                {return baseClassName;}

                return baseClassName + " " + this.CssClass;
            }
        }

        /// <summary>
		/// See overridden method.
        /// </summary>
        public override void CopyPropertiesTo(FieldCaption caption)
        {
            // The base copies the shared caption properties; Role and CssClass are copied only
            // when the target is a GridFieldCaption. Assigning CssClass runs the target's setter,
            // so an attached target also pushes the class into its grid.
            base.CopyPropertiesTo(caption);

            GridFieldCaption gFldCaption = caption as GridFieldCaption;
            if (gFldCaption != null)
            {
                gFldCaption.Role = this.Role;
                gFldCaption.CssClass = this.CssClass;
            }
        }

        /// <summary>
		/// Generates the caption attributes.
        /// </summary>
		/// <param name="attributes">The attributes.</param>
		protected virtual void GenerateAttributes(Hashtable attributes)
        {
            // Passed as the attribute callback of the navigable built in the Xml getter, so it
            // runs when that navigable asks for attributes. The cast requires the owner field to
            // be a GridField.
            GridField fld = (GridField)OwnerField;

            // A negative VisibleIndex falls back to the caption's Index, while "adr" always
            // carries Index.
            int index = OwnerField.VisibleIndex;
            if (index < 0){ index = Index; }
            attributes["index"] = index.ToString();
            attributes["adr"] = Index.ToString();
            // Colons and double quotes are escaped so the key can sit in an attribute value; for
            // example "a:b" becomes "a%3Ab".
            attributes["key"] = this.FieldKey.Replace(":", "%3A").Replace("\"", "%22");
            // The StyleBot combines the role with the resolved class; group fields get a second
            // pass with the GroupFieldHeaderCaption role over the already combined string.
            string cssClass = fld.OwnerCollection.Grid.RunBot.StyleBot.GetStyleClassString( (int)Role, this.CssClassResolved );
            if ( fld is GroupField )
                cssClass = fld.OwnerCollection.Grid.RunBot.StyleBot.GetStyleClassString( (int)WebDataGridRoles.GroupFieldHeaderCaption, cssClass );
            // The hidden classes are appended space-separated in this order: hidden, hidden by
            // parent, hidden by children. For example, "c" with a hidden class "h" gives "c h".
            if (!string.IsNullOrEmpty(OwnerField.HiddenCssClass))
            {
                if (cssClass.Length > 0) { cssClass += " "; }
                cssClass += OwnerField.HiddenCssClass;
            }
            if (!string.IsNullOrEmpty(OwnerField.HiddenByParentCssClass))
            {
                if (cssClass.Length > 0) { cssClass += " "; }
                cssClass += OwnerField.HiddenByParentCssClass;
            }
            if (!string.IsNullOrEmpty(OwnerField.HiddenByChildrenCssClass))
            {
                if (cssClass.Length > 0) { cssClass += " "; }
                cssClass += OwnerField.HiddenByChildrenCssClass;
            }

            // Any stored class attribute that does not begin with the computed class is appended
            // after it, and the result replaces the stored value.
            if ( HasXmlAttributes && XmlAttributes["class"] != null && !((string)XmlAttributes["class"]).StartsWith( cssClass ) )
                cssClass += " " + XmlAttributes["class"];
            XmlAttributes["class"] = cssClass;
            
            // The field's own width wins; otherwise the grid's default column width is used; with
            // neither, the style is empty.
            string inlineCss = string.Empty;

            if (!fld.Width.IsEmpty)
            { inlineCss = string.Format("width:{0};", fld.Width.ToString()); }
            else
            {
                if (Grid.DefaultColumnWidth.IsEmpty == false)
                { inlineCss = string.Format("width:{0};", Grid.DefaultColumnWidth.ToString()); }
            }

            if (!fld.Width.IsEmpty)
                inlineCss = string.Format( "width:{0};", fld.Width.ToString() );

            // The style attribute is always set, even to an empty string.
            attributes["style"] = inlineCss;

            if (!string.IsNullOrEmpty(this.Tooltip))
            { attributes["title"] = this.Tooltip;}

            // Only headers get the extra attributes below: rowSpan, header layout region and
            // index, and checkbox state.
            attributes["IsHeader"] = this.IsHeaderCaption ? "1" : "0";
            if (IsHeaderCaption)
            {
                // rowSpan is emitted only for spans greater than one.
                if (OwnerField.RowSpanInternal > 1)
                { attributes["rowSpan"] = OwnerField.RowSpanInternal.ToString(); }

                if (this.Grid.HasHeaderLayout)
                { 
                    // The region and the original column index come from the header layout, looked
                    // up by the field key.
                    attributes["region"] = OwnerField.HeaderRegion.ToString();
                    attributes["colVsblIdx"] = this.Grid.HeaderLayout.GetOriginalColumnIndex(OwnerField.Key).ToString(); 
                }

                if (OwnerField is UnboundCheckBoxField)
                {
                    
                    UnboundCheckBoxField chk = (UnboundCheckBoxField)OwnerField;
                    // Checkbox attributes appear only when the header checkbox mode is not Off.
                    // The alt template is formatted with "null" for a partial state, and with
                    // lower-case "true" or "false" otherwise.
                    if (chk.HeaderCheckBoxMode != CheckBoxMode.Off)
                    {
                        CheckBoxState state = chk.HeaderCheckBoxState;

                        attributes["checkUrl"] = chk.CalculateImageUrl(state);
                        attributes["checkAlt"] = string.Format(chk.CalculateImageAlt(state), chk.HeaderCheckBoxState == CheckBoxState.Partial ? "null" : chk.HeaderChecked.ToString().ToLower());
                        // checkId and id are built by RunBot.GetXAttributeValue from the state's
                        // integer value and the checked flag.
                        attributes["checkId"] = Grid.RunBot.GetXAttributeValue("chkState", ((int)state).ToString());
                        attributes["id"] = Grid.RunBot.GetXAttributeValue("val", chk.HeaderChecked.ToString().ToLower());
		            }
                }
                else if (OwnerField is GroupField) {
		            ((GroupField)OwnerField).GenerateExtraCaptionAttributes();
                }
            }

            // Copied last, so every stored XML attribute, including the class written above,
            // overrides a computed entry of the same name.
            if ( HasXmlAttributes )
                foreach (object key in XmlAttributes.Keys)
                    attributes[key] = XmlAttributes[key];
        }

        #region IXPathDataNavigableObject Members

        /// <summary>
        /// Gets the xml navigable of this caption.
        /// </summary>
        protected XPathDataNavigable XML
        {
            get { return _xml; }
        }

        [System.ComponentModel.DesignerSerializationVisibilityAttribute( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
        [System.ComponentModel.Browsable( false )]
        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get
            {
                // creating an emulated xpath data navigable 
                // these special navigable node types will be evaluated 
                // outside of this class
                if (_xml == null)
                {
                    // Needs a parent through IXPathDataNavigableChild. _xml is assigned before
                    // GetTextNode runs because GetTextNode reads Xml again; assigning first makes
                    // that read return this instance instead of recursing. The text, first, next
                    // and previous nodes are captured once here.
                    IXPathDataNavigableParent parent = ((IXPathDataNavigableChild)this).Parent;
                    _xml = new XPathDataNavigable(parent.Xml);

                    IXPathDataNavigableObject txtNode = this.GetTextNode();
                    IXPathDataNavigableObject firstNode = parent.GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject nextNode = parent.GetNextSibling(this) as IXPathDataNavigableObject;
                    IXPathDataNavigableObject prevNode = parent.GetPrevSibling(this) as IXPathDataNavigableObject;
               
                    //twoway init
                    _xml.Initialize(this, "Caption", txtNode, firstNode, nextNode, prevNode, new XpathGenerateAttributes(GenerateAttributes)); 
               }

                return _xml;
            }
        }
        #endregion

        private TemplateControlRender TemplateRender
        {
            get
            {
                // Created on first use and reused afterwards.
                if (_tmlRender == null)
                { _tmlRender = new TemplateControlRender(); }

                return _tmlRender;
            }
        }

        /// <summary>
		/// Overridden method
		/// </summary>
		/// <returns>The text node o be used</returns>
		protected override IXPathDataNavigableObject GetTextNode()
        {
            // Built once. The template is rendered only when an owner field exists and HasTemplate
            // is true. For example, an empty render with an empty Text yields "&nbsp;".
            if (_textNode == null)
            {
                string renderedText = null;
                ControlDataField field = this.OwnerField;
                if (field != null && this.HasTemplate)
                {
                    // An empty template render falls back to Text. An empty Text becomes &nbsp; so
                    // the caption cell still has content.
                    renderedText = this.TemplateRender.RenderControlToString(this.TemplateContainer);
                    if (string.IsNullOrEmpty(renderedText))
                    { renderedText = null; }
                }

                if (renderedText == null)
                { renderedText = this.Text; }

                if (string.IsNullOrEmpty(renderedText))
                    renderedText = "&nbsp;";

                // The node hangs from this caption's Xml, which is already assigned when this runs
                // from the Xml getter.
                _textNode = new XPathNavigableText(((IXPathDataNavigableObject)this).Xml, renderedText);
            }

            return _textNode;
        }

        /// <summary>
		/// Resets this instance.
        /// </summary>
        void IXPathDataNavigableObject.Reset()
        {
            // Clearing all three forces the next Xml access to rebuild with the current text,
            // siblings and attributes; clearing XmlAttributes also drops the class accumulated by
            // GenerateAttributes.
            _xml = null;
            _textNode = null;
            XmlAttributes.Clear();
        }

        /// <summary>
		/// Called when [property change].
        /// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		protected override void OnPropertyChange(string id, object value)
        {
            // Base handling runs first, then subscribers are called with empty arguments; the id
            // and value are not passed on.
            base.OnPropertyChange(id, value);

            EventHandler eh = gridFieldCaptionEvents["PropertyChanged"] as EventHandler;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        /// <summary>
		/// Occurs when [property changed].
        /// </summary>
		protected internal event EventHandler PropertyChanged
        {
            add
            {
                // Handlers are kept in the EventHandlerList under a single key, so add and remove
                // pair up by delegate.
                gridFieldCaptionEvents.AddHandler("PropertyChanged", value);
            }
            remove
            {
                gridFieldCaptionEvents.RemoveHandler("PropertyChanged", value);
            }
        }

        /// <summary>
		/// By default if TemplateContainer is null we'll take it from the FromKey if not empty
        /// </summary>
		/// <value></value>
		public override TemplateContainer TemplateContainer
        {
            get
            {
                // Borrowing is tried only when this caption has no template of its own and the
                // grid exposes Fields.
                if (!HasTemplate
                    && Grid != null
                    && Grid.Fields != null)
                {
                    ControlDataField fld = null;

                    // In the header-layout branch, the layout's caption template is returned if it
                    // has one; otherwise fld stays null and the base container is returned.
                    if (Grid.HasHeaderLayout
                        && Role == WebDataGridRoles.HeaderCaption
                        && Grid.ColumnsContains(this.OwnerField as GridField)) 
                    {
                        GridFieldCaption caption = Grid.HeaderLayout.GetHeaderCaption(this.FieldKey) as GridFieldCaption; //Use FieldKey to avoid calling OwnerField.Key which calls us and then the client binding can get stuck
                        if (caption != null
                            && caption.HasTemplate)
                        {
                            return caption.TemplateContainer;
                        }
                    }
                    else if (this.Grid.ColumnsContains(this.OwnerField as GridField))
                    {
                        // find the grid field
                        fld = this.Grid.Fields.FromKey(this.FieldKey); //Use FieldKey to avoid calling OwnerField.Key which calls us and then the client binding can get stuck
                    }

                    // if found check for the template
                    if (fld != null)
                    {
                        // Role picks the header or footer template of the same-keyed field; if
                        // that caption has no template, the base container is used.
                        if (this.Role == WebDataGridRoles.HeaderCaption
                            && fld.HeaderCaption != null
                            && fld.HeaderCaption.HasTemplate)
                        {
                            return fld.HeaderCaption.TemplateContainer;
                        }
                        else if (this.Role == WebDataGridRoles.FooterCaption
                            && fld.FooterCaption != null
                            && fld.FooterCaption.HasTemplate)
                        {
                            return fld.FooterCaption.TemplateContainer;
                        }
                    }
                }

                return base.TemplateContainer;
            }
        }

        /// <summary>
		/// By default if TemplateContainer is null we'll take it from the FromKey if not empty
        /// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		public override System.Web.UI.Control FindControl(string id)
        {
            // Only the same-keyed field's header template is searched; in every other case the
            // base FindControl handles the lookup.
            if (!HasTemplate
                && Grid != null
                && Grid.Fields != null)
            {
                // find the grid field
                ControlDataField fld = this.Grid.Fields.FromKey(this.FieldKey); //Use FieldKey to avoid calling OwnerField.Key which calls us and then the client binding can get stuck
                if (fld != null
                    && fld.HeaderCaption != null
                    && fld.HeaderCaption.HasTemplate)
                {
                    // The search is delegated to that field's header template container.
                    return fld.HeaderCaption.TemplateContainer.FindControl(id);
                }//else if fld.FooterCaption.HasTemplate -- no way to bind to footer!
            }

            return base.FindControl(id);
        }
    }
}
