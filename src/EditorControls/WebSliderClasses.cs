using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

using Infragistics.Web.UI.EditorControls;

[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.EditorControls.SliderAssemblyRef.SliderFolder + "." + Infragistics.Web.UI.EditorControls.SliderAssemblyRef.SliderBehavior, "text/javascript")]

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// Assembly information
	/// </summary>
	/// <exclude />
	internal class SliderAssemblyRef
	{
		#region SliderTypeName
		/// <summary>
		/// The slider type name
		/// </summary>
		internal const string SliderTypeName = "Infragistics.Web.UI.WebSlider";
		#endregion SliderTypeName

		#region SliderBehavior
		/// <summary>
		/// The client script file name
		/// </summary>
		internal const string SliderBehavior = "igSlider.js";
		#endregion SliderBehavior

		#region SliderFolder
		/// <summary>
		/// The JS Client folder name
		/// </summary>
		internal const string SliderFolder = "Infragistics.Web.UI.EditorControls.WebSlider.js";
		#endregion SliderFolder

		#region SliderFolder_release
		/// <summary>
		/// The JS Client folder name
		/// </summary>
		internal const string SliderFolder_release = "Infragistics.Web.UI.EditorControls.WebSlider.js_obf";
		#endregion
	}

    /// <summary>
    /// Event arguments for the <see cref="WebSlider.ValueChanged"/> event.
    /// </summary>
    public class SliderValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// When _thumb2 is true, both the old and the new value belong to the secondary thumb, not
        /// the primary one.
        /// </summary>
        private object      _newValue;
        private object      _oldValue;
        private bool        _thumb2;

        /// <summary>
        /// The constructor is internal, so only this assembly creates these arguments.
        /// </summary>
        internal SliderValueChangedEventArgs( object newValue, object oldValue, bool thumb2 )
        {
            _newValue = newValue;
            _oldValue = oldValue;
            _thumb2 = thumb2;
        }

        /// <summary>
        /// Gets the previous value of the slider, or its secondary thumb if <see cref="IsSecondaryThumb"/> returns 'true' for this event.
        /// </summary>
        public object OldValue
        {
            get { return _oldValue; }
        }

        /// <summary>
        /// Gets the new value of the slider, or its secondary thumb if <see cref="IsSecondaryThumb"/> returns 'true' for this event.
        /// </summary>
        public object NewValue
        {
            get { return _newValue; }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the event was raised by the slider's primary or secondary thumb.
        /// </summary>
        public bool IsSecondaryThumb
        {
            get { return _thumb2; }
        }
    }

    /// <summary>
    /// Event arguments for the <see cref="WebSlider.FormatTickmarkLabel"/> event.
    /// </summary>
    public class SliderFormatTickmarkLabelEventArgs : EventArgs
    {
        private object _value;
        private string _label;
        private double _percent;
        private int _labelID;
        private bool _leftTop;

        /// <summary>
        /// These arguments are created empty and filled through Initialize, which overwrites every
        /// field. One instance can therefore be refilled for each label in turn.
        /// </summary>
        internal SliderFormatTickmarkLabelEventArgs()
        {
        }

        internal void Initialize( object value, string label, double percent, int labelID, bool leftTop )
        {
            _value = value;
            _label = label;
            _percent = percent;
            _labelID = labelID;
            _leftTop = leftTop;
        }

        /// <summary>
        /// Gets the value at which the tickmark label was placed.
        /// </summary>
        public object Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Gets or sets the label which will be shown beside the tickmark.
        /// </summary>
        public string Label
        {
            get { return _label; }
            // Setting null stores an empty string, so Label is never null after a handler assigns
            // it. Initialize does not apply this mapping.
            set { _label = value == null ? String.Empty : value; }
        }

        /// <summary>
        /// Gets a value between 0 and 1 indicating the position at which the tickmark label was placed.
        /// </summary>
        public double Percent
        {
            get { return _percent; }
        }

        /// <summary>
        /// Gets the index of the label, counting from slider start to slider end, starting at 0.
        /// </summary>
        public int LabelID
        {
            get { return _labelID; }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the tickmark label will be rendered above (for horizontal) or to the right (for vertical) of the tickmark, or below (for horizontal) or to the left (for vertical).
        /// </summary>
        public bool LeftTop
        {
            get { return _leftTop; }
        }
    }

	/// <summary>
	/// Defines whether certain <see cref="WebSlider"/> events cause a postback to the server.
	/// </summary>
	public class SliderAutoPostBackFlags : ObjectBase
	{
        #region Member Variables

        /// <summary>
        /// This key is the state slot for ValueChanged. Renaming it means previously saved state is
        /// no longer read back.
        /// </summary>
        private const string        ValueChangedID   = "A";

		#endregion Member Variables

		#region Constructor

        /// <summary>
        /// Initializes a new instance of the class in the case that its holding owner
        /// is capable of tracking state.
        /// </summary>
        /// <param name="trackViewState">
        /// Boolean value indicating whether to track changes to the instance's state.
        /// </param>
        public SliderAutoPostBackFlags(bool trackViewState)
            : base(trackViewState)
		{
		}		

		#endregion Constructor

		#region Properties

        #region ValueChanged

        /// <summary>
        /// Determines whether the client will cause a postback when the slider's value has changed.
        /// </summary>
        [DefaultValue(AutoPostBackFlag.Off)]
        [LocalizedDescription("LD_SliderAutoPostBackFlags_P_ValueChanged")]
        [NotifyParentProperty(true)]
        public AutoPostBackFlag ValueChanged
        {
            get
            {
                // The flag is stored as an int with Off as the default when unset, and cast back
                // on read.
                return (AutoPostBackFlag)base.GetValue(ValueChangedID, (int)AutoPostBackFlag.Off);
            }
            set
            {
                base.SetValue(ValueChangedID, (int)value);
            }
        }

        #endregion //ValueChanged

        #endregion Properties

		#region Base class overrides

        /// <summary>
        /// Specifies whether the object's <see cref="ObjectPropertyBase.ClearUnusedValues" />
        /// method will actually iterate over the object's properties.
        /// </summary>
        /// <returns>Returns true if there's no reason to iterate properties, otherwise false.</returns>
        public override bool IsEmpty
        {
            get
            {
                // ValueChanged is the only flag, so the object is empty exactly when it is Off.
                // Any flag added later must join this check, or its state may be cleared as
                // unused.
                return ValueChanged == AutoPostBackFlag.Off;
            }
        }

		/// <summary>
		/// This method is used by the VS property manager to display the properties at design-time.
		/// </summary>
		/// <returns>Returns the properties as a string</returns>
		public override string ToString()
		{
            // The designer shows nothing while everything is at its default.
            if ( this.IsEmpty ) return String.Empty;

			string strHasData = SR.GetString( "LD_HasData" );
			
			// The literal "(Has Data)" is used when the localized resource is missing or empty.
			return strHasData != null && strHasData.Length > 0 ? strHasData : "(Has Data)";				
		}

		#endregion
	}

    /// <summary>
    /// Special button which represents the slider handle; it provides an extra style setting for the 'hover' state.
    /// </summary>
    public class SliderButton : DisabledImageButton
    {
        #region Member variables

        /// <summary>
        /// These keys share one state store with the base button's values, so they must stay
        /// distinct from the keys it uses.
        /// </summary>
        private const string CssClassID = "A1";
        private const string FocusImageUrlID = "B1";

        #endregion Member variables

        #region Constructor
        /// <summary>
        /// The constructor is internal, so only this assembly creates slider thumbs.
        /// </summary>
        internal SliderButton(bool trackViewState) : base(trackViewState) { }
        #endregion Constructor

        #region Properties

        #region CssClass
        /// <summary>
        /// Gets or sets the css class that will be applied for the button's 'hover' state.
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_SliderButton_P_CssClass")]
        [DefaultValue("")]
        public virtual string CssClass
        {
            get
            {
                // This returns an empty string when unset, which the Length checks in IsEmpty rely
                // on.
                return base.GetValue<string>(CssClassID, String.Empty);
            }
            set
            {
                base.SetValue(CssClassID, value);
            }
        }
        #endregion

        #region ImageUrl
        /// <summary>
        /// Gets or sets the path to the image to display for the button's normal state.
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_SliderButton_P_ImageUrl")]
        [DefaultValue("")]
        public override string ImageUrl
        {
            get
            {
                // Behaviour is the base implementation; the override adds the designer attributes
                // above.
                return base.ImageUrl;
            }
            set
            {
                base.ImageUrl = value;
            }
        }
        #endregion

        #region HoverImageUrl
        /// <summary>
        /// Gets or sets the path to the image to display when the button is in 'hover' state.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_SliderButton_P_HoverImageUrl")]
        public override string HoverImageUrl
        {
            get
            {
                return base.HoverImageUrl;
            }
            set
            {
                base.HoverImageUrl = value;
            }
        }
        #endregion

        #region FocusImageUrl
        /// <summary>
        /// Gets or sets the path to the image to display when focus is set to this button (through a tab key or other means).
        /// </summary>
        [DefaultValue("")]
        [Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_SliderButton_P_FocusImageUrl")]
        public virtual string FocusImageUrl
        {
            get 
            {
                return base.GetValue<string>(FocusImageUrlID, String.Empty);
            }
            set 
            {
                base.SetValue(FocusImageUrlID, value);
            }
        }
        #endregion

        #region PressedImageUrl
        /// <summary>
        /// Gets or sets the path to the image to display when the button has been pressed (in 'active' state).
        /// </summary>
        [LocalizedDescription("LD_SliderButton_P_PressedImageUrl")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public override string PressedImageUrl
        {
            get
            {
                return base.PressedImageUrl;
            }
            set
            {
                base.PressedImageUrl = value;
            }
        }
        #endregion

        #region DisabledImageUrl
        /// <summary>
        /// Gets or sets the path to the image to display when the button has been disabled.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_SliderButton_P_DisabledImageUrl")]
        public override string DisabledImageUrl
        {
            get
            {
                return base.DisabledImageUrl;
            }
            set
            {
                base.DisabledImageUrl = value;
            }
        }
        #endregion

        #region Visible
        /// <summary>
        /// Gets/sets whether this button is visible.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool Visible
        {
            // The attributes hide Visible from the property grid and from IntelliSense; behaviour
            // is unchanged from the base.
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }
        #endregion

        #endregion Properties

        #region Overrides
        #region IsEmpty
        /// <summary>
        /// Returns whether this object should be cleared from state.
        /// </summary>
        /// <returns>Whether this object should be cleared from state.</returns>
        public override bool IsEmpty
        {
            get
            {
                // When IsDataPossible is false, the object counts as empty whatever values are
                // set, so its state is treated as clearable.
                if (!IsDataPossible)
                    return true;

                // The button is empty only when the base state and both extra properties are
                // empty. A new stored property must be added here, or its value may be dropped
                // from state.
                return base.IsEmpty &&
                    CssClass.Length == 0 &&
                    FocusImageUrl.Length == 0;
            }
        }
        #endregion
        #endregion
    }
}
