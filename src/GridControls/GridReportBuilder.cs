/*
 * Wraps the report library's grid objects (IGrid, IGridRow, IGridCell, IText) in a tree of
 * ReportElement nodes. The tree turns CSS-like class lists and inline style strings into a
 * CssStyle and pushes that style onto the wrapped object. A ReportTable creates rows through
 * AddRow, a row creates cells through AddCell, and a cell holds text captions or nested tables,
 * with each node keeping its parent. Each constructor ends in ApplyStyleSheet, which builds a
 * selector through the virtual ApplyStyleInheritance, asks the stylesheet for the matching
 * CssStyle, and lets the subclass's ApplyStyle copy across the parts it supports. Tables receive
 * the StyleSheet directly, while rows, cells and captions reach it through their parents, so nodes
 * must be built from the top down.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Web.UI.GridControls
{
    #region ReportElement
    /// <summary>
    /// Base node of the tree: it holds the wrapped report object, the parent node, the lazily built
    /// selector and the resolved CssStyle. Subclasses decide which layout properties they actually
    /// support.
    /// </summary>
    internal abstract class ReportElement
    {
        #region constructors
        /// <summary>
        /// Used by the row, cell and caption constructors, which assign element and parent
        /// themselves and then call ApplyStyleSheet once their own fields are set.
        /// </summary>
        protected ReportElement()
        {
        }

        /// <summary>
        /// Styling runs inside this constructor, so a subclass's overrides of ApplyStyleInheritance
        /// and ApplyStyle execute before the subclass constructor body. ReportTable creates its
        /// column lists only after this returns.
        /// </summary>
        public ReportElement(object pdfElement, ReportElement parent, StyleSheet stylesheet, string classes, string styles)
        {
            this.element = pdfElement;
            this.parent = parent;
            this.stylesheet = stylesheet;
            // ApplyStyleSheet is virtual-dispatched here, so the override for the concrete type
            // runs even though that type's constructor body has not started yet.
            this.ApplyStyleSheet(classes, styles);
        }
        #endregion //constructors

		#region fields
		/// <summary>
		/// Backing store for CustomFont. It stays null unless a caller assigns a font;
		/// ReportCaption's second constructor does so before styling runs.
		/// </summary>
		private System.Drawing.Font _customFont;
		/// <summary>
		/// The wrapped report object (IGrid, IGridRow, IGridCell or IText); subclasses cast it back
		/// through TableElement, RowElement, CellElement or TextElement.
		/// </summary>
		protected object element = null;
        protected ReportElement parent = null;
        /// <summary>
        /// Created on first use by the CssSelector property. Code that touches this field directly
        /// must run after that property has been read at least once.
        /// </summary>
        protected CssSelector cssSelector = null;
        /// <summary>
        /// The style resolved by ApplyStyleSheet. It stays null when no stylesheet is reachable,
        /// and child captions test for that before reading width from their parent.
        /// </summary>
        private CssStyle style = null;
        /// <summary>
        /// Set only by the public constructor. Subclasses built with the protected constructor
        /// leave it null and override Stylesheet to read it from their parent chain.
        /// </summary>
        private StyleSheet stylesheet = null; 

		#endregion //fields

        #region properties

        #region Public

		/// <summary>
		/// Gets or sets the document Background abstraction
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Control does not support Background.
		/// </exception>
		public virtual Background Background
		{
			// Both accessors of this property, and of Borders, Height, Paddings, Margins, Width
			// and Style below, throw ArgumentException. A subclass supports a property only by
			// overriding it, and its ApplyStyle should apply only the properties it has
			// overridden.
			get
			{
				throw new ArgumentException(SR.GetString("RE_BackgroundSupportException"));
			}
			set
			{
				throw new ArgumentException(SR.GetString("RE_BackgroundSupportException"));
			}
		}

		/// <summary>
		/// Gets or sets the document Borders abstraction
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Control does not support Borders.
		/// </exception>
		public virtual Borders Borders
		{
			get
			{
				throw new ArgumentException(SR.GetString("RE_BordersSupportException"));
			}
			set
			{
				throw new ArgumentException(SR.GetString("RE_BordersSupportException"));
			}
		}

		/// <summary>
		/// Gets or sets the document height abstraction
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Control does not support Height.
		/// </exception>
		public virtual Height Height
		{
			get
			{
				throw new ArgumentException(SR.GetString("RE_HeightSupportException"));
			}
			set
			{
				throw new ArgumentException(SR.GetString("RE_HeightSupportException"));
			}
		}

		/// <summary>
		/// Gets or sets the content Padding 
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Control does not support Padding.
		/// </exception>
		public virtual Paddings Paddings
		{
			get
			{
				throw new ArgumentException(SR.GetString("RE_PaddingSupportException"));
			}
			set
			{
				throw new ArgumentException(SR.GetString("RE_PaddingSupportException"));
			}
		}

		/// <summary>
		/// Gets or sets the content Margin 
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Control does not support Margins.
		/// </exception>
		public virtual Margins Margins
		{
			get
			{
				throw new ArgumentException(SR.GetString("RE_MarginsSupportException"));
			}
			set
			{
				throw new ArgumentException(SR.GetString("RE_MarginsSupportException"));
			}
		}

		/// <summary>
		/// Gets or sets the document widht abstraction
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Control does not support Width.
		/// </exception>
		public virtual Width Width
		{
			get
			{
				throw new ArgumentException(SR.GetString("RE_WidthSupportException"));
			}
			set
			{
				throw new ArgumentException(SR.GetString("RE_WidthSupportException"));
			}
		}

		/// <summary>
		/// Gets or sets the document text style abstraction
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Control does not support Style.
		/// </exception>
		public virtual Style Style
		{
			get
			{
				throw new ArgumentException(SR.GetString("RE_StyleSupportException"));
			}
			set
			{
				throw new ArgumentException(SR.GetString("RE_StyleSupportException"));
			}
		}

		/// <summary>
		/// Gets or sets a font overriding any font style objects
		/// in the inheritance chains.
		/// </summary>
		public virtual System.Drawing.Font CustomFont
		{
			// Unlike the layout properties, CustomFont has a working default implementation on
			// every node.
			get {
				return this._customFont; 
			}
			set {
				this._customFont = value; 
			}
		}

        public object Element
        {
            get
            {
                return this.element;
            }
        }

        public ReportElement Parent
        {
            get
            {
                return this.parent;
            }
        }
              
        /// <summary>
        /// The selector is built lazily, so the first read creates an empty CssSelector. Later
        /// calls to AddClasses accumulate on that same instance for the node's lifetime.
        /// </summary>
        public CssSelector CssSelector
        {
            get
            {
                if (this.cssSelector == null)
                {
                    this.cssSelector = new CssSelector();
                }
                return this.cssSelector;
            }
        }

        public CssStyle CssStyle
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
            }
        }

        /// <summary>
        /// Virtual so that rows, cells and captions can hand back the stylesheet of the table they
        /// belong to instead of the null field.
        /// </summary>
        public virtual StyleSheet Stylesheet
        {
            get
            {
                return this.stylesheet;
            }
        }

        #endregion //Public

        #endregion //properties

        #region methods

        #region Protected
        /// <summary>
        /// Default selector build. It adds the parent's inherited classes, then the given classes,
        /// then one generated class for the inline styles, and asks the stylesheet for the combined
        /// style. With no stylesheet it returns null, and no style is applied.
        /// </summary>
        protected virtual CssStyle ApplyStyleInheritance(string classes, string styles)
        {
            if (this.Stylesheet == null)
            {
                return null;
            }

            // The CssSelector property is read before the cssSelector field is used at the
            // inline-style step, so the field is already non-null by then.
            this.CssSelector.AddInheritedClasses(this.Parent);
            this.CssSelector.AddClasses(classes);

            if (styles != null)
            {
                // The inline style text is registered with the stylesheet's InlineClasses, and
                // whatever that call returns is added to the selector like an ordinary class list.
                this.cssSelector.AddClasses(this.Stylesheet.InlineClasses.AddStyle(styles));
            } 

            return this.Stylesheet.GetStyleObject(this.CssSelector);
        }

        /// <summary>
        /// Entry point called once from every constructor: it resolves the style, attaches the
        /// stylesheet's GraphicsCache to it, and lets the subclass copy it onto the wrapped object.
        /// </summary>
        protected virtual void ApplyStyleSheet(string classes, string styles)
        {
            this.CssStyle = this.ApplyStyleInheritance(classes, styles);
            // A null style means no stylesheet was reachable; ApplyStyle is skipped entirely, so
            // the wrapped object keeps the library's defaults.
            if (this.CssStyle != null)
            {
                this.CssStyle.GraphicsCache = this.Stylesheet.GraphicsCache;
                this.ApplyStyle(this.CssStyle);
            }
        }

        /// <summary>
        /// Each subclass copies only the style parts whose target properties it overrides; calling
        /// an Apply step for a property the subclass does not override would hit a throwing base
        /// accessor.
        /// </summary>
        protected abstract void ApplyStyle(CssStyle style);
        #endregion //Protected

        #endregion //methods

    } //end ReportElement

    #endregion //ReportElement

    #region ReportTable : ReportElement
    /// <summary>
    /// Wraps an IGrid. It tracks the data columns it created itself, header columns registered from
    /// outside, and a running row counter that gives each row its zero-based index.
    /// </summary>
    internal class ReportTable: ReportElement
	{   
        #region constructor
        public ReportTable(IGrid element, ReportElement parent, 
            StyleSheet styleSheet, string classes,
            string styles) : 
            base(element, parent, styleSheet, classes, styles)
        {
            // These lists are created after the base constructor has already applied the table's
            // style, so nothing reached from ApplyStyle may depend on the columns.
            this._columns = new List<IGridColumn>();
            this._headerColumns = new List<IGridColumn>();
        }
        #endregion

        #region fields
        
        /// <summary>
        /// Post-incremented in AddRow, so the first row gets index 0. Cells use that index to
        /// decide whether to drop their top border.
        /// </summary>
        private int rowCount = 0;
        private List<IGridColumn> _columns;
        private List<IGridColumn> _headerColumns;
        private bool _autoSize;
        private bool _borderCollapse; 

        #endregion //fields

        #region properties

        #region Public 

        /// <summary>
        /// Creates the column on the wrapped grid and also records it, so that cells can later find
        /// it by position through GetColumn.
        /// </summary>
        public IGridColumn AddColumn()
        {
            IGridColumn col = TableElement.AddColumn();
            this._columns.Add(col);
            return col;
        }

        /// <summary>
        /// Out-of-range indexes return null rather than throwing; a cell's Width getter turns that
        /// null into a null width.
        /// </summary>
        public IGridColumn GetColumn(int index)
        {
            if (index < 0 || index >= this._columns.Count)
            {
                return null;
            }

            return this._columns[index];
        }

        /// <summary>
        /// Header columns are supplied by the caller rather than created here. A cell's Width
        /// setter updates the header column at the same position, if one exists.
        /// </summary>
        public void AddHeaderColumn(IGridColumn col)
        {
            this._headerColumns.Add(col);
        }

        public IGridColumn GetHeaderColumn(int index)
        {
            if (index < 0 || index >= this._headerColumns.Count)
            {
                return null;
            }

            return this._headerColumns[index];
        }

        public int ColumnCount
        {
            get
            {
                return _columns.Count;
            }
        }
        #endregion //Public 

        #region Default

        #region Base class overrides

		/// <summary>
		/// Gets or sets the document Background abstraction
		/// </summary>
		public override Background Background
		{
			// Background, Borders, Paddings, Margins and Width all forward straight to the wrapped
			// grid. These are exactly the properties that ApplyStyle below touches.
			get
			{
				return this.TableElement.Background;
			}
			set
			{
				this.TableElement.Background=value;
			}
		}
		
		/// <summary>
		/// Gets or sets the document Borders abstraction
		/// </summary>
		public override Borders Borders
		{
			get
			{
				return this.TableElement.Borders;
			}
			set
			{
				this.TableElement.Borders=value;
			}
		}

		/// <summary>
		/// Gets or sets the content Paddings 
		/// </summary>
		public override Paddings Paddings
		{
			get
			{
				return this.TableElement.Paddings;
			}
			set
			{
				this.TableElement.Paddings=value;
			}
		}

		/// <summary>
		/// Gets or sets the content Margins 
		/// </summary>
		public override Margins Margins
		{
			get
			{
				return this.TableElement.Margins;
			}
			set
			{
				this.TableElement.Margins=value;
			}
		}

		/// <summary>
		/// Gets or sets the document widht abstraction
		/// </summary>
		public override Width Width
		{
			get
			{
				return this.TableElement.Width;
			}
			set
			{
				this.TableElement.Width=value;
			}
		}

		#endregion //Base class overrides
        #endregion //Default

        #region PDF specific
        /// <summary>
        /// Casts the stored element. It works because the only constructor takes an IGrid.
        /// </summary>
        public IGrid TableElement
        {
            get
            {
                return (IGrid)this.Element;
            }
        }     
        #endregion //PDF specific

        #region Excel Specific
        /// <summary>
        /// Stored only here; captions inside this table's cells read it to choose how ApplyHeight
        /// is called.
        /// </summary>
        public bool AutoSize
        {
            get
            {
                return this._autoSize;
            }
            set
            {
                this._autoSize = value;
            }
        }

        /// <summary>
        /// When set, each cell built afterwards drops its left border unless it is in the first
        /// column, and its top border unless it is in the first row.
        /// </summary>
        public bool BorderCollapse
        {
            get
            {
                return this._borderCollapse;
            }
            set
            {
                this._borderCollapse=value;
            }
        }
        #endregion //Excel Specific

        #endregion //properties

        #region methods

        /// <summary>
        /// Adds a row to the gid table.
        /// </summary>
        /// <param name="bandClasses"></param>
        /// <param name="rowClasses"></param>
        /// <param name="styles"></param>
        /// <param name="allowSplit"></param>
        /// <returns></returns>
        public ReportElement AddRow(string bandClasses, string rowClasses, string styles, bool allowSplit)
        {
            // The row is added to the grid before the wrapper is built, because the ReportRow
            // constructor sets KeepSolid and styles on it straight away.
            IGridRow row = this.TableElement.AddRow();

            // For example, on a new table the first call creates row index 0 and leaves rowCount
            // at 1.
            return new ReportRow(row, this, this.rowCount++, bandClasses, rowClasses, styles, allowSplit);
        }
        
        #region Protected
        /// <summary>
        /// Table styling covers background, borders, padding, margins and width, matching the
        /// overridden properties above.
        /// </summary>
        protected override void ApplyStyle(CssStyle style)
        {
            style.ApplyBackground(this);
            style.ApplyBorders(this);
            style.ApplyPadding(this);
            style.ApplyMargins(this);
            style.ApplyWidth(this);
        }

        #endregion //Protected

        #endregion //methods

	}
    #endregion //ReportTable : ReportElement

    #region ReportRow : ReportElement
    /// <summary>
    /// Wraps an IGridRow. It resolves a style from band and row classes but applies nothing to the
    /// row itself; its class lists are read by its cells instead.
    /// </summary>
    internal class ReportRow: ReportElement
	{
        #region constructors
        /// <summary>
        /// The classes argument passed to ApplyStyleSheet is null, because the row's own class
        /// lists come from the _bandClasses and _rowClasses fields that are set first.
        /// </summary>
        public ReportRow(IGridRow element, ReportTable parent, int index, string bandStyleClasses, string rowStyleClasses, string styles, bool allowSplit)
        {
            this.element = element;
            this.parent = parent;
            this._bandClasses = bandStyleClasses;
            this._rowClasses = rowStyleClasses;
            this._index = index;
            // A row that may not split across pages is marked KeepSolid; allowSplit false gives
            // KeepSolid true.
            element.KeepSolid = !allowSplit;
            this.ApplyStyleSheet(null, styles);
        }
        #endregion //constructors

        #region fields

        /// <summary>
        /// Post-incremented in AddCell, so cells get indexes 0, 1, 2 and so on. A cell uses its
        /// index both to look up its column and for the border-collapse rule.
        /// </summary>
        private int cellCount = 0;
        private string _bandClasses;
        private string _rowClasses;
        private int _index;
        
        #endregion //fields

        #region properties

        #region Public
        public string BandClasses
        {
            get
            {
                return this._bandClasses;
            }
        }

        public string RowClasses
        {
            get
            {
                return _rowClasses;
            }
        }

        public IGridRow RowElement
        {
            get
            {
                return (IGridRow)this.Element;
            }
        }

        public ReportTable Table
        {
            get
            {
                return (ReportTable)this.Parent;
            }
        }

        #endregion //Public

        #region Excel Specific
        /// <summary>
        /// The stylesheet comes from the parent table, because the protected base constructor
        /// leaves the row's own field null.
        /// </summary>
        public override StyleSheet Stylesheet
        {
            get
            {
                return this.Table.Stylesheet;
            }
        }

        public int Index
        {
            get
            {
                return this._index;
            }
        }
        #endregion //Excel Specific

        #endregion //properties

        #region methods
        
        #region Public   
        
        /// <summary>
        /// The grid cell is added first, and the ReportCell constructor then styles it immediately
        /// using this row's class lists.
        /// </summary>
        public ReportCell AddCell(string columnClasses, string cellClasses, string defaultStyles, string inlineStyles)
        {
            IGridCell cell = this.RowElement.AddCell();
            ReportCell reportCell = new ReportCell(cell, this, this.cellCount++, columnClasses, cellClasses, defaultStyles, inlineStyles);
            return reportCell;
        }

        #endregion //Public
        
        #region Protected
        /// <summary>
        /// Unlike the base version, this override adds no inherited classes from the table; the
        /// selector is the band classes plus the row classes, plus a generated class for any inline
        /// styles.
        /// </summary>
        protected override CssStyle ApplyStyleInheritance(string classes, string styles)
        {
            if (this.Stylesheet == null)
            {
                return null;
            }

            // Going through the CssSelector property here creates the selector, so the direct uses
            // of cssSelector further down see a non-null field.
            this.CssSelector.AddClasses(BandClasses);
            this.CssSelector.AddClasses(RowClasses);

            if (styles != null)
            {
                string inlineClasses = this.Stylesheet.InlineClasses.AddStyle(styles);  
                this.cssSelector.AddClasses(inlineClasses);
                // The generated inline class is appended to the row classes, so cells built later
                // pick up the row's inline styles through RowClasses. For example, a row with
                // classes "r" becomes "r X", where X is the returned name.
                this._rowClasses += " " + inlineClasses;
            }
      
            return this.Stylesheet.GetStyleObject(this.CssSelector);
        }

        /// <summary>
        /// Intentionally empty: the row's resolved style is not pushed onto IGridRow, and row-level
        /// looks reach the output only through the cells' selectors.
        /// </summary>
        protected override void ApplyStyle(CssStyle style)
        {
        }
        
        #endregion //Protected

        #endregion //methods

	}
    #endregion //ReportRow : ReportElement

    #region ReportCell : ReportElement
    /// <summary>
    /// Wraps an IGridCell. It combines default, band, column, row, cell and inline styles into one
    /// selector, and it maps its width onto the table column at the same position.
    /// </summary>
    internal class ReportCell: ReportElement
	{
        #region fields

        /// <summary>
        /// Style text that is registered as an inline class ahead of all other classes in this
        /// cell's selector.
        /// </summary>
        private string defaultStyles;
        private string _columnClasses;
        private string _cellClasses;
        private int _index;
        
        #endregion //fields

        #region constructors
        public ReportCell(IGridCell element, ReportRow parent, int index, string columnClasses, string cellClasses, string defaultStyles, string inlineStyles)
        {
            this.element = element;
            this.parent = parent;
            this._cellClasses = cellClasses;
            this._columnClasses = columnClasses;            
            this._index = index;
            this.defaultStyles = defaultStyles;
            // Only the inline styles are passed on; the class lists are read from the fields
            // assigned above, so those assignments must stay before this call.
            this.ApplyStyleSheet(null, inlineStyles);
        }
        #endregion //constructors

        #region Properties

        #region Private

        /// <summary>
        /// Looks up the table column by this cell's position index. A cell past the last created
        /// column gets null.
        /// </summary>
        private IGridColumn Column
        {
            get
            {
                return this.Row.Table.GetColumn(this._index);
            }
        }

        private IGridColumn HeaderColumn
        {
            get
            {
                return this.Row.Table.GetHeaderColumn(this._index);
            }
        }

        #endregion //Private

        #region Public
        #region Base class overrides
		/// <summary>
		/// Gets or sets the document Background abstraction
		/// </summary>
        public override Background Background
		{
			get
			{
				return this.CellElement.Background;
			}
			set
			{
				this.CellElement.Background=value;
			}
		}
		
		/// <summary>
		/// Gets or sets the document Borders abstraction
		/// </summary>
        public override Borders Borders
		{
			get
			{
				return this.CellElement.Borders;
			}
			set
			{
				this.CellElement.Borders=value;
			}
		}

		/// <summary>
		/// Gets or sets the content Paddings 
		/// </summary>
        public override Paddings Paddings
		{
			get
			{
				return this.CellElement.Paddings;
			}
			set
			{
				this.CellElement.Paddings=value;
			}
		}

		/// <summary>
		/// Gets or sets the document Alignment abstraction
		/// </summary>
        public ContentAlignment Alignment 
		{
			get
			{
				return this.CellElement.Alignment;
			}
			set
			{
				this.CellElement.Alignment=value;
			}
		}

		/// <summary>
		/// Gets or sets the document width abstraction
		/// </summary>
        public override Width Width
		{
			// Width is not stored on the cell; it is read from the matching table column, and null
			// is returned when there is no such column.
			get
			{
                IGridColumn c = this.Column;
                if (c != null)
                {
                    return c.Width;
                }

                return null;
			}
			// Setting a cell's width resizes the whole data column and the matching header column,
			// so the last cell styled in a column decides that column's width.
			set
			{
                IGridColumn c = this.Column;
                if (c != null)
                {
                    c.Width = value;
                }

                IGridColumn hc = this.HeaderColumn;
                if (hc != null)
                {
                    hc.Width = value;
                }
            }
		}

        /// <summary>
        /// Gets or sets the number of columns that cell takes.
        /// </summary>
        public int ColSpan
        {
            // ColSpan and RowSpan pass straight through to the wrapped grid cell; the index used
            // for column lookup does not take spans into account.
            get
            {
                return this.CellElement.ColSpan;
            }
            set
            {
                this.CellElement.ColSpan = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of rows that cell takes.
        /// </summary>
        public int RowSpan
        {
            get
            {
                return this.CellElement.RowSpan;
            }
            set
            {
                this.CellElement.RowSpan = value;
            }
        }

        #endregion //Base class overrides
        #region Excel Specific
        public string ColumnClasses
        {
            get
            {
                return _columnClasses;
            }
        }

        public string CellClasses
        {
            get
            {
                return _cellClasses;
            }
        }

        public IGridCell CellElement
        {
            get
            {
                return (IGridCell)this.Element;
            }
        }

        public ReportRow Row
        {
            get
            {
                return (ReportRow)this.Parent;
            }
        }

        /// <summary>
        /// The stylesheet is taken from the owning table through the row, because rows and cells
        /// carry no stylesheet of their own.
        /// </summary>
        public override StyleSheet Stylesheet
        {
            get
            {
                return this.Row.Table.Stylesheet;
            }
        }

        public int Index
        {
            get
            {
                return this._index;
            }
        }
        #endregion //Excel Specific

        #endregion //Public

        #endregion //Properties

        #region methods     
        #region Public   
        /// <summary>
        /// Same as the two-argument overload, but the caption receives the font as its CustomFont
        /// before it styles itself.
        /// </summary>
        public ReportCaption AddText(string text, string url, System.Drawing.Font customFont)
        {
            IText txt = CellElement.AddText();
            return new ReportCaption(text, url, txt, this, customFont);
        }        

        public ReportCaption AddText(string text, string url)
        {
            IText txt = CellElement.AddText();
            return new ReportCaption(text, url, txt, this);
        }

        /// <summary>
        /// Nested tables get their stylesheet from this cell, and this cell becomes the new table's
        /// parent, so inherited classes flow through it.
        /// </summary>
        public ReportTable AddTable(string classes, string styles)
        {
            IGrid grid = this.CellElement.AddGrid();
            return new ReportTable(grid, this, this.Stylesheet, classes, styles);
        }
        #endregion //Public
        #region Protected
        /// <summary>
        /// Builds the selector in a fixed order: default styles, band classes, column classes, row
        /// classes (which already include the row's inline class), cell classes, and finally one
        /// generated class holding the inline styles plus any border-collapse overrides.
        /// </summary>
        protected override CssStyle ApplyStyleInheritance(string classes, string styles)
        {
            if (this.Stylesheet == null)
            {
                return null;
            }

            // ================
            // Pdf
            // ================
            // styles gets applied to both the header and the items              
            if (!string.IsNullOrEmpty(this.defaultStyles))
            {
                // Default styles are added only when non-empty, which keeps empty strings from
                // being registered as inline classes.
                this.CssSelector.AddClasses(this.Stylesheet.InlineClasses.AddStyle(this.defaultStyles.ToString()));
            }
            this.CssSelector.AddClasses(this.Row.BandClasses);
            this.CssSelector.AddClasses(this.ColumnClasses);
            this.CssSelector.AddClasses(this.Row.RowClasses);
            this.CssSelector.AddClasses(this.CellClasses);
           
            // The optional styles are gathered in a StyleBuilder so that the border-collapse rules
            // can be added to the caller's inline styles as one generated class.
            StyleBuilder optional = new StyleBuilder();
            optional.AddStyle(styles);

            // ================
            // Excel
            // ================            
            // if the table is using border-collapace we need to add a special style to remove the border on specific cells.
            // this allows the collasping effect.
            if (this.Row.Table.BorderCollapse)
            {
                // In a collapsed table the cell in column 0 keeps its left border. For example,
                // the cell at row 2, column 3 drops both its left and top borders, while the cell
                // at row 0, column 0 keeps all of them.
                if (this.Index != 0)
                {
                    optional.AddStyle("border-left-style", "none");
                }
                if (this.Row.Index != 0)
                {
                    optional.AddStyle("border-top-style", "none");
                }
            }
            // The generated class is added last and is registered even when no inline or collapse
            // styles were collected.
            this.CssSelector.AddClasses(this.Stylesheet.InlineClasses.AddStyle(optional.ToString()));

            return this.Stylesheet.GetStyleObject(this.CssSelector);
        }

        /// <summary>
        /// Cell styling covers background, borders, padding, alignment and width. The width step
        /// resizes the shared column through the Width setter above.
        /// </summary>
        protected override void ApplyStyle(CssStyle style)
        {
            style.ApplyBackground(this);
            style.ApplyBorders(this);
            style.ApplyPadding(this);
            style.ApplyAlignment(this);
            style.ApplyWidth(this);
        }
        #endregion //Protected

        #endregion //methods

    } //ReportCell : ReportElement
    #endregion

    #region ReportCaption : ReportElement
    /// <summary>
    /// Wraps an IText holding one piece of text or a hyperlink, and styles it from its parent's
    /// inherited classes. When the parent is a styled cell, it also takes a width from that cell.
    /// </summary>
    internal class ReportCaption: ReportElement
	{
        #region fields
        private string _text;
        #endregion //fields

        #region constructors
        /// <summary>
        /// Shares Apply with the font overload, and the text content is added before styling runs.
        /// </summary>
        public ReportCaption(string text, string url, IText element, ReportElement parent)
        {
            this.element = element;
            this.parent = parent;
            this._text = text;
            Apply(text, element, url);

        }
        public ReportCaption(string text, string url, IText element, ReportElement parent, System.Drawing.Font customFont)
        {
            this.element = element;
            this.parent = parent;
            this._text = text;
            // CustomFont is assigned before Apply, so it is already in place when ApplyStyleSheet
            // and ApplyFont run.
            this.CustomFont = customFont;
            Apply(text, element, url);
        }

        /// <summary>
        /// Adds the text with the element's current Style, as a Hyperlink when a URL is given, and
        /// then resolves and applies the stylesheet with no extra classes or inline styles.
        /// </summary>
        private void Apply(string text, IText element, string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                this.TextElement.AddContent(text, element.Style);
            }
            else
            {
                this.TextElement.AddContent(text, element.Style, new Hyperlink(url));
            }
            // Styling runs after the content is added, so later font, width and height changes act
            // on text that already exists.
            this.ApplyStyleSheet(null, null);
        }
        #endregion //constructors

        #region Properties
        #region Base class overrides
		/// <summary>
		/// Gets the Stylesheet.  Returns the stylesheet of the parent ReportElement
		/// </summary>
		public override StyleSheet Stylesheet
		{
			// Resolved from the parent, which is a cell when the caption is built through AddText.
			// A caption with no parent would fail here.
			get
			{
                return this.Parent.Stylesheet;
			}
		}

        /// <summary>
        /// Adds the parent's inherited classes, then one generated class for the inline styles.
        /// When the parent is a cell with a resolved style, a width rule taken from that cell is
        /// appended to the styles first.
        /// </summary>
        protected override CssStyle ApplyStyleInheritance(string classes, string styles)
        {
            if (this.Stylesheet == null)
            {
                return null;
            }
            // Reading the CssSelector property here creates the selector, so the direct
            // cssSelector use below is safe.
            this.CssSelector.AddInheritedClasses(this.Parent);

            // only set the F1 pdf parent element if it is an actual ReportCell,
            // it could be that we are rendering a progress bar inside a cell's
            // ReportTable, in which case we don't want to set the width based
            // on the cell width.
            if (this.Parent is ReportCell && this.parent.CssStyle != null)
            {
                StyleBuilder propStyles = new StyleBuilder();
                
                // set the width of this caption, which is typically showing the text, to the width of the cell
                // because transparncy might be on, widths have to be specified here for the text
                double px;
                // An empty parent width adds nothing, so the caption keeps whatever width its own
                // classes give it.
                if (!Parent.CssStyle.Width.IsEmpty)
                {
                    if (Parent.CssStyle.Width.Type == System.Web.UI.WebControls.UnitType.Pixel)
                    {
                        // A pixel width is copied as is: a cell resolved to 120px gives the
                        // caption "width" "120px".
                        px = parent.CssStyle.Width.Value;
                        propStyles.AddStyle("width", px.ToString() + "px");
                    }
                    else
                    {
                        // Any non-pixel unit, such as 50%, becomes 100%, so the text fills
                        // whatever width the cell ends up with.
                        propStyles.AddStyle("width", "100%");
                    }
                }
                
                if (propStyles.HasStyles)
                {
                    // The width rule is appended after any caller-supplied styles within the same
                    // inline string.
                    styles += " " + propStyles.ToString();
                }
            }
            cssSelector.AddClasses(this.Stylesheet.InlineClasses.AddStyle(styles));

            return this.Stylesheet.GetStyleObject(CssSelector);

        }

		/// <summary>
		/// Caption styling covers font, alignment, width and then height. Whether height is
		/// auto-sized depends on the table that holds the parent cell.
		/// </summary>
		protected override void ApplyStyle(CssStyle style)
        {
            style.ApplyFont(this);
            style.ApplyAlignment(this);
            style.ApplyWidth(this);

            // only set the F1 pdf parent element if it is an actual ReportCell,
            // it could be that we are rendering a progress bar inside a cell's
            // ReportTable, in which case we don't want to set the height based
            // on the cell height.
            if (this.Parent is ReportCell && this.parent.CssStyle != null)
            {
                // Only a caption inside a styled cell follows the table's AutoSize flag; every
                // other caption is always auto-sized by the else branch.
                bool autosize = ((ReportCell)this.Parent).Row.Table.AutoSize;
                style.ApplyHeight(this,autosize);
            }
            else
            {
                style.ApplyHeight(this,true);
            }
        }

		/// <summary>
		/// Gets or sets the Width. 
		/// </summary>
		/// <remarks>
		/// This is used to set the width of text embedded inside barcode, checkbox and progressbar
		/// </remarks>
        public override Width Width
		{
			// This Width, Borders, Height and Style forward to the IText. They are the properties
			// this caption's ApplyStyle relies on; the base versions throw.
			get
			{
				return this.TextElement.Width;
			}
			set
			{
				this.TextElement.Width=value;
			}
		}

		/// <summary>
		/// Gets or sets the document Borders abstraction
		/// </summary>
        public override Borders Borders
		{
			get
			{
				return this.TextElement.Borders;
			}
			set
			{
				this.TextElement.Borders=value;
			}
		}

		/// <summary>
		/// Gets or sets the document height abstraction
		/// </summary>
        public override Height Height
		{
			get
			{
				return this.TextElement.Height;
			}
			set
			{
				this.TextElement.Height=value;
			}
		}

		/// <summary>
		/// Gets or sets the document text style abstraction
		/// </summary>
        public override Style Style
		{
			get
			{
				return this.TextElement.Style;
			}
			set
			{
				this.TextElement.Style=value;
			}
		}
        #endregion //Base class overrides
        #region PDF specific
        /// <summary>
        /// Text alignment comes from the IText element and has a different type from the cell's
        /// ContentAlignment.
        /// </summary>
        public TextAlignment Alignment
        {
            get
            {
                return this.TextElement.Alignment;
            }
            set
            {
                this.TextElement.Alignment = value;
            }
        }

        #endregion //PDF specific
        #region Excel specific
        /// <summary>
        /// The raw text passed to the constructor, kept separately from the content added to the
        /// IText element.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
        }
        #endregion //Excel specific

        /// <summary>
        /// Casts the stored element. Both constructors take an IText, so the cast holds.
        /// </summary>
        public IText TextElement
        {
            get
            {
                return (IText)this.Element;
            }
        }

        #endregion //Properties

	}
    #endregion //ReportCaption : ReportElement

}
