using System;
using System.Web.UI;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Specifies the client events associated with the WebDataGrid control.
    /// </summary>
    public class PagingClientEvents : BehaviorClientEventsBase
    {
        #region Private Members
        /// <summary>
        /// The order of these names fixes their slots: they are appended after the base class
        /// names, so the first lands on index 3 and the second on index 4, matching
        /// PageIndexChangingID and PageIndexChangedID below.
        /// </summary>
        private string[] _namesLocal = new string[] {
																
															"PageIndexChanging",
                                                            "PageIndexChanged"
														};

        /// <summary>
        /// index that maps to the PageIndexChanging event
        /// </summary>
        private const int PageIndexChangingID = 3;
        /// <summary>
        /// index that maps to the PageIndexChanged event
        /// </summary>
		private const int PageIndexChangedID = 4;

        /// <summary>
        /// Local count of the client events
        /// </summary>
        private const int NumberOfPropertiesLocal = 2;
        /// <summary>
        /// Total count of the client events
        /// </summary>
        protected const int NumberOfProperties = BehaviorClientEventsBase.NumberOfProperties + NumberOfPropertiesLocal;
        #endregion

        /// <summary>
        /// Held only so PostBackAction can reach the grid and read its EnableAjax setting.
        /// </summary>
        private Paging _paging = null;

        /// <summary>
        /// Initializes a new instance of the PagingClientEvents class.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="pager"></param>
        /// <param name="trackViewState"></param>
        public PagingClientEvents(WebDataGrid owner, Paging pager, bool trackViewState)
            : base(owner, trackViewState)
        {
            // Must run before any GetProperty or SetProperty call with the local IDs, since the
            // names registered here occupy the slots those IDs point at.
            AddNames(_namesLocal);

            _paging = pager;
        }

        /// <summary>
        /// Gets the Paging object
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Paging Paging
        {
            get { return _paging; }
        }

        /// <summary>
        /// Gets or sets the event client handler that fires prior to the actual
        /// change. This event is raised by clicking the page numbers in the pager.
        /// </summary>
        /// <remarks>PageIndexChanging event of the WebDataGrid is raise before call to the server</remarks>
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.PagerEventArgs")]
        [NotifyParentProperty(true)]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_WDG_PCE_PageIndexChanging")]
        public string PageIndexChanging
        {
            get { return GetProperty(PageIndexChangingID); }
            set { SetProperty(PageIndexChangingID, value); }
        }

        /// <summary>
        /// Gets or sets the event client handler that fires after the actual
        /// change. This event is raised by clicking the page numbers in the pager.
        /// </summary>
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WDG_PCE_PageIndexChanged")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [SwitchToDesignView(true)]
        public string PageIndexChanged
        {
            get { return GetProperty(PageIndexChangedID); }
            set { SetProperty(PageIndexChangedID, value); }
        }

        /// <summary>
        /// Calculates if we should do an autopostback on the various client side events.
        /// </summary>
        /// <param name="indexOfClientEventName">The index of the client event</param>
        /// <returns> Encapsulates all Post Back option provided in one flag instance</returns>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            // Changing is the event that posts back: with AJAX enabled on the grid it goes as an
            // async callback, otherwise as a full postback.
            if (indexOfClientEventName == PageIndexChangingID)
            {
                // Paging and its Grid are dereferenced without a null check, so this assumes the
                // constructor was given a pager that is attached to a grid.
                if (this.Paging.Grid.EnableAjax)
                    return AutoPostBackFlag.Async;
                // The server needs the request to move to the new page, so postback cannot be Off
                // for this event.
                return AutoPostBackFlag.On;
            }
            else if (indexOfClientEventName == PageIndexChangedID)
            {
                // do nothing - that should not call post back
                return AutoPostBackFlag.Off;
            }

            // call base
            return base.PostBackAction(indexOfClientEventName);
        }
    }

    /// <summary>
    /// Contains data for the paging events.
    /// </summary>
    public class PagingEventArgs : EventArgs
    {
        #region Members

        /// <summary>
        /// A value of -1 stays only if the constructor is never given an index; the constructor
        /// always overwrites it.
        /// </summary>
        private int _oldPageIndex = -1;
        #endregion

        /// <summary>
        /// Initializes a new instance of the PagingEventArgs class.
        /// </summary>
        /// <param name="oldPageIndex"></param>
        public PagingEventArgs(int oldPageIndex)
        {
            _oldPageIndex = oldPageIndex;
        }

        /// <summary>
        /// The old index of the page.
        /// </summary>
        public int OldPageIndex
        {
            get { return _oldPageIndex; }
        }
    }
}
