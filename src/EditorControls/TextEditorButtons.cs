using System;
using System.Text;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;


namespace Infragistics.Web.UI.EditorControls 
{
	#region TextEditorButtons

	/// <summary>
	/// Specifies the display behaviour for the spin buttons and custom button of the editor control.
	/// </summary>
	public class TextEditorButtons : ObjectBase
	{
		#region Constants

		/// <summary>
		/// The one-letter keys name the entries in this object's saved state and must stay unique
		/// within the class. The letters are not in alphabetical order, and some letters are
		/// skipped.
		/// </summary>
		private const string SpinButtonsDisplayID = "A";
		private const string EnsureFocusID = "B";
		private const string SpinOnArrowKeysID = "D";
		private const string SpinDelayID = "E";
		private const string SpeedUpRateID = "F";
		private const string SpinOnReadOnlyID = "G";
		private const string ButtonImgCssClassID = "L";
		private const string InlineRenderingID = "I";
		private const string ButtonCssClassID = "J";
		private const string ButtonFocusCssClassID = "M";
		private const string ButtonHoverCssClassID = "N";
		private const string ButtonPressedCssClassID = "O";
		private const string ButtonDisabledCssClassID = "P";
		private const string SpinWrapID = "Q";
		private const string CellSpacingID = "R";
		private const string ListOfValuesID = "S";
		private const string ButtonSizeCssClassID = "T";
		private const string CustomButtonDisplayID = "U";
		private const string CustomButtonHotKeysID = "Y";

        /// <summary>
        /// These keys share the same key space as the ones above.
        /// </summary>
        private const string InnerCssClassID = "V";
        private const string InnerFocusCssClassID = "W";
        private const string InnerHoverCssClassID = "Z";

		/// <summary>
		/// This default is used by the SpinDelay getter, its DefaultValue attribute and the IsEmpty
		/// test, so all three stay in step.
		/// </summary>
		private const int DefSpinDelay = 200;
		/// <summary>
		/// This default is used by the hot-key getter, its DefaultValue attribute and the IsEmpty
		/// test. Changing it also changes which value counts as "not set".
		/// </summary>
		private const string DefCustomButtonHotKeys = "Ctrl+UpArrow,Ctrl+DownArrow,Ctrl+Space";
		#endregion //Constants
		#region Private Members

		TextImageButton _upperSpinButton;
        TextImageButton _lowerSpinButton;
        TextImageButton _customButton;

		/// <summary>
		/// CustomButtonDisplay is compared against this field rather than a constant, so the owner
		/// can move the baseline that decides serialization, reset and emptiness.
		/// </summary>
		internal ButtonDisplay DefaultCustomButtonDisplay = ButtonDisplay.None;

		/// <summary>
		/// The owner can be null. Only ResetCustomButtonDisplay reads it, and that method checks it
		/// first.
		/// </summary>
		internal WebTextEditor owner;

		#endregion //Private Members

		#region Constructor
		internal TextEditorButtons(WebTextEditor owner, bool trackViewState)
			: base(trackViewState) 
		{
			this.owner = owner;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the css class name for all three buttons.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_ButtonCssClass")]
		public string ButtonCssClass
		{
			get
			{
				return this.GetValue(ButtonCssClassID, string.Empty);
			}
			set
			{
				// The class name is passed through WebTextEditor.ValidateCss before it is stored,
				// and the same is done for the other CSS class setters below.
				this.SetValue(ButtonCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three buttons when the parent control has focus.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_ButtonFocusCssClass")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string ButtonFocusCssClass
		{
			get
			{
				return this.GetValue(ButtonFocusCssClassID, string.Empty);
			}
			set
			{
				this.SetValue(ButtonFocusCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three buttons when hovered over.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_ButtonHoverCssClass")]
		[DefaultValue("")]
		public string ButtonHoverCssClass
		{
			get
			{
				return this.GetValue(ButtonHoverCssClassID, string.Empty);
			}
			set
			{
				this.SetValue(ButtonHoverCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three buttons when they appear pressed.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_ButtonPressedCssClass")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string ButtonPressedCssClass
		{
			get
			{
				return this.GetValue(ButtonPressedCssClassID, string.Empty);
			}
			set
			{
				this.SetValue(ButtonPressedCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three buttons when disabled.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_ButtonDisabledCssClass")]
		public string ButtonDisabledCssClass
		{
			get
			{
				return this.GetValue(ButtonDisabledCssClassID, string.Empty);
			}
			set
			{
				this.SetValue(ButtonDisabledCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three buttons when a custom width or height have been specified.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_ButtonSizeCssClass")]
		[NotifyParentProperty(true)]
		public string ButtonSizeCssClass
		{
			get
			{
				return this.GetValue(ButtonSizeCssClassID, string.Empty);
			}
			set
			{
				// The value is stored exactly as given.
				this.SetValue(ButtonSizeCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three buttons when not hovered over or focused.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_InnerCssClass")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string InnerCssClass
		{
			get
			{
                return this.GetValue(InnerCssClassID, string.Empty);
			}
			set
			{
                this.SetValue(InnerCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three buttons when the control is focused.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_InnerFocusCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string InnerFocusCssClass
		{
			get
			{
                return this.GetValue(InnerFocusCssClassID, string.Empty);
			}
			set
			{
                this.SetValue(InnerFocusCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three buttons when hovered over.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_InnerHoverCssClass")]
		[DefaultValue("")]
		public string InnerHoverCssClass
		{
			get
			{
                return this.GetValue(InnerHoverCssClassID, string.Empty);
			}
			set
			{
                this.SetValue(InnerHoverCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the css class name for all three images.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_ButtonImgCssClass")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string ButtonImgCssClass
		{
			get
			{
				return this.GetValue(ButtonImgCssClassID, string.Empty);
			}
			set
			{
				this.SetValue(ButtonImgCssClassID, WebTextEditor.ValidateCss(value));
			}
		}

		/// <summary>
		/// Gets or sets the list of values displayed in the drop-down portion of the custom button. 
		/// </summary>
		/// <remarks>
		/// <para class="body">Format of this property is: V1|V2|V3. The editor must not contain a pipe character (|). To represent a pipe within the editor, type '&pipe;'</para>
		/// </remarks> 
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_ListOfValues")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.StringListWithPipesUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public string ListOfValues
		{
			get
			{
				return this.GetValue(ListOfValuesID, string.Empty);
			}
			set
			{
				this.SetValue(ListOfValuesID, value);
			}
		}

		/// <summary>
		/// Gets or sets a list of hotkeys that will trigger an event to display and hide the favorites list. This property replaces the FavoritesHotKeys property.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_CustomButtonHotKeys")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefCustomButtonHotKeys)]
		public string CustomButtonHotKeys
		{
			get
			{
				return this.GetValue(CustomButtonHotKeysID, DefCustomButtonHotKeys);
			}
			set
			{
				this.SetValue(CustomButtonHotKeysID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies when the spin buttons are visible to the user. The spin buttons are the up and down arrows used to change the Value of the editor when it is a numeric editor. 
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_SpinButtonsDisplay")]
		[NotifyParentProperty(true)]
		[DefaultValue(ButtonDisplay.None)]
		public ButtonDisplay SpinButtonsDisplay
		{
			get
			{
				return (ButtonDisplay)this.GetValue(SpinButtonsDisplayID, ButtonDisplay.None);
			}
			set
			{
				this.SetValue(SpinButtonsDisplayID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies when the custom button is visible to the user. The custom button is the custom arrow to the right of the spin buttons.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_CustomButtonDisplay")]
		public ButtonDisplay CustomButtonDisplay
		{
			get
			{
				return (ButtonDisplay)this.GetValue(CustomButtonDisplayID, ButtonDisplay.None);
			}
			set
			{
				this.SetValue(CustomButtonDisplayID, value);
			}
		}

		/// <summary>
		/// Returns whether the <see cref="WebTextEditor.CustomButtonDisplay"/> should be serialized to the client. This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeCustomButtonDisplay()
		{
			// CustomButtonDisplay is compared with the instance default instead of a fixed value,
			// because the attribute list carries no DefaultValue for it.
			return (this.CustomButtonDisplay != this.DefaultCustomButtonDisplay);
		}

		/// <summary>
		/// Resets the <see cref="CustomButtonDisplay"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetCustomButtonDisplay()
		{
			// Setting the property stores the default explicitly instead of removing the entry.
			this.CustomButtonDisplay = this.DefaultCustomButtonDisplay;

			// The designer is told about the change only when an owner was passed in.
			if (this.owner != null)
			{
				WebTextEditor.UpdateDesigner(this.owner, "Buttons");
			}
		}

		/// <summary>
		/// Sets the delay amount in milliseconds that controls how fast the spin buttons increment or decrement the Value property of the editor when the buttons are kept depressed. The default value assigned to the SpinDelay property is 200, which means that the spin buttons will increment or decrement their value at 200-millisecond intervals when depressed.
		/// </summary>
		[DefaultValue(DefSpinDelay)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_SpinDelay")]
		public int SpinDelay
		{
			get
			{
				return this.GetValue(SpinDelayID, DefSpinDelay);
			}
			set
			{
				this.SetValue(SpinDelayID, value);
			}
		}

		/// <summary>
		/// Sets the rate to speed up or slow down the change (up or down) in the editor's Value property when the spin buttons are rapidly pressed (or pressed and held). Use a positive integer with SpeedUpRate to invoke speed-up value changes. For slowed value changes, use numbers from -1 to -4.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_SpeedUpRate")]
		[DefaultValue(3)]
		public int SpeedUpRate
		{
			get
			{
				return this.GetValue(SpeedUpRateID, 3);
			}
			set
			{
                // The value is clamped to the range -3 to 6 before it is stored. For example, 10
                // is stored as 6 and -5 is stored as -3.
                if (value < -3)
                    value = -3;
				if (value > 6)
					value = 6;
				this.SetValue(SpeedUpRateID, value);
			}
		}

		/// <summary>
		/// Gets or sets a Boolean value that determines if the up and down arrow keys are enabled to increment and decrement the editor's Value property. Unless your application requires that these arrow keys be disabled, it is best to leave the SpinOnArrowKeys property set to its default value of True.
		/// </summary>
		/// <remarks>
		/// <para class="body">When enabled (True), pressing the up arrow key on the keyboard increments the editor's value, and the down arrow key decrements the value.</para>
		/// </remarks>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.TextEditorButtons.SpinOnReadOnly"/>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_SpinOnArrowKeys")]
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		public bool SpinOnArrowKeys
		{
			get
			{
				return this.GetValue(SpinOnArrowKeysID, true);
			}
			set
			{
				this.SetValue(SpinOnArrowKeysID, value);
			}
		}

		/// <summary>
		/// Gets or sets a Boolean value that allows the up and down arrow keys to increment and decrement the editor's Value property when the editor is isn read-only state. If set to False, the arrow keys will not react to an arrow key being pressed.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_SpinOnReadOnly")]
		[DefaultValue(false)]
		public bool SpinOnReadOnly
		{
			get
			{
				return this.GetValue(SpinOnReadOnlyID, false);
			}
			set
			{
				this.SetValue(SpinOnReadOnlyID, value);
			}
		}

		/// <summary>
		/// Gets or sets a Boolean value that specifies if the editor should attempt to maintain the focus when users chose to use mouse clicks to activate the spin buttons.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_EnsureFocus")]
		public bool EnsureFocus
		{
			get
			{
				return this.GetValue(EnsureFocusID, false);
			}
			set
			{
				this.SetValue(EnsureFocusID, value);
			}
		}

		/// <summary>
		/// Indicates if the spin buttons image and the text editor are rendered on the same line (True) or on separate lines (False).
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_InlineRendering")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool InlineRendering
		{
			get
			{
				return this.GetValue(InlineRenderingID, false);
			}
			set
			{
				this.SetValue(InlineRenderingID, value);
			}
		}

		/// <summary>
		/// Indicates if the range should be repeated as it is exceeded (Wrap=True) or if it should stop at the maximum or minimum values (Wrap=False). Ignored if either the SpinIncrement property or the Value property are non-zero.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_SpinWrap")]
		[NotifyParentProperty(true)]
		public bool SpinWrap
		{
			get
			{
				return this.GetValue(SpinWrapID, false);
			}
			set
			{
				this.SetValue(SpinWrapID, value);
			}
		}

		/// <summary>
		/// Gets or sets the space (in pixels) that defines the separation height between a spin button and the button precisely below it, and the separation between the spin buttons and the text editor element in an editor. By specifying a separating height between the different elements of an editor, such as the two spin buttons and the editor box itself. Professionals call this defining a visual differentiator.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_CellSpacing")]
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		public int CellSpacing
		{
			get
			{
				return this.GetValue(CellSpacingID, 0);
			}
			set
			{
				this.SetValue(CellSpacingID, value);
			}
		}

		

		/// <summary>
		/// Returns the object that manages behavior of the up spin button. This is a reference to a live object. This member is for internal use only.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_UpperSpinButton")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public TextImageButton UpperSpinButton
		{
			get
			{
                    if (this._upperSpinButton == null)
                    {
                        // The button is created lazily and starts tracking changes when this
                        // object is already tracking them. It only tracks when this object was
                        // constructed with tracking on or TrackViewState has already run.
                        this._upperSpinButton = new TextImageButton(IsTrackingViewState);


                    }
				return this._upperSpinButton;
			}
		}

		/// <summary>
		/// Returns whether the spin button object should be serialized to the client. This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeUpperSpinButton()
		{
			// A button that was never created, or one that holds no data, is not persisted.
			return (this._upperSpinButton != null && !this._upperSpinButton.IsEmpty);
		}

		/// <summary>
		/// Resets the UpperSpinButton property to its default value. This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetUpperSpinButton()
		{
			// Reset runs only on a button that already exists and holds data, so calling this
			// never creates a button.
			if (this.ShouldSerializeUpperSpinButton())
				this.UpperSpinButton.Reset();
		}

		/// <summary>
		/// Returns the object that manages behavior of the lower spin button. This is a reference to a live object. This member is for internal use only.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_LowerSpinButton")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TextImageButton LowerSpinButton
		{
			get
			{
                    if (this._lowerSpinButton == null)
                        this._lowerSpinButton = new TextImageButton(IsTrackingViewState);
				return this._lowerSpinButton;
			}
		}

		/// <summary>
		/// Returns whether the lower spin button object should be serialized to the client. This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLowerSpinButton()
		{
			return (this._lowerSpinButton != null && !this._lowerSpinButton.IsEmpty);
		}

		/// <summary>
		/// Resets the LowerSpinButton property to its default value. This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetLowerSpinButton()
		{
			if (this.ShouldSerializeLowerSpinButton())
				this.LowerSpinButton.Reset();
		}

		/// <summary>
		/// Returns the object that manages behavior of the Custom button. This is a reference to a live object. This member is for internal use only.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_TextEditorButtons_CustomButton")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TextImageButton CustomButton
		{
			get
			{
					if (this._customButton == null)
                        this._customButton = new TextImageButton(IsTrackingViewState);
				
				return this._customButton;
			}
		}

		/// <summary>
		/// Returns whether the custom button object should be serialized to the client. This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCustomButton()
		{
			return (this._customButton != null && !this._customButton.IsEmpty);
		}

		/// <summary>
		/// Resets the CustomButton property to its default value. This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetCustomButton()
		{
			if (this.ShouldSerializeCustomButton())
				this.CustomButton.Reset();
		}
		#endregion Properties





		#region Methods


		
		#region GetListValueAtIndex

		/// <summary>
		/// Returns the list value at the specified index.
		/// </summary>
		/// <param name="index">Index position – 0 to list count -1.</param>
		/// <returns>Value of list item.</returns>
		public string GetListValueAtIndex(int index)
		{
			string lov = this.ListOfValues;
			// This early return is needed because Split on an empty string returns one empty item,
			// which would otherwise read as a list of one empty value.
			if (lov.Length == 0) return null;

			string[] items = lov.Split('|');
			// An index outside the list returns null instead of throwing.
			if (index >= items.Length || index < 0) return null;

			// The stored form escapes pipes as "&pipe;". For example, with "a|b&pipe;c", index 1
			// returns "b|c".
			return items[index].Replace("&pipe;", "|");
		}
		#endregion //GetListValueAtIndex

		#region SetListValueAtIndex

		/// <summary>
		/// Sets the list value at the specified index.
		/// </summary>
		/// <param name="index">Index position – 0 to list count -1.</param>
		/// <param name="value">New value for the list item.</param>
		/// <returns>true if item replaced or false if item not found.</returns>
		public bool SetListValueAtIndex(int index, string value)
		{
			string lov = this.ListOfValues;
			// An empty list has no items, so any index is "not found", and 0 does not match here
			// either.
			if (lov.Length == 0) return false;

			string[] items = lov.Split('|');
			if (index >= items.Length || index < 0) return false;

			// A null value is stored as an empty item. A pipe inside the value is escaped so that
			// it does not split the item in two.
			items[index] = (value ?? string.Empty).Replace("|", "&pipe;");

			// The flag puts a separator before every item except the first, so the list gets no
			// leading or trailing pipe.
			bool sep = false;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < items.Length; i++)
			{
				if (sep) sb.Append('|');
				sep = true;
				sb.Append(items[i]);
			}
			this.ListOfValues = sb.ToString();
			return true;

		}
		#endregion //SetListValueAtIndex

		#region InsertListValueAtIndex
		/// <summary>
		/// Inserts the list value at the specified index.
		/// </summary>
		/// <param name="index">Index position – 0 to list count -1. Set to -1 to append to end.</param>
		/// <param name="value">New value for the list item.</param>
		public void InsertListValueAtIndex(int index, string value)
		{
			// A null value throws here. Pipes in the value are escaped before it is stored.
			value = value.Replace("|", "&pipe;");

			string lov = this.ListOfValues;
			if (lov.Length == 0)
			{
				// On an empty list the value becomes the only item, whatever the index.
				this.ListOfValues = value;
				return;
			}

			string[] items = lov.Split('|');
			int c = items.Length;

			// A negative index means append, because it becomes the count and no loop position
			// matches it.
			if (index < 0) index = c;

			bool sep = false;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < c; i++)
			{
				if (sep) sb.Append('|');
				// The new value is written ahead of the item currently at the index, so that item
				// and all later ones shift right. For example, inserting "x" at 1 in "a|b|c" gives
				// "a|x|b|c".
				if (i == index)
				{
					sb.Append(value).Append('|');
				}
				sep = true;
				sb.Append(items[i]);
			}

			// An index at or past the count appends to the end. For example, inserting "x" at 5 in
			// "a|b" gives "a|b|x".
			if (index >= c)
			{
				if (sep) sb.Append('|');
				sb.Append(value);
			}

			this.ListOfValues = sb.ToString();
		}
		#endregion //InsertListValueAtIndex

		#region RemoveListValueAtIndex
		/// <summary>
		/// Removes the list value at the specified index.
		/// </summary>
		/// <param name="index">Index position – 0 to list count -1.</param>
		/// <returns>true if item removed or false if item not found.</returns>
		public bool RemoveListValueAtIndex(int index)
		{
			string lov = this.ListOfValues;
			// An empty list has nothing to remove, so this returns false without splitting.
			if (lov.Length == 0) return false;

			string[] items = lov.Split('|');
			if (index >= items.Length || index < 0) return false;

			bool sep = false;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < items.Length; i++)
			{
				// Only the item at the index is skipped, and the others keep their order. Removing
				// the last remaining item leaves an empty string, which reads as an empty list.
				if (i != index)
				{
					if (sep) sb.Append('|');
					sep = true;
					sb.Append(items[i]);
				}
			}

			this.ListOfValues = sb.ToString();
			return true;
		}
		#endregion //RemoveListValueAtIndex

		#region RemoveListValue
		/// <summary>
		/// Removes the specified item from the style library editors list of values and returns the number of occurences removed.
		/// </summary>
		/// <param name="value">Value of the items to remove.</param>
		/// <returns>number of occurences removed.</returns>
		public int RemoveListValue(string value)
		{
			string lov = this.ListOfValues;
			if (lov.Length == 0) return 0;

			string[] items = lov.Split('|');
			// The value is escaped the same way stored items are, so that values containing a pipe
			// can match.
			value = value.Replace("|", "&pipe;");

			int removeCount = 0;
			bool sep = false;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < items.Length; i++)
			{
				// The comparison is ordinal and case-sensitive, and every matching item is
				// removed, not just the first.
				if (items[i].Equals(value))
					removeCount++;
				else
				{
					if (sep) sb.Append('|');
					sep = true;
					sb.Append(items[i]);
				}
			}

			// The property is written only when something was removed, so a call that finds no
			// match leaves the stored state untouched.
			if (removeCount > 0)
				this.ListOfValues = sb.ToString();

			return removeCount;
		}
		#endregion //RemoveListValue 

		#endregion //Methods





		#region Overrides

		#region ToString
		/// <summary>
		/// Returns a description of the spin button and custom button display settings.
		/// </summary>
		public override string ToString()
		{
			string text = SR.GetString("LS_TextEditor_TextEditorButtons_ToString");
			// The format is applied only when both placeholders are present. Otherwise the
			// localized text is returned as it is, which avoids a FormatException from a string
			// without placeholders.
			if (text.IndexOf("{0}") >= 0 && text.IndexOf("{1}") >= 0)
				text = string.Format(text, this.SpinButtonsDisplay.ToString(), this.CustomButtonDisplay.ToString());
			return text;
		}
		#endregion //ToString

        #region IsEmpty
		/// <summary>
		/// <see cref="ObjectBase.IsEmpty"/>
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// A spin button or the custom button holding data makes the object non-empty
				// before any other check.
				if (this.ShouldSerializeUpperSpinButton() || this.ShouldSerializeLowerSpinButton() || this.ShouldSerializeCustomButton()) return false;

				// When no data can be held, the object reports empty without reading the
				// properties.
				if (!this.IsDataPossible) return true;


				// Each term compares a property with the same default its getter returns, so a
				// property added to the class must also be added here.
				return (this.SpinDelay == DefSpinDelay &&
					this.SpeedUpRate == 3 &&
					this.SpinOnArrowKeys == true &&
					this.SpinOnReadOnly == false &&
					this.EnsureFocus == false &&
					this.SpinButtonsDisplay == ButtonDisplay.None &&
					this.InlineRendering == false &&
					this.SpinWrap == false &&
					this.CellSpacing == 0 &&
					this.ButtonCssClass.Length == 0 &&
					this.ButtonHoverCssClass.Length == 0 &&
					this.ButtonPressedCssClass.Length == 0 &&
					this.ButtonDisabledCssClass.Length == 0 &&
					this.ButtonSizeCssClass.Length == 0 &&
					this.ButtonFocusCssClass.Length == 0 &&
                    this.InnerCssClass.Length == 0 &&
                    this.InnerHoverCssClass.Length == 0 &&
                    this.InnerFocusCssClass.Length == 0 &&
					this.ListOfValues.Length == 0 &&
					this.CustomButtonDisplay == this.DefaultCustomButtonDisplay &&
					this.CustomButtonHotKeys.Equals(DefCustomButtonHotKeys));
			}
		}
        #endregion //IsEmpty

		#region Save/Load State/TrackViewState

		
		#region SaveViewState

		/// <summary>
		/// <see cref="ObjectBase.SaveViewState"/>
		/// </summary>
		protected override object SaveViewState()
		{
			object baseState = base.SaveViewState();
			// Slot 0 holds the base state, and slots 1 to 3 hold the upper spin, lower spin and
			// custom button states.
			object[] savedState = new object[4];
			bool saveChanges	= false;

			// A button that was never created adds no state, and creating it here would be wasted
			// work.
			if (this._upperSpinButton != null)
			{
				savedState[1] = ((IStateManager)this._upperSpinButton).SaveViewState();
				if (savedState[1] != null)
					saveChanges = true;
			}
            if (this._lowerSpinButton != null)
            {
                savedState[2] = ((IStateManager)this._lowerSpinButton).SaveViewState();
                if (savedState[2] != null)
                    saveChanges = true;
            }
            if (this._customButton != null)
            {
                savedState[3] = ((IStateManager)this._customButton).SaveViewState();
                if (savedState[3] != null)
                    saveChanges = true;
            }
			

			// When no button changed, only the base state is returned. LoadViewState tells the two
			// shapes apart by checking for an object array of length 4.
			if (saveChanges == false)
				return baseState;

			savedState[0] = baseState;

			return savedState;
		}
		#endregion //SaveViewState

		#region LoadViewState

		/// <summary>
		/// <see cref="ObjectBase.LoadViewState"/>
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			// Null means nothing was saved, so there is nothing to restore.
			if (savedState == null) return;

			object baseState = savedState;
			object[] graphicsState = savedState as object[];
			// Only a four-slot array is taken as the combined form. Anything else is passed whole
			// to the base class.
			if (graphicsState != null && graphicsState.Length == 4)
			{
				baseState = graphicsState[0];

				// The button getters create a button only when its slot has saved state.
				if (graphicsState[1] != null)
					((IStateManager)this.UpperSpinButton).LoadViewState(graphicsState[1]);
                if (graphicsState[2] != null)
                    ((IStateManager)this.LowerSpinButton).LoadViewState(graphicsState[2]);
                if (graphicsState[3] != null)
                    ((IStateManager)this.CustomButton).LoadViewState(graphicsState[3]);
			}

			if (baseState != null)
				base.LoadViewState(baseState);
		}
		#endregion //LoadViewState

		#region TrackViewState

		/// <summary>
		/// <see cref="ObjectBase.TrackViewState"/>
		/// </summary>
		protected override void TrackViewState()
		{
			// Base tracking starts first. Reading the three getters then creates every button, so
			// all of them record changes from this point on.
			base.TrackViewState();

			((IStateManager)this.UpperSpinButton).TrackViewState();
            ((IStateManager)this.LowerSpinButton).TrackViewState();
			((IStateManager)this.CustomButton).TrackViewState();
		}
		#endregion //TrackViewState

		#endregion //Save/Load State/TrackViewState

		#endregion //Overrides
	}

	#endregion //TextEditorButtons

	#region TextImageButton
	/// <summary>
	/// Represents the object that manages behavior of the spin buttons. 
	/// </summary>
	/// <remarks>
	/// <para class="body">The editor adds two spin buttons on the right side of the editor, displaying an up button and a down button. When users click the up spin button, the editor's Value increases (the editor's Value decreases when the down button is clicked). The position of the spin buttons is in the middle of the editor box, up and down. By default, these arrow buttons are grey and have 3D borders giving the user a visual clue that the buttons have been 'pressed'.</para>
	/// </remarks>
	public class TextImageButton : DisabledImageButton
	{
		#region Constants
		/// <summary>
		/// This key is added to the keys used by the base class. "A2" keeps it apart from the
		/// single-letter keys.
		/// </summary>
		private const string TextID = "A2";
		#endregion //Constants

		#region Constructor

		internal TextImageButton(bool trackViewState) : base(trackViewState) 
		{
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the button text to be used for the spin buttons or custom button. This
		/// setting is ignored if an ImageUrl is set.
		/// </summary>
		[LocalizedDescription("LD_TextEditor_SpinButton_Text")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string Text
		{
			get
			{
				return this.GetValue(TextID, string.Empty);
			}
			set
			{
				this.SetValue(TextID, value);
			}
		}

		/// <summary>
		/// This setting is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;
			}
		}
		#endregion //Properties

		#region Overrides


		#region IsEmpty
		/// <summary>
		/// <see cref="ObjectBase.IsEmpty"/>
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// Where no data can be held, the button is empty regardless of its Text or base
				// settings.
				if (!this.IsDataPossible) return true;

				// The button is empty only when the base settings are empty and no text is set.
				return (base.IsEmpty && this.Text.Length == 0);
			}
		}
		#endregion //IsEmpty

		#endregion //Overrides
	}

	#endregion //TextImageButton

}
