using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Xml;
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A class that abstracts the events of the WebDataGrid UI to make them more easily accessible through a single object.
	/// </summary>
	public class GridBehaviorEvents
	{
		/// <summary>
		/// Not read or written anywhere in this class. It is set only by the parameterless
		/// constructor and stays null when the owner constructor is used.
		/// </summary>
		private Hashtable _priorityEvents;
		/// <summary>
		/// This is null after the parameterless constructor, so every On* method that passes Grid
		/// as sender then hands subscribers a null sender.
		/// </summary>
		private WebDataGrid _grid;




		#region Constructor

		/// <summary>
		/// Public constructor for the GridBehaviorEvents class
		/// </summary>
		public GridBehaviorEvents() {
			// This constructor leaves _grid null. Use the owner constructor when subscribers need
			// the sender, or when DataBindingHandled will be read.
			_priorityEvents = new Hashtable();
		}


		/// <summary>
		/// Public constructor for the GridBehaviorEvents class that allows for the WebDataGrid object reference to be passed in.
		/// </summary>
		/// <param name="owner">WebDataGrid the container grid object that is held as a reference.</param>
		public GridBehaviorEvents(WebDataGrid owner) {
			// This constructor does not call the parameterless one, so _priorityEvents stays null
			// here.
			_grid = owner;
		}

		#endregion


		#region Properties

		/// <summary>
		/// A grid reference to the owner WebDataGrid object
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public WebDataGrid Grid
		{
			get { return _grid; }
		}


		#endregion


		#region Events

		#region PreRender

		/// <summary>
		/// Prototype to indicate the Grid has invoked the PreRender event to render the WebDataGrid.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		public delegate void PreRenderHandler(object sender);

		/// <summary>
		/// Event that allows for implicit rendering of the WebDataGrid control
		/// </summary>
		public event PreRenderHandler PreRender;

		/// <summary>
		/// Boolean value indicating whether the event handler PreRender is handled
		/// </summary>
		public bool PreRenderHandled
		{
			get { return PreRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the PreRender event
		/// </summary>
		public void OnPreRender() {
			// Every On* method checks for subscribers first, because invoking a null event throws
			// NullReferenceException.
			if (this.PreRenderHandled) {
				PreRender(this.Grid);
			}
		}

		#endregion


		#region RenderingContent

		/// <summary>
		/// Prototype to indicate the RenderingContent event to render content within a Content Template area.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		public delegate void RenderingContentHandler(object sender);

		/// <summary>
		/// Event that allows for implicit rendering of content within a Content Template area of the WebDataGrid.
		/// </summary>
		public event RenderingContentHandler RenderingContent;

		/// <summary>
		/// Boolean value indicating whether the event RenderingContent is handled
		/// </summary>
		public bool RenderingContentHandled
		{
			get { return RenderingContent != null; }
		}

		/// <summary>
		/// Method that implicitly handles the RenderingContent event
		/// </summary>
		public void OnRenderingContent() {
			if (this.RenderingContentHandled) {
				RenderingContent(this.Grid);
			}
		}

		#endregion


		#region BeforeGridRender

		/// <summary>
		/// Prototype to indicate the Grid's BeforeGridRender event
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderEventArgs References an HTML Text Writer for rendering content</param>
		public delegate void BeforeGridRenderHandler(object sender, RenderEventArgs e);

		/// <summary>
		/// Event that allows for rendering content before the Grid renders
		/// </summary>
		public event BeforeGridRenderHandler BeforeGridRender;

		/// <summary>
		/// Boolean value indicating whether the event BeforeGridRender is handled
		/// </summary>
		public bool BeforeGridRenderHandled
		{
			get { return BeforeGridRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeGridRender event
		/// </summary>
		/// <param name="writer">HtmlTextWriter the writer used for rendering</param>
		public void OnBeforeGridRender(HtmlTextWriter writer) {
			if (this.BeforeGridRenderHandled) {
				RenderEventArgs args = new RenderEventArgs(writer);
				BeforeGridRender(this.Grid, args);
			}
		}

		#endregion


		#region AfterGridRender

		/// <summary>
		/// Prototype to indicate the Grid's AfterGridRender event
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderEventArgs References an HTML Text Writer for rendering content</param>
		public delegate void AfterGridRenderHandler(object sender, RenderEventArgs e);

		/// <summary>
		/// Event that allows for rendering content after the Grid renders
		/// </summary>
		public event AfterGridRenderHandler AfterGridRender;


		/// <summary>
		/// Boolean value indicating whether the event AfterGridRender is handled
		/// </summary>
		public bool AfterGridRenderHandled
		{
			get { return AfterGridRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the AfterGridRender event
		/// </summary>
		/// <param name="writer">HtmlTextWriter A writer to render content to.</param>
		public void OnAfterGridRender(HtmlTextWriter writer) {
			if (AfterGridRender != null) {
				RenderEventArgs args = new RenderEventArgs(writer);
				AfterGridRender(this.Grid, args);
			}
		}

		#endregion


		#region ImmediatelyBeforeContentRender

		/// <summary>
		/// Prototype to indicate the ImmediatelyBeforeContentRender event to render content within a Content Template area.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderEventArgs References an Xml and HTML Text Writer for rendering content</param>
		public delegate void ImmediatelyBeforeContentRenderHandler(object sender, RenderEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of content within a Content Template area of the WebDataGrid.
		/// </summary>
		public event ImmediatelyBeforeContentRenderHandler ImmediatelyBeforeContentRender;


		/// <summary>
		/// Boolean value indicating whether the event ImmediatelyBeforeContentRender is handled
		/// </summary>
		public bool ImmediatelyBeforeContentRenderHandled
		{
			get { return ImmediatelyBeforeContentRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the ImmediatelyBeforeContentRender event
		/// </summary>
		/// <param name="writer">HtmlTextWriter A writer to render content to.</param>
		/// <param name="xmlWriter">XmlTextWriter A writer to render content to.</param>
		public void OnImmediatelyBeforeContentRender(HtmlTextWriter writer, XmlTextWriter xmlWriter) {
			if (ImmediatelyBeforeContentRender != null) {
				RenderEventArgs args = new RenderEventArgs(writer, xmlWriter);
				ImmediatelyBeforeContentRender(this.Grid, args);
			}
		}

		#endregion


		#region BeforeContentRender

		/// <summary>
		/// Prototype to indicate the Grid's BeforeContentRender event
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event</param>
		/// <param name="e">RenderEventArgs the container wrapped around the HTMLTextWriter for writing out control content</param>
		public delegate void BeforeContentRenderHandler(object sender, RenderEventArgs e);

		/// <summary>
		/// Event that allows for rendering content before the Grid renders
		/// </summary>
		public event BeforeContentRenderHandler BeforeContentRender;

		/// <summary>
		/// Boolean value indicating whether the event BeforeContentRender is handled
		/// </summary>
		public bool BeforeContentRenderHandled
		{
			get { return BeforeContentRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeContentRender event
		/// </summary>
		public void OnBeforeContentRender(HtmlTextWriter writer, XmlTextWriter xmlWriter) {
			if (BeforeContentRender != null) {
				RenderEventArgs args = new RenderEventArgs(writer, xmlWriter);
				BeforeContentRender(this.Grid, args);
			}
		}

		#endregion


		#region AfterContentRender

		/// <summary>
		/// Prototype to indicate the AfterContentRender event of the Grid
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderEventArgs References an HTML Text Writer for rendering content</param>
		public delegate void AfterContentRenderHandler(object sender, RenderEventArgs e);

		/// <summary>
		/// Event that allows for rendering content after the Grid renders
		/// </summary>
		public event AfterContentRenderHandler AfterContentRender;


		/// <summary>
		/// Boolean value indicating whether the event AfterContentRender is handled
		/// </summary>
		public bool AfterContentRenderHandled
		{
			get { return AfterContentRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the AfterContentRender event
		/// </summary>
		/// <param name="writer">HtmlTextWriter A writer to render content to</param>
		/// <param name="xmlWriter">XmlTextWriter A writer to render xml to</param>
		public void OnAfterContentRender(HtmlTextWriter writer, XmlTextWriter xmlWriter) {
			if (AfterContentRender != null) {
				RenderEventArgs args = new RenderEventArgs(writer, xmlWriter);
				AfterContentRender(this.Grid, args);
			}
		}

		#endregion


		#region VerticalScrollbarRendering

		/// <summary>
		/// Prototype to indicate the VerticalScrollbarRendering event is invoked to render a vertical scrollbar.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderEventArgs a container wrapped around the HtmlTextWriter to render scrollbars.</param>
		public delegate void VerticalScrollbarRenderingHandler(object sender, RenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the vertical scrollbar of the WebDataGrid control
		/// </summary>
		public event VerticalScrollbarRenderingHandler VerticalScrollbarRendering;

		/// <summary>
		/// Boolean value indicating whether the event VerticalScrollbarRendering is handled
		/// </summary>
		public bool VerticalScrollbarRenderingHandled
		{
			get { return VerticalScrollbarRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the VerticalScrollbarRendering event
		/// </summary>
		/// <param name="writer">HtmlTextWriter A writer to render content to.</param>
		public bool OnVerticalScrollbarRendering(HtmlTextWriter writer) {
			// All subscribers share one args, so the returned Cancel is its state after the last
			// subscriber; any of them can set or clear it.
			if (VerticalScrollbarRendering != null) {
				RenderingEventArgs args = new RenderingEventArgs(writer);
				VerticalScrollbarRendering(this.Grid, args);
				return args.Cancel;
			}
			// No subscribers means rendering is never cancelled.
			return false;
		}

		#endregion


		#region HorizontalScrollbarRendering

		/// <summary>
		/// Prototype to indicate the HorizontalScrollbarRendering event is invoked to render a horizontal scrollbar.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderEventArgs a container wrapped around the HtmlTextWriter to render scrollbars.</param>
		public delegate void HorizontalScrollbarRenderingHandler(object sender, RenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the horizontal scrollbar of the WebDataGrid control
		/// </summary>
		public event HorizontalScrollbarRenderingHandler HorizontalScrollbarRendering;

		/// <summary>
		/// Boolean value indicating whether the event HorizontalScrollbarRendering is handled
		/// </summary>
		public bool HorizontalScrollbarRenderingHandled
		{
			get { return HorizontalScrollbarRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the HorizontalScrollbarRendering event
		/// </summary>
		/// <param name="writer">HtmlTextWriter A writer to render content to.</param>
		public bool OnHorizontalScrollbarRendering(HtmlTextWriter writer) {
			// Cancel reflects the shared args after every subscriber has run.
			if (HorizontalScrollbarRendering != null) {
				RenderingEventArgs args = new RenderingEventArgs(writer);
				HorizontalScrollbarRendering(this.Grid, args);
				return args.Cancel;
			}
			// Not cancelled when nobody subscribes.
			return false;
		}

		#endregion


		#region DesignTimeHorizontalScrollbarRendering

		/// <summary>
		/// Prototype to indicate the DesignTimeHorizontalScrollbarRendering event is invoked to show the horizontal scrollbar at design time.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">XslRenderingEventArgs a container wrapped around the XmlTextWriter to render scrollbars.</param>
		public delegate void DesignTimeHorizontalScrollbarRenderingHandler(object sender, XslRenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the design time horizontal scrollbar of the WebDataGrid control
		/// </summary>
		public event DesignTimeHorizontalScrollbarRenderingHandler DesignTimeHorizontalScrollbarRendering;

		/// <summary>
		/// Boolean value indicating whether the event DesignTimeHorizontalScrollbarRendering is handled
		/// </summary>
		public bool DesignTimeHorizontalScrollbarRenderingHandled
		{
			get { return DesignTimeHorizontalScrollbarRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the DesignTimeHorizontalScrollbarRendering event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public bool OnDesignTimeHorizontalScrollbarRendering(XmlTextWriter writer) {
			// Design-time variant that writes XML instead of HTML; it uses the same shared-Cancel
			// rule.
			if (DesignTimeHorizontalScrollbarRendering != null) {
				XslRenderingEventArgs args = new XslRenderingEventArgs(writer);
				DesignTimeHorizontalScrollbarRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region RegisterScriptDescriptors

		/// <summary>
		/// Prototype to indicate the RegisterScriptDescriptors event to register client-side object descriptor information.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		public delegate void RegisterScriptDescriptorsHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of client scripts for the WebDataGrid control
		/// </summary>
		public event RegisterScriptDescriptorsHandler RegisterScriptDescriptors;

		/// <summary>
		/// Boolean value indicating whether the event RegisterScriptDescriptors is handled
		/// </summary>
		public bool RegisterScriptDescriptorsHandled
		{
			get { return RegisterScriptDescriptors != null; }
		}

		/// <summary>
		/// Method that implicitly handles the RegisterScriptDescriptors event
		/// </summary>
		public void OnRegisterScriptDescriptors() {
			if (RegisterScriptDescriptors != null) {
				EventArgs args = new EventArgs();
				RegisterScriptDescriptors(this.Grid, args);
			}
		}

		#endregion


		#region RegisterScripts

		/// <summary>
		/// Prototype to indicate the RegisterScripts event to register client-side script information.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		public delegate void RegisterScriptsHandler(object sender, RegisterScriptsEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of client scripts for the WebDataGrid control
		/// </summary>
		public event RegisterScriptsHandler RegisterScripts;

		/// <summary>
		/// Boolean value indicating whether the event RegisterScripts is handled
		/// </summary>
		public bool RegisterScriptsHandled
		{
			get { return RegisterScripts != null; }
		}

		/// <summary>
		/// Method that implicitly handles the RegisterScripts event
		/// </summary>
		/// <param name="scriptReferences">List of script references to register.</param>
		public void OnRegisterScripts(List<ScriptReference> scriptReferences) {
			if (RegisterScripts != null) {
				RegisterScriptsEventArgs args = new RegisterScriptsEventArgs(scriptReferences);
				RegisterScripts(this.Grid, args);
			}
		}

		#endregion


		#region BeforeRecordItemsXslRender

		/// <summary>
		/// Prototype to indicate the BeforeRecordItemsXslRender event to render content before the expansion cell contents is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingRowSelectorXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeRecordItemsXslRenderHandler(object sender, RenderingRowSelectorXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the Row Selector Content of a grid record template.
		/// </summary>
		public event BeforeRecordItemsXslRenderHandler BeforeRecordItemsXslRender;

		private System.Collections.Generic.Dictionary<int, BeforeRecordItemsXslRenderHandler> _beforeRecordXslRenderHandlers;

		/// <summary>
		/// Boolean value indicating whether the event BeforeRecordItemsXslRender is handled
		/// </summary>
		public bool BeforeRecordItemsXslRenderHandled
		{
			get { return BeforeRecordItemsXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeRecordItemsXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		/// <param name="cssClass">string A container object that can hold a class attribute for treatment</param>
		/// <param name="expansionColumnCss">string the class attribute of the expansion column</param>
		public void OnBeforeRecordItemsXslRender(XmlTextWriter writer, string cssClass, string expansionColumnCss)
		{
			if (BeforeRecordItemsXslRender != null)
			{
				RenderingRowSelectorXslEventArgs args = new RenderingRowSelectorXslEventArgs(writer, cssClass, expansionColumnCss);
				BeforeRecordItemsXslRender(this.Grid, args);
			}
		}

		/// <summary>
		/// Adds an event handler
		/// </summary>
		/// <param name="handler">BeforeRecordItemsXslRenderHandler a prototype event handler type to handle implicitly rendered grid events</param>
		/// <param name="priority">int the priority the event should be invoked</param>
		public void AddPriorityEvent(BeforeRecordItemsXslRenderHandler handler, int priority) {
			// The priority dictionary is created on first use, so an instance that never registers
			// a prioritized handler carries no dictionary.
			if (_beforeRecordXslRenderHandlers == null) {
				_beforeRecordXslRenderHandlers = new System.Collections.Generic.Dictionary<int, BeforeRecordItemsXslRenderHandler>();
			}

			// Every prioritized handler is detached first so it can be re-attached in ascending
			// priority order below. Handlers attached with a plain += are not in the dictionary
			// and keep their place, so they always run before all prioritized ones.
			foreach (BeforeRecordItemsXslRenderHandler hdlr in _beforeRecordXslRenderHandlers.Values) {
				BeforeRecordItemsXslRender -= hdlr;
			}

			// Dictionary.Add throws ArgumentException when this priority is already taken; each
			// priority holds at most one handler.
			_beforeRecordXslRenderHandlers.Add(priority, handler);
            
            // The loop works on a copy so it can remove keys as it goes without touching the
            // stored registrations.
            Dictionary<int, BeforeRecordItemsXslRenderHandler> handlerDictionary = 
                new Dictionary<int, BeforeRecordItemsXslRenderHandler>(_beforeRecordXslRenderHandlers);

			// Priorities are walked upward from zero until every key has been removed, which
			// attaches lower numbers first. For example, priorities 2, 0 and 5 are attached as 0,
			// 2, 5 after six passes (i = 0 to 5). Gaps cost one pass each.
			for (int i = 0; handlerDictionary.Count > 0; i++) {
				if (handlerDictionary.ContainsKey(i)) {
					BeforeRecordItemsXslRender += handlerDictionary[i];
				}
				// Each i is removed whether or not it was present. Count drops only when a real
				// key is removed, and that is what ends the loop.
				handlerDictionary.Remove(i);
			}
		}

		/// <summary>
		/// Removes a priority event by priority
		/// </summary>
		/// <param name="handler">BeforeRecordItemsXslRenderHandler a prototype event handler type to handle implicitly rendered grid events</param>
		/// <param name="priority">int the priority the event should be invoked</param>
		public void RemovePriorityEvent(BeforeRecordItemsXslRenderHandler handler, int priority) {
			// A null handler makes the whole call a no-op, so the priority entry is also left in
			// place.
			if (handler != null) {
				// Detaching goes by delegate identity and the dictionary removal goes by priority
				// key. The two are not cross-checked, so the pair passed in must match what
				// AddPriorityEvent was given.
				BeforeRecordItemsXslRender -= handler;

				// The dictionary is created only so the Remove below has something to act on;
				// removing an absent priority is a no-op.
				if (_beforeRecordXslRenderHandlers == null) {
					_beforeRecordXslRenderHandlers = new System.Collections.Generic.Dictionary<int, BeforeRecordItemsXslRenderHandler>();
				}

				_beforeRecordXslRenderHandlers.Remove(priority);
			}
		}

		#endregion


		#region RecordItemsXslRendering

		/// <summary>
		/// Prototype to indicate the RecordItemsXslRendering event to render the record items contents.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RecordItemsRenderingEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void RecordItemsXslRenderingHandler(object sender, RecordItemsRenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the items contents of a grid record template.
		/// </summary>
		public event RecordItemsXslRenderingHandler RecordItemsXslRendering;


		/// <summary>
		/// Boolean value indicating whether the event RecordItemsXslRendering is handled
		/// </summary>
		public bool RecordItemsXslRenderingHandled
		{
			get { return RecordItemsXslRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the RecordItemsXslRendering event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		/// <param name="isAddNewRow">boolean value indicating whether the record is the add new row</param>
		public bool OnRecordItemsXslRendering(XmlTextWriter writer,
			bool isAddNewRow) {
			// The shared args carry the add-new-row flag; the returned Cancel is the value left by
			// the last subscriber.
			if (RecordItemsXslRendering != null) {
				RecordItemsRenderingEventArgs args = new RecordItemsRenderingEventArgs(writer, isAddNewRow);
				RecordItemsXslRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		/// <summary>
		/// Method that implicitly handles the RecordItemsXslRendering event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public bool OnRecordItemsXslRendering(XmlTextWriter writer) {
			if (RecordItemsXslRendering != null) {
				// The same as the overload above, with the record always treated as not being the
				// add-new row.
				RecordItemsRenderingEventArgs args = new RecordItemsRenderingEventArgs(writer, false);
				RecordItemsXslRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region AfterRecordItemsXslRender

		/// <summary>
		/// Prototype to indicate the AfterRecordItemsXslRender event to render content after the row selector contents is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void AfterRecordItemsXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of content after the items of a record are rendered.
		/// </summary>
		public event AfterRecordItemsXslRenderHandler AfterRecordItemsXslRender;

		/// <summary>
		/// Boolean value indicating whether the event AfterRecordItemsXslRender is handled
		/// </summary>
		public bool AfterRecordItemsXslRenderHandled
		{
			get { return AfterRecordItemsXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the AfterRecordItemsXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnAfterRecordItemsXslRender(XmlTextWriter writer) {
			if (AfterRecordItemsXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				AfterRecordItemsXslRender(this.Grid, args);
			}
		}

		#endregion


		#region AfterRecordXslRender

		/// <summary>
		/// Prototype to indicate the AfterRecordXslRender event to render content after the row is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void AfterRecordXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of a grid record template.
		/// </summary>
		public event AfterRecordXslRenderHandler AfterRecordXslRender;


		/// <summary>
		/// Boolean value indicating whether the event AfterRecordXslRender is handled
		/// </summary>
		public bool AfterRecordXslRenderHandled
		{
			get { return AfterRecordXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the AfterRecordXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>

		public void OnAfterRecordXslRender(XmlTextWriter writer) {
			if (AfterRecordXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				AfterRecordXslRender(this.Grid, args);
			}
		}

		#endregion


		#region BeforeHeaderCaptionsXslRender

		/// <summary>
		/// Prototype to indicate the BeforeHeaderCaptionsXslRender event to render content before the header area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeHeaderCaptionsXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the header elements of the grid is rendered.
		/// </summary>
		public event BeforeHeaderCaptionsXslRenderHandler BeforeHeaderCaptionsXslRender;


		private System.Collections.Generic.Dictionary<int, BeforeHeaderCaptionsXslRenderHandler> _beforeHeaderCaptionsXslRenderHandlers;

		/// <summary>
		/// Boolean value indicating whether the event BeforeHeaderCaptionsXslRender is handled
		/// </summary>
		public bool BeforeHeaderCaptionsXslHeaderHandled
		{
			get { return BeforeHeaderCaptionsXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeHeaderCaptionsXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>

		public void OnBeforeHeaderCaptionsXslRender(XmlTextWriter writer) {
			if (BeforeHeaderCaptionsXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				BeforeHeaderCaptionsXslRender(this.Grid, args);
			}
		}

		/// <summary>
		/// Adds an event handler
		/// </summary>
		/// <param name="handler">BeforeHeaderCaptionsXslRenderHandler a prototype event handler type to handle implicitly rendered grid events</param>
		/// <param name="priority">int the priority the event should be invoked</param>
		public void AddPriorityEvent(BeforeHeaderCaptionsXslRenderHandler handler, int priority) {
			// Same rules as the record-items overload: detach the prioritized handlers, add by
			// unique priority, then re-attach them in ascending priority.
			if (_beforeHeaderCaptionsXslRenderHandlers == null) {
				_beforeHeaderCaptionsXslRenderHandlers = new System.Collections.Generic.Dictionary<int, BeforeHeaderCaptionsXslRenderHandler>();
			}

			// Plain += subscribers are untouched here and so end up running before every
			// prioritized handler.
			foreach (BeforeHeaderCaptionsXslRenderHandler hdlr in _beforeHeaderCaptionsXslRenderHandlers.Values) {
				BeforeHeaderCaptionsXslRender -= hdlr;
			}

			// Adding a priority that is already registered throws ArgumentException.
			_beforeHeaderCaptionsXslRenderHandlers.Add(priority, handler);
            Dictionary<int, BeforeHeaderCaptionsXslRenderHandler> handlerDictionary =
                new Dictionary<int, BeforeHeaderCaptionsXslRenderHandler>(_beforeHeaderCaptionsXslRenderHandlers);

            // Ascending walk from zero; for example, keys 1 and 3 take four passes and attach 1
            // then 3.
            for (int i = 0; handlerDictionary.Count > 0; i++) {
                if (handlerDictionary.ContainsKey(i)) {
                    BeforeHeaderCaptionsXslRender += handlerDictionary[i];
                }
                handlerDictionary.Remove(i);
            }
		}

		/// <summary>
		/// Removes a priority event by priority
		/// </summary>
		/// <param name="handler">BeforeHeaderCaptionsXslRenderHandler a prototype event handler type to handle implicitly rendered grid events</param>
		/// <param name="priority">int the priority the event should be invoked</param>
		public void RemovePriorityEvent(BeforeHeaderCaptionsXslRenderHandler handler, int priority) {
			// Null handler means nothing is removed, including the priority entry.
			if (handler != null) {
				BeforeHeaderCaptionsXslRender -= handler;

				// Created only so Remove can run; removing a missing key has no effect.
				if (_beforeHeaderCaptionsXslRenderHandlers == null) {
					_beforeHeaderCaptionsXslRenderHandlers = new System.Collections.Generic.Dictionary<int, BeforeHeaderCaptionsXslRenderHandler>();
				}

				_beforeHeaderCaptionsXslRenderHandlers.Remove(priority);
			}
		}

		#endregion


		#region AfterHeaderCaptionsXslRender

		/// <summary>
		/// Prototype to indicate the AfterHeaderCaptionsXslRender event to render content after the header area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void AfterHeaderCaptionsXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the header elements of the grid is rendered.
		/// </summary>
		public event AfterHeaderCaptionsXslRenderHandler AfterHeaderCaptionsXslRender;

		/// <summary>
		/// Boolean value indicating whether the event AfterHeaderCaptionsXslRender is handled
		/// </summary>
		public bool AfterHeaderCaptionsXslRenderHandled
		{
			get { return AfterHeaderCaptionsXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the AfterHeaderCaptionsXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnAfterHeaderCaptionsXslRender(XmlTextWriter writer) {
			if (AfterHeaderCaptionsXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				AfterHeaderCaptionsXslRender(this.Grid, args);
			}
		}

		#endregion


		#region BeforeFooterCaptionsXslRender

		/// <summary>
		/// Prototype to indicate the BeforeFooterCaptionsXslRender event to render content before the footer area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeFooterCaptionsXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the footer elements of the grid is rendered.
		/// </summary>
		public event BeforeFooterCaptionsXslRenderHandler BeforeFooterCaptionsXslRender;


		private System.Collections.Generic.Dictionary<int, BeforeFooterCaptionsXslRenderHandler> _beforeFooterCaptionsXslRenderHandlers;

		/// <summary>
		/// Boolean value indicating whether the event BeforeFooterCaptionsXslRender is handled
		/// </summary>
		public bool BeforeFooterCaptionsXslRenderHandled
		{
			get { return BeforeFooterCaptionsXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeFooterCaptionsXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnBeforeFooterCaptionsXslRender(XmlTextWriter writer) {
			if (BeforeFooterCaptionsXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				BeforeFooterCaptionsXslRender(this.Grid, args);
			}
		}

		/// <summary>
		/// Adds an event handler
		/// </summary>
		/// <param name="handler">BeforeFooterCaptionsXslRenderHandler a prototype event handler type to handle implicitly rendered grid events</param>
		/// <param name="priority">int the priority the event should be invoked</param>
		public void AddPriorityEvent(BeforeFooterCaptionsXslRenderHandler handler, int priority) {
			// Same ordering scheme as the other AddPriorityEvent overloads; only the event and the
			// dictionary differ.
			if (_beforeFooterCaptionsXslRenderHandlers == null) {
				_beforeFooterCaptionsXslRenderHandlers = new System.Collections.Generic.Dictionary<int, BeforeFooterCaptionsXslRenderHandler>();
			}

			// Detach so the re-attach below restores ascending priority order after plain +=
			// subscribers.
			foreach (BeforeFooterCaptionsXslRenderHandler hdlr in _beforeFooterCaptionsXslRenderHandlers.Values) {
				BeforeFooterCaptionsXslRender -= hdlr;
			}

			// A duplicate priority throws ArgumentException from Dictionary.Add.
			_beforeFooterCaptionsXslRenderHandlers.Add(priority, handler);
            Dictionary<int, BeforeFooterCaptionsXslRenderHandler> handlerDictionary =
                new Dictionary<int, BeforeFooterCaptionsXslRenderHandler>(_beforeFooterCaptionsXslRenderHandlers);

            // Attaches in ascending key order from zero; the loop ends once every key of the copy
            // is removed.
            for (int i = 0; handlerDictionary.Count > 0; i++) {
                if (handlerDictionary.ContainsKey(i)) {
                    BeforeFooterCaptionsXslRender += handlerDictionary[i];
                }
                handlerDictionary.Remove(i);
            }
		}

		/// <summary>
		/// Removes a priority event by priority
		/// </summary>
		/// <param name="handler">BeforeFooterCaptionsXslRenderHandler a prototype event handler type to handle implicitly rendered grid events</param>
		/// <param name="priority">int the priority the event should be invoked</param>
		public void RemovePriorityEvent(BeforeFooterCaptionsXslRenderHandler handler, int priority) {
			// A null handler leaves both the event and the dictionary unchanged.
			if (handler != null) {
				BeforeFooterCaptionsXslRender -= handler;

				// The dictionary exists only so Remove can run; a missing priority is ignored.
				if (_beforeFooterCaptionsXslRenderHandlers == null) {
					_beforeFooterCaptionsXslRenderHandlers = new System.Collections.Generic.Dictionary<int, BeforeFooterCaptionsXslRenderHandler>();
				}

				_beforeFooterCaptionsXslRenderHandlers.Remove(priority);
			}
		}

		#endregion


		#region AfterFooterCaptionsXslRender

		/// <summary>
		/// Prototype to indicate the AfterFooterCaptionsXslRender event to render content after the footer area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void AfterFooterCaptionsXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the footer elements of the grid is rendered.
		/// </summary>
		public event AfterFooterCaptionsXslRenderHandler AfterFooterCaptionsXslRender;


		/// <summary>
		/// Boolean value indicating whether the event AfterFooterCaptionsXslRender is handled
		/// </summary>
		public bool AfterFooterCaptionsXslRenderHandled
		{
			get { return AfterFooterCaptionsXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the AfterFooterCaptionsXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnAfterFooterCaptionsXslRender(XmlTextWriter writer) {
			if (AfterFooterCaptionsXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				AfterFooterCaptionsXslRender(this.Grid, args);
			}
		}

		#endregion


		#region BeforeHeaderXslRender

		/// <summary>
		/// Prototype to indicate the BeforeHeaderXslRender event to render content before the header area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeHeaderXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the header elements of the grid is rendered.
		/// </summary>
		public event BeforeHeaderXslRenderHandler BeforeHeaderXslRender;

		/// <summary>
		/// Boolean value indicating whether the event BeforeHeaderXslRender is handled
		/// </summary>
		public bool BeforeHeaderXslHeaderHandled
		{
			get { return BeforeHeaderXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeHeaderXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnBeforeHeaderXslRender(XmlTextWriter writer) {
			if (BeforeHeaderXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				BeforeHeaderXslRender(this.Grid, args);
			}
		}

		#endregion


		#region AfterHeaderXslRender

		/// <summary>
		/// Prototype to indicate the AfterHeaderXslRender event to render content after the header area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void AfterHeaderXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the header elements of the grid is rendered.
		/// </summary>
		public event AfterHeaderXslRenderHandler AfterHeaderXslRender;


		/// <summary>
		/// Boolean value indicating whether the event AfterHeaderXslRender is handled
		/// </summary>
		public bool AfterHeaderXslRenderHandled
		{
			get { return AfterHeaderXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the AfterHeaderXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnAfterHeaderXslRender(XmlTextWriter writer) {
			if (AfterHeaderXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				AfterHeaderXslRender(this.Grid, args);
			}
		}

		#endregion


		#region BeforeFooterXslRender

		/// <summary>
		/// Prototype to indicate the BeforeFooterXslRender event to render content before the footer area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">CancelRenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeFooterXslRenderHandler(object sender, CancelRenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the footer elements of the grid is rendered.
		/// </summary>
		public event BeforeFooterXslRenderHandler BeforeFooterXslRender;

		/// <summary>
		/// Boolean value indicating whether the event BeforeFooterXslRender is handled
		/// </summary>
		public bool BeforeFooterXslHeaderHandled
		{
			get { return BeforeFooterXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeFooterXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		/// <returns>a boolean value of whether to cancel rendering the footer row</returns>
		public bool OnBeforeFooterXslRender(XmlTextWriter writer) {
			// True asks the caller to skip the footer; it defaults to false without subscribers.
			if (BeforeFooterXslRender != null) {
				CancelRenderingXslEventArgs args = new CancelRenderingXslEventArgs(writer);
				BeforeFooterXslRender(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region AfterFooterXslRender

		/// <summary>
		/// Prototype to indicate the AfterFooterXslRender event to render content after the footer area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void AfterFooterXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the footer elements of the grid is rendered.
		/// </summary>
		public event AfterFooterXslRenderHandler AfterFooterXslRender;


		/// <summary>
		/// Boolean value indicating whether the event AfterFooterXslRender is handled
		/// </summary>
		public bool AfterFooterXslRenderHandled
		{
			get { return AfterFooterXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the AfterFooterXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnAfterFooterXslRender(XmlTextWriter writer) {
			if (AfterFooterXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				AfterFooterXslRender(this.Grid, args);
			}
		}

		#endregion


		#region CreateCustomTemplates

		/// <summary>
		/// Prototype to indicate the CreateCustomTemplates event to render content after the CreateCustomTemplates area of the grid is created.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void CreateCustomTemplateHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the CreateCustomTemplates elements of the grid is rendered.
		/// </summary>
		public event CreateCustomTemplateHandler CreateCustomTemplates;


		/// <summary>
		/// Boolean value indicating whether the event CreateCustomTemplates is handled
		/// </summary>
		public bool CreateCustomTemplatesHandled
		{
			get { return CreateCustomTemplates != null; }
		}

		/// <summary>
		/// Method that implicitly handles the CreateCustomTemplates event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnCreateCustomTemplates(XmlTextWriter writer) {
			if (CreateCustomTemplates != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				CreateCustomTemplates(this.Grid, args);
			}
		}

		#endregion


		#region ClientRecordTemplateRendering

		/// <summary>
		/// Prototype to indicate the ClientRecordTemplateRendering event is invoked to render client side row template.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">ClientRecordTemplateRenderingEventArgs a container wrapped around the client record template</param>
		public delegate void ClientRecordTemplateRenderingEventHandler(object sender, ClientRecordTemplateRenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of client side row templates in the WebDataGrid control
		/// </summary>
		public event ClientRecordTemplateRenderingEventHandler ClientRecordTemplateRendering;

		/// <summary>
		/// Method that implicitly renders client record template rendering
		/// </summary>
		/// <param name="rowTemplate">StringBuilder the client record template</param>
		/// <returns>Boolean value indicating whether the client side template rendering of the remaining cells is cancelled</returns>
		public bool OnClientRecordTemplateRendering(StringBuilder rowTemplate) {
			// True reports that client template rendering of the remaining cells is cancelled; it
			// is false when no subscriber exists.
			if (ClientRecordTemplateRendering != null) {
				ClientRecordTemplateRenderingEventArgs args = new ClientRecordTemplateRenderingEventArgs(rowTemplate);
				ClientRecordTemplateRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region BeforeClientRecordTemplateRendering

		/// <summary>
		/// Prototype to indicate the BeforeClientRecordTemplateRendering event is invoked before the client side row template is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">StringBuilderEventArgs a container wrapped around the client record template</param>
		public delegate void BeforeClientRecordTemplateRenderingEventHandler(object sender, StringBuilderEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of client side row templates in the WebDataGrid control
		/// </summary>
		public event BeforeClientRecordTemplateRenderingEventHandler BeforeClientRecordTemplateRendering;

		/// <summary>
		/// Method that implicitly handles the BeforeClientRecordTemplateRendering event
		/// </summary>
		/// <param name="rowTemplate">StringBuilder the client record template</param>
		public void OnBeforeClientRecordTemplateRendering(StringBuilder rowTemplate) {
			if (BeforeClientRecordTemplateRendering != null) {
				// Subscribers edit the caller's template builder in place before rendering.
				StringBuilderEventArgs args = new StringBuilderEventArgs(rowTemplate);
				BeforeClientRecordTemplateRendering(this.Grid, args);
			}
		}

		#endregion


		#region AddCellCssClass

		/// <summary>
		///  Prototype to indicate the AddCellCssClass event is invoked to add a class attribute to an html cell.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">StringBuilderEventArgs a container wrapped around the StringBuilder object that holds the class attribute content</param>
		public delegate void AddCellCssClassEventHandler(object sender, StringBuilderEventArgs e);

		/// <summary>
		/// Event that allows for adding a class attribute to a cell of the WebDataGrid.
		/// </summary>
		public event AddCellCssClassEventHandler AddCellCssClass;

		/// <summary>
		/// Method that implicitly handles the AddCellCssClass event
		/// </summary>
		/// <param name="cssClass">StringBuilder a container object that can hold a class attribute for treatment</param>
		public void OnAddCellCssClass(StringBuilder cssClass) {
			if (AddCellCssClass != null) {
				// The caller's builder is passed through, so subscribers add class names in place.
				StringBuilderEventArgs args = new StringBuilderEventArgs(cssClass);
				AddCellCssClass(this.Grid, args);
			}
		}

		#endregion


		#region ChildControlsCreating

		/// <summary>
		/// Prototype to indicate the ChildControlsCreating event is invoked to indicate when the WebDataGrid has started to populate data.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void ChildControlsCreatingHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of child control creation within the WebDataGrid control
		/// </summary>
		public event ChildControlsCreatingHandler ChildControlsCreating;

		/// <summary>
		/// Boolean value indicating whether the event ChildControlsCreating is handled
		/// </summary>
		public bool ChildControlsCreatingHandled
		{
			get { return ChildControlsCreating != null; }
		}

		/// <summary>
		/// Method that implicitly handles the ChildControlsCreating event
		/// </summary>
		public void OnChildControlsCreating() {
			if (ChildControlsCreating != null) {
				EventArgs args = new EventArgs();
				ChildControlsCreating(this.Grid, args);
			}
		}

		#endregion


		#region DataSourceAssigning

		/// <summary>
		/// Prototype to indicate the DataSourceAssigning event is invoked to indicate the grid is about to assign its data source.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">DataSourceEventArgs a container wrapped around the data source</param>
		public delegate void DataSourceAssigningHandler(object sender, DataSourceEventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of DataSource Assigning creation within the WebDataGrid control
		/// </summary>
		public event DataSourceAssigningHandler DataSourceAssigning;

		/// <summary>
		/// Boolean value indicating whether the event DataSourceAssigning is handled
		/// </summary>
		public bool DataSourceAssigningHandled
		{
			get { return DataSourceAssigning != null; }
		}

		/// <summary>
		/// Method that implicitly handles the DataSourceAssigning event
		/// </summary>
		public void OnDataSourceAssigning(object dataSource, out bool requireSummary, out bool requireSortableCol, out bool requireFilterableCol) {
			// Subscribers report their needs through the args. With several subscribers they share
			// one args object, so the final flag values are what the grid sees.
			if (DataSourceAssigning != null) {
				DataSourceEventArgs args = new DataSourceEventArgs(dataSource);
				DataSourceAssigning(this.Grid, args);
				requireSummary = args.RequireSummary;
				requireSortableCol = args.RequireSortableCollection;
				requireFilterableCol = args.RequireFilterableCollection;
			}
			else {
				// An out parameter must be assigned on every path; no subscribers means nothing
				// extra is required.
				requireSummary = false;
				requireSortableCol = false;
				requireFilterableCol = false;
			}
		}

		#endregion


		#region DataBinding

		/// <summary>
		/// Prototype to indicate the DataBinding event is invoked to indicate when the WebDataGrid has data binding.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void DataBindingHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of DataBinding within the WebDataGrid control
		/// </summary>
		public event DataBindingHandler DataBinding;

		/// <summary>
		/// Boolean value indicating whether the event DataBinding is handled
		/// </summary>
		public bool DataBindingHandled
		{
			// This getter has a side effect: reading it marks the grid for delayed sorting
			// whenever a sortable collection is required. It dereferences Grid, so it throws
			// NullReferenceException on an instance built without an owner.
			get {
				if (Grid.RequireSortableCollection) {
					Grid.RequiresDelaySort = true;
				}
				// The answer depends only on subscribers; the flag above is set even when there
				// are none.
				return DataBinding != null; 
			}
		}

		/// <summary>
		/// Method that implicitly handles the DataBinding event
		/// </summary>
		public void OnDataBinding() {
			if (DataBinding != null) {
				EventArgs args = new EventArgs();
				DataBinding(this.Grid, args);
			}
		}

		#endregion


		#region DataBound

		/// <summary>
		/// Prototype to indicate the DataBound event is invoked to indicate when the WebDataGrid has data bound.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void DataBoundHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of DataBound within the WebDataGrid control
		/// </summary>
		public event DataBoundHandler DataBound;

		/// <summary>
		/// Boolean value indicating whether the event DataBound is handled
		/// </summary>
		public bool DataBoundHandled
		{
			get { return DataBound != null; }
		}

		/// <summary>
		/// Method that implicitly handles the DataBound event
		/// </summary>
		public void OnDataBound() {
			if (DataBound != null) {
				EventArgs args = new EventArgs();
				DataBound(this.Grid, args);
			}
		}

		#endregion


		#region DataSourceChanged

		/// <summary>
		/// Prototype to indicate the DataSourceChanged event is invoked to indicate when the WebDataGrid's datasource has changed.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void DataSourceChangedHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of the DataSourceChanged within the WebDataGrid control
		/// </summary>
		public event DataSourceChangedHandler DataSourceChanged;

		/// <summary>
		/// Boolean value indicating whether the event DataSourceChanged is handled
		/// </summary>
		public bool DataSourceChangedHandled
		{
			get { return DataSourceChanged != null; }
		}

		/// <summary>
		/// Method that implicitly handles the DataSourceChanged event
		/// </summary>
		public void OnDataSourceChanged(object sender, EventArgs args) {
			// The caller's sender and args are forwarded unchanged rather than Grid, so
			// subscribers may receive a sender other than the owner grid.
			if (DataSourceChanged != null) {
				DataSourceChanged(sender, args);
			}
		}

		#endregion


		#region ClearDataSource

		/// <summary>
		/// Prototype to indicate the ClearDataSource event is invoked to indicate when the WebDataGrid needs to clear its datasource.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void ClearDataSourceHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of clearing the datasource of the WebDataGrid control
		/// </summary>
		public event ClearDataSourceHandler ClearDataSource;

		/// <summary>
		/// Boolean value indicating whether the event ClearDataSource is handled
		/// </summary>
		public bool ClearDataSourceHandled
		{
			get { return ClearDataSource != null; }
		}

		/// <summary>
		/// Method that implicitly handles the ClearDataSource event
		/// </summary>
		public void OnClearDataSource() {
			if (ClearDataSource != null) {
				EventArgs args = new EventArgs();
				ClearDataSource(this.Grid, args);
			}
		}

		#endregion


		#region ResetToDefault

		/// <summary>
		/// Prototype to indicate the ResetToDefault event is invoked to indicate when the WebDataGrid needs to reset to its default state.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void ResetToDefaultHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of resetting to its default state of the WebDataGrid control
		/// </summary>
		public event ResetToDefaultHandler ResetToDefault;

		/// <summary>
		/// Boolean value indicating whether the event ResetToDefault is handled
		/// </summary>
		public bool ResetToDefaultHandled
		{
			get { return ResetToDefault != null; }
		}

		/// <summary>
		/// Method that implicitly handles the ResetToDefault event
		/// </summary>
		public void OnResetToDefault() {
			if (ResetToDefault != null) {
				EventArgs args = new EventArgs();
				ResetToDefault(this.Grid, args);
			}
		}

		#endregion


		#region ContentTrailRender

		/// <summary>
		/// Prototype to indicate the ContentTrailRender event to perform any cleanup in Content Template area.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderEventArgs References an HTML Text Writer for rendering content</param>
		public delegate void ContentTrailRenderHandler(object sender, RenderEventArgs e);

		/// <summary>
		/// Event that allows for clean up in  Content Template area of the grid.
		/// </summary>
		public event ContentTrailRenderHandler ContentTrailRender;


		/// <summary>
		/// Boolean value indicating whether the event ContentTrailRender  is handled
		/// </summary>
		public bool ContentTrailRenderHandled
		{
			get { return ContentTrailRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the ContentTrailRender event
		/// </summary>
		/// <param name="writer">HtmlTextWriter A writer to render content to.</param>
		public void OnContentTrailRender(HtmlTextWriter writer) {
			if (this.ContentTrailRender != null) {
				RenderEventArgs args = new RenderEventArgs(writer);
				ContentTrailRender(this.Grid, args);
			}
		}

		#endregion


		#region ColumnHidden

		/// <summary>
		/// Prototype to indicate the Grid's ColumnHidden event
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">ColumnEventArgs the container object wrapping the GridField that was just hidden.</param>
		public delegate void ColumnHiddenHandler(object sender, ColumnEventArgs e);

		/// <summary>
		/// Event that allows for notification that a GridField object was just hidden.
		/// </summary>
		public event ColumnHiddenHandler ColumnHidden;

		/// <summary>
		/// Boolean value indicating whether the event ColumnHidden is handled
		/// </summary>
		public bool ColumnHiddenHandled
		{
			get { return ColumnHidden != null; }
		}

		/// <summary>
		/// Method that implicitly handles the ColumnHidden event
		/// </summary>
		/// <param name="column">GridField the column that was hidden.</param>
		public void OnColumnHidden(GridField column)
		{
			if (this.ColumnHidden != null)
			{
				ColumnEventArgs args = new ColumnEventArgs(column);
				ColumnHidden(this.Grid, args);
			}
		}

		#endregion


		#region BehaviorsLoaded

		/// <summary>
		/// Prototype to indicate the BehaviorsLoaded event is invoked to indicate when the WebDataGrid has loaded all client behaviors.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void BehaviorsLoadedHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of BehaviorsLoaded within the WebDataGrid control
		/// </summary>
		public event BehaviorsLoadedHandler BehaviorsLoaded;

		/// <summary>
		/// Boolean value indicating whether the event BehaviorsLoaded is handled
		/// </summary>
		public bool BehaviorsLoadedHandled
		{
			get { return BehaviorsLoaded != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BehaviorsLoaded event
		/// </summary>
		public void OnBehaviorsLoaded(object sender, EventArgs args) {
			// Forwards the caller's sender and args as given instead of Grid.
			if (BehaviorsLoaded != null) {
				BehaviorsLoaded(sender, args);
			}
		}

		#endregion


		#region ScrollTopChanged

		/// <summary>
		/// Prototype to indicate the ScrollTopChanged event is invoked to indicate when the vertical scrollbar has changed its position.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="oldValue">int the previous scroll position</param>
		public delegate void ScrollTopChangedHandler(object sender, int oldValue);

		/// <summary>
		/// Event that allows for implicit indication of the scrollbar's position within the WebDataGrid control
		/// </summary>
		public event ScrollTopChangedHandler ScrollTopChanged;

		/// <summary>
		/// Boolean value indicating whether the event ScrollTopChanged is handled
		/// </summary>
		public bool ScrollTopChangedHandled
		{
			get { return ScrollTopChanged != null; }
		}

		/// <summary>
		/// Method that implicitly handles the ScrollTopChanged event
		/// </summary>
		public void OnScrollTopChanged(object sender, int oldValue) {
			// Forwards the caller's sender; oldValue is the previous scroll position.
			if (ScrollTopChanged != null) {
				ScrollTopChanged(sender, oldValue);
			}
		}

		#endregion


		#region CalculatingProjectedInnerTableWidth

		/// <summary>
		/// Prototype to indicate the CalculatingProjectedInnerTableWidth event is invoked to indicate when the WebDataGrid is calculating the projected inner table width.
		/// </summary>
		/// <param name="e">CalculatingProjectedInnerTableWidthEventArgs a container for the calculated width</param>
		public delegate void CalculatingProjectedInnerTableWidthHandler(CalculatingProjectedInnerTableWidthEventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of CalculatingProjectedInnerTableWidth within the WebDataGrid control
		/// </summary>
		public event CalculatingProjectedInnerTableWidthHandler CalculatingProjectedInnerTableWidth;

		/// <summary>
		/// Boolean value indicating whether the event CalculatingProjectedInnerTableWidth is handled
		/// </summary>
		public bool CalculatingProjectedInnerTableWidthHandled
		{
			get { return CalculatingProjectedInnerTableWidth != null; }
		}

		/// <summary>
		/// Method that implicitly handles the CalculatingProjectedInnerTableWidth event
		/// </summary>
		public CalculatingProjectedInnerTableWidthEventArgs OnCalculatingProjectedInnerTableWidth() {
			// Subscribers receive only the args and no sender.
			if (CalculatingProjectedInnerTableWidth != null) {
				CalculatingProjectedInnerTableWidthEventArgs args = new CalculatingProjectedInnerTableWidthEventArgs();
				CalculatingProjectedInnerTableWidth(args);
				return args;
			}
			// Null rather than an empty args signals that no subscriber exists, so callers must
			// check for null before reading a width.
			return null;
		}

		#endregion


		#region CaptionXslRendering

		/// <summary>
		/// Prototype to indicate the CaptionXslRendering event to render content after the caption area of the Header Section is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">XslCapRenderingEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void CaptionXslRenderingHandler(object sender, XslCapRenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the caption elements of the Header Section is rendered.
		/// </summary>
		public event CaptionXslRenderingHandler CaptionXslRendering;

		/// <summary>
		/// Boolean value indicating whether the event CaptionXslRendering is handled
		/// </summary>
		public bool CaptionXslRenderingHandled
		{
			get { return CaptionXslRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the CaptionXslRendering event
		/// </summary>
		/// <param name="writer">The xml writer to render content to </param>
		/// <param name="isSizeRow">boolean indicating whether the header row is the size row</param>
		/// <param name="isTop">The boolean value indicating whether it's at top or not</param>
		public bool OnCaptionXslRendering(XmlTextWriter writer, bool isSizeRow, bool isTop) {
			// Cancel returned after all subscribers run; false when there are none.
			if (CaptionXslRendering != null) {
				XslCapRenderingEventArgs args = new XslCapRenderingEventArgs(writer, isSizeRow, isTop);
				CaptionXslRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region HeaderSizeRowXslRendering

		/// <summary>
		/// Prototype to indicate the HeaderSizeRowXslRendering event is invoked to render content for the header size rows.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">XslRenderingEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void HeaderSizeRowXslRenderingHandler(object sender, XslRenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of content within the header size rows content area of the WebDataGrid.
		/// </summary>
		public event HeaderSizeRowXslRenderingHandler HeaderSizeRowXslRendering;

		/// <summary>
		/// Boolean value indicating whether the event HeaderSizeRowXslRendering is handled
		/// </summary>
		public bool HeaderSizeRowXslRenderingHandled
		{
			get { return HeaderSizeRowXslRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the HeaderSizeRowXslRendering event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public bool OnHeaderSizeRowXslRendering(XmlTextWriter writer) {
			if (HeaderSizeRowXslRendering != null) {
				XslRenderingEventArgs args = new XslRenderingEventArgs(writer);
				HeaderSizeRowXslRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region HeaderXslRendering

		/// <summary>
		/// Prototype to indicate the HeaderXslRendering event is invoked to render content for the header rows.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">XslCapRenderingEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void HeaderXslRenderingHandler(object sender, XslCapRenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of content within the header content area of the WebDataGrid.
		/// </summary>
		public event HeaderXslRenderingHandler HeaderXslRendering;

		/// <summary>
		/// Boolean value indicating whether the event HeaderXslRendering is handled
		/// </summary>
		public bool HeaderXslRenderingHandled
		{
			get { return HeaderXslRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the HeaderXslRendering event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		/// <param name="isSizeRow">indicates whether this is the size row being rendered</param>
		public bool OnHeaderXslRendering(XmlTextWriter writer, bool isSizeRow) {
			if (HeaderXslRendering != null) {
				// Header rows always pass isTop as true on the shared caption args type.
				XslCapRenderingEventArgs args = new XslCapRenderingEventArgs(writer, isSizeRow, true);
				HeaderXslRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region BeforeOuterTableRender

		/// <summary>
		/// Prototype to indicate the BeforeOuterTableRender event to render content before the grid outer table area is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">BeforeOuterTableRenderEventArgs References an HTML Text Writer for rendering content.</param>
		public delegate void BeforeOuterTableRenderHandler(object sender, BeforeOuterTableRenderEventArgs e);

		/// <summary>
		/// Event that allows for rendering content before the Outer table is rendered
		/// </summary>
		public event BeforeOuterTableRenderHandler BeforeOuterTableRender;

		/// <summary>
		/// Boolean value indicating whether the event BeforeOuterTableRender is handled
		/// </summary>
		public bool BeforeOuterTableRenderHandled
		{
			get { return BeforeOuterTableRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeOuterTableRender event
		/// </summary>
		/// <param name="writer">HtmlTextWriter the writer used for rendering</param>
		public void OnBeforeOuterTableRender(HtmlTextWriter writer) {
			if (this.BeforeOuterTableRenderHandled) {
				BeforeOuterTableRenderEventArgs args = new BeforeOuterTableRenderEventArgs(writer);
				BeforeOuterTableRender(this.Grid, args);
			}
		}

		#endregion


		#region FormatCellValue

		/// <summary>
		/// Prototype to indicate the Grid's FormatCellValue event
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">FormatCellValueEventArgs container object wrapping text for cells</param>
		public delegate void FormatCellValueHandler(object sender, FormatCellValueEventArgs e);

		/// <summary>
		/// Event that allows for formatting the display string in grid cells
		/// </summary>
		public event FormatCellValueHandler FormatCellValue;


		/// <summary>
		/// Boolean value indicating whether the event FormatCellValue is handled
		/// </summary>
		public bool FormatCellValueHandled
		{
			get { return FormatCellValue != null; }
		}

		/// <summary>
		/// Method that implicitly handles the FormatCellValue event
		/// </summary>
		/// <param name="field">GridField the column being rendered</param>
		/// <param name="value">object the value data bound to the field and formatted by the column</param>
		public string OnFormatCellValue(GridField field, object value) {
			// The formatted text is returned only when a subscriber sets Cancel. Otherwise the
			// result is null, including when there are no subscribers, and the caller keeps its
			// own formatting.
			if (this.FormatCellValueHandled) {
				FormatCellValueEventArgs args = new FormatCellValueEventArgs(field, value);
				FormatCellValue(this.Grid, args);

				if (args.Cancel) {
					return args.Text;
				}
			}

			// Null means "no override", not an empty string.
			return null;
		}

		#endregion


		#region RecordsXslRendering

		/// <summary>
		/// Prototype to indicate the RecordsXslRendering event to render records of data.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">XslRenderingEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void RecordsXslRenderingHandler(object sender, XslRenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of records of data.
		/// </summary>
		public event RecordsXslRenderingHandler RecordsXslRendering;

		/// <summary>
		/// Boolean value indicating whether the event RecordsXslRendering is handled
		/// </summary>
		public bool RecordsXslRenderingHandled
		{
			get { return RecordsXslRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the RecordsXslRendering event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public bool OnRecordsXslRendering(XmlTextWriter writer) {
			// The shared args' Cancel is returned; false without subscribers.
			if (RecordsXslRendering != null) {
				XslRenderingEventArgs args = new XslRenderingEventArgs(writer);
				RecordsXslRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region BeforeHeaderRowXslRender

		/// <summary>
		/// Prototype to indicate the BeforeHeaderRowXslRender event to render content before the header row area of the grid is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeHeaderRowXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the header row elements of the grid is rendered.
		/// </summary>
		public event BeforeHeaderRowXslRenderHandler BeforeHeaderRowXslRender;

		/// <summary>
		/// Boolean value indicating whether the event BeforeHeaderRowXslRender is handled
		/// </summary>
		public bool BeforeHeaderRowXslHeaderHandled
		{
			get { return BeforeHeaderRowXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeHeaderRowXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnBeforeHeaderRowXslRender(XmlTextWriter writer) {
			if (BeforeHeaderRowXslRender != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				BeforeHeaderRowXslRender(this.Grid, args);
			}
		}

		#endregion


		#region BeforeRecordXslRender

		/// <summary>
		/// Prototype to indicate the BeforeRecordXslRender event to render content before the row is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeRecordXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of a grid record template.
		/// </summary>
		public event BeforeRecordXslRenderHandler BeforeRecordXslRender;


		/// <summary>
		/// Boolean value indicating whether the event BeforeRecordXslRender is handled
		/// </summary>
		public bool BeforeRecordXslRenderHandled
		{
			get { return BeforeRecordXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeRecordXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public void OnBeforeRecordXslRender(XmlTextWriter writer) {
			if (this.BeforeRecordXslRenderHandled) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				BeforeRecordXslRender(this.Grid, args);
			}
		}

		#endregion


		#region RecordXslStyleAttributeRendering

		/// <summary>
		/// Prototype to indicate the RecordXslStyleAttributeRendering event to render content for the style attribute of a record.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">XslRenderingEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void RecordXslStyleAttributeRenderingHandler(object sender, XslRenderingEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of a grid record template.
		/// </summary>
		public event RecordXslStyleAttributeRenderingHandler RecordXslStyleAttributeRendering;

		/// <summary>
		/// Boolean value indicating whether the event RecordXslStyleAttributeRendering is handled
		/// </summary>
		public bool RecordXslStyleAttributeRenderingHandled
		{
			get { return this.RecordXslStyleAttributeRendering != null; }
		}

		/// <summary>
		/// Method that implicitly handles the RecordXslStyleAttributeRendering event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		public bool OnRecordXslStyleAttributeRendering(XmlTextWriter writer) {
			// Returns the Cancel left by the last subscriber; false without subscribers.
			if (this.RecordXslStyleAttributeRenderingHandled) {
				XslRenderingEventArgs args = new XslRenderingEventArgs(writer);
				RecordXslStyleAttributeRendering(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region BeforeAuxiliaryRecordXslRender

		/// <summary>
		/// Prototype to indicate the BeforeAuxiliaryRecordXslRender event to render content before the row is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeAuxiliaryRecordXslRenderHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of a grid record template.
		/// </summary>
		public event BeforeAuxiliaryRecordXslRenderHandler BeforeAuxiliaryRecordXslRender;


		/// <summary>
		/// Boolean value indicating whether the event BeforeAuxiliaryRecordXslRender is handled
		/// </summary>
		public bool BeforeAuxiliaryRecordXslRenderHandled
		{
			get { return BeforeAuxiliaryRecordXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeAuxiliaryRecordXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>

		public void OnBeforeAuxiliaryRecordXslRender(XmlTextWriter writer) {
			if (BeforeAuxiliaryRecordXslRenderHandled) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				BeforeAuxiliaryRecordXslRender(this.Grid, args);
			}
		}

		#endregion


		#region RowUpdated

		/// <summary>
		/// Prototype to indicate the Grid's RowUpdated event
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RecordUpdatedEventArgs a container object for forcing DataBinding</param>
		public delegate void RowUpdatedHandler(object sender, RecordUpdatedEventArgs e);

		/// <summary>
		/// Event that allows for notification that a row was updated
		/// </summary>
		public event RowUpdatedHandler RowUpdated;


		/// <summary>
		/// Boolean value indicating whether the event RowUpdated is handled
		/// </summary>
		public bool RowUpdatedHandled
		{
			get { return RowUpdated != null; }
		}

		/// <summary>
		/// Method that implicitly handles the RowUpdated event
		/// </summary>
		/// <returns>value for whether to force DataBind on behaviors to update</returns>
		public bool OnRowUpdated() {
			// The returned flag asks the caller to force a data bind; it is false when unhandled.
			if (this.RowUpdatedHandled) {
				RecordUpdatedEventArgs args = new RecordUpdatedEventArgs();
				RowUpdated(this.Grid, args);
				return args.ForcedDataBound;
			}
			return false;
		}

		#endregion


		#region DataSourceSortReset

		/// <summary>
		/// Prototype to indicate the DataSourceSortReset event to indicate when the grid's datasource is sort reset.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void DataSourceSortResetHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of DataSourceSortReset within the WebDataGrid control
		/// </summary>
		public event DataSourceSortResetHandler DataSourceSortReset;

		/// <summary>
		/// Boolean value indicating whether the event DataSourceSortReset is handled
		/// </summary>
		public bool DataSourceSortResetHandled
		{
			get
			{ return this.DataSourceSortReset != null; }
		}

		/// <summary>
		/// Method that implicitly handles the DataSourceSortReset event
		/// </summary>
		public void OnDataSourceSortReset() {
			if (this.DataSourceSortResetHandled) {
				this.DataSourceSortReset(this.Grid, new EventArgs());
			}
		}

		#endregion


		#region CaptionPostTextRendered

		/// <summary>
		/// Prototype to indicate the CaptionPostTextRendered event to render content after the right side of the caption text is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">RenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void CaptionPostTextRenderedHandler(object sender, RenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the caption elements of the Header Section is rendered.
		/// </summary>
		public event CaptionPostTextRenderedHandler CaptionPostTextRendered;

		/// <summary>
		/// Boolean value indicating whether the event CaptionPostTextRendered is handled
		/// </summary>
		public bool CaptionPostTextRenderedHandled
		{
			get { return CaptionPostTextRendered != null; }
		}

		/// <summary>
		/// Method that implicitly handles the CaptionPostTextRendered event
		/// </summary>
		/// <param name="writer">The xml writer to render content to </param>
		public void OnCaptionPostTextRendered(XmlTextWriter writer) {
			if (CaptionPostTextRendered != null) {
				RenderingXslEventArgs args = new RenderingXslEventArgs(writer);
				CaptionPostTextRendered(this.Grid, args);
			}
		}

		#endregion


		#region PartialResetToDefault

		/// <summary>
		/// Prototype to indicate the PartialResetToDefault event is invoked to indicate when the WebDataGrid needs to do a partial reset to its default state.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">EventArgs an empty container</param>
		public delegate void PartialResetToDefaultHandler(object sender, EventArgs e);

		/// <summary>
		/// Event that allows for implicit indication of a partial resetting to its default state of the WebDataGrid control
		/// </summary>
		public event PartialResetToDefaultHandler PartialResetToDefault;

		/// <summary>
		/// Boolean value indicating whether the event PartialResetToDefault is handled
		/// </summary>
		public bool PartialResetToDefaultHandled
		{
			get { return PartialResetToDefault != null; }
		}

		/// <summary>
		/// Method that implicitly handles the PartialResetToDefault event
		/// </summary>
		public void OnPartialResetToDefault() {
			if (this.PartialResetToDefaultHandled) {
				PartialResetToDefault(this.Grid, new EventArgs());
			}
		}

		#endregion


		#region ContainerGridRowColSpanCalculating

		/// <summary>
		/// Prototype to indicate the colSpans of the container grid is rendering and require integration
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">SpanCalculatingEventArgs a container for the calculated column span.</param>
		public delegate void ContainerGridRowColSpanCalculatingHandler(object sender, SpanCalculatingEventArgs e);

		/// <summary>
		/// Event that allows for calculating the column span of the container grid rows.
		/// </summary>
		public event ContainerGridRowColSpanCalculatingHandler ContainerGridRowColSpanCalculating;

		/// <summary>
		/// Boolean value indicating whether the event ContainerGridRowColSpanCalculating is handled
		/// </summary>
		public bool ContainerGridRowColSpanCalculatingHandled
		{
			get { return ContainerGridRowColSpanCalculating != null; }
		}

		/// <summary>
		/// Method that implicitly handles the ContainerGridRowColSpanCalculating event
		/// </summary>
		/// <returns>The calculated column span</returns>
		public int OnContainerGridSpanCalculating() {
			// Subscribers accumulate or overwrite the span on a shared args that starts at 0.
			if (ContainerGridRowColSpanCalculating != null) {
				SpanCalculatingEventArgs args = new SpanCalculatingEventArgs(0);
				ContainerGridRowColSpanCalculating(this.Grid, args);
				return args.ColSpan;
			}
			// With no subscribers the span is 0, the same as a subscriber leaving it untouched.
			return 0;
		}

		#endregion


		#region GeneratingCellAttributes

		/// <summary>
		/// Prototype event to indicate the GeneratingCellAttributes is invoked.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">GeneratingCellAttributesEventArgs container for retrieving the HTML attributes.</param>
		public delegate void GeneratingCellAttributesHandler(object sender, GeneratingCellAttributesEventArgs e);

		/// <summary>
		/// Event that allows WebDataGrid control developer to implicitly populate and receive notification that a GridRecordItem cell has rendered attributes
		/// </summary>
		public event GeneratingCellAttributesHandler GeneratingCellAttributes;

		/// <summary>
		/// Boolean value indicating whether the event GeneratingCellAttributes is handled
		/// </summary>
		public bool GeneratingCellAttributesHandled
		{
			get { return GeneratingCellAttributes != null; }
		}

		/// <summary>
		/// Method that implicitly fires the GeneratingCellAttributes event
		/// </summary>
		public void OnGeneratingCellAttributes(StringBuilder builder, GridRecordItem cell) {
			if (this.GeneratingCellAttributesHandled) {
				// Subscribers append attributes to the caller's builder, which is handed over as
				// is.
				GeneratingCellAttributesEventArgs args = new GeneratingCellAttributesEventArgs(builder, cell);
				GeneratingCellAttributes(this.Grid, args);
			}
		}

		#endregion


		#region GroupingWalkRow

		/// <summary>
		/// Prototype event to indicate the GroupingWalkRow is invoked.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">GroupingWalkRowInternalEventArgs container for the row being walked.</param>
		public delegate void GroupingWalkRowHandler(object sender, GroupingWalkRowInternalEventArgs e);

		/// <summary>
		/// Event that allows for notification that a row is walked while grouping
		/// </summary>
		public event GroupingWalkRowHandler GroupingWalkRow;

		/// <summary>
		/// Boolean value indicating whether the event GroupingWalkRow is handled
		/// </summary>
		public bool GroupingWalkRowHandled
		{
			get { return GroupingWalkRow != null; }
		}

		/// <summary>
		/// Method that implicitly fires the GroupingWalkRow event
		/// </summary>
		public void OnGroupingWalkRow(ContainerGridRecord row, Dictionary<string, Hashtable> columnData,
			bool previousRowExpanded, bool endsGroup) {
			if (this.GroupingWalkRowHandled) {
				// The column data dictionary is handed to subscribers as is, so changes they make
				// are visible to the caller.
				GroupingWalkRowInternalEventArgs args = new GroupingWalkRowInternalEventArgs(row, columnData, previousRowExpanded, endsGroup);
				GroupingWalkRow(this.Grid, args);
			}
		}

		#endregion


		#region ContainerGridRecordExpandedChanged

		/// <summary>
		/// Prototype event to indicate the ContainerGridRecordExpandedChanged is invoked.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="args">ContainerRowEventArgs container for the row whose expanded state changed.</param>
		public delegate void ContainerGridRecordExpandedChangedHandler(object sender, ContainerRowEventArgs args);

		/// <summary>
		/// Event that allows for notification that the expanded state of a ContainerGridRecord has changed
		/// </summary>
		public event ContainerGridRecordExpandedChangedHandler ContainerGridRecordExpandedChanged;

		/// <summary>
		/// Boolean value indicating whether the event ContainerGridRecordExpandedChanged is handled
		/// </summary>
		public bool ContainerGridRecordExpandedChangedHandled
		{
			get { return ContainerGridRecordExpandedChanged != null; }
		}

		/// <summary>
		/// Method that implicitly fires the ContainerGridRecordExpandedChanged event
		/// </summary>
		public void OnContainerGridRecordExpandedChanged(ContainerGridRecord row) {
			if (this.ContainerGridRecordExpandedChangedHandled) {
				ContainerRowEventArgs args = new ContainerRowEventArgs(row);
				ContainerGridRecordExpandedChanged(this.Grid, args);
			}
		}

		#endregion


		#region GeneratingFooterAttributes

		///<summary>
		/// Prototype event to indicate the GeneratingFooterAttributes is invoked.
		///</summary>
		///<param name="sender">WebDataGrid that invoked the event.</param>
		///<param name="e">GeneratingFooterAttributesEventArgs container for retrieving the HTML attributes.</param>
		public delegate bool GeneratingFooterAttributesHandler(object sender, GeneratingFooterAttributesEventArgs e);

		/// <summary>
		/// Event that allows WebDataGrid control developer to implicitly populate and receive notification that a footer caption has rendered attributes
		/// </summary>
		public event GeneratingFooterAttributesHandler GeneratingFooterAttributes;

		/// <summary>
		/// Boolean value indicating whether the event GeneratingFooterAttributes is handled
		/// </summary>
		public bool GeneratingFooterAttributesHandled
		{
			get { return GeneratingFooterAttributes != null; }
		}

		/// <summary>
		/// Method that implicitly fires the GeneratingFooterAttributes event
		/// </summary>
		public bool OnGeneratingFooterAttributes(GridFieldFooterCaption footer, GridFieldFooterCaption sibling) {
			// The delegate returns bool, so with several subscribers only the last one's return
			// value is seen.
			if (this.GeneratingFooterAttributesHandled) {
				GeneratingFooterAttributesEventArgs args = new GeneratingFooterAttributesEventArgs(footer, sibling);
				return GeneratingFooterAttributes(this.Grid, args);
			}
			// With no subscribers the answer defaults to true, the opposite of the cancel-style
			// hooks, which default to false.
			return true;
		}

		#endregion


		#region BeforeRenderingFooterSizeRow

		/// <summary>
		/// Prototype to indicate the BeforeRenderingFooterSizeRow event to render content before the footer area is rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">CancelEventArgs References a cancelling event flag for whether to render the footer.</param>
		public delegate void BeforeRenderingFooterSizeRowHandler(object sender, CancelEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the footer elements of the grid is rendered.
		/// </summary>
		public event BeforeRenderingFooterSizeRowHandler BeforeRenderingFooterSizeRow;


		/// <summary>
		/// Boolean value indicating whether the event BeforeRenderingFooterSizeRow is handled
		/// </summary>
		public bool BeforeRenderingFooterSizeRowHandled
		{
			get { return BeforeRenderingFooterSizeRow != null; }
		}

		/// <summary>
		/// Method that implicitly handles the BeforeRenderingFooterSizeRow event
		/// </summary>
		public bool OnBeforeRenderingFooterSizeRow() {
			if (this.BeforeRenderingFooterSizeRowHandled) {
				// Starts uncancelled, so subscribers only need to opt in to skipping the footer
				// size row.
				CancelEventArgs args = new CancelEventArgs(false);
				this.BeforeRenderingFooterSizeRow(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region FooterXslRender

		/// <summary>
		/// Prototype to indicate the FooterXslRender event to render content for the footer row.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">CancelRenderingXslEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void FooterXslRenderHandler(object sender, CancelRenderingXslEventArgs e);

		/// <summary>
		/// Event that allows for implicit rendering of the footer elements of the grid is rendered.
		/// </summary>
		public event FooterXslRenderHandler FooterXslRender;


		/// <summary>
		/// Boolean value indicating whether the event FooterXslRender is handled
		/// </summary>
		public bool FooterXslHeaderHandled
		{
			get { return FooterXslRender != null; }
		}

		/// <summary>
		/// Method that implicitly handles the FooterXslRender event
		/// </summary>
		/// <param name="writer">XmlTextWriter A writer to render content to.</param>
		/// <returns>whether to cancel rendering the footer or not.</returns>
		public bool OnFooterXslRender(XmlTextWriter writer) {
			// Subscribers may cancel the footer row; false when there are none.
			if (FooterXslRender != null) {
				CancelRenderingXslEventArgs args = new CancelRenderingXslEventArgs(writer);
				FooterXslRender(this.Grid, args);
				return args.Cancel;
			}
			return false;
		}

		#endregion


		#region GridFieldsFilled

		/// <summary>
		/// Allows for notification that the grid is completely filling its GridFieldCollection.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		public delegate void GridFieldsFilledHandler(object sender);

		/// <summary>
		/// If handled, fires event that notifies subscribers it is completely filling its GridFieldCollection.
		/// </summary>
		public event GridFieldsFilledHandler GridFieldsFilled;

		/// <summary>
		/// Whether the GridFieldsFilled event handler is handled.
		/// </summary>
		public bool GridFieldsFilledHandled
		{
			get { return GridFieldsFilled != null; }
		}

		/// <summary>
		/// If the GridFieldsFilled event is handled, invokes it with the given sender.
		/// </summary>
		public void OnGridFieldsFilled(object sender) {
			// Uses the sender passed in, not Grid.
			if (GridFieldsFilled != null) {
				GridFieldsFilled(sender);
			}
		}

		#endregion


		#region FilterItem delegates

		/// <summary>
		/// Prototype to indicate content is rendered before a filter item template is applied.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">XslRenderingEventArgs References an XML Text Writer for rendering content.</param>
		public delegate void BeforeFilterItemApplyTemplateHandler(object sender, XslRenderingEventArgs e);

		/// <summary>
		/// Prototype to indicate content is rendered before a filter item template is matched.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="e">FilterItemMatchTemplateEventArgs container for the filter item template match.</param>
		public delegate void BeforeFilterItemMatchTemplateHandler(object sender, FilterItemMatchTemplateEventArgs e);

		/// <summary>
		/// Prototype to indicate the xml attributes of a filter item are rendered.
		/// </summary>
		/// <param name="sender">WebDataGrid that invoked the event.</param>
		/// <param name="item">GridRecordItem the filter item.</param>
		public delegate void FilterItemXmlAttributesHandler(object sender, GridRecordItem item);

		/// <summary>
		/// Prototype to render the xml of a filter item.
		/// </summary>
		/// <param name="w">XmlTextWriter A writer to render content to.</param>
		public delegate void RenderFilterItemXml(XmlTextWriter w);

		#endregion

		#endregion

	}
}
