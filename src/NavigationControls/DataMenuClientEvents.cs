using System;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Web.UI.EditorControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
    /// <summary>
    /// Collection that contains a set of strings that represent client-side events and their handler script,
	/// i.e. event handlers.
    /// </summary>
    public class DataMenuClientEvents : ClientEventsBase
    {
        #region Private Consts

        /// <summary>
        /// These IDs continue the base collection's numbering from 3, so they must stay contiguous
        /// and must not collide with base IDs.
        /// </summary>
        private const int KeyDownID = 3;
        private const int ItemClickID = 4;
        private const int ItemCollapsedID = 5;
        private const int ItemCollapsingID = 6;        
        private const int ItemExpandedID = 7;        
        private const int ItemExpandingID = 8;        
        private const int ItemHoveredID = 9;        
        private const int ItemUnhoveredID = 10; 
        private const int ItemSelectedID = 11;
        private const int ItemSelectingID = 12;
        private const int CancelBrowserEventOverrideID = 13;
        /// <summary>
        /// This works out to 12 - 3 + 1 = 10, so it leaves out CancelBrowserEventOverrideID (13),
        /// although _namesLocal lists 11 names.
        /// </summary>
        private const int NumberOfPropertiesLocal = ItemSelectingID - KeyDownID + 1;

        #endregion Private Consts

        #region Protected Consts

        /// <summary>
        /// Specifies the number of properties in this collection.
        /// </summary>
        protected const int NumberOfProperties = ClientEventsBase.NumberOfProperties + NumberOfPropertiesLocal ;

        #endregion Protected Consts

        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="DataMenuClientEvents"/> class
        /// </summary>
        protected internal DataMenuClientEvents(WebDataMenu owner, bool trackViewState)
			: base(owner, trackViewState)
        {
            // Registers the local event names in order. Their positions must line up with the IDs,
            // from KeyDown = 3 through CancelBrowserEventOverride = 13.
            AddNames(_namesLocal);
        }
        #endregion Constructor

        #region Public Properties

        #region KeyDown

        /// <summary>
		/// Gets or sets a value of the client-side event that executes when the <see cref="WebDataMenu"/> is keydowned,
		/// i.e. event handler.
        /// </summary>
        [LocalizedDescription("LD_DM_CE_KeyPress")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string KeyDown
        {
            // An unset handler returns the DefaultValue of "", which means no browser handler is
            // attached.
            get { return this.GetProperty(KeyDownID); }
            set { this.SetProperty(KeyDownID, value); }
        }

        #endregion //KeyDown

        #region ItemClick

        /// <summary>
		/// Gets or sets a value of the client-side event that executes when the <see cref="WebDataMenu"/> is clicked.
		/// i.e. event handler.
        /// </summary>
        [LocalizedDescription("LD_DM_CE_ItemClick")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemClick
        {
            // The client ItemClick ID. PostBackAction matches this ID to decide whether a click
            // posts back.
            get { return this.GetProperty(ItemClickID); }
            set { this.SetProperty(ItemClickID, value); }
        }

        #endregion //ItemClick 

        #region ItemCollapsed 

        /// <summary>
        /// Specifies the name of the client-side function which
        /// is called after the item is collapsed.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [LocalizedDescription("LD_MD_CE_ItemCollapsed")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemCollapsed
        {
            get { return this.GetProperty(ItemCollapsedID); }
            set { this.SetProperty(ItemCollapsedID, value); }
        }

        #endregion //ItemCollapsed 

        #region ItemCollapsing 

        /// <summary>
        /// Specifies the name of the client-side function which
        /// is called before the item is collapsed.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [LocalizedDescription("LD_MD_CE_ItemCollapsing")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemCollapsing
        {
            get { return this.GetProperty(ItemCollapsingID); }
            set { this.SetProperty(ItemCollapsingID, value); }
        }
        #endregion //ItemCollapsing

        #region ItemExpanded 

        /// <summary>
        /// Specifies the name of the client-side function which
        /// is called after the item is expanded.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [LocalizedDescription("LD_DM_CE_ItemExpanded")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemExpanded
        {
            get { return this.GetProperty(ItemExpandedID); }
            set { this.SetProperty(ItemExpandedID, value); }
        }

        #endregion //ItemExpanded 

        #region ItemExpanding 

        /// <summary>
        /// Specifies the name of the client-side function which
        /// is called before the item is expanded.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [LocalizedDescription("LD_DM_CE_ItemExpanding")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemExpanding
        {
            get { return this.GetProperty(ItemExpandingID); }
            set { this.SetProperty(ItemExpandingID, value); }
        }

        #endregion //ItemExpanding

        #region ItemHovered

        /// <summary>
        /// Specifies the name of the client-side function which
        /// is called after the item is hovered.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [LocalizedDescription("LD_DM_CE_ItemHovered")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemHovered
        {
            get { return this.GetProperty(ItemHoveredID); }
            set { this.SetProperty(ItemHoveredID, value); }
        }

        #endregion //ItemHovered

        #region ItemUnhovered

        /// <summary>
        /// Specifies the name of the client-side function which
        /// is called after the item is unhovered.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [LocalizedDescription("LD_DM_CE_ItemUnHovered")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemUnhovered
        {
            get { return this.GetProperty(ItemUnhoveredID); }
            set { this.SetProperty(ItemUnhoveredID, value); }
        }

        #endregion //ItemUnhovered 

        #region ItemSelected

        /// <summary>
        /// Specifies the name of the client-side function which
        /// is called after the item is selected.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [LocalizedDescription("LD_DM_CE_ItemSelected")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemSelected
        {
            get { return this.GetProperty(ItemSelectedID); }
            set { this.SetProperty(ItemSelectedID, value); }
        }

        #endregion //ItemSelected

        #region ItemSelecting 
        /// <summary>
        /// Specifies the name of the client-side function which
        /// is called before the item is selected.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.DataMenuItemCancelEventArgs")]
        [LocalizedDescription("LD_DM_CE_ItemSelecting")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ItemSelecting
        {
            get { return this.GetProperty(ItemSelectingID); }
            set { this.SetProperty(ItemSelectingID, value); }
        }
        #endregion //ItemSelecting
	 
		#region CancelBrowserEventOverride

        /// <summary>
        /// Specifies the name of the client-side function which
        /// will override the navigation control browser post back.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataMenu", "eventArgs", "Infragistics.Web.UI.CancelEventArgs")]
        [LocalizedDescription("LD_DM_CE_CancelBrowserEventOverride")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187" +
                   ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
		public string CancelBrowserEventOverride
        {
            // The client CancelBrowserEventOverride ID, 13. It is not counted in
            // NumberOfPropertiesLocal.
            get { return this.GetProperty(CancelBrowserEventOverrideID); }
            set { this.SetProperty(CancelBrowserEventOverrideID, value); }
        }

        #endregion //CancelBrowserEventOverride
        #endregion 

        #region Internal Methods

        /// <summary>
        /// Get an action by event name.
        /// </summary>
        /// <param name="indexOfClientEventName">Name of client-side event the event.</param>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            // With an owner that is not a WebDataMenu, the menu-specific postback flags are
            // ignored.
            WebDataMenu wd = Owner as WebDataMenu;
            if ( wd != null)
            {
                // The ItemClick flag applies only when a server ItemClick handler exists; with
                // none, the base decides.
                if ( indexOfClientEventName == ItemClickID && wd.HasItemClick)
                {
                    return wd.AutoPostBackFlags.ItemClick;
                }
                else if (indexOfClientEventName == ItemSelectedID)
                {
                    // ItemSelected uses its own flag whether or not a server handler is attached.
                    return wd.AutoPostBackFlags.ItemSelected;
                }
            }

            // All other events, and clicks with no server handler, use the base rule.
            return base.PostBackAction(indexOfClientEventName);
        }
        #endregion //PostBackAction

        #region Private/Internal Vars

        /// <summary>
        /// The order must match the ID constants above. The first name lines up with KeyDownID (3),
        /// and each later name with the next ID.
        /// </summary>
        private static string[] _namesLocal = 
        {
            "KeyDown",
            "ItemClick",
            "ItemCollapsed",
            "ItemCollapsing",
            "ItemExpanded",
            "ItemExpanding",
            "ItemHovered",
            "ItemUnhovered",
            "ItemSelected",
            "ItemSelecting",
			"CancelBrowserEventOverride"
		};
        #endregion //Private/Internal Vars
    }
}
