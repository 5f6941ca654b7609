/*
 * Builds an XSLT stylesheet in memory that turns the grid's XML description into the grid's HTML
 * markup, then applies it while the control renders. RenderContents raises behavior events and
 * works out the inner table width. It then calls GenerateXsl, which clears the shared bufferXsl,
 * points the writers o and htmlWriter at it and lets Frame emit the templates.
 * XslCompiledTransform then runs them over grid.XmlRoot. Real XSL elements written through o and
 * raw HTML written through WriteRaw or htmlWriter land in the same buffer, so a tag opened in one
 * method is often closed in another and the call order must be kept. GenerateRecordsXsl builds a
 * smaller stylesheet holding only the record templates, and behavior events can add to or replace
 * many of the emitted pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using System.Xml;
using System.Xml.Xsl;
using System.IO;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Renders a WebDataGrid by generating XSL rather than writing HTML directly. Every match
    /// method is virtual, so a subclass can replace one template while the others keep their
    /// markup. Anything written raw becomes part of a stylesheet that XmlTextReader must parse, so
    /// it has to be well-formed XML; the only entity it may use is nbsp, which DocumentStart
    /// declares.
    /// </summary>
    public class GridRenderer : RendererBase
    {
        #region Constants

        public const string ClientAttributeIndex = "idx";
        public const string ClientAttributeKey = "key";
        public const string ClientAttributeText = "txt";
        /// <summary>
        /// Sub-marker name, paired with "vScrWidth" on the scrollbar column of the colgroup written
        /// in GridMatch.
        /// </summary>
        public const string ClientAttributeSubMkr = "sub";
        public const string XslSpace = "&nbsp;";
        /// <summary>
        /// Written as a plain element name, so it depends on the xsl prefix bound on the stylesheet
        /// root to be read as the XSLT comment instruction, which puts an HTML comment into the
        /// output.
        /// </summary>
        public const string XslComment = "xsl:comment";

        /// <summary>
        /// Namespace given to every WriteStartElement call that writes an XSLT instruction;
        /// XmlTextWriter emits it with the xsl prefix declared on the stylesheet element.
        /// </summary>
        internal const string XMLNS = "http://www.w3.org/1999/XSL/Transform";

        #endregion

        #region Member Variables

        /// <summary>
        /// Holds the stylesheet text. It is shared by GenerateXsl and GenerateRecordsXsl and
        /// emptied at the start of each, while the reader each returns wraps its own string taken
        /// with ToString.
        /// </summary>
        private StringBuilder bufferXsl = new StringBuilder(65536);
        
        /// <summary>
        /// Set only in RenderContents; GenerateRecordsXsl reads whatever value the last render left
        /// here.
        /// </summary>
        protected bool _designMode;
        protected WebDataGrid _grid;

        /// <summary>
        /// CSS fragment such as "width:600px;". It is appended to the data table, the header and
        /// footer tables and the design-time scrollbar table, and stays empty while no inner table
        /// width is known.
        /// </summary>
        protected string _tableWidth = "";

        /// <summary>
        /// All three writers wrap this one buffer: o writes the XSL elements and raw strings, and
        /// htmlWriter writes whole HTML tags with the attributes queued before each RenderBeginTag.
        /// </summary>
        private StringWriter sw;
        protected XmlTextWriter o;
        protected HtmlTextWriter htmlWriter;

        #endregion Member Variables
        /// <summary>
        /// Width that the inner tables are expected to take, taken from the grid and optionally
        /// replaced by the CalculatingProjectedInnerTableWidth handler.
        /// </summary>
        private Unit _innerTableWidth = Unit.Empty;

        #region Properties


        /// <summary>
        /// Gets the Grid that is associated with the Renderer
        /// </summary>
        public virtual WebDataGrid Grid
        {
            get
            {
                // Stays null until RenderContents or GenerateRecordsXsl assigns the grid.
                return _grid;
            }
        }

        #endregion Properties
        #region Rendering

        /// <summary>
        /// Renders the grid in one pass. Events are raised, the width state that GridMatch reads is
        /// computed, the stylesheet is generated and compiled, and the grid XML is transformed into
        /// the page either directly or through a buffer.
        /// </summary>
        protected internal override void RenderContents(HtmlTextWriter writer)
        {
			// The grid is cached in _grid so Grid and every XSL-writing method called later see
			// the same control.
			_grid = Control as WebDataGrid;
			WebDataGrid grid = _grid;

            this._designMode = grid.RunBot.DesignMode;
            if (this._designMode)
            {
                // In design mode OnPreRender is raised here, before OnRenderingContent, so
                // behaviors receive both notifications before any output is written.
                grid.BehaviorEvents.OnPreRender();
            }
            grid.BehaviorEvents.OnRenderingContent();

            // IsRendering is set before the base contents are written and cleared after the
            // transform.
            grid.IsRendering = true;
            base.RenderContents(writer);


            // Outside design mode, an error combined with an error template renders only that
            // template and returns before any stylesheet is built.
            if (!this._designMode && grid.IsError && grid.HasErrorTemplate)
            {
                grid.ErrorTemplateContainer.RenderControl(writer);
                return;
            }

            this._innerTableWidth = this.Grid.ProjectedInnerTableWidth();

            CalculatingProjectedInnerTableWidthEventArgs e;

            //Executed the CalculatingProjectedInnerTableWidth Event if it is handled
            if (this.Grid.BehaviorEvents.CalculatingProjectedInnerTableWidthHandled)
            {
                // A handled event overrides the projected width entirely; its Width may be empty,
                // which later makes GridMatch fall back to "auto".
                e = this.Grid.BehaviorEvents.OnCalculatingProjectedInnerTableWidth();

                this._innerTableWidth = e.Width;
            }

            XslCompiledTransform xslt = new XslCompiledTransform();
            // Verbose output is used in design mode, or when the user agent is flagged IsIE and
            // the framework assembly is a debug build; it keeps indentation and renders through a
            // local buffer.
            bool verbose = this._designMode || (grid.RunBot.UserAgent.IsIE && FrameworkAssemblyRef.IsDebug);

            StringBuilder sb = null;
            StringWriter sw = null;
            HtmlTextWriter tw = null;

            // With verbose output the transform writes into sb so the text can be post-processed
            // before it reaches the page; otherwise it streams straight into the page writer.
            if (verbose)
            {
                sb = new StringBuilder(65536);
                sw = new StringWriter(sb);
                tw = new HtmlTextWriter(sw);
            }
            else
            {
                tw = writer;
            }

            if (!this._innerTableWidth.IsEmpty)
            {
                // An inner width of 600 pixels gives _tableWidth "width:600px;". This must happen
                // before GenerateXsl, because GridMatch and FieldCaptionsStart copy the fragment
                // into the stylesheet.
                this._tableWidth = string.Format("width:{0};", this._innerTableWidth.ToString());
            }

            // The stylesheet is regenerated and recompiled on every render, since its content
            // depends on the current grid settings, user agent and design mode.
            XmlTextReader xsl = new XmlTextReader(GenerateXsl());
            xslt.Load(xsl);

            // The settings are cloned so the compiled transform's own OutputSettings stay
            // unchanged. Outside verbose mode, indentation and newlines are removed to keep the
            // markup compact.
            XmlWriterSettings outputForXml = xslt.OutputSettings.Clone();
            if (!verbose)
            {
                outputForXml.Indent = false;
                outputForXml.NewLineChars = "";
            }
            // The grid XML is serialized to a string and parsed again, so the transform reads a
            // plain XmlReader rather than the grid's navigator.
            XmlReader xmlReader = XmlReader.Create(new StringReader(grid.XmlRoot.CreateNavigator().OuterXml));
            XmlWriter xmlWriter = XmlWriter.Create(tw, outputForXml);
            xslt.Transform(xmlReader, xmlWriter);
            
            string render = null;
            if (verbose)
            {
                sw.Flush();

                string sourceXml = grid.XmlRoot.CreateNavigator().InnerXml;
                render = sw.ToString();

                // With client rendering outside design mode, escaped angle brackets in the verbose
                // output are turned back into literal markup characters before writing.
                if (!this._designMode && grid.EnableClientRendering)
                {
                    render = render.Replace("&lt;", "<");
                    render = render.Replace("&gt;", ">");
                }

                writer.Write(render);
            }

            grid.IsRendering = false;

            // In design mode the grid is reset through IXPathDataNavigableObject once the
            // transform has read its XML.
            if (this._designMode)
            {
                ((IXPathDataNavigableObject)grid).Reset();
            }
        }

        /// <summary>
        /// Produces the full stylesheet used by RenderContents. It rebuilds the writers over the
        /// cleared buffer and lets Frame write every template, then returns a reader over the
        /// finished text.
        /// </summary>
        public virtual TextReader GenerateXsl()
        {
            this.bufferXsl.Remove(0, this.bufferXsl.Length);

            this.sw = new StringWriter(this.bufferXsl);
            this.o = new XmlTextWriter(sw);
            this.htmlWriter = new HtmlTextWriter(sw);

            this.Frame();

            StringReader buffXsl = new StringReader(this.bufferXsl.ToString());

            return buffXsl;
        }

        /// <summary>
        /// Produces a stylesheet holding only the record templates, for a grid passed in directly
        /// rather than taken from Control. It contains no "/" template, so the built-in rules carry
        /// the transform down to the xml/WebDataGrid element matched here.
        /// </summary>
        public virtual TextReader GenerateRecordsXsl(WebDataGrid grid)
        {
            _grid = grid;

            this.bufferXsl.Remove(0, this.bufferXsl.Length);

            this.sw = new StringWriter(this.bufferXsl);
            this.o = new XmlTextWriter(sw);
            this.htmlWriter = new HtmlTextWriter(sw);

            // DocumentStart must come first because it opens the stylesheet element that
            // DocumentEnd closes.
            this.DocumentStart();

            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "xml/WebDataGrid");

            // Records writes either an apply-templates for Records or, for an empty grid that has
            // an empty-rows template, that template's rendered markup.
            this.Records();

            this.o.WriteEndElement();

            // Supplies the Records, Record, Items and Item templates that the apply-templates
            // above relies on.
            this.RecordMatchContent();
            Grid.BehaviorEvents.OnCreateCustomTemplates(this.o);

            this.DocumentEnd();


            StringReader buffXsl = new StringReader(this.bufferXsl.ToString());

            return buffXsl;
        }

        /// <summary>
        /// Writes the XML prolog and the DOCTYPE, opens the xsl:stylesheet root element and adds
        /// its xsl:output child.
        /// </summary>
        private void DocumentStart()
        {
            this.o.WriteStartDocument();

            // The DOCTYPE declares an nbsp entity so the "&nbsp;" text written into raw markup
            // parses as XSL, and the transform emits a literal non-breaking space instead of
            // failing on an undefined entity.
            o.WriteDocType("xsl:stylesheet", null, null, "<!ENTITY nbsp \"<xsl:text disable-output-escaping='yes'>&amp;nbsp;</xsl:text>\">");
            // The root element is left open here and closed by DocumentEnd after all templates
            // have been written.
            this.o.WriteStartElement("xsl", "stylesheet", XMLNS);

            // The designer namespace is declared on the stylesheet only in design mode.
            if (RunBot.DesignMode)
            {
                this.o.WriteAttributeString("xmlns:__designer", "http://www.microsoft.com/aspx/designer");
            }

            this.o.WriteAttributeString("version", "1.0");

            this.o.WriteStartElement("xsl", "output", XMLNS);
            // Output method xml with the declaration omitted, so the transform result can be
            // written straight into the page without a prolog.
            this.o.WriteAttributeString("method", "xml");
            this.o.WriteAttributeString("omit-xml-declaration", "yes");
            this.o.WriteEndElement();
        }

        private void DocumentEnd()
        {
            // Closes the stylesheet element opened in DocumentStart; WriteEndDocument then closes
            // anything still left open.
            this.o.WriteEndElement();
            this.o.WriteEndDocument();
        }

        /// <summary>
        /// Writes every template for the full grid between DocumentStart and DocumentEnd. Header,
        /// footer and caption templates are written only when the grid XML has the matching areas
        /// and the grid shows them, so no template is emitted without an apply-templates that can
        /// reach it.
        /// </summary>
        protected virtual void Frame()
        {
            this.DocumentStart();

            this.RootMatch();


            this.GridMatch();

            if (Grid.BehaviorEvents.BeforeGridRenderHandled)
            {
                // The LiteralNode templates for BeforeGrid and AfterGrid use the same conditions
                // as the apply-templates in BeforeGrid and AfterGrid, so each one exists exactly
                // when it is called.
                this.BeforeGridLiteralNodeMatch();
            }
            if (Grid.BehaviorEvents.AfterGridRenderHandled)
            {
                this.AfterGridLiteralNodeMatch();
            }

            if (this.Grid.HasHeaderXml || this.Grid.HasFooterXml)
            {
                if (this.Grid.HasHeaderXml)
                {
                    this.HeadingAreaMatch();
                }

                if (this.Grid.HasFooterXml)
                {
                    this.FootingAreaMatch();
                }

                if (Grid.ShowHeader || Grid.ShowFooter)
                {
                    if (Grid.ShowHeader)
                    {
                        HeaderMatch();
                        if (Grid.HasHeaderLayout)
                        {
                            // With a header layout the header also needs the HeaderLayout template
                            // plus the SizeRow templates for Header and Caption, which
                            // HeadingAreaMatch applies.
                            HeaderLayoutMatch();
                            HeaderSizeRowMatch();
                            CaptionSizeRowMatch();
                        }
                    }
                    if (Grid.ShowFooter)
                    {
                        FooterMatch();
                        //#328: Compilation error if FooterLayoutXsl is not defined and Grid does not have Column Footers
                        if (Grid.HasMultiColFooters)
                        {
                            // The Footer SizeRow template is written only when the footers span
                            // several columns, which is the case where FootingAreaMatch applies
                            // it.
                            this.FooterSizeRowMatch();
                            // When the header branch above has already written the Caption SizeRow
                            // template, it is not written again, so that template exists at most
                            // once.
                            if (!Grid.ShowHeader || !Grid.HasHeaderLayout)
                            {
                                this.CaptionSizeRowMatch();
                            }
                        }
                    }

                    // One Caption template serves both the header and the footer rows.
                    this.CaptionMatch();
                }

                // Hook for a tool row template; nothing is written here.
                this.ToolRowMatch();
            }

            // The Fields and Field templates are always written, since Columns applies templates
            // to Fields in every grid.
            this.FieldsMatch();

            this.FieldMatch();

            this.RecordMatchContent();

            Grid.BehaviorEvents.OnCreateCustomTemplates(this.o);

            this.DocumentEnd();
        }

        /// <summary>
        /// Matches the document root and forwards to xml/WebDataGrid, so the input XML must have an
        /// xml element whose child is WebDataGrid.
        /// </summary>
        protected virtual void RootMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "/");

            this.o.WriteStartElement("apply-templates", XMLNS);
            this.o.WriteAttributeString("select", "xml/WebDataGrid");
            this.o.WriteEndElement();

            this.o.WriteEndElement();
        }

        protected virtual void GridMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "WebDataGrid");

            // BeforeGrid emits its apply-templates inside the template but ahead of the outer div.
            this.BeforeGrid();

            // XmlTextWriter completes a start tag only when more content is written. This empty
            // raw write closes the pending xsl:template tag before htmlWriter, which bypasses o,
            // writes HTML into the same buffer.
            this.o.WriteRaw(string.Empty);

            this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "{@ID}");
            this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "{@class}");

            // Control styles are copied only when a style object exists and holds values, so an
            // untouched control adds no inline style.
            if (this.Control.ControlStyleCreated && !this.Control.ControlStyle.IsEmpty)
            {
                CssStyleCollection controlStyle = this.Control.ControlStyle.GetStyleAttributes(this.Control);

                foreach (string key in controlStyle.Keys)
                {
                    this.htmlWriter.AddStyleAttribute(key, controlStyle[key]);
                }
            }

			// UWG2145 Grid inherits CssStyle from surrounding divs in browsers except IE7
			// Need to overwrite style on grid outer div
			// IE, FF and opera work fine with this
			CssStyleCollection css = _grid.Attributes.CssStyle;

			foreach (string key in css.Keys)
			{
				this.htmlWriter.AddStyleAttribute(key, css[key]);
			}


            // The outer div always clips its overflow, whatever other styles were copied.
            this.htmlWriter.AddStyleAttribute("overflow", "hidden");

            //UWG3075
            if (Grid.WidthOfControl.IsEmpty)
            {
                if (!_innerTableWidth.IsEmpty)
                {
                    if (_innerTableWidth.Type == UnitType.Pixel || _innerTableWidth.Type == UnitType.Percentage)
                    {
                        this.htmlWriter.AddStyleAttribute("width", _innerTableWidth.ToString());
                    }
                    else
                    {
                        this.htmlWriter.AddStyleAttribute("width", "auto");
                    }
                }
                else
                {
                    this.htmlWriter.AddStyleAttribute("width", "auto");
                }
            }
            // Visibility
            if (Grid.IsSetVisibleOnClient)
            {
                // The grid starts hidden when it is made visible on the client.
                this.htmlWriter.AddStyleAttribute("visibility", "hidden");
            }

            //UWG3592
            if (this._designMode)
            {
                // In design mode a percentage height is replaced by a fixed 350px; otherwise an
                // empty height becomes "auto" in either mode.
                if (Grid.Height.Type == UnitType.Percentage)
                {
                    this.htmlWriter.AddStyleAttribute("height", "350px");
                }
                else if (Grid.HeightOfControl.IsEmpty)
                {
                    this.htmlWriter.AddStyleAttribute("height", "auto");
                }
            }
            else
            {

                if (Grid.HeightOfControl.IsEmpty)
                {
                    this.htmlWriter.AddStyleAttribute("height", "auto");
                }
            }

            // Standard attributes are added last, so they join the attributes queued above on the
            // same div tag.
            this.AddStandardAttributesToRender(this.htmlWriter);

            if (!Grid.Enabled)
            {
                this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            //Added Div to prevent checkbox columns from being too big
            //FB5565
            this.htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // These attributes wait in htmlWriter's queue until the table's RenderBeginTag below.
            this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Border, "0");

            // Outside design mode, a percentage height starts the outer table with display:none.
            if (_grid.HeightOfControl.Type.Equals(UnitType.Percentage) && !_designMode)
            {
                this.htmlWriter.AddStyleAttribute("display", "none");
            }

            // Behaviors can queue more attributes onto the outer table before it is opened.
            Grid.BehaviorEvents.OnBeforeOuterTableRender(this.htmlWriter);


            this.htmlWriter.AddStyleAttribute("table-layout", "fixed");

            string width = string.Empty;
            string height = string.Empty;

			//UWG2177. When the height is set but not the width width got set to 100%
            if ((!Grid.WidthOfControl.IsEmpty) || (!_innerTableWidth.IsEmpty && _innerTableWidth.Type == UnitType.Percentage))
            {
                width = "100%";
            }
            else if (_designMode)
            {
                width = "100%";
            }

            if (_designMode)
            {
                height = "100%";
            }

            if (width.Length > 0)
            {
                this.htmlWriter.AddStyleAttribute("width", width);
            }

            if (height.Length > 0)
            {
                this.htmlWriter.AddStyleAttribute("height", height);
            }

            if (Grid.IsSetVisibleOnClient)
            {
                // The outer table carries the "outerTbl.hdn" marker in place of a visibility style
                // when it is shown on the client.
                this.htmlWriter.AddAttribute(Grid.RunBot.XAttribute, Grid.RunBot.GetXAttributeValue(ClientAttributeMarker, "outerTbl.hdn"));
            }

            this.htmlWriter.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Table);

            // With a fixed height outside design mode, the outer table gets two columns. The first
            // takes the content and the second takes the scrollbar width, matching the vsb cell
            // that VerticalScrollbar adds to the same row.
            if (!this.Grid.HeightOfControl.IsEmpty && !_designMode)
            {
                string addContentWidth = Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "vsb", ClientAttributeSubMkr, "vScrWidth");
                // Render a <colgroup> with at least two <cols> in release mode
                this.o.WriteRaw(string.Format( "<colgroup><col style=\"width:100%;\"></col><col {0} style=\"width:{1};\" /></colgroup>", 
                    addContentWidth, this.Grid.GetScrollbarWidth().ToString()));
            }

            // BeforeContent may add a whole row above the content row, spanning both columns when
            // there is a scrollbar column.
            this.BeforeContent();

            this.htmlWriter.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);

            if (DesignMode)
            {
                this.htmlWriter.AddStyleAttribute("vertical-align", "top");
            }
            this.htmlWriter.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Td);


            // Inner content table, built with the same spacing, layout and size rules as the outer
            // table.
            this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            this.htmlWriter.AddAttribute(HtmlTextWriterAttribute.Border, "0");

            this.htmlWriter.AddStyleAttribute("table-layout", "fixed");

            if (width.Length > 0)
            {
                this.htmlWriter.AddStyleAttribute("width", width);
            }

            if (height.Length > 0)
            {
                this.htmlWriter.AddStyleAttribute("height", height);
            }


            // The contentTbl marker on this table is written through GetXAttributeValue, whereas
            // the raw tags below use GetXAttributeString.
            string tableAttr = Grid.RunBot.GetXAttributeValue(ClientAttributeMarker, "contentTbl");
            this.htmlWriter.AddAttribute(Grid.RunBot.XAttribute, tableAttr);
            this.htmlWriter.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Table);

            string theadAttr = Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "headingArea");

            // This tag must be rendered even if there is no Caption or 
            // empty header content, Header, or Footer. This tag must be rendered
            // otherwise the grid loses it's horizontal scrolling.
            this.o.WriteRaw(string.Format("<tbody {0}>", theadAttr));

            this.HeadingArea();

            this.o.WriteRaw("</tbody>");

            // The second tbody holds the single row whose cell contains the scrolling container.
            this.o.WriteRaw("<tbody><tr>");

            //UWG3071
            Unit height1 = GetComputedContainerHeight();
            string divStyle;

            if (_designMode)
            {
                divStyle = "width:100%;height:100%;";
            }
            else
            {

                //UWG2558
                divStyle = string.Format("overflow:hidden;{0}", height1.IsEmpty ? string.Empty : string.Format("height:{0};", height1.ToString()));

                // When the user agent is flagged IsIE6, the container div also gets width:100%,
                // but only when the grid has a width.
                if (RunBot.UserAgent.IsIE6)
                {
                    //UWG4130 - Adding this only if WidthOfControl is not empty
                    if (!Grid.WidthOfControl.IsEmpty)
                    {
                        divStyle += "width:100%;";
                    }
                }


            }

            // Relative layout positions the container relative, both here and in the header and
            // footer divs.
            if (this.Grid.EnableRelativeLayout)
            {
                divStyle += "position:relative;";
            }

            string divIdAttr = Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "container");

            // UWG3790: ItemFlowing not functioning if only width is set (not height)
            string tableWidthMarkup = string.Empty;
            // The data table uses fixed layout only when some width is known: the grid's own
            // width, or an inner width in pixels or percent.
            if (!Grid.WidthOfControl.IsEmpty || (!_innerTableWidth.IsEmpty && (_innerTableWidth.Type == UnitType.Pixel || _innerTableWidth.Type == UnitType.Percentage)))
            {
                tableWidthMarkup = "table-layout:fixed;";
            }

            this.o.WriteRaw(string.Format(
                "<td style=\"vertical-align:top;\"><div {0} style=\"{1}\">",
                    divIdAttr, divStyle));


            // In design mode an empty _tableWidth becomes width:100%; for example, with a fixed
            // layout and 600px the style is "table-layout:fixed;width:600px;".
            string tableStyle = tableWidthMarkup + (this._tableWidth.Length == 0 && this._designMode ? "width:100%;" : this._tableWidth);

            // hide the element here instead, so it's not hidden twice
            if (Grid.IsSetVisibleOnClient)
            {
                tableStyle += "visibility:hidden";
            }

            if (tableStyle.Length > 0)
            {
                tableStyle = string.Format(" style=\"{0}\"", tableStyle);
            }

            // Visibility
            string tableAtt;
            if (Grid.IsSetVisibleOnClient)
            {
                tableAtt = Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "dataTbl.hdn");
            }
            else
            {
                tableAtt = Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "dataTbl");
            }

            // Cell spacing is taken from the grid at build time. A user agent flagged IsIE7Compat
            // also gets frame and rules attributes.
            this.o.WriteRaw(string.Format("<table  cellspacing=\"{0}\" cellpadding=\"0\" border=\"0\"{1}{2} {3}>",
                Grid.CellSpacing, Grid.RunBot.UserAgent.IsIE7Compat ? " frame=\"box\" rules=\"all\"" : string.Empty, tableStyle, tableAtt));

            // Columns comes before Records, so any col elements precede the row tbody inside the
            // data table.
            this.Columns();

            this.Records();

            this.o.WriteRaw("</table>");
            // ContentTrail output sits inside the container div, after the data table.
            this.ContentTrail();

            this.o.WriteRaw("</div></td>");

            this.o.WriteRaw("</tr>");

            this.o.WriteRaw("</tbody>");
            // Third tbody for the footer, rendered by FootingArea in the same way as the heading.
            this.o.WriteRaw(string.Format("<tbody {0}>", Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "footingArea")));

            this.FootingArea();
            this.o.WriteRaw("</tbody>");

            // htmlWriter tracks only the tags it opened itself, so everything written raw in
            // between must balance on its own. These two calls close the content table and its
            // cell.
            this.htmlWriter.RenderEndTag(); // table
            this.htmlWriter.RenderEndTag(); // td

            // The vertical scrollbar cell goes in the same row, to the right of the content cell.
            this.VerticalScrollbar();

            this.htmlWriter.RenderEndTag(); // tr


            // The horizontal scrollbar is a row of its own under the content row, still inside the
            // outer table.
            this.HorizontalScrollbar();

            this.AfterContent();

            this.htmlWriter.RenderEndTag(); // table
            // Closes the outer table and then the outer div opened first, so AfterGrid output
            // follows the div.
            this.htmlWriter.RenderEndTag(); // body
            this.AfterGrid();

            // closes div of outer table
            this.o.WriteEndElement();
        }


        /// <summary>
        /// Shrinks a pixel height by ten percent for each visible header or footer. For example,
        /// 200px with only the header shown gives (int)(200 * 0.9) = 180px. Percentage and empty
        /// heights return Unit.Empty, and callers then leave the height unset.
        /// </summary>
        protected Unit GetComputedContainerHeight()
        {
            double factor;

            Unit outerTableHeight = Grid.HeightOfControl;
            if (!outerTableHeight.IsEmpty)
            {
                factor = 1;
                // if any header rows in outer table, subtract 10% from height
                if (Grid.ShowHeader)
                {
                    factor -= 0.1;
                }
                // if any footer rows in outer table, subtract 10% from height
                if (Grid.ShowFooter)
                {
                    factor -= 0.1;
                }

                if (Grid.HeightOfControl.Type == UnitType.Pixel)
                {
                    return Unit.Pixel((int)(Grid.HeightOfControl.Value * factor));
                }
            }

            return Unit.Empty;
        }


        /// <summary>
        /// Applies templates to the Fields element; the Fields and Field templates decide what
        /// column markup results.
        /// </summary>
        protected virtual void Columns()
        {
            this.o.WriteStartElement("apply-templates", XMLNS);
            this.o.WriteAttributeString("select", "Fields");
            this.o.WriteEndElement();
        }

        /// <summary>
        /// The template has no body, so applying it to Fields writes nothing, and the Field
        /// template is reached only when an override walks into the Field children.
        /// </summary>
        protected virtual void FieldsMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Fields");
            this.o.WriteEndElement();
        }

        /// <summary>
        /// Writes one empty col element for each Field it is applied to.
        /// </summary>
        protected virtual void FieldMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Field");

            this.o.WriteRaw("<col />");

            this.o.WriteEndElement();
        }

        /// <summary>
        /// The HeadingArea template exists only when HasHeaderXml is true, which is why the call is
        /// guarded by the same test.
        /// </summary>
        protected virtual void HeadingArea()
        {
            if (this.Grid.HasHeaderXml)
            {
                this.o.WriteStartElement("apply-templates", XMLNS);
                this.o.WriteAttributeString("select", "HeadingArea");
                this.o.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the HeadingArea template. FieldCaptionsStart opens a row, cell, div and table;
        /// the header rows follow; FieldCaptionsEnd closes them and adds the scrollbar intersection
        /// cell.
        /// </summary>
        protected virtual void HeadingAreaMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "HeadingArea");

            this.FieldCaptionsStart("header");

            Grid.BehaviorEvents.OnBeforeHeaderXslRender(o);

            if (Grid.ShowHeader)
            {
                if (Grid.HasHeaderLayout)
                {
                    // With a header layout, the size row comes first unless a behavior writes its
                    // own. HeaderLayout then applies the Header rows; without a layout, the Header
                    // rows are applied directly.
                    if (!Grid.BehaviorEvents.OnHeaderSizeRowXslRendering(o))
                    {
                        this.o.WriteStartElement("apply-templates", XMLNS);
                        this.o.WriteAttributeString("select", "Header");
                        this.o.WriteAttributeString("mode", "SizeRow");
                        this.o.WriteEndElement();
                    }
                    this.o.WriteStartElement("apply-templates", XMLNS);
                    this.o.WriteAttributeString("select", "HeaderLayout");
                    this.o.WriteEndElement();

                }
                else
                {
                    this.o.WriteStartElement("apply-templates", XMLNS);
                    this.o.WriteAttributeString("select", "Header");
                    this.o.WriteEndElement();
                }
            }

            Grid.BehaviorEvents.OnAfterHeaderXslRender(o);

            FieldCaptionsEnd(true);

            o.WriteEndElement();
        }

        protected virtual void HeaderLayoutMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "HeaderLayout");

            // Header rows are applied unless a behavior reports that it wrote its own header XSL.
            if (!Grid.BehaviorEvents.OnHeaderXslRendering(o, false))
            {
                this.o.WriteStartElement("apply-templates", XMLNS);
                this.o.WriteAttributeString("select", "Header");
                this.o.WriteEndElement();
            }


            this.o.WriteEndElement();
        }

        /// <summary>
        /// SizeRow mode of the Header template: it writes a 1px row of Caption cells. The location
        /// and isSizeRow variables are visible to any XSL that behavior events write inside this
        /// template body.
        /// </summary>
        protected virtual void HeaderSizeRowMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Header");
            this.o.WriteAttributeString("mode", "SizeRow");

            this.o.WriteStartElement("variable", XMLNS);
            this.o.WriteAttributeString("name", "location");
            this.o.WriteAttributeString("select", "'top'");
            this.o.WriteEndElement();

            this.o.WriteStartElement("variable", XMLNS);
            this.o.WriteAttributeString("name", "isSizeRow");
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "'true'");
            this.o.WriteEndElement();
            this.o.WriteEndElement();


            Grid.BehaviorEvents.OnBeforeHeaderRowXslRender(o);
            this.FieldCaptionsSizeRow("headerContent",
                                        new FireEventMethod(FireBeforeHeaderCaptionsRenderEvent),
                                        new FireEventMethod(FireAfterHeaderCaptionsRenderEvent));

            this.o.WriteEndElement();
        }

        /// <summary>
        /// SizeRow mode of the Footer template, built like the header one but with location set to
        /// 'bottom' and isSizeRow to 'false'.
        /// </summary>
        protected virtual void FooterSizeRowMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Footer");
            this.o.WriteAttributeString("mode", "SizeRow");
            this.o.WriteStartElement("variable", XMLNS);
            this.o.WriteAttributeString("name", "location");
            this.o.WriteAttributeString("select", "'bottom'");
            this.o.WriteEndElement();

            this.o.WriteStartElement("variable", XMLNS);
            this.o.WriteAttributeString("name", "isSizeRow");
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "'false'");
            this.o.WriteEndElement();
            this.o.WriteEndElement();

            FieldCaptionsSizeRow("footerContent",
                                        new FireEventMethod(FireBeforeFooterCaptionsRenderEvent),
                                        new FireEventMethod(FireAfterFooterCaptionsRenderEvent));
            this.o.WriteEndElement();
        }

        /// <summary>
        /// Writes a 1px row and applies the Caption template in SizeRow mode, with the delegates
        /// letting header or footer behaviors add cells before and after. The clientId argument
        /// does not affect the markup.
        /// </summary>
        internal virtual void FieldCaptionsSizeRow(string clientId, FireEventMethod beforeCaptionEvent, FireEventMethod afterCaptionEvent)
        {
            this.o.WriteRaw(string.Format(
                "<tr {0} style=\"height: 1px;\">", Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "sizeHeaderRow")));

            beforeCaptionEvent();

            this.o.WriteStartElement("apply-templates", XMLNS);
            this.o.WriteAttributeString("select", "Caption");
            this.o.WriteAttributeString("mode", "SizeRow");
            this.o.WriteEndElement();

            afterCaptionEvent();

            this.o.WriteRaw("</tr>");
        }

        protected virtual void CaptionSizeRowMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Caption");
            this.o.WriteAttributeString("mode", "SizeRow");


            CaptionSizeCellXsl();
            this.o.WriteEndElement();
        }

        /// <summary>
        /// Writes one 1px header cell carrying the caption's address, index, key and header flag.
        /// The border style is "none" for user agents flagged IsIE6 or IsIE7 and "hidden"
        /// otherwise, with the caption's own style appended last.
        /// </summary>
        internal void CaptionSizeCellXsl()
        {
            this.o.WriteRaw(string.Format("<th {0}" +
                " class=\"{1}\"" +
                " style=\"height: 1px; border-style: {2}; padding-bottom: 0px; padding-top: 0px; border-top: 0px; border-bottom: 0px; margin-bottom: 0px; margin-top: 0px; {3}\" >",
                Grid.RunBot.GetXAttributeString(ClientAttributeAddress, "{@adr}", ClientAttributeIndex, "{@index}", ClientAttributeKey,
                "{@key}", "hdr", "{@IsHeader}"), "{@class}",
                (RunBot.UserAgent.IsIE6 || RunBot.UserAgent.IsIE7) ? "none" : "hidden", "{@style}"));

            // Special work around for internet explorer to render blank space as actual height, not
            // as 0, which IE normally does with blank space inside of table elements.
            if (Grid.RunBot.UserAgent.IsIE)
            {
                this.o.WriteStartElement(XslComment);
                this.o.WriteEndElement();
            }

            this.o.WriteRaw(string.Format("</th>"));
        }


        /// <summary>
        /// Regular Header template: it sets location to 'top' and isSizeRow to 'false', then writes
        /// the caption row through FieldCaptions with the header events.
        /// </summary>
        protected virtual void HeaderMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Header");

            this.o.WriteStartElement("variable", XMLNS);
            this.o.WriteAttributeString("name", "location");
            this.o.WriteAttributeString("select", "'top'");
            this.o.WriteEndElement();

            this.o.WriteStartElement("variable", XMLNS);
            this.o.WriteAttributeString("name", "isSizeRow");
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "'false'");
            this.o.WriteEndElement();
            this.o.WriteEndElement();


            Grid.BehaviorEvents.OnBeforeHeaderRowXslRender(o);

            this.FieldCaptions("headerContent",
                                    new FireEventMethod(FireBeforeHeaderCaptionsRenderEvent),
                                    new FireEventMethod(FireAfterHeaderCaptionsRenderEvent));

            this.o.WriteEndElement();
        }

        /// <summary>
        /// Applies the FootingArea template only when footer XML exists, matching the condition in
        /// Frame that writes that template.
        /// </summary>
        protected virtual void FootingArea()
        {
            if (this.Grid.HasFooterXml)
            {
                this.o.WriteStartElement("apply-templates", XMLNS);
                this.o.WriteAttributeString("select", "FootingArea");
                this.o.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the FootingArea template, wrapped like the heading by FieldCaptionsStart and
        /// FieldCaptionsEnd. The default footer rows are added only when OnBeforeFooterXslRender
        /// returns false and footers are shown.
        /// </summary>
        protected virtual void FootingAreaMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "FootingArea");

            this.FieldCaptionsStart("footer");

            bool skipFootingXsl = !Grid.BehaviorEvents.OnBeforeFooterXslRender(o);

            if (this.Grid.ShowFooter)
            {
                if (skipFootingXsl)
                {
                    //Instead of calling HasMultiColFooters, call OnBeforeRenderingFooterSizeRow and prevent FooterSizeRow from rendering.
                    if (this.Grid.HasMultiColFooters && !Grid.BehaviorEvents.OnBeforeRenderingFooterSizeRow())
                    {
                        //#315: Despite wrapping inside OnFooterLayoutXslRendering check, SizeRow is rendering
                        //after grid is loaded.
                        this.o.WriteStartElement("apply-templates", XMLNS);
                        this.o.WriteAttributeString("select", "Footer");
                        this.o.WriteAttributeString("mode", "SizeRow");
                        this.o.WriteEndElement();
                    }

                    //#328: Compilation error if FooterLayoutXsl is not defined and Grid does not have Column Footers
                    if (!this.Grid.HasMultiColFooters || !Grid.BehaviorEvents.OnFooterXslRender(o))
                    {
                        // Footer rows are applied when the footers do not span several columns, or
                        // when no behavior wrote them through OnFooterXslRender.
                        this.o.WriteStartElement("apply-templates", XMLNS);
                        this.o.WriteAttributeString("select", "Footer");
                        this.o.WriteEndElement();
                    }
                }
            }

            Grid.BehaviorEvents.OnAfterFooterXslRender(o);

            // Passing false makes FieldCaptionsEnd build the bottom intersection, with behavior
            // cells placed before the grid's own cell.
            this.FieldCaptionsEnd(false);
            this.o.WriteEndElement();
        }

        protected virtual void FooterMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Footer");

            this.o.WriteStartElement("variable", XMLNS);
            this.o.WriteAttributeString("name", "location");
            this.o.WriteAttributeString("select", "'bottom'");
            this.o.WriteEndElement();

            this.o.WriteStartElement("variable", XMLNS);
            this.o.WriteAttributeString("name", "isSizeRow");
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "'false'");
            this.o.WriteEndElement();
            this.o.WriteEndElement();

            FieldCaptions("footerContent",
                                    new FireEventMethod(FireBeforeFooterCaptionsRenderEvent),
                                    new FireEventMethod(FireAfterFooterCaptionsRenderEvent));
            this.o.WriteEndElement();
        }

        /// <summary>
        /// Opens a row, cell, clipping div and fixed-layout table for a header or footer area, all
        /// closed by FieldCaptionsEnd. The clientId selects the markers, for example "header" gives
        /// "headerContent", or "headerContent.hdn" when the grid is shown on the client.
        /// </summary>
        protected virtual void FieldCaptionsStart(string clientId)
        {
            this.o.WriteRaw(string.Format("<tr {0} class=\"{1}\">", Grid.RunBot.GetXAttributeString(ClientAttributeMarker, clientId), "{@class}"));
            string divstyle = "overflow:hidden;";

            if (Grid.EnableRelativeLayout)
            {
                divstyle += "position:relative;";
            }

            if (Grid.RunBot.UserAgent.IsIE6)
            {
                divstyle += "width:100%;";
            }

            this.o.WriteRaw(string.Format(
                "<td><div style=\"{0}\">", divstyle));

            string tableStyle = "table-layout:fixed;" + this._tableWidth;

            string tableAttr;

            // hide the element here instead, so it's not hidden twice
            if (Grid.IsSetVisibleOnClient)
            {
                tableStyle += "visibility:hidden";
                tableAttr = Grid.RunBot.GetXAttributeString(ClientAttributeMarker, clientId + "Content.hdn");
            }
            else
            {
                tableAttr = Grid.RunBot.GetXAttributeString(ClientAttributeMarker, clientId + "Content");
            }

            this.o.WriteRaw(string.Format("<table {0} cellpadding=\"0\" border=\"0\"{1} style=\"{2}\">", tableAttr, Grid.RunBot.UserAgent.IsIE7Compat ? " frame=\"box\" rules=\"all\"" : string.Empty, tableStyle));

            // This xsl:attribute must follow the raw table tag directly. XSLT only accepts an
            // attribute before any child content, so it sets cellspacing from the parent grid
            // element's cellSpacing.
            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "cellspacing");
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "../@cellSpacing");
            this.o.WriteEndElement();
            this.o.WriteEndElement();
        }

        /// <summary>
        /// Closes the table, div and cell opened by FieldCaptionsStart and builds the scrollbar
        /// intersection cell. For the top edge with a header shown and no intersecting behaviors,
        /// it yields a one-row table whose cell has both the header-intersection class and the
        /// general intersection class.
        /// </summary>
        protected virtual void FieldCaptionsEnd(bool top)
        {
            this.o.WriteRaw(string.Format("</table></div></td>"));

            string topIntersectionHtml = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"" +
                                        " style=\"width:100%;height:100%\">";


            string resultHtml = "";
            if (((this.Grid.ShowHeader && top) || (this.Grid.ShowFooter && !top)))
            {
                resultHtml += string.Format("<tr><td class=\"{0}\">&nbsp;</td></tr>",
                _grid.RunBot.StyleBot.GetStyleClassString(top ? (int)WebDataGridRoles.HeaderScrollbarIntersection : (int)WebDataGridRoles.FooterScrollbarIntersection) + " " +
                _grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.ScrollbarIntersection));
            }

            if (top)
            {
                // On top the grid's own row comes first and behavior rows follow; at the bottom
                // the behavior rows come first, so the grid's cell stays closest to the content.
                resultHtml += GetVSIntersectionsHTML(_grid.BehaviorsInternal, top);
            }
            else
            {
                resultHtml = GetVSIntersectionsHTML(_grid.BehaviorsInternal, top) + resultHtml;
            }


            if (resultHtml.Length > 0)
            {
                topIntersectionHtml += resultHtml + "</table>";
            }
            else
            {
                // With no rows at all the cell still renders, empty, so the column count matches
                // the colgroup.
                topIntersectionHtml = "";
            }

            // The intersection cell is added only with a fixed height outside design mode, the
            // same condition that creates the scrollbar column.
            if (!Grid.HeightOfControl.IsEmpty && !_designMode)
            {
                o.WriteRaw(string.Format("<td {0} style=\"margin:0px;padding:0px;display:none;vertical-align:top;\">{1}</td>",
                    RunBot.GetXAttributeString(ClientAttributeMarker, "vsb"), topIntersectionHtml));
            }

            o.WriteRaw(string.Format("</tr>"));
        }

        /// <summary>
        /// Collects intersection rows from each behavior that implements IScrollbarIntersection,
        /// falling back to a single nbsp cell with the behavior's CSS class when it supplies no
        /// HTML. It recurses into the child behaviors of enabled containers, so nested behaviors
        /// contribute in collection order.
        /// </summary>
        protected string GetVSIntersectionsHTML(GridBehaviorCollection behaviors, bool top)
        {
            var html = new StringBuilder();

            foreach (GridBehavior b in behaviors)
            {
                var vsi = b as IScrollbarIntersection;
                if (vsi != null)
                {
                    if (top && vsi.HasTopScrollbarIntersection)
                    {
                        var tohtml = vsi.TopIntersectionHTML;
                        tohtml = string.IsNullOrEmpty(tohtml) ? string.Format("<tr><td class=\"{0}\">&nbsp;</td></tr>", vsi.TopScrollbarIntersectionCss) : tohtml;
                        html.Append(tohtml);
                    }
                    else if (!top && vsi.HasBottomScrollbarIntersection)
                    {
                        var tohtml = vsi.TopIntersectionHTML;
                        tohtml = string.IsNullOrEmpty(tohtml) ? string.Format("<tr><td class=\"{0}\">&nbsp;</td></tr>", vsi.BottomScrollbarIntersectionCss) : tohtml;
                        html.Append(tohtml);
                    }
                }

                var fr = b as IGridBehaviorContainer;
                if (b.Enabled && fr != null)
                {
                    html.Append(GetVSIntersectionsHTML(fr.Behaviors, top));
                }
            }
            return html.ToString();
        }

        /// <summary>
        /// Writes one caption row and applies the Caption template unless a behavior writes
        /// captions itself. With a header layout the row also carries the row level from the XML.
        /// </summary>
        internal virtual void FieldCaptions(string clientId, FireEventMethod beforeCaptionEvent, FireEventMethod afterCaptionEvent)
        {
            List<string> captionAttributes = new List<string>(new string[] { ClientAttributeMarker, "columnHeaderRow" });
            if (Grid.HasHeaderLayout)
            {
                captionAttributes.AddRange(new string[] { "rlvl", "{@rowLevel}" });
            }

            this.o.WriteRaw(string.Format(
                "<tr {0} >", Grid.RunBot.GetXAttributeString(captionAttributes.ToArray())));

            beforeCaptionEvent();

            // Delegate equality compares target and method, so the third argument is true exactly
            // when the header events were passed in, even though each call creates a new delegate.
            if (!Grid.BehaviorEvents.OnCaptionXslRendering(o, false, beforeCaptionEvent == (FireEventMethod)FireBeforeHeaderCaptionsRenderEvent))
            {
                this.o.WriteStartElement("apply-templates", XMLNS);
                this.o.WriteAttributeString("select", "Caption");
                this.o.WriteEndElement();
            }

            afterCaptionEvent();

            this.o.WriteRaw(string.Format("</tr>"));
        }

        /// <summary>
        /// Writes the Caption template, which turns one Caption element into a th cell. Span
        /// attributes are copied only when present, and pre-text, caption text and post-text are
        /// output with escaping disabled, so they must already hold valid HTML.
        /// </summary>
        protected virtual void CaptionMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Caption");


            List<string> captionAttributes = new List<string>(new string[] { ClientAttributeAddress, "{@adr}", ClientAttributeIndex,
                "{@index}", ClientAttributeKey, "{@key}", "hdr", "{@IsHeader}", "skp", "{@skipCaption}" });
            if (Grid.HasHeaderLayout)
            {
                // A header layout adds the region, visible index and group field of each caption
                // to its client attributes.
                captionAttributes.AddRange(new string[] { "rgn", "{@region}", "colVsblIdx", "{@colVsblIdx}", "grpFld", "{@grpFld}" });
            }

            this.o.WriteRaw(string.Format("<th {0}" +
    " class=\"{1}\"" +
    " style=\"{2}\"" +
    " title=\"{3}\" >",
    Grid.RunBot.GetXAttributeString(captionAttributes.ToArray())
    , "{@class}", "{@style}", "{@title}"));

            #region New Colspan Xsl

            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@colSpan");

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "colSpan");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@colSpan");
            this.o.WriteEndElement();

            this.o.WriteEndElement();
            this.o.WriteEndElement();

            #endregion Colspan

            #region RowSpan

            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@rowSpan");

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "rowSpan");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@rowSpan");
            this.o.WriteEndElement();

            this.o.WriteEndElement();
            this.o.WriteEndElement();

            # endregion RowSpan

            // Give the caption style display:none if it has been marked to have its
            // placeholder removed from the template table.
            this.o.WriteStartElement("if", XMLNS);
            // A later xsl:attribute with the same name replaces the style written raw on the th.
            // For example, @style "width:50px;" becomes "width:50px;display:none;" when
            // skipCaption is '2'.
            this.o.WriteAttributeString("test", "@skipCaption = '2' ");

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "style");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "concat(@style, 'display:none;')");
            this.o.WriteEndElement();

            this.o.WriteEndElement();
            this.o.WriteEndElement();

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("disable-output-escaping", "yes");
            this.o.WriteAttributeString("select", "@preText");
            this.o.WriteEndElement();

            this.o.WriteStartElement("if", XMLNS);
            // A caption with a check URL also gets an image whose client attribute, source, alt
            // text and title come from the caption's check attributes.
            this.o.WriteAttributeString("test", "@checkUrl");

            this.o.WriteStartElement("img");

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", Grid.RunBot.XAttribute);

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkId");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "src");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkUrl");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "alt");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkAlt");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "title");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkAlt");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteEndElement();
            this.o.WriteEndElement();

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("disable-output-escaping", "yes");
            this.o.WriteAttributeString("select", ".");
            this.o.WriteEndElement();

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("disable-output-escaping", "yes");
            this.o.WriteAttributeString("select", "@postText");
            this.o.WriteEndElement();

            // Behaviors can add XSL after the post-text, while still inside the th cell.
            Grid.BehaviorEvents.OnCaptionPostTextRendered(o);

            this.o.WriteRaw("</th>");
            this.o.WriteEndElement();
        }

        /// <summary>
        /// Hook for the tool row template; nothing is written here.
        /// </summary>
        protected virtual void ToolRowMatch()
        {
        }
        #region vertical scrollbar

        /// <summary>
        /// With a fixed height outside design mode, writes a hidden cell that holds a scroll-only
        /// div as tall as the container height. A behavior can replace the div, but the cell itself
        /// is always written.
        /// </summary>
        protected virtual void VerticalScrollbar()
        {
            Unit height = Grid.HeightOfControl;
            if (!height.IsEmpty && !_designMode)
            {
                // Vertical scrollbar should never expand
                this.o.WriteRaw(string.Format(
                    "<td {0} style=\"display:none;vertical-align:top;\">"
                    , RunBot.GetXAttributeString(ClientAttributeMarker, "vsb")));

                bool skipVsXsl = Grid.BehaviorEvents.OnVerticalScrollbarRendering(this.htmlWriter);

                if (!skipVsXsl)
                {
                    this.o.WriteRaw(string.Format(
                        "<div {0} style=\"overflow-x:hidden;overflow-y:scroll;height:{1};\"><div style=\"width:1px;\"></div></div>"
                        , Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "vScrBar")
                        , (RunBot.DesignMode ? "" : GetComputedContainerHeight().ToString())));
                }
                this.o.WriteRaw("</td>");
            }
        }

        #endregion

        #region horizontal scrollbars

        /// <summary>
        /// Outside design mode, writes a hidden row for the horizontal scrollbar, with an extra
        /// intersection cell when there is a scrollbar column. In design mode, a behavior can write
        /// its own row; otherwise a grid with a width gets a scrollable preview row sized by
        /// _tableWidth.
        /// </summary>
        protected virtual void HorizontalScrollbar()
        {
            if (!_designMode)
            {
                this.o.WriteRaw(string.Format(
                    "<tr {0} style=\"height:{1};display:none;\"><td>"
                    , Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "hScrHeight")
                    , Grid.GetScrollbarWidth().ToString()));

                bool skipHsXsl = Grid.BehaviorEvents.OnHorizontalScrollbarRendering(this.htmlWriter);

                if (!skipHsXsl)
                {
                    this.o.WriteRaw(string.Format(
                        "<div {0} style=\"overflow-x:scroll;overflow-y:hidden;width:100%;height:{1};\"><div style=\"height:1px;\"></div></div>",
                        Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "hScrBar"), Grid.GetScrollbarWidth().ToString()));
                }
                
                this.o.WriteRaw(string.Format("</td>{0}</tr>",

                        (!Grid.HeightOfControl.IsEmpty && !_designMode ? string.Format(
                            "<td {0} class=\"{1}\" style=\"margin:0px;padding:0px;display:none;\"></td>",
                            RunBot.GetXAttributeString(ClientAttributeMarker, "vsb"),
                            Grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.ScrollbarIntersection)) : string.Empty)));

                return;
            }

            if (!Grid.BehaviorEvents.OnDesignTimeHorizontalScrollbarRendering(this.o))
            {
                if (!Grid.Width.IsEmpty)
                {
                    this.o.WriteRaw(string.Format("<tr><td><div style=\"overflow:auto;width:100%;height:100%;\">" +
                        "<table style=\"{0}\"><tr style=\"height:6px;\"><td></td></tr></table></div></td></tr>", this._tableWidth));
                }
            }
        }

        #endregion

        /// <summary>
        /// For an empty grid with an empty-rows template, the template is rendered to a string
        /// once, while the stylesheet is built, and inlined as literal output. Otherwise the rows
        /// come from the Records template during the transform.
        /// </summary>
        protected virtual void Records()
        {
            if (Grid.HasEmptyRowsTemplate && Grid.Records.Count == 0)
            {
                StringBuilder sb = null;
                StringWriter sw = null;
                HtmlTextWriter tw = null;

                sb = new StringBuilder(2048);
                sw = new StringWriter(sb);
                tw = new HtmlTextWriter(sw);

                Grid.EmptyRowsTemplateContainer.RenderControl(tw);
                tw.Flush();

                this.o.WriteRaw(string.Format("<tr><td><table style=\"width:100%;height:100%; \"><tr><td>{0}</td></tr></table></td></tr>", sb.ToString()));

                return;
            }

            this.o.WriteStartElement("apply-templates", XMLNS);
            this.o.WriteAttributeString("select", "Records");
            this.o.WriteEndElement();
        }

        /// <summary>
        /// Writes the templates for records, rows, items and cells, plus the ContentTrail literal
        /// template when its event is handled, so both stylesheet builders share them.
        /// </summary>
        protected virtual void RecordMatchContent()
        {
            this.RecordsMatch();
            this.RecordMatch();
            this.ItemsMatch();
            this.ItemMatch();
            if (Grid.BehaviorEvents.ContentTrailRenderHandled)
            {
                this.LiteralNodeMatch();
            }
        }

        protected virtual void RecordsMatch()
        {
            // A behavior that returns true supplies its own Records template, and the default
            // tbody wrapper is not written.
            if (!Grid.BehaviorEvents.OnRecordsXslRendering(o))
            {
                this.o.WriteStartElement("template", XMLNS);
                this.o.WriteAttributeString("match", "Records");

                this.o.WriteRaw(string.Format("<tbody {0} class=\"{1}\">", Grid.RunBot.GetXAttributeString(ClientAttributeMarker, "rows",
                    ClientAttributeNoWalk, "1"), "{@class}"));

                this.ApplyTemplateRecord();

                this.o.WriteRaw("</tbody>");

                this.o.WriteEndElement();
            }
        }

        protected virtual void ApplyTemplateRecord()
        {
            this.o.WriteStartElement("apply-templates", XMLNS);
            this.o.WriteAttributeString("select", "Record");
            this.o.WriteEndElement();
        }

        /// <summary>
        /// Builds the row's client attributes from the record's address and tag values in the XML.
        /// </summary>
        protected virtual string CreateRowId()
        {
            return Grid.RunBot.GetXAttributeString(ClientAttributeAddress, "{@adr}", "tag", "{@tag}");
        }

        /// <summary>
        /// Writes the Record template: one tr per record with optional class and style copied from
        /// the XML, then the item cells. Behavior events may wrap or replace parts of it, and the
        /// class attribute must follow the raw tr tag before any cell content.
        /// </summary>
        protected virtual void RecordMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Record");

            Grid.BehaviorEvents.OnBeforeRecordXslRender(o);

            string id = this.CreateRowId();
            this.o.WriteRaw(string.Format("<tr {0} >", id));

            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@class");

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "class");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@class");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteEndElement();

            //UWG4357 - If the behavior is handling the event, the below if block
            //should not be rendered.
            if (!Grid.BehaviorEvents.OnRecordXslStyleAttributeRendering(o))
            {
                this.o.WriteStartElement("if", XMLNS);
                this.o.WriteAttributeString("test", "@style");

                this.o.WriteStartElement("attribute", XMLNS);
                this.o.WriteAttributeString("name", "style");

                this.o.WriteStartElement("value-of", XMLNS);
                this.o.WriteAttributeString("select", "@style");
                this.o.WriteEndElement();

                this.o.WriteEndElement();

                this.o.WriteEndElement();
            }
            
            // Behaviors can write XSL before, instead of or after the default Items
            // apply-templates.
            Grid.BehaviorEvents.OnBeforeRecordItemsXslRender(o, string.Empty, string.Empty);

            if (!Grid.BehaviorEvents.OnRecordItemsXslRendering(o))
            {
                this.o.WriteStartElement("apply-templates", XMLNS);
                this.o.WriteAttributeString("select", "Items");
                this.o.WriteEndElement();
            }

            Grid.BehaviorEvents.OnAfterRecordItemsXslRender(o);
            this.o.WriteRaw("</tr>");

            Grid.BehaviorEvents.OnAfterRecordXslRender(o);

            // Apart from ContainerGrid, each row is followed by an HTML comment holding the
            // record's dataKey.
            if (!(this.Grid is ContainerGrid))
            {
                this.o.WriteStartElement(XslComment);

                this.o.WriteStartElement("value-of", XMLNS);
                this.o.WriteAttributeString("select", "@dataKey");
                this.o.WriteEndElement();

                this.o.WriteEndElement();
            }

            this.o.WriteEndElement();
        }

        protected virtual void ItemsMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Items");

            this.o.WriteStartElement("apply-templates", XMLNS);
            this.o.WriteAttributeString("select", "Item");
            this.o.WriteEndElement();

            this.o.WriteEndElement();
        }

        protected virtual void ItemMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "Item");

            //30573- Style mapping on td tag, instead on div (ei7)
            this.o.WriteRaw("<td>");

            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@class");

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "class");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@class");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@style");

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "style");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@style");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteEndElement();

            // The @id and @row are handled here rather than on Record. In this way both header and footer
            // based on template (and multi cell footers/headers) can have id and row attribute to be used by xslt
            // for "Selecting rows on multi cell footer/header based on Id/row" scenario
            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@id");
            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", Grid.RunBot.XAttribute);
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@id");
            this.o.WriteEndElement();
            this.o.WriteEndElement();
            this.o.WriteEndElement();

            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@" + Grid.RunBot.XAttribute);
            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", Grid.RunBot.XAttribute);
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@" + Grid.RunBot.XAttribute);
            this.o.WriteEndElement();
            this.o.WriteEndElement();
            this.o.WriteEndElement();

            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@title");
            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "title");
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@title");
            this.o.WriteEndElement();
            this.o.WriteEndElement();
            this.o.WriteEndElement();

            this.o.WriteStartElement("choose", XMLNS);

            this.o.WriteStartElement("when", XMLNS);
            this.o.WriteAttributeString("test", "@checkUrl");

            this.o.WriteStartElement("img");

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", Grid.RunBot.XAttribute);

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkId");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "src");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkUrl");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "alt");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkAlt");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("attribute", XMLNS);
            this.o.WriteAttributeString("name", "title");

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkAlt");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", "@checkText");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteStartElement("otherwise", XMLNS);

            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", ".");
            this.o.WriteAttributeString("disable-output-escaping", "yes");
            this.o.WriteEndElement();

            this.o.WriteEndElement();

            this.o.WriteEndElement();
            this.o.WriteRaw("</td>");

            this.o.WriteEndElement();
        }
        /// <summary>
        /// Lets FieldCaptions and FieldCaptionsSizeRow raise either the header events or the footer
        /// events without knowing which row they are building.
        /// </summary>
        internal delegate void FireEventMethod();

        internal void FireBeforeHeaderCaptionsRenderEvent()
        {
            Grid.BehaviorEvents.OnBeforeHeaderCaptionsXslRender(this.o);
        }

        internal void FireAfterHeaderCaptionsRenderEvent()
        {
            Grid.BehaviorEvents.OnAfterHeaderCaptionsXslRender(this.o);
        }

        internal void FireBeforeFooterCaptionsRenderEvent()
        {
            Grid.BehaviorEvents.OnBeforeFooterCaptionsXslRender(this.o);
        }

        internal void FireAfterFooterCaptionsRenderEvent()
        {
            Grid.BehaviorEvents.OnAfterFooterCaptionsXslRender(this.o);
        }

        /// <summary>
        /// Adds a row above the content when either before-content event is handled, running both
        /// handlers in order inside one cell. The cell spans two columns when the scrollbar column
        /// exists.
        /// </summary>
        protected virtual void BeforeContent()
        {
            if (Grid.BehaviorEvents.BeforeContentRenderHandled ||
                Grid.BehaviorEvents.ImmediatelyBeforeContentRenderHandled)
            {
                this.o.WriteRaw(string.Format("<tr {0}=\"{1}\">", Grid.RunBot.XAttribute,
                        Grid.RunBot.GetXAttributeValue(ClientAttributeMarker, "beforeContent")));

                this.o.WriteRaw(string.Format("<td {0}style=\"vertical-align:top;\">",
                    (!Grid.HeightOfControl.IsEmpty && !_designMode) ?
                        "colspan=\"2\" " : string.Empty));

                if (Grid.BehaviorEvents.BeforeContentRenderHandled)
                {
                    Grid.BehaviorEvents.OnBeforeContentRender(htmlWriter, this.o);
                }

                if (Grid.BehaviorEvents.ImmediatelyBeforeContentRenderHandled)
                {
                    Grid.BehaviorEvents.OnImmediatelyBeforeContentRender(htmlWriter, this.o);
                }

                this.o.WriteRaw("</td></tr>");
            }
        }

        /// <summary>
        /// Adds a row below the content for after-content behaviors, aligned to the bottom, and
        /// sets height:1% in design mode.
        /// </summary>
        protected virtual void AfterContent()
        {
            if (Grid.BehaviorEvents.AfterContentRenderHandled)
            {
                this.o.WriteRaw(string.Format("<tr {0}=\"{1}\">", Grid.RunBot.XAttribute,
                        Grid.RunBot.GetXAttributeValue(ClientAttributeMarker, "afterContent")));

                this.o.WriteRaw(string.Format("<td {0}style=\"vertical-align:bottom;{1}\">",
                    (!Grid.HeightOfControl.IsEmpty && !_designMode) ?
                        "colspan=\"2\" " : string.Empty,
                    (_designMode ? "height:1%;" : string.Empty)));

                Grid.BehaviorEvents.OnAfterContentRender(htmlWriter, this.o);

                this.o.WriteRaw("</td></tr>");
            }
        }

        /// <summary>
        /// Applies LiteralNode templates in BeforeGrid mode, but only when the BeforeGrid render
        /// event is handled, so the output lands ahead of the outer div.
        /// </summary>
        protected virtual void BeforeGrid()
        {
            if (Grid.BehaviorEvents.BeforeGridRenderHandled)
            {
                this.o.WriteStartElement("apply-templates", XMLNS);
                this.o.WriteAttributeString("select", "LiteralNode");
                this.o.WriteAttributeString("mode", "BeforeGrid");
                this.o.WriteEndElement();
            }
        }
        /// <summary>
        /// The mode restricts the template to BeforeGrid calls, and the test restricts it to
        /// literal nodes of that type, so nodes meant for other positions output nothing here.
        /// </summary>
        protected virtual void BeforeGridLiteralNodeMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "LiteralNode");
            this.o.WriteAttributeString("mode", "BeforeGrid");
            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@literalNodeType = 'BeforeGrid'");

            //writes content of Literal node - was escaped in Xsl template.
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", ".");
            this.o.WriteAttributeString("disable-output-escaping", "yes");
            this.o.WriteEndElement();
            this.o.WriteEndElement();
            this.o.WriteEndElement();
        }
        /// <summary>
        /// Applies LiteralNode templates in ContentTrail mode after the data table, under the same
        /// handled check that RecordMatchContent uses to write the template.
        /// </summary>
        protected virtual void ContentTrail()
        {
            if (Grid.BehaviorEvents.ContentTrailRenderHandled)
            {
                this.o.WriteStartElement("apply-templates", XMLNS);
                this.o.WriteAttributeString("select", "LiteralNode");
                this.o.WriteAttributeString("mode", "ContentTrail");
                this.o.WriteEndElement();
            }
        }
        /// <summary>
        /// Applies LiteralNode templates in AfterGrid mode after the outer div closes, when the
        /// AfterGrid event is handled.
        /// </summary>
        protected virtual void AfterGrid()
        {
            if (Grid.BehaviorEvents.AfterGridRenderHandled)
            {
                this.o.WriteStartElement("apply-templates", XMLNS);
                this.o.WriteAttributeString("select", "LiteralNode");
                this.o.WriteAttributeString("mode", "AfterGrid");
                this.o.WriteEndElement();
            }
        }
        protected virtual void AfterGridLiteralNodeMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "LiteralNode");
            this.o.WriteAttributeString("mode", "AfterGrid");
            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@literalNodeType = 'AfterGrid'");

            //writes content of Literal node - was escaped in Xsl template.
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", ".");
            this.o.WriteAttributeString("disable-output-escaping", "yes");
            this.o.WriteEndElement();
            this.o.WriteEndElement();
            this.o.WriteEndElement();
        }
        /// <summary>
        /// ContentTrail counterpart of the BeforeGrid and AfterGrid literal templates, filtered by
        /// both mode and literalNodeType.
        /// </summary>
        protected virtual void LiteralNodeMatch()
        {
            this.o.WriteStartElement("template", XMLNS);
            this.o.WriteAttributeString("match", "LiteralNode");
            this.o.WriteAttributeString("mode", "ContentTrail");
            this.o.WriteStartElement("if", XMLNS);
            this.o.WriteAttributeString("test", "@literalNodeType = 'ContentTrail'");

            //writes content of Literal node - was escaped in Xsl template.
            this.o.WriteStartElement("value-of", XMLNS);
            this.o.WriteAttributeString("select", ".");
            this.o.WriteAttributeString("disable-output-escaping", "yes");
            this.o.WriteEndElement();
            this.o.WriteEndElement();
            this.o.WriteEndElement();
        }
        #endregion
    }
}
