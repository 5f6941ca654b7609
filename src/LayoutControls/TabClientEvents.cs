/*
 * Keeps the client-side event handler strings for a WebTab. Each public string property stores one
 * handler under a fixed integer ID through the inherited GetProperty and SetProperty. The
 * constructor registers the matching names from _namesLocal, whose order follows the IDs 3 to 35.
 * Attributes on each property tell the designer the handler's sender and argument types and which
 * editor to open. PostBackAction maps four of these IDs to the owner's autopostback settings,
 * which are read once from the owning WebTab and cached in one field. Every other ID gets
 * AutoPostBackFlag.Off.
 */
using System;

namespace Infragistics.Web.UI.LayoutControls {
    /// <summary>
    /// Handler strings are stored by ID rather than in fields. Three things must stay in step when
    /// an event is added or removed: the ID constants, the order of _namesLocal and
    /// NumberOfPropertiesLocal.
    /// </summary>
    public class TabClientEvents : Infragistics.Web.UI.Framework.ClientEventsBase
    {

        /// <summary>
        /// Only a WebTab is accepted as owner. AutoPostBackFlags later casts Owner to WebTab
        /// without a type check. Both arguments go straight to the base constructor before any
        /// local setup runs.
        /// </summary>
        protected internal TabClientEvents(WebTab owner, bool trackViewState)
          : base(owner, trackViewState)
        {
            // Registers the 33 local event names once the base constructor has finished. A name's
            // position in the array is its ID minus 3. So MouseOver at position 0 pairs with
            // MouseOverID 3, and EndEditing at position 32 pairs with EndEditingID 35.
            this.AddNames(_namesLocal);
        }

    /// <summary>
    /// IDs start at 3 and run without a gap to 35; no constant in this class uses 0, 1 or 2. Each
    /// ID is the key for one handler string in GetProperty and SetProperty. It is also the value
    /// PostBackAction switches on.
    /// </summary>
    private const int MouseOverID = 3;
        private const int MouseOutID = 4;
        private const int MouseDownID = 5;
        private const int ScrollingID = 6;
        private const int ScrolledID = 7;
        private const int SelectedIndexChangingID = 8;
        /// <summary>
        /// One of the four IDs that PostBackAction routes to an autopostback setting, in this case
        /// the owner's SelectedIndexChanged flag.
        /// </summary>
        private const int SelectedIndexChangedID = 9;
        private const int LoadedID = 10;
        private const int TabClosingID = 11;
        /// <summary>
        /// Routed by PostBackAction to the owner's TabClosed setting. TabClosingID 11 just above
        /// falls to the default and gets Off.
        /// </summary>
        private const int TabClosedID = 12;
        private const int AjaxSubmittingID = 13;
        private const int AjaxSubmittedID = 14;
        private const int AjaxLoadedID = 15;
        private const int UrlSubmittingID = 16;
        private const int UrlSubmittedID = 17;
        private const int UrlLoadRequestID = 18;
        private const int UrlLoadedID = 19;
        private const int IndicatorShowID = 20;
        private const int IndicatorHideID = 21;
        private const int FocusID = 22;
        private const int BlurID = 23;
        private const int KeyDownID = 24;
        private const int ActiveTabChangeID = 25;
        private const int TabMovingStartID = 26;
        private const int TabMovingID = 27;
        private const int TabMovedID = 28;
        private const int TabMovingEndID = 29;
        /// <summary>
        /// Routed by PostBackAction to the owner's TabMoved setting. This is the only moving ID
        /// mapped there; 26 to 29 all get Off.
        /// </summary>
        private const int TabMovedEndID = 30;
        private const int TabAddingID = 31;
        /// <summary>
        /// Routed by PostBackAction to the owner's TabAdded setting. The neighbouring TabAddingID
        /// 31 and TabAddAnimationEndedID 33 get Off.
        /// </summary>
        private const int TabAddedID = 32;
        private const int TabAddAnimationEndedID = 33;



        /// <summary>
        /// The editing IDs continue the run after TabAddAnimationEndedID 33. This keeps the
        /// sequence contiguous up to 35, so the names array can still be matched by a fixed offset
        /// of 3.
        /// </summary>
        private const int StartEditingID = 34;
        private const int EndEditingID = 35;

        /// <summary>
        /// Order here is the ID order: entry k belongs to ID k+3. Inserting a name anywhere but the
        /// end would shift every later pairing. A new event therefore needs ID 36, its name
        /// appended after "EndEditing", and NumberOfPropertiesLocal raised to 34.
        /// </summary>
        private static string[] _namesLocal = new string[]{
            "MouseOver",
          "MouseOut",
          "MouseDown",
          "Scrolling",
          "Scrolled",
          "SelectedIndexChanging",
          "SelectedIndexChanged",
          "Loaded",
          "TabClosing",
          "TabClosed",
          "AjaxSubmitting",
          "AjaxSubmitted",
          "AjaxLoaded",
          "UrlSubmitting",
          "UrlSubmitted",
          "UrlLoadRequest",
          "UrlLoaded",
          "IndicatorShow",
          "IndicatorHide",
          "Focus",
          "Blur",
          "KeyDown",
          "ActiveTabChange",
          "TabMovingStart",
          "TabMoving",
          "TabMoved",
          "TabMovingEnd",
          "TabMovedEnd",
          "TabAdding",
          "TabAdded", 
          "TabAddAnimationEnded",

          "StartEditing",
          "EndEditing"
        };

        /// <summary>
        /// Equals the number of entries in _namesLocal, counting "MouseOver" through "EndEditing".
        /// </summary>
        private const int NumberOfPropertiesLocal = 33;
        /// <summary>
        /// Works out to 36, one more than the highest local ID of 35: the 33 local events plus the
        /// three positions below MouseOverID. Being protected, derived classes can read it.
        /// </summary>
        protected const int NumberOfProperties = NumberOfPropertiesLocal + 3;
        /// <summary>
        /// Cached reference to the owner's autopostback settings. It stays null until the
        /// AutoPostBackFlags getter first reads it.
        /// </summary>
        private TabAutoPostBackFlags _autoPostBack;
        #region Class Specific Methods

        #region Section: Public Properties

        /// <summary>
        /// Occurs when the mouse pointer was positioned over the tab item.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabMouseEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_MouseOver")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string MouseOver
        {
            // The attributes above set the client handler's signature: sender WebTab, args
            // TabMouseEventArgs. They also name the designer's editor type by string and set
            // DefaultValue(""), so designers treat an empty string as the unset value.
            // NotifyParentProperty(true) makes a change here refresh the parent property in a
            // property grid. Every property below carries the same set of attributes, each with
            // its own args type.
            get
            {
                // Reads the handler stored under ID 3. MouseOver is position 0 in _namesLocal, and
                // PostBackAction gives Off for it.
                return this.GetProperty(MouseOverID);
            }
            set
            {
                // Stores the handler string under ID 3 via the inherited SetProperty. Nothing in
                // this class checks or changes the script text first.
                this.SetProperty(MouseOverID, value);
            }
        }

        /// <summary>
        /// Occurs when the mouse pointer left the tab item.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabMouseEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_MouseOut")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string MouseOut
        {
            get
            {
                // Reads the handler under ID 4, position 1 in _namesLocal. MouseOver, MouseOut and
                // MouseDown all declare TabMouseEventArgs for the client handler.
                return this.GetProperty(MouseOutID);
            }
            set
            {
                // Writes under ID 4. The value goes to SetProperty unchanged, as it does for every
                // handler in this class.
                this.SetProperty(MouseOutID, value);
            }
        }

        /// <summary>
        /// Occurs when the mouse button was pressed while the mouse pointer is positioned over a tab item.
        /// </summary>   
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabMouseEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_MouseDown")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string MouseDown
        {
            get
            {
                // Reads the handler under ID 5, position 2 in _namesLocal. This is the last of the
                // three mouse events.
                return this.GetProperty(MouseDownID);
            }
            set
            {
                // Writes under ID 5. PostBackAction has no case for this ID, so this event never
                // asks for an autopostback through it.
                this.SetProperty(MouseDownID, value);
            }
        }

        /// <summary>
        /// The evMouseScrolling event similar to evScrolling occurs when the scrolling processing begins and 
        /// its default action can be canceled to avoid scrolling.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabScrollingEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_Scrolling")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string Scrolling
        {
            get
            {
                // Reads the handler under ID 6. The client handler is declared to receive
                // TabScrollingEventArgs, a type no other property here uses.
                return this.GetProperty(ScrollingID);
            }
            set
            {
                // Writes under ID 6, position 3 in _namesLocal.
                this.SetProperty(ScrollingID, value);
            }
        }

        /// <summary>
        /// Occurs when the scrolling is finished. This event occurs after the scrolling is finished and
        /// the scrolling animation is ended.
        /// </summary>   
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabScrolledEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_Scrolled")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string Scrolled
        {
            get
            {
                // Reads the handler under ID 7. This is the counterpart of Scrolling and declares
                // TabScrolledEventArgs.
                return this.GetProperty(ScrolledID);
            }
            set
            {
                // Writes under ID 7, position 4 in _namesLocal. PostBackAction returns Off for it.
                this.SetProperty(ScrolledID, value);
            }
        }

        /// <summary>
        /// Occurs before the selected tab item is changed.
        /// </summary>   
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabSelectedIndexChangingEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_SelectedIndexChanging")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string SelectedIndexChanging
        {
            get
            {
                // Reads the handler under ID 8. TabSelectedIndexChangingEventArgs is declared only
                // here.
                return this.GetProperty(SelectedIndexChangingID);
            }
            set
            {
                // Writes under ID 8. This ID is not in PostBackAction, so only the following
                // SelectedIndexChanged event, ID 9, is mapped to a postback setting.
                this.SetProperty(SelectedIndexChangingID, value);
            }
        }

        /// <summary>
        /// Occurs when the selected tab item is changed.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemPostBackEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_SelectedIndexChanged")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string SelectedIndexChanged
        {
            get
            {
                // Reads the handler under ID 9, position 6 in _namesLocal. The four properties
                // declared with TabItemPostBackEventArgs are exactly the four IDs PostBackAction
                // maps: this one, TabClosed, TabMovedEnd and TabAdded.
                return this.GetProperty(SelectedIndexChangedID);
            }
            set
            {
                // Writes under ID 9. Whether this event posts back is decided separately, from the
                // owner's SelectedIndexChanged autopostback flag.
                this.SetProperty(SelectedIndexChangedID, value);
            }
        }

        /// <summary>
        /// Occurs when the tab control is loaded.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.EventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_Loaded")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string Loaded
        {
            get
            {
                // Reads the handler under ID 10. Loaded, Focus and Blur declare the plain
                // EventArgs type for the client handler.
                return this.GetProperty(LoadedID);
            }
            set
            {
                // Writes under ID 10, position 7 in _namesLocal.
                this.SetProperty(LoadedID, value);
            }
        }

        /// <summary>
        /// Occurs before the tab item is closed.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabClosing")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabClosing
        {
            get
            {
                // Reads the handler under ID 11. The client handler is declared with
                // TabItemCancelEventArgs, the type shared by most "before" events in this class.
                return this.GetProperty(TabClosingID);
            }
            set
            {
                // Writes under ID 11. PostBackAction returns Off for this ID; only TabClosed, ID
                // 12, is mapped.
                this.SetProperty(TabClosingID, value);
            }
        }

        /// <summary>
        /// Occurs after the tab item has been closed.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemPostBackEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabClosed")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabClosed
        {
            get
            {
                // Reads the handler under ID 12, position 9 in _namesLocal.
                return this.GetProperty(TabClosedID);
            }
            set
            {
                // Writes under ID 12. A postback for this event follows the owner's TabClosed
                // autopostback setting, which PostBackAction reads.
                this.SetProperty(TabClosedID, value);
            }
        }

        /// <summary>
        /// Occurs before the tab item starts submitting the ajax request with HTTPRequest object.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_AjaxSubmitting")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string AjaxSubmitting
        {
            get
            {
                // Reads the handler under ID 13, the first of three Ajax events (13 to 15). It
                // declares TabItemCancelEventArgs.
                return this.GetProperty(AjaxSubmittingID);
            }
            set
            {
                // Writes under ID 13, position 10 in _namesLocal.
                this.SetProperty(AjaxSubmittingID, value);
            }
        }

        /// <summary>    
        /// Occurs when tab item finishes submitting the ajax request.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_AjaxSubmitted")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string AjaxSubmitted
        {
            get
            {
                // Reads the handler under ID 14. It declares TabItemEventArgs, as do AjaxLoaded,
                // the three Url events after UrlSubmitting, and TabAddAnimationEnded.
                return this.GetProperty(AjaxSubmittedID);
            }
            set
            {
                // Writes under ID 14. PostBackAction returns Off for it.
                this.SetProperty(AjaxSubmittedID, value);
            }
        }

        /// <summary>
        ///  Occurs after the fail response is received for Ajax call before UI of the item has been updated.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_AjaxLoaded")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string AjaxLoaded
        {
            get
            {
                // Reads the handler under ID 15, the last Ajax event and position 12 in
                // _namesLocal.
                return this.GetProperty(AjaxLoadedID);
            }
            set
            {
                // Writes under ID 15.
                this.SetProperty(AjaxLoadedID, value);
            }
        }

        /// <summary>
        /// Occurs before the target page is being submitted.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_UrlSubmitting")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string UrlSubmitting
        {
            get
            {
                // Reads the handler under ID 16, the first of four Url events (16 to 19). It
                // declares TabItemCancelEventArgs.
                return this.GetProperty(UrlSubmittingID);
            }
            set
            {
                // Writes under ID 16, position 13 in _namesLocal.
                this.SetProperty(UrlSubmittingID, value);
            }
        }

        /// <summary>
        /// Occurs when the target page is submitted.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_UrlSubmitted")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string UrlSubmitted
        {
            get
            {
                // Reads the handler under ID 17, position 14 in _namesLocal.
                return this.GetProperty(UrlSubmittedID);
            }
            set
            {
                // Writes under ID 17. PostBackAction returns Off for it.
                this.SetProperty(UrlSubmittedID, value);
            }
        }

        /// <summary>
        /// Occurs when the target page URL is being set to the contentFrame. 
        /// This event gives the client script the opportunity to cancel the content frame url navigation or modify the target url.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_UrlLoadRequest")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string UrlLoadRequest
        {
            get
            {
                // Reads the handler under ID 18. The client handler is declared with
                // TabItemEventArgs.
                return this.GetProperty(UrlLoadRequestID);
            }
            set
            {
                // Writes under ID 18, position 15 in _namesLocal.
                this.SetProperty(UrlLoadRequestID, value);
            }
        }

        /// <summary>
        ///  Occurs after the document has been loaded into the content frame.
        /// </summary>   
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[]{"sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemEventArgs"} )]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_UrlLoaded")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string UrlLoaded
        {
            get
            {
                // Reads the handler under ID 19, the last Url event.
                return this.GetProperty(UrlLoadedID);
            }
            set
            {
                // Writes under ID 19, position 16 in _namesLocal.
                this.SetProperty(UrlLoadedID, value);
            }
        }

        /// <summary>
        /// Occurs before the ajax indicator is shown.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] {
            "sender", "Infragistics.Web.UI.WebTab",
            "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs"
        })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_IndicatorShow")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string IndicatorShow
        {
            get
            {
                // Reads the handler under ID 20. Both indicator events declare
                // TabItemCancelEventArgs.
                return this.GetProperty(IndicatorShowID);
            }
            set
            {
                // Writes under ID 20, position 17 in _namesLocal.
                this.SetProperty(IndicatorShowID, value);
            }
        }

        /// <summary>
        /// Occurs after the ajax indicator is hided.
        /// </summary>    
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] {
            "sender", "Infragistics.Web.UI.WebTab",
            "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs"
        })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_IndicatorHide")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string IndicatorHide
        {
            get
            {
                // Reads the handler under ID 21, position 18 in _namesLocal.
                return this.GetProperty(IndicatorHideID);
            }
            set
            {
                // Writes under ID 21. PostBackAction returns Off for it.
                this.SetProperty(IndicatorHideID, value);
            }
        }

        /// <summary>
        /// Occurs when the control is gotfocus, i.e. the content area of the control has focus.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.EventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_Focus")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string Focus
        {
            get
            {
                // Reads the handler under ID 22. The property is named Focus, and its registered
                // client name is also "Focus", at position 19.
                return this.GetProperty(FocusID);
            }
            set
            {
                // Writes under ID 22.
                this.SetProperty(FocusID, value);
            }
        }

        /// <summary>
        /// Occurs when the control is lostfocus, i.e. the content area of the control has focus
        /// and on postback, or on document.focus, or on any element that got focus next to the control.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.EventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_Blur")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string Blur
        {
            get
            {
                // Reads the handler under ID 23. Its registered name is "Blur", at position 20.
                return this.GetProperty(BlurID);
            }
            set
            {
                // Writes under ID 23. Neither Focus nor Blur is mapped to a postback.
                this.SetProperty(BlurID, value);
            }
        }
        /// <summary>
        /// Occurs when a key has been pressed and the control has focus.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_KeyDown")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string KeyDown
        {
            get
            {
                // Reads the handler under ID 24. The keyboard handler is declared with
                // TabItemCancelEventArgs, not a key-specific args type.
                return this.GetProperty(KeyDownID);
            }
            set
            {
                // Writes under ID 24, position 21 in _namesLocal.
                this.SetProperty(KeyDownID, value);
            }
        }

        /// <summary>
        /// Occurs before the active tab item is getting changed. This event is raised before the selectionChanging. 
        /// This event is typically raised when user selects a tab and chooses to active the selected tab as well.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_ActiveTabChange")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string ActiveTabChange
        {
            get
            {
                // Reads the handler under ID 25, position 22 in _namesLocal. It declares
                // TabItemCancelEventArgs.
                return this.GetProperty(ActiveTabChangeID);
            }
            set
            {
                // Writes under ID 25. PostBackAction returns Off for it.
                this.SetProperty(ActiveTabChangeID, value);
            }
        }



        /// <summary>
        /// Occurs when a tab is being moved. This event is cancelable. After this event is raised, 
        /// TabMovingEnd event will be raised for postback.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabMovingEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabMovingStart")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabMovingStart
        {
            get
            {
                // Reads the handler under ID 26, the first of five move events (26 to 30). It
                // declares TabMovingEventArgs, which TabMoving and TabMovingEnd also declare.
                return this.GetProperty(TabMovingStartID);
            }
            set
            {
                // Writes under ID 26, position 23 in _namesLocal.
                this.SetProperty(TabMovingStartID, value);
            }
        }

        /// <summary>
        /// Occurs when one position in the direction of the movement. This event is cancelable. After this event is raised, 
        /// TabMovingEnd event will be raised for postback. On a postback, a new smaller row or column is added and the 
        /// size of the tabitem is set according to the offset value.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabMovingEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabMoving")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabMoving
        {
            get
            {
                // Reads the handler under ID 27, position 24 in _namesLocal.
                return this.GetProperty(TabMovingID);
            }
            set
            {
                // Writes under ID 27. PostBackAction returns Off for it.
                this.SetProperty(TabMovingID, value);
            }
        }

        /// <summary>
        /// Occurs when the tab being moved is finised one positoin in the direction of 
        /// the movement. And the tab item is set to the new position
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabMovedEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabMoved")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabMoved
        {
            get
            {
                // Reads the handler under ID 28. It is the only property here declaring
                // TabMovedEventArgs.
                return this.GetProperty(TabMovedID);
            }
            set
            {
                // Writes under ID 28. Despite the name, the owner's TabMoved autopostback flag is
                // keyed on TabMovedEndID 30, not on this ID.
                this.SetProperty(TabMovedID, value);
            }
        }

        /// <summary>
        /// Occurs when the tab item is being moved to the new position: when the mouse button is up. This event is cancelable. 
        /// After this event is raised, TabMovedEnd event will be raised for postback.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabMovingEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabMovingEnd")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabMovingEnd
        {
            get
            {
                // Reads the handler under ID 29, position 26 in _namesLocal.
                return this.GetProperty(TabMovingEndID);
            }
            set
            {
                // Writes under ID 29. PostBackAction returns Off for it.
                this.SetProperty(TabMovingEndID, value);
            }
        }

        /// <summary>
        /// Occurs after the tab item is being moved and its UI has been finalized: when the mouse button is up. 
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemPostBackEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabMovedEnd")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabMovedEnd
        {
            get
            {
                // Reads the handler under ID 30, the last move event. It declares
                // TabItemPostBackEventArgs.
                return this.GetProperty(TabMovedEndID);
            }
            set
            {
                // Writes under ID 30. This is the one move event PostBackAction maps, to the
                // owner's TabMoved setting.
                this.SetProperty(TabMovedEndID, value);
            }
        }

        /// <summary>
        /// Occurs when a new tab item is being added. When this event occurs, the width of the tabitem is already expanded to
        /// the height of the full size and the height of the tabitem is 4 px . The highlighting effect of the
        /// new tab appearance begins on this timing.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabAdding")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabAdding
        {
            get
            {
                // Reads the handler under ID 31, the first of three add events (31 to 33). It
                // declares TabItemCancelEventArgs.
                return this.GetProperty(TabAddingID);
            }
            set
            {
                // Writes under ID 31, position 28 in _namesLocal.
                this.SetProperty(TabAddingID, value);
            }
        }

        /// <summary>
        /// Occures when a new tab item is added. This event occurs after the TabAdding and TabAddAnimationEnded event
        /// is called before the UI is refreshed and displayed.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemPostBackEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabAdded")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabAdded
        {
            get
            {
                // Reads the handler under ID 32, position 29 in _namesLocal. It declares
                // TabItemPostBackEventArgs.
                return this.GetProperty(TabAddedID);
            }
            set
            {
                // Writes under ID 32. PostBackAction maps this ID to the owner's TabAdded
                // autopostback flag.
                this.SetProperty(TabAddedID, value);
            }
        }

        /// <summary>
        /// Occurs after the TabAdding animation has been ended and right before the TabAdded event.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_TabAddAnimationEnded")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string TabAddAnimationEnded
        {
            get
            {
                // Reads the handler under ID 33. It declares TabItemEventArgs.
                return this.GetProperty(TabAddAnimationEndedID);
            }
            set
            {
                // Writes under ID 33, position 30 in _namesLocal. PostBackAction returns Off for
                // it.
                this.SetProperty(TabAddAnimationEndedID, value);
            }
        }


        /// <summary>
        /// Occurs when the tab becomes in the edit mode.
        /// </summary>
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemCancelEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_StartEditing")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string StartEditing
        {
            get
            {
                // Reads the handler under ID 34. It declares TabItemCancelEventArgs.
                return this.GetProperty(StartEditingID);
            }
            set
            {
                // Writes under ID 34, position 31 in _namesLocal.
                this.SetProperty(StartEditingID, value);
            }
        }

        /// <summary>
        /// Occurs when the tab leaves the edit mode.
        /// </summary>        
        [Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebTab", "eventArgs", "Infragistics.Web.UI.TabItemEndEditingEventArgs" })]
        [System.ComponentModel.Editor(
          "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
          typeof(System.Drawing.Design.UITypeEditor)
        )]
        [Infragistics.Web.UI.LocalizedDescription("LD_TabClientEvents_P_EndEditing")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.NotifyParentProperty(true)]
        [Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
        public string EndEditing
        {
            get
            {
                // Reads the handler under ID 35, the highest ID and the last entry in _namesLocal.
                // Its TabItemEndEditingEventArgs type is used nowhere else.
                return this.GetProperty(EndEditingID);
            }
            set
            {
                // Writes under ID 35. A new event belongs after this one, with ID 36, so no
                // existing ID-to-name pairing moves.
                this.SetProperty(EndEditingID, value);
            }
        }

        #endregion //Section: Public Properties 

        #region Section: Private Properties
        //Loading the autopostback information off the tab itself.
        //This will allow us to configure this without creating a new object
        private TabAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                // The null test means TabAutoPostBackFlags is a reference type. On the first read,
                // the owner's object is fetched and kept. If the owner returns null, the field
                // stays null and the next read asks the owner again.
                if (null == this._autoPostBack)
                    this._autoPostBack = ((WebTab)Owner).AutoPostBackFlags;
                // Once cached, the same object is returned on every later read. Changes made on
                // that object are visible, but a different object set on the owner afterwards is
                // not.
                return this._autoPostBack;
            }
        }
        #endregion //Section: Private Properties
        #region Section: Protected Methods

        /// <summary>
        /// Returns the autopostback action for the passed in client event
        /// </summary>
        /// <param name="indexOfClientEventName">Index of the client event to check</param>
        /// <returns>The autopostback action for the client event</returns>
        //Support different autopostback values for the client events
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            //We need to determine whether to autopostback based on the client event.
            //We store these information off of the AutoPostBackFlags property.
            switch (indexOfClientEventName)
            {
                // The argument is compared with the ID constants, so callers pass an ID such as 9.
                // They do not pass a position in _namesLocal, where "SelectedIndexChanged" sits at
                // 6.
                case TabClientEvents.SelectedIndexChangedID:
                    // AutoPostBackFlags is touched only in these four matched cases. The lazy read
                    // of the owner therefore happens on the first mapped event checked.
                    return AutoPostBackFlags.SelectedIndexChanged;
                case TabClientEvents.TabAddedID:
                    // ID 32 returns the owner's TabAdded setting. TabAdding (31) and
                    // TabAddAnimationEnded (33) fall to the default.
                    return AutoPostBackFlags.TabAdded;
                case TabClientEvents.TabMovedEndID:
                    // ID 30 returns the owner's TabMoved setting. TabMovingStart, TabMoving,
                    // TabMoved and TabMovingEnd, IDs 26 to 29, all fall to the default.
                    return AutoPostBackFlags.TabMoved;
                case TabClientEvents.TabClosedID:
                    // ID 12 returns the owner's TabClosed setting. TabClosing, ID 11, gets Off.
                    return AutoPostBackFlags.TabClosed;
                default:
                    // Any other ID, including one outside 3 to 35, returns Off rather than
                    // throwing. The remaining 29 events therefore get Off from this method.
                    return AutoPostBackFlag.Off;
            }
        }
        #endregion //Section: Protected Methods

        #endregion //Class Specific Methods
    }
}
