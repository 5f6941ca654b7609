using System;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.GridControls;


namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	///  Provides data for no specific events.
	/// </summary>
	/// <remarks>
	/// <p class="body">The UltraWebGrid allows registering for notifications when important events occur. The delegates defining the event handler's scope take as a second parameter an instance of an event argument object derived from the EventArgs class. The System.EventArgs class is the base class for all other event argument classes. Some events simply notify their delegates that an event has occurred. These events pass event arguments of type EventArgs, so to the event handler, or will include identifying information on the event that raised the event only.</p>
	/// </remarks>
	public class RenderEventArgs : EventArgs
	{
		private System.Web.UI.HtmlTextWriter _writer = null;
		/// <summary>
		/// Stays null when the single-argument constructor is used. Handlers must check XmlWriter
		/// before writing XML.
		/// </summary>
		private System.Xml.XmlTextWriter _xmlWriter = null;

		/// <summary>
		/// Creates an instance of the RenderEventArgs class.
		/// </summary>
		/// <param name="writer">HtmlTextWriter for rendering.</param>
		public RenderEventArgs(System.Web.UI.HtmlTextWriter writer)
		{
			_writer = writer;
		}

		/// <summary>
		/// Creates an instance of the RenderEventArgs class in Xsl rendering.
		/// </summary>
		/// <param name="writer">HtmlTextWriter for rendering.</param>
		/// <param name="xmlWriter">XmlTextWriter to render xml for XSL.</param>
		public RenderEventArgs(System.Web.UI.HtmlTextWriter writer, System.Xml.XmlTextWriter xmlWriter)
		{
			_writer = writer;
			_xmlWriter = xmlWriter;
		}

		public System.Web.UI.HtmlTextWriter Writer
		{
			get { return _writer; }
		}

		/// <summary>
		/// Gets an XmlTextWriter, which can be used to render XML for XSLT.
		/// </summary>
		public System.Xml.XmlTextWriter XmlWriter
		{
			get { return _xmlWriter; }
		}
	}
	/// <summary>
	///  Provides data for the Rendering event
	/// </summary>
	/// <remarks>
	/// <p class="body">The UltraWebGrid allows registering for notifications when important events occur. The delegates defining the event handler's scope take as a second parameter an instance of an event argument object derived from the EventArgs class. The System.EventArgs class is the base class for all other event argument classes. Some events simply notify their delegates that an event has occurred. These events pass event arguments of type EventArgs, so to the event handler, or will include identifying information on the event that raised the event only.</p>
	/// </remarks>
	public class RenderingEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Setting the inherited Cancel property is how a handler reports that normal rendering
		/// should be skipped.
		/// </summary>
		private System.Web.UI.HtmlTextWriter _writer = null;
		///<summary>
		///Creates an instance of the RenderingEventArgs class
		///</summary>
		///<param name = "writer">The HtmlTextWriter for rendering.</param>
		public RenderingEventArgs(System.Web.UI.HtmlTextWriter writer)
		{
			_writer = writer;
		}
        /// <summary>
        /// Gets the HtmlTextWriter for rendering.
        /// </summary>
		public System.Web.UI.HtmlTextWriter Writer
		{
			get { return _writer; }
		}
	}
	/// <summary>
	///  Provides data for the ClientRecordTemplateRendering event
	/// </summary>
	/// <remarks>
	/// <p class="body">The UltraWebGrid allows registering for notifications when important events occur. The delegates defining the event handler's scope take as a second parameter an instance of an event argument object derived from the EventArgs class. The System.EventArgs class is the base class for all other event argument classes. Some events simply notify their delegates that an event has occurred. These events pass event arguments of type EventArgs, so to the event handler, or will include identifying information on the event that raised the event only.</p>
	/// </remarks>
	public class ClientRecordTemplateRenderingEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// This is the builder the caller passed in, not a copy. Anything a handler appends or
		/// removes changes the row template being rendered.
		/// </summary>
		private StringBuilder _strBuilder = null;

		/// <summary>
		/// Creates an instance of the ClientRecordTemplateRenderingEventArgs class
		/// </summary>
		/// <param name="strBuilder">The StringBuilder used for the render</param>
        public ClientRecordTemplateRenderingEventArgs(StringBuilder strBuilder)
		{
			_strBuilder = strBuilder;
		}


		/// <summary>
		/// Gets the StringBuilder used to render the client row template for rows.
        /// Do not modify unless there is absolutely no other way to achieve your objectives and you understand the consequences of modifying templates.
		/// </summary>
		public StringBuilder RowTemplateBuilder
		{
			get { return _strBuilder; }
		}

	}

	/// <summary>
	///  Provides data for the LoadAllTemplates event handler.
	/// </summary>
	/// <remarks>
	/// <p class="body">Event data for the LoadAllTemplates event handler.</p>
	/// </remarks>
	public class StringBuilderEventArgs : System.EventArgs
	{
		/// <summary>
		/// The same StringBuilder reference passed to the constructor. Every handler appends to one
		/// shared buffer, so handler order decides the order of the text.
		/// </summary>
		private StringBuilder _strBuilder = null;

		/// <summary>
		/// Creates an instance of the StringBuilderEventArgs class
		/// </summary>
		/// <param name="strBuilder">The StringBuilder used for loading templates</param>
		public StringBuilderEventArgs(StringBuilder strBuilder)
		{
			_strBuilder = strBuilder;
		}

		/// <summary>
		/// Gets the StringBuilder object that is used for all loaded templates
		/// </summary>
		public StringBuilder StrBuilder
		{
			get { return _strBuilder; }
		}
	}

	/// <summary>
	///  Provides data for the RegisterScripts event handler.
	/// </summary>
	/// <remarks>
	/// <p class="body">Event data for the RegisterScripts event handler.</p>
	/// </remarks>
	public class RegisterScriptsEventArgs : System.EventArgs
	{
		/// <summary>
		/// This is the caller's list itself. References added here go straight into the set being
		/// registered, and a null list stays null.
		/// </summary>
		private List<System.Web.UI.ScriptReference> _scriptReferences = null;

        /// <summary>
        /// Creates an instance of the RegisterScriptsEventArgs class
        /// </summary>
        /// <param name="scriptReferences">The scriptReferences collection used for registering scripts</param>
		public RegisterScriptsEventArgs(List<ScriptReference> scriptReferences)
		{
            _scriptReferences = scriptReferences;
		}

        /// <summary>
        /// Gets the scriptReferences collection that is used for ALL scripts registration
        /// </summary>
        public List<ScriptReference> ScriptReferences
		{
            get { return _scriptReferences; }
		}
	}


	/// <summary>
	/// This event argument is used in all Xml event methods
	/// </summary>
	public class RenderingXslEventArgs : System.EventArgs
	{
		private XmlTextWriter _writer;

		///<summary>
		///The standard constructor
		///</summary>
		protected RenderingXslEventArgs()
		{
			_writer = null;
		}

		///<summary>
		///Overloaded constructor
		///</summary>
		public RenderingXslEventArgs(XmlTextWriter writer)
		{
			_writer = writer;
		}

		/// <summary>
		/// XML Writer
		/// </summary>
		public XmlTextWriter Writer
		{
			get { return _writer; }
		}
	}

	/// <summary>
	/// Event argument class for cancellable Xsl events.
	/// </summary>
	public class CancelRenderingXslEventArgs : RenderingXslEventArgs
	{
		/// <summary>
		/// Defaults to false. This type derives from RenderingXslEventArgs rather than
		/// CancelEventArgs, so it carries its own flag.
		/// </summary>
		private bool _cancel;

		/// <summary>
		/// Leaves Writer null through the protected base constructor.
		/// </summary>
		protected CancelRenderingXslEventArgs()
		{
		}

		public CancelRenderingXslEventArgs(XmlTextWriter writer)
			: base(writer)
		{
		}

		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}

    /// <summary>
    /// Event argument class for the RenderingRowSelector event.
    /// </summary>
    public class RenderingRowSelectorXslEventArgs : RenderingXslEventArgs
    {
        /// <summary>
        /// This field and the Writer property below hide the base Writer. Both return the writer
        /// given to the constructor, so they read the same until one side is changed on its own.
        /// </summary>
        private XmlTextWriter _writer;
        private string _cssClass;
        private string _expansionColumnCss;

        /// <summary>
        /// Instantiates a new RenderingRowSelectorXslEventArgs object.
        /// </summary>
        /// <param name="writer">XML Writer</param>
        /// <param name="cssClass">Css class</param>
        /// <param name="expansionColumnCss">Css class of expansion column</param>
        public RenderingRowSelectorXslEventArgs(XmlTextWriter writer, string cssClass, string expansionColumnCss)
            : base(writer)
        {
            _writer = writer;
            _cssClass = cssClass;
            _expansionColumnCss = expansionColumnCss;
        }

        /// <summary>
        /// XML Writer.
        /// </summary>
        public XmlTextWriter Writer
        {
            get { return this._writer; }
        }

        /// <summary>
        /// Css class.
        /// </summary>
        public string CssClass
        {
            get { return this._cssClass; }
        }

        /// <summary>
        /// Css class of expansion column.
        /// </summary>
        public string ExpansionColumnCss
        {
            get { return this._expansionColumnCss; }
        }
    }

	/// <summary>
	/// Event argument class for cancellable Xsl events.
	/// </summary>
	public class XslRenderingEventArgs : System.ComponentModel.CancelEventArgs
	{
		private XmlTextWriter _writer;

		/// <summary>
		/// Cancel is inherited from CancelEventArgs and starts false.
		/// </summary>
		public XslRenderingEventArgs(XmlTextWriter writer)
		{
			_writer = writer;
		}

		/// <summary>
		/// XML Writer
		/// </summary>
		public XmlTextWriter Writer
		{
			get { return _writer; }
		}
	}

	/// <summary>
	/// Event argument class for RecordItemsRendering event
	/// </summary>
	public class RecordItemsRenderingEventArgs : XslRenderingEventArgs
	{
		/// <summary>
		/// True when the record being written is the add-new row rather than a data record.
		/// </summary>
		private bool _isAddNewRow;

		///<summary>
		///Constructor for RecordItemsRenderingEventArgs
		///</summary>
		public RecordItemsRenderingEventArgs(XmlTextWriter writer, bool isAddNewRow)
			: base(writer)
		{
			_isAddNewRow = isAddNewRow;
		}

		/// <summary>
		/// Checks if Generating row is Add New Row
		/// </summary>
		public bool RenderingForAddNewRow
		{
			get { return _isAddNewRow; }
		}
	}

	/// <summary>
	/// Event argument class for CapRendering event.
	/// </summary>
	public class XslCapRenderingEventArgs : XslRenderingEventArgs
	{
		/// <summary>
		/// Both flags are fixed at construction, so handlers can read them but not change them.
		/// </summary>
		private bool _isSizeRow;
		private bool _isTop;

		/// <summary>
		/// Constructor for XslCapRenderingEventArgs
		/// </summary>
		public XslCapRenderingEventArgs(XmlTextWriter writer, bool isSizeRow, bool isTop)
			: base(writer)
		{
			_isSizeRow = isSizeRow;
			_isTop = isTop;
		}

		/// <summary>
		/// Check if this is a Size Row
		/// </summary>
		public bool IsSizeRow
		{
			get { return _isSizeRow; }
		}

		/// <summary>
		/// Check if this is Top Cap Rendering
		/// </summary>
		public bool IsTop
		{
			get { return _isTop; }
		}
	}


	/// <summary>
	/// Event arguments for the RecordUpdated event
	/// </summary>
	public class RecordUpdatedEventArgs : System.EventArgs
	{
		private bool _forcedDataBound;

		/// <summary>
		/// Gets or sets whether a data bind was forced.
		/// </summary>
		public bool ForcedDataBound
		{
			get { return _forcedDataBound; }
			set { _forcedDataBound = value; }
		}
	}

	public class ColumnEventArgs : System.EventArgs
	{
		/// <summary>
		/// The setter lets a handler swap the column that the raising code reads back afterwards.
		/// </summary>
		private GridField _column;

		public ColumnEventArgs(GridField column)
		{
			_column = column;
		}

		public GridField Column
		{
			get { return _column; }
			set { _column = value; }
		}
	}


	public class CalculatingProjectedInnerTableWidthEventArgs : System.EventArgs
	{
		/// <summary>
		/// Starts as default(Unit), which is Unit.Empty, until a handler assigns a width.
		/// </summary>
		private System.Web.UI.WebControls.Unit _width;

		public CalculatingProjectedInnerTableWidthEventArgs() : base()
		{
		}

		public System.Web.UI.WebControls.Unit Width
		{
			get { return _width; }
			set { _width = value; }
		}
	}

	public class BeforeOuterTableRenderEventArgs : System.EventArgs
	{
		/// <summary>
		/// The writer is the same instance used for the rest of the output. Whatever a handler
		/// writes lands before the outer table markup.
		/// </summary>
		private System.Web.UI.HtmlTextWriter _writer;

		public BeforeOuterTableRenderEventArgs(System.Web.UI.HtmlTextWriter writer) : base()
		{
			_writer = writer;
		}

		public System.Web.UI.HtmlTextWriter Writer
		{
			get { return _writer; }
		}
	}




	/// <summary>
	/// Event argument class for FilterItemMatchTemplateEvent event.
	/// </summary>
	public class FilterItemMatchTemplateEventArgs : XslRenderingEventArgs
	{
		/// <summary>
		/// Can be null if the constructor received null. Check before invoking.
		/// </summary>
		GridBehaviorEvents.RenderFilterItemXml _renderFilterItemXml;

		public FilterItemMatchTemplateEventArgs(System.Xml.XmlTextWriter writer, GridBehaviorEvents.RenderFilterItemXml itemXmlRenderFunction)
			: base(writer)
		{
			_renderFilterItemXml = itemXmlRenderFunction;
		}

		/// <summary>
		/// Function that will render all items of a filter.
		/// </summary>
		public GridBehaviorEvents.RenderFilterItemXml RenderFilterItemXml
		{
			get { return _renderFilterItemXml; }
		}
	}


	/// <summary>
	///  Provides data for the FormatCellValue event handler.
	/// </summary>
	/// <remarks>
	/// <p class="body">The UltraWebGrid allows registering for notifications when important events occur. The delegates defining the event handler's scope take as a second parameter an instance of an event argument object derived from the EventArgs class. The System.EventArgs class is the base class for all other event argument classes. Some events simply notify their delegates that an event has occurred. These events pass event arguments of type EventArgs, so to the event handler, or will include identifying information on the event that raised the event only.</p>
	/// </remarks>
	public class FormatCellValueEventArgs : System.ComponentModel.CancelEventArgs
	{
		private GridField _field;
		private object _value;
		/// <summary>
		/// Stays null until a handler assigns it. Code that reads it has to tell "not set" apart
		/// from an empty string.
		/// </summary>
		private string _text;

		/// <summary>
		/// Creates an instance of the FormatCellValueEventArgs class
		/// </summary>
		/// <param name="field">The field for which to format a value</param>
		/// <param name="value">The value to format</param>
		public FormatCellValueEventArgs(GridField field, object value)
		{
			_field = field;
			_value = value;
		}

		/// <summary>
		/// The field (column) for which to format a value
		/// </summary>
		public GridField Field
		{
			get { return _field; }
		}
		/// <summary>
		/// The value to format
		/// </summary>
		public object Value
		{
			get { return _value; }
		}
		/// <summary>
		/// Gets or sets the value as text.
		/// </summary>
		/// <value>The text.</value>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}
	}

	/// <summary>
	/// Data source event arguments used to designate what type of objects in data source collection are used.
	/// </summary>
	public class DataSourceEventArgs : System.EventArgs
	{
		private object _dataSource;
		/// <summary>
		/// All three flags start false. Handlers set them to tell the raising code which collection
		/// interfaces the data source has to provide.
		/// </summary>
		private bool _requireSummary;
		private bool _requireSortableCol;
		private bool _requireFilterableCol;

		/// <summary>
		/// Data source being passed
		/// </summary>
		public DataSourceEventArgs(object dataSource)
		{
			_dataSource = dataSource;
		}

		/// <summary>
		/// Data source for which summary features are required
		/// </summary>
		public object DataSource
		{
			get { return _dataSource; }
		}
		/// <summary>
		/// Flag that is returned to designate if filters are required to be based off ISummaries interface
		/// </summary>
		public bool RequireSummary
		{
			get { return _requireSummary; }
			set { _requireSummary = value; }
		}

		/// <summary>
		/// Flag that is returned to designate if a sortable collection is required
		/// </summary>
		public bool RequireSortableCollection
		{
			get { return _requireSortableCol; }
			set { _requireSortableCol = value; }
		}

		/// <summary>
		/// Flag that is returned to designate if interface needed to be returned is IFilterableCollection
		/// </summary>
        public bool RequireFilterableCollection
        {
            get { return _requireFilterableCol; }
            set { _requireFilterableCol = value; }
        }
    }

	/// <summary>
	/// Event argument class for calculating colSpan for footer  
	/// This is used by excel like cell merging because default calculation is unable to account for cell merging.
	/// </summary>
	public class SpanCalculatingEventArgs : System.EventArgs
	{
		/// <summary>
		/// Holds the computed span. A handler may overwrite it when merged cells make the default
		/// count wrong.
		/// </summary>
		private int _colSpan;

		///<summary>
		///Overload constructor for
		///</summary>
		public SpanCalculatingEventArgs(int colSpan)
		{
			_colSpan = colSpan;
		}

		///<summary>
		///Simple Construtor
		///</summary>
		public SpanCalculatingEventArgs()
		{
			// Zero is the start value when no span has been computed yet.
			_colSpan = 0;
		}

		///<summary>
		///Property used to obtain Colspan.
		///</summary>
		public int ColSpan
		{
			get { return _colSpan; }
			set { _colSpan = value; }
		}
	}

	/// <summary>
	/// Event argument class for calculating attributes on the cell.  
	/// This can be used to override attributes such as style, CSS class, and adding more attributes
	/// for custom client side events.
	/// </summary>
	public class GeneratingCellAttributesEventArgs : StringBuilderEventArgs
	{
		/// <summary>
		/// The attribute text is built in the inherited StrBuilder. A handler appends attributes
		/// there for this cell.
		/// </summary>
		private GridRecordItem _cell;

		///<summary>
		///Overload constructor for
		///</summary>
		public GeneratingCellAttributesEventArgs(StringBuilder builder, GridRecordItem cell)
			: base(builder)
		{
			_cell = cell;
		}

		///<summary>
		///Property for the cell that is being rendered.
		///</summary>
		public GridRecordItem Cell
		{
			get{return _cell;}
		}

	}


	/// <summary>
	/// Event argument class for GroupingWalkRow event.  This is used for grouping only.
	/// </summary>
	public class GroupingWalkRowInternalEventArgs : System.EventArgs
	{
		private ContainerGridRecord _row;
		/// <summary>
		/// The dictionary is passed by reference. Changes a handler makes are visible to the
		/// grouping code that supplied it.
		/// </summary>
		private Dictionary<string, Hashtable> _columnData;
		private bool _prevRowExpanded;
		private bool _endsGroup;

		///<summary>
		///Overload constructor for
		///</summary>
		public GroupingWalkRowInternalEventArgs(ContainerGridRecord row, Dictionary<string, Hashtable> columnData, bool previousRowExpanded, bool endsGroup)
		{
			_row = row;
			_columnData = columnData;
			_prevRowExpanded = previousRowExpanded;
			_endsGroup = endsGroup;
		}

		///<summary>
		///Property for the row being rendered.
		///</summary>
		public ContainerGridRecord Row
		{
			get { return _row;}
		}
		///<summary>
		///Property for the column data of the row being rendered.
		///</summary>
		public Dictionary<string, Hashtable> ColumnData
		{
			get { return _columnData;}
		}
		///<summary>
		///Property noting whether the previous row was expanded.
		///</summary>
		public bool PreviousRowExpanded
		{
			get { return _prevRowExpanded; }
		}
		///<summary>
		///Property noting whether the row ends the current group.
		///</summary>
		public bool EndsCurrentGroup
		{
			get { return _endsGroup; }
		}
	}

	/// <summary>
	/// Event argument for generation of footer attributes. 
	/// This event is entirely for not breaking merged cells with grouping 
	/// as group expansions don't trigger a postback. This event is similar
	/// to a client-side render event.
	/// </summary>
	public class GeneratingFooterAttributesEventArgs : System.EventArgs
	{

		/// <summary>
		/// Sibling may be null when the footer has no neighbour. The constructor accepts whatever
		/// it is given.
		/// </summary>
		GridFieldFooterCaption _footer;
		GridFieldFooterCaption _sibling;

		/// <summary>
		/// Constructor for the GeneratingFooterAttributesEventArgs class
		/// </summary>
		public GeneratingFooterAttributesEventArgs(GridFieldFooterCaption footer, GridFieldFooterCaption sibling)
		{
			_footer = footer;
			_sibling = sibling;
		}

		/// <summary>
		/// Property for the current GridFieldFooter event object.
		/// </summary>
		public GridFieldFooterCaption Footer
		{
			get { return _footer; }
		}

		/// <summary>
		/// Property for the sibling GridFieldFooteer event object.
		/// </summary>
		public GridFieldFooterCaption Sibling
		{
			get { return _sibling; }
		}
	}
}
