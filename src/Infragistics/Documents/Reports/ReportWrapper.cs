using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI;

namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// A utility class to simplify the process of 
	/// building the report elements.
	/// </summary>
	internal class ReportWrapper
	{
		/// <summary>
		/// The node new content is added to; each Add call moves it down one level and
		/// EndCurrentElement moves it back up to its parent.
		/// </summary>
		internal ReportElement currentElement;
		private ISection			section;
		private StyleSheet			styleSheet;
		private WebDocumentExporter exporter;
		private bool autoSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportWrapper"/> class.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="styleSheet">The style sheet.</param>
        /// <param name="exporter">The exporter.</param>
        public ReportWrapper ( ISection section, StyleSheet styleSheet, WebDocumentExporter exporter )
		{
			this.currentElement = null;
			this.section = section;
			this.styleSheet = styleSheet;
			this.exporter = exporter;
		}

        /// <summary>
        /// Adds the table.
        /// </summary>
        /// <param name="classes">The classes.</param>
        /// <param name="styles">The styles.</param>
        /// <param name="borderCollapse">if set to <c>true</c> [border collapse].</param>
        /// <returns></returns>
		public ReportTable AddTable ( string classes, string styles, bool borderCollapse )
		{
			// With no current element the table becomes a top-level grid in the section. Inside a
			// cell it is nested in that cell. In any other state the current element is left as it
			// is, so the cast below throws unless it is already a table.
			if ( this.currentElement == null )
			{
				this.currentElement = new ReportTable ( section.AddGrid ( ), null, this.styleSheet, classes, styles );
			}
			else if ( this.currentElement is ReportCell )
			{
				
				this.currentElement = ( ( ReportCell ) this.currentElement ).AddTable ( classes, styles );
					
			}

			ReportTable table = ( ReportTable ) this.currentElement;
			// AutoSize is read now, so changing it later does not affect tables already added.
			table.AutoSize = this.AutoSize;
			table.BorderCollapse = borderCollapse;
			return table;
		}

        /// <summary>
        /// Adds the group by row.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="classes">The classes.</param>
        /// <param name="style">The style.</param>
        /// <returns></returns>
		public ReportRow AddGroupByRow( string text, string classes, string style)
		{

			if ( this.currentElement is ReportTable )
			{
				// Group rows pass false for allowSplit, unlike the group area and the plain AddRow
				// overload, which pass true.
				ReportRow row = AddRow( classes, null, style, false );
				AddCell(  );
				AddText ( text );
				// The two End calls close the cell and then the row, so the current element is the
				// table again and the next group row or data row can be added directly.
				EndCurrentElement ( );
				EndCurrentElement ( );
				return row;
			}
			else throw new System.Exception ( Infragistics.Web.UI.SR.GetString( "RW_AddCellToRowException" ) );

		}

        /// <summary>
        /// Adds the group by area.
        /// </summary>
        /// <param name="classes">The classes.</param>
        /// <param name="indentation">The indentation.</param>
        /// <returns></returns>
		public ReportCell AddGroupByArea ( string classes, int indentation)
		{

			if ( this.currentElement is ReportTable )
			{
				// The current element is now the row. AddCell then moves it to the cell, so the
				// caller must end both the cell and the row.
				AddRow ( classes, null, null, true );

				//set default styles:
                StyleBuilder styleBuilder = new StyleBuilder();
                //background: none will apply the css file styling on groupBy cell
                styleBuilder.AddStyle("background-image", "none");
                styleBuilder.AddStyle("border-width", "0px");
                // A zero or negative indentation gives zero left padding, e.g. 20 gives
                // "padding-left" "20px" and -5 gives "0px".
                if (indentation > 0)
                {
                    styleBuilder.AddStyle("padding-left", indentation.ToString() + "px");
                }
                else
                {
                    styleBuilder.AddStyle("padding-left", "0px");
                }

				this.currentElement = AddCell ( null, null, null, styleBuilder.ToString ( ) );

				return ( ReportCell ) this.currentElement;
			}
			else throw new System.Exception ( Infragistics.Web.UI.SR.GetString( "RW_AddGroupByAreaException" ) );
		}

        /// <summary>
        /// Adds the row.
        /// </summary>
        /// <returns></returns>
		public ReportRow AddRow ( )
		{
			return AddRow ( null, null, null, true );
		}


        /// <summary>
        /// Adds the row.
        /// </summary>
        /// <param name="bandClasses">The band classes.</param>
        /// <param name="rowClasses">The row classes.</param>
        /// <param name="styles">The styles.</param>
        /// <param name="allowSplit">if set to <c>true</c> [allow split].</param>
        /// <returns></returns>
		public ReportRow AddRow ( string bandClasses, string rowClasses, string styles, bool allowSplit)
		{
			if ( this.currentElement is ReportTable )
			{
                this.currentElement = ( (ReportTable)this.currentElement ).AddRow(bandClasses, rowClasses, styles, allowSplit);
				return ( ReportRow ) this.currentElement;
			}
			else throw new System.Exception( Infragistics.Web.UI.SR.GetString( "RW_AddRowException" ) );
		}

        /// <summary>
        /// Adds the cell.
        /// </summary>
        /// <returns></returns>
		public ReportCell AddCell ( )
		{
			return AddCell ( null, null, null, null );
		}

        /// <summary>
        /// Adds the cell.
        /// </summary>
        /// <param name="columnClasses">The column classes.</param>
        /// <param name="cellClasses">The cell classes.</param>
        /// <param name="defaultStyles">The default styles.</param>
        /// <param name="inlineStyles">The inline styles.</param>
        /// <returns></returns>
		public ReportCell AddCell ( string columnClasses, string cellClasses, string defaultStyles, string inlineStyles )
		{
			if ( this.currentElement is ReportRow )
			{
				ReportCell cell = ( ( ReportRow ) this.currentElement ).AddCell ( columnClasses, cellClasses, defaultStyles, inlineStyles );
				this.currentElement = cell;
				return cell;
			}
			else throw new System.Exception( Infragistics.Web.UI.SR.GetString( "RW_AddCellToRowException" ));
		}


        /// <summary>
        /// Adds the text.
        /// </summary>
        /// <param name="value">The value.</param>
		public void AddText ( object value )
		{
			// A null value adds nothing and does not check where the current element is.
			if ( value != null )
				AddText ( value.ToString ( ) );
		}

        /// <summary>
        /// Adds the text.
        /// </summary>
        /// <param name="text">The text.</param>
		public void AddText ( string text )
		{
			AddText ( text, null );
		}

        /// <summary>
        /// Adds the text.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="url">The URL.</param>
		public void AddText ( object value, string url )
		{
			if ( value != null )
				AddText ( value.ToString ( ), url );
		}

        /// <summary>
        /// Adds the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="url">The URL.</param>
		public void AddText ( string text, string url )
		{
			if ( this.currentElement is ReportCell )
			{
				// Null or empty text is skipped, but the current element must still be a cell or
				// this throws.
				if ( !string.IsNullOrEmpty ( text ) )
				{
					( ( ReportCell ) ( this.currentElement ) ).AddText ( text, url , exporter.CustomFont );
				}
			}
			else throw new System.Exception ( Infragistics.Web.UI.SR.GetString( "RW_AddOnlyContentToCell" ) );
		}

        /// <summary>
        /// Ends the current element.
        /// </summary>
		public void EndCurrentElement ( )
		{
			// At the top level Parent is expected to be null, so one more call leaves the wrapper
			// empty and the next AddTable starts a new section grid.
			if ( this.currentElement != null )
			{
				this.currentElement = this.currentElement.Parent;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether [auto size].
        /// </summary>
        /// <value><c>true</c> if [auto size]; otherwise, <c>false</c>.</value>
		public bool AutoSize
		{
			get { return this.autoSize; }
			set { this.autoSize = value; }
		}

        /// <summary>
        /// Gets the style sheet.
        /// </summary>
        /// <value>The style sheet.</value>
		public StyleSheet StyleSheet
		{
			get { return this.styleSheet; }
		}
	}
}
