/*
 * Stores the client-side handlers for the four header-drag events of column moving, each under a
 * positional property ID from 3 to 6. The constructor adds the four local event names to the
 * base's name list, in the same order as those IDs. Each event is a string property read and
 * written through GetProperty and SetProperty.
 */
using System;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Client event settings for column moving; ColumnMoving.CreateClientEvents creates them with
    /// view-state tracking on.
    /// </summary>
    public class ColumnMovingClientEvents : BehaviorClientEventsBase
    {
        public ColumnMovingClientEvents(WebDataGrid owner, bool trackViewState) : base(owner, trackViewState) { this.AddNames(_namesLocal); }

        /// <summary>
        /// IDs run 3 to 6 in the same order as the names in _namesLocal.
        /// </summary>
        private const int HeaderDragStartID = 3;
        
        private const int HeaderMoveID = 4;

        private const int HeaderDroppedID = 5;

        private const int HeaderDragEndID = 6;

        /// <summary>
        /// Order pairs each name with an ID: HeaderDragStart 3, HeaderMove 4, HeaderDropped 5,
        /// HeaderDragEnd 6.
        /// </summary>
        private static string[] _namesLocal = new string[] { "HeaderDragStart", "HeaderMove", "HeaderDropped", "HeaderDragEnd" };

        private const int NumberOfPropertiesLocal = 4;

        /// <summary>
        /// Total of 7 is the 4 local IDs plus the 3 below them, 0 to 2.
        /// </summary>
        protected const int NumberOfProperties = 7;

        [LocalizedDescription("LD_CV_HeaderDragStart")]
        [SwitchToDesignView(true)]
        [ClientSideEventArgumentsAttribute("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.HeaderDragStartEventArgs")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue("")]
        public String HeaderDragStart
        {
            // Client handler text for when a header drag starts, kept under ID 3; empty by
            // default.
            get { return this.GetProperty(HeaderDragStartID); }
            set { this.SetProperty(HeaderDragStartID, value); }
        }

        [LocalizedDescription("LD_CV_HeaderMove")]
        [SwitchToDesignView(true)]
        [ClientSideEventArgumentsAttribute("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.HeaderMoveEventArgs")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue("")]
        public String HeaderMove
        {
            // Client handler text for header moves during a drag, kept under ID 4.
            get { return this.GetProperty(HeaderMoveID); }
            set { this.SetProperty(HeaderMoveID, value); }
        }

        [LocalizedDescription("LD_CV_HeaderDropped")]
        [SwitchToDesignView(true)]
        [ClientSideEventArgumentsAttribute("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.HeaderDroppedEventArgs")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue("")]
        public String HeaderDropped
        {
            // Client handler text for when a header is dropped, kept under ID 5.
            get { return this.GetProperty(HeaderDroppedID); }
            set { this.SetProperty(HeaderDroppedID, value); }
        }

        [LocalizedDescription("LD_CV_HeaderDragEnd")]
        [SwitchToDesignView(true)]
        [ClientSideEventArgumentsAttribute("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.HeaderDragEndEventArgs")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue("")]
        public String HeaderDragEnd
        {
            // Client handler text for when a header drag ends, kept under ID 6.
            get { return GetProperty(HeaderDragEndID); }
            set { this.SetProperty(HeaderDragEndID, value); }
        }

        
    }
}
