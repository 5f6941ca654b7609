using System;
using System.Web.UI;
using System.ComponentModel;
using System.Globalization;
using System.Media;

using System.Drawing;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{

	/// <summary>
	/// WebMonthCalendar is v3 replacement for v2 Calendar
	/// </summary>
	[ToolboxBitmap(typeof(WebMonthCalendar), "WebMonthCalendar.png"), DefaultEvent("SelectedDateChanged")]
	[ToolboxData("<{0}:WebMonthCalendar runat=\"server\" ></{0}:WebMonthCalendar>")]
	[UltraLicense("WebMonthCalendar")]
    [LicenseProvider(typeof(Infragistics.Web.UI.Framework.UltraLicenseProvider))] 
	[System.ComponentModel.Designer("Infragistics.Web.UI.Design.MonthCalendarDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[ControlValueProperty("SelectedDate")]
	public class WebMonthCalendar : ControlMain
	{
		// default values
		private const CalendarTitleFormat TitleFormatDef = CalendarTitleFormat.MonthYear;
		/// <summary>
		/// Composite format string. {0:d} applies the short date pattern to the date passed as
		/// argument 0.
		/// </summary>
		private const string FooterContentDef = "Today: {0:d}";
		/// <summary>
		/// These three defaults must stay inside the ranges the setters clamp to (rows 1 to 30,
		/// year columns 1 to 8, month columns 1 to 4) and match the DefaultValue attributes.
		/// </summary>
		private const int DropDownYearRowsDef = 7;
		private const int DropDownYearColumnsDef = 3;
		private const int DropDownMonthColumnsDef = 2;
		private const int CellSpacingDef = 0;

		// ViewState keys
		private const string ReadOnlyID = "A",
							 CellSpacingID = "B",
							 DayNameFormatID = "C",
							 NextPrevFormatID = "D",
							 AllowNullID = "E",
							 DropDownYearRowsID = "F",
							 DropDownYearColumnsID = "F1",
							 DropDownMonthColumnsID = "F2",
							 EnableMonthDropDownID  = "G",
							 EnableYearDropDownID  = "H",
			EnableYearGroupDropDownID  = "HH",
							 ShowFooterID  = "K",
							 ShowNextPrevMonthID  = "L",
							 ShowHeaderID  = "M",							 
							 HideOtherMonthDaysID  = "N",		
							 ChangeMonthToDateClickedID  = "O",		
							 CultureID  = "P",
							 VisibleMonthID  = "Q",
							 TitleFormatID = "R",							 
							 FooterContentID = "S",								
							 FirstDayOfWeekID = "T",
							 SelectedDateID = "U", 
							
							 VisibleDayNamesID = "V",
							 MaxDateID = "W",
							 MinDateID = "X",
							 EnableWeekNumbersID = "Y",
							 WeekRuleID = "Z",
			FocusableID = "Z1",
			WeekNumberLabelID = "Z3",
			SelectionTypeID = "Z4",
			SelectedDatesID = "Z5",
			CausesValidationID = "Z6",
			ValidationGroupID = "Z7";
		/// <summary>
		/// Internal so other types can reach the custom days string in RunBot. It shares the key
		/// space of the list above, so it must stay different from those keys. Changing any key's
		/// value makes state saved under the old key unreadable on the next postback.
		/// </summary>
		internal const string CustomDaysID = "Z2";


		#region Private Variables

		// cached values
		private CalendarAutoPostBackFlags _autoPostBackFlags;
		private CalendarCssClasses _cssClasses;
		private CalendarCustomDays _customDays;
		private CalendarSelectedDates _selectedDates;
		private CalendarHotKeys _hotKeys;
		private SlideFadeAnimation _listAnimation;
		
		private CalendarWeekendDays _weekendDays;
		private CultureInfo _culture;
		private CultureInfo _culture0;

		// SelectedDate and VisibleMonth properties, their values are stored in Control State and not in ViewState
		private object _selectedDate;
		/// <summary>
		/// Null until set or restored from control state. GetVisibleMonth treats null and MinValue
		/// alike as no month.
		/// </summary>
		private object _visibleMonth;

		// next/prev buttons
		private TextImageButton _next;
		private TextImageButton _prev;

		// renderer need this
		// will be true if control should receive this
		internal bool setFocus;
		
		#endregion //Private Variables

		#region Properties

		#region Public

		#region Date Properties

		[DefaultValue(typeof(DateTime), "") ]
		[LocalizedDescription("LD_WebMonthCalendar_P_SelectedDate")]
		[LocalizedCategory("LC_Data")]
		[Bindable(true)]
		[NotifyParentProperty(true)]
		public DateTime SelectedDate
		{
			// A first selected date of MinValue means nothing is selected. When AllowNull is false
			// and IsDefault is false, an empty selection reads as today's date. Before tracking
			// starts, or in design mode, it reads as MinValue, so markup parsing and the designer
			// never see today's date substituted.
			get
			{
				DateTime date = SelectedDates.GetSelectedDate;
				if (!date.Equals(DateTime.MinValue))
				{
					return date;
				}

				if (!AllowNull && !IsDefault)
				{
					return DateTime.Today;
				}

				return DateTime.MinValue;
			}
			set
			{				
				CalendarSelectedDates dates = this.SelectedDates;
				// Setting SelectedDate always replaces the whole selection. Any earlier multiple
				// selection is cleared before the single value is added.
				dates.RangeMin = dates.RangeMax = DateTime.MinValue;
				dates.Clear();
				// MinValue and any date in year 1 both mean "no date". Assigning either leaves the
				// selection empty, and the getter then falls back according to AllowNull.
				if (!DateTime.MinValue.Equals(value) && value.Year > 1)
				{
					dates.Add(value);					
				}

			}
		}

		internal object SelectedDateFromControlState
		{
			get { return _selectedDate; }
		}

		[LocalizedDescription("LD_WebMonthCalendar_P_VisibleMonth")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(typeof(DateTime), "")]
		[NotifyParentProperty(true)]
		public DateTime VisibleMonth
		{
			get
			{
				return this.GetVisibleMonth(true);
			}
			set
			{
				_visibleMonth = value;
			}
		}
		/// <summary>
		/// Resolves the month to show. With property true, used by the public getter, IsDefault
		/// returns only the stored value or MinValue, with no fallbacks. Otherwise an unset month
		/// falls back to SelectedDate, then to today's date. With property false the result is also
		/// clamped to MinDate and MaxDate. For example, with MinDate 2000-1-1 and a stored month of
		/// 1999-6-1 it returns 2000-1-1. A clamped result is the limit date itself, not the first
		/// of its month.
		/// </summary>
		internal DateTime GetVisibleMonth(bool property)
		{
			object month = this._visibleMonth;
			DateTime result = DateTime.MinValue;
			// At this point result is still MinValue, so a stored MinValue counts as unset, just
			// like null or a non-DateTime value.
			if (month is DateTime && !result.Equals(month))
			{
				result = (DateTime)month;
			}
			if (property && this.IsDefault)
			{
				return result;
			}
			// The assignment inside the condition runs only when no month is stored. result then
			// takes SelectedDate, and only if that is also MinValue does it become today's date.
			if (DateTime.MinValue.Equals(result) && DateTime.MinValue.Equals(result = this.SelectedDate))
			{
				result = DateTime.Today;
			}
			if (property)
			{
				return result;
			}
			object limit = this.MinDate;
			// A limit stored as MinValue turns that bound off. The MinDate and MaxDate getters
			// otherwise never return MinValue, because they fall back to 1500-1-1 and 2500-12-31.
			if (!DateTime.MinValue.Equals(limit) && (DateTime)limit > result)
			{
				return (DateTime)limit;
			}
			limit = this.MaxDate;
			if (!DateTime.MinValue.Equals(limit) && (DateTime)limit < result)
			{
				return (DateTime)limit;
			}
			return result;
		}

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebMonthCalendar_P_MinDate")]
		[DefaultValue(typeof(DateTime), "1500-1-1")]
		[NotifyParentProperty(true)]
		public DateTime MinDate
		{
			get
			{
				object date = ViewState[MinDateID];
				if (!(date is DateTime))
				{
					return new DateTime(1500, 1, 1);
				}
				return (DateTime)date;					
			}
			set
			{
				ViewState[MinDateID] = value;
			}
		}

		[LocalizedDescription("LD_WebMonthCalendar_P_MaxDate")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(typeof(DateTime), "2500-12-31")]
		[NotifyParentProperty(true)]
		public DateTime MaxDate
		{
			get
			{
				object date = ViewState[MaxDateID];
				if (!(date is DateTime))
				{
					return new DateTime(2500, 12, 31);
				}
				return (DateTime)date;					
			}
			set
			{
				ViewState[MaxDateID] = value;
			}
		}
		#endregion

        #region Appearance Properties
        
        /// <summary>
        /// Stylesetting: Gets or sets the padding space around the date inside an element.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_CellSpacing")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(CellSpacingDef)]
        [NotifyParentProperty(true)]
        public int CellSpacing
        {
            get
            {
                object cs = ViewState[CellSpacingID];
                if (!(cs is int))
                    return CellSpacingDef;
                return (int)cs;
            }
            set
            {
                ViewState[CellSpacingID] = value;
            }
        }

        /// <summary>
        /// Stylesetting: Gets or sets the number (between 1 and 30) of content rows to be visible in a year selection dropdown.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_DropDownYearRows")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DropDownYearRowsDef)]
        [NotifyParentProperty(true)]
        public int DropDownYearRows
        {
            get
            {
                object cs = ViewState[DropDownYearRowsID];
                if (!(cs is int))
                    return DropDownYearRowsDef;
                return (int)cs;
            }
            set
            {
                // Out-of-range values are clamped, not rejected. For example, 0 becomes 1 and 45
                // becomes 30.
                if (value < 1)
                    value = 1;
                if (value > 30)
                    value = 30;
                ViewState[DropDownYearRowsID] = value;
            }
        }

        /// <summary>
        /// Stylesetting: Gets or sets the number (between 1 and 8) of content columns in a year selection dropdown. Default value is 3.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_DropDownYearColumns")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DropDownYearColumnsDef)]
        [NotifyParentProperty(true)]
        public int DropDownYearColumns
        {
            get
            {
                object cs = ViewState[DropDownYearColumnsID];
                if (!(cs is int))
                    return DropDownYearColumnsDef;
                return (int)cs;
            }
            set
            {
                // Clamped to 1 to 8. For example, 12 becomes 8.
                if (value < 1)
                    value = 1;
                if (value > 8)
                    value = 8;

                ViewState[DropDownYearColumnsID] = value;
            }
        }

        /// <summary>
        /// Stylesetting: Gets or sets the number (between 1 and 4) of content columns in a month selection dropdown. Default value is 2.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_DropDownMonthColumns")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DropDownMonthColumnsDef)]
        [NotifyParentProperty(true)]
        public int DropDownMonthColumns
        {
            get
            {
                object cs = ViewState[DropDownMonthColumnsID];
                if (!(cs is int))
                    return DropDownMonthColumnsDef;
                return (int)cs;
            }
            set
            {
                // Clamped to 1 to 4. For example, -2 becomes 1.
                if (value < 1)
                    value = 1;
                if (value > 4)
                    value = 4;
                ViewState[DropDownMonthColumnsID] = value;
            }
        }

        /// <summary>
        /// Gets or sets the format of the footer label
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_FooterContent")]
        [LocalizedCategory("LC_Appearance")]
        [NotifyParentProperty(true)]
        public string FooterContent
        {
            get
            {
                object content = ViewState[FooterContentID];
                if (content is string)
                    return (string)content;

                // Falls back to FooterContentDef when the lookup gives null or an empty string.
                // That constant formats its argument with the culture's short date pattern.
                string s = SR.GetString("LD_WebMonthCalendar_P_FooterContent_Default");
                if (s == null || s.Length == 0)
                    s = FooterContentDef;
                return s;
            }
            // A value equal to the stored text, or to the default when nothing is stored, is not
            // written. Once a custom text is stored, assigning the default text stores it
            // explicitly rather than removing the key. ResetFooterContent is what removes it.
            set
            {
                // don't save default value in the ViewState (making sure current language resources match string held in FooterContentDef)
                object obj = ViewState[FooterContentID];
                string s = null;
                if (obj is string)
                    s = (string)obj;
                if( s == null )
                    s = SR.GetString("LD_WebMonthCalendar_P_FooterContent_Default");
                if (s == null || s.Length == 0)
                    s = FooterContentDef;

                if (s.Equals(value))
                    return;
                ViewState[FooterContentID] = value;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeFooterContent()
        {
            return ViewState[FooterContentID] != null;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetFooterContent()
        {
            if (ViewState[FooterContentID] != null)
            {
                ViewState.Remove(FooterContentID);
                WebTextEditor.UpdateDesigner(this, "FooterContent");
            }
        }

        /// <summary>
        /// Gets or sets the text to be displayed in the html table header for the column containing the WeekNumbers. Note if this is null or blank <see cref="EnableWeekNumbers"/> will be rendered in the header.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_WebMonthCalendar_P_WeekNumberLabel")]
        [LocalizedCategory("LC_Appearance")]
        [NotifyParentProperty(true)]
        public string WeekNumberLabel
        {
            get
            {
                object label = ViewState[WeekNumberLabelID];
                if (!(label is string))
                    return String.Empty;
                return (string)label;
            }
            set
            {
                ViewState[WeekNumberLabelID] = value;
            }
        }

        /// <summary>
        /// Identifies a logical group of child controls and all validators(within the same group) are triggered when this control causes a postback and CausesValidation property is set to true. 
        /// </summary>
        [LocalizedDescription("LD_TextEditor_ValidationGroup")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue("")]
        [NotifyParentProperty(true)]
        public string ValidationGroup
        {
            // Stored through RunBot, not ViewState, so it never appears among the ViewState keys.
            get { return this.RunBot.GetValue(ValidationGroupID, string.Empty);}
            set
            {
                // null is accepted and passed on unchanged. Any name containing a comma, a double
                // quote or a single quote throws ArgumentException.
                if (value != null)
                {
                    if (value.IndexOf(',') >= 0
                        || value.IndexOf('"') >= 0
                        || value.IndexOf('\'') >= 0)
                    {
                        string msg = SR.GetString("LS_TextEditor_ValidationGroupException");
                        throw new ArgumentException(msg);
                    }
                }
                this.RunBot.SetValue(ValidationGroupID, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the next/previous month buttons should be displayed in the calendar header.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_ShowNextPrevMonth")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool ShowNextPrevMonth
        {
            get
            {
                object snpm = ViewState[ShowNextPrevMonthID];
                if (!(snpm is bool))
                    return true;
                return (bool)snpm;
            }
            set
            {
                ViewState[ShowNextPrevMonthID] = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the calendar header should be displayed.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_ShowHeader")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool ShowHeader
        {
            get
            {
                object showHeader = ViewState[ShowHeaderID];
                if (!(showHeader is bool))
                    return true;
                return (bool)showHeader;
            }
            set
            {
                ViewState[ShowHeaderID] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the header will include a dropdown to change visible month.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_EnableMonthDropDown")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool EnableMonthDropDown
        {
            get
            {
                object enableMonthList = ViewState[EnableMonthDropDownID];
                if (!(enableMonthList is bool))
                    return true;
                return (bool)enableMonthList;
            }
            set
            {
                ViewState[EnableMonthDropDownID] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the header will include a dropdown to select year group.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_EnableYearGroupDropDown")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool EnableYearGroupDropDown
        {
            get
            {
                object enableYearGroupList = ViewState[EnableYearGroupDropDownID];
                if (!(enableYearGroupList is bool))
                    return true;
                return (bool)enableYearGroupList;
            }
            set
            {
                ViewState[EnableYearGroupDropDownID] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the header will include a dropdown to change visible year.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_EnableYearDropDown")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool EnableYearDropDown
        {
            get
            {
                object enableYearList = ViewState[EnableYearDropDownID];
                if (!(enableYearList is bool))
                    return true;
                return (bool)enableYearList;
            }
            set
            {
                ViewState[EnableYearDropDownID] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the calendar should display footer information.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_ShowFooter")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool ShowFooter
        {
            get
            {
                object sf = ViewState[ShowFooterID];
                if (!(sf is bool))
                    return true;
                return (bool)sf;
            }
            set
            {
                ViewState[ShowFooterID] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether the control value is editable
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_ReadOnly")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue( false ) ]
		[NotifyParentProperty(true)]
        public bool ReadOnly
        {
            get { return base.RunBot.GetValue(ReadOnlyID, (bool)false);}
            set { base.RunBot.SetValue(ReadOnlyID, value);}
		}
        /// <summary>
        /// Gets or sets whether SelectedDate property can be null/empty.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_AllowNull")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
		[NotifyParentProperty(true)]
        public bool AllowNull
        {
            get
            {
                object result = ViewState[AllowNullID];
                if (!(result is bool))
                    return true;
                return (bool)result;
            }
            set
            {
                ViewState[AllowNullID] = value;
            }
        }
        /// <summary>
        /// Gets or sets whether AutoPostBackFlags.DayDateChanged PostBackFlag is also set when event 'DateClicked' occurs. 
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_ChangeMonthToDateClicked")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
		[NotifyParentProperty(true)]
        public bool ChangeMonthToDateClicked
        {
            get
            {
                object result = ViewState[ChangeMonthToDateClickedID];
                if (!(result is bool))
                    return true;
                return (bool)result;
            }
            set
            {
                ViewState[ChangeMonthToDateClickedID] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether dates beyond TodayValue month and VisibleMonth month are shown. 
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_HideOtherMonthDays")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(false)]
		[NotifyParentProperty(true)]
        public bool HideOtherMonthDays
        {
            get
            {
                object result = ViewState[HideOtherMonthDaysID];
                if (!(result is bool))
                    return false;
                return (bool)result;
            }
            set
            {
                ViewState[HideOtherMonthDaysID] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the <see cref="WebMonthCalendar"/> displays the number of weeks in separate column.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_EnableWeekNumbers")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(false)]
		[NotifyParentProperty(true)]
        public bool EnableWeekNumbers
        {
            get
            {
                object result = ViewState[EnableWeekNumbersID];
                if (!(result is bool))
                {
                    return false;
                }
                return (bool)result;
            }
            set
            {
                ViewState[EnableWeekNumbersID] = value;
            }
        }

        /// <summary>
        /// Determines single or multiple dates can be selected.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_SelectionType")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(CalendarSelectionType.Single)]
        [NotifyParentProperty(true)]
        public CalendarSelectionType SelectionType
        {
            get
            {
                Object selectionType = ViewState[SelectionTypeID];
                if(!(selectionType is CalendarSelectionType))
                {
                    return CalendarSelectionType.Single;
                }

                return (CalendarSelectionType)selectionType;
            }
            set
            {
                ViewState[SelectionTypeID] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether calendar receives focus with keyboard events
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_Focusable")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool Focusable
        {
            get
            {
                Object focusable = ViewState[FocusableID];
                if(!(focusable is bool))
                    return true;
                else
                    return (bool)focusable;
            }
            set
            {
                ViewState[FocusableID] = value;            
            }
        }
        /// <summary>
        /// Gets or sets whether validation is performed when editor causes postback
        /// </summary>
        [LocalizedDescription("LD_TextEditor_CausesValidation")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
        [NotifyParentProperty(true)]
        public bool CausesValidation
        {
            get { return this.RunBot.GetValue(CausesValidationID, false);}
            set { this.RunBot.SetValue(CausesValidationID, value);}
        }

        #endregion

        #region Behavior Properties

        /// <summary>
        /// Gets or sets whether how day names are displayed. When: 'None' - empty string is rendered in the header. 'Short' - example: Mon. 'Medium' - example: Monday. 'FirstTwoLetters' - example: Mo.  'FirstLetter' - example: M.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_DayNameFormat")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(DayNameFormat.Short)]
		[NotifyParentProperty(true)]
        public DayNameFormat DayNameFormat
        {
            get
            {
                object dnf = ViewState[DayNameFormatID];
                if (!(dnf is DayNameFormat))
                {
                    return DayNameFormat.Short;
                }
                return (DayNameFormat)dnf;
            }
            set
            {
                ViewState[DayNameFormatID] = value;
            }
        }


        /// <summary>
        /// Gets or sets which day names are visible.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_VisibleDayNames")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(VisibleDays.AllDays)]
		[NotifyParentProperty(true)]
        public VisibleDays VisibleDayNames
        {
            get
            {
                object vf = ViewState[VisibleDayNamesID];
                if (!(vf is VisibleDays))
                    return VisibleDays.AllDays;
                return (VisibleDays)vf;
            }
            set
            {
                ViewState[VisibleDayNamesID] = value;
            }
        }

        /// <summary>
        /// Gets or sets the start of the week whether default, Monday, Tuesday, etc.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_FirstDayOfWeek")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(FirstDayOfWeek.Default)]
		[NotifyParentProperty(true)]
        public FirstDayOfWeek FirstDayOfWeek
        {
            get
            {
                object fd = ViewState[FirstDayOfWeekID];
                if (!(fd is FirstDayOfWeek))
                {
                    return FirstDayOfWeek.Default;
                }
                return (FirstDayOfWeek)fd;
            }
            set
            {
                ViewState[FirstDayOfWeekID] = value;
            }
        }

        /// <summary>
        /// Gets or sets the format of the next/previous month buttons.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_NextPrevFormat")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(NextPrevFormat.CustomText)]
		[NotifyParentProperty(true)]
        public NextPrevFormat NextPrevFormat
        {
            get
            {
                object npf = ViewState[NextPrevFormatID];
                if (!(npf is NextPrevFormat))
                {
                    return NextPrevFormat.CustomText;
                }
                return (NextPrevFormat)npf;
            }
            set
            {
                ViewState[NextPrevFormatID] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets format of the title.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_TitleFormat")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(TitleFormatDef)]
		[NotifyParentProperty(true)]
        public CalendarTitleFormat TitleFormat
        {
            get
            {
                object tf = ViewState[TitleFormatID];
                if (!(tf is CalendarTitleFormat))
                    return TitleFormatDef;
                return (CalendarTitleFormat)tf;
            }
            set
            {
                ViewState[TitleFormatID] = value;
            }
        }

        /// <summary>
        /// Gets or sets the CalendarWeekRule value that indicates how the first week of the year is calculated.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_WeekRule")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(CalendarWeekRule.FirstDay)]
        [NotifyParentProperty(true)]
        public CalendarWeekRule WeekRule
        {
            get
            {
                Object weekRule = ViewState[WeekRuleID];
                if(!(weekRule is CalendarWeekRule))
                    return CalendarWeekRule.FirstDay;
                return(CalendarWeekRule)weekRule;
            }
            set
            {
                ViewState[WeekRuleID] = value;
            }
        }
        #endregion

        #region Exposed UI Properties

        [Editor("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Editor("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public override Color BorderColor
        {
            get
            {
                return base.BorderColor;
            }
            set
            {
                base.BorderColor = value;
            }
        }


        /// <summary>
        /// Gets or sets the width of the border.
        /// </summary>
        [NotifyParentProperty(true)]
        public override Unit BorderWidth
        {
            get
            {
                return base.BorderWidth;
            }
            set
            {
                base.BorderWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the border styling.
        /// </summary>
        [NotifyParentProperty(true)]
        public override BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets a class value to provide external styling.
        /// </summary>
        [NotifyParentProperty(true)]
        public override string CssClass
        {
            get
            {
                return base.CssClass;
            }
            set
            {
                base.CssClass = value;
            }
        }

        /// <summary>
        /// Replaces CssClass members Text Box,Button,... It allows setting css classes for each element by name or without name.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_CssClasses")]
        [LocalizedCategory("LC_Appearance")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public CalendarCssClasses CssClasses
        {
            get
            {
                if (_cssClasses == null)
                    _cssClasses = new CalendarCssClasses(this.RunBot);				
                return _cssClasses;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCssClasses()
        {
            return (_cssClasses != null && !_cssClasses.IsEmpty);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCssClasses()
        {
            if (ShouldSerializeCssClasses())
            {
                CssClasses.Reset();
            }
        }

        /// <summary>
        /// Gets configurable information about key board navigation.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_HotKeys")]
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public CalendarHotKeys HotKeys
        {
            get
            {
                if (_hotKeys == null)
                {
                    _hotKeys = new CalendarHotKeys(this.RunBot);
                }
                return _hotKeys;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeHotKeys()
        {
            return (_hotKeys != null && !_hotKeys.IsEmpty);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetHotKeys()
        {
            if (ShouldSerializeHotKeys())
            {
                HotKeys.Reset();
            }
        }

        /// <summary>
        /// Gets animation settings for list that contains possible selections for month and year.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_ListAnimation")]
		[LocalizedCategory("LC_Behavior")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public SlideFadeAnimation ListAnimation
        {
            get
            {
                if (_listAnimation == null)
                {
                    _listAnimation = new SlideFadeAnimation(this.RunBot, "ListAnimation");
                }
                return _listAnimation;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeListAnimation()
        {
            return (_listAnimation != null && !_listAnimation.IsEmpty);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetListAnimation()
        {
            if (ShouldSerializeListAnimation())
            {
                ListAnimation.Reset();
            }
        }

        /// <summary>
        /// Gets a ClientEventsBase object that provide access for all client events
        /// </summary>
        [LocalizedDescription("LD_P_ClientEvents")]
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public virtual CalendarClientEvents ClientEvents
        {
            // The cast depends on CreateClientEvents below. An override there must still return a
            // CalendarClientEvents or this getter throws InvalidCastException.
            get { return (CalendarClientEvents)this.GetClientEventsObject(); }
        }
        protected override ClientEventsBase CreateClientEvents()
        {
            return new CalendarClientEvents(this, this.IsTrackingViewState);
        }
        #endregion

        #region Images / Styling Properties

        /// <summary>
        /// Gets the next month button characteristics and display
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_NextMonthButton")]
        [LocalizedCategory("LC_Appearance")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public TextImageButton NextMonthButton
        {
            get
            {
                // The button is created with the current tracking state, so one first touched
                // after TrackViewState still records later changes.
                if (_next == null)
                    _next = new TextImageButton(this.IsTrackingViewState);
                return _next;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeNextMonthButton()
        {
            return (_next != null && !_next.IsEmpty);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetNextMonthButton()
        {
            if (ShouldSerializeNextMonthButton())
            {
                NextMonthButton.Reset();
            }
        }

        /// <summary>
        /// Gets the previous month button characteristics and display
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_PreviousMonthButton")]
        [LocalizedCategory("LC_Appearance")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public TextImageButton PreviousMonthButton
        {
            get
            {
                if (_prev == null)
                    _prev = new TextImageButton(this.IsTrackingViewState);
                return _prev;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializePreviousMonthButton()
        {
            return (_prev != null && !_prev.IsEmpty);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetPreviousMonthButton()
        {
            if (ShouldSerializePreviousMonthButton())
            {
              PreviousMonthButton.Reset();
            }
        }

        /// <summary>
        /// Gets automatic postback flags used when a feature is used that would result in a postback.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_AutoPostBackFlags")]
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public CalendarAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                if (_autoPostBackFlags == null)
                    _autoPostBackFlags = new CalendarAutoPostBackFlags(this.IsTrackingViewState);
                return _autoPostBackFlags;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags()
        {
            return (_autoPostBackFlags != null && !_autoPostBackFlags.IsEmpty);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAutoPostBackFlags()
        {
            if (ShouldSerializeAutoPostBackFlags())
            {
                AutoPostBackFlags.Reset();
            }
        }

        /// <summary>
        /// Gets collection of CustomDays. Each CustomDay can be controlled for appearance and selection.
        /// </summary>
        [LocalizedDescription("LD_WebMonthCalendar_P_CustomDays")]
        [LocalizedCategory("LC_Appearance")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public CalendarCustomDays CustomDays
        {
            get
            {
                if (_customDays == null)
                    _customDays = new CalendarCustomDays(this.RunBot);
                return _customDays;
            }

        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCustomDays()
        {
            // Custom days count as changed only when at least one exists. There is no IsEmpty
            // check as for the other inner properties.
            return (_customDays != null && _customDays.Count > 0);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCustomDays()
        {
            if (ShouldSerializeCustomDays())
            {
                CustomDays.Clear();
            }
        }

        /// <summary>
        /// Gets collection of SelectedDate.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotifyParentProperty(true)]
        public CalendarSelectedDates SelectedDates
        {
            get
            {
                if (_selectedDates == null)
                    _selectedDates = new CalendarSelectedDates();
                return _selectedDates;
            }
            
        }
        protected bool ShouldSerializeSelectedDates()
        {
            return (_selectedDates != null && _selectedDates.Count > 0);
        }

        /// <summary>
        /// Gets configuration of which days of the week are considered weekend days. By default, Saturday and Sunday are weekend days.
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WebMonthCalendar_P_WeekendDays")]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public CalendarWeekendDays WeekendDays
        {
            get
            {
                if (_weekendDays == null)
                {
                    _weekendDays = new CalendarWeekendDays(this.RunBot);
                }
                return _weekendDays;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeWeekendDays()
        {
            return (_weekendDays != null && !_weekendDays.IsEmpty);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetWeekendDays()
        {
            if (ShouldSerializeWeekendDays())
            {
                WeekendDays.Reset();
            }
        }        


		
        /// <summary>
        /// Specifies the culture for the tags generated by the control
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WebMonthCalendar_P_Culture")]
        [Editor(typeof(UITypeEditor), typeof(System.ComponentModel.CultureInfoConverter))]
        public CultureInfo Culture
        {
            // The culture is parsed lazily from the name stored in view state. A name of length 0
            // or 1 means no culture. An unknown name is swallowed and _culture stays null, so
            // every later read tries to parse it again and Culture0 falls back to the thread
            // culture.
            get
            {
                if (_culture == null)
                {
                    object value = ViewState[CultureID];
                    if (value is String && ((string)value).Length > 1)
                    {
                        try
                        {
                            _culture = new CultureInfo((string)value);
                        }
                        catch (ArgumentException)
                        {
                            // ignoring
                        }
                    }
                }
                return _culture;
            }
            // Neutral cultures are rejected with ArgumentException. In design mode, null and the
            // invariant culture both remove the key. At run time, null is stored as an empty
            // string, which the getter and ShouldSerializeCulture read as no culture. Clearing
            // _culture0 makes Culture0 recompute on its next read.
            set
            {
                if (value != null)
                {
                    if (value.IsNeutralCulture)
                    {
						throw new ArgumentException(SR.GetString("LS_WebTextEditor_NoNeutralCultureInfo"));
					}
                    
                    if(DesignMode && value.EnglishName.StartsWith("Invariant"))
                        value = null;
                }

                _culture = value;
                if (DesignMode && value == null)
                {
                    ViewState.Remove(CultureID);
                }
                else
                {
                    ViewState[CultureID] = (value == null) ? String.Empty : value.Name;
                }
                // Resetting the derived cache here is required. Without it, Culture0 would keep
                // returning the culture from before the change.
                _culture0 = null;
            }
        }
        /// <summary>
        /// Culture if set, else the current thread culture at first read. The result is cached
        /// until Culture is assigned again, so later changes to the thread culture are not picked
        /// up.
        /// </summary>
        internal CultureInfo Culture0
        {
            get
            {
                if (_culture0 != null)
                {
                    return _culture0;
                }
                CultureInfo culture = this.Culture;
                if (culture == null) 
                {
                    culture = (System.Threading.Thread.CurrentThread == null) ? CultureInfo.CurrentCulture : System.Threading.Thread.CurrentThread.CurrentCulture; 
                }
                _culture0 = culture;
                return _culture0;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCulture()
        {
            object value = ViewState[CultureID];
            // Uses the same length rule as the Culture getter, so a stored empty string is not
            // serialized.
            return (value is String && ((string)value).Length > 1);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCulture()
        {
            this.Culture = null;
        }
        #endregion // Web Properties

        #endregion //Public

        #endregion //Properties

        #region Constructor

		internal bool monthFirst = true;

        public WebMonthCalendar()
            : base()
        {
        }

        #endregion //Constructor

        #region Methods

		#region Public

        /// <summary>
        /// Causes the control to receive focus without scrolling the page to show the control.
		/// </summary>
        /// <remarks>
        /// Calling this method sets a flag to indicate that the control should be made the active control. 
		/// However, the framework doesn't set focus to the control until the next time the page is rendered. 
		/// However, the control's CausesAutoPostBack property must be set true otherwise control does not receive focus. 
		/// </remarks>
        public override void Focus()
        {
            // Only raises the flag. Nothing is focused until the page renders.
            this.setFocus = true;
        }
		#endregion //Public

		#region Internal
        protected override RunBot CreateRunBot()
        {
            return new CalendarRunBot(this);
        }
        protected override RendererBase CreateRenderer()
        {
            return new CalendarRenderer();
        }

        /// <summary>
        /// This methods allows derived controls to specify custom state information to be stored in view state *in addition to* that saved by the parent. 
        /// </summary>
        /// <remarks>
        /// If derived controls override LoadAdditionalViewState, they must also override SaveAdditionalViewState.
        /// </remarks>
        protected override object SaveAdditionalViewState()
        {
            // The slot order (0 next button, 1 previous button, 2 postback flags) must match
            // LoadAdditionalViewState. Objects never created are skipped rather than forced into
            // existence. If every slot is null, nothing extra is stored at all.
            bool hasNonNull = false;
            object[] savedState = new Object[3];

            if (_next != null)
            {
                if ((savedState[0] = ((IStateManager)_next).SaveViewState()) != null)
                    hasNonNull = true;
            }
            if (_prev != null)
            {
                if ((savedState[1] = ((IStateManager)_prev).SaveViewState()) != null)
                    hasNonNull = true;
            }
            if (_autoPostBackFlags != null)
            {
                if ((savedState[2] = ((IStateManager)_autoPostBackFlags).SaveViewState()) != null)
                    hasNonNull = true;
            }
            if (!hasNonNull)
                return null;
            return savedState;
        }

        /// <summary>
        /// This methods allows derived controls to load custom state information to be stored in view state that is additional to that loaded by the parent. 
        /// </summary>
        protected override void LoadAdditionalViewState(object savedState)
        {
            // Null or shorter arrays are ignored. Unlike the save path, the property getters used
            // here create the objects on demand before loading into them.
            object[] views = savedState as object[];
            if (views == null || views.Length < 3)
                return;
            if (views[0] != null)
                ((IStateManager)this.NextMonthButton).LoadViewState(views[0]);
            if (views[1] != null)
                ((IStateManager)this.PreviousMonthButton).LoadViewState(views[1]);
            if (views[2] != null)
                ((IStateManager)this.AutoPostBackFlags).LoadViewState(views[2]);
        }

        /// <summary>
        /// This method will track state for the additional sample associated with custom data.
        /// </summary>
        protected override void TrackViewState()
        {
            // base runs first. Reading the three properties creates any missing object, so all of
            // them record changes made from this point on.
            base.TrackViewState();
            ((IStateManager)this.NextMonthButton).TrackViewState();
            ((IStateManager)this.PreviousMonthButton).TrackViewState();
            ((IStateManager)this.AutoPostBackFlags).TrackViewState();
        }
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
			// After the base restore, the custom days are rebuilt from the string kept in RunBot
			// under CustomDaysID. When nothing was stored, they are rebuilt from an empty string.
			this.CustomDays.SetValue(this.RunBot.GetValue(CustomDaysID, String.Empty));
        }
        #endregion

        #endregion //Methods

		#region Events
		// Server-side event constants
		internal const string ServerEvent_VisibleMonthChanged = "VisibleMonthChanged";
		internal const string ServerEvent_SelectedDateChanged = "SelectedDateChanged";		

        #region Event: VisibleMonthChanged

        /// <summary>
        /// Event that allows you to execute custom code before or after the currently displayed month changes.
        /// </summary>
		[LocalizedDescription("LD_WebMonthCalendar_E_VisibleMonthChanged")]
        public event CalendarVisibleMonthChangedEventHandler VisibleMonthChanged
        {
            add
            {
                Events.AddHandler(ServerEvent_VisibleMonthChanged, value);
            }
            remove
            {
                Events.RemoveHandler(ServerEvent_VisibleMonthChanged, value);
            }
        }

        #endregion

        #region Event: SelectedDateChanged

        /// <summary>
        /// Event that allows you to execute custom code before or after the selected date changes.
        /// </summary>
		[LocalizedDescription("LD_WebMonthCalendar_E_SelectedDateChanged")]
        public event CalendarSelectedDateChangedEventHandler SelectedDateChanged
        {
            add
            {
                Events.AddHandler(ServerEvent_SelectedDateChanged, value);
            }
            remove
            {
                Events.RemoveHandler(ServerEvent_SelectedDateChanged, value);
            }
        }

        #endregion


        #region Raising Server Events

        /// <summary>
        /// Raised when the selected day changes. 
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnSelectedDateChanged(CalendarSelectedDateChangedEventArgs e)
        {
			// The delegate is looked up by its string key. If nothing is registered, or the stored
			// delegate is of another type, the event is not raised.
			CalendarSelectedDateChangedEventHandler surfEvent = Events[ServerEvent_SelectedDateChanged] as CalendarSelectedDateChangedEventHandler;
            if (surfEvent != null)
                surfEvent(this, e);
        }

        /// <summary>
        /// Raised when the VIsibleMonth changes. 
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnVisibleMonthChanged(CalendarVisibleMonthChangedEventArgs e)
        {
			CalendarVisibleMonthChangedEventHandler surfEvent = Events[ServerEvent_VisibleMonthChanged] as CalendarVisibleMonthChangedEventHandler;
            if (surfEvent != null)
                surfEvent(this, e);
        }

        #endregion

		#endregion //Events

		#region Override Methods

		/// <summary>
		/// Registering for control state makes SelectedDate and VisibleMonth round-trip even when
		/// view state is disabled for the control. Registration is skipped without a page and in
		/// design mode.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (this.Page != null && !this.DesignMode)
				this.Page.RegisterRequiresControlState(this);
		}

		/// <summary>
		/// Expects exactly the two-slot array written by SaveControlState: selected date (or the
		/// dates of a multiple selection), then visible month. Any other shape is ignored. A slot
		/// that is null or of another type leaves its field as it was.
		/// </summary>
		protected override void LoadControlState(object savedState)
		{
			object[] co = savedState as object[];
			if (co == null || co.Length != 2)
				return;
			if (co[0] is DateTime)
				this._selectedDate = this.SelectedDate = (DateTime)co[0];
			if (co[0] is string)
			{
				this.SelectedDates.SetValue((string)co[0], false);
				this._selectedDate = this.SelectedDates.GetSelectedDate;
			}
			if (co[1] is DateTime)
				this._visibleMonth = (DateTime)co[1];
		}

		/// <summary>
		/// The selected date is saved while fewer than two dates are selected; a multiple selection
		/// goes into the first slot as its dates ("y,m,d,..."). The visible month is saved through
		/// the public getter. Tracking is on by then, so a concrete month is written (stored value,
		/// else SelectedDate, else today), and the next request restores that month rather than
		/// recomputing it.
		/// </summary>
		protected override object SaveControlState()
		{
			string dates = this.SelectedDates.GetValue();
			object date = dates.Split(',').Length > 3 ? (object)dates : this.SelectedDate;
			return new object[] { date, this.VisibleMonth };
		}

		#endregion //Override Methods

		#region Private/Internal

		/// <summary>
		/// True before TrackViewState has run and always in design mode. Getters use it to avoid
		/// runtime fallbacks such as today's date while markup is being applied.
		/// </summary>
		internal bool IsDefault
		{
			get
			{
				return !IsTrackingViewState || DesignMode;
			}
		}

		/// <summary>
		/// Walks every ancestor up to the root. Any disabled WebControl makes this false. Ancestors
		/// that are not WebControls are skipped.
		/// </summary>
		internal bool EnabledParents
		{
			get
			{
				for (Control control = Parent; control != null; control = control.Parent)
				{
					WebControl parent = control as WebControl;
					if (parent != null && !parent.Enabled)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Compares only year, month and day, so the time of day and Kind are ignored. For example,
		/// 10:00 and 23:59 on the same day are equal.
		/// </summary>
		internal static bool EqualDay(DateTime d1, DateTime d2)
		{
			return d1.Day == d2.Day && EqualMonth(d1, d2);
		}

		internal static bool EqualMonth(DateTime d1, DateTime d2)
		{
			return d1.Month == d2.Month && d1.Year == d2.Year;
		}

		/// <summary>
		/// Orders by year, then month, then day, ignoring time. It returns only -1, 0 or 1.
		/// </summary>
		internal static int CompareDay(DateTime d1, DateTime d2)
		{
			if (d1.Year > d2.Year)
			{
				return 1;
			}
			if (d1.Year < d2.Year)
			{
				return -1;
			}
			if (d1.Month > d2.Month)
			{
				return 1;
			}
			if (d1.Month < d2.Month)
			{
				return -1;
			}
			if (d1.Day > d2.Day)
			{
				return 1;
			}
			if (d1.Day < d2.Day)
			{
				return -1;
			}
			return 0;
		}
		#endregion

    }
}
