using System;
using System.Globalization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Text;
using System.Threading;
using System.Data.SqlTypes;
using Infragistics.Web.UI.Framework.Persistence;

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// Web-control for editing date and time values
	/// </summary>
    [Infragistics.Web.UI.Framework.UltraLicenseAttribute("WebDateTimeEditor")]
			[System.ComponentModel.LicenseProvider(typeof(Infragistics.Web.UI.Framework.UltraLicenseProvider))]

    
    [System.Web.UI.ValidationProperty("Text"),
     ToolboxBitmap(typeof(WebDateTimeEditor), "WebDateTimeEditor.png"),
     System.Web.UI.ToolboxData("<{0}:WebDateTimeEditor runat=\"server\"></{0}:WebDateTimeEditor>")]
    public class WebDateTimeEditor : WebTextEditor
    {
        #region - Public properties, events
        //! Constructor
        /// <summary>
        /// The class constructor
        /// </summary>
        public WebDateTimeEditor()
        {
			this._editType = WebTextEditor.DateTimeEdit;
        }

        #region - EditModeFormat Property
        /// <summary>
        /// Gets or sets a string value representing the edit mode format pattern. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Display mode dates look like literal text. The following are two examples:
        /// </p>
        /// <p class="body">
        /// Sunday<br />
        /// 6:35:40 p.m.
        /// </p>
        /// <p class="body">
        /// Edit-mode dates look similar to the examples shown below for literals, with more emphasis on the previously blank areas. Masked edit works for both display and edit modes. The following example shows an edit-mode date with no entry in the date fields:
        /// </p>
        /// <p class="body">
        /// __/__/____ <br />
        /// 0:35:40 p. m.
        /// </p>
        /// <p class="body">
        /// The following table contains the characters you can use to format dates and times.
        /// </p>
        /// <p class="note"> 
        /// Note: String display format characters are case sensitive.
        /// </p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DateTimeEditor_EditModeFormat")]
        
        [DefaultValue("d")]
        [NotifyParentProperty(true)]
        
        
        
        
        [
        Editor(
            "Infragistics.Web.UI.Design.DateFormatUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
            typeof(UITypeEditor))]
		public string EditModeFormat
        {
            get
            {
                object v = ViewState["T"];
                return v is string ? (string)v : "d";
            }
            set
            {
				// The edit mask is rebuilt right away. While no display format is set, the display
				// mask follows the edit format.
				string tmp = value;
                ViewState["T"] = value;
                DoPattern(tmp, true);

                if (DisplayModeFormat.Length == 0)
                    DoPattern(value, false);
            }
        }
        #endregion

        #region - DisplayModeFormat Property
        /// <summary>
        /// Gets or sets the display format pattern.
        /// </summary>
        /// <remarks>
        /// Display mode dates look like literal text. The following are two examples:
        /// <p class="body">
        /// Sunday<br />
        /// 6:35:40 p.m.
        /// </p>
        /// <p class="body">
        /// Edit-mode dates look similar to the examples shown below for literals, with more emphasis on the previously blank areas. Masked edit works for both display and edit modes. The following example shows an edit-mode date with no entry in the date fields:
        /// </p>
        /// <p class="body">
        /// __/__/____ <br />
        /// 0:35:40 p. m.
        /// </p>
        /// <p class="body">
        /// The following table contains the characters you can use to format dates and times.
        /// </p>
        /// <p class="note"> 
        /// Note: String display format characters are case sensitive.
        /// </p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DateTimeEditor_DisplayModeFormat")]
        
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        
        
        
        [
        Editor(
            "Infragistics.Web.UI.Design.DateFormatUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
            typeof(UITypeEditor))]
        public virtual string DisplayModeFormat
        {
            get { 
                object v = ViewState["U"]; 
                return v is string ? (string)v : "";  
            }
            set { 
                string tmp = value;
                ViewState["U"] = value; 
                DoPattern(tmp, false);      
            }
        }
		#endregion DisplayModeFormat Property
		#region - PromptChar Property
        /// <summary>
        /// Gets or sets character to be used as a placeholder to the masked edit. 
        /// </summary>
        /// <remarks>PromptChar can be any valid keyboard character. It is used to represent characters that have not been entered yet. It is also used to determine if an entry is blank. 
        /// <p class="body">
        /// If you hide prompt characters by setting ShowPrompts to false, any entry that includes a blank character is treated as invalid. If all characters are space (not prompt) characters, the entry will be treated as blank or Nullable. 
        /// Specify a prompt character when using editable masked-edit controls, so the user can see the editable fields and know how many characters they are permitted to enter at run time.
        /// </p>
        /// <p class="note">
        /// Note: This property is only supported in Text mode variation DataMode, namely - DateDataMode.Text and DateDataMode.EditModeText.
        /// </p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DateTimeEditor_PromptChar")]
        
        [DefaultValue('_')]
        [NotifyParentProperty(true)]
        
        
        
        public char PromptChar
        {
            get
            {
                object v = ViewState["M"];
                return v is char ? (char)v : '_';
            }
            set
            {
                // Control characters are not allowed as the prompt and are replaced with a space.
                ViewState["M"] = value < ' ' ? ' ' : value;
            }
        }
        #endregion

        #region - DataMode Property
        /// <summary>
        /// Gets or sets the value of the control as a date-time or as a string. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The values can be:
        /// </p>
        /// <ul>
        /// <li>Date. The default value, sets the value as a <b>DateTime</b> value.</li>
        /// <li>DateOrNull. Sets the value as a <b>DateTime</b> value, or sets it to a null value if no date is entered.</li>
        /// <li>DateOrDBNull. Sets the value as a <b>DateTime</b> value, or sets it to a DBNull.Value if no date is entered.</li>
        /// <li>Text. Sets the value as a string, using the display-mode format.</li>
        /// <li>EditModeText. Sets the value as a string, using the edit-mode format.</li>
        /// </ul>
        /// </remarks>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_DateTimeEditor_DataMode")]
        
        [DefaultValue(DateDataMode.Date)]
        [NotifyParentProperty(true)]
        public DateDataMode DataMode
        {
            get
            {
                object v = ViewState["F"];
                return v is DateDataMode ? (DateDataMode)v : DateDataMode.Date;
            }
            set {
                ViewState["F"] = value;
                WebTextEditor.UpdateDesigner(this, "Value");
            }
        }
        #endregion

        #region - MinimumNumberOfValidFields Property
        /// <summary>
        /// Gets or sets the number of valid fields that must be present in the user's entry before the Web DateTime Editor fires the PostValueChanged event.
        /// Valid values are 0 to 7.
        /// </summary>
        /// <remarks>
        /// The minimum number of fields that must be present in the user's entry before the WebDateTimeEditor fires the 
        /// PostValueChanged event. The following table shows the valid timeout values. 
        /// If the user does not enter the required number of valid fields 
        /// (month, day, year, AM/PM, hour, minute, second), you can use the value you specify in the Date property, or 
        /// you can select the current date. Use the UseLastGoodDate property to specify whether to use the date 
        /// specified in the Date property or to use the current date. 
        /// 
        /// Valid Values:
        /// <p class="settings">
        /// <b>Min</b> 
        /// <b>Max</b> 
        /// <b>Description</b>
        /// </p>
        /// <p class="settings">
        /// 1 3 Each time the user moves out of any field of the Web DateTime Editor, the WebDateTimeEditor evaluates the 
        /// entered value to see if the control should fire the ValueChanged event. At the minimum setting of 1 it fires 
        /// the PostValueChanged event once it determines that there is at least one valid entry - month or day. You can 
        /// use the server half of the event to evaluate the remaining fields and prompt the user to supply them if 
        /// needed. 
        /// 
        /// Allows the user to supply a month 
        /// and day, date, or month and year to 
        /// fire the server event.
        /// </p>
        /// <p class="settings">
        /// 3 - It fires the PostValueChanged event only when the user has entered a valid date for month, day and year.
        /// 
        /// This script sets the minimum number 
        /// of valid fields that must be present 
        /// in text or aggregate fields before 
        /// firing the PostValueChanged event.
        /// </p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DateTimeEditor_MinimumNumberOfValidFields")]
        
        [DefaultValue(3)]
        [NotifyParentProperty(true)]
        
        
        
        public int MinimumNumberOfValidFields
        {
            get
            {
                object v = ViewState[MinimumNumberOfValidFieldsID];
                return v is int ? (int)v : 3;
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 7) value = 7;
                ViewState[MinimumNumberOfValidFieldsID] = value;
            }
        }

        #endregion

        #region - UseLastGoodDate Property
        /// <summary>
        /// Gets or sets a value that determines whether the Web DateTime Editor uses the last 
        /// valid date in case it cannot accurately determine the user's entry, such as not being able to determine the date because some field entries are missing.
        /// The default value is false
        /// </summary>
        /// <remarks>
        /// Some information about the date entry might be missing that prevents the Web DateTime Editor from 
        /// calculating the day, month and year. At a minimum, the WebDateTimeEditor needs a month and a day, or a 
        /// month and a year to determine entries with missing information.
        /// <p class="body">
        /// If you specify true, the Web DateTime Editor tries to determine the user's entry by using its 
        /// MinimumNumberOfValidFields and CenturyThreshold property settings. It then determines the entry from the 
        /// last valid date present in the Value property. If there are no other entries, such as Hour or Second, these 
        /// fields are automatically assigned the last used values stored in the Value property.
        /// </p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DateTimeEditor_UseLastGoodDate")]
        
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        
        
        public bool UseLastGoodDate
        {
            get
            {
                object v = ViewState[UseLastGoodDateID];
                return v is bool ? (bool)v : false;
            }
            set
            {
                ViewState[UseLastGoodDateID] = value;
            }
        }
        #endregion

        #region - CenturyThreshold Property
        /// <summary>
        /// Gets or sets a value that determines how to interpret values as years. 
        /// Valid values are from -1 through 99, with a default value of 29. A value of -1 means that the user must enter the four-digit year.
        /// </summary>
        /// <remarks>
        /// The year can be stored as two or four characters. If the year is two-digits only, the server determines the 
        /// century in which the date falls. If you specify a value of -1, the Web DateTime Editor requires four digits 
        /// for any date from 1900 on. By calculating the century from a two-digit entry, the server can return a 
        /// four-digit date. To determine the century, the Web DateTime Editor calculates the hundredths place of the two-digit date using this 
        /// logic:
        /// 
        /// If the year is less than the threshold value, the century is this year's century (2000 through 2099).
        /// 
        /// If the year is equal or greater than the threshold, the century is last year's.
        /// 
        /// For example, if you use the default value of 29, the threshold year would be 2029; any two-digit value less 
        /// than 29 would return a result of the current century of the system clock.
        /// 
        /// The rationale for this logic is that caption information tends to refer to dates within the range of +/-24 
        /// years. If, for example, you know that historic dates in your application are possible, specify a value that 
        /// provides for caption references to fall before this threshold. The valid values for this property are 0 
        /// - 99.
        /// <p class="body">
        /// The following table shows the effect on the expression of the currently-set CenturyThreshold and the date right now (assumed for this example to be November 20, 1999, 11:31:07 p.m.).
        /// </p>
        /// <p class="settings"> 
        /// <b> Initial Expression </b>
        /// <b> CenturyThreshold</b>
        /// <b> Date Resulting from Expression</b>
        /// </p>
        /// <p class="settings">
        /// "10/09" 40 10/09/1910
        /// </p>
        /// <p class="settings">
        /// "10/09" 29 10/09/1910
        /// </p>
        /// <p class="settings">
        /// "10/09" 10 10/09/1999
        /// </p>
        /// <p class="settings">
        /// "12/10/99" 40 12/10/1999
        /// </p>
        /// <p class="settings">
        /// "12/10/99" 29 12/10/1999
        /// </p>
        /// <p class="settings">
        /// "12/10/99" 10 12/10/1899
        /// </p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DateTimeEditor_CenturyThreshold")]
        
        [DefaultValue(DefCenturyThreshold)]
        [NotifyParentProperty(true)]
        
        
        
        public int CenturyThreshold
        {
            get
            {
                object v = ViewState[CenturyThresholdID];
                return v is int ? (int)v : DefCenturyThreshold;
            }
            set
            {
                // Values out of range become -1, not the default 29.
                if (value < -1 || value > 99) value = -1;
                ViewState[CenturyThresholdID] = value;
            }
        }
        #endregion

        #region - ReduceDayOnInvalidDate Property
        /// <summary>
        /// Gets or sets a value that determines whether the day is reduced when an invalid date is detected. 
        /// ReduceDayOnInvalidDate is ignored if the classic MonthCalendar control is used.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DateTimeEditor_ReduceDayOnInvalidDate")]
        
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        
        
        
        public bool ReduceDayOnInvalidDate
        {
            get
            {
                object v = ViewState[ReduceDayOnInvalidDateID];
                return v is bool ? (bool)v : true;
            }
            set
            {
                ViewState[ReduceDayOnInvalidDateID] = value;
            }
        }
        #endregion

        #region - ShowPatternOnFocus Property
        /// <summary>
        /// Gets or sets value to show patterns in empty fields on focus.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DateTimeEditor_ShowPatternOnFocus")]
        
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        
        
        public bool ShowPatternOnFocus
        {
            get
            {
                object v = ViewState[ShowPatternOnFocusID];
                return v is bool ? (bool)v : true;
            }
            set
            {
                ViewState[ShowPatternOnFocusID] = value;
            }
        }
        #endregion

        #region - MaxLength Property
        /// <summary>
        /// Gets or sets MaxLength
        /// </summary>
        /// <remarks>Not supported property</remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int MaxLength
        {
            get { return 0; }
            set { }
        }

        #endregion

        #region - SelectionOnFocus Property
        /// <summary>
        /// Gets or sets indication which part of the text should be selected when control gets focued
        /// </summary>
        /// <remarks>
        /// <p class="body">By default, when the WebDateTimeEditor gets focus the 
        /// entire value in any visible field (year, month, day, 
        /// hour, minute, second, AM/PM) is selected. You can use 
        /// the SelectionOnFocus property to change this 
        /// behavior and select the first or last character of the 
        /// first field.
        /// </p>
        /// </remarks>
        [LocalizedDescription("LD_TextEditor_SelectionOnFocus")]
        
        [DefaultValue(SelectionOnFocus.SelectAll)]
        
        
        
        public override SelectionOnFocus SelectionOnFocus
        {
            get
            {
                object v = ViewState["B"];
                return v is SelectionOnFocus ? (SelectionOnFocus)v : SelectionOnFocus.SelectAll;
            }
            set
            {
                ViewState["B"] = value;
            }
        }
        #endregion

        #region - Nullable Property
        /// <summary>
        /// Gets or sets DataMode = 'Date' or 'DateOrNull'
        /// </summary>
        /// <remarks>The DataMode property should be set to Date DataMode</remarks>
        [LocalizedDescription("LD_TextEditor_Nullable")]
        
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        
        
        
        public override bool Nullable
        {
            get
            {
                return base.Nullable;
            }
            set
            {
                base.Nullable = value;
            }
        }

        #endregion

        #region - EnableAltPlusDigits Property
        /// <summary>
        /// Unsupported, but needed for <see cref="WebTextEditor"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool EnableAltPlusDigits 
        {
            get { return false; }
            set { }
        }
        #endregion

        #region - TextMode Property
        /// <summary>
        /// Gets or sets TextMode
        /// </summary>
        /// <remarks>Not supported property</remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Web.UI.WebControls.TextBoxMode TextMode
        {
            get { return base.TextMode; }
            set { }
        }
        #endregion

        #region - MultiLine Property
        /// <summary>
        /// Gets MultiLine property
        /// </summary>
        /// <remarks>Not supported property</remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override MultiLine MultiLine
        {
            get
            {
                return base.MultiLine;
            }
        }

        #endregion

        #region - MaskedControlDefaults Hashtable

		#region - SpinDelta Property
		/// <summary>
		/// Gets or sets the amount of units each fields should be spinned by when the integrated spin buttons are clicked.
		/// Only used if ShowSpinButtons is set to true.
		/// </summary>
		/// <remarks>
		/// This property lets you specify an integer amount 
        /// for a single trigger of the spinner or table's spin bot-
        /// tons. In the case of the WebDateTimeEditor, the 
        /// property determines the amount the WebDateTimeEditor 
        /// increments or decrements the number in the spin field. 
        /// This setting works within any limits you have placed on 
        /// the WebDateTimeEditor, such as MinValue and 
        /// MaxValue.
		/// </remarks>
        [LocalizedDescription("LD_DateTimeEditor_SpinDelta")]
        
        [DefaultValue(1d)]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Behavior")]
		public double SpinDelta
		{
			get
			{
				return GetSpinDelta();
			}

			set
			{
				RunBot.SetValue(SpinDeltaID, value);
			} 
		}
		#endregion SpinDelta Property

		#region - SpinOnlyOneField Property
		/// <summary>
		/// Gets or sets a value indicating whether the integrated spin buttons should always spin all non-empty fields or not.
		/// The default value is false.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If a field is empty, pressing SpinUp or SpinDown causes the Controls to 
		/// advance to the next field to the right that contains a value. For example, when the WebDateTimeEditor contains 
		/// no data, pressing SpinUp or SpinDown sets the cursor focus in and selects the hour field; if the hour field is 
		/// empty, pressing SpinDown sets the cursor focus on, and displays, the current day. Pressing SpinDown again 
		/// sets the cursor focus on the next field, which is the month, then the year, and so forth.
		/// </p>
		/// <p class="body">
		/// You can use this property to disable all fields and allow the upward and downward 
		/// 
		/// controls to update only the currently selected field.
		/// The valid values for this property are true or false. The default value is false. 
		/// Setting this property to true forces the application to update the currently 
		/// selected field only.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_DateTimeEditor_SpinOnlyOneField")]
        
        [DefaultValue(false)]
        [LocalizedCategory("LC_Behavior")]
        [NotifyParentProperty(true)]
		public bool SpinOnlyOneField
		{
			get
			{
				return GetSpinOnlyOneField();
			}

			set
			{
				RunBot.SetValue(SpinOnlyOneFieldID, value);
			} 
		}
		#endregion SpinOnlyOneField Property

		#endregion MaskedControlDefaults Hashtable

        #region - Fields Property
        /// <summary>
        /// Gets or sets string representation of server Date 
        /// </summary>
        /// <remarks>
        /// This property should be used by users to get the value of the WebDateTimeEditor
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue("")]
        [Browsable(false)]
        public string Fields
        {
            get
            {
                return base.PersistantText;
            }
            set
            {
                base.PersistantText = value;
            }
        }
        #endregion

        #region - Date Property
        /// <summary>
        /// Gets or sets the value of the WebDateTimeEditor as a DateTime value.
        /// </summary>
        [DefaultValue(typeof(DateTime), "")]
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_DateTimeEditor_Date")]
        [PersistenceIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Date
        {
            // Parses Fields as "y-M-d[-h[-m[-s[-ms]]]]" with 1-based months. Malformed or
            // impossible values become MinValue. The result always goes through ValidateRange, so
            // an empty value becomes today when the control is not Nullable.
            get
            {
                DateTime date = DateTime.MinValue;
                string date0 = this.Fields;
                if (date0.Length > 1)
                {
                    string[] curr = date0.Split('-');
                    try
                    {
						if (curr.Length > 2) date = new DateTime(Convert.ToInt32(curr[0]), Convert.ToInt32(curr[1]), Convert.ToInt32(curr[2]), (curr.Length > 3 ? Convert.ToInt32(curr[3]) : 0), (curr.Length > 4 ? Convert.ToInt32(curr[4]) : 0), (curr.Length > 5 ? Convert.ToInt32(curr[5]) : 0), (curr.Length > 6 ? Convert.ToInt32(curr[6]) : 0), CultureInfo.InvariantCulture.Calendar);
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }
                return this.ValidateRange(date);
            }

            set
            {
                // MinValue is stored as empty text, so it means "no date" everywhere in this
                // class.
                this.Fields = DateTime.MinValue.Equals(value) ? String.Empty :
                    new StringBuilder().Append(value.Year).Append('-').Append(value.Month).Append('-').Append(value.Day).Append('-').Append(value.Hour).Append('-').Append(value.Minute).Append('-').Append(value.Second).Append('-').Append(value.Millisecond).ToString();
            }
        }
        #endregion

        #region - MaxValue Property (Monitored)
        /// <summary>
        /// Gets or sets a value that specifies the latest msec in time that the end user can enter as valid. 
        /// MaxValue must be greater than MinValue. Also, the date specified in MaxValue must be greater than the date in the MinValue property.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_DateTimeEditor_MaxDate")]
        
        [DefaultValue(typeof(DateTime), "")]
        [NotifyParentProperty(true)]
        
        
        public virtual DateTime MaxValue
        {
            get
            {
                object temp = ViewState["S"];
                return temp is DateTime ? (DateTime)temp : DateTime.MinValue;
            }
            set
            {
                ViewState["S"] = value;
                this.UpdateDesigner0();
            }
        }
        #endregion

        #region - MinValue Property (Monitored)
        /// <summary>
        /// Gets or sets a value that specifies the earliest date in time that the end user can enter as valid. 
        /// MinValue must be less than MaxValue. Also, the date specified in MinValue must be less than the date in the MaxValue property.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_DateTimeEditor_MinDate")]
        
        [DefaultValue(typeof(DateTime), "")]
        [NotifyParentProperty(true)]
        
        
        public virtual DateTime MinValue
        {
            get
            {
                object temp = ViewState["R"];
                return temp is DateTime ? (DateTime)temp : DateTime.MinValue;
            }
            set
            {
                ViewState["R"] = value;
                this.UpdateDesigner0();
            }
        }
        #endregion

        #region - Value Property (Monitored)

        /// <summary>
        /// Gets or sets the value of the control as a date-time or as a string. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The values can be:
        /// </p>
        /// <ul>
        /// <li>Date. The default value, sets the value as a <b>DateTime</b> value.</li>
        /// <li>DateOrNull. Sets the value as a <b>DateTime</b> value, or sets it to a null value if no date is entered.</li>
        /// <li>DateOrDBNull. Sets the value as a <b>DateTime</b> value, or sets it to a DBNull.Value if no date is entered.</li>
        /// <li>Text. Sets the value as a string, using the display-mode format.</li>
        /// <li>EditModeText. Sets the value as a string, using the edit-mode format.</li>
        /// </ul>
        /// <p class="body">
        /// see: "<seealso cref="DataMode"/>"
        /// </p>
        /// </remarks>
        [LocalizedDescription("LD_TextEditor_Value")]
        [PersistenceIgnore]
        [TypeConverter(typeof(NullValueStringConverter))]
        
        
        
        public override object Value
        {
            get
            {
                DateDataMode dm = this.DataMode;
                if (dm == DateDataMode.Text || dm == DateDataMode.EditModeText)
                    return this.GetTxt(dm == DateDataMode.EditModeText);

                DateTime d = this.Date;

                if (d.Equals(DateTime.MinValue))
                {
                    if (dm == DateDataMode.DateOrNull)
                        return null;

                    if (dm == DateDataMode.DateOrDBNull)
                        return DBNull.Value;
                }

                return d;
            }
            set
            {
                // Null, DBNull and SQL nulls all become the empty MinValue. Other non-date values
                // are parsed with the edit mask unless DataMode is Text.
                if (value == null || value is DBNull || value is INullable && ((INullable)value).IsNull)
                    value = DateTime.MinValue; 
                
                if (!(value is DateTime || value is DateTime?))
                    value = this.ToDate(value.ToString(), this.DataMode != DateDataMode.Text);

                this.Date = (DateTime)value;
            }
        }

        /// <summary>
        /// For use by Design-Time and event infrastructure only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool ShouldSerializeValue()
        {
            // An empty or one-character Fields string means no stored date. This matches the
            // getter of Date.
            if (Fields.Length > 1)
            {
                DateTime d = DateTime.MinValue;
                return !d.Equals(this.Date);
            }

            return false;
        }

        /// <summary>
        /// For use by Design-Time and event infrastructure only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ResetValue()
        {
            this.Date = DateTime.MinValue;
            this.UpdateDesigner0();
        }

        #endregion

        #region - Text Property (Monitored)
        /// <summary>
        /// Gets or sets the text description representing the initial state of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_TextEditor_Text")]
        
        [PersistenceIgnore]
       
        public override string Text
        {
            get
            {
                return this.GetTxt(false, this.Date, true);
            }
            set
            {
                this.Date = this.ToDate(value, false, true);
            }
        }

        /// <summary>
        /// For use by Design-Time and event infrastructure only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool ShouldSerializeText()
        {
            return this.ShouldSerializeValue();
        }

        /// <summary>
        /// Gets or sets the value of the control in edit mode format. 
        /// </summary>
        /// <remarks>
        /// This property is useful in cases where control is in a read-only state and there is a need to show the data
        /// in editable mode format
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PersistenceIgnore]
        [Browsable(false)]
        public string EditModeText
        {
            get
            {
                return this.GetTxt(true, this.Date, true);
            }
            set
            {
                this.Date = this.ToDate(value, true, true);
            }
        }
        #endregion

        #region - Culture Property (Monitored)

        /// <summary>
        /// Gets or sets culture used for the DateTimeFormat calcualtion
        /// </summary>
        /// <exception cref = "ArgumentException">
        ///  The culture is a neutral culture. 
        /// </exception> 
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DateTimeEditor_Culture")]
        
        [NotifyParentProperty(true)]
        [Editor(typeof(UITypeEditor), typeof(CultureInfoConverter))]
        public System.Globalization.CultureInfo Culture
        {
            get
            {
                if (_culture == null)
                {
                    object v = ViewState[CultureID];
                    if (v is string)
                    {
                        string tmp = (string)v;
                        if (tmp.Length > 1)
                        {
                            try
                            {
                                _culture = new CultureInfo(tmp);
                            }
                            catch (ArgumentException)
                            {
                            }
                        }
                    }
                }

                return _culture;
            }
            set
            {
                if (value != null)
                {
                    if (value.IsNeutralCulture)
                        throw new ArgumentException(SR.GetString("LS_WebTextEditor_NoNeutralCultureInfo"));

                    if (this.DesignMode)
                    {
                        // At design time an invariant culture is stored as null, meaning "use the
                        // thread culture".
                        if (value.EnglishName.StartsWith("Invariant"))
                            value = null;
                    }
                }

                _culture = value;
                // Changing the culture clears the masks and month names. They are rebuilt lazily
                // or before the next render.
                maskEditMode = maskDisplayMode = null;
                months = null;
                if (this.DesignMode && value == null)
                    ViewState.Remove(CultureID);
                else
                    ViewState[CultureID] = value == null ? string.Empty : value.Name;
                _culture0 = null;
            }
        }

        /// <summary>
        /// The effective culture: Culture if it is set, otherwise the current thread's culture. It
        /// is cached until the culture changes or the control renders.
        /// </summary>
        private CultureInfo Culture0
        {
            get
            {
                if (_culture0 != null)
                    return _culture0;

                CultureInfo ci = this.Culture;
                if (ci == null)
                    ci = Thread.CurrentThread == null ? CultureInfo.CurrentCulture : Thread.CurrentThread.CurrentCulture;

                _culture0 = ci;
                return _culture0;
            }
        }

        /// <summary>
        /// For use by Design-Time and event infrastructure only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCulture()
        {
            object curr = ViewState[CultureID];
            return curr is string && ((string)curr).Length > 1;
        }

        /// <summary>
        /// For use by Design-Time and event infrastructure only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCulture()
        {
            this.Culture = null;
            this.UpdateDesigner0();
        }
        #endregion

        #region - ValidateRange function
        /// <summary>
        /// Clamps d to MinValue and MaxValue. A limit equal to DateTime.MinValue means no limit. An
        /// empty date is kept only when Nullable; otherwise today is used and then clamped.
        /// </summary>
        private DateTime ValidateRange(DateTime d)
        {
            DateTime tmp;
            if (DateTime.MinValue.Equals(d))
            {
                if (this.Nullable)
                    return d;
                
                d = DateTime.Today;
            }

            tmp = MinValue;
            if (!DateTime.MinValue.Equals(tmp) && d.CompareTo(tmp) < 0)
                return tmp;

            tmp = MaxValue;
            if (!DateTime.MinValue.Equals(tmp) && d.CompareTo(tmp) > 0)
                return tmp;

            return d;
        }
        #endregion

        #region - GetClientText function
        /// <summary>
        /// Returns the text of the control for the client as a string.
        /// </summary>
        /// <returns>For use by serialization infrastructure only.</returns>
        public override string GetClientText()
        {
            return this.GetTxt(true, this.Date, true);
        }
        #endregion

        #region - BeforeRenderToClient virtual function
        /// <summary>
        /// Called directly before the editor begins building the output to the client.
        /// </summary>
        protected override void BeforeRenderToClient()
        {
            // The culture and mask caches are cleared and both masks are rebuilt on every render,
            // so culture or format changes since the last render are applied.
            months = null;
            _culture0 = null;
            this.DoPattern(String.Empty, true);
            this.DoPattern(String.Empty, false);
        }
        #endregion

        #region - GetCalendarID function (DD)
        /// <summary>
        /// For internal use only
        /// </summary>
        protected internal virtual string GetCalendarID()
        {
            return string.Empty;
        }
        #endregion

        #region - RenderProps function
        /// <summary>
        /// Internal function
        /// </summary>
        /// <param name="str">StringBuilder</param>
        public override void RenderProps(StringBuilder str)
        {
            // The client string is ordered as: dates, edit mask, prompt char followed by two
            // spaces, a data-mode digit, a min-fields digit, a behavior-flag digit, a
            // calendar-flag digit, then display mask, threshold, year offset and calendar ID. The
            // client reads these by position, so the order must not change.
            str.Append('"').Append(this.GetString()).Append("\",\"");
            str.Append(this.ToClientString(this.GetMask(true))).Append("\",\"");
            str.Append(this.ToClientString(this.PromptChar)).Append("  ");
            
            int i = this.MinimumNumberOfValidFields;
            // Only the low two bits of DataMode are sent. A MinimumNumberOfValidFields of 0 is
            // sent as 9 so that each value stays one digit.
            str.Append((int)this.DataMode & 3).Append(i == 0 ? 9 : i);

            // Behavior bits: 1 means use the last good date, 2 means reduce the day on an invalid
            // date, and 4 means hide the pattern on focus.
            i = this.UseLastGoodDate ? 1 : 0;
            if (this.ReduceDayOnInvalidDate)
                i += 2;

            if (!this.ShowPatternOnFocus)
                i += 4;

            str.Append(i);

            // Calendar bits: 1 means open the calendar on focus, 2 means always in edit mode, and
            // 4 means edit mode equals 1.
            i = 0;
            if (RunBot.GetValue(OpenCalendarOnFocusID, false))
                i = 1; 

            if (RunBot.GetValue(AlwaysInEditModeID, true))
                i += 2;

            if (RunBot.GetValue(EditModeID, 0) == 1)
                i += 4;

            str.Append(i);
            
            str.Append("\",\"");
            str.Append(this.ToClientString(this.GetMask(false))).Append('"');
            str.Append(",").Append(CenturyThreshold);
            // The year offset of the culture's calendar compared with the Gregorian calendar, for
            // example about 543 for a Thai Buddhist calendar. ToDate subtracts it again.
            str.Append(",").Append(this.Culture0.Calendar.GetYear(DateTime.Now) - DateTime.Now.Year);
            str.Append(",\"").Append(this.GetCalendarID()).Append('"');

            // When no names are needed the name block is left out. Only edit type 3 expects an
            // empty placeholder here.
            if (hasAMPM0 == 0 && hasAMPM1 == 0 && hasMonths == 0 && hasDOWs == 0)
            {
	            if(_editType == WebTextEditor.DatePickerEdit)
					str.Append(",\"\"");
				
				return;
            }

            str.Append(",\"");
            System.Globalization.DateTimeFormatInfo dfi = this.Culture0.DateTimeFormat;

            // The PM designator is written before the AM designator.
            if (hasAMPM0 > 0 || hasAMPM1 > 0)
            { // pm
                str.Append(this.FilterAM_PM(dfi, true)).Append(',');
                
                // am
                str.Append(this.FilterAM_PM(dfi, false)).Append(',');
            }
            else
                str.Append(",,");

            if (hasMonths > 0 || hasDOWs > 0)
            {
                // months stored as e.g. Dec,...
                for (i = -1; ++i < 12; )
                {
                    if (hasMonths > 0)
                        str.Append(hasMonths == 6 ? dfi.AbbreviatedMonthNames[i] : dfi.MonthNames[i]);

                    str.Append(',');
                }

                // days stored as e.g Sun,...
                for (i = -1; ++i < 7; )
                {
                    if (hasDOWs > 0)
                        str.Append(hasDOWs == 20 ? dfi.AbbreviatedDayNames[i] : dfi.DayNames[i]);

                    if (i < 6)
                        str.Append(',');
                }
            }

            str.Append('"');
        }

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <returns></returns>
        protected override string[] GetExtraPropertiesToUpdate()
        {
            return new string[] { "Fields", "Date" };
        }
        #endregion

        #region - GetString function (DD)
        /// <summary>
        /// Sends value, minimum and maximum as "year-month-day-hour-min-sec-ms", separated by
        /// commas. Months are zero-based here for the client. Unlike the Fields format, which uses
        /// 1-based months, MinValue is sent as an empty slot.
        /// </summary>
        private string GetString()
        {
            StringBuilder sb = new StringBuilder();
            DateTime d = this.Date;
            if (!DateTime.MinValue.Equals(d))
            {
                sb.Append(d.Year).Append('-').Append(d.Month-1)
                  .Append('-').Append(d.Day).Append('-')
                  .Append(d.Hour).Append('-').Append(d.Minute)
                  .Append('-').Append(d.Second).Append('-').Append(d.Millisecond);
            }

            sb.Append(',');
            d = this.MinValue;
            if (!DateTime.MinValue.Equals(d))
            {
	            sb.Append(d.Year).Append('-').Append(d.Month-1)
	              .Append('-').Append(d.Day).Append('-')
	              .Append(d.Hour).Append('-').Append(d.Minute)
	              .Append('-').Append(d.Second).Append('-').Append(d.Millisecond);
            }

            sb.Append(',');
            d = this.MaxValue;
            if (!DateTime.MinValue.Equals(d))
            {
	            sb.Append(d.Year).Append('-').Append(d.Month-1)
	              .Append('-').Append(d.Day).Append('-')
	              .Append(d.Hour).Append('-').Append(d.Minute)
	              .Append('-').Append(d.Second).Append('-').Append(d.Millisecond);
            }
            return sb.ToString();
        }
        #endregion

        #region - GetMask function (DD)
        /// <summary>
        /// Encodes the mask for the client. Field codes are written as two-digit numbers. Literal
        /// digits and backslashes are escaped with a backslash so the client can tell them apart
        /// from codes. For example, code 9 becomes "09" and the literal "1" becomes "\1".
        /// </summary>
        private string GetMask(bool edit)
        {
            StringBuilder mask = edit ? maskEditMode : maskDisplayMode;
            if (mask == null)
            {
                this.DoPattern(String.Empty, edit);
                mask = edit ? maskEditMode : maskDisplayMode;
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < mask.Length; i++)
            {
                int ch = mask[i];
                if (ch < 1 || ch > 28)
                {
                    if (Char.IsDigit((char)ch) || ch == '\\')
                        sb.Append("\\");

                    // In edit mode, literals that WebMaskEditor.Flag treats as mask characters are
                    // also escaped.
                    if (edit && WebMaskEditor.Flag(ch, 0) > 0)
                        sb.Append("\\");

                    if (ch > 28)
                        sb.Append((char)ch);
                }
                else
                {
                    if (ch < 10)
                        sb.Append('0');

                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
        #endregion

        #region - GetTxt function (DD)
        /// <summary>
        /// Formats d through the cached mask. MinValue means "no date": edit mode returns empty
        /// text and display mode returns NullText. When cultureYear is true, the year comes from
        /// the culture's calendar instead of the Gregorian year.
        /// </summary>
        private string GetTxt(bool edit, DateTime d, bool cultureYear)
        {
            if (DateTime.MinValue.Equals(d))
                return edit ? String.Empty : this.NullText;

            StringBuilder mask = edit ? maskEditMode : maskDisplayMode;
            if (mask == null)
            {
                this.DoPattern(String.Empty, edit);
                mask = edit ? maskEditMode : maskDisplayMode;
            }

            System.Globalization.DateTimeFormatInfo dfi = this.Culture0.DateTimeFormat;
            System.Text.StringBuilder sb = new StringBuilder();

            int k;
            for (int i = 0; i < mask.Length; i++)
            {
                k = -1;
                int ch = mask[i];
                if (ch > 28)
                    sb.Append((char)ch);
                else if (ch >= 1)
                {
                    if (ch < 4)
                    {
                        k = cultureYear ? this.Culture0.Calendar.GetYear(d) : d.Year;
                        if (ch < 3)
                        {
                            // Two-digit years use year modulo 100. For example, 2007 gives 7,
                            // which becomes "07" with code 2 and "7" with code 1.
                            k = k % 100;
                            if (k < 10 && ch == 2)
                                sb.Append('0');
                        }
                        else
                        {
                            // Four-digit years are padded with at most two leading zeros. A year
                            // of 5 gives "005", not "0005".
                            if (k < 1000)
                                sb.Append('0');
                            if (k < 100)
                                sb.Append('0');
                        }
                    }
                    else if (ch < 8)
                    {
                        k = d.Month;
                        if (ch > 5)
                        {
                            sb.Append(ch == 6 ? dfi.AbbreviatedMonthNames[k - 1] : dfi.MonthNames[k - 1]);
                            continue;
                        }
                        else if (ch == 5 && k < 10)
                            sb.Append('0');
                    }
                    else if (ch < 10)
                    {
                        k = d.Day;
                        if (ch == 9 && k < 10)
                            sb.Append('0');
                    }
                    else if (ch < 14)
                    {
                        k = d.Hour;
                        if (ch < 12)
                        {
                            // The 12-hour codes map hour 0 to 12. For example, 13 gives 1 and 0
                            // gives 12.
                            k %= 12;
                            if (k == 0)
                                k = 12;
                        }
                        if ((ch == 11 || ch == 13) && k < 10)
                            sb.Append('0');
                    }
                    else if (ch < 16)
                    {
                        k = d.Hour;
                        // A designator of up to two characters is used as it is. Code 14 writes
                        // only its first character.
                        string str = this.FilterAM_PM(dfi, k < 12); // am / pm
                        if (str.Length > 0)
                        {
                            if (ch == 14)
                                sb.Append(str[0]);
                            else
                                sb.Append(str);
                        }
                        // Setting k to -1 stops the shared append below from also writing the hour
                        // number.
                        k = -1;
                    }
                    else if (ch < 18)
                    {
                        k = d.Minute;
                        if (ch == 17 && k < 10)
                            sb.Append('0');
                    }
                    else if (ch < 20)
                    {
                        k = d.Second;
                        if (ch == 19 && k < 10)
                            sb.Append('0');
                    }
                    else if (ch < 22)
                    {
                        k = (int)d.DayOfWeek;
                        sb.Append(ch == 20 ? dfi.AbbreviatedDayNames[k] : dfi.DayNames[k]);
                        continue;
                    }
                    else if (ch <= 28)
                    {
                        k = d.Millisecond;
                        // Scales milliseconds to the fraction width. j = ch - 21 gives the digits
                        // wanted: 1 for code 22 and 3 for code 24. For example, with 456 ms, code
                        // 22 gives 4, code 23 gives 45, code 24 gives 456, and code 26 gives
                        // 45600.
                        int j = ch - 21;
                        while (j-- > 3) k *= 10;
                        while (j++ < 2) k /= 10;
                        sb.Append(k);
                        // Codes above 24 have more digits than milliseconds can hold, so the extra
                        // places are filled with zeros.
                        while (ch-- > 24)
                            sb.Append('0');
                        k = -1;
                    }

                    if (k >= 0)
                        sb.Append(k);
                }
            }
            return sb.ToString();
        }

        private string GetTxt(bool edit, DateTime d)
        {
            return this.GetTxt(edit, d, false);
        }

        private string GetTxt(bool edit)
        {
            return this.GetTxt(edit, this.Date, false);
        }
        #endregion

        #region - ToDate function (DD)
        /// <summary>
        /// Parses text by walking the mask and reading numbers and names from v in mask order.
        /// Field values start at -2, meaning "not in mask". GetInt returns -1 when the text runs
        /// out, and that makes the date invalid.
        /// </summary>
        private DateTime ToDate(string v, bool edit, bool cultureYear)
        {
            if (v == null || v.Length == 0)
                return DateTime.MinValue;

            bool am_pm_present = false;

            // The input is lowered with the invariant culture so that comparisons with the
            // lower-cased month names and the PM designator ignore case.
            v = v.ToLower(CultureInfo.InvariantCulture);
            StringBuilder mask0 = edit ? maskEditMode : maskDisplayMode;
            if (mask0 == null)
            {
                this.DoPattern(String.Empty, edit);
                mask0 = edit ? maskEditMode : maskDisplayMode;
            }

            int i = 0;
            int yr = -2;
            int mo = -2;
            int day = -2;
            int hr = -2;
            int min = -2;
            int sec = -2;
            int msec = -2;
            int am_pm = -2;

            int len = mask0.Length, k;
            for (int n = 0; n < len; n++)
            {
                k = mask0[n];
                if (k <= 28)
                {
                    if (k > 0)
                    {
                        if (k < 4)
                        {
                            yr = this.GetInt(v, ref i);
                            // Two-digit years use CenturyThreshold. With the default 29, "29"
                            // becomes 2029 and "30" becomes 1930. A threshold of -1 sends every
                            // two-digit year to 1900.
                            if (yr >= 0 && yr < 100 && k < 3)
                                yr += yr <= this.CenturyThreshold ? 2000 : 1900;
                            else if (cultureYear)
                                yr -= this.Culture0.Calendar.GetYear(DateTime.Now) - DateTime.Now.Year;
                        }
                        else if (k < 8)
                            mo = k < 6 ? this.GetInt(v, ref i) : this.GetMonth(v, ref i, am_pm_present);
                        else if (k < 10)
                            day = this.GetInt(v, ref i);
                        else if (k < 14)
                            hr = this.GetInt(v, ref i);
                        else if (k < 16)
                        { // AM-PM
                            // AM/PM is detected by looking for the lower-cased first letter of the
                            // PM designator within the next three characters. If it is not found,
                            // the time is AM.
                            if (am_pm <= 0)
                            {
                                am_pm = 0;

                                string str = this.Culture0.DateTimeFormat.PMDesignator;
                                if (str != null && str.Length >= 1)
                                {
                                    str = str.ToLower(CultureInfo.InvariantCulture);
                                    if (
                                        (i < v.Length && v[i] == str[0]) ||
                                        (i + 1 < v.Length && v[i + 1] == str[0]) ||
                                        (i + 2 < v.Length && v[i + 2] == str[0])
                                        )
                                        am_pm = 1;
                                }
                            }
                        }
                        else if (k < 18)
                            min = this.GetInt(v, ref i);
                        else if (k < 20)
                            sec = this.GetInt(v, ref i);
                        else if (k < 22)
                            am_pm_present = true;
                        else if (k < 28)
                        {
                            msec = this.GetInt(v, ref i);
                            // Scales the digits read to milliseconds, the reverse of GetTxt. For
                            // example, "45" under code 23 gives 450, and "4" under code 22 gives
                            // 400.
                            while (k-- > 24)
                                msec /= 10;

                            while (k++ < 23)
                                msec *= 10;
                        }
                    }
                }
            }

            // Converts from the 12-hour clock: 3 PM becomes 15 and 12 AM becomes 0. A 24-hour
            // value of 12 or more is not changed by PM.
            if (am_pm > 0 && hr < 12) hr += 12;
            if (am_pm == 0 && hr == 12) hr = 0;

            // A field that is in the mask but missing from the text, or a month or day out of
            // range, gives MinValue, which is the empty value.
            if (yr == -1 || yr > 9998 || mo == -1 || mo == 0 || mo > 12 || day == -1 || day == 0 || day > 31)
                return DateTime.MinValue;

            DateTime def = DateTime.Today;
            // hr is compared with -1 here, so this branch holds only when no date field is in the
            // mask and the hour ran out of text.
            if (yr == -2 && mo == -2 && day == -2 && hr == -1)
                return DateTime.MinValue;

            // Date fields not in the mask are taken from today. i records that the month was
            // defaulted.
            if (yr == -2) yr = def.Year;
            i = 0;
            if (mo == -2)
                i = mo = def.Month;
			
			if (day == -2)
			{
				day = def.Day;
				// A day defaulted from today may not exist in the target month. February is tried
				// with 29 first, and any failure takes one day off. DefCenturyThreshold is used
				// here only as the number 29.
				if (day > 28)
				{
					if (mo == 2)
						day = DefCenturyThreshold;
					try
					{
						def = new DateTime(yr, mo, day, CultureInfo.InvariantCulture.Calendar);
					}
					catch (ArgumentOutOfRangeException)
					{
						day--;
					}
				}
			}
			else if(i > 0 && day > 28)
			{
				// With a defaulted month, an entered day that does not fit moves the date to the
				// next month instead. The new month is not checked again, so 31 in December is
				// never reached this way because December allows 31 days.
				if (mo == 2 && day > DefCenturyThreshold) mo = 3;
				switch (mo)
				{
					case 1: case 3: case 5: case 7: case 8: case 10: case 12: break;
					default:
						try
						{
							def = new DateTime(yr, mo, day, CultureInfo.InvariantCulture.Calendar);
						}
						catch (ArgumentOutOfRangeException)
						{
							mo++;
						}
						break;
				}
			}

            // Time fields outside their range, or not given, become 0. Fractions that are too long
            // are cut down to three digits.
            if (hr < 0 || hr > 23) hr = 0;
            if (min < 0 || min > 59) min = 0;
            if (sec < 0 || sec > 59) sec = 0;
            if (msec < 0) msec = 0; else while (msec >= 1000) msec /= 10;

            // This can still throw for impossible dates such as 31 April when the month was
            // entered.
            return new DateTime(yr, mo, day, hr, min, sec, msec, CultureInfo.InvariantCulture.Calendar);
        }
        #endregion

        #region - FilterAM_PM function (DD)
        /// <summary>
        /// Returns a short AM/PM designator. A designator of up to two characters is returned as it
        /// is. A longer one is reduced to its first two letters or digits, or to its first two
        /// characters if fewer than two are found. For example, "a.m." becomes "am".
        /// </summary>
        private string FilterAM_PM(DateTimeFormatInfo df, bool am)
        {
            string str = am ? df.AMDesignator : df.PMDesignator;
            int k = str == null ? 0 : str.Length;
            if (k < 1)
                return string.Empty;
            
            if (k < 3)
                return str;

            char[] chars = { ' ', ' ' };
            int p = 0;
            for (int i = 0; i < k; i++)
            {
                if (Char.IsLetterOrDigit(str[i]))
                    chars[p++] = str[i];

                if (p > 1) 
                    break;
            }
            if (p < 2)
            {
                chars[0] = str[0];
                chars[1] = str[1];
            }
            return new string (chars);
        }

        private DateTime ToDate(string v, bool edit)
        {
            return this.ToDate(v, edit, false);
        }
        #endregion

        #region - GetInt function (DD)
        /// <summary>
        /// Skips ahead to the next digit and reads the digit run, leaving i just after it. It
        /// returns -1 when the text ends before any digit. There is no overflow guard for very long
        /// digit runs.
        /// </summary>
        private int GetInt(string v, ref int i)
        {
            if (i >= v.Length)
                return -1;

            while (!Char.IsDigit(v[i]))
                if (++i >= v.Length)
                    return -1;

            int n = v[i] - '0';
            while (++i < v.Length)
            {
                if (!Char.IsDigit(v[i]))
                    break;

                n *= 10;
                n += (v[i] - '0');
            }
            return n;
        }
        #endregion

        #region - GetMonth function (DD)
        /// <summary>
        /// Matches the next word against the cached lower-case month names by prefix and returns a
        /// 1-based month. When dow is true and the first word matches nothing, the word is taken as
        /// a weekday name and the search moves to the next word, one time only.
        /// </summary>
        private int GetMonth(string v, ref int i, bool dow)
        {
            if (months == null) return this.GetInt(v, ref i);
            if (i >= v.Length) return -1;
            while (!Char.IsLetter(v[i]))
                if (++i >= v.Length) return -1;

            int start = i;
            while (Char.IsLetter(v[i]))
                if (++i >= v.Length)
                    break;

            string str = v.Substring(start, i - start);
            start = 0;
            for (; start < months.Length; start++)
            {
                // Prefix matching returns the first month that matches, so an ambiguous
                // abbreviation resolves to the earlier month.
                if (months[start].StartsWith(str))
                    return start + 1;
            }

            if (!dow || i + 1 >= v.Length) return -1;
            while (!Char.IsLetterOrDigit(v[i]))
                if (++i >= v.Length) return -1;
            if (Char.IsLetter(v[i])) return this.GetMonth(v, ref i, false);

            return -1;
        }
        #endregion

        #region - DoPattern function (DD)
        /// <summary>
        /// Builds the internal mask for edit or display mode from a format string. Each date field
        /// becomes one control character from 1 to 28 and literals are kept as they are. Any code
        /// greater than 28 is a literal character, so GetMask, GetTxt and ToDate all depend on this
        /// numbering. The codes are: 1-3 year, 4-7 month, 8-9 day, 10-11 12-hour clock, 12-13
        /// 24-hour clock, 14-15 AM/PM, 16-17 minute, 18-19 second, 20-21 day of week, and 22-28
        /// fraction.
        /// </summary>
        private void DoPattern(string v, bool edit)
        {
            StringBuilder nv = new StringBuilder();
            DateTimeFormatInfo culture = this.Culture0.DateTimeFormat;
            
            // An empty pattern means rebuild from the stored formats. Display mode falls back to
            // EditModeFormat and then to "d", so display always has a mask even when
            // DisplayModeFormat is unset.
            if (v.Length == 0)
            {
                if (!edit) 
					v = this.DisplayModeFormat;

                if (v.Length == 0)
					v = this.EditModeFormat;

                if (v.Length == 0) 
					v = "d";
            }

			// A single character is treated as a standard .NET format specifier and expanded
			// through the culture. Any unknown letter falls back to the short date pattern.
			if (v.Length == 1)
			{
				switch (v[0])
				{
					case 'D': { nv.Append(culture.LongDatePattern); break; }
					case 'F': { nv.Append(culture.LongDatePattern).Append(' ').Append(culture.LongTimePattern); break; }
					case 'f': { nv.Append(culture.LongDatePattern).Append(' ').Append(culture.ShortTimePattern); break; }
					case 'G': { nv.Append(culture.ShortDatePattern).Append(' ').Append(culture.LongTimePattern); break; }
					case 'g': { nv.Append(culture.ShortDatePattern).Append(' ').Append(culture.ShortTimePattern); break; }
					case 'm': 
					case 'M': { nv.Append(culture.MonthDayPattern); break; }
					case 'R': 
					case 'r': { nv.Append(culture.RFC1123Pattern); break; }
					case 's': { nv.Append(culture.SortableDateTimePattern); break; }
					case 'T': { nv.Append(culture.LongTimePattern); break; }
					case 't': { nv.Append(culture.ShortTimePattern); break; }
					case 'u': { nv.Append(culture.UniversalSortableDateTimePattern); break; }
					case 'U': { nv.Append(culture.LongDatePattern).Append(' ').Append(culture.LongTimePattern); break; }
					case 'Y': 
					case 'y': { nv.Append(culture.YearMonthPattern); break; }
					default: { nv.Append(culture.ShortDatePattern); break; }
				}
			}

            // If the expansion gave fewer than two characters, the raw pattern is used as a custom
            // format.
            if (nv.Length < 2) 
				nv.Append(v);
            
            // Only the flags for this mode are reset. Edit mode owns hasAMPM0, while display mode
            // owns hasAMPM1, hasMonths and hasDOWs. RenderProps reads all four, so both modes must
            // be rebuilt before rendering.
            if (edit)
                hasAMPM0 = 0;
            else
            {
                hasDOWs = hasMonths = hasAMPM1 = 0;
            }

            // The existing builder is reused and cleared instead of replaced. Any caller already
            // holding the old reference sees the new mask.
            StringBuilder sb = edit ? maskEditMode : maskDisplayMode;
			
            if (sb == null) 
                sb = new StringBuilder();
            else 
                sb.Length = 0;

            // reps first holds the start index of the current run of a pattern letter. When the
            // run closes it is turned into the run length minus one and then into the field code.
            int reps = 0; 
            int j = -1; 
            int m = nv.Length - 1; 
            bool quote = false;
            char quote_char = '\0';
		
            while (++j <= m)
            {
                char ch = nv[j];
				bool bFirstCharNotSpecialQuote;
				
                switch (ch)
                {
                    case 'd':
                    case 'm':
                    case 'M':
                    case 'y':
                    case 'h':
                    case 'H':
                    case 's':
                    case 'f':
                    case 't':
						bFirstCharNotSpecialQuote = true; 
                        break;
					default:
						bFirstCharNotSpecialQuote = false; 
						break;
                }

                if (!quote)
                {
                    // A run closes when a different character arrives or when the pattern ends. A
                    // pattern letter in the last position also closes the run it starts, so a
                    // trailing single letter such as "d" is not lost.
                    if ((quote_char != '\0' && (quote_char != ch || j == m)) || (j == m && bFirstCharNotSpecialQuote))
                    {
                        if(quote_char == '\0')
						{
							quote_char = ch;
							reps = j;
                        }

						// This moves past the end so that the length calculation counts the final
						// letter. The check j > m below then stops the loop.
						if(bFirstCharNotSpecialQuote && j == m) j++;

                        // Example: for "dd" starting at index 0 and closing at index 2, reps = 2 -
                        // 0 - 1 = 1, so the field code is 8 + 1 = 9, which is the two-digit day.
                        reps = j - reps - 1;
						char curr_q_char = quote_char;
                        switch (curr_q_char)
                        { 
                            case 'd':
                            {
		                        if (reps < 2)
		                            reps = 8 + reps;
                                else
		                            reps = edit ? -1 : 20 + Math.Min(reps - 2, 1); // edit only 2 digits for days
                                
                                if (reps >= 20) hasDOWs = reps;
                                break;
                            }
                            case 'M': 
                            {
                            	// Month names are cached in lower case only when a named-month
                            	// pattern is seen. GetMonth matches against this cache, and when
                            	// it is null GetMonth falls back to reading digits.
                            	if (reps > 1)
                            	{ // print missing months
									if (months == null || months.Length != culture.MonthNames.Length)
										months = new string[culture.MonthNames.Length];

									for (int i = 0; i < culture.MonthNames.Length; i++)
										months[i] = culture.MonthNames[i].ToLower(CultureInfo.InvariantCulture);
                                }

                                // Edit mode limits months to the numeric codes 4 and 5. Display
                                // mode can reach 6 (abbreviated name) or 7 (full name), and
                                // hasMonths records which one so the names are sent to the client.
                                reps = 4 + Math.Min(reps, edit ? 1 : 3); // edit only 2 digits, display 3 digits
					            if (reps >= 6) hasMonths = reps;
                                break;
		                    }
                            case 'y': 
                                reps = 1 + Math.Min(reps, 2); break;
                            case 'h': 
                                reps = 10 + Math.Min(reps, 1); break;
                            case 'H':
                                reps = 12 + Math.Min(reps, 1); break;
                            case 'm':
                                reps = 16 + Math.Min(reps, 1); break;
                            case 's': 
                                reps = 18 + Math.Min(reps, 1); break;
                            case 't': 
                                reps = 14 + Math.Min(reps, 1); 
                                if (edit) 
									hasAMPM0 = reps;
                                else 
									hasAMPM1 = reps; 
							    break;
                            case 'f':
                                // The fraction codes run from 22 for "f" up to 28 for six or more
                                // "f" characters.
                                reps = 22 + Math.Min(reps, 6); break;
                        }
			            // A non-positive code, such as an edit-mode weekday, appends nothing.
			            if (reps > 0)
							sb.Append((char) reps);

                        quote_char = '\0';
                    }
                }

                if (j > m) break;

                // Single quotes toggle literal mode. Every character inside the quotes is copied
                // to the mask as a literal.
                if (ch == '\'')
                { // literal quote
                    if (quote)
                        quote = false;
                    else
                        quote = true;
                    
                    quote_char = '\0';
                }
                else if (quote)
                {
                    sb.Append(ch);
                    quote_char = '\0';
                }
                else if (ch == '\\')
                { // literal
                    // A backslash copies the next character as a literal. A backslash at the very
                    // end is dropped.
                    if (j < m)
                        sb.Append(nv[++j]);
                    
                    quote_char = '\0';
                }
                else if (ch != quote_char)
                {
                    if (bFirstCharNotSpecialQuote)
                    {// start a new long pattern n_k -> 'kkk'
                        
                        // In edit mode, a space is inserted between two adjacent pattern runs with
                        // no separator. Without it the client could not tell where one field ends
                        // and the next begins.
                        if (edit && quote_char != '\0')
                            sb.Append(' ');

                        reps = j;
                        quote_char = ch;
                    }
                    else
                    {
                        char curr_char = ch;
                        switch(curr_char)
                        {
							// The era ("g") and offset ("z") specifiers are skipped, so they never
							// appear in the mask.
							case 'g':
							case 'z':
								continue;
                            case '%': 
                                // A "%" ends mask building. Everything after it is ignored.
                                j = m+1; // ignore rest of nv
                                break;
                            case '/':
                                // "/" and ":" are replaced by the culture's separators, which may
                                // be longer than one character.
                                sb.Append(culture.DateSeparator);
                                quote_char = '\0';
							    break;
                            case ':':
                                sb.Append(culture.TimeSeparator);
                                quote_char = '\0';
                                break;
                            default:
                                // reps is negative only right after a dropped edit-mode weekday.
                                // In that case the following literal, usually the separator after
                                // the weekday, is also skipped.
                                if (reps >= 0)
                                {
                                    sb.Append(ch);
                                    quote_char = '\0';
                                }
							    break;
                        }
                    }
                }
            }

            if (edit)
                maskEditMode = sb;
            else
                maskDisplayMode = sb;
        }
        #endregion

        #region - IsMaskChar function (DD)
        private bool IsMaskChar(char ch)
        {
            switch (ch)
            {
                case 'd':
                case 'm':
                case 'M':
                case 'y':
                case 'h':
                case 'H':
                case 's':
                case 'f':
                case 't':
                    return true;
            }
            return false;
        } 
        #endregion

        #region - SetPostValue function (DD)
        /// <summary>
        /// Called after the user has posted the page to the client, the control can then capture the new state of its value.
        /// </summary>
        /// <param name="value">The value that was posted from the client.</param>
        protected internal override void SetPostValue(string value)
        {
            // The posted value is "fields[:details]". Details are seven comma-separated integers,
            // with -1 for a missing or bad entry, and an optional eighth InvalidValueType. Details
            // shorter than five characters are ignored.
            int i = value.IndexOf(':');
            string details = null;

            // Get data and invalid details information
            if (i >= 0)
            {
                details = value.Substring(i + 1);
                value = value.Substring(0, i);
            }

            this.Fields = value;

            // if details info received from client
            if (details == null || details.Length < 5)
                return; 

            // persist forward from javascript
            string[] intParts = details.Split(',');
            int[] intrals = new int[7];
            for (i = 0; i < 7; i++)
            {
                intrals[i] = -1;

                if (i < intParts.Length)
                {
                    try
                    {
                        intrals[i] = Convert.ToInt32(intParts[i]);
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }

            }

            InvalidValueType ivt = InvalidValueType.Invalid;
            if (intParts.Length > 7)
            {
                try
                {
                    ivt = (InvalidValueType)Convert.ToInt32(intParts[7]);
                }
                catch (ArgumentException)
                {
                }
                catch (FormatException)
                {
                }

            }
            // The event args hold Date after Fields is updated, so they see the posted value
            // already clamped.
            this.invalidValue = new InvalidDateEventArgs(intrals, ivt, this.Date);
        }

        #endregion
        #region - InvalidValue event
        /// <summary>
        /// Occurs when the user sets an Invalid date in the editor.
        /// </summary>
        [LocalizedCategory("LC_Action")]
        [LocalizedDescription("LD_WebDateTimeEditor_E_InvalidValue")]
        public event InvalidDateHandler InvalidValue
        {
            add
            {
                Events.AddHandler(ServerEvent_InvalidValue, value);
            }
            remove
            {
                Events.RemoveHandler(ServerEvent_InvalidValue, value);
            }
        }

        /// <summary>
        /// Rasises InvalidValue event of the WebDateTimeEditor .
        /// </summary>
        /// <param name="e">InvalidDateEventArgs objet argumnent</param>
        protected internal virtual void OnInvalidValue(InvalidDateEventArgs e)
        {
            if (e == null)
                return; 

            InvalidDateHandler handler = Events[ServerEvent_InvalidValue] as InvalidDateHandler;
            if (handler != null)
                handler(this, e);
        }
        #endregion 
        #endregion - Public properties, events

        #region - variables
        private CultureInfo _culture = null;
        private CultureInfo _culture0 = null;
        private StringBuilder maskEditMode = null;
        private StringBuilder maskDisplayMode = null;
        private string[] months = null;
        private int hasDOWs;
        private int hasMonths;
        private int hasAMPM0;
        private int hasAMPM1;
        #endregion

        #region - state vars IDs const
        private const string MinimumNumberOfValidFieldsID = "A1";
        private const string UseLastGoodDateID = "B1";
        private const string CenturyThresholdID = "C1";
        private const string CultureID = "D1";
        private const string ReduceDayOnInvalidDateID = "E1";
		internal const string DropDownCalendarIDID = "F1";
		internal const string AlwaysInEditModeID = "F2";
		internal const string OpenCalendarOnFocusID = "F3";
		internal const string EditModeID = "F4";        
        private const string ShowPatternOnFocusID = "G1";

        private const int DefCenturyThreshold = 29;
		#endregion
    }
}
