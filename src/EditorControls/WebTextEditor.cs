using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using Infragistics.Shared;
using System.ComponentModel;
using System.Web.Script.Serialization;
using System.Drawing.Design;
using System.Globalization;
using System.Web.UI.Design;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using System.Drawing;

using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework.Persistence;

namespace Infragistics.Web.UI.EditorControls
{
	///<summary>
	/// <p class="body">Represents a text editor that allows you to perform various validations and manipulations on the text that a user enters. You can also define whether the text box accepts single line of text, multiple lines of text or it should be masked as a password.</p>
	///<p class="body">The <b>WebTextEditor</b> control inherits from the ControlMain class. Additional members that are specific to this control are listed in the table below. For a complete list of members, see <see cref="WebTextEditor_Members">WebTextEditor Members</see>).</p>
	/// <p class="body">Members of <b><see cref="WebTextEditor"/></b> class are categorized in the following table:</p>
	/// <table class="clsTableBlue">
	/// <tr>
	/// <th><a href="WebTextEditor_Members.html#appearance">Appearance</a></th>
	/// <th>Members which control the appearance of the control.</th>
	/// </tr>
	/// <tr>
	/// <td><a href="WebTextEditor_Members.html#behavior">Behavior</a></td>
	/// <td>Properties for enabling or disabling editing, getting and setting the text.</td>
	/// </tr>
	/// <tr>
	/// <td><a href="WebTextEditor_Members.html#data">Data</a></td>
	/// <td>Members of this category are used for accessing the data associated with the control.</td>
	/// </tr>
	/// <tr>
	/// <td><a href="WebTextEditor_Members.html#layout">Layout</a></td>
	/// <td>Members under this category are used for customizing the layout of the control.</td>
	/// </tr>
	/// <tr>
	/// <td><a href="WebTextEditor_Members.html#accessibility">Accessibility</a></td>
	/// <td>Members to support accessibility and responsiveness such as for high-contrast themes or mobile devices.</td>
	/// </tr>
	/// </table>
	///</summary>
	[DefaultProperty("Text")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[ToolboxBitmap(typeof(Infragistics.Web.UI.EditorControls.WebTextEditor), "WebTextEditor.png")]
	[ToolboxData("<{0}:WebTextEditor runat=\"server\" ></{0}:WebTextEditor>")]
	[ValidationProperty("Text")]
	[Designer("Infragistics.Web.UI.Design.TextEditorDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[DefaultEvent("ValueChanged")]
	[ControlValueProperty("Value")]
	[UltraLicense("WebTextEditor")]
	public class WebTextEditor :

		ControlMain

		, ISupportSpellCheck

		, IEditableTextControl
		, ITextControl
		, IPasswordContainer
	{

		#region Constants

		private const string ToolTipDef = "{0}";
		internal const string TextModeID = "A";
		internal const string SelectionOnFocusID = "B";
		private const string FocusOnInitializationID = "C";
		internal const string MaxLengthID = "D";
		private const string TextID = "E";
		internal const string DataModeID = "F";
		private const string ReadOnlyID = "G";
		internal const string NullableID = "J";
		private const string NullTextCssClassID = "I";
		private const string NullTextID = "K";
		internal const string PadCharID = "L";
		internal const string PromptCharID = "M";
		internal const string HorizontalAlignID = "N";
		internal const string EmptyPositionCharID = "O";
		internal const string InputMaskID = "P";
		internal const string MinValueID = "R";
		internal const string MaxValueID = "S";
		internal const string FormatID = "T";
		private const string HideEnterKeyID = "Q";
		internal const string DisplayFormatID = "U";
		private const string EnableAltPlusDigitsID = "W";
		private const string FocusCssClassID = "X";
		private const string HoverCssClassID = "Y";
		private const string CssClassID = "Z";
		internal const string SpinDeltaID = "Z1";
		internal const string SpinOnlyOneFieldID = "Z2";
		private const string CausesValidationID = "Z3";
		private const string ValidationGroupID = "Z4";
		internal const string ServerEvent_ValueChanged = "ValueChanged";
		internal const string ServerEvent_InvalidValue = "InvalidValue";
		internal const string ServerEvent_EnterKeyPress = "EnterKeyPress";
		internal const string ServerEvent_CustomButtonClick = "CustomButtonClick";
		internal const string ServerEvent_TextChanged = "TextChanged";

		// Values of _editType, one for each editor class. The renderer and the run bot compare
		// with these numbers, and every edit type from NumericEdit up is a WebNumericEditor.
		internal const int TextEdit = 0;
		internal const int MaskedEdit = 1;
		internal const int DateTimeEdit = 2;
		internal const int DatePickerEdit = 3;
		internal const int NumericEdit = 4;
		internal const int Currency = 5;
		internal const int Percent = 6;

		#endregion //Constants

		#region Fields

		private TextEditorButtons _buttons;
		private TextEditorAutoPostBackFlags _autoPostBackFlags;
		private MultiLine _multiLine;
		private object _value;
		private string _persistantText;
		internal int _editType;
		private int _hasButtons;
		private int enabled0;
		internal bool setFocus;
		internal EventArgs invalidValue;
		internal int numericFactorState;
		internal bool UseHiddenDivWrapper;
		internal bool _noNewLines;

		#endregion //Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="WebTextEditor"/> class.
		/// </summary>
		public WebTextEditor()
		{
			// The default tooltip is the "{0}" pattern, which matches the DefaultValue on ToolTip.
			base.ToolTip = ToolTipDef;
		}

		#endregion //Constructor

		#region GetSpinDelta

		/// <summary>
		/// Gets the spin delta value used to increment and decrement value when spin button is clicked.
		/// </summary>
		/// <returns></returns>
		internal double GetSpinDelta()
		{
			// If no spin delta is set, each spin step changes the value by 1.0.
			return this.RunBot.GetValue(SpinDeltaID, 1.0);
		}

		#endregion GetSpinDelta

		#region GetSpinOnlyOneField

		/// <summary>
		/// Gets whether to allow editing of one field at a time when spin button is changed.
		/// </summary>
		/// <returns></returns>
		internal bool GetSpinOnlyOneField()
		{
			return this.RunBot.GetValue(SpinOnlyOneFieldID, false);
		}

		#endregion GetSpinOnlyOneField



		/// <summary>
		/// Gets or sets a value indicating whether the text displayed in the editor can be changed by the user. The default is false.
		/// </summary>
		/// <seealso cref="Buttons" />
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_TextEditor_ReadOnly")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return this.RunBot.GetValue(ReadOnlyID, false);
			}
			set
			{
				this.RunBot.SetValue(ReadOnlyID, value);
			}
		}

		#region EnableAltPlusDigits

		/// <summary>
		/// Gets or sets a value indicating whether to allow dynamic editing of input based on special keys </summary>
		/// <value><c>true</c> if allow dynamic editing of input based on special keys; otherwise, <c>false</c>.</value>
		[LocalizedDescription("LD_TextEditor_EnableAltPlusDigits")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		public virtual bool EnableAltPlusDigits
		{
			get
			{
				return this.RunBot.GetValue(EnableAltPlusDigitsID, true);
			}
			set
			{
				this.RunBot.SetValue(EnableAltPlusDigitsID, value);
			}
		}

		#endregion //EnableAltPlusDigits

		#region HideEnterKey

		/// <summary>
		/// Gets or sets whether to hide the enter key on touch devices.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_HideEnterKey")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool HideEnterKey
		{
			get
			{
				return this.RunBot.GetValue(HideEnterKeyID, false);
			}
			set
			{
				this.RunBot.SetValue(HideEnterKeyID, value);
			}
		}
		#endregion //HideEnterKey

		#region Maxlength

		/// <summary>
		/// Gets or sets the maximum number of characters allowed in the text box.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_MaxLength")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		public virtual int MaxLength
		{
			get
			{
				return this.RunBot.GetValue(MaxLengthID, 0);
			}
			set
			{
				this.RunBot.SetValue(MaxLengthID, value);
			}
		}

		#endregion //Maxlength

		#region FocusOnInitialization

		/// <summary>
		/// Gets or sets whether the control should have focus on initialization.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_FocusOnInitialization")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool FocusOnInitialization
		{
			get
			{
				return this.RunBot.GetValue(FocusOnInitializationID, false);
			}
			set
			{
				this.RunBot.SetValue(FocusOnInitializationID, value);
			}


		}


		#endregion //FocusOnInitialization

		#region FocusCssClass

		/// <summary>
		/// Gets or sets the cascase style sheets for the text editor's focus state.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_FocusCssClass")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string FocusCssClass
		{
			get
			{
				return this.RunBot.GetValue(FocusCssClassID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(
				FocusCssClassID, ValidateCss(value));
			}
		}

		#endregion //FocusCssClass

		#region HoverCssClass

		/// <summary>
		/// Gets or sets the cascase style sheets for the text editor's hover state.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_HoverCssClass")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string HoverCssClass
		{
			get
			{
				return this.RunBot.GetValue(HoverCssClassID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(
				HoverCssClassID, ValidateCss(value));
			}
		}

		#endregion //HoverCssClass

		#region NullTextCssClass

		/// <summary>
		/// Gets or sets the cascase style sheets to use for initialize TextEditor when it contains no input and has lost focus.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_NullTextCssClass")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string NullTextCssClass
		{
			get
			{
				return this.RunBot.GetValue(NullTextCssClassID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(NullTextCssClassID, ValidateCss(value));
			}
		}



		#endregion //NullTextCssClass

		#region NullText

		/// <summary>
		/// Gets or sets the value that is displayed when the text editor contains no input and has lost focus.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_NullText")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string NullText
		{
			get
			{
				return this.RunBot.GetValue(NullTextID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(NullTextID, value);
			}
		}

		#endregion //NullText

		#region CausesValidation

		/// <summary>
		/// Gets or sets a value indicating whether a Click event will cause validation.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_CausesValidation")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool CausesValidation
		{
			get
			{
				return this.RunBot.GetValue(CausesValidationID, false);
			}
			set
			{
				this.RunBot.SetValue(CausesValidationID, value);
			}
		}

		#endregion //CausesValidation

		#region ValidationGroup
		/// <summary>
		/// Gets or sets the group of controls for which the TextEditor control causes validation when it postsback to the server.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_ValidationGroup")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string ValidationGroup
		{
			get
			{
				return this.RunBot.GetValue(ValidationGroupID, string.Empty);
			}
			set
			{
				if (value != null)
				{
					// Commas and both quote characters are rejected with an ArgumentException. A
					// null value is stored without checks.
					if (value.IndexOf(',') >= 0 || value.IndexOf('"') >= 0 || value.IndexOf('\'') >= 0)
					{
						string m = SR.GetString("LS_TextEditor_ValidationGroupException");
						throw new ArgumentException(m);
					}
				}
				this.RunBot.SetValue(ValidationGroupID, value);
			}
		}

		#endregion //ValidationGroup

		#region Nullable

		/// <summary>
		/// Gets or sets indicating whether the text editor will accept empty input from the client.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_Nullable")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool Nullable
		{
			get
			{
				return this.RunBot.GetValue(NullableID, true);
			}
			set
			{
				this.RunBot.SetValue(NullableID, value);
			}
		}

		#endregion //Nullable

		#region CssClass

		/// <summary>
		/// Gets or sets the cascade style sheets for the text editor.
		/// </summary> 
		[LocalizedDescription("LD_P_CssClass")]
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string CssClass
		{
			get
			{
				return this.RunBot.GetValue(CssClassID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(CssClassID, ValidateCss(value));
			}
		}

		#endregion //CssClass


		#region TextMode

		/// <summary>
		/// Gets or sets the behavior mode of the TextEditor control. 
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextMode")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(TextBoxMode.SingleLine)]
		public virtual TextBoxMode TextMode
		{
			get
			{
				// The mode is stored as an int and cast back, and SingleLine is the default when
				// nothing is stored.
				return (TextBoxMode)(this.RunBot.GetValue(TextModeID, (int)TextBoxMode.SingleLine));
			}
			set
			{
				this.RunBot.SetValue(TextModeID, (int)value);
			}
		}

		#endregion //TextMode

		#region HorizontalAlign

		/// <summary>
		/// Gets or sets the horizontal aligment of the text within the text editor.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_HorizontalAlign")]
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[DefaultValue(HorizontalAlign.NotSet)]
		public virtual HorizontalAlign HorizontalAlign
		{
			get
			{
				return (HorizontalAlign)(this.RunBot.GetValue(HorizontalAlignID, (int)HorizontalAlign.NotSet));
			}
			set
			{
				this.RunBot.SetValue(HorizontalAlignID, (int)value);
			}
		}

		#endregion //HorizontalAlign

		#region SelectionOnFocus

		/// <summary>
		/// Gets or sets whether the selection is on focus.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_SelectionOnFocus")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(SelectionOnFocus.NotSet)]
		public virtual SelectionOnFocus SelectionOnFocus
		{
			get
			{
				return (SelectionOnFocus)(this.RunBot.GetValue(SelectionOnFocusID, (int)SelectionOnFocus.NotSet));
			}
			set
			{
				this.RunBot.SetValue(SelectionOnFocusID, (int)value);
			}
		}

		#endregion //SelectionOnFocus

		#region Tooltip

		/// <summary>
		/// Gets or sets the tooltip for the text editor.
		/// </summary> 
		[LocalizedDescription("LD_TextEditor_Tooltip")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[DefaultValue(ToolTipDef)]
		public override string ToolTip
		{
			get
			{
				return base.ToolTip;
			}
			set
			{
				base.ToolTip = value;
			}
		}

		internal string GetToolTip(TextBoxMode mode)
		{
			string tip = this.ToolTip;
			// In password mode, the default "{0}" tooltip is suppressed. A tooltip set explicitly
			// is still returned.
			if (mode == TextBoxMode.Password && tip.Equals(ToolTipDef))
			{
				return string.Empty;
			}
			return tip;
		}

		#endregion //Tooltip

		#region BackColor

		/// <summary>
		/// Gets or sets the background color for the text editor area.
		/// </summary>
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		#endregion //BackColor

		#region ForeColor

		/// <summary>
		/// Gets or sets the color of the text in the text editor.
		/// </summary>
		[Editor("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		#endregion //ForeColor

		#region BorderColor

		/// <summary>
		/// Gets or sets the border color of the text box.
		/// </summary>
		[Editor("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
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
		/// Gets or sets the border width of the text box.
		/// </summary>
		[NotifyParentProperty(true)]
		public override System.Web.UI.WebControls.Unit BorderWidth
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
		/// Gets or sets the border style of the text box.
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

		#endregion //BorderColor


		#region Value

		/// <summary>
		/// Gets or sets the value of the <b>WebTextEditor</b> control.
		/// </summary>
		/// <remarks>
		/// Use the <b>Text</b> property  to return text values. Use the Value property to return objects.
		/// </remarks>
		/// <seealso cref="Text" />
		[LocalizedDescription("LD_TextEditor_Value")]
		[LocalizedCategory("LC_Data")]
		[TypeConverter(typeof(StringConverter))]
		[Bindable(true)]
		[PersistenceIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object Value
		{
			get
			{
				return this.Text;
			}
			set
			{
				// A null value stores an empty string, and any other value stores its ToString
				// result. Reading Value therefore always returns a string.
				this.Text = (value == null) ? string.Empty : value.ToString();
				if (this.DesignMode)
				{
					UpdateDesigner(this, "Text");
				}
			}
		}

		/// <summary>
		/// Determines whether the Value property needs to be streamed in the designer
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeValue()
		{
			return ShouldSerializeText();
		}

		/// <summary>
		/// Resets the Value property to its default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetValue()
		{
			this.Text = string.Empty;
			if(this.DesignMode)
			{
				UpdateDesigner(this, "Value");
			}
		}

		#endregion



		#region Text

		/// <summary>
		/// Gets or sets the value of the <b>WebTextEditor </b>control.
		/// </summary>
		/// <seealso cref="Value" />
		[LocalizedDescription("LD_TextEditor_Text")]
		[LocalizedCategory("LC_Data")]
		public virtual string Text
		{
			get
			{
				// The raw-read flag is consumed here, so it affects only this single read.
				// GetClientText and RenderProps set it just before they read Text.
				bool noNewLines = _noNewLines;
				_noNewLines = false;

				string persistantText = this.PersistantText;

				// Text is returned unchanged at design time, when a raw read was requested, for
				// any non-zero _editType, or when there is no line feed. In every other case,
				// multi-line text is normalized for the client.
				if ( this.DesignMode || noNewLines || this._editType != WebTextEditor.TextEdit || persistantText.IndexOf( '\n' ) < 0 )
				{
					return persistantText;
				}

				// Every line break becomes a CRLF pair. For example, "a\r\nb\nc" becomes
				// "a\r\nb\r\nc", and stray CRs are dropped first so no break is doubled.
				persistantText = persistantText.Replace( "\r", string.Empty ).Replace( "\n", "\r\n" );

				// When the CRLF form would exceed MaxLength, bare LF breaks are kept instead,
				// since each CRLF adds one character per line. For example, with MaxLength 5,
				// "ab\ncd" stays 5 characters instead of growing to 6.
				if ( this.MaxLength > 0 && persistantText.Length > this.MaxLength )
				{
					persistantText = persistantText.Replace( "\r\n", "\n" );
				}

				return persistantText;
			}
			set
			{
				// A null value is stored as an empty string, so the getter never returns null.
				if ( value == null )
				{
					value = string.Empty;
				}
				else if ( this._editType > WebTextEditor.TextEdit
					|| this.TextMode != TextBoxMode.MultiLine )
				{
					// Single-line text and any non-zero _editType cannot hold breaks or tabs. CRs
					// are removed and each LF or tab becomes one space, so "a\r\nb\tc" becomes "a
					// b c".
					value = value.Replace( "\r", string.Empty ).Replace( '\n', ' ' ).Replace( '\t', ' ' );
				}

				this.PersistantText = value;
			}
		}

		/// <summary>
		/// Determines whether the Text property needs to be streamed in the designer
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeText() 
		{
			// Text is written to markup only when it is not empty.
			return this.Text.Length > 0;
		}

		/// <summary>
		/// Resets the Text property to its default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetText()
		{
			this.Text = string.Empty;
			if(this.DesignMode)
			{
				UpdateDesigner(this, "Text");
			}
		}

		/// <summary>
		/// returns the value from the control's view state without normalizing it to client-side requirements.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		protected virtual string PersistantText 
		{
			get
			{
				string text = _persistantText;
				if(text == null)
				{
					// The field is read first. It is set only when view state is disabled, and
					// otherwise the view-state entry under the TextID key "E" is used.
					text = this.ViewState["E"] as string;
				}

				if (text != null)
				{
					return text;
				}
				
				// A missing value reads as an empty string, never as null.
				return string.Empty;
			}
			set
			{
				if ( value == null )
				{
					value = string.Empty;
				}
				else if ( this._editType >= WebTextEditor.NumericEdit && this._editType <= WebTextEditor.Percent )
				{
					value = value.ToUpper( CultureInfo.InvariantCulture );
				}

				// With view state off, outside the designer, the text lives only in the field for
				// this request. Setting value to null stops the ViewState write below.
				if ( this.EnableViewState == false && this.DesignMode == false )
				{
					this._persistantText = value;
					value = null;
				}

				if ( value != null )
				{
					this.ViewState["E"] = value;
				}
				this.UpdateDesigner0();
			}
		}

		#endregion //Text



		#region ClientEvents


		/// <summary>
		/// Gets the client-side events that are associated with the control.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_P_ClientEvents")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual TextEditorClientEvents ClientEvents
		{
			get
			{
				return (TextEditorClientEvents) base.GetClientEventsObject();
			}
		}

		/// <summary>
		/// Returns the new client-side events object by calling the constructor.
		/// </summary>
		/// <returns>A new client-side events object.</returns>
		protected override ClientEventsBase CreateClientEvents()
		{
			return new TextEditorClientEvents(this, this.IsTrackingViewState);
		}

		#endregion //ClientEvents



		#region AutoPostBackFlags

		/// <summary>
		/// Gets the flags that specify which actions will cause the postback. For example, OnFocusOut could be false, where OnEnterKeyPress is true and so on. 
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_WebTextEditor_AutoPostBackFlags")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextEditorAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				// The flags object is created on first use and tracks view state if the control
				// already does. The same lazy pattern is used for Buttons and MultiLine.
				if ( this._autoPostBackFlags == null )
				{
					this._autoPostBackFlags = new TextEditorAutoPostBackFlags(this.IsTrackingViewState);
				}

				return this._autoPostBackFlags;
			}
		}

		/// <summary>
		/// Determines whether the AutoPostBackFlags property needs to be streamed in the designer
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoPostBackFlags() { return this._autoPostBackFlags != null && this._autoPostBackFlags.IsEmpty == false; }

		/// <summary>
		/// Resets the AutoPostBackFlags property to its default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAutoPostBackFlags()
		{
			// Reset runs only when the object exists and is not empty, so calling this never
			// creates the object.
			if ( this.ShouldSerializeAutoPostBackFlags() )
			{
				this.AutoPostBackFlags.Reset();
			}
		}

		#endregion //AutoPostBackFlags



		#region Buttons

		/// <summary>
		/// Gets the default text editor buttons' settings.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_WebTextEditor_Buttons")]
		[LocalizedCategory("LC_Appearance")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual TextEditorButtons Buttons
		{
			get
			{
				if ( this._buttons == null )
				{
					this._buttons = new TextEditorButtons(this, this.IsTrackingViewState);
				}

				return this._buttons;
			}
		}

		/// <summary>
		/// Determines whether the Buttons property needs to be streamed in the designer
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeButtons() { return this._buttons != null && this._buttons.IsEmpty == false; }

		/// <summary>
		/// Resets the Buttons property to its default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtons()
		{
			if ( this.ShouldSerializeButtons() )
			{
				this.Buttons.Reset();
			}
		}

		#endregion //Buttons



		#region MultiLine

		/// <summary>
		/// Gets the default multi-line mode settings.
		/// </summary>
		/// <seealso cref="TextMode" />
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_WebTextEditor_MultiLine")]
		[LocalizedCategory("LC_Appearance")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual MultiLine MultiLine
		{
			get
			{
				if ( this._multiLine == null )
				{
					this._multiLine = new MultiLine(this.IsTrackingViewState);
				}

				return this._multiLine;
			}
		}

		/// <summary>
		/// Determines whether the MultiLine property needs to be streamed in the designer
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeMultiLine() { return this._multiLine != null && this._multiLine.IsEmpty == false; }

		/// <summary>
		/// Resets the MultiLine property to its default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMultiLine()
		{
			if ( this.ShouldSerializeMultiLine() )
			{
				this.MultiLine.Reset();
			}
		}

		#endregion //MultiLine



		#region Private Properties

		/// <summary>
		/// Returns whether the control is enabled
		/// </summary>
		internal bool Enabled0
		{
			get
			{
				Control conrol = this;
				// enabled0 caches the result: 0 means unknown, 1 means enabled, and -1 means
				// disabled. The first ancestor (or this control) that is a disabled WebControl
				// makes the result -1. Reaching the top of the tree makes it 1.
				while ( enabled0 == 0 )
				{
					if ( conrol == null )
					{
						enabled0 = 1;
					}
					else if ( conrol is System.Web.UI.WebControls.WebControl && !((System.Web.UI.WebControls.WebControl)conrol).Enabled )
					{
						enabled0 = -1;
					}
					else
					{
						conrol = conrol.Parent;
					}
				}
				return enabled0 >= 0 ;
			}
		}

		#endregion //Private Properties




		#region Base Class Overrides

		#region CreateRunBot

		/// <summary>
		/// Called within constructor to create run bot
		/// </summary>
		protected override RunBot CreateRunBot()
		{
			return new TextEditorRunBot(this);
		}

		#endregion CreateRunBot

		#region CreateRenderer

		/// <summary>
		/// Returns the new Renderer object.
		/// </summary>
		/// <returns>An object that inherits from the RendererBase class.</returns>
		protected override RendererBase CreateRenderer()
		{
			return new TextEditorRenderer();
		}

		#endregion //CreateRenderer

		#region SaveViewState

		/// <summary>
		/// Saves the view state of the control
		/// </summary>
		/// <returns></returns>
		protected override object SaveAdditionalViewState()
		{
			bool hasState = false;
			// The slot order is Buttons, AutoPostBackFlags, then MultiLine.
			// LoadAdditionalViewState reads the same indexes, so the two methods must change
			// together.
			object[] state = new object[3];

			if ( this._buttons != null )
			{
				if ( (state[0] = ((IStateManager)this._buttons).SaveViewState()) != null )
				{
					hasState = true;
				}
			}
			if ( this._autoPostBackFlags != null )
			{
				if ( (state[1] = ((IStateManager)this._autoPostBackFlags).SaveViewState()) != null )
				{
					hasState = true;
				}
			}
			if ( this._multiLine != null )
			{
				if ( (state[2] = ((IStateManager)this._multiLine).SaveViewState()) != null )
				{
					hasState = true;
				}
			}

			// Returning null when no child saved anything keeps an empty array of nulls out of
			// view state.
			if ( hasState == false )
			{
				return null;
			}

			return state;
		}

		#endregion //SaveViewState

		#region LoadViewState

		/// <summary>
		/// Loads the view state of the control
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadAdditionalViewState(object savedState)
		{
			object[] state = savedState as object[];

			// State that is not an array of at least three items is ignored, and no child state is
			// loaded.
			if ( state == null || state.Length < 3 )
			{
				return;
			}

			// Each child is created on demand through its property, and only when saved state
			// exists for it.
			if ( state[0] != null )
				((IStateManager)this.Buttons).LoadViewState(state[0]);

			if ( state[1] != null )
				((IStateManager)this.AutoPostBackFlags).LoadViewState(state[1]);

			if ( state[2] != null )
				((IStateManager)this.MultiLine).LoadViewState(state[2]);

		}

		#endregion //LoadViewState

		#region TrackViewState

		/// <summary>
		/// Starts saving changes to the view state of the control as delta changes
		/// </summary>
		protected override void TrackViewState()
		{
			// Child objects start tracking only after the base does. Changes made after this point
			// are saved as deltas.
			base.TrackViewState();
			((IStateManager)this.Buttons).TrackViewState();
			((IStateManager)this.AutoPostBackFlags).TrackViewState();
			((IStateManager)this.MultiLine).TrackViewState();
		}

		#endregion //TrackViewState

		#region OnInit
		///<summary>
		/// Raises the <see cref="M:System.Web.UI.Control.Init"/> event.
		///</summary>
		///<param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data. </param>
		///<exception cref="T:System.Web.HttpException">The length of the <see cref="P:System.Web.UI.Control.ID"/> property is greater than 127 characters. </exception>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if ( this.Page != null && !this.DesignMode)
			{
				// Control state is registered so that _value survives postbacks even when view
				// state is disabled.
				this.Page.RegisterRequiresControlState(this);
			}
		}

		#endregion

		#region LoadControlState
		/// <summary>
		/// Delimits the restoration of control state for custom control adapters and control developers building custom controls.
		/// </summary>
		/// <param name="savedState">An <see cref="T:System.Object"/> that represents the control state to be restored.</param>
		/// <remarks> The method <b>LoadControlState</b> is used when handling a page's postback data in conjunction with the <see cref="E:System.Web.UI.Control.Init"/> event.
		/// When an ASP.NET page is first initialized, by default the first state that is loaded is the view state. In addition to the view state there is a control state that is stored on the client between postbacks similar to the view state. 
		/// Unlike the view state, the control state cannot be disabled and persists separately from the view state. 
		/// This control state holds information needed for the control to function properly across requests.</remarks>
		protected override void LoadControlState(object savedState)
		{
			// The whole control-state object is kept as is and returned unchanged by
			// SaveControlState.
			this._value = savedState;
		}

		#endregion

		#region SaveControlState
		/// <summary>
		/// Delimits the saving of control state for custom control adapters and control developers building custom controls.
		/// </summary>
		/// <returns>An <see cref="T:System.Object"/> that represents the control state to be saved.</returns>
		/// <remarks> The method <b>SaveControlState</b> is used when handling a page's postback data in conjunction with the <see cref="E:System.Web.UI.Control.PreRender"/> event.
		/// For information about control state, see <see cref="E:LoadControlState"/>.</remarks>
		protected override object SaveControlState()
		{
			return this._value;
		}

		#endregion
	

		#endregion //Base Class Overrides



		#region Public Events

		/// <summary>
		/// Occurs when the value of the <b>WebTextEditor </b>control is changed.
		/// </summary>
		/// <seealso cref="Value" />
		[LocalizedDescription("LD_WebTextEditor_E_ValueChanged")]
		public event TextEditorValueChangedEventHandler ValueChanged
		{
			add
			{
				base.Events.AddHandler(ServerEvent_ValueChanged, value);
			}
			remove
			{
				base.Events.RemoveHandler(ServerEvent_ValueChanged, value);
			}
		}

		/// <summary>
		/// Occurs when the <see cref="Text"/> property changes.
		/// </summary>
		[LocalizedDescription("LD_WebTextEditor_E_TextChanged")]
		public event EventHandler TextChanged
		{
			add
			{
				base.Events.AddHandler(ServerEvent_TextChanged, value);
			}
			remove
			{
				base.Events.RemoveHandler(ServerEvent_TextChanged, value);
			}
		}

		/// <summary>
		/// Occurs when the <b>Enter</b> key is pressed.
		/// </summary>
		[LocalizedDescription("LD_WebTextEditor_E_EnterKeyPress")]
		public event TextEditorEnterKeyPressEventHandler EnterKeyPress
		{
			add
			{
				base.Events.AddHandler(ServerEvent_EnterKeyPress, value);
			}
			remove
			{
				base.Events.RemoveHandler(ServerEvent_EnterKeyPress, value);
			}
		}

		/// <summary>
		/// Occurs when a custom button is clicked.
		/// </summary>
		/// <seealso cref="Buttons" />
		[LocalizedDescription("LD_WebTextEditor_E_CustomButtonClick")]
		public event EventHandler CustomButtonClick
		{
			add
			{
				base.Events.AddHandler(ServerEvent_CustomButtonClick, value);
			}
			remove
			{
				base.Events.RemoveHandler(ServerEvent_CustomButtonClick, value);
			}
		}

		#endregion //Public Events

		#region Public Events Raisors

		/// <summary>
		/// Raises the trigger for the ValueChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnValueChanged(TextEditorValueChangedEventArgs e)
		{
			TextEditorValueChangedEventHandler h = base.Events[ ServerEvent_ValueChanged ] as TextEditorValueChangedEventHandler;
			if ( h != null )
			{
				h(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="E:TextChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnTextChanged(EventArgs e)
		{
			EventHandler h = base.Events[ServerEvent_TextChanged] as EventHandler;
			if (h != null)
			{
				h(this, e);
			}
		}

		/// <summary>
		/// Raises the trigger for the EnterKeyPress event.
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnEnterKeyPress(EventArgs e)
		{
			TextEditorEnterKeyPressEventHandler h = base.Events[ ServerEvent_EnterKeyPress ] as TextEditorEnterKeyPressEventHandler;
			if ( h != null )
			{
				h(this, e);
			}
		}

		/// <summary>
		/// Raises the CustomButtonClick event.
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnCustomButtonClick(EventArgs e)
		{
			EventHandler h = base.Events[ ServerEvent_CustomButtonClick ] as EventHandler;
			if ( h != null )
			{
				h(this, e);
			}
		}

		#endregion //Public Events Raisors



		#region Private Internal Methods

		internal bool HasButtons
		{
			get
			{
				// The result is cached as 1 or -1 after the first read. At design time it is
				// recomputed on every read, because button and mode settings can change there.
				// Multi-line mode never has buttons.
				if ( this._hasButtons == 0 || this.DesignMode )
				{
					this._hasButtons = (this.Buttons.SpinButtonsDisplay != ButtonDisplay.None || this.Buttons.CustomButtonDisplay != ButtonDisplay.None) && this.TextMode != TextBoxMode.MultiLine ? 1 : -1;
				}

				return this._hasButtons > 0;
			}
		}

		#endregion //Private Internal Methods

		#region Overridden methods

		#region Focus Method
		/// <summary>
		/// Sets focus to this control.
		/// </summary>
		public override void Focus()
		{
			// This only sets a flag. No focus call is made from the server here.
			setFocus = true;
		}
		#endregion
		#endregion Overridden methods

		#region Private Internal Methods

		internal string GetUrl(TextImageButton button, int type, int state)
		{
			return ((TextEditorRunBot)(this.RunBot)).GetUrl(button, type, state);
		}

		#endregion //Private Internal Methods

		#region Private Render Methods

		#region Render

		/// <summary>
		/// Renders the control.
		/// </summary>
		/// <param name="writer"></param>
		protected override void Render(HtmlTextWriter writer)
		{
			// The cached enabled state is cleared before every render, so changes to Enabled on
			// this control or its parents made since the last check are picked up.
			enabled0 = 0;

			if(!this.DesignMode)
			{
				BeforeRenderToClient();
			}
			base.Render(writer);
		}

		#endregion //Render

		#endregion //Private Render Methods

		#region Nongenerated Members

		/// <summary>
		/// Updates the property grid for this non-combobox type editor.
		/// </summary>
		internal void UpdateDesigner0()
		{
			if (this.DesignMode)
			{
				UpdateDesigner(this, "Text");
				UpdateDesigner(this, "Value");

				string[] properties = GetExtraPropertiesToUpdate();

				if ( properties != null )
				{
					// The extra names come from GetExtraPropertiesToUpdate. A null array means
					// there is nothing beyond Text and Value.
					for ( int i = properties.Length -1; i >= 0; i-- )
					{
						UpdateDesigner( this, properties[ i ] );
					}
				}
			}
		}

		/// <summary>
		/// Should return any additional property names which should be updated in the designer.
		/// </summary>
		protected virtual string[] GetExtraPropertiesToUpdate()
		{
			return null;
		}

		#region UpdateDesigner
		internal static void UpdateDesigner( System.Web.UI.WebControls.WebControl control, string propName )
		{
			System.ComponentModel.ISite site = control.Site;
			// Without a site there is no designer to notify, so the method returns without doing
			// anything.
			if ( site == null ) return;
			object changeService = null;
			object host = site.GetService( typeof( IDesignerHost ) );
			if ( host is IDesignerHost )
			{
				changeService = ((IDesignerHost)host).GetService( typeof( IComponentChangeService ) );
				if ( changeService is IComponentChangeService )
				{
					// A null property name sends a change notice for the whole component.
					MemberDescriptor descriptor = propName == null ? null : TypeDescriptor.GetProperties( control )[ propName ];
					((IComponentChangeService)changeService).OnComponentChanged(control, descriptor, null,null );
				}
			}
		}
		#endregion //UpdateDesigner

		#region ValidateCss
		internal static string ValidateCss( string css )
		{
			if ( css != null )
			{
				// Commas and both quote characters are rejected with a NotSupportedException. Null
				// passes through unchanged. The same rule applies to every CSS class setter.
				if ( css.IndexOf( ',' ) >= 0 || css.IndexOf( '"' ) >= 0 || css.IndexOf( '\'' ) >= 0 )
				{
					string m = SR.GetString( "LS_TextEditor_CssClassException" );
					throw new NotSupportedException( m );
				}
			}
			return css;
		}
		#endregion //ValidateCss

		#region ToClientString
		internal string ToClientString( char ch )
		{
			// A backslash or double quote is escaped with a leading backslash. Any other character
			// is returned as is.
			if(ch  == '\\' || ch == '\"')
			{
				return "\\" + ch;
			}
			return ch.ToString( CultureInfo.InvariantCulture );
		}

		internal string ToClientString( string s )
		{
			// The loop scans from the end, so inserting a backslash never shifts the characters
			// that are still to be checked. For example, a\"b becomes a\\\"b.
			for ( int i = s.Length - 1; i >= 0; i-- )
			{
				if ( s[ i ] == '\\' || s[ i ] == '\"' )
				{
					s = s.Substring( 0, i ) + "\\" + s.Substring( i );
				}
			}

			return s;
		}

		#endregion //ToClientString

		#region ToElementValue
		internal string ToElementValue( string s )
		{
			// Ampersands and double quotes are entity-encoded only for a multi-line editor with
			// _editType 0. The ampersand is replaced first so the new "&quot;" is not encoded
			// again.
			if ( this._editType == WebTextEditor.TextEdit
				&& this.TextMode == TextBoxMode.MultiLine )
			{
				s = s.Replace( "&", "&amp;" ).Replace( "\"", "&quot;" );
			}

			return s;
		}
		#endregion //ToElementValue



		#region ISupportSpellCheck methods

		bool ISupportSpellCheck.EnableSpellChecking
		{
			get
			{
				// Spell checking is off for password mode and for any non-zero _editType.
				if ( this.TextMode == TextBoxMode.Password || this._editType > WebTextEditor.TextEdit )
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		string ISupportSpellCheck.ClientSideObjectDelegate
		{
			get
			{
				return "$find";
			}
		}
		string ISupportSpellCheck.ClientSideGetTextDelegate
		{
			get
			{
				return "get_value";
			}
		}
		string ISupportSpellCheck.ClientSideSetTextDelegate
		{
			get
			{
				return "set_value";
			}
		}

		#endregion

		#region BackwardCompatibility
		#region Methods

		#region GetClientText
		/// <summary>
		/// Returns the value to be sent back to client.<p></p>
		/// This value will be passed to the client side in the serialize method.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string GetClientText()
		{
			// The flag makes the next Text read return the stored text without adding CRLF pairs.
			_noNewLines = true;
			return this.Text;
		}
		#endregion

		#region BeforeRenderToClient
		///<summary>
		/// Called before the control is rendered to the client.
		/// </summary>		
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual void BeforeRenderToClient()
		{

		}
		#endregion

		#region RenderProps
		///<summary>
		/// Appends the text to be sent to the client to the specified builder.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void RenderProps(StringBuilder str)
		{
			_noNewLines = true;
			str.Append(this.Text);
		}
		#endregion
		#endregion

		#region SetPostValue
		///<summary>
		/// Called to set the value after the text on the client is changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal virtual void SetPostValue(string value)
		{
			// Posted text goes through Value, so it gets the same null handling, line-break rules
			// and designer updates as any other assignment.
			this.Value = value;
		}
		#endregion

		#endregion BackwardCompatibility

		#region IPasswordContainer Members

		/// <summary>
		/// Returns whether the IGControl instance wraps an editor with ability to be converted to password edit and back to text.
		/// </summary>
		/// <returns>Returns whether the IGControl instance has ability to be converted to password edit and back to text</returns>
		bool IPasswordContainer.IsInPasswordMode()
		{
			return TextMode == TextBoxMode.Password;
		}

		/// <summary>
		/// Returns the properties which values must be encripted.
		/// </summary>
		string[] IPasswordContainer.GetPasswordProperty()
		{
			// Both Text and Value are reported, because Value reads and writes through Text.
			return "Text,Value".Split(',');
		}

		#endregion

		#endregion //Nongenerated Members
        }
}
