/*
 * Generates the XSLT and HTML fragments a hierarchical data grid uses to render child row islands,
 * expand and collapse buttons and column grouping. The grid raises behavior events while it writes
 * its XSL stylesheet, and each handler here adds XSL elements to the shared XmlTextWriter, often
 * leaving an element open for a later handler to close. Most handlers branch on the same test: the
 * band exists, column grouping is enabled and the grid has grouped rows. In that mode, record
 * templates receive range and visibility parameters from GroupedRow templates. The group-by area
 * HTML is built separately by walking the band tree recursively.
 */
using System;
using System.IO;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.LayoutControls;
using Infragistics.Web.UI.DataSourceControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Renderer for WebHierarchicalDataGrid that works through event handlers fed by each
	/// ContainerGrid, plus an outer RenderContents that wraps the inner grid view's output in a
	/// container div.
	/// </summary>
	public class HierarchicalGridRenderer : RendererBase
	{
		#region Fields & Constants

		/// <summary>
		/// Format arguments in order: client attribute name, its value, row style, an optional
		/// leading grouping cell, colspan, cell class and extra div attributes; the div stays open
		/// until RowIslandEndFormat is written.
		/// </summary>
		internal const string RowIslandStartFormat = "<tr {0}=\"{1}\" style=\"{2}\">{3}<td colspan=\"{4}\" class=\"{5}\" style=\"overflow:visible;\"><div {6}>";
		internal const string RowIslandEndFormat = "</div></td></tr>";
		/// <summary>
		/// XSL namespace used for every WriteStartElement here that passes a namespace, so those
		/// elements are emitted as XSLT instructions rather than literal output.
		/// </summary>
		private const string TEMPLATE_XSL_NAMESPACE = GridRenderer.XMLNS;


		private WebHierarchicalDataGrid _grid;

		#endregion

		#region Properties
		protected internal WebHierarchicalDataGrid Grid
		{
			get
			{
				// The cast happens once and is cached in _grid; if Control is some other non-null
				// type the explicit cast throws InvalidCastException.
				if ( _grid == null )
				{
					_grid = ( WebHierarchicalDataGrid )Control;
				}
				return _grid;
			}
		}
		#endregion

		#region Events
		//hierarchical specific behaviors
		internal void BehaviorEvents_CreateCustomTemplates(object sender, RenderingXslEventArgs e)
		{
			// The RowIslands template is always added; the GroupedRows and GroupedRow templates
			// are added only in grouping mode, since only then does the Records template apply
			// templates to GroupedRows.
			this.RowIslandsMatch(sender as ContainerGrid, e.Writer);

			#region Caption For Grouped By Columns
            // sender must be a ContainerGrid; otherwise the `as` cast yields null and reading Band
            // throws.
            ContainerGrid grid = sender as ContainerGrid;
			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				this.GroupedRowsMatch( e.Writer );
				this.GroupedRowMatch( sender, e.Writer );
			}

			#endregion
		}

		internal void BehaviorEvents_CaptionXslRendering(object sender, RenderingXslEventArgs e)
		{
			XmlTextWriter writer = e.Writer;
			ContainerGrid grid = sender as ContainerGrid;

			#region Band Caption

			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				// With a header layout the extra header cell is written only for the size row or
				// for top-level and footer rows, so the xsl:if wraps the raw th and is closed
				// after it.
				if ( grid.HasHeaderLayout )
				{
					writer.WriteStartElement( "if",TEMPLATE_XSL_NAMESPACE );
					writer.WriteAttributeString( "test",
						"($isSizeRow = 'true' or ($isSizeRow = 'false' and (@rowLevel='0' or ../Footer)))" );
					writer.WriteRaw( "<th>" );
				}
				else
				{
					writer.WriteRaw( "<th>" );
				}

				// The xsl:choose sits directly after the opening th because XSLT only allows
				// xsl:attribute before any child content is added to the element.
				writer.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );

				writer.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "test", "../Header" );

				writer.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "name", "class" );
				writer.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "select", "'" + this.Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.CellHeader ) + "'" );

				writer.WriteEndElement(); //value-of
				writer.WriteEndElement(); //attribute

				if ( grid.HasHeaderLayout )
				{
					writer.WriteStartElement( "if", TEMPLATE_XSL_NAMESPACE );
					writer.WriteAttributeString( "test",
						"$isSizeRow = 'false'" );
					writer.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
					writer.WriteAttributeString( "name", "rowSpan" );
					writer.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
					// The row span covers all header levels plus two rows, for example
					// HeaderLevels 1 gives rowSpan 3.
					writer.WriteAttributeString( "select", ( grid.HeaderLevels + 2 ).ToString() );
					writer.WriteEndElement(); //value-of
					writer.WriteEndElement(); //attribute
					writer.WriteEndElement(); //if
				}

				writer.WriteEndElement(); //when

				// Any non-header row (the footer) gets the alternate cell class instead of the
				// header class.
				writer.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );
				writer.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "name", "class" );
				writer.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "select", "'" + this.Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.CellAlternate ) + "'" );

				writer.WriteEndElement(); //value-of
				writer.WriteEndElement(); //attribute
				writer.WriteEndElement(); //otherwise

				writer.WriteEndElement(); //choose


				// For IE user agents an empty XSL comment is placed inside the cell before it is
				// closed.
				if ( RunBot.UserAgent.IsIE )
				{
                    writer.WriteStartElement("xsl:comment");
                    writer.WriteEndElement();
				}
				writer.WriteRaw( "</th>" );

				// Closes the xsl:if opened before the th when the header layout is in use.
				if ( grid.HasHeaderLayout )
				{
					writer.WriteEndElement();
				}
			}
			#endregion

			// Both class names are wrapped in single quotes so they are XPath string literals
			// inside value-of select.
			string headerCssClass = "'" + this.Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.ExpansionHeaderAndFooter ) + "'";
			string footerCssClass = "'" + this.Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.ExpansionFooter) + "'";

			#region Expansion Indicator Column

            writer.WriteStartElement("if", TEMPLATE_XSL_NAMESPACE);

			if ( grid.HasHeaderLayout )
			{
                // The header layout checks hasChildBands at two ancestor depths and applies the
                // same size-row and row-level filter as the grouping cell.
                writer.WriteAttributeString("test", "(../../Fields/@hasChildBands = 'True' or ../../../Fields/@hasChildBands = 'True') and ($isSizeRow = 'true' or ($isSizeRow = 'false' and (@rowLevel='0' or ../Footer)))");
			}
			else
			{
                writer.WriteAttributeString("test", "../../Fields/@hasChildBands = 'True'");
			}
			writer.WriteRaw( "<th>" );

            writer.WriteStartElement("choose", TEMPLATE_XSL_NAMESPACE);

            writer.WriteStartElement("when", TEMPLATE_XSL_NAMESPACE);
            writer.WriteAttributeString("test", "../Header");
            
			if ( grid.HasHeaderLayout )
			{
				writer.WriteStartElement( "if", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "test",
					"$isSizeRow = 'false'" );
				writer.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "name", "rowSpan" );
				writer.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "select", ( grid.HeaderLevels + 2 ).ToString() );
				writer.WriteEndElement(); //value-of
				writer.WriteEndElement(); //attribute
				writer.WriteEndElement(); //if
			}

            writer.WriteStartElement("attribute", TEMPLATE_XSL_NAMESPACE);
            writer.WriteAttributeString("name", "class");
            writer.WriteStartElement("value-of", TEMPLATE_XSL_NAMESPACE);
            writer.WriteAttributeString("select", headerCssClass);
            writer.WriteEndElement(); //value-of
            writer.WriteEndElement(); //attribute
            writer.WriteEndElement(); //when

            writer.WriteStartElement("otherwise", TEMPLATE_XSL_NAMESPACE);
            writer.WriteStartElement("attribute", TEMPLATE_XSL_NAMESPACE);
            writer.WriteAttributeString("name", "class");
            writer.WriteStartElement("value-of", TEMPLATE_XSL_NAMESPACE);
            writer.WriteAttributeString("select", footerCssClass);
            writer.WriteEndElement(); //value-of
            writer.WriteEndElement(); //attribute
            writer.WriteEndElement(); //otherwise

            writer.WriteEndElement(); //choose

			if ( RunBot.UserAgent.IsIE )
			{
                writer.WriteStartElement("xsl:comment");
                writer.WriteEndElement();
			}

			writer.WriteRaw( "</th>" );

			
            // Closes the xsl:if on hasChildBands, so the whole expansion header cell disappears
            // when no child bands exist.
            writer.WriteEndElement(); //if

			#endregion
		}

		internal void BehaviorEvents_PreRender(object sender)
		{
			ContainerGrid grid = sender as ContainerGrid;
			if(grid.Fields != null)
			{
				// A depth cap of -1 means unlimited; otherwise grids at or past the cap report no
				// children, for example MaxDataBindDepth 2 marks level 2 and deeper as False.
				if(this.Grid.MaxDataBindDepth != -1 && grid.Level >= this.Grid.MaxDataBindDepth)
				{
					grid.Fields.XmlAttributes["hasChildBands"] = false.ToString();
					return;
				}

				// GetDataSource is evaluated twice; only an exact type match counts, so subclasses
				// of DataSet fall to the else branch.
				Type ds = this.Grid.GetDataSource() != null? this.Grid.GetDataSource().GetType() : null;
				// && binds tighter than ||, so this reads as (no data source and SourceIsDSOrWHDS)
				// or the source is exactly a DataSet or WebHierarchicalDataSource.
				if(ds == null && this.Grid.SourceIsDSOrWHDS || 
					(ds == typeof(DataSet) || ds == typeof(WebHierarchicalDataSource)))
				{
					// False only when a band exists with no child bands and is not
					// self-referencing; everything else, including a null band, yields "True", the
					// string the XSL tests compare against.
					grid.Fields.XmlAttributes["hasChildBands"] = ( (grid.Band != null 
						&& grid.Bands.Count <= 0 
						&& grid.Band.IsSelfReference == false) 
						? false : true ).ToString();
				}
				else
				{
					// For any other source child bands cannot be known up front, so every row is
					// assumed to possibly have children.
					grid.Fields.XmlAttributes["hasChildBands"] = bool.TrueString;
				}
			}
		}

		internal void BehaviorEvents_BeforeRecordItemsXslRender(object sender, RenderingRowSelectorXslEventArgs e)
		{
			ContainerGrid grid = sender as ContainerGrid;
			XmlTextWriter writer = e.Writer;

			#region Repeated Row Columns Mode
			//extra cell with marker count dummy images
			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				// The width comes from the grpBtnTdWidth XSL parameter declared by
				// BeforeRecordXslRender or BeforeAuxiliaryRecordXslRender, so this cell only works
				// inside those templates.
				writer.WriteRaw( String.Format( "<td style=\"width:{0}px;\">", "{$grpBtnTdWidth}" ) );
				writer.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "name", "class" );
				writer.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );

				writer.WriteStartElement( "when",TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "test", "@rowType = 'addNewRow'");
				writer.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "select",
					"'" + this.Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.GroupedColumnsAddRow ) + "'" );
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );
				writer.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "select",
					"'" + this.Grid.RunBot.StyleBot.GetStyleClassString(
						StyleKeys.GroupedColumnsGroupedByColumnStart ) + "'" );
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteEndElement(); //choose
				writer.WriteEndElement(); //attribute

				if ( RunBot.UserAgent.IsIE )
				{
                    writer.WriteStartElement("xsl:comment");
                    writer.WriteEndElement();
				}
				writer.WriteRaw( "</td>" );
			}
			#endregion
				

			// The expansion cell is emitted only when PreRender marked this grid's Fields with
			// hasChildBands True.
			writer.WriteStartElement( "if", TEMPLATE_XSL_NAMESPACE );
			writer.WriteAttributeString( "test", "../../Fields/@hasChildBands = 'True'" );
			string cssClass = this.Grid.RunBot.StyleBot.GetStyleClassString(
				StyleKeys.ExpansionArea,
				grid.ExpansionColumnCss );
			// The event's extra class is appended after the resolved ExpansionArea class,
			// separated by a space.
			if ( !String.IsNullOrEmpty( e.ExpansionColumnCss ) )
				cssClass += " " + e.ExpansionColumnCss;

			writer.WriteRaw( String.Format( "<td class=\"{0}\">", cssClass ) );
			writer.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );
			writer.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			// Three cases: the row has RowIslands (expanded or collapsed button), it is an empty
			// parent (expand button), or neither (empty cell).
			writer.WriteAttributeString( "test", "./RowIslands" );

			#region Expand Row
			writer.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );
			writer.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			writer.WriteAttributeString( "test", "@IsExpanded = 'True'" );

			writer.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );
			writer.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			writer.WriteAttributeString( "test", "@AllEmptyKids = 'True'" );

			// SetupButton's collapsed flag true renders the band's CollapseButton, which is the
			// one shown on an expanded row; when all child islands are empty it is rendered
			// hidden.
			writer.WriteRaw( this.SetupButton( grid, true, false ) );

			writer.WriteEndElement();
			writer.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );

            writer.WriteRaw(this.SetupButton(grid, true));

			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();
			#endregion

			#region Collapse Row
			// Not expanded: an expand button, hidden when every child island is empty.
			writer.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			writer.WriteAttributeString( "test", "@AllEmptyKids = 'True'" );

			writer.WriteRaw( this.SetupButton( grid, false, false ) );
			writer.WriteEndElement();
			writer.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );

            writer.WriteRaw(this.SetupButton(grid, false));

			writer.WriteEndElement();
			writer.WriteEndElement();
			#endregion

			writer.WriteEndElement();

			writer.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			// An empty parent gets a visible expand button even though it has no RowIslands yet.
			writer.WriteAttributeString( "test", "@IsEmptyParent = 'True'" );

			#region Empty Row
			writer.WriteRaw( this.SetupButton( grid, false ) );
			#endregion
			writer.WriteEndElement();

			// For IE the otherwise branch holds an empty XSL comment so the cell has content when
			// no button applies.
			if ( RunBot.UserAgent.IsIE )
			{
				writer.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );
                writer.WriteStartElement("xsl:comment");
                writer.WriteEndElement();
                writer.WriteEndElement();
			}

			writer.WriteEndElement();
			writer.WriteRaw( "</td>" );

			// Closes the xsl:if on hasChildBands opened at the start of this expansion cell.
			writer.WriteEndElement();
		}

		internal void BehaviorEvents_AfterRecordXslRender( object sender, RenderingXslEventArgs e)
		{
			XmlTextWriter writer = e.Writer;

			// Child islands render after the record's cells; in grouping mode the hidden parameter
			// is forwarded so islands under collapsed groups are hidden too.
			writer.WriteStartElement( "apply-templates", TEMPLATE_XSL_NAMESPACE );
			writer.WriteAttributeString( "select", "RowIslands" );

			ContainerGrid grid = sender as ContainerGrid;
			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				writer.WriteStartElement( "with-param", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "name", "hidden" );
				writer.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				writer.WriteAttributeString( "select", "$hidden" );
				writer.WriteEndElement();
				writer.WriteEndElement();
			}

			writer.WriteEndElement();

			// Writes a comment containing the record's dataKey after the record output.
			writer.WriteStartElement( "xsl:comment" );
			writer.WriteStartElement( "value-of",TEMPLATE_XSL_NAMESPACE );
			writer.WriteAttributeString( "select", "@dataKey" );
			writer.WriteEndElement();
			writer.WriteEndElement();

			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				// Closes the xsl:if range test that BeforeRecordXslRender left open under the same
				// grouping condition; the two handlers must see the same condition or the
				// stylesheet is unbalanced.
				writer.WriteEndElement();
			}
		}

		internal void RowIslandsMatch( ContainerGrid grid, XmlTextWriter o )
		{
			o.WriteStartElement("template", TEMPLATE_XSL_NAMESPACE);
            o.WriteAttributeString("match", "RowIslands");

			// displayStyle is the island container style; in grouping mode a hidden value of '0'
			// appends display:none, any other value (including the empty default) keeps the style
			// unchanged.
			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "hidden" );
				o.WriteEndElement();

				o.WriteStartElement( "variable", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "displayStyle" );
				o.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );

				o.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "test",
					"$hidden = '0'" );
				o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "concat(../@cntnrStyle, 'display:none')" );
				o.WriteEndElement();
				o.WriteEndElement();

				o.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );
				o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "../@cntnrStyle" );
				o.WriteEndElement();
				o.WriteEndElement();
				o.WriteEndElement();

				o.WriteEndElement();
			}
			else
			{
				o.WriteStartElement( "variable", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "displayStyle" );
				o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "../@cntnrStyle" );
				o.WriteEndElement();
				o.WriteEndElement();
			}

			// In design mode only expanded islands are output, and the island div gets a 1px
			// margin.
			if ( RunBot.DesignMode )
			{
				o.WriteStartElement( "if", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "test", "../@IsExpanded = 'True'" );
			}

			// The leading grouping cell is GroupByExpansionTDWith times the indentation factor
			// wide, for example 20 and 3 give 60px; a factor of 0 or less falls back to 20px.
			int factor = grid.Band != null ? grid.Band.GroupingSettings.IndentationFactorResolved : 0;

			//add the grouping column and the control break indicator if any
			o.WriteRaw( String.Format( RowIslandStartFormat,
				grid.RunBot.XAttribute,
				"{../@xAttr}",
				"{$displayStyle}",
				( grid.Band != null
					&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
					&& grid.GroupedRows.Count > 0 )
					? "<td style=\"width:" +
					( factor > 0 ? grid.GroupByExpansionTDWith * factor : 20 ) + "px;\" class=\"" + Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.GroupedColumnsGroupedByColumnStart ) +"\"></td>"
					: "",
				"{../@spanCount}",
				"{../@expAreaCss}",
				RunBot.DesignMode ? " style=\"margin: 1px;\"" : "" )
				);

			//added marker to make easier finding Row Islands in XML
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			// The RowIslands node's text is output with escaping disabled, so island markup stored
			// as text in the XML is emitted as HTML.
			o.WriteAttributeString( "select", "." );
			o.WriteAttributeString( "disable-output-escaping", "yes" );
			o.WriteEndElement();

			o.WriteRaw( RowIslandEndFormat );

			if ( RunBot.DesignMode )
			{
				o.WriteEndElement();
			}

			o.WriteEndElement(); //template
		}

		internal void BehaviorEvents_RecordsXslRendering(object sender, XslRenderingEventArgs e)
		{
			//cancel default rendering
			e.Cancel = true;
			ContainerGrid grid = sender as ContainerGrid;
			XmlTextWriter o = e.Writer;

			//start new template
			o.WriteStartElement( "template", TEMPLATE_XSL_NAMESPACE );

			//with match param
			o.WriteAttributeString( "match", "Records" );

			// The tbody's class is an attribute value template resolved from the Records node's
			// class attribute at transform time.
			o.WriteRaw( String.Format(
				"<tbody {0} class=\"{1}\">",
				grid.RunBot.GetXAttributeString( ClientAttributeMarker, "rows" ),
				"{@class}"
				)
			);

			//apply templates for row items
			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				o.WriteStartElement( "apply-templates", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "../GroupedRows" );
				o.WriteEndElement();
			}
			else
			{
				o.WriteStartElement( "apply-templates", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "Record" );
				o.WriteEndElement();
			}

			o.WriteRaw( "</tbody>" );

			//done
			o.WriteEndElement();
		}

		private string SetupButton( ContainerGrid grid, bool collapsed )
		{
			return SetupButton( grid, collapsed, true );
		}

		private string SetupButton( ContainerGrid grid, bool collapsed, bool visible )
		{
			// A ContainerGrid without a band is the top level, whose expand and collapse buttons
			// come from the grid itself.
			IBand band = grid.Band != null ? grid.Band : this.Grid;

			StringWriter writer = new StringWriter();
			HtmlTextWriter htmlWriter = new HtmlTextWriter( writer );

			// The {@adr} placeholder stays in the HTML string and is resolved per row when the XSL
			// runs, because the result is written raw into the template.
			htmlWriter.AddAttribute( grid.RunBot.XAttribute,
				grid.RunBot.GetXAttributeValue(
					ClientAttributeMarker, "expColBtn", "un", "{@adr}" )
					);
			htmlWriter.AddAttribute( HtmlTextWriterAttribute.Class,
				this.Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.ExpansionButton ) );

			// Attributes and styles are queued on the HtmlTextWriter before the button renders; a
			// hidden button is still present with display:none.
			if ( !visible )
			{
				htmlWriter.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );
			}

			// collapsed false renders the expand button, true the collapse button.
			if ( !collapsed )
			{
				band.ExpandButton.Render( htmlWriter );
			}
			else
			{
				band.CollapseButton.Render( htmlWriter );
			}

			return writer.ToString();
		}

		private bool RenderGroupedByColumns( IBand band, bool renderGroupArea, ref string groupAreaHtml, int indent )
		{
			string inner = "";
			// Nothing is emitted for a band without grouping or without grouped columns, but its
			// child bands are still visited below.
			if ( band.GroupingSettings.EnableColumnGroupingResolved
				&& band.GroupingSettings.GroupedColumns.Count > 0 )
			{
				if ( band.GroupingSettings.ShowBandInGroupByAreaResolved )
				{
					// The label uses Key, falling back to DataMember, and falls back to &nbsp;
					// when both are empty. It is indented by depth times the indentation factor,
					// for example 2 times 15 gives 30px.
					string bandName = string.IsNullOrEmpty( band.Key ) ? band.DataMember : band.Key;
					inner += string.Format(
					"<span {0} {1} class=\"{2}\">{3}</span>",
					Grid.GridView.RunBot.GetXAttributeString( ClientAttributeMarker, "band" ),
					indent > 0 ? "style=\"margin-left:" +
						( indent * band.GroupingSettings.IndentationFactorResolved ) + "px;\""
						: "",
					Grid.RunBot.StyleBot.GetStyleClassString(
						StyleKeys.GroupedColumnsGroupedByLabelBand,
						band.GroupingSettings.GroupedBandCssClassResolved ),
					string.IsNullOrEmpty( bandName ) ? "&nbsp;" : bandName );

					inner += string.Format(
						"<span {0} class=\"{1}\">&nbsp;</span>",
						Grid.GridView.RunBot.GetXAttributeString( ClientAttributeMarker, "bandEdg" ),
						Grid.RunBot.StyleBot.GetStyleClassString(
							StyleKeys.GroupedColumnsGroupedByEndBand,
							band.GroupingSettings.GroupedBandCssClassResolved ) );
				}

				bool containsGroupableColumns = false;
				bool onlyNotGroupable = true;
				// Columns whose settings exist and say not groupable are skipped; columns with no
				// settings entry are treated as groupable.
				for ( int i = 0; i < band.GroupingSettings.GroupedColumns.Count; i++ )
				{
					string key = band.GroupingSettings.GroupedColumns[ i ].ColumnKey;
					ColumnGroupingSetting settings =
						band.GroupingSettings.ColumnSettings[ key ];
						
					// ignoring cols, which are not groupable
					if ( settings == null || settings.Groupable )
					{
						// Once any included column with settings shows a remove button,
						// onlyNotGroupable turns false and stays false, which forces the remove
						// button into this band's div.
						if ( onlyNotGroupable && settings != null )
						{
							if ( settings.ShowRemoveButton )
							{
								onlyNotGroupable = false;
							}
						}

						containsGroupableColumns = true;

						string columnHeader = key;
						
						// The label falls back to the column key when the band has no column by
						// that key.
						if (band.Columns != null && band.Columns[key] != null)
						{
							columnHeader = band.Columns[key].Header.Text;
						}
						
						// Each label class combines the resolved style class with the column's own
						// label class, appended after a space only when settings exist.
						string columnHeaderCssClass =
							Grid.RunBot.StyleBot.GetStyleClassString(
								StyleKeys.GroupedColumnsGroupedByLabelColumn,
								band.GroupingSettings.GroupedColumnLabelCssClassResolved )
							+ ( settings != null ? " " + settings.GroupedColumnLabelCssClass : "" );

						string lastHeaderCssClass =
							Grid.RunBot.StyleBot.GetStyleClassString(
								StyleKeys.GroupedColumnsGroupedByLastLabelColumn,
								band.GroupingSettings.GroupedColumnLabelCssClassResolved )
							+ ( settings != null ? " " + settings.GroupedColumnLabelCssClass : "" );

						string headerCssClass =
							Grid.RunBot.StyleBot.GetStyleClassString(
								StyleKeys.GroupedColumnsGroupedByEndColumn,
								band.GroupingSettings.GroupedColumnLabelCssClassResolved )
							+ ( settings != null ? " " + settings.GroupedColumnLabelCssClass : "" );

						// Empty resolved image URLs and alt texts fall back to built-in names;
						// descending columns swap to the descending pair.
						string img = band.GroupingSettings.AscendingImageUrlResolved.Length > 0
							? band.GroupingSettings.AscendingImageUrlResolved
							: "igg_sortAsc.gif";

						string altText = band.GroupingSettings.AscendingImageAltTextResolved.Length > 0
							? band.GroupingSettings.AscendingImageAltTextResolved
							: "Ascending";

						if ( band.GroupingSettings.GroupedColumns[ i ].SortDirection == GroupingSortDirection.Descending )
						{
							img = band.GroupingSettings.DescendingImageUrlResolved.Length > 0
								? band.GroupingSettings.DescendingImageUrlResolved
								: "igg_sortDesc.gif";

							altText = band.GroupingSettings.DescendingImageAltTextResolved.Length > 0
								? band.GroupingSettings.DescendingImageAltTextResolved
								: "Descending";
						}

						// The image path is first resolved by the style system and then made
						// relative to the client page.
						img = Grid.GridView.Page.ResolveClientUrl(
							Grid.GridView.RunBot.StyleBot.ResolveImageUrl(
								img ) );

						string idAttr = Grid.GridView.RunBot.GetXAttributeString( ClientAttributeMarker, "sortImg" );
						string imgCells = string.Format( "<img {0} src=\"{1}\" style=\"margin-left:5px;{2}\" alt=\"{3}\" title=\"{3}\" />", idAttr, img, "vertical-align:middle;", altText );

						// Each label span carries the column key and its position i in the grouped
						// columns list as client attributes.
						inner += string.Format(
							"<span {0} class=\"{1}\">{2}{3}</span>",
							Grid.GridView.RunBot.GetXAttributeString( ClientAttributeMarker, "grpCol", "key", key, "idx", i.ToString() ),
							columnHeaderCssClass,
							string.IsNullOrEmpty( columnHeader ) ? "&nbsp;" : columnHeader,
							imgCells );

						// The edge span after the final grouped column uses the last-label class;
						// earlier ones use the end-column class.
						inner += string.Format(
							"<span {0} class=\"{1}\">&nbsp;</span>",
							Grid.GridView.RunBot.GetXAttributeString( ClientAttributeMarker, "grpColEdg" ),
							i == band.GroupingSettings.GroupedColumns.Count - 1
								? lastHeaderCssClass
								: headerCssClass );
					}
				}

				string outer = "<div style=\"white-space:nowrap;overflow:hidden;text-align:left;\" {0}>{1}{2}";

				string bandDivIdAttr = Grid.GridView.RunBot.GetXAttributeString( ClientAttributeMarker, "bandDiv", "ind", band.BandIndexAddress );
				// The remove button is included if the band setting asks for it or any column
				// asked for it.
				outer = string.Format( outer,
					bandDivIdAttr,
					( band.GroupingSettings.ShowRemoveButtonResolved || !onlyNotGroupable ) ? SetupRemoveGrpColButton( band ) : "",
					inner );

				outer += "</div>";

				// A band whose grouped columns were all non-groupable contributes no div, though
				// its label and edge spans were built.
				if ( containsGroupableColumns )
				{
					groupAreaHtml += outer;
				}
			}

			// renderGroupArea becomes true for any band with grouping enabled, even with zero
			// grouped columns, so an empty area with its placeholder text can show.
			if ( !renderGroupArea )
			{
				if ( band.GroupingSettings.EnableColumnGroupingResolved )
				{
					renderGroupArea = true;
				}
			}

			if ( band.Bands != null )
			{
				for ( int i = 0; i < band.Bands.Count; i++ )
				{
					// Child bands are visited one level deeper and their result is OR-ed in, for
					// example a root without grouping and a child with grouping returns true.
					renderGroupArea = RenderGroupedByColumns( band.Bands[ i ], renderGroupArea, ref groupAreaHtml, indent + 1 ) ? true : renderGroupArea;
				}
			}

			return renderGroupArea;
		}

		private void RenderGroupByArea( object sender, RenderEventArgs e )
		{
			// Only the grid view's own render event produces the area, and only when the group
			// area visibility is Visible.
			if ( ( object )Grid.GridView == sender
				&& Grid.GroupingSettings.GroupAreaVisibility == Visibility.Visible )
			{
				string groupAreaHtml = "";
				IBand band = ( IBand )Grid;
				bool renderGroupArea = this.RenderGroupedByColumns( band, false, ref groupAreaHtml, 0 );

				if ( renderGroupArea )
				{
					string cssClass = Grid.RunBot.StyleBot.GetStyleClassString(
						StyleKeys.GroupedColumnsGroupedByArea,
						Grid.GroupingSettings.GroupAreaCssClass );

					e.XmlWriter.WriteRaw(
						String.Format(
							"<div {0} class=\"{1}\" style=\"overflow:hidden;\">{2}</div>",
							Grid.GridView.RunBot.GetXAttributeString( ClientAttributeMarker, "grpArea" ),
							cssClass,
							string.IsNullOrEmpty( groupAreaHtml ) || DesignMode
							? Grid.GroupingSettings.EmptyGroupAreaText
							: groupAreaHtml ) );
				}
			}
			else
			{
				// For other senders or a hidden area, IE user agents get an empty XSL comment
				// written instead.
				if ( RunBot.UserAgent.IsIE )
				{
					e.XmlWriter.WriteStartElement("xsl:comment");
                    e.XmlWriter.WriteEndElement();
				}
			}
		}

		internal void BehaviorEvents_AfterContentRender( object sender, RenderEventArgs e )
		{
			// Both content events share RenderGroupByArea; its sender and visibility check decides
			// whether anything is written.
			this.RenderGroupByArea( sender, e );
		}

		internal void BehaviorEvents_ImmediatelyBeforeContentRender( object sender, RenderEventArgs e )
		{
			this.RenderGroupByArea( sender, e );
		}

		internal void BehaviorEvents_BeforeAuxiliaryRecordXslRender( object sender, RenderingXslEventArgs e )
		{
			ContainerGrid grid = sender as ContainerGrid;

			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				XmlTextWriter o = e.Writer;
				//add params group level, repeated start, stop, and column key
				o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "indent" );
				o.WriteEndElement();

				o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "grpBtnTdWidth" );
				o.WriteEndElement();
			}
		}

		internal void BehaviorEvents_BeforeRecordXslRender(object sender, RenderingXslEventArgs e)
		{
			
			ContainerGrid grid = sender as ContainerGrid;

			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				XmlTextWriter o = e.Writer;
				//add params group level, repeated start, stop, and column key
				o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "srtAdr" );
				o.WriteEndElement();

				o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "endAdr" );
				o.WriteEndElement();

				o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "grpBtnTdWidth" );
				o.WriteEndElement();

				o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "hidden" );
				o.WriteEndElement();

				//create var actualAdr
				o.WriteStartElement( "variable", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "actAdr" );
				o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "number(@adr)" );
				o.WriteEndElement();
				o.WriteEndElement();
				
				//check boundaries, if matching repeat all cells
				o.WriteStartElement( "if", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "test",
					"$actAdr >= $srtAdr and $actAdr <= $endAdr" );
			}
		}

		internal void BehaviorEvents_RecordXslStyleAttributeRendering(object sender, XslRenderingEventArgs e)
		{
			ContainerGrid grid = sender as ContainerGrid;

			if ( grid.Band != null
				&& grid.Band.GroupingSettings.EnableColumnGroupingResolved
				&& grid.GroupedRows.Count > 0 )
			{
				XmlTextWriter o = e.Writer;

				//add hidden value and other stypes, same value for all static rows
				o.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );
				o.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "test", "@style" );

				//add display:none attribute
				o.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "style" );
				o.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );

				o.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "test", "$hidden = '0'" );

				o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "concat(@style, 'display:none;')" );
				o.WriteEndElement();

				o.WriteEndElement();

				o.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );
				o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "@style" );
				o.WriteEndElement();
				o.WriteEndElement();

				o.WriteEndElement(); //choose
				o.WriteEndElement(); //attribute

				o.WriteEndElement();

				o.WriteStartElement( "when",TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "test", "$hidden = '0'");

				o.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "name", "style" );
				o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
				o.WriteAttributeString( "select", "'display:none;'" );
				o.WriteEndElement();
				o.WriteEndElement();

				o.WriteEndElement();

				o.WriteEndElement();

				// Cancel is set only on the grouping path, after the style logic above has been
				// written; without grouping the event is left as it was.
				e.Cancel = true;
			}
		}

		private void GroupedRowsMatch( XmlTextWriter o )
		{
			o.WriteStartElement( "template", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "match", "GroupedRows" );

			// The hidden parameter is passed straight through to each GroupedRow; at the top level
			// it is not supplied, so under XSLT rules it is an empty string and nothing is hidden.
			o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "hidden" );
			o.WriteEndElement();

			o.WriteStartElement( "apply-templates", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "GroupedRow" );

			o.WriteStartElement( "with-param", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "hidden" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "$hidden" );
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteEndElement();

			o.WriteEndElement();
		}

		private void GroupedRowMatch( object sender, XmlTextWriter o )
		{
			o.WriteStartElement( "template", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "match", "GroupedRow" );

			o.WriteStartElement( "param", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "hidden" );
			o.WriteEndElement();

			o.WriteStartElement( "variable", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "indent" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			// The group's indentation in pixels, for example indent 2 and indFact 15 give 30, used
			// by SetupGrpRowButton's margin.
			o.WriteAttributeString( "select", "number(../@indent)*number(../@indFact)" );
			o.WriteEndElement();
			o.WriteEndElement();

			ContainerGrid grid = sender as ContainerGrid;
			// Every value here is an XSL attribute value template filled from the GroupedRow node
			// at transform time.
			String rowIdGroup = grid.RunBot.GetXAttributeString( ClientAttributeMarker, "grpRow", "grpAdr", "{@index}", "lvl", "{../@indent}", "cldRowCnt", "{@cldRowCnt}", "strIdx", "{@srtIndex}", "endIdx", "{@endIndex}", "exp", "{@expanded}", "key", "{@colKey}" );
			o.WriteRaw( string.Format( "<tr {0} class=\"{1}\">",
				rowIdGroup, this.Grid.RunBot.StyleBot.GetStyleClassString(
					StyleKeys.GroupedColumnsGroupedRow,
					grid.Band != null ? grid.Band.GroupingSettings.GroupedRowCssClassResolved : "" )
					+ " {@activeRowCss}" ) );
			// Added right after the raw tr so the style attribute precedes the row's content, as
			// XSLT requires.
			o.WriteStartElement( "if", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "test", "$hidden = '0'" );
			o.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "style" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "'display: none;'");
			o.WriteEndElement();
			o.WriteEndElement();
			o.WriteEndElement();

			string cellCssClass = this.Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.GroupedColumnsGroupedByColumnStart );
			//cell with the expand/collapse button
			o.WriteRaw( string.Format( "<td class=\"{0}\" style=\"width:{1}px;\">", cellCssClass, "{../@btnTdWidth}" ) );

			// An expanded group ('1') shows the collapse button, any other value the expand
			// button.
			o.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );
			o.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "test", "@expanded = '1'" );
			o.WriteRaw( this.SetupGrpRowButton( grid, true ) );
			o.WriteEndElement();
			o.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );
			o.WriteRaw( this.SetupGrpRowButton( grid, false ) );
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteRaw( "</td>" );

			//cell with description
			o.WriteRaw( string.Format( "<td colspan=\"{0}\" >", "{../@spanCount}" ) );
			o.WriteStartElement( "if", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "test", "@activeCellCss" );
			o.WriteStartElement( "attribute", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "class" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "@activeCellCss" );
			o.WriteEndElement();
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "@text" );
			o.WriteEndElement();

			o.WriteRaw( "</td></tr>" );

			o.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );

			// A start index of -1 marks a group that contains nested groups rather than records,
			// so the template recurses into its GroupedRows.
			o.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "test", "@srtIndex = '-1'" );

			//apply recursive
			o.WriteStartElement( "apply-templates", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "GroupedRows" );

			o.WriteStartElement( "with-param", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "hidden" );
			o.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );
			o.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			// A '0' from an ancestor is kept for all descendants; otherwise the group's own
			// expanded flag is passed, for example parent '1' and child '0' hides everything below
			// the child.
			o.WriteAttributeString( "test", "$hidden = '0'" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "$hidden" );
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "@expanded" );
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteEndElement();//choose

			o.WriteEndElement();

			o.WriteEndElement(); //apply-templates

			o.WriteEndElement(); //when


			o.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );

			//apply row items
			o.WriteStartElement( "apply-templates", TEMPLATE_XSL_NAMESPACE );
			// A leaf group selects every Record under the WebDataGrid root and relies on the
			// srtAdr and endAdr range test in the record template to keep only its own rows.
			o.WriteAttributeString( "select", "//WebDataGrid/Records/Record" );

			o.WriteStartElement( "with-param", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "srtAdr" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "number(@srtIndex)" );
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteStartElement( "with-param", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "endAdr" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "number(@endIndex)" );
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteStartElement( "with-param", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "grpBtnTdWidth" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "../@btnTdWidth" );
			o.WriteEndElement();
			o.WriteEndElement();//with-param


			// Same hidden rule as for nested groups, so records under any collapsed ancestor are
			// hidden.
			o.WriteStartElement( "with-param", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "name", "hidden" );
			o.WriteStartElement( "choose", TEMPLATE_XSL_NAMESPACE );
			o.WriteStartElement( "when", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "test", "$hidden = '0'" );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "$hidden" );
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteStartElement( "otherwise", TEMPLATE_XSL_NAMESPACE );
			o.WriteStartElement( "value-of", TEMPLATE_XSL_NAMESPACE );
			o.WriteAttributeString( "select", "@expanded" );
			o.WriteEndElement();
			o.WriteEndElement();

			o.WriteEndElement();//choose

			o.WriteEndElement();//with-param

			o.WriteEndElement();

			o.WriteEndElement(); //otherwise

			o.WriteEndElement(); //choose

			o.WriteEndElement(); //template
		}

		private string SetupGrpRowButton( ContainerGrid grid, bool collapsed )
		{
			IBand band = grid.Band != null ? grid.Band : this.Grid;

			StringWriter writer = new StringWriter();
			HtmlTextWriter htmlWriter = new HtmlTextWriter( writer );

			// The client identifier joins the group's index, indent, start and end indexes with
			// underscores, for example 4_1_10_12.
			htmlWriter.AddAttribute( grid.RunBot.XAttribute,
				grid.RunBot.GetXAttributeValue(
					ClientAttributeMarker,
					"grpExpColBtn", "un", "{@index}_{../@indent}_{@srtIndex}_{@endIndex}" )
				);

			// The {$indent} variable is defined by the GroupedRow template, so this button HTML
			// only resolves inside that template.
			htmlWriter.AddStyleAttribute( HtmlTextWriterStyle.MarginLeft, "{$indent}px" );

			if ( !collapsed )
			{
				band.ExpandButton.Render( htmlWriter );
			}
			else
			{
				band.CollapseButton.Render( htmlWriter );
			}

			return writer.ToString();
		}

		private string SetupRemoveGrpColButton( IBand band )
		{
			StringWriter writer = new StringWriter();
			HtmlTextWriter htmlWriter = new HtmlTextWriter( writer );

			htmlWriter.AddAttribute( Grid.RunBot.XAttribute,
				Grid.GridView.RunBot.GetXAttributeValue(
					ClientAttributeMarker, "rmvGrpColBtn" )
				);

			// The remove button is written hidden and absolutely positioned inside each band's
			// div.
			htmlWriter.AddStyleAttribute( HtmlTextWriterStyle.Position, "absolute" );
			htmlWriter.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );

			band.GroupingSettings.RemoveButton.Render( htmlWriter );

			return writer.ToString();
		}
		#endregion

		protected internal override void RenderContents( HtmlTextWriter writer )
		{
			// The base contents are rendered before this renderer's own attributes are added to
			// the writer.
			base.RenderContents( writer );

			base.AddAttributesToRender( writer );

			// In design mode an unset width or height defaults to 100% wide and 350px high so the
			// designer shows a visible box.
			if ( Grid.RunBot.DesignMode
				&& Grid.Width.IsEmpty )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "100%" );
			}
			if ( Grid.RunBot.DesignMode
				&& Grid.Height.IsEmpty )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Height, "350px" );
			}

			// The container class merges the GridContainer style class with the control's own
			// CssClass.
			string cssClass = Grid.RunBot.StyleBot.GetStyleClassString( StyleKeys.GridContainer, Grid.ControlStyle.CssClass );
			writer.AddAttribute( HtmlTextWriterAttribute.Class, cssClass );
			writer.RenderBeginTag( HtmlTextWriterTag.Div );

			// This queued style goes onto the next tag opened with RenderBeginTag on this writer,
			// which happens inside the inner grid view renderer.
			writer.AddStyleAttribute( HtmlTextWriterStyle.Overflow, "hidden" );

			Grid.GridView.Renderer.RenderContents( writer );

			writer.RenderEndTag();
		}
		
	}
    
}
