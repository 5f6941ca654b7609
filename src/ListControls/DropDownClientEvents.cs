using System;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI;
using Infragistics.Web.UI.LayoutControls;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Defines client-side events
    /// </summary>
    public class DropDownClientEvents : ClientEventsBase
    {
        #region Declarations ...
        
        #region Constants ...

        /// <summary>
        /// The IDs 3 through 32 run without gaps, one per event property in this class. The first
        /// ID is 3, which leaves 0 to 2 for the base class's properties; 33 total minus 30 local
        /// gives those 3. Any new event must take the next free number, 33, and both
        /// NumberOfPropertiesLocal and NumberOfProperties must rise with it.
        /// </summary>
        private const int ItemMouseDownID = 3;
        private const int ItemMouseOutID = 4;
        private const int ItemMouseOverID = 5;
        /// <summary>
        /// The ID order does not follow the order in which events fire. For example, ValueChanging
        /// (6) comes before ValueChanged (7), but AutoFilterStarted (15) comes before
        /// AutoFilterStarting (16). Each number only has to match the position of its name in
        /// _namesLocal, so never renumber by lifecycle.
        /// </summary>
        private const int ValueChangingID = 6;
        private const int ValueChangedID = 7;
        private const int FocusID = 8;
        private const int BlurID = 9;
        private const int SelectionChangingID = 10;
        private const int SelectionChangedID = 11;
        /// <summary>
        /// DropDownClosing and DropDownOpening are 12 and 13, but their "-ed" partners are 17 and
        /// 18, so the before and after events are not adjacent pairs. PostBackAction compares
        /// against these constants by value, so changing a number changes which event the postback
        /// rules apply to.
        /// </summary>
        private const int DropDownClosingID = 12;
        private const int DropDownOpeningID = 13;
        private const int ItemsRequestedID = 14;
        private const int AutoFilterStartedID = 15;
        private const int AutoFilterStartingID = 16;
        private const int DropDownClosedID = 17;
        private const int DropDownOpenedID = 18;
        private const int InputMouseDownID = 19;
        private const int InputMouseOutID = 20;
        private const int InputMouseOverID = 21;
        private const int InputKeyDownID = 22;
        private const int InputKeyUpID = 23;
        private const int ItemAddedID = 24;
        private const int ItemRemovedID = 25;
        private const int ItemInsertedID = 26;
        private const int ActivationChangingID = 27;
        private const int ActivationChangedID = 28;
        private const int DataBindingID = 29;
        private const int DataBoundID = 30;
        private const int ItemRenderingID = 31;
        private const int ItemRenderedID = 32;

        #endregion

        /// <summary>
        /// The names must be in exactly the same order as the ID constants. The first entry,
        /// ItemMouseDown, belongs to ID 3, and the last, ItemRendered, belongs to ID 32. There are
        /// 30 entries, equal to NumberOfPropertiesLocal. Inserting, removing or reordering a name
        /// without matching the constants would pair a property with the wrong event name. Keeping
        /// the array static means all instances share one list.
        /// </summary>
        private static string[] _namesLocal = new string[] { "ItemMouseDown", "ItemMouseOut", "ItemMouseOver", "ValueChanging", "ValueChanged", "Focus", "Blur", "SelectionChanging", "SelectionChanged", 
  "DropDownClosing", "DropDownOpening", "ItemsRequested", "AutoFilterStarted", "AutoFilterStarting", "DropDownClosed", "DropDownOpened", "InputMouseDown",
    "InputMouseOut", "InputMouseOver", "InputKeyDown", "InputKeyUp", "ItemAdded", "ItemRemoved", "ItemInserted", "ActivationChanging", "ActivationChanged", "DataBinding", "DataBound", "ItemRendering", "ItemRendered"};

        //NumberOfPropertiesLocal should always be equal to the number of properties
        //defined in this class (local properties, not the properties of
        //the base classes).
        private const int NumberOfPropertiesLocal = 30;
        
        /// <summary>
        /// Represents the sum of this class plus all its base classes number of properties
        /// </summary>
        protected new const int NumberOfProperties = 33;

        /// <summary>
        /// The owning control is kept so that PostBackAction can read its AutoPostBack and
        /// AutoPostBackFlags settings each time it is asked. Settings changed on the control after
        /// this object is built are therefore still used.
        /// </summary>
        private WebDropDown _dropDown;

        #endregion // Declarations ...

        #region Constructor ...

        /// <summary>
        /// Cunstructor
        /// </summary>
        /// <param name="owner">ClientEvents owner.</param>
        /// <param name="trackViewState">trackViewState</param>
        protected internal DropDownClientEvents(WebDropDown owner, bool trackViewState)
            : base(owner, trackViewState)
        {
            // The local names are registered right after the base constructor has run, so they
            // follow the names the base class registered. This is why the local IDs start at 3
            // rather than 0.
            this.AddNames(DropDownClientEvents._namesLocal);
            // This is only assigned here. PostBackAction dereferences it without a null check, so
            // the owner passed in must be a real control for postback decisions to work.
            this._dropDown = owner;
        } 

        #endregion // Constructor ...

        #region Properties ...

		/// <summary>
		/// Gets or sets the client-side script that is invoked when any item is clicked in the drop-down.
		/// </summary>
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_DD_CE_ItemMouseDown")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemMouseDown
        {
            // Each getter and setter reads and writes the base-class slot for its ID. Passing the
            // wrong constant here would make two properties share, and overwrite, the same stored
            // script.
            get { return this.GetProperty(ItemMouseDownID); }
            set { this.SetProperty(ItemMouseDownID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is raised when the mouse pointer leaves an item in the drop-down.
		/// </summary>
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_DD_CE_ItemMouseOut")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemMouseOut
        {
            get { return this.GetProperty(ItemMouseOutID); }
            set { this.SetProperty(ItemMouseOutID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is raised when the mouse pointer hovers over an item in the drop-down.
		/// </summary>
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_DD_CE_ItemMouseOver")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemMouseOver
        {
            get { return this.GetProperty(ItemMouseOverID); }
            set { this.SetProperty(ItemMouseOverID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the value is about to be changed, either by reporting user input or by calling the associated JavaScript API.
		/// </summary>
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_DD_CE_ValueChanging")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownEditEventArgs")]
        [SwitchToDesignView(true)]
        public string ValueChanging
        {
            // ValueChanging and ValueChanged use the edit event arguments rather than the control
            // event arguments. The handler signatures declared in these attributes differ between
            // event groups.
            get { return this.GetProperty(ValueChangingID); }
            set { this.SetProperty(ValueChangingID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the value changes.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ValueChanged")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownEditEventArgs")]
        [SwitchToDesignView(true)]
        public string ValueChanged
        {
            // ValueChanged is the one event whose postback depends on two settings. AutoPostBack
            // forces it on, and otherwise AutoPostBackFlags.ValueChanged decides.
            get { return this.GetProperty(ValueChangedID); }
            set { this.SetProperty(ValueChangedID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the control gains input focus.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_Focus")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string Focus
        {
            // The Focus property is stored by ID 8, and its event name in _namesLocal is "Focus".
            get { return this.GetProperty(FocusID); }
            set { this.SetProperty(FocusID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the control loses input focus.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_Blur")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string Blur
        {
            get { return this.GetProperty(BlurID); }
            set { this.SetProperty(BlurID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the INPUT element receives a key press.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_InputKeyDown")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string InputKeyDown
        {
            // The input key events use IDs 22 and 23, after the input mouse events 19 to 21.
            get { return this.GetProperty(InputKeyDownID); }
            set { this.SetProperty(InputKeyDownID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when a key is released in the INPUT element.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_InputKeyUp")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string InputKeyUp
        {
            get { return this.GetProperty(InputKeyUpID); }
            set { this.SetProperty(InputKeyUpID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the set of selected items is about to change.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_SelectionChanging")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownSelectionEventArgs")]
        [SwitchToDesignView(true)]
        public string SelectionChanging
        {
            // SelectionChanging shares DropDownSelectionEventArgs with SelectionChanged. Of the
            // two, only SelectionChanged can trigger a postback through PostBackAction.
            get { return this.GetProperty(SelectionChangingID); }
            set { this.SetProperty(SelectionChangingID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the selected index has been changed.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_SelectionChanged")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownSelectionEventArgs")]
        [SwitchToDesignView(true)]
        public string SelectionChanged
        {
            // SelectionChanged posts back only through AutoPostBackFlags.SelectionChanged, as
            // decided in PostBackAction.
            get { return this.GetProperty(SelectionChangedID); }
            set { this.SetProperty(SelectionChangedID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is raised just before the drop-down closes.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_DropDownClosing")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownContainerEventArgs")]
        [SwitchToDesignView(true)]
        public string DropDownClosing
        {
            // The four open and close events all receive DropDownContainerEventArgs. None of them
            // ever causes a postback, so work that has to reach the server must be triggered
            // another way.
            get { return this.GetProperty(DropDownClosingID); }
            set { this.SetProperty(DropDownClosingID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is raised just before the drop-down opens.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_DropDownOpening")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownContainerEventArgs")]
        [SwitchToDesignView(true)]
        public string DropDownOpening
        {
            get { return this.GetProperty(DropDownOpeningID); }
            set { this.SetProperty(DropDownOpeningID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is raised just after the drop-down is closed.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_DropDownClosed")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownContainerEventArgs")]
        [SwitchToDesignView(true)]
        public string DropDownClosed
        {
            get { return this.GetProperty(DropDownClosedID); }
            set { this.SetProperty(DropDownClosedID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is raised just after the drop-down is opened.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_DropDownOpened")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownContainerEventArgs")]
        [SwitchToDesignView(true)]
        public string DropDownOpened
        {
            get { return this.GetProperty(DropDownOpenedID); }
            set { this.SetProperty(DropDownOpenedID, value); }
        }

        /// <summary>
        /// Gets or sets the client-side script that is invoked when the items in the drop down are requested
        /// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ItemsRequested")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemsRequested
        {
            // ItemsRequested is stored by ID 14, like the others. It is not listed in
            // PostBackAction, so it never posts back from here.
            get { return this.GetProperty(ItemsRequestedID); }
            set { this.SetProperty(ItemsRequestedID, value); }
        }

        /// <summary>
        /// Gets or sets the client-side script that is invoked when the auto filter action has started
        /// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_AutoFilterStarted")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownEditEventArgs")]
        [SwitchToDesignView(true)]
        public string AutoFilterStarted
        {
            // AutoFilterStarted uses ID 15, one below AutoFilterStarting, even though filtering
            // starts before it has started. Keep this pairing if names are edited.
            get { return this.GetProperty(AutoFilterStartedID); }
            set { this.SetProperty(AutoFilterStartedID, value); }
        }

        /// <summary>
        /// AutoFilterStarting uses ID 16, one above AutoFilterStarted, and both receive
        /// DropDownEditEventArgs on the client. Like the others, it defaults to an empty script,
        /// meaning no handler.
        /// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_AutoFilterStarting")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownEditEventArgs")]
        [SwitchToDesignView(true)]
        public string AutoFilterStarting
        {
            get { return this.GetProperty(AutoFilterStartingID); }
            set { this.SetProperty(AutoFilterStartingID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the INPUT element of the drop-down is clicked.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_InputMouseDown")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string InputMouseDown
        {
            // InputMouseDown, InputMouseOut and InputMouseOver use IDs 19 to 21, in the same order
            // as the item mouse events 3 to 5.
            get { return this.GetProperty(InputMouseDownID); }
            set { this.SetProperty(InputMouseDownID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the mouse pointer leaves the input element.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_InputMouseOut")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string InputMouseOut
        {
            get { return this.GetProperty(InputMouseOutID); }
            set { this.SetProperty(InputMouseOutID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when the mouse pointer hovers over the INPUT element.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_InputMouseOver")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string InputMouseOver
        {
            get { return this.GetProperty(InputMouseOverID); }
            set { this.SetProperty(InputMouseOverID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is invoked when a new item gets added to the control.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ItemAdded")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemAdded
        {
            // ItemAdded, ItemRemoved and ItemInserted use consecutive IDs 24 to 26. Their names
            // appear in the same order in _namesLocal.
            get { return this.GetProperty(ItemAddedID); }
            set { this.SetProperty(ItemAddedID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is raised when a item gets removed from the control.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ItemRemoved")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemRemoved
        {
            get { return this.GetProperty(ItemRemovedID); }
            set { this.SetProperty(ItemRemovedID, value); }
        }

		/// <summary>
		/// Gets or sets the client-side script that is raised when a item gets inserted in the control's item collection.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ItemInserted")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemInserted
        {
            get { return this.GetProperty(ItemInsertedID); }
            set { this.SetProperty(ItemInsertedID, value); }
        }

        /// <summary>
        /// Gets or sets the client-side script that is invoked when the activation is changed.
        /// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ActivationChanging")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownActivationEventArgs")]
        [SwitchToDesignView(true)]
        public string ActivationChanging
        {
            // ActivationChanging and ActivationChanged are the only events that receive
            // DropDownActivationEventArgs.
            get { return this.GetProperty(ActivationChangingID); }
            set { this.SetProperty(ActivationChangingID, value); }
        }

        /// <summary>
		/// Gets or sets the client-side script to raises when the activation is already changed.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ActivationChanged")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownActivationEventArgs")]
        [SwitchToDesignView(true)]
        public string ActivationChanged
        {
            get { return this.GetProperty(ActivationChangedID); }
            set { this.SetProperty(ActivationChangedID, value); }
        }

        /// <summary>
		/// Gets or sets the client-side script that is invoked when the data items are about to be bound. 
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_DataBinding")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string DataBinding { get { return this.GetProperty(DataBindingID); } set { this.SetProperty(DataBindingID, value); } }

		/// <summary>
		/// Gets or sets the client-side script that is raised when the data binding is completed.
		/// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_DataBound")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string DataBound { get { return this.GetProperty(DataBoundID); } set { this.SetProperty(DataBoundID, value); } }

        /// <summary>
        /// Gets or sets the client-side script that is invoked when the items are about to be rendered. This requires EnableContentGeneration to be set to true.
        /// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ItemRendering")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemRendering
        {
            // The ItemRendering and ItemRendered scripts are only useful when content generation
            // is enabled, as the summaries state. This class stores the script either way and does
            // not check that setting.
            get { return this.GetProperty(ItemRenderingID); }
            set { this.SetProperty(ItemRenderingID, value); }
        }

        /// <summary>
        /// Gets or sets the client-side script that is invoked when then items are rendered. This requires EnableContentGeneration to be set to true.
        /// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_DD_CE_ItemRendered")]        
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDropDown", "eventArgs", "Infragistics.Web.UI.DropDownControlEventArgs")]
        [SwitchToDesignView(true)]
        public string ItemRendered
        {
            // ItemRendered uses the highest ID, 32, and its name is the last entry in _namesLocal.
            // A new event would go after it in both places.
            get { return this.GetProperty(ItemRenderedID); }
            set { this.SetProperty(ItemRenderedID, value); }
        }

        #endregion // Properties ...

        #region Methods ...

        /// <summary>
        /// Gets whether the event at a given index will autopostback
        /// </summary>
        /// <param name="indexOfClientEventName">Index of event</param>
        /// <returns>Auto postback flag of event</returns>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            // This check must stay before the flag lookup below. When the control's AutoPostBack
            // is true, ValueChanged always posts back, whatever AutoPostBackFlags.ValueChanged
            // says. Swapping the order would let the flag override AutoPostBack.
            if (_dropDown.AutoPostBack && indexOfClientEventName == ValueChangedID)
            {
                return AutoPostBackFlag.On;
            }

            // This line is reached only when AutoPostBack is false. The per-event flag then
            // decides whether ValueChanged posts back, and Off means it stays on the client.
            if (indexOfClientEventName == ValueChangedID)
            {
                return _dropDown.AutoPostBackFlags.ValueChanged;
            }

            // SelectionChanged ignores AutoPostBack entirely. Only its own flag in
            // AutoPostBackFlags can make it post back.
            if (indexOfClientEventName == SelectionChangedID)
            {
                return _dropDown.AutoPostBackFlags.SelectionChanged;
            }

            // Every other event, including the "-ing" events, hover, focus, key, item and binding
            // events, never posts back from this class. A handler for them runs on the client
            // only. Adding postback for another event needs another branch here.
            return AutoPostBackFlag.Off;
        }

        #endregion // Methods ...               
    }
}
