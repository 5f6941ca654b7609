using System;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;


namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Represents client-side events of the WebDataGrid control.
    /// </summary>
    public class GridClientEvents : ClientEventsBase
    {
        #region Constants and Fields

        /// <summary>
        /// The event IDs run from 3 to 19 without gaps. They double as property slots and as the
        /// indexes that PostBackAction receives, so changing any ID moves where that handler name
        /// is stored.
        /// </summary>
        private const int KeyDownID = 3;

        private const int KeyPressID = 4;

        private const int KeyUpID = 5;

        private const int MouseOverID = 6;

        private const int MouseOutID = 7;

        private const int MouseMoveID = 8;

        private const int MouseDownID = 9;

        private const int MouseUpID = 10;

        private const int ClickID = 11;

        private const int ContextMenuID = 12;

        private const int DoubleClickID = 13;

        private const int DataBindingID = 14;

        private const int DataBoundID = 15;

        private const int HeaderCheckBoxClickingID = 16;

        private const int HeaderCheckBoxClickedID = 17;

        private const int RowRenderingID = 18;

        private const int RowRenderedID = 19;

        /// <summary>
        /// One slot per local event. There are 17 IDs from 3 to 19, and _namesLocal holds 17 names.
        /// </summary>
        private const int NumberOfPropertiesLocal = 17;   

        /// <summary>
        /// The names follow the same order as the IDs, KeyDown for 3 through RowRendered for 19. A
        /// name added or moved here must keep that order and match a new ID and the counts.
        /// </summary>
        private static string[] _namesLocal = new string[] { "KeyDown", "KeyPress", "KeyUp", "MouseOver", 
            "MouseOut", "MouseMove", "MouseDown", "MouseUp", "Click", 
            "ContextMenu", "DoubleClick", "DataBinding", "DataBound", "HeaderCheckBoxClicking", "HeaderCheckBoxClicked",
            "RowRendering", "RowRendered"};  

        /// <summary>
        /// Gets the number of properties.
        /// </summary>
        /// <value>A value indicating the number
        /// of properties in the class</value>
        protected const int NumberOfProperties = 20;

        /// <summary>
        /// The editor is named by an assembly-qualified string, so its type is resolved by name
        /// only when a designer asks for it. This file needs no compile-time reference to that
        /// assembly.
        /// </summary>
        private const string ClientSideEventEditorTypeName = "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

        #endregion //Constants and Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GridClientEvents"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="trackViewState">if set to <c>true</c> [track view state].</param>
        protected internal GridClientEvents(WebDataGrid owner, 
                                        bool trackViewState) :
                                            base(owner, trackViewState)
        {  
            // Registers the 17 local event names with the base class in ID order.
            AddNames(_namesLocal);
        }
        #endregion //Constructors

        #region Properties        

        #region Public Properties
        /// <summary>
        /// A javascript handler (function name) that is invoked after key down event is done inside the editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_KeyDown(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (KeyDownEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-KeyDown="onKeyDown" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingCellClientEvents.KeyDown = "onKeyDown"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.BrowserEventArgs" })]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsKeyDown")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        public string KeyDown
        {
            // Slot 3. The markup attribute value is the client function name, and the default is
            // an empty string.
            get { return GetProperty(KeyDownID); }
            set { SetProperty(KeyDownID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after key press event is done inside the editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_KeyPress(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (KeyPressEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-KeyPress="onKeyPress" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingCellClientEvents.KeyPress = "onKeyPress"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.BrowserEventArgs" })]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsKeyPress")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        public string KeyPress
        {
            // Slot 4.
            get { return GetProperty(KeyPressID); }
            set { SetProperty(KeyPressID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after key up event is done inside the editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_KeyUp(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (KeyUpEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-KeyUp="onKeyUp" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Or adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingCellClientEvents.KeyUp = "onKeyUp"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.BrowserEventArgs" })]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsKeyUp")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        public string KeyUp
        {
            // Slot 5.
            get { return GetProperty(KeyUpID); }
            set { SetProperty(KeyUpID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after the cursor has been moved onto a row or editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_MouseOver(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (BrowserEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEventsRowEditing-MouseOver="onMouseOver" >
        /// 	&lt;/ig:WebDataGrid&gt; 
        /// 
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-MouseOver="onMouseOver" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Or adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingClientEvents.MouseOver = "onMouseOver"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ItemEventArgs" })]
        [LocalizedDescription("LD_CV_GridEventsMouseOver")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string MouseOver
        {
            // Slot 6.
            get { return GetProperty(MouseOverID); }
            set { SetProperty(MouseOverID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after the cursor has been moved out of a row or editing cell. 
        /// </summary>
        /// <remarks>
        /// <span style='color:blue'>function</span> grid_MouseOut(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (BrowserEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEventsRowEditing-MouseOut="onMouseOut" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// 
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-MouseOut="onMouseOut" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Or adding the a handler in code
        /// <code>
        /// 	WebDataGrid1.EditingClientEvents.MouseOut = "onMouseOut"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ItemEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsMouseOut")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string MouseOut
        {
            // Slot 7.
            get { return GetProperty(MouseOutID); }
            set { SetProperty(MouseOutID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after the cursor has been moved over a row or editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_MouseMove(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (BrowserEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEventsRowEditing-MouseMove="onMouseMove" >
        /// 	&lt;/ig:WebDataGrid&gt; 
        /// 
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-MouseMove="onMouseMove" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Or adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingClientEvents.MouseMove = "onMouseMove"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ItemEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsMouseMove")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string MouseMove
        {
            // Slot 8.
            get { return GetProperty(MouseMoveID); }
            set { SetProperty(MouseMoveID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after the mouse button has been clicked over a row or editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_MouseDown(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (BrowserEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEventsRowEditing-MouseDown="onMouseDown" >
        /// 	&lt;/ig:WebDataGrid&gt; 
        /// 
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-MouseDown="onMouseDown" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingClientEvents.MouseDown = "onMouseDown"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ItemEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsMouseDown")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string MouseDown
        {
            // Slot 9.
            get { return GetProperty(MouseDownID); }
            set { SetProperty(MouseDownID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after the mouse button has been over a row or editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_MouseUp(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (BrowserEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEventsRowEditing-MouseUp="onMouseUp" >
        /// 	&lt;/ig:WebDataGrid&gt; 
        /// 
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-MouseUp="onMouseUp" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Or adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingClientEvents.MouseUp = "onMouseUp"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ItemEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsMouseUp")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string MouseUp
        {
            // Slot 10.
            get { return GetProperty(MouseUpID); }
            set { SetProperty(MouseUpID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after the context menu has been clicked over a row or editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_ContextMenu(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (BrowserEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEventsRowEditing-ContextMenu="onContextMenu" >
        /// 	&lt;/ig:WebDataGrid&gt; 
        /// 
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-ContextMenu="onContextMenu" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Or adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingClientEvents.ContextMenu = "onContextMenu"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ItemEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsContextMenu")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ContextMenu
        {
            // Slot 11.
            get { return GetProperty(ContextMenuID); }
            set { SetProperty(ContextMenuID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after a mouse click over a row or editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_Click(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (BrowserEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEventsRowEditing-Click="onClick" >
        /// 	&lt;/ig:WebDataGrid&gt; 
        /// 
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-Click="onClick" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code> 
        /// 2. Or adding the handler in code
        /// <code>
        /// 	WebDataGrid1.EditingClientEvents.Click = "onClick"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example> 
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ItemEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsClick")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string Click
        {
            // Slot 12.
            get { return GetProperty(ClickID); }
            set { SetProperty(ClickID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after a mouse double-click over a row or editing cell. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_DoubleClick(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (BrowserEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEventsRowEditing-DoubleClick="onDblClick" >
        /// 	&lt;/ig:WebDataGrid&gt; 
        /// 
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" EditingCellClientEvents-DoubleClick="onDblClick" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Or adding a handler in code
        /// <code> 
        /// 	WebDataGrid1.EditingClientEvents.DoubleClick = "onDblClick"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ItemEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsDoubleClick")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]        
        public string DoubleClick
        {
            // Slot 13.
            get { return GetProperty(DoubleClickID); }
            set { SetProperty(DoubleClickID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked before client-side data binding is performed. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_DataBinding(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (CancelEventArgs): The event arguments/parameters
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEvents-DataBinding="onDataBinding" >
        /// 	&lt;/ig:WebDataGrid&gt;
        /// </code>
        /// 2. Adding the handler in code
        /// <code> 
        /// 	WebDataGrid1.ClientEvents.DataBinding = "onDataBinding"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsDataBinding")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]        
        public string DataBinding
        {
            // Slot 14. The client handler receives CancelEventArgs, so it can cancel the binding.
            get { return GetProperty(DataBindingID); }
            set { SetProperty(DataBindingID, value); }
        }

        /// <summary>
        /// A javascript handler (function name) that is invoked after all grid contents have been bound and OnDataBound function is completed. 
        /// </summary>
        /// <remarks>
        /// The function needs to have the following structure. The arguments are required:
        /// <span style='color:blue'>function</span> grid_DataBound(sender, eventArgs)
        /// It is invoked with the following arguments:
        /// sender (Object): The object that raises the event, typically the grid
        /// eventArgs (EventArgs): Not used for this event
        /// </remarks>
        /// <example>
        /// 1. Adding the handler in the markup
        /// <code>
        /// 	&lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"
        ///         Height="225px" Width="100%" ClientEvents-DataBound="onDataBound" >
        /// 	&lt;/ig:WebDataGrid&gt; 
        /// </code>
        /// 2. Or adding the handler in code
        /// <code> 
        /// 	WebDataGrid1.ClientEvents.DataBound = "onDataBound"; 
        /// </code>		 
        /// Note that the above code must appear in the Page_Init event handler.
        /// </example>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsDataBound")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]        
        public string DataBound
        {
            // Slot 15. The handler is declared with only a sender argument.
            get { return GetProperty(DataBoundID); }
            set { SetProperty(DataBoundID, value); }
        }
        /// <summary>
        /// Fires before the header check box change. The handler receives
        /// CancelHeaderCheckBoxEventArgs, so it can stop the change.
        /// </summary>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelHeaderCheckBoxEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsHeaderCheckBoxClicking")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string HeaderCheckBoxClicking
        {
            // Slot 16.
            get { return GetProperty(HeaderCheckBoxClickingID); }
            set { SetProperty(HeaderCheckBoxClickingID, value); }
        }
        /// <summary>
        /// Fires after the header check box change. This is the only event here whose postback
        /// depends on grid settings; see PostBackAction.
        /// </summary>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.HeaderCheckBoxEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsHeaderCheckBoxClicked")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string HeaderCheckBoxClicked
        {
            // Slot 17.
            get { return GetProperty(HeaderCheckBoxClickedID); }
            set { SetProperty(HeaderCheckBoxClickedID, value); }
        }
        /// <summary>
        /// The handler receives RowRenderingEventArgs for each row before it is rendered.
        /// </summary>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowRenderingEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsRowRendering")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string RowRendering
        {
            // Slot 18.
            get { return GetProperty(RowRenderingID); }
            set { SetProperty(RowRenderingID, value); }
        }
        /// <summary>
        /// The handler receives RowRenderedEventArgs after a row has been rendered.
        /// </summary>
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowRenderedEventArgs" })]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_GridEventsRowRendered")]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string RowRendered
        {
            // Slot 19.
            get { return GetProperty(RowRenderedID); }
            set { SetProperty(RowRenderedID, value); }
        }

        #endregion // Public Properties

        #endregion // Properties

        #region Methods

        #region Overridden Methods
        /// <summary>
        /// Sets the autopostback flag based on the event type
        /// </summary>
        /// <param name="indexOfClientEventName">Index of the client event.</param>
        /// <returns>The postback action for the event.</returns>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            // For these events set the autopostback flag to off.
            if (indexOfClientEventName == KeyDownID)
            {
                // KeyDown never posts back, whatever the base class would decide for it.
                return AutoPostBackFlag.Off;   
            }

            // The header check box postback is decided by the owning grid rather than by the base
            // class.
            if (indexOfClientEventName == HeaderCheckBoxClickedID)
            {
                // The cast through object compiles whatever static type Owner has. It throws
                // InvalidCastException if the owner is not a WebDataGrid.
                WebDataGrid grid = (WebDataGrid)(object)Owner;
                // If HeaderCheckBoxChecked is not set in AutoPostBackFlags, there is no postback
                // at all and EnableAjax is not consulted.
                if (!grid.AutoPostBackFlags.HeaderCheckBoxChecked)
                {
                    return AutoPostBackFlag.Off;
                }
                else
                {
                    // The flag is set, so the grid's EnableAjax decides the kind of postback.
                    if (grid.EnableAjax)
                    {
                        // Asynchronous postback when Ajax is enabled.
                        return AutoPostBackFlag.Async;
                    } else 
                    {
                        // Full page postback when Ajax is disabled.
                        return AutoPostBackFlag.On;
                    }
                }
            }

            // Every other event, including HeaderCheckBoxClicking, takes the base class decision.
            return base.PostBackAction(indexOfClientEventName);
        }

        #endregion // Overridden Methods

        #endregion //Methods
    }
}
