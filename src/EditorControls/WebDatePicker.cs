using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// A date editor with a drop-down button that opens a <see cref="WebMonthCalendar"/>. The
    /// calendar is another control on the page, named by <see cref="DropDownCalendarID"/>; the
    /// editor parses and shows dates as <see cref="WebDateTimeEditor"/> does.
    /// </summary>
    [UltraLicense("WebDatePicker")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [ValidationProperty("Text")]
    [ToolboxBitmap(typeof(WebDatePicker), "WebDatePicker.png")]
    [ToolboxData("<{0}:WebDatePicker runat=\"server\"></{0}:WebDatePicker>")]
    public class WebDatePicker : WebDateTimeEditor
    {
        #region - Constructor
        public WebDatePicker()
        {
            this._editType = WebTextEditor.DatePickerEdit;

            // The custom button is the drop-down button of the calendar, so it is shown by
            // default. Both are set before tracking starts, so the default is not saved.
            TextEditorButtons buttons = this.Buttons;
            buttons.DefaultCustomButtonDisplay = ButtonDisplay.OnRight;
            buttons.CustomButtonDisplay = ButtonDisplay.OnRight;
        }
        #endregion

        #region - DropDownCalendarID Property
        /// <summary>
        /// Gets or sets the ID of the <see cref="WebMonthCalendar"/> that drops down below the
        /// editor. The calendar is looked up in the naming container of the editor, then in the page.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DatePicker_DropDownCalendarID")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [IDReferenceProperty(typeof(WebMonthCalendar))]
        [TypeConverter(typeof(ControlIDConverter))]
        public string DropDownCalendarID
        {
            get { return RunBot.GetValue(DropDownCalendarIDID, string.Empty); }
            set { RunBot.SetValue(DropDownCalendarIDID, value == null ? string.Empty : value); }
        }
        #endregion

        #region - AlwaysInEditMode Property
        /// <summary>
        /// Gets or sets whether the editor keeps its edit-mode text while the calendar is open.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DatePicker_AlwaysInEditMode")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool AlwaysInEditMode
        {
            get { return RunBot.GetValue(AlwaysInEditModeID, true); }
            set { RunBot.SetValue(AlwaysInEditModeID, value); }
        }
        #endregion

        #region - OpenCalendarOnFocus Property
        /// <summary>
        /// Gets or sets whether the calendar opens when the editor gets focus.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DatePicker_OpenCalendarOnFocus")]
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        public bool OpenCalendarOnFocus
        {
            get { return RunBot.GetValue(OpenCalendarOnFocusID, false); }
            set { RunBot.SetValue(OpenCalendarOnFocusID, value); }
        }
        #endregion

        #region - EditMode Property
        /// <summary>
        /// Gets or sets whether the date can be typed or only picked from the calendar.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DatePicker_EditMode")]
        [DefaultValue(DatePickerEditMode.KeyboardAndCalendar)]
        [NotifyParentProperty(true)]
        public DatePickerEditMode EditMode
        {
            get { return (DatePickerEditMode)RunBot.GetValue(EditModeID, (int)DatePickerEditMode.KeyboardAndCalendar); }
            set { RunBot.SetValue(EditModeID, (int)value); }
        }
        #endregion

        #region - ClientEvents
        /// <summary>
        /// The client events of a date picker add the calendar events; ClientEvents returns this
        /// object, typed as its base class, and markup names the calendar events through the base
        /// class's IAttributeAccessor.
        /// </summary>
        protected override ClientEventsBase CreateClientEvents()
        {
            return new DatePickerClientEvents(this, this.IsTrackingViewState);
        }
        #endregion

        #region - GetCalendarID function
        /// <summary>
        /// Returns the client ID of the drop-down calendar, or the ID as set when no such control
        /// is found, or an empty string when no calendar is named.
        /// </summary>
        protected internal override string GetCalendarID()
        {
            string id = this.DropDownCalendarID;
            if (id.Length == 0)
                return string.Empty;

            Control calendar = this.NamingContainer == null ? null : this.NamingContainer.FindControl(id);
            if (calendar == null && this.Page != null)
                calendar = this.Page.FindControl(id);

            return calendar == null ? id : calendar.ClientID;
        }
        #endregion
    }
}
