using System;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Contains flags that determine if the grid will perform an auto postback when the selection changes.
    /// </summary>
    public class SelectionAutoPostBackFlags : ObjectBase
    {
        private const string CellSelectionChangedID = "cellSelectionChanged";
        private const string RowSelectionChangedID = "rowSelectionChanged";
        private const string ColumnSelectionChangedID = "columnSelectionChanged";

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionAutoPostBackFlags"/> class.
        /// </summary>
        /// <param name="trackViewState">if set to <c>true</c> the object tracks view state.</param>
        public SelectionAutoPostBackFlags(bool trackViewState)
            :
            base(trackViewState)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether a change of the selected cells posts back and fires the server-side 'CellSelectionChanged' event.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("LD_SelectionAutoPostBackFlags_P_CellSelectionChanged")]
        [NotifyParentProperty(true)]
        public bool CellSelectionChanged
        {
            get { return this.GetValue(SelectionAutoPostBackFlags.CellSelectionChangedID, false); }
            set { this.SetValue(SelectionAutoPostBackFlags.CellSelectionChangedID, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a change of the selected rows posts back and fires the server-side 'RowSelectionChanged' event.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("LD_SelectionAutoPostBackFlags_P_RowSelectionChanged")]
        [NotifyParentProperty(true)]
        public bool RowSelectionChanged
        {
            get { return this.GetValue(SelectionAutoPostBackFlags.RowSelectionChangedID, false); }
            set { this.SetValue(SelectionAutoPostBackFlags.RowSelectionChangedID, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a change of the selected columns posts back and fires the server-side 'ColumnSelectionChanged' event.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("LD_SelectionAutoPostBackFlags_P_ColumnSelectionChanged")]
        [NotifyParentProperty(true)]
        public bool ColumnSelectionChanged
        {
            get { return this.GetValue(SelectionAutoPostBackFlags.ColumnSelectionChangedID, false); }
            set { this.SetValue(SelectionAutoPostBackFlags.ColumnSelectionChangedID, value); }
        }

        /// <summary>
        /// Gets whether this setting has changed and should be persisted to the viewstate.
        /// </summary>
        public override bool IsEmpty
        {
            get { return !this.CellSelectionChanged && !this.RowSelectionChanged && !this.ColumnSelectionChanged; }
        }

        /// <summary>
        /// Returns the string "(Has Data)", which will appear in the property grid
        /// when values have been changed on this type.
        /// </summary>
        public override string ToString()
        {
            if (this.IsEmpty)
                return string.Empty;
            string s = SR.GetString("LD_HasData");
            if (s != null && s.Length > 0)
                return s;
            return "(Has Data)";
        }
    }

    /// <summary>
    /// Represents the selection client side events.
    /// </summary>
    public class SelectionClientEvents : BehaviorClientEventsBase
    {
        /// <summary>
        /// Order matches the IDs below: the first local name takes ID 3.
        /// </summary>
        private static string[] _namesLocal = new string[]{
            "CellSelectionChanging",
            "CellSelectionChanged",
            "RowSelectionChanging",
            "RowSelectionChanged",
            "ColumnSelectionChanging",
            "ColumnSelectionChanged"
        };

        /// <summary>
        /// The current number of local properties.
        /// </summary>
        private const int NumberOfPropertiesLocal = 6;

        /// <summary>
        /// The current total number of properties.
        /// </summary>
        protected const int NumberOfProperties = BehaviorClientEventsBase.NumberOfProperties + NumberOfPropertiesLocal;

        private const int CellSelectionChangingID = 3;
        private const int CellSelectionChangedID = 4;
        private const int RowSelectionChangingID = 5;
        private const int RowSelectionChangedID = 6;
        private const int ColumnSelectionChangingID = 7;
        private const int ColumnSelectionChangedID = 8;

        private Selection _selection;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionClientEvents"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="selection">The selection behavior.</param>
        /// <param name="trackViewState">if set to <c>true</c> the object tracks view state.</param>
        public SelectionClientEvents(WebDataGrid owner, Selection selection, bool trackViewState)
            : base(owner, trackViewState)
        {
            this.AddNames(_namesLocal);
            _selection = selection;
        }

        /// <summary>
        /// Gets or sets the CellSelectionChanging client event name.
        /// </summary>
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CellSelectionChangingEventArgs")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_CellSelectionChanging")]
        [SwitchToDesignView(true)]
        public string CellSelectionChanging
        {
            get { return GetProperty(CellSelectionChangingID); }
            set { SetProperty(CellSelectionChangingID, value); }
        }

        /// <summary>
        /// Gets or sets the CellSelectionChanged client event name.
        /// </summary>
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CellSelectionChangedEventArgs")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_CellSelectionChanged")]
        [SwitchToDesignView(true)]
        public string CellSelectionChanged
        {
            get { return GetProperty(CellSelectionChangedID); }
            set { SetProperty(CellSelectionChangedID, value); }
        }

        /// <summary>
        /// Gets or sets the RowSelectionChanging client event name.
        /// </summary>
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowSelectionChangingEventArgs")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_RowSelectionChanging")]
        [SwitchToDesignView(true)]
        public string RowSelectionChanging
        {
            get { return GetProperty(RowSelectionChangingID); }
            set { SetProperty(RowSelectionChangingID, value); }
        }

        /// <summary>
        /// Gets or sets the RowSelectionChanged client event name.
        /// </summary>
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowSelectionChangedEventArgs")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_RowSelectionChanged")]
        [SwitchToDesignView(true)]
        public string RowSelectionChanged
        {
            get { return GetProperty(RowSelectionChangedID); }
            set { SetProperty(RowSelectionChangedID, value); }
        }

        /// <summary>
        /// Gets or sets the ColumnSelectionChanging client event name.
        /// </summary>
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ColumnSelectionChangingEventArgs")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_ColumnSelectionChanging")]
        [SwitchToDesignView(true)]
        public string ColumnSelectionChanging
        {
            get { return GetProperty(ColumnSelectionChangingID); }
            set { SetProperty(ColumnSelectionChangingID, value); }
        }

        /// <summary>
        /// Gets or sets the ColumnSelectionChanged client event name.
        /// </summary>
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ColumnSelectionChangedEventArgs")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_ColumnSelectionChanged")]
        [SwitchToDesignView(true)]
        public string ColumnSelectionChanged
        {
            get { return GetProperty(ColumnSelectionChangedID); }
            set { SetProperty(ColumnSelectionChangedID, value); }
        }

        /// <summary>
        /// Determines whether or not a posback should be performed on an event based on the index of the event in _clientEvents.
        /// </summary>
        /// <param name="indexOfClientEventName">Index of the client event name.</param>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            bool postBack;
            switch (indexOfClientEventName)
            {
                case SelectionClientEvents.CellSelectionChangedID:
                    postBack = _selection.AutoPostBackFlags.CellSelectionChanged;
                    break;
                case SelectionClientEvents.RowSelectionChangedID:
                    postBack = _selection.AutoPostBackFlags.RowSelectionChanged;
                    break;
                case SelectionClientEvents.ColumnSelectionChangedID:
                    postBack = _selection.AutoPostBackFlags.ColumnSelectionChanged;
                    break;
                default:
                    return base.PostBackAction(indexOfClientEventName);
            }
            if (!postBack)
                return AutoPostBackFlag.Off;
            return _selection.Grid.EnableAjax ? AutoPostBackFlag.Async : AutoPostBackFlag.On;
        }
    }
}
