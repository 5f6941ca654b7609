using System;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using Infragistics.Web.UI.LayoutControls;
using System.Web.UI;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Client Event Settings for the dialog window
	/// </summary>
	/// <seealso cref="WebDialogWindow"/>
	/// <seealso cref="WebDialogWindow.ClientEvents"/>
	public class DialogWindowClientEvents : ClientEventsBase
	{
		#region constructor

		/// <summary>
		/// Constructs a new instance of <see cref="DialogWindowClientEvents"/>
		/// </summary>
		/// <param name="owner">Owner of the instance</param>
        /// <param name="trackViewState">Whether to track the ViewState of the object (used in the Grid control). DialogWindow will always be passed 'true'.</param>
		protected internal DialogWindowClientEvents( WebDialogWindow owner, bool trackViewState) : base(owner, trackViewState)
		{
			// Adds the local event names after the base names. Their order sets the index each
			// name gets.
			AddNames( _namesLocal);
		}

		#endregion //constructor

		#region Base overrides

			#region Properties

				#region Public

		/// <summary>
		/// These indices continue on from the base event slots. The array below starts at 3, so
		/// HeaderMouseDown is the first local name at index 3, and each index must follow the order
		/// of _namesLocal.
		/// </summary>
		private const int HeaderMouseDownID = 3;
		private const int HeaderMouseUpID = 4;
		private const int HeaderMouseOverID = 5;
		private const int HeaderMouseOutID = 6;
		private const int MovingID = 7;
		private const int MovedID = 8;
		private const int ResizerMouseOverID = 9;
		private const int ResizerMouseOutID = 10;
		private const int ResizingID = 11;
		private const int ResizedID = 12;
		private const int WindowStateChangingID = 13;
		private const int WindowStateChangedID = 14;
		private const int LoadedID = 15;
		/// <summary>
		/// Must equal the length of _namesLocal, which has 13 names.
		/// </summary>
		private const int NumberOfPropertiesLocal = 13;
		static private string[] _namesLocal = new string[]
			{
				"HeaderMouseDown",
				"HeaderMouseUp",
				"HeaderMouseOver",
				"HeaderMouseOut",
				"Moving",
				"Moved",
				"ResizerMouseOver",
				"ResizerMouseOut",
				"Resizing",
				"Resized",
				"WindowStateChanging",
				"WindowStateChanged",
                "Loaded",
			};
		/// <summary>
		/// The total slot count is the 3 base slots plus 13 local ones, which is 16. It has to
		/// change together with the IDs above.
		/// </summary>
		protected const int NumberOfProperties = 16;

		/// <summary>
		/// Specifies the name of client side event function that is to run when the left mouse button is pressed on the header element. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_HeaderMouseDown")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string HeaderMouseDown
		{
			get
			{
				return base.GetProperty( HeaderMouseDownID );
			}
			set
			{
				base.SetProperty( HeaderMouseDownID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the left mouse button is released on the header element. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_HeaderMouseUp")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string HeaderMouseUp
		{
			get
			{
				return base.GetProperty( HeaderMouseUpID );
			}
			set
			{
				base.SetProperty( HeaderMouseUpID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the mouse enters the header element. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_HeaderMouseOver")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string HeaderMouseOver
		{
			get
			{
				return base.GetProperty( HeaderMouseOverID );
			}
			set
			{
				base.SetProperty( HeaderMouseOverID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the mouse leaves the header element. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_HeaderMouseOut")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string HeaderMouseOut
		{
			get
			{
				return base.GetProperty( HeaderMouseOutID );
			}
			set
			{
				base.SetProperty( HeaderMouseOutID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the mouse is moving the element. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_Moving")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.MoveEventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Moving
		{
			get
			{
				return base.GetProperty( MovingID );
			}
			set
			{
				base.SetProperty( MovingID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the mouse has moved the element. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_Moved")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.MoveEventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Moved
		{
			get
			{
				return base.GetProperty( MovedID );
			}
			set
			{
				base.SetProperty( MovedID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the mouse enters the resizer. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_ResizerMouseOver")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string ResizerMouseOver
		{
			get
			{
				return base.GetProperty( ResizerMouseOverID );
			}
			set
			{
				base.SetProperty( ResizerMouseOverID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the mouse leaves the resizer element. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_ResizerMouseOut")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string ResizerMouseOut
		{
			get
			{
				return base.GetProperty( ResizerMouseOutID );
			}
			set
			{
				base.SetProperty( ResizerMouseOutID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the mouse moves to resize the control. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_Resizing")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.ResizeEventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Resizing
		{
			get
			{
				return base.GetProperty( ResizingID );
			}
			set
			{
				base.SetProperty( ResizingID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the resize operation has completed. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_Resized")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.ResizeEventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Resized
		{
			get
			{
				return base.GetProperty( ResizedID );
			}
			set
			{
				base.SetProperty( ResizedID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the <see cref="WebDialogWindow.WindowState">Window state</see> is changing . The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_WindowStateChanging")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.WindowStateCancelEventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string WindowStateChanging
		{
			get
			{
				return base.GetProperty( WindowStateChangingID );
			}
			set
			{
				base.SetProperty( WindowStateChangingID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run when the <see cref="WebDialogWindow.WindowState">Window state</see> of the control has changed. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_WindowStateChanged")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.PostBackEventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string WindowStateChanged
		{
			get
			{
				return base.GetProperty( WindowStateChangedID );
			}
			set
			{
				base.SetProperty( WindowStateChangedID, value );
			}
		}

		/// <summary>
		/// Specifies the name of client side event function that is to run after the control has loaded. The arguments for the event are (sender, eventArgs).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> the events are denoted by the id of the dialog window and followed by an underscore and then the client event name.
		/// i.e. the event may look something like this:
		/// <code>
		///	&lt;ClientEvents 
		///	   HeaderMouseDown=&quot;dw1_HeaderMouseDown&quot;
		///	   HeaderMouseUp=&quot;dw1_HeaderMouseUp&quot;
		///	   HeaderMouseOver=&quot;dw1_HeaderMouseOver&quot;
		///	   HeaderMouseOut=&quot;dw1_HeaderMouseOut&quot;
		///	   Moving=&quot;dw1_Moving&quot;
		///	   Moved=&quot;dw1_Moved&quot;
		///	   ResizerMouseOver=&quot;dw1_ResizerMouseOver&quot;
		///	   ResizerMouseOut=&quot;dw1_ResizerMouseOut&quot;
		///	   Resizing=&quot;dw1_Resizing&quot;
		///	   Resized=&quot;dw1_Resized&quot;
		///	   WindowStateChanging=&quot;dw1_WindowStateChanging&quot;
		///	   WindowStateChanged=&quot;dw1_WindowStateChanged&quot;
		///	   Loaded=&quot;dw1_Loaded&quot;
		///	/&gt;
		/// </code></para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowClientEvents_P_Loaded")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebDialogWindow", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
		[DefaultValue("")]
		[SwitchToDesignView( true )]
		[NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Loaded
		{
			get
			{
				return base.GetProperty( LoadedID );
			}
			set
			{
				base.SetProperty( LoadedID, value );
			}
		}
				#endregion // Public
			#endregion // Properties

			#region Methods

				#region Private

					#region HasAutoPostBackFlags
		/// <summary>
		/// Filled on first use from the owner and kept from then on.
		/// </summary>
		private DialogWindowAutoPostBackFlags _autoPostBack;

		/// <summary>
		/// Returns DialogWindow.AutoPostBackFlags.
		/// </summary>
		private DialogWindowAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				if (_autoPostBack == null)
					_autoPostBack = ((WebDialogWindow)this.Owner).AutoPostBackFlags;

				return _autoPostBack;
			}
		}
					#endregion // HasAutoPostBackFlags

					#region PostBackAction

		/// <summary>
		/// Returns an AutoPostBackFlag value for the specified property item index.
		/// </summary>
		/// <param name="indexOfClientEventName">The index of the property (only a small number of the settings have AutoPostBack so not all indices are handled).</param>
		/// <returns></returns>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			// Only Moved, Resized and WindowStateChanged can cause a postback. Every other client
			// event returns Off.
			switch( indexOfClientEventName )
			{
				case MovedID: //8
					return this.AutoPostBackFlags.Moved;
				
				case ResizedID: //12
					return this.AutoPostBackFlags.Resized;

				case WindowStateChangedID: //14
					return this.AutoPostBackFlags.WindowStateChange;

				default:
					return AutoPostBackFlag.Off;
			}
		}

					#endregion // PostBackAction

				#endregion // Private

			#endregion // Methods
		#endregion // Base overrides
	}
}
