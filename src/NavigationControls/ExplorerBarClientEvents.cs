/*
 * Holds the names of client-side script handlers for the explorer bar's eleven item events: click,
 * collapse, expand, hover, unhover, select and populate, with before and after forms where they
 * exist. Each handler name is a string kept in the base property store under its own integer ID,
 * from 3 to 13. The constructor hands the base the list of event names in that same order.
 * Designers edit the names through an editor type referenced by string. PostBackAction lets the
 * owner's auto-postback setting decide what a click does and leaves the rest to the base.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
    /// <summary>
    /// Client-side events that get fired while working with the ExplorerBar control.
    /// </summary>
    public class ExplorerBarClientEvents : ClientEventsBase
    {
        #region Constants

        /// <summary>
        /// IDs run consecutively from 3; each is the property-store key for one handler and,
        /// counted from 3, that event's position in _namesLocal (ItemClick is position 0,
        /// ItemPopulating position 10).
        /// </summary>
        private const int ItemClickID = 3;
        private const int ItemCollapsedID = 4;
        private const int ItemCollapsingID = 5;
        private const int ItemExpandedID = 6;
        private const int ItemExpandingID = 7;
        private const int ItemHoveredID = 8;
        private const int ItemUnhoveredID = 9;
        private const int ItemSelectedID = 10;
        private const int ItemSelectingID = 11;
        private const int ItemPopulatedID = 12;
        private const int ItemPopulatingID = 13;

        /// <summary>
        /// Equals the number of local events: eleven IDs and eleven names.
        /// </summary>
        private const int NumberOfPropertiesLocal = 11;
        /// <summary>
        /// One past the highest local ID, 3 + 11 = 14; protected, so a subclass can see where this
        /// class's IDs end.
        /// </summary>
        protected const int NumberOfProperties = 14;

        /// <summary>
        /// Assembly-qualified name of the design-time editor, given as a string so the type is
        /// resolved by name rather than referenced at compile time.
        /// </summary>
        private const string ClientSideEventEditorTypeName = "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

        #endregion // Constants

        #region Ctor
        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal ExplorerBarClientEvents( WebExplorerBar owner, bool trackViewState) : base( owner, trackViewState )
        {
            // Registers the eleven local names with the base; when adding an event, keep the array
            // order and the ID constants in step, as they are now.
            this.AddNames( _namesLocal ); 
        }
        #endregion

        #region Public
        #region Properties

        #region Public Properties

        #region ItemClick

        /// <summary>
        /// Item click event handler name.
        /// </summary>
        /// <remarks>
        /// Fired before an Explorer Bar Item type is clicked
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemClick"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemClick" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarCancelEventArgs")]
        public string ItemClick
        {
            get
            {
                // Reads ID 3 through base.GetProperty; the cast means only string handler names
                // are expected under that key.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemClickID);
            }

            set
            {
                // Writes under the same ID the getter reads; every getter and setter pair in this
                // class uses one matching ID, which keeps each name round-tripping.
                SetProperty(ItemClickID, value);
            }
        }
        #endregion  // ItemClick

        #region ItemCollapsed

        /// <summary>
        /// Item collapsed event handler name.
        /// </summary>
        /// <remarks>
        /// Fired after an Explorer Bar Group Type is collapsed.
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemCollapsed"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemCollapsed" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarEventArgs")]
        public string ItemCollapsed
        {
            get
            {
                // The after-event of ItemCollapsing (ID 5): its handler gets plain
                // ExplorerBarEventArgs, while the before-event gets the cancel variant.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemCollapsedID);
            }

            set
            {
                SetProperty(ItemCollapsedID, value);
            }
        }
        #endregion  // ItemCollapsed 

        #region ItemCollapsing

        /// <summary>
        /// Item collapsing event handler name.
        /// </summary>
        /// <remarks>
        /// Fires before an Explorer Bar Group Type is collapsed
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemCollapsing"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemCollapsing" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarCancelEventArgs")]
        public string ItemCollapsing
        {
            get
            {
                // ItemClick, ItemCollapsing, ItemExpanding and ItemPopulating are the events whose
                // client handlers receive ExplorerBarCancelEventArgs.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemCollapsingID);
            }

            set
            {
                SetProperty(ItemCollapsingID, value);
            }
        }
        #endregion  // ItemCollapsing 

        #region ItemExpanded

        /// <summary>
        /// Item expanded event handler name.
        /// </summary>
        /// <remarks>
        /// Fired after an Explorer Bar Group Type is expanded
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemExpanded"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemExpanded" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarEventArgs")]
        public string ItemExpanded
        {
            get
            {
                // Pairs with ItemExpanding (ID 7) the same way ItemCollapsed pairs with
                // ItemCollapsing.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemExpandedID);
            }

            set
            {
                SetProperty(ItemExpandedID, value);
            }
        }
        #endregion  // ItemExpanded 

        #region ItemExpanding

        /// <summary>
        /// Item expanding event handler name.
        /// </summary>
        /// <remarks>
        /// Fired before an Explorer Bar Group Type is expanded.
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemExpanding"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemExpanding" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarCancelEventArgs")]
        public string ItemExpanding
        {
            get
            {
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemExpandingID);
            }

            set
            {
                // Stored under 7, one above ItemExpanded, matching the order "ItemExpanded",
                // "ItemExpanding" in _namesLocal.
                SetProperty(ItemExpandingID, value);
            }
        }
        #endregion  // ItemExpanding 

        #region ItemHovered

        /// <summary>
        /// Item hovered event handler name.
        /// </summary>
        /// <remarks>
        /// Fired when an Explorer Bar Item is hovered.
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemHovered"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemHovered" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarEventArgs")]
        public string ItemHovered
        {
            get
            {
                // ItemHovered and ItemUnhovered (IDs 8 and 9) have no before-event; both handlers
                // get plain ExplorerBarEventArgs.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemHoveredID);
            }

            set
            {
                SetProperty(ItemHoveredID, value);
            }
        }
        #endregion  // ItemHovered 

        #region ItemUnhovered

        /// <summary>
        /// Item unhovered event handler name.
        /// </summary>
        /// <remarks>
        /// Fired when an Explorer Bar Item is unhovered.
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemUnhovered"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemUnHovered" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarEventArgs")]
        public string ItemUnhovered
        {
            get
            {
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemUnhoveredID);
            }

            set
            {
                SetProperty(ItemUnhoveredID, value);
            }
        }
        #endregion  // ItemUnhovered 

        #region ItemSelected

        /// <summary>
        /// Item selected event handler name.
        /// </summary>
        /// <remarks>
        /// Fired after an Explorer Bar Item is selected.
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemSelected"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemSelected" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarItemSelectedEventArgs")]
        public string ItemSelected
        {
            get
            {
                // Unlike the other pairs, ItemSelected and ItemSelecting both declare
                // ExplorerBarItemSelectedEventArgs for their client handlers, not a cancel type.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemSelectedID);
            }

            set
            {
                SetProperty(ItemSelectedID, value);
            }
        }
        #endregion  // ItemSelected 

        #region ItemSelecting

        /// <summary>
        /// Item selecting event handler name.
        /// </summary>
        /// <remarks>
        /// Fired before an Explorer Bar Item is selected.
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemSelecting"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemSelecting" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarItemSelectedEventArgs")]
        public string ItemSelecting
        {
            get
            {
                // Stored under 11, right after ItemSelected's 10, matching their positions 7 and 8
                // in _namesLocal.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemSelectingID);
            }

            set
            {
                SetProperty(ItemSelectingID, value);
            }
        }
        #endregion  // ItemSelecting 

        #region ItemPopulated

        /// <summary>
        /// Item populated event handler name.
        /// </summary>
        /// <remarks>
        /// Fired after an Explorer Bar Group Type is populated
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemPopulated"></seealso>
        [SwitchToDesignView( true )]
        [Editor( ClientSideEventEditorTypeName, typeof( UITypeEditor ) )]
        [LocalizedDescription( "LD_WEB_CE_ItemPopulated" )]
        [NotifyParentProperty( true )]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar", 
                                  "eventArgs", "Infragistics.Web.UI.ExplorerBarEventArgs")]
        public string ItemPopulated
        {
            get
            {
                // ItemPopulated (12) is the after-event; its before-event ItemPopulating (13)
                // holds the highest local ID.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemPopulatedID);
            }

            set
            {
                SetProperty(ItemPopulatedID, value);
            }
        }
        #endregion  // ItemPopulated 

        #region ItemPopulating

        /// <summary>
        /// Item populating event handler name.
        /// </summary>
        /// <remarks>
        /// Fired before an Explorer Bar Group Type is populated
        /// </remarks>
        /// <seealso cref="WebExplorerBar.ItemPopulating"></seealso>
        [SwitchToDesignView(true)]
        [Editor(ClientSideEventEditorTypeName, typeof(UITypeEditor))]
        [LocalizedDescription( "LD_WEB_CE_ItemPopulating" )]
        [NotifyParentProperty(true)]
        [DefaultValue( "" )]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebExplorerBar",
										"eventArgs", "Infragistics.Web.UI.ExplorerBarCancelEventArgs")]
        public string ItemPopulating
        {
            get
            {
                // Highest ID in this class, so NumberOfProperties is this value plus one.
                return (string)base.GetProperty(ExplorerBarClientEvents.ItemPopulatingID);
            }

            set
            {
                SetProperty(ItemPopulatingID, value);
            }
        }
        #endregion  // ItemPopulating
        #endregion  // Public Properties

		#endregion //Properties
        #endregion  // Public
        #region Private/Internal
        #region Members
        /// <summary>
        /// Static, so all instances share one array; the order mirrors the IDs, e.g. "ItemSelected"
        /// at position 7 corresponds to ID 10.
        /// </summary>
        private static string[] _namesLocal = { "ItemClick", "ItemCollapsed", "ItemCollapsing", "ItemExpanded", "ItemExpanding", "ItemHovered", "ItemUnhovered",
													"ItemSelected", "ItemSelecting", "ItemPopulated", "ItemPopulating"};

        #endregion  // Members
        #region Methods


		/// <summary>
		/// Chooses the postback behaviour for one event; the argument is compared directly with
		/// ItemClickID.
		/// </summary>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			int id = indexOfClientEventName;

			if( id == ItemClickID )
			{
				// With ID 3 and HasItemClick true, the owner's AutoPostBackFlags.ItemClick is
				// returned, which is Off unless it was set. With ID 3 and HasItemClick false,
				// control falls through to the base.
				if( ((WebExplorerBar)this.Owner).HasItemClick )
					return ((WebExplorerBar)this.Owner).AutoPostBackFlags.ItemClick;
			}

			// Every other ID, and ItemClick without HasItemClick, uses the base decision; the
			// owner's ItemSelected flag is not consulted in this method.
			return base.PostBackAction( indexOfClientEventName );
		}

        #endregion  // Methods
        #endregion  // Private/Internal
    }
}
