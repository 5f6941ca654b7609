/*
 * Holds the names of client-side script handlers for image viewer events as string properties,
 * each stored and read through the base class's GetProperty and SetProperty under a fixed integer
 * ID. The constructor registers the event names with the base through AddNames, and the ID
 * constants run from 3 to 11 in the same order as that name list. PostBackAction decides, event by
 * event, whether a postback is requested. For the ImageSelected ID it turns postback on whenever
 * the owning WebImageViewer reports HasSelectedIndexChanged, and otherwise it defers to the base
 * rule.
 */
using System;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using Infragistics.Web.UI;
using Infragistics.Shared;


namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Client-side events for the ImageViewer.
	/// </summary>
	public class ImageViewerClientEvents : ClientEventsBase
	{
		#region Member Variables

		/// <summary>
		/// IDs are consecutive from 3 up to ImageItemInsertedID, and NumberOfPropertiesLocal is
		/// computed from the first and last of them. A new event therefore needs the next number
		/// after 11 and must become the new upper bound in that formula.
		/// </summary>
		private const int ImageMouseOverID = 3;
		private const int ImageMouseOutID = 4;
		private const int ImageClickID = 5;
		private const int NextButtonClickedID = 6;
		private const int PrevButtonClickedID = 7;
		private const int ImageSelectedId = 8;
		private const int ImageItemAddedID = 9;
		private const int ImageItemRemovedID = 10;
        private const int ImageItemInsertedID = 11;

		/// <summary>
		/// Entries follow the ID constants in order, so the name at index i pairs with ID 3 + i;
		/// for example, index 5 "ImageSelected" pairs with ImageSelectedId 8. Adding or reordering
		/// an entry without the matching constant breaks that pairing.
		/// </summary>
		private static string[] _namesLocal = new string[] { "ImageMouseOver",
															"ImageMouseOut",
															"ImageClick",
															"NextButtonClicked",
															"PrevButtonClicked",
															"ImageSelected",
															"ImageItemAdded",
															"ImageItemRemoved",
                                                            "ImageItemInserted"};


		/// <summary>
		/// Counts the local IDs inclusively: 11 - 3 + 1 = 9, one for each entry in _namesLocal.
		/// </summary>
		private const int NumberOfPropertiesLocal = ImageItemInsertedID - ImageMouseOverID + 1;
		/// <summary>
		/// Adds the three slots numbered 0 to 2 that sit below the first local ID, giving 12 in
		/// total for derived classes.
		/// </summary>
		protected const int NumberOfProperties = NumberOfPropertiesLocal + 3;

		#endregion // Member Variables


		#region Constructor

		/// <summary>
		/// Passes the owner and the view-state tracking flag to the base, then registers the local
		/// names. PostBackAction casts Owner to WebImageViewer, which matches the owner type this
		/// constructor accepts.
		/// </summary>
		protected internal ImageViewerClientEvents(WebImageViewer owner, bool trackViewState) : base(owner, trackViewState)
		{
			this.AddNames(_namesLocal);
		}

		#endregion // Constructor

		#region Properties

		#region (Client Side Events)

		#region ImageMouseOver

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_CV_ImageMouseOver")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.EventArgs")]
		[SwitchToDesignView(true)]
		public string ImageMouseOver
		{
			// Reads the handler name stored under ID 3; the DefaultValue attribute tells the
			// designer that an empty string is the default.
			get { return this.GetProperty(ImageMouseOverID); }
			set { this.SetProperty(ImageMouseOverID, value); }
		}

		#endregion // ImageMouseOver		

		#region ImageMouseOut

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_CV_ImageMouseOut")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.EventArgs")]
		[SwitchToDesignView(true)]
		public string ImageMouseOut
		{
			get { return this.GetProperty(ImageMouseOutID); }
			set { this.SetProperty(ImageMouseOutID, value); }
		}

		#endregion // ImageMouseOut	
		
		#region ImageClick

		/// <summary>
		/// Unlike the two mouse events, the click, selection and item events declare
		/// ImageViewerEventArgs as their client argument type instead of plain EventArgs.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_CV_ImageClick")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.ImageViewerEventArgs")]
		[SwitchToDesignView(true)]
		public string ImageClick
		{
			get { return this.GetProperty(ImageClickID); }
			set { this.SetProperty(ImageClickID, value); }
		}

		#endregion // ImageClick
		
		#region NextButtonClicked

		/// <summary>
		/// Both navigation button events declare ImageViewerButtonEventArgs as their client
		/// argument type. The Next and Prev properties differ only in their IDs, 6 versus 7.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_CV_NextButtonClicked")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.ImageViewerButtonEventArgs")]
		[SwitchToDesignView(true)]
		public string NextButtonClicked
		{
			get { return this.GetProperty(NextButtonClickedID); }
			set { this.SetProperty(NextButtonClickedID, value); }
		}
		#endregion // NextButtonClicked
		
		#region PrevButtonClicked

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_CV_PrevButtonClicked")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.ImageViewerButtonEventArgs")]
		[SwitchToDesignView(true)]
		public string PrevButtonClicked
		{
			get { return this.GetProperty(PrevButtonClickedID); }
			set { this.SetProperty(PrevButtonClickedID, value); }
		}
		#endregion // PrevButtonClicked
		
		#region ImageSelected

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_CV_ImageSelected")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.ImageViewerEventArgs")]
		[SwitchToDesignView(true)]
		public string ImageSelected
		{
			// Stored under ID 8, which is the one ID that PostBackAction treats specially.
			get { return this.GetProperty(ImageSelectedId); }
			set { this.SetProperty(ImageSelectedId, value); }
		}

		#endregion // ImageSelected

		#region ImageItemAdded

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_CV_ImageItemAdded")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.ImageViewerEventArgs")]
		[SwitchToDesignView(true)]
		public string ImageItemAdded
		{
			get { return this.GetProperty(ImageItemAddedID); }
			set { this.SetProperty(ImageItemAddedID, value); }
		}

		#endregion // ImageItemAdded

		#region ImageItemRemoved

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_CV_ImageItemRemoved")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.ImageViewerEventArgs")]
		[SwitchToDesignView(true)]
		public string ImageItemRemoved
		{
			get { return this.GetProperty(ImageItemRemovedID); }
			set { this.SetProperty(ImageItemRemovedID, value); }
		}

		#endregion // ImageItemRemoved

        #region ImageItemInserted

        /// <summary>
        /// ID 11 is the upper bound used by NumberOfPropertiesLocal, and this event's name is the
        /// last entry of _namesLocal.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_CV_ImageItemInserted")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebImageViewer", "eventArgs", "Infragistics.Web.UI.ImageViewerEventArgs")]
        [SwitchToDesignView(true)]
        public string ImageItemInserted
        {
            get { return this.GetProperty(ImageItemInsertedID); }
            set { this.SetProperty(ImageItemInsertedID, value); }
        }

        #endregion // ImageItemInserted

		#endregion // (Client Side Events)
		#endregion // Properties

		#region Methods

		#region PostBackAction Method (New)

		/// <summary>
		/// The argument is compared against the ID constants above, so it carries an event ID. The
		/// result tells whether firing that client event should trigger an automatic postback.
		/// </summary>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			// Only ImageSelected is overridden, and only when the owner reports
			// HasSelectedIndexChanged. For example, ID 8 with the flag set returns On, while ID 8
			// without the flag, or ID 5, falls through.
			if (ImageSelectedId == indexOfClientEventName && ((WebImageViewer)this.Owner).HasSelectedIndexChanged)
			{
				return AutoPostBackFlag.On;
			}
			// Every other case keeps the base class's postback rule for that event.
			return base.PostBackAction(indexOfClientEventName);
		}

		#endregion // PostBackAction Method (New)

		#endregion // Methods	
	}
}
