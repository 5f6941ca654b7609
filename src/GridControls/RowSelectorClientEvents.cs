using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    ///<summary>
    /// Specifies the client events associated with the WebDataGrid control.
    /// </summary>
    public class RowSelectorClientEvents : BehaviorClientEventsBase
    {
        /// <summary>
        /// Order matters: these six names are appended after the base names, so they take slots 3
        /// to 8 in this order. RowSelectorClicking is 3, RowSelectorClicked 4,
        /// HeaderRowSelectorClicked 6 and FooterRowSelectorClicked 8, so the IDs below depend on
        /// this list.
        /// </summary>
        static private string[] _namesLocal = new string[] {
                                                                "RowSelectorClicking",
                                                                "RowSelectorClicked",
                                                                "HeaderRowSelectorClicking",
                                                                "HeaderRowSelectorClicked",
                                                                "FooterRowSelectorClicking",
                                                                "FooterRowSelectorClicked"
                                                            };

        #region Private Members
        /// <summary>
        /// index that maps to the RowSelectorClicking event
        /// </summary>
        private const int RowSelectorClickingID = 3;

        /// <summary>
        /// index that maps to the RowSelectorClicked event
        /// </summary>
        private const int RowSelectorClickedID = 4;

        /// <summary>
        /// index that maps to the HeaderRowSelectorClicked event
        /// </summary>
        private const int HeaderRowSelectorClickedID = 6;

        /// <summary>
        /// index that maps to the FooterRowSelectorClicked event
        /// </summary>
        private const int FooterRowSelectorClickedID = 8;

        /// <summary>
        /// Local count of the client events
        /// </summary>
        private const int NumberOfPropertiesLocal = 6;

        /// <summary>
        /// Total count of the client events
        /// </summary>
        protected const int NumberOfProperties = BehaviorClientEventsBase.NumberOfProperties + NumberOfPropertiesLocal;
        #endregion

        /// <summary>
        /// Initializes a new instance of the RowSelectorClientEvents class.
        /// </summary>
        /// <param name="owner">Owner instance of the Client Events.</param>
        /// <param name="trackViewState">Indicates whether to track viewstate.</param>
        public RowSelectorClientEvents(WebDataGrid owner, bool trackViewState)
            : base(owner, trackViewState)
        {
            // add the names for the local properties.
			this.AddNames(_namesLocal);
        }

        #region Row Selector

        /// <summary>
        /// Gets or sets the event client handler called before initiating a row selection.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_RowSelectorClicking")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [SwitchToDesignView(true)]
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowSelectorClickingEventArgs")]
        public string RowSelectorClicking
        {
            // The IDs are slot indices into the combined name list; an ID that does not match its
            // name would read or write another event's handler.
            get { return GetProperty(RowSelectorClickingID); }
            set { SetProperty(RowSelectorClickingID, value); }
        }

        /// <summary>
        /// Gets or sets the event client handler called after the row selection is executed successfully.
        /// </summary>
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_RowSelectorClicked")]
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowSelectorClickedEventArgs")]
        public string RowSelectorClicked
        {
            get { return GetProperty(RowSelectorClickedID); }
            set { SetProperty(RowSelectorClickedID, value); }
        }
        #endregion

        #region Header Row Selector

        /// <summary>
        /// Gets or sets the event client handler called after the column header row selection is executed successfully.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_HeaderRowSelectorClicked")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [SwitchToDesignView(true)]
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.MarginRowSelectorClickedEventArgs")]
        public string HeaderRowSelectorClicked
        {
            get { return GetProperty(HeaderRowSelectorClickedID); }
            set { SetProperty(HeaderRowSelectorClickedID, value); }
        }
        #endregion

        #region Footer Row Selector

        /// <summary>
        /// Gets or sets the event client handler called after the column footer row selection is executed successfully.
        /// </summary>
        [SwitchToDesignView(true)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_FooterRowSelectorClicked")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [Infragistics.Web.UI.Framework.ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.MarginRowSelectorClickedEventArgs")]
        public string FooterRowSelectorClicked
        {
            get { return GetProperty(FooterRowSelectorClickedID); }
            set { SetProperty(FooterRowSelectorClickedID, value); }
        }
        #endregion
    }
}
