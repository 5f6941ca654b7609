using System;
using System.Web.UI;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// A class that is used as a container for the client events of the WebDataTree
	/// </summary>
	public class DataTreeClientEvents : Infragistics.Web.UI.Framework.ClientEventsBase
	{
		/// <summary>
		/// The base class keeps the first KeyDownID property slots (0, 1 and 2), so this class's
		/// IDs start at 3. Each later ID is an offset from KeyDownID, so changing this value moves
		/// the whole block. NumberOfProperties depends on it too.
		/// </summary>
		private const int KeyDownID = 3;
		/// <summary>
		/// IDs run in one unbroken step of one from KeyDown (3) to NodeRemoved (44). A new event
		/// should take the next free offset after NodeRemovedID, and NodeRemovedID in the
		/// NumberOfPropertiesLocal formula must be updated to match. Reusing or skipping an offset
		/// would make two properties share a slot or leave a gap in the count.
		/// </summary>
		private const int KeyPressID = (KeyDownID + 1);
		private const int KeyUpID = (KeyDownID + 2);
		private const int NodeClickID = (KeyDownID + 3);
		private const int NodeCollapsedID = (KeyDownID + 4);
		private const int NodeCollapsingID = (KeyDownID + 5);
		private const int NodeExpandedID = (KeyDownID + 6);
		private const int NodeExpandingID = (KeyDownID + 7);
		private const int NodeHoveredID = (KeyDownID + 8);
		private const int NodeUnhoveredID = (KeyDownID + 9);
		private const int NodePopulatedID = (KeyDownID + 10);
		private const int NodePopulatingID = (KeyDownID + 11);
		private const int NodeEditingEnteredID = (KeyDownID + 12);
		private const int NodeEditingEnteringID = (KeyDownID + 13);
		private const int NodeEditingExitedID = (KeyDownID + 14);
		private const int NodeEditingExitingID = (KeyDownID + 15);
		private const int NodeEditingTextChangedID = (KeyDownID + 16);
		private const int NodeEditingTextChangingID = (KeyDownID + 17);
		private const int SelectionChangedID = (KeyDownID + 18);
		private const int SelectionChangingID = (KeyDownID + 19);
		private const int DragStartID = (KeyDownID + 20);
		private const int DragEnterID = (KeyDownID + 21);
		private const int DragMoveID = (KeyDownID + 22);
		private const int DragLeaveID = (KeyDownID + 23);
		private const int DragEndID = (KeyDownID + 24);
		private const int DragCancelID = (KeyDownID + 25);
		private const int NodeDroppingID = (KeyDownID + 26);
		private const int NodeDroppedID = (KeyDownID + 27);
		/// <summary>
		/// The Activation, CheckBox and Checking IDs come after the drop events. Their names in
		/// _namesLocal follow this same order, not the order the properties are declared further
		/// down.
		/// </summary>
		private const int ActivationChangedID = (KeyDownID + 28);
		private const int ActivationChangingID = (KeyDownID + 29);
		private const int CheckBoxSelectionChangedID = (KeyDownID + 30);
		private const int NodeCheckingID = (KeyDownID + 31);
		private const int DataBindingID = (KeyDownID + 32);
		private const int DataBoundID = (KeyDownID + 33);
		private const int NodeRenderingID = (KeyDownID + 34);
		private const int NodeRenderedID = (KeyDownID + 35);
		private const int NodeCollectionRenderingID = (KeyDownID + 36);
		private const int NodeCollectionRenderedID = (KeyDownID + 37);
		private const int NodeAddingID = (KeyDownID + 38);
		private const int NodeAddedID = (KeyDownID + 39);
		private const int NodeRemovingID = (KeyDownID + 40);
		private const int NodeRemovedID = (KeyDownID + 41);
		/// <summary>
		/// This is set only by the owner constructor. When the parameterless constructor is used,
		/// it stays null, and PostBackAction then returns AutoPostBackFlag.Off for every event.
		/// </summary>
		private WebDataTree _dataTree;
		/// <summary>
		/// Initializes a new instance of the <see cref="DataTreeClientEvents"/> class.
		/// </summary>
		public DataTreeClientEvents()
			: base(null, false)
		{
			// This registers the 42 event names with the base class. _namesLocal is a static
			// field, so it is already filled by the time any constructor runs. The names are
			// listed in the same order as the IDs, KeyDown through NodeRemoved, so the name at
			// position (ID - KeyDownID) belongs to that ID.
			this.AddNames(_namesLocal);
		}

		
		/// <summary>
		/// Initializes a new instance of the <see cref="DataTreeClientEvents"/> class.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="trackViewState">if set to <c>true</c> [track view state].</param>
		public DataTreeClientEvents(WebDataTree owner, bool trackViewState)
			: base(owner, trackViewState)
		{
			// The names are registered before the owner is stored. This mirrors the parameterless
			// constructor, so both ways of building the object register the same name list.
			this.AddNames(_namesLocal);
			// This keeps the tree so PostBackAction can read its AutoPostBackFlags. Without it, no
			// event could post back.
			_dataTree = owner;
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the events of a data node fire a keydown. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_KeyDown")]
		public string KeyDown
		{
			// Each event property reads and writes its script by its own ID slot. Giving a
			// property the wrong ID would make it share storage with another event. The attribute
			// DefaultValue is an empty string, meaning no script is attached by default.
			get { return base.GetProperty(KeyDownID); }
			set { this.SetProperty(KeyDownID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the events of a data node fire a keypress. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_KeyPress")]
		public string KeyPress
		{
			get { return base.GetProperty(KeyPressID); }
			set { this.SetProperty(KeyPressID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the events of a data node fire a keyup. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_KeyUp")]
		public string KeyUp
		{
			get { return base.GetProperty(KeyUpID); }
			set { this.SetProperty(KeyUpID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is clicked. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeClick")]
		public string NodeClick
		{
			// NodeClick is one of the events that PostBackAction can map to a postback flag on the
			// tree.
			get { return base.GetProperty(NodeClickID); }
			set { this.SetProperty(NodeClickID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is collapsed. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeCollapsed")]
		public string NodeCollapsed
		{
			// NodeCollapsed can post back through AutoPostBackFlags.NodeCollapsed. The cancelable
			// "Collapsing" event below has no postback mapping.
			get { return base.GetProperty(NodeCollapsedID); }
			set { this.SetProperty(NodeCollapsedID, value); }
		}


		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is collapsing.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeCollapsing")]
		public string NodeCollapsing
		{
			get { return base.GetProperty(NodeCollapsingID); }
			set { this.SetProperty(NodeCollapsingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is expanded.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeExpanded")]
		public string NodeExpanded
		{
			// NodeExpanded can post back through AutoPostBackFlags.NodeExpanded. NodeExpanding is
			// not listed in PostBackAction, so it never posts back.
			get { return base.GetProperty(NodeExpandedID); }
			set { this.SetProperty(NodeExpandedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is expanding.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeExpanding")]
		public string NodeExpanding
		{
			get { return base.GetProperty(NodeExpandingID); }
			set { this.SetProperty(NodeExpandingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is hovered over.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeHovered")]
		public string NodeHovered
		{
			get { return base.GetProperty(NodeHoveredID); }
			set { this.SetProperty(NodeHoveredID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is no longer hovered.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeUnhovered")]
		public string NodeUnhovered
		{
			get { return base.GetProperty(NodeUnhoveredID); }
			set { this.SetProperty(NodeUnhoveredID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is populated.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodePopulated")]
		public string NodePopulated
		{
			get { return base.GetProperty(NodePopulatedID); }
			set { this.SetProperty(NodePopulatedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is populating.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodePopulating")]
		public string NodePopulating
		{
			get { return base.GetProperty(NodePopulatingID); }
			set { this.SetProperty(NodePopulatingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node enters in edit mode. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.NodeEditingEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeEditingEntered")]
		public string NodeEditingEntered
		{
			// The "Entered" and "Exited" events take NodeEditingEventArgs. The "Entering" and
			// "Exiting" events take CancelNodeEditingEventArgs, as their attributes show.
			get { return base.GetProperty(NodeEditingEnteredID); }
			set { this.SetProperty(NodeEditingEnteredID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is entering in edit mode. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.CancelNodeEditingEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeEditingEntering")]
		public string NodeEditingEntering
		{
			get { return base.GetProperty(NodeEditingEnteringID); }
			set { this.SetProperty(NodeEditingEnteringID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node exits edit mode.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.NodeEditingEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeEditingExited")]
		public string NodeEditingExited
		{
			get { return base.GetProperty(NodeEditingExitedID); }
			set { this.SetProperty(NodeEditingExitedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is exiting edit mode with a content change.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.CancelNodeEditingEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeEditingExiting")]
		public string NodeEditingExiting
		{
			get { return base.GetProperty(NodeEditingExitingID); }
			set { this.SetProperty(NodeEditingExitingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is in edit mode and the content has been changed.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.TextChangeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeEditingTextChanged")]
		public string NodeEditingTextChanged
		{
			// Among the editing events, only TextChanged can post back, through
			// AutoPostBackFlags.NodeEditingTextChanged. TextChanging does not appear in
			// PostBackAction.
			get { return base.GetProperty(NodeEditingTextChangedID); }
			set { this.SetProperty(NodeEditingTextChangedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is in edit mode and the content is changing. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.TextChangeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeEditingTextChanging")]
		public string NodeEditingTextChanging
		{
			get { return base.GetProperty(NodeEditingTextChangingID); }
			set { this.SetProperty(NodeEditingTextChangingID, value); }
		}


		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is selected. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeSelectionEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_SelectionChanged")]
		public string SelectionChanged
		{
			// SelectionChanged can post back. SelectionChanging uses the same argument type but
			// never posts back.
			get { return base.GetProperty(SelectionChangedID); }
			set { this.SetProperty(SelectionChangedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is selecting. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeSelectionEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_SelectionChanging")]
		public string SelectionChanging
		{
			get { return base.GetProperty(SelectionChangingID); }
			set { this.SetProperty(SelectionChangingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the selection of a data node is changed. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeCheckBoxSelectionEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_CheckBoxSelectionChanged")]
		public string CheckBoxSelectionChanged
		{
			// This property sits at CheckBoxSelectionChangedID (33), which is placed after the
			// activation IDs, not next to NodeChecking's declaration order here. It can post back
			// through AutoPostBackFlags.CheckBoxSelectionChanged.
			get { return base.GetProperty(CheckBoxSelectionChangedID); }
			set { this.SetProperty(CheckBoxSelectionChangedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is checking.
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeChecking")]
		public string NodeChecking
		{
			get { return base.GetProperty(NodeCheckingID); }
			set { this.SetProperty(NodeCheckingID, value); }
		}
		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the drag is started. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeDragMoveEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DragStart")]
		public string DragStart
		{
			// DragStart and DragMove take DataTreeDragMoveEventArgs. The other drag and drop
			// events take DataTreeDragDropEventArgs. None of the drag events except NodeDropped
			// can post back.
			get { return base.GetProperty(DragStartID); }
			set { this.SetProperty(DragStartID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the mouse cursor is over the element during a drag and drop. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeDragMoveEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DragOver")]
		public string DragMove
		{
			// The property is named DragMove and uses DragMoveID (25). Its description key says
			// DragOver. The name registered in _namesLocal is "DragMove".
			get { return base.GetProperty(DragMoveID); }
			set { this.SetProperty(DragMoveID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the mouse cursor enters the element bounds during a drag and drop. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeDragDropEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DragEnter")]
		public string DragEnter
		{
			get { return base.GetProperty(DragEnterID); }
			set { this.SetProperty(DragEnterID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the mouse cursor leaves the element bounds during a drag and drop. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeDragDropEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DragLeave")]
		public string DragLeave
		{
			get { return base.GetProperty(DragLeaveID); }
			set { this.SetProperty(DragLeaveID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the drag ends, but before the drop is successful. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeDragDropEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DragEnd")]
		public string DragEnd
		{
			get { return base.GetProperty(DragEndID); }
			set { this.SetProperty(DragEndID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the drag ends with an unsuccessful drop. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeDragDropEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DragCancel")]
		public string DragCancel
		{
			get { return base.GetProperty(DragCancelID); }
			set { this.SetProperty(DragCancelID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the drag ends with a successful drop. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeDragDropEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DragDroped")]
		public string NodeDropped
		{
			// NodeDropped is declared before NodeDropping here, but its ID (30) is one above
			// NodeDroppingID (29). It is the only drag and drop event mapped in PostBackAction.
			get { return base.GetProperty(NodeDroppedID); }
			set { this.SetProperty(NodeDroppedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the drop occurs, before the drop is performed. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeDragDropEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DragDroping")]
		public string NodeDropping
		{
			get { return base.GetProperty(NodeDroppingID); }
			set { this.SetProperty(NodeDroppingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is actived. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeActivationEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_ActivationChanged")]
		public string ActivationChanged
		{
			get { return base.GetProperty(ActivationChangedID); }
			set { this.SetProperty(ActivationChangedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever a data node is activing. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeActivationEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_ActivationChanging")]
		public string ActivationChanging
		{
			get { return base.GetProperty(ActivationChangingID); }
			set { this.SetProperty(ActivationChangingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side before the control is data bound. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeRangeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DataBinding")]
		public string DataBinding
		{
			// DataBinding, DataBound and the two NodeCollection rendering events take
			// DataTreeNodeRangeEventArgs. The single-node rendering events take
			// DataTreeNodeEventArgs.
			get { return base.GetProperty(DataBindingID); }
			set { this.SetProperty(DataBindingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side after the control is successfully data bound. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeRangeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_DataBound")]
		public string DataBound
		{
			get { return base.GetProperty(DataBoundID); }
			set { this.SetProperty(DataBoundID, value); }
		}
		
		/// <summary>
		/// Gets or sets the server script that will be executed client-side before a data node item is rendered. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeRendering")]
		public string NodeRendering
		{
			get { return base.GetProperty(NodeRenderingID); }
			set { this.SetProperty(NodeRenderingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side after a data node item is successfully rendered. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeRendered")]
		public string NodeRendered
		{
			get { return base.GetProperty(NodeRenderedID); }
			set { this.SetProperty(NodeRenderedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side before a data node item collection is rendered. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeRangeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeCollectionRendering")]
		public string NodeCollectionRendering
		{
			get { return base.GetProperty(NodeCollectionRenderingID); }
			set { this.SetProperty(NodeCollectionRenderingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side after a data node item collection is successfully rendered. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeRangeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeCollectionRendered")]
		public string NodeCollectionRendered
		{
			get { return base.GetProperty(NodeCollectionRenderedID); }
			set { this.SetProperty(NodeCollectionRenderedID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side before a data node item is added. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeAdding")]
		public string NodeAdding
		{
			// NodeAdding and NodeRemoving have no postback mapping. Only NodeAdded and NodeRemoved
			// do.
			get { return base.GetProperty(NodeAddingID); }
			set { this.SetProperty(NodeAddingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side whenever the drop has happened and successfury added node. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeAdded")]
		public string NodeAdded
		{
			get { return base.GetProperty(NodeAddedID); }
			set { this.SetProperty(NodeAddedID, value); }
		}
		/// <summary>
		/// Gets or sets the server script that will be executed client-side before a data node item is removed. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeRemoving")]
		public string NodeRemoving
		{
			get { return base.GetProperty(NodeRemovingID); }
			set { this.SetProperty(NodeRemovingID, value); }
		}

		/// <summary>
		/// Gets or sets the server script that will be executed client-side after a data node item is successfully removed. 
		/// </summary>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataTree", "eventArgs", "Infragistics.Web.UI.DataTreeNodeEventArgs")]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValue("")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_CE_NodeRemoved")]
		public string NodeRemoved
		{
			get { return base.GetProperty(NodeRemovedID); }
			set { this.SetProperty(NodeRemovedID, value); }
		}

		/// <summary>
		/// This counts the properties this class adds: 44 - 3 + 1 = 42. That must equal the number
		/// of entries in _namesLocal.
		/// </summary>
		private const int NumberOfPropertiesLocal = NodeRemovedID - KeyDownID + 1;
		/// <summary>
		/// Number of properties for this class and its base classes.
		/// </summary>
		protected const int NumberOfProperties = NumberOfPropertiesLocal + KeyDownID;


		/// <summary>
		/// The order here must follow the ID constants, from KeyDown (offset 0) to NodeRemoved
		/// (offset 41), because a name is matched to its ID by position. Adding, removing or
		/// reordering an entry without changing the IDs would attach names to the wrong events. A
		/// new event goes at the end, after "NodeRemoved".
		/// </summary>
		private static string[] _namesLocal = new string[]
		{
			"KeyDown", "KeyPress", "KeyUp", "NodeClick", "NodeCollapsed", "NodeCollapsing", "NodeExpanded", "NodeExpanding",
			"NodeHovered", "NodeUnhovered", "NodePopulated", "NodePopulating", "NodeEditingEntered", "NodeEditingEntering",
			"NodeEditingExited", "NodeEditingExiting", "NodeEditingTextChanged", "NodeEditingTextChanging", "SelectionChanged",
			"SelectionChanging", "DragStart", "DragEnter", "DragMove", "DragLeave", "DragEnd", "DragCancel", "NodeDropping",
			"NodeDropped", "ActivationChanged", "ActivationChanging", "CheckBoxSelectionChanged", "NodeChecking", "DataBinding",
			"DataBound", "NodeRendering", "NodeRendered", "NodeCollectionRendering", "NodeCollectionRendered", "NodeAdding",
			"NodeAdded", "NodeRemoving", "NodeRemoved"
		};


		/// <summary>
		/// Determines whether the Postback should be enabled on this event.
		/// </summary>
		/// <param name="indexOfClientEventName">Name the of the client event.</param>
		/// <returns><c>true</c> if the "indexOfClientEventName" provided is allowed to enable Postback for itself; otherwise, <c>false</c>.</returns>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			// Without an owning tree, no event posts back, and the method falls through to
			// AutoPostBackFlag.Off. This is the case when the parameterless constructor was used.
			if (_dataTree != null)
			{
				// Only the nine events listed here read a flag from the tree. Every other ID,
				// including all the cancelable "-ing" events, key, hover, drag, render and data
				// binding events, gets AutoPostBackFlag.Off. To let another event post back, it
				// needs a case here and a matching flag on AutoPostBackFlags.
				switch (indexOfClientEventName)
				{
					// Each case returns the tree's current flag value as it stands when the call
					// is made, so a change to AutoPostBackFlags on the tree takes effect the next
					// time this runs.
					case NodeClickID:
						return _dataTree.AutoPostBackFlags.NodeClick;
					case NodeEditingTextChangedID:
						return _dataTree.AutoPostBackFlags.NodeEditingTextChanged;
					case SelectionChangedID:
						return _dataTree.AutoPostBackFlags.SelectionChanged;
					case CheckBoxSelectionChangedID:
						return _dataTree.AutoPostBackFlags.CheckBoxSelectionChanged;
					case NodeExpandedID:
						return _dataTree.AutoPostBackFlags.NodeExpanded;
					case NodeCollapsedID:
						return _dataTree.AutoPostBackFlags.NodeCollapsed;
					case NodeAddedID:
						return _dataTree.AutoPostBackFlags.NodeAdded;
					case NodeRemovedID:
						return _dataTree.AutoPostBackFlags.NodeRemoved;                   
                    case NodeDroppedID:
						return _dataTree.AutoPostBackFlags.NodeDropped;                    
                }
			}
			// This is reached for any ID not listed above, and for every ID when _dataTree is
			// null.
			return AutoPostBackFlag.Off;
		}
	}
}
