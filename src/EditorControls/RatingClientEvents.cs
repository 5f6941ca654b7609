/*
 * Exposes the rating control's client-side event handlers as string properties, each read and
 * written through the base class's property store under a fixed integer ID from 3 to 10. Both
 * constructors register the eight event names in _namesLocal, whose order follows those IDs.
 * PostBackAction tells the base which events have server behavior. Only Rated (ID 8) reads the
 * owning control's AutoPostBackFlags. Every other event, and any event when no owner was given,
 * yields Off. The parameterless constructor passes a null owner and no view-state tracking to the
 * base.
 */
using System;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using System.Web.UI;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// A list of the WebRating's client events
    /// </summary>
    public class RatingClientEvents : ClientEventsBase
    {
        #region Constants and Static Fields

        /// <summary>
        /// Total slot count for this class. It is one more than the highest ID declared here,
        /// BlurID = 10, so slots 0 through 10 fall inside it. Raising an ID past 10 without raising
        /// this count would put that slot outside the stated range.
        /// </summary>
        protected const int NumberOfProperties = 11;

        #region KeyDownId

        /// <summary>
        /// IDs run one after another from 3 here to 10 at BlurID, in the same order as the names in
        /// _namesLocal. KeyDown is both the first name and the first ID. Keep the two sequences in
        /// step when adding or reordering events.
        /// </summary>
        private const int KeyDownID = 3;

        /// <summary>
        /// WebRating keydown
        /// </summary>
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", 
                                                                "Infragistics.Web.UI.WebRating",
                                                                "eventArgs", 
                                                                "Infragistics.Web.UI.EventArgs")]
        [LocalizedDescription("LD_WR_CE_KeyDown")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string KeyDown
        {
            // Reads the handler text stored in slot 3. The DefaultValue attribute declares an
            // empty string as the unset value.
            get { return this.GetProperty(KeyDownID); }
            // Writes to the same slot the getter reads, so both accessors must use KeyDownID.
            set { this.SetProperty(KeyDownID, value); }
        }

        #endregion KeyDownId

        #region MouseOverID

        /// <summary>
        /// Slot 4, matching MouseOver's second position in _namesLocal.
        /// </summary>
        private const int MouseOverID = 4;

        /// <summary>
        /// WebRating MouseOver
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", 
                                                                "Infragistics.Web.UI.WebRating",
                                                                "eventArgs", 
                                                                "Infragistics.Web.UI.EventArgs")]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WR_CE_MouseOver")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string MouseOver
        {
            get { return this.GetProperty(MouseOverID); }
            // Getter and setter share MouseOverID, like every event property in this class.
            set { this.SetProperty(MouseOverID, value); }
        }

        #endregion MouseOverID

        #region MouseOutID

        /// <summary>
        /// Slot 5, the third name in _namesLocal.
        /// </summary>
        private const int MouseOutID = 5;

        /// <summary>
        /// WebRating MouseOut
        /// </summary>
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", 
                                                                "Infragistics.Web.UI.WebRating",
                                                                "eventArgs", 
                                                                "Infragistics.Web.UI.EventArgs")]
        [LocalizedDescription("LD_WR_CE_MouseOut")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string MouseOut
        {
            get { return this.GetProperty(MouseOutID); }
            set { this.SetProperty(MouseOutID, value); }
        }

        #endregion MouseOutID

        #region MouseMoveID

        /// <summary>
        /// Slot 6. Like the key and mouse events above, its ClientSideEventArguments attribute
        /// declares the generic EventArgs type for the handler.
        /// </summary>
        private const int MouseMoveID = 6;

        /// <summary>
        /// WebRating MouseMove
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender",
                                                                "Infragistics.Web.UI.WebRating",
                                                                "eventArgs", 
                                                                "Infragistics.Web.UI.EventArgs")]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WR_CE_MouseMove")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string MouseMove
        {
            get { return this.GetProperty(MouseMoveID); }
            set { this.SetProperty(MouseMoveID, value); }
        }

        #endregion MouseMoveID

        #region RatingID

        /// <summary>
        /// Slot 7. Unlike the mouse events, its client handler is declared to receive
        /// RatingEventArgs. PostBackAction returns Off for this ID, so no postback flag applies to
        /// it.
        /// </summary>
        private const int RatingID = 7;

        /// <summary>
        /// WebRating Rating
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender",
                                                                "Infragistics.Web.UI.WebRating",
                                                                "eventArgs", 
                                                                "Infragistics.Web.UI.RatingEventArgs")]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WR_CE_Rating")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string Rating
        {
            get { return this.GetProperty(RatingID); }
            set { this.SetProperty(RatingID, value); }
        }

        #endregion RatingID

        #region RatedId

        /// <summary>
        /// Slot 8, the only event ID that PostBackAction maps to a postback setting. Its handler is
        /// declared to receive RatedEventArgs.
        /// </summary>
        private const int RatedId = 8;

        /// <summary>
        /// WebRating Rated
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender",
                                                                "Infragistics.Web.UI.WebRating",
                                                                "eventArgs", 
                                                                "Infragistics.Web.UI.RatedEventArgs")]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WR_CE_Rated")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string Rated
        {
            get { return this.GetProperty(RatedId); }
            set { this.SetProperty(RatedId, value); }
        }

        #endregion RatedId

        #region FocusID

        /// <summary>
        /// Slot 9, the seventh name in _namesLocal.
        /// </summary>
        private const int FocusID = 9;

        /// <summary>
        /// WebRating Focus
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", 
                                                                "Infragistics.Web.UI.WebRating",
                                                                "eventArgs", 
                                                                "Infragistics.Web.UI.EventArgs")]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WR_CE_Focus")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string Focus
        {
            get { return this.GetProperty(FocusID); }
            set { this.SetProperty(FocusID, value); }
        }

        #endregion FocusID

        #region BlurID

        /// <summary>
        /// Slot 10, the highest ID and the last name in _namesLocal. NumberOfProperties is sized
        /// from it.
        /// </summary>
        private const int BlurID = 10;

        /// <summary>
        /// WebRating Blur
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender",
                                                                "Infragistics.Web.UI.WebRating",
                                                                "eventArgs",
                                                                "Infragistics.Web.UI.EventArgs")]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WR_CE_Blur")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string Blur
        {
            get { return this.GetProperty(BlurID); }
            // Writes slot 10, the same pattern as every event property here.
            set { this.SetProperty(BlurID, value); }
        }

        #endregion BlurID

        // The number of client events defined in this class.
        private const int NumberOfPropertiesLocal = 8;

        // The array length must be the same as NumberOfPropertiesLocal.
        private static readonly string[] _namesLocal = { "KeyDown", "MouseOver", "MouseOut", "MouseMove", "Rating", "Rated", "Focus", "Blur" };

        

        #endregion Constants and Static Fields

        #region Member Variables

        /// <summary>
        /// Owning control, read only by PostBackAction. It stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private WebRating _webRating;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Constructs a WebRatingClientEvents object
        /// </summary>
        public RatingClientEvents()
            : base(null, false)
        {
            // Adding the names of the client events.
            this.AddNames(RatingClientEvents._namesLocal);
        }

        /// <summary>
        /// Constructs a WebRatingClientEvents object
        /// </summary>
        /// <param name="owner">The owning WebRating</param>
        /// <param name="trackViewState">True to enable view state tracking, false to disable it</param>
        public RatingClientEvents(WebRating owner, bool trackViewState)
            : base(owner, trackViewState)
        {
            // Adding the names of the client events.
            this.AddNames(RatingClientEvents._namesLocal);

            // Kept so that PostBackAction can reach the owner's AutoPostBackFlags. A null owner
            // here makes every event report Off.
            this._webRating = owner;
        }
        #endregion Constructor

        #region Base Class Overloads

        #region PostBackAction

        /// <summary>
        /// Gets the server side behavior for a client event
        /// </summary>
        /// <param name="indexOfClientEventName">The client event ID to check for postabck action</param>
        /// <returns>True if the client event has server side behavior, false otherwise</returns>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            // Without an owner there are no postback flags to read, so control falls through to
            // Off.
            if (this._webRating != null)
            {
                // Matching is by slot ID, so the case fires for an argument of 8 (RatedId). Any
                // other value, such as 7 for Rating, goes to default.
                switch (indexOfClientEventName)
                {
                    case RatedId:
                        // Returns what the owner's flags hold for Rated. RatingAutoPostBackFlags
                        // defaults that to Off, so the result is Off unless the flag was set.
                        return this._webRating.AutoPostBackFlags.Rated;
                    default:
                        // Every other event leaves the switch and reaches the Off return below.
                        break;
                }
            }
            // Shared fallback for a missing owner and for every event other than Rated.
            return AutoPostBackFlag.Off;
        }

        #endregion PostBackAction

        #endregion Base Class Overloads
    }
}
