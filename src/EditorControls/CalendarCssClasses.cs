/*
 * Exposes twenty-four CSS class names for calendar elements as string properties. None of them
 * store anything themselves: each getter and setter forwards to the RunBot owner under a short key
 * from CS0 to CS23. GetValue returns an empty string when there is no owner. SetValue rejects
 * names containing a comma or either quote character before passing the value on. Reset and
 * IsEmpty walk the keys by number, building "CS" plus the index for 0 up to NumberOfProps - 1, so
 * the key constants must stay contiguous and match that count. ToString reports emptiness through
 * IsEmpty.
 */
using System;
using System.Data;
using System.ComponentModel;

using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// CalendarCssClasses
    /// </summary>
    public class CalendarCssClasses
    {
        #region Private Data

        /// <summary>
        /// Keys under which each class name is stored in the owner. They run CS0 through CS23
        /// without gaps because Reset and IsEmpty rebuild them from an integer index instead of
        /// referring to these constants.
        /// </summary>
        private const string HeaderCssClassID = "CS0";
        private const string FooterCssClassID = "CS1";
        private const string HoverFooterCssClassID = "CS2";
        private const string PressedFooterCssClassID = "CS3";
        private const string DayOfTheWeekCssClassID = "CS4";
        private const string NextPrevButtonCssClassID = "CS5";
        private const string HoverNextPrevButtonCssClassID = "CS6";
        private const string PressedNextPrevButtonCssClassID = "CS7";
        private const string MonthYearCssClassID = "CS8";
        private const string HoverMonthYearCssClassID = "CS9";
        private const string PressedMonthYearCssClassID = "CS10";
        private const string WeekNumberCssClassID = "CS11";
        private const string DayCssClassID = "CS12";
        private const string WeekendDayCssClassID = "CS13";
        private const string OtherMonthDayCssClassID = "CS14";
        private const string TodayDayCssClassID = "CS15";
        private const string HoverDayCssClassID = "CS16";
        private const string SelectedDayCssClassID = "CS17";
        private const string FocusDayCssClassID = "CS18";
        private const string DisabledDayCssClassID = "CS19";
        private const string DropDownListCssClassID = "CS20";
        private const string ListItemCssClassID = "CS21";
        private const string HoverListItemCssClassID = "CS22";
        private const string SelectedListItemCssClassID = "CS23";
        /// <summary>
        /// Number of keys, one past the last index: with CS0 to CS23 it is 24. A new class needs
        /// key CS24 and this value raised to 25; otherwise Reset and IsEmpty will skip it.
        /// </summary>
        private const int NumberOfProps = 24;
        /// <summary>
        /// Backing store for every value. When it is null, reads yield empty strings and writes are
        /// dropped.
        /// </summary>
        private RunBot _owner;

        #endregion //Private Data


        #region Constructor

        /// <summary>
        /// The owner may be null; GetValue, SetValue, Reset and IsEmpty each check for that instead
        /// of dereferencing it.
        /// </summary>
        internal CalendarCssClasses(RunBot owner)
        {
            _owner = owner;
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// As with every property here, the value lives in the owner, so two instances built on the
        /// same owner read and write the same classes.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_HeaderCssClass")]
        [NotifyParentProperty(true)]
        public string HeaderCssClass
        {
            get
            {
                return this.GetValue(HeaderCssClassID);
            }
            set
            {
                this.SetValue(HeaderCssClassID, value);
            }
        }

        /// <summary>
        /// Empty by default. A value such as "footerA footerB" is accepted, while "footerA,footerB"
        /// makes SetValue throw NotSupportedException.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_FooterCssClass")]
        [NotifyParentProperty(true)]
        public string FooterCssClass
        {
            get
            {
                return this.GetValue(FooterCssClassID);
            }
            set
            {
                this.SetValue(FooterCssClassID, value);
            }
        }

        /// <summary>
        /// Has its own key, CS2, so this class can be set independently of FooterCssClass and
        /// PressedFooterCssClass.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_HoverFooterCssClass")]
        [NotifyParentProperty(true)]
        public string HoverFooterCssClass
        {
            get
            {
                return this.GetValue(HoverFooterCssClassID);
            }
            set
            {
                this.SetValue(HoverFooterCssClassID, value);
            }
        }


        /// <summary>
        /// Stored under CS3; it is cleared by Reset along with the rest.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_PressedFooterCssClass")]
        [NotifyParentProperty(true)]
        public string PressedFooterCssClass
        {
            get
            {
                return this.GetValue(PressedFooterCssClassID);
            }
            set
            {
                this.SetValue(PressedFooterCssClassID, value);
            }
        }

        /// <summary>
        /// Stored under CS4 and read back as an empty string whenever the owner is missing.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_DayOfTheWeekCssClass")]
        [NotifyParentProperty(true)]
        public string DayOfTheWeekCssClass
        {
            get
            {
                return this.GetValue(DayOfTheWeekCssClassID);
            }
            set
            {
                this.SetValue(DayOfTheWeekCssClassID, value);
            }
        }

        /// <summary>
        /// DayCssClass uses CS12 although it is declared right after DayOfTheWeekCssClass (CS4).
        /// Only the key matters for storage, not the declaration order.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_DayCssClass")]
        [NotifyParentProperty(true)]
        public string DayCssClass
        {
            get
            {
                return this.GetValue(DayCssClassID);
            }
            set
            {
                this.SetValue(DayCssClassID, value);
            }
        }


        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_HoverDayCssClass")]
        [NotifyParentProperty(true)]
        public string HoverDayCssClass
        {
            get
            {
                return this.GetValue(HoverDayCssClassID);
            }
            set
            {
                this.SetValue(HoverDayCssClassID, value);
            }
        }


        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_WeekendDayCssClass")]
        [NotifyParentProperty(true)]
        public string WeekendDayCssClass
        {
            get
            {
                return this.GetValue(WeekendDayCssClassID);
            }
            set
            {
                this.SetValue(WeekendDayCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_OtherMonthDayCssClass")]
        [NotifyParentProperty(true)]
        public string OtherMonthDayCssClass
        {
            get
            {
                return this.GetValue(OtherMonthDayCssClassID);
            }
            set
            {
                this.SetValue(OtherMonthDayCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_TodayDayCssClass")]
        [NotifyParentProperty(true)]
        public string TodayDayCssClass
        {
            get
            {
                return this.GetValue(TodayDayCssClassID);
            }
            set
            {
                this.SetValue(TodayDayCssClassID, value);
            }
        }

        

        /// <summary>
        /// Stored under CS17; the characters that SetValue rejects apply here as to every class
        /// name.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_SelectedDayCssClass")]
        [NotifyParentProperty(true)]
        public string SelectedDayCssClass
        {
            get
            {
                return this.GetValue(SelectedDayCssClassID);
            }
            set
            {
                this.SetValue(SelectedDayCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_FocusDayCssClass")]
        [NotifyParentProperty(true)]
        public string FocusDayCssClass
        {
            get
            {
                return this.GetValue(FocusDayCssClassID);
            }
            set
            {
                this.SetValue(FocusDayCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_DisabledDayCssClass")]
        [NotifyParentProperty(true)]
        public string DisabledDayCssClass
        {
            get
            {
                return this.GetValue(DisabledDayCssClassID);
            }
            set
            {
                this.SetValue(DisabledDayCssClassID, value);
            }
        }



        /// <summary>
        /// WeekNumberCssClass uses CS11, which places it between the month-year keys and the day
        /// keys in numbering, despite its position here.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_WeekNumberCssClass")]
        [NotifyParentProperty(true)]
        public string WeekNumberCssClass
        {
            get
            {
                return this.GetValue(WeekNumberCssClassID);
            }
            set
            {
                this.SetValue(WeekNumberCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_NextPrevButtonCssClass")]
        [NotifyParentProperty(true)]
        public string NextPrevButtonCssClass
        {
            get
            {
                return this.GetValue(NextPrevButtonCssClassID);
            }
            set
            {
                this.SetValue(NextPrevButtonCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_HoverNextPrevButtonCssClass")]
        [NotifyParentProperty(true)]
        public string HoverNextPrevButtonCssClass
        {
            get
            {
                return this.GetValue(HoverNextPrevButtonCssClassID);
            }
            set
            {
                this.SetValue(HoverNextPrevButtonCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_PressedNextPrevButtonCssClass")]
        [NotifyParentProperty(true)]
        public string PressedNextPrevButtonCssClass
        {
            get
            {
                return this.GetValue(PressedNextPrevButtonCssClassID);
            }
            set
            {
                this.SetValue(PressedNextPrevButtonCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_MonthYearCssClass")]
        [NotifyParentProperty(true)]
        public string MonthYearCssClass
        {
            get
            {
                return this.GetValue(MonthYearCssClassID);
            }
            set
            {
                this.SetValue(MonthYearCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_HoverMonthYearCssClass")]
        [NotifyParentProperty(true)]
        public string HoverMonthYearCssClass
        {
            get
            {
                return this.GetValue(HoverMonthYearCssClassID);
            }
            set
            {
                this.SetValue(HoverMonthYearCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_PressedMonthYearCssClass")]
        [NotifyParentProperty(true)]
        public string PressedMonthYearCssClass
        {
            get
            {
                return this.GetValue(PressedMonthYearCssClassID);
            }
            set
            {
                this.SetValue(PressedMonthYearCssClassID, value);
            }
        }


        /// <summary>
        /// The four list classes take the last keys, CS20 to CS23, which is why NumberOfProps is
        /// 24.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_DropDownListCssClass")]
        [NotifyParentProperty(true)]
        public string DropDownListCssClass
        {
            get
            {
                return this.GetValue(DropDownListCssClassID);
            }
            set
            {
                this.SetValue(DropDownListCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_ListItemCssClass")]
        [NotifyParentProperty(true)]
        public string ListItemCssClass
        {
            get
            {
                return this.GetValue(ListItemCssClassID);
            }
            set
            {
                this.SetValue(ListItemCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_HoverListItemCssClass")]
        [NotifyParentProperty(true)]
        public string HoverListItemCssClass
        {
            get
            {
                return this.GetValue(HoverListItemCssClassID);
            }
            set
            {
                this.SetValue(HoverListItemCssClassID, value);
            }
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_CalendarCssClasses_SelectedListItemCssClass")]
        [NotifyParentProperty(true)]
        public string SelectedListItemCssClass
        {
            get
            {
                return this.GetValue(SelectedListItemCssClassID);
            }
            set
            {
                this.SetValue(SelectedListItemCssClassID, value);
            }
        }



        #endregion //Properties

        #region Methods

        /// <summary>
        /// Reads the owner's value for the key, passing an empty string as the second argument. The
        /// as-cast gives null instead of throwing when the stored object is not a string. Without
        /// an owner the result is the empty string.
        /// </summary>
        internal string GetValue(string id)
        {
            if (this._owner != null)
            {
                return this._owner.GetValue(id, string.Empty) as string;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Validates and stores a class name. Null skips the character check and goes straight to
        /// the owner. With no owner the call does nothing, and no validation is performed either.
        /// </summary>
        internal void SetValue(string id, string val)
        {
            if (this._owner != null)
            {
                if (val != null)
                {
                    // Rejects a comma, a double quote or a single quote anywhere in the value. For
                    // example, "a b" passes, while "a,b" or "a'b" throws before the owner is
                    // touched, so the stored value stays as it was.
                    if (val.IndexOf(',') >= 0 || val.IndexOf('"') >= 0 ||
                        val.IndexOf('\'') >= 0)
                    {
                        string msg = SR.GetString("LS_CalendarCssClasses_CssValueException");
                        throw new NotSupportedException(msg);
                    }
                }
                this._owner.SetValue(id, val);
            }
        }

        /// <summary>
        /// Sets every key from CS0 to CS23 back to the empty string, writing only those that
        /// currently hold text, so empty keys cause no write to the owner. Does nothing without an
        /// owner.
        /// </summary>
        public void Reset()
        {
            if (this._owner != null)
            {
                for (int i = 0; i < CalendarCssClasses.NumberOfProps; i++)
                {
                    string val = this.GetValue("CS" + i.ToString());
                    if (val.Length > 0)
                    {
                        // The empty string contains none of the rejected characters, so this write
                        // always passes the SetValue check.
                        this.SetValue("CS" + i.ToString(), string.Empty);
                    }
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Hidden from the property grid and from designer code serialization. Its value is
        /// computed from the stored keys rather than held anywhere.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty
        {
            get
            {
                // With no owner nothing can be stored, so the set counts as empty.
                if (this._owner == null)
                {
                    return true;
                }
                // Stops at the first non-empty key. For instance, if only CS17
                // (SelectedDayCssClass) holds text, the loop returns false on its eighteenth pass.
                for (int i = 0; i < CalendarCssClasses.NumberOfProps; i++)
                {
                    string val = this.GetValue("CS" + i.ToString());
                    if (val.Length > 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Returns an empty string when no class is set, and otherwise the localized LD_HasData
        /// resource text, without listing which classes are set.
        /// </summary>
        public override string ToString()
        {
            return this.IsEmpty ? string.Empty : SR.GetString("LD_HasData");
        }
        #endregion //Methods
    }
}
