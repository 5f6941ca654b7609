/*
 * Adds a row selector column to the grid's rendering and keeps the per-record CSS classes that
 * style it. OnLoad subscribes handlers to the grid's behavior events, and OnUnload removes them.
 * The handlers write XSLT that puts a th margin cell into the header, record and footer templates,
 * plus one named template that prints the row number. Each record cell takes its classes from the
 * resolved RowSelector class and from the record's rowSelectorClass and rowSelectorImageClass
 * attributes. The IRowSelectorsBehavior methods edit those attributes as space-separated class
 * lists. The settings are stored through GetValue/SetValue under short string keys.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web.UI;
using System.Xml;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Row selector behavior for the WebDataGrid grid.
    /// </summary>
    [LocalizedDisplayName("BHVR_RowSelectors")]
    [LocalizedDescription("BHVRD_RowSelectors")]
    public class RowSelectors : GridBehavior, IRowSelectorsBehavior, IBehaviorInterface, IInheritableBehavior, IHierarchicalBehavior
    {
        #region Constants

        /// <summary>
        /// Returned by Name, so the behavior is identified by this string.
        /// </summary>
        internal const string BehaviorName = "RowSelectors";

        /// <summary>
        /// Keys for the GetValue/SetValue store behind the public properties. Each property reads
        /// and writes under its own key, so two constants sharing a value would make those
        /// properties overwrite each other.
        /// </summary>
        private const string ROWSELECTORCSSCLASS = "RS0";
        private const string HEADERROWSELECTORCSSCLASS = "RS1";
        private const string FOOTERROWSELECTORCSSCLASS = "RS2";
        private const string ROWNUMBERING = "RS3";
        private const string ENABLE_INHERITANCE = "RS4";

        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// Each delegate is kept in a field so that the same instance can later be passed to "-=".
        /// Removing a newly built delegate over the same method would also work, but the non-null
        /// fields are what OnLoad and OnUnload test to know a handler is attached.
        /// </summary>
        private GridBehaviorEvents.BeforeHeaderCaptionsXslRenderHandler _beforeHeaderCaptionsXslRender = null;
        private GridBehaviorEvents.BeforeRecordItemsXslRenderHandler _beforeRecordItemsXslRender = null;
        private GridBehaviorEvents.BeforeFooterCaptionsXslRenderHandler _beforeFooterCaptionsXslRender = null;
        private GridBehaviorEvents.CreateCustomTemplateHandler _createCustomTemplate = null;
        private GridBehaviorEvents.ContainerGridRowColSpanCalculatingHandler _containerGridRowColSpanCalculating = null;
        private GridBehaviorEvents.BeforeClientRecordTemplateRenderingEventHandler _beforeClientRecordTemplateRendering = null;
        /// <summary>
        /// Three role entries, read by GetRoleInfo and counted by GetRoleCount. The index passed to
        /// GetRoleInfo selects the entry by position.
        /// </summary>
        private Infragistics.Web.UI.Framework.AppStyling.RoleInfo[] _roleInfos = {
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("RowSelector", Infragistics.Web.UI.Framework.AppStyling.WidgetRoles.Row, null, Infragistics.Web.UI.Framework.AppStyling.WidgetRoleLevels.Content), 
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("HeaderRowSelector", Infragistics.Web.UI.Framework.AppStyling.WidgetRoles.Invalid, null), 
                new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("FooterRowSelector", Infragistics.Web.UI.Framework.AppStyling.WidgetRoles.Invalid, null) 
            };

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RowSelectors()
        {	/* no-op*/	}

        #endregion //Constructor

        #region Base class overrides

        /// <summary>
        /// Subscribe to the desired events.
        /// </summary>
        protected override void OnLoad()
        {
            // Handlers left from an earlier OnLoad are removed before the four XSL and template
            // handlers are added again at the end of this method. Without this, a second OnLoad
            // with no OnUnload in between would leave each of those handlers subscribed twice, and
            // every margin cell would be rendered twice.
            if (this._beforeHeaderCaptionsXslRender != null)
            {
                this.Grid.BehaviorEvents.BeforeHeaderCaptionsXslRender -= this._beforeHeaderCaptionsXslRender;
            }

            if (this._beforeRecordItemsXslRender != null)
            {
                this.Grid.BehaviorEvents.BeforeRecordItemsXslRender -= this._beforeRecordItemsXslRender;
            }

            if (this._beforeFooterCaptionsXslRender != null)
            {
                this.Grid.BehaviorEvents.BeforeFooterCaptionsXslRender -= this._beforeFooterCaptionsXslRender;
            }

            if (this._createCustomTemplate != null)
            {
                this.Grid.BehaviorEvents.CreateCustomTemplates -= this._createCustomTemplate;
            }

            // The client record template handler follows a different rule: it is created and added
            // only when its field is still null, rather than being removed and re-added.
            if (_beforeClientRecordTemplateRendering == null)
            {
				this._beforeClientRecordTemplateRendering = new GridBehaviorEvents.BeforeClientRecordTemplateRenderingEventHandler(this.BehaviorEvents_BeforeClientRecordTemplateRendering);
                this.Grid.BehaviorEvents.BeforeClientRecordTemplateRendering += this._beforeClientRecordTemplateRendering;
            }

            // The span handler is wired only when the grid is a ContainerGrid and no span handler
            // is held yet, and OnUnload removes it under the same ContainerGrid condition.
            if (this.Grid != null && (object)this.Grid is ContainerGrid && this._containerGridRowColSpanCalculating == null)
            {
                this._containerGridRowColSpanCalculating = new GridBehaviorEvents.ContainerGridRowColSpanCalculatingHandler(this.BehaviorEvents_ContainerGridSpanCalculatingHandler);
                this.Grid.BehaviorEvents.ContainerGridRowColSpanCalculating += this._containerGridRowColSpanCalculating;
            }

            // Each assignment stores the new delegate in its field and subscribes that same
            // instance in one expression. OnUnload later relies on these fields to unsubscribe.
            this.Grid.BehaviorEvents.BeforeHeaderCaptionsXslRender += this._beforeHeaderCaptionsXslRender = new GridBehaviorEvents.BeforeHeaderCaptionsXslRenderHandler(this.RenderHeaderXsl);
            this.Grid.BehaviorEvents.BeforeRecordItemsXslRender += this._beforeRecordItemsXslRender = new GridBehaviorEvents.BeforeRecordItemsXslRenderHandler(this.RenderRecordXsl);
            this.Grid.BehaviorEvents.BeforeFooterCaptionsXslRender += this._beforeFooterCaptionsXslRender = new GridBehaviorEvents.BeforeFooterCaptionsXslRenderHandler(this.RenderFooterXsl);
            this.Grid.BehaviorEvents.CreateCustomTemplates += this._createCustomTemplate = new GridBehaviorEvents.CreateCustomTemplateHandler(this.RenderTemplates);
        }

        /// <summary>
        /// Appends a header cell with the RowSelector style class to the client record template.
        /// For IE user agents the cell holds an empty HTML comment, so the output is "&lt;th
        /// class='x '&gt;&lt;!----&gt;&lt;/th&gt;"; for other agents it is "&lt;th class='x
        /// '&gt;&lt;/th&gt;".
        /// </summary>
        private void BehaviorEvents_BeforeClientRecordTemplateRendering(object sender, StringBuilderEventArgs e)
        {
            e.StrBuilder.Append(string.Format("<th class='{0} '>{1}</th>", this.Grid.RunBot.StyleBot.GetStyleClassString("RowSelector"), this.Grid.RunBot.UserAgent.IsIE ? "<!---->" : ""));
        }

        /// <summary>
        /// Unsubscribe from the previously subscribed events.
        /// </summary>
        protected override void OnUnload()
        {
            // Each handler is removed and its field set to null, so a later OnLoad sees null
            // fields and subscribes fresh delegates instead of removing stale ones.
            if (this._beforeHeaderCaptionsXslRender != null)
            {
                this.Grid.BehaviorEvents.BeforeHeaderCaptionsXslRender -= this._beforeHeaderCaptionsXslRender;
                this._beforeHeaderCaptionsXslRender = null;
            }

            if (this._beforeRecordItemsXslRender != null)
            {
                this.Grid.BehaviorEvents.BeforeRecordItemsXslRender -= this._beforeRecordItemsXslRender;
                this._beforeRecordItemsXslRender = null;
            }

            if (this._beforeFooterCaptionsXslRender != null)
            {
                this.Grid.BehaviorEvents.BeforeFooterCaptionsXslRender -= this._beforeFooterCaptionsXslRender;
                this._beforeFooterCaptionsXslRender = null;
            }

            if (this._createCustomTemplate != null)
            {
                this.Grid.BehaviorEvents.CreateCustomTemplates -= this._createCustomTemplate;
                this._createCustomTemplate = null;
            }

            if (this.Grid != null && (object)this.Grid is ContainerGrid && this._containerGridRowColSpanCalculating != null)
            {
                this.Grid.BehaviorEvents.ContainerGridRowColSpanCalculating -= this._containerGridRowColSpanCalculating;
                this._containerGridRowColSpanCalculating = null;
            }

            if (_beforeClientRecordTemplateRendering != null)
            {
                this.Grid.BehaviorEvents.BeforeClientRecordTemplateRendering -= this._beforeClientRecordTemplateRendering;
                this._beforeClientRecordTemplateRendering = null;
            }
        }

        /// <summary>
        /// Adds client side scripts, needed for this functionality, to the list of ScriptReferences that should be rendered to client by parent Grid
        /// </summary>
        /// <param name="scriptReferences"></param>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            // The base scripts are registered first, then the row selectors script.
            // ResolveScriptReference receives three candidate names for it.
            base.RegisterScripts(scriptReferences);
            scriptReferences.Add(ControlRunBot.ResolveScriptReference(
																		"Infragistics.Web.UI.GridControls.WebDataGrid.js", 
																				"Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", 
																				"igWebDataGridRowSelectors.js"
																	   ));
        }

        /// <summary>
        /// Registers the behavior properties as client only properties.
        /// </summary>
        protected override void SaveClientProperties()
        {
            RunBot runBot = this.Grid.RunBot;
            Framework.AppStyling.StyleBot gridClassFactory = runBot.StyleBot;
            // The row numbering flag is sent under "rn" and the resolved row selector class under
            // "rsc" as client-only properties, before the base class writes its own properties.
            this.WriteClientOnlyProperty("rn", this.RowNumbering);
            this.WriteClientOnlyProperty("rsc", this.ResolveCssClass(RowSelectorCssClass, (int)WebDataGridRowSelectorRoles.RowSelector));

            base.SaveClientProperties();

        }
      

        /// <summary>
        /// Gets the Name of the Behavior
        /// </summary>
        public override string Name
        {
            get { return BehaviorName; }
        }

        /// <summary>
        /// Creates the client events
        /// </summary>
        /// <returns></returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override ClientEventsBase CreateClientEvents()
        {
            // The client events are bound to the owning grid and follow this behavior's current
            // view state tracking.
            return new RowSelectorClientEvents(this.Grid, this.IsTrackingViewState);
        }
        #endregion //Base class overrides

        #region Properties

        #region Public
        /// <summary>
        /// Gets a reference to the RowSelectorClientEvents that can be used to attach client side handlers.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_P_ClientEvents")]
        public RowSelectorClientEvents RowSelectorClientEvents { get { return this.ClientEvents as RowSelectorClientEvents; } }

        #endregion //Public

        #region Internal

        /// <summary>
        /// Emits the rowNumber template only while the behavior is enabled. The apply-templates
        /// calls written by RenderRecordXsl in mode "rowNumber" dispatch to this template.
        /// </summary>
        private void RenderTemplates(object sender, RenderingXslEventArgs e)
        {
            if (this.Enabled)
            {
                RenderRowNumberTemplate(e.Writer);
            }
        }

        #endregion //Internal

        #endregion //Properties

        #region Methods

        #region Internal

        #region Public

        #endregion //Public

        #region Internal

        /// <summary>
        /// Renders the row selector cell xsl used at client during runtime, which shows the row number.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void RenderRecordXsl(object sender, RenderingRowSelectorXslEventArgs e)
        {
            // The row class is the resolved RowSelector class, with the event's extra CssClass
            // appended when it is non-empty. For example, a resolved "rs" plus e.CssClass "sel"
            // gives "rs sel".
            string cssClass = this.ResolveCssClass(RowSelectorCssClass, (int)WebDataGridRowSelectorRoles.RowSelector);
            if (e.CssClass.Length > 0)
                cssClass = cssClass + " " + e.CssClass;

            string recordXAttr = this.Grid.RunBot.GetXAttributeString(new string[] { "adr", "0" });
           
            if(this.Enabled)
            {
                e.Writer.WriteStartElement("th");
 

                    // The braces make this an XSLT attribute value template. At transform time the
                    // static class is joined with the record's @rowSelectorClass. With cssClass
                    // "rs" and an attribute value "active" the result is "rs active"; with no
                    // attribute it is "rs " and a trailing space.
                    e.Writer.WriteAttributeString("class", "{concat('" + cssClass + " ', @rowSelectorClass)}");
                    // The xsl:choose picks the cell content per record. A record that has
                    // @rowSelectorImageClass gets its row number wrapped in a div carrying that
                    // class, and any other record gets the number directly inside the th.
                    e.Writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
                    e.Writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
                    e.Writer.WriteAttributeString("test", "@rowSelectorImageClass");
                    e.Writer.WriteStartElement("div");
                    e.Writer.WriteAttributeString("class", "{@rowSelectorImageClass}");
                    RenderRowNumber(e.Writer);
                    // The end calls close the elements in reverse order of opening: div, then
                    // when; after the otherwise branch, otherwise, then choose. Dropping or
                    // reordering one call would leave the XSL unbalanced.
                    e.Writer.WriteEndElement();
                    e.Writer.WriteEndElement();
                    e.Writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");
                    RenderRowNumber(e.Writer);
                    e.Writer.WriteEndElement();
                    e.Writer.WriteEndElement();
                
                // Closes the th opened at the top of the enabled branch.
                e.Writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Renders the header xsl used at client during runtime.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void RenderHeaderXsl(object sender, RenderingXslEventArgs e)
        {
            // CssClassBuilder skips empty class names, so an empty header class yields just the
            // row selector class with no stray separator. For example, "rs" and "" give "rs",
            // while "rs" and "hdr" give "rs hdr".
            CssClassBuilder cssClass = new CssClassBuilder();
            cssClass.Append(ResolveCssClass(RowSelectorCssClass, (int)WebDataGridRowSelectorRoles.RowSelector));
            cssClass.Append(ResolveCssClass(HeaderRowSelectorCssClass, (int)WebDataGridRowSelectorRoles.HeaderRowSelector));
            this.RenderMarginXsl(e.Writer, cssClass.ToString(), true);
        }

        /// <summary>
        /// Footer class built the same way as the header class, from the RowSelector class followed
        /// by the footer class. It is exposed internally, so code outside RenderFooterXsl can read
        /// the same value.
        /// </summary>
        internal string FooterCssClass
        {
            get
            {
                CssClassBuilder cssClass = new CssClassBuilder();
                cssClass.Append(ResolveCssClass(RowSelectorCssClass, (int)WebDataGridRowSelectorRoles.RowSelector));
                cssClass.Append(ResolveCssClass(FooterRowSelectorCssClass, (int)WebDataGridRowSelectorRoles.FooterRowSelector));
                return cssClass.ToString();
            }
        }

        /// <summary>
        /// Renders the footer xsl used at client during runtime.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void RenderFooterXsl(object sender, RenderingXslEventArgs e)
        {
            // Passes false for renderingForHeader, so the footer cell never gets the size-row test
            // or the rowSpan attribute.
            this.RenderMarginXsl(e.Writer, this.FooterCssClass, false);
        }

        /// <summary>
        /// Writes an xsl:template that matches Record elements in mode "rowNumber". What the
        /// template outputs depends on RowNumbering at the moment it is written.
        /// </summary>
        protected virtual void RenderRowNumberTemplate(XmlTextWriter writer)
        {
            writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("match", "Record");
            writer.WriteAttributeString("mode", "rowNumber");


            if (RowNumbering)
            {
                writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
                // Records with @adr of zero or more print @idx + 1, so a record with idx 0 shows
                // "1" and idx 4 shows "5". Records with a negative @adr fall to the second test
                // below and get only a non-breaking space.
                writer.WriteAttributeString("test", "@adr >= 0");
                writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "@idx + 1");
                writer.WriteEndElement();
                writer.WriteEndElement();
                // add non breakable space only for add row 
                writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("test", "@adr < 0");
                writer.WriteStartElement("text", "http://www.w3.org/1999/XSL/Transform");
                // Output escaping is disabled so "&nbsp;" comes out as an entity and is not
                // escaped to "&amp;nbsp;".
                writer.WriteAttributeString("disable-output-escaping", "yes");

                writer.WriteString("&nbsp;");
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            else
            {
                // With numbering off, every record's selector cell holds only a non-breaking
                // space, which keeps the cell from being empty. The escaping is disabled for the
                // same reason as in the branch above.
                writer.WriteStartElement("text", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("disable-output-escaping", "yes");
                writer.WriteString("&nbsp;");
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        #endregion //Internal

        #region Private

         /// <summary>
         /// While enabled, the extra selector column adds one to the column span. For example, a
         /// ColSpan of 5 becomes 6; when disabled, the span is left unchanged.
         /// </summary>
         private void BehaviorEvents_ContainerGridSpanCalculatingHandler(object sender, SpanCalculatingEventArgs e)
        {
            if (this.Enabled)
                e.ColSpan = e.ColSpan + 1;
        }

        /// <summary>
        /// Writes apply-templates on the current node in mode "rowNumber". This dispatches to the
        /// template emitted by RenderRowNumberTemplate, so that template must be present in the
        /// same stylesheet.
        /// </summary>
        private void RenderRowNumber(XmlTextWriter writer)
        {
            writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", ".");
            writer.WriteAttributeString("mode", "rowNumber");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one margin th for the header or footer row, and writes nothing while the behavior
        /// is disabled.
        /// </summary>
        private void RenderMarginXsl(XmlTextWriter writer, string cssClass, bool renderingForHeader)
        {
            if (this.Enabled)
            {
                // For a header with header layout and no enabled ColumnFixing, the cell is wrapped
                // in an xsl:if. The cell is then emitted only for the size row or for rows at
                // level 0. The same condition is checked again below to add rowSpan and to close
                // the if, so all three checks must stay identical or the element nesting breaks.
                if (renderingForHeader && this.Grid.HasHeaderLayout)
                {
                    if (!(this.Grid.Behaviors.ColumnFixing != null && this.Grid.Behaviors.ColumnFixing.Enabled))
                    {
                        writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
                        writer.WriteAttributeString("test", "$isSizeRow = 'true' or ($isSizeRow = 'false' and @rowLevel='0')");
                    }
                }

                writer.WriteStartElement("th");
                writer.WriteAttributeString("class", cssClass);
                if (renderingForHeader && this.Grid.HasHeaderLayout)
                {
                    if (!(this.Grid.Behaviors.ColumnFixing != null && this.Grid.Behaviors.ColumnFixing.Enabled))
                    {
                        // On non-size rows, the header cell spans HeaderLevels + 2 rows. For
                        // example, HeaderLevels 1 writes select="3", and value-of then outputs 3
                        // as the rowSpan attribute.
                        writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
                        writer.WriteAttributeString("test", "$isSizeRow = 'false'");
                        writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
                        writer.WriteAttributeString("name", "rowSpan");
                        writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
                        writer.WriteAttributeString("select", (this.Grid.HeaderLevels + 2).ToString());
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                }

                // For IE user agents an empty xsl:comment element is written inside the cell, like
                // the empty comment that the client record template places in IE cells.
                if (this.Grid.RunBot.UserAgent.IsIE)
                {
                    writer.WriteStartElement("xsl:comment");
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                // Closes the xsl:if opened before the th, under the same condition that opened it.
                if (renderingForHeader && this.Grid.HasHeaderLayout)
                {
                    if (!(this.Grid.Behaviors.ColumnFixing != null && this.Grid.Behaviors.ColumnFixing.Enabled))
                    {
                        writer.WriteEndElement();
                    }
                }
            }
        }
        #endregion //Private

        #endregion //Internal		

        #region Overrides

        /// <summary>
        /// Provides access to the automatic styling based on themes.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected override Infragistics.Web.UI.Framework.AppStyling.RoleInfo GetRoleInfo(int index)
        {
            // An index outside the three entries returns null rather than throwing.
            if (index < 0 || index >= this.GetRoleCount()) return null;
            return _roleInfos[index];
        }

        /// <summary>
        /// Gets the theme peroperty count.
        /// </summary>
        /// <returns></returns>
        protected override int GetRoleCount()
        {
            return _roleInfos.Length;
        }

        #endregion

        #endregion //Methods

		#region Interface

		/// <summary>
		/// Sets rowSelectorImageClass on the record, or merges the class into the existing list.
		/// RenderRecordXsl's xsl:when tests this attribute to decide whether to wrap the row number
		/// in a div.
		/// </summary>
		void IRowSelectorsBehavior.AddSelectorImage(GridRecord record, string className)
		{
			if (!record.XmlAttributes.Contains("rowSelectorImageClass"))
			{
				record.XmlAttributes["rowSelectorImageClass"] = className;
			}
			else
			{
				record.XmlAttributes["rowSelectorImageClass"] = AddClass((string)record.XmlAttributes["rowSelectorImageClass"], className);
			}
		}
		/// <summary>
		/// When removing the class leaves nothing, the attribute is deleted rather than set to
		/// empty. The xsl:when test then fails, and the record renders without the image div.
		/// </summary>
		void IRowSelectorsBehavior.RemoveSelectorImage(GridRecord record, string className)
		{
			if (record.XmlAttributes.Contains("rowSelectorImageClass"))
			{
				var classes = RemoveClass((string)record.XmlAttributes["rowSelectorImageClass"], className);
				if (string.IsNullOrEmpty(classes))
				{
					record.XmlAttributes.Remove("rowSelectorImageClass");
				}
				else
				{
					record.XmlAttributes["rowSelectorImageClass"] = classes;
				}
			}
		}
		/// <summary>
		/// Sets rowSelectorClass on the record, or merges the class into the existing list.
		/// RenderRecordXsl concatenates this value into the th class attribute.
		/// </summary>
		void IRowSelectorsBehavior.AddSelectorClass(GridRecord record, string className)
		{
			if (!record.XmlAttributes.Contains("rowSelectorClass"))
			{
				record.XmlAttributes["rowSelectorClass"] = className;
			}
			else
			{
				record.XmlAttributes["rowSelectorClass"] = AddClass((string)record.XmlAttributes["rowSelectorClass"], className);
			}
		}
		/// <summary>
		/// Mirrors RemoveSelectorImage for rowSelectorClass: the attribute is removed once no class
		/// is left.
		/// </summary>
		void IRowSelectorsBehavior.RemoveSelectorClass(GridRecord record, string className)
		{
			if (record.XmlAttributes.Contains("rowSelectorClass"))
			{
				var classes = RemoveClass((string)record.XmlAttributes["rowSelectorClass"], className);
				if (string.IsNullOrEmpty(classes))
				{
					record.XmlAttributes.Remove("rowSelectorClass");
				}
				else
				{
					record.XmlAttributes["rowSelectorClass"] = classes;
				}
			}
		}

		/// <summary>
		/// Returns className alone when the list is empty or already equal to it. Otherwise the
		/// list is split on spaces, so duplicates are not appended. For example, "a b" plus "b"
		/// stays "a b", and "a" plus "c" becomes "a c".
		/// </summary>
		private string AddClass(string existingClasses, string className)
		{
			if (string.IsNullOrEmpty(existingClasses) || existingClasses == className)
				return className;

			if (Array.IndexOf(existingClasses.Split(' '), className) >= 0)
				return existingClasses;

			return existingClasses + " " + className;
		}

		/// <summary>
		/// Returns null when the list is empty or exactly equals the class. Otherwise it rebuilds
		/// the list without that class, so "a b c" minus "b" becomes "a c". Removing a class that
		/// is not present returns the same tokens joined by single spaces.
		/// </summary>
		private string RemoveClass(string existingClasses, string className)
		{
			if (string.IsNullOrEmpty(existingClasses) || existingClasses == className)
				return null;

			var newValue = new System.Text.StringBuilder();
			var allClasses = existingClasses.Split(' ');
			foreach (var c in allClasses)
			{
				if (c != className)
				{
					if (newValue.Length > 0)
						newValue.Append(" ");

					newValue.Append(c);
				}
			}

			return newValue.ToString();
		}
	
		/// <summary>
		/// Joins class names with single spaces and ignores null or empty names.
		/// </summary>
		private class CssClassBuilder
        {
            private System.Text.StringBuilder classes = new System.Text.StringBuilder();

            public void Append(string className)
            {
                if (!string.IsNullOrEmpty(className))
                {
                    if (classes.Length > 0)
                        classes.Append(" ");

                    classes.Append(className);
                }
            }

            public override string ToString()
            {
                return classes.ToString();
            }
        }

		#endregion

        #region RowsNumbering

        #region Properties

        #region Public
        /// <summary>
        /// Indicates whether the Row Numbering should be enabled.
        /// </summary>
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_ROWSELECTOR_P_RowNumbering")]
        public bool RowNumbering
        {
            // Defaults to false. The value is read by SaveClientProperties as "rn" and by
            // RenderRowNumberTemplate to choose between row numbers and blank cells.
            get { return this.GetValue(ROWNUMBERING, false); }
            set { this.SetValue(ROWNUMBERING, value); }
        }
		#endregion

		#region Internal
		#endregion

		#endregion // Properties
			#endregion // Row Numbering

		#region CSS Classes
        #region Properties

        /// <summary>
        /// An arbitrary string which adds to the css class of the row selector cells in the data region. 
        /// </summary>
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_ROWSELECTOR_P_RowSelectorCssClass")]
        public string RowSelectorCssClass
        {
            // Extra class for data-region selector cells, empty by default. ResolveCssClass
            // combines it with the RowSelector role, and the result is used for record, header and
            // footer cells.
            get { return this.GetValue(ROWSELECTORCSSCLASS, String.Empty); }
            set { this.SetValue(ROWSELECTORCSSCLASS, value); }
        }

        /// <summary>
        /// An arbitrary string which adds to the css class of the row selector column header cells. 
        /// </summary>
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_ROWSELECTOR_P_HeaderRowSelectorCssClass")]
        public string HeaderRowSelectorCssClass
        {
            // Extra class for the header selector cell, resolved with the HeaderRowSelector role
            // and appended after the row selector class.
            get { return this.GetValue(HEADERROWSELECTORCSSCLASS, String.Empty); }
            set { this.SetValue(HEADERROWSELECTORCSSCLASS, value); }
        }

        /// <summary>
        /// An arbitrary string which adds to the css class of the row selector footer row cells.
        /// </summary>
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_ROWSELECTOR_P_FooterRowSelectorCssClass")]
        public string FooterRowSelectorCssClass
        {
            // Extra class for the footer selector cell, resolved with the FooterRowSelector role
            // by FooterCssClass.
            get { return this.GetValue(FOOTERROWSELECTORCSSCLASS, String.Empty); }
            set { this.SetValue(FOOTERROWSELECTORCSSCLASS, value); }
        }
        #endregion //Properties
        #endregion //CSS

        #region EnableInheritance
        #region Properties
        #region Public
        /// <summary>
        /// Gets and sets whether the row selector settings are inherited from the parent behavior.
        /// </summary>
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
        public bool EnableInheritance
        {
            // Stored with a default of false; this class itself never reads the value.
            get { return this.GetValue(ENABLE_INHERITANCE, false); }
            set { this.SetValue(ENABLE_INHERITANCE, value); }
        }

        #endregion // Public
        #region Private
        #endregion // Private
        #endregion // Properties
        #region Methods
        #region Internal
        #endregion // Internal
        #region Private
        #endregion // Private
        #endregion // Methods
        #endregion // EnableInheritance

        #region IInheritableBehavior Members

        /// <summary>
        /// No band events are copied for this behavior.
        /// </summary>
        void IInheritableBehavior.CopyBandEvents(IBand band)
        {
            // no-op
        }

        #endregion
    }
}
