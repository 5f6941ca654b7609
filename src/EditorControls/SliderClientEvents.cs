/*
 * Holds the script handler strings a page author assigns to the slider's client-side events, and
 * decides which of those events trigger an automatic postback. Each public property is a thin
 * wrapper that reads or writes a slot in the storage kept by ClientEventsBase, addressed by an
 * integer ID constant. The constructor hands the base class the event names in the same order as
 * those IDs, so the ID constants, the name array and the accessors must stay aligned.
 * PostBackAction is consulted per event index, and only the value-changed event is tied to an
 * owner flag.
 */
using System;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using System.Web;
using Infragistics.Web.UI.Resources;

namespace Infragistics.Web.UI.EditorControls
{
    #region SliderClientEvents

    /// <summary>
    /// Contains the client-side event handlers of the slider.
    /// </summary>
    public class SliderClientEvents : ClientEventsBase
    {
        #region Fields

        /// <summary>
        /// IDs run consecutively from 3 to 23 in the same order as the entries of _namesLocal, so
        /// each ID equals its name's array position plus 3. For example, ButtonMouseDown is at
        /// position 0 and has ID 3. No ID below 3 is declared in this class.
        /// </summary>
        private const int ButtonMouseDownID = 3;
        private const int ButtonMouseOutID = 4;
        private const int ButtonMouseOverID = 5;
        private const int ThumbMouseDownID = 6;
        private const int ThumbMouseOutID = 7;
        private const int ThumbMouseOverID = 8;
        /// <summary>
        /// ValueChanging and ValueChanged are separate slots. ID 9 is the in-progress notification
        /// and ID 10 the completed one, and only ID 10 is tested in PostBackAction.
        /// </summary>
        private const int ValueChangingID = 9;
        private const int ValueChangedID = 10;
        private const int TrackMouseDownID = 11;
        private const int TrackDoubleClickID = 12;
        private const int MarginMouseDownID = 13;
        private const int MarginDoubleClickID = 14;
        private const int TickmarkMouseDownID = 15;
        private const int TickmarkDoubleClickID = 16;
        private const int TickmarkLabelMouseDownID = 17;
        private const int TickmarkLabelDoubleClickID = 18;
        /// <summary>
        /// Focus, Blur and KeyDown take IDs 19, 20 and 21 in array order. Their properties below
        /// are declared in a different order, which has no effect; only these numbers and the array
        /// order matter.
        /// </summary>
        private const int FocusID = 19;
        private const int BlurID = 20;
        private const int KeyDownID = 21;
        private const int FormatValueLabelID = 22;
        /// <summary>
        /// LoadedID is the highest ID in use. A new event would take 24, append its name to the end
        /// of _namesLocal, and raise NumberOfPropertiesLocal by one.
        /// </summary>
        private const int LoadedID = 23;

        /// <summary>
        /// Must equal the number of entries in _namesLocal, which is 21, one for each ID from 3
        /// through 23.
        /// </summary>
        private const int NumberOfPropertiesLocal = 21;
        /// <summary>
        /// The 21 local IDs plus the three slots below 3 give 24, which is one more than the
        /// highest ID of 23. Indices 0 to 23 therefore fit within this count. Because it is a
        /// protected const, its value is fixed at compile time for any derived class that reads it.
        /// </summary>
        protected const int NumberOfProperties = NumberOfPropertiesLocal + 3;

        /// <summary>
        /// Static and shared by every instance. The position of each string must equal its ID minus
        /// 3; for example, "ValueChanged" sits at position 7 for ID 10. Inserting or reordering an
        /// entry anywhere but the end would pair names with the wrong IDs.
        /// </summary>
        private static string[] _namesLocal = 
		{
			"ButtonMouseDown",
			"ButtonMouseOut",
			"ButtonMouseOver",
			"ThumbMouseDown",
			"ThumbMouseOut",
			"ThumbMouseOver",
			"ValueChanging",
            "ValueChanged",
			"TrackMouseDown",
			"TrackDoubleClick",
			"MarginMouseDown",
			"MarginDoubleClick",
			"TickmarkMouseDown",
			"TickmarkDoubleClick",
			"TickmarkLabelMouseDown",
			"TickmarkLabelDoubleClick",
            "Focus",
            "Blur",
			"KeyDown",
            "FormatValueLabel",
            "Loaded"
		};

        #endregion

        #region Internal Methods

        #region SliderClientEvents

        /// <summary>
        /// Accessible only within the assembly and to subclasses. The owner is typed as WebSlider
        /// here, which PostBackAction relies on when it casts Owner back. trackViewState is passed
        /// unchanged to the base constructor.
        /// </summary>
        protected internal SliderClientEvents(WebSlider owner, bool trackViewState)
            : base(owner, trackViewState)
        {
            // Registers the slider's event names with the base class once base construction has
            // run, in the fixed array order that the ID constants depend on.
            this.AddNames(SliderClientEvents._namesLocal);

        }

        #endregion //SliderClientEvents	

        #endregion //Internal Methods

        #region Properties

        /// <summary>
        /// A client-side event that is generated when a webSlider button is clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderButtonMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_ButtonMouseDown")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ButtonMouseDown
        {
            // Reads the handler string stored under ID 3. What comes back when nothing has been
            // assigned is decided by the base class's GetProperty.
            get { return this.GetProperty(ButtonMouseDownID); }
            // Stores the handler under the same ID the getter reads. Every getter and setter pair
            // must use one constant, or a value written through one event would be read back
            // through another.
            set { this.SetProperty(ButtonMouseDownID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the mouse leaves the webSlider button.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderButtonMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_ButtonMouseOut")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ButtonMouseOut
        {
            // The same pattern repeats for every event below. The only difference between
            // properties is the ID constant, so copying a property means changing the constant in
            // both accessors together.
            get { return this.GetProperty(ButtonMouseOutID); }
            set { this.SetProperty(ButtonMouseOutID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the mouse cursor is moving over the webSlider button.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderButtonMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_ButtonMouseOver")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ButtonMouseOver
        {
            get { return this.GetProperty(ButtonMouseOverID); }
            set { this.SetProperty(ButtonMouseOverID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when a thumb in the webSlider is clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderThumbMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_ThumbMouseDown")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ThumbMouseDown
        {
            // Thumb events use IDs 6 to 8, the three directly after the button events, mirroring
            // the array order.
            get { return this.GetProperty(ThumbMouseDownID); }
            set { this.SetProperty(ThumbMouseDownID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the mouse cursor leaves a thumb in the webSlider.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderThumbMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_ThumbMouseOut")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ThumbMouseOut
        {
            get { return this.GetProperty(ThumbMouseOutID); }
            set { this.SetProperty(ThumbMouseOutID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the mouse cursor moves over a thumb in the webSlider.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderThumbMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_ThumbMouseOver")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ThumbMouseOver
        {
            get { return this.GetProperty(ThumbMouseOverID); }
            set { this.SetProperty(ThumbMouseOverID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the value of the slider is changing.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderValueChangingEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_ValueChanging")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueChanging
        {
            // Slot 9. Unlike ValueChanged, this ID has no case in PostBackAction, so that method
            // returns Off for it.
            get { return this.GetProperty(ValueChangingID); }
            set { this.SetProperty(ValueChangingID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the value of the slider has changed.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderValueChangedEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_ValueChanged")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueChanged
        {
            // Slot 10. This is the one event whose postback behavior comes from the owner's
            // AutoPostBackFlags.ValueChanged setting rather than being fixed at Off.
            get { return this.GetProperty(ValueChangedID); }
            set { this.SetProperty(ValueChangedID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the webSlider track is clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderTrackMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_TrackMouseDown")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string TrackMouseDown
        {
            // Track events take IDs 11 and 12, and neither is handled in PostBackAction.
            get { return this.GetProperty(TrackMouseDownID); }
            set { this.SetProperty(TrackMouseDownID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the webSlider track is double-clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderTrackMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_TrackDoubleClick")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string TrackDoubleClick
        {
            get { return this.GetProperty(TrackDoubleClickID); }
            set { this.SetProperty(TrackDoubleClickID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the webSlider margin is clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderButtonMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_MarginMouseDown")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string MarginMouseDown
        {
            // Margin events follow at IDs 13 and 14, mouse-down before double-click, as in the
            // name array.
            get { return this.GetProperty(MarginMouseDownID); }
            set { this.SetProperty(MarginMouseDownID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the webSlider margin is double-clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderButtonMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_MarginDoubleClick")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string MarginDoubleClick
        {
            get { return this.GetProperty(MarginDoubleClickID); }
            set { this.SetProperty(MarginDoubleClickID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when a tickmark in the webSlider is clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderTickmarkMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_TickmarkMouseDown")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string TickmarkMouseDown
        {
            // Tickmark and tickmark-label events occupy IDs 15 to 18. Each pair is ordered
            // mouse-down then double-click, matching the array.
            get { return this.GetProperty(TickmarkMouseDownID); }
            set { this.SetProperty(TickmarkMouseDownID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when a tickmark in the webSlider is double-clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderTickmarkMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_TickmarkDoubleClick")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string TickmarkDoubleClick
        {
            get { return this.GetProperty(TickmarkDoubleClickID); }
            set { this.SetProperty(TickmarkDoubleClickID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when a tickmark label in the webSlider is clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderTickmarkMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_TickmarkLabelMouseDown")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string TickmarkLabelMouseDown
        {
            get { return this.GetProperty(TickmarkLabelMouseDownID); }
            set { this.SetProperty(TickmarkLabelMouseDownID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when a tickmark label in the webSlider is double-clicked.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderTickmarkMouseEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_TickmarkLabelDoubleClick")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string TickmarkLabelDoubleClick
        {
            get { return this.GetProperty(TickmarkLabelDoubleClickID); }
            set { this.SetProperty(TickmarkLabelDoubleClickID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the webSlider has focus and a key has been pressed.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_KeyDown")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string KeyDown
        {
            // Uses ID 21, the last of the three focus-related IDs, even though this property is
            // declared before Focus and Blur.
            get { return this.GetProperty(KeyDownID); }
            set { this.SetProperty(KeyDownID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the webSlider receives focus.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_Focus")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string Focus
        {
            // Focus and Blur read and write IDs 19 and 20, the two positions just before KeyDown
            // in the name array.
            get { return this.GetProperty(FocusID); }
            set { this.SetProperty(FocusID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the webSlider control loses focus.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_Blur")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string Blur
        {
            get { return this.GetProperty(BlurID); }
            set { this.SetProperty(BlurID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the value of the label is formatting.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.SliderFormatValueLabelEventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_FormatValueLabel")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string FormatValueLabel
        {
            // ID 22 holds the label-formatting handler. It has no postback case.
            get { return this.GetProperty(FormatValueLabelID); }
            set { this.SetProperty(FormatValueLabelID, value); }
        }

        /// <summary>
        /// A client-side event that is generated when the control has loaded.
        /// </summary>
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebSlider", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        [LocalizedDescription("LD_SliderClientEvents_P_Loaded")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string Loaded
        {
            // ID 23 is the highest in use, and NumberOfProperties (24) is one past it.
            get { return this.GetProperty(LoadedID); }
            set { this.SetProperty(LoadedID, value); }
        }

        #endregion //Properties

        #region Methods
        #region Protected Methods

        /// <summary>
        /// Maps an event index to its postback setting. The index is compared against the same ID
        /// constants the properties use, so a caller must pass the ID, not the array position. For
        /// example, passing 7 (ValueChanged's array position) falls through to Off, while passing
        /// 10 reaches the ValueChanged case.
        /// </summary>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            // Because the case labels are constants, the lookup is a direct comparison. Any index
            // outside the declared IDs, including negative values, matches no case and falls
            // through to Off.
            switch (indexOfClientEventName)
            {

                case ValueChangedID:
                    {
                        // Reads the flag from the owner on every call, so a change to
                        // AutoPostBackFlags.ValueChanged after this object is built is still
                        // picked up. The cast relies on Owner being the WebSlider given to the
                        // constructor.
                        return ((WebSlider)this.Owner).AutoPostBackFlags.ValueChanged;
                    }
            }

            // Every other index gets Off, including ValueChanging and all mouse, keyboard, focus,
            // formatting and load events. So this method configures no automatic postback for any
            // of them.
            return AutoPostBackFlag.Off;
        }

        #endregion //Protected Methods

        #endregion //Methods
    }

    #endregion //SliderClientEvents
}
