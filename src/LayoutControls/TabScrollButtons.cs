/*
 * Keeps the scroll-button settings of a WebTab as string sub-values on the owner, under keys
 * "TSB0" to "TSB3", and exposes two TabScrollButton children that route their own keys through
 * this object with the prefixes "A" and "B". A value equal to its default is stored as an empty
 * string, so an empty entry means "not set" to IsEmpty and Reset. ScrollPosition is not kept among
 * these sub-values but is forwarded to the owner. IsEmpty checks the own keys, then both children,
 * then the scroll position, and Reset clears them in that same order.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// TabScrollButtons
    /// </summary>
    [
    Serializable()
    ]
    public class TabScrollButtons
    {
        /// <summary>
        /// Both defaults lie inside the MinSpeed..MaxSpeed range that the setters clamp to, so the
        /// default itself can be assigned without being altered.
        /// </summary>
        private const int StartSpeedDefault = 60;
        private const int EndSpeedDefault = 300;
        private const int MinSpeed = 30;
        private const int MaxSpeed = 3000;

        /// <summary>
        /// AutoHide is stored inverted, so its default of true is the empty string and needs no
        /// stored entry.
        /// </summary>
        private const bool AutoHideDefault = true;

        private const String CssClassID = "TSB0";
        private const String StartSpeedID = "TSB1";
        private const String EndSpeedID = "TSB2";
        private const String AutoHideID = "TSB3";

        /// <summary>
        /// Must equal the number of "TSB" keys above, because Reset and IsEmpty build the keys as
        /// "TSB" + i for i from 0 to NumberOfProps - 1.
        /// </summary>
        private const int NumberOfProps = 4;

        /// <summary>
        /// When the owner is null, every getter returns its default and every setter does nothing.
        /// </summary>
        private WebTab _owner;
        /// <summary>
        /// Both children are created lazily by their property getters, so a null field means the
        /// button was never touched.
        /// </summary>
        private TabScrollButton _previousButton;
        private TabScrollButton _nextButton;

        internal TabScrollButtons(WebTab owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// String representation of object
        /// </summary>
        /// <returns>String representation of object</returns>
        public override String ToString()
        {
            // Any stored value makes this return the localized "has data" text, or "(Has Data)"
            // when the resource is missing or empty.
            if (this.IsEmpty)
                return String.Empty;

            String rvs = Shared.SR.GetString("LD_HasData");
            if (rvs != null && rvs.Length > 0)
                return rvs;
            return "(Has Data)";
        }

        /// <summary>
        /// Gets/sets the CSS class to be applied to the UI.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_TabScrollButtons_P_CssClass")]
        public string CssClass
        {
            get { return this.GetValue(TabScrollButtons.CssClassID); }
            set { this.SetValue(TabScrollButtons.CssClassID, value); }
        }

        /// <summary>
        /// Gets/sets the start speed of the animation for the scrolling.
        /// </summary>
        [DefaultValue(TabScrollButtons.StartSpeedDefault)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_TabScrollButtons_P_StartSpeed")]
        public int StartSpeed
        {
            get
            {
                // The stored text is parsed with the invariant culture to match how the setter
                // formats it; an empty entry yields the default of 60.
                String val = this.GetValue(TabScrollButtons.StartSpeedID);
                if (val.Length > 0)
                    return int.Parse(val, System.Globalization.CultureInfo.InvariantCulture);

                return TabScrollButtons.StartSpeedDefault;
            }
            set
            {
                String val = String.Empty;
                // Out-of-range input is clamped rather than rejected, so 10 becomes 30 and 5000
                // becomes 3000.
                if (value < TabScrollButtons.MinSpeed)
                    value = TabScrollButtons.MinSpeed;
                if (value > TabScrollButtons.MaxSpeed)
                    value = TabScrollButtons.MaxSpeed;

                // Assigning 60 stores an empty string, so the property afterwards counts as unset;
                // assigning 90 stores "90".
                if (value != TabScrollButtons.StartSpeedDefault)
                    val = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this.SetValue(TabScrollButtons.StartSpeedID, val);
            }
        }

        /// <summary>
        /// Gets/sets the end speed of the animation for the scrolling.
        /// </summary>
        [DefaultValue(EndSpeedDefault)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_TabScrollButtons_P_EndSpeed")]
        public int EndSpeed
        {
            get
            {
                // An empty entry yields the default of 300.
                String val = this.GetValue(TabScrollButtons.EndSpeedID);
                if (val.Length > 0)
                    return int.Parse(val, System.Globalization.CultureInfo.InvariantCulture);

                return TabScrollButtons.EndSpeedDefault;
            }
            set
            {
                String val = String.Empty;
                if (value < TabScrollButtons.MinSpeed)
                    value = TabScrollButtons.MinSpeed;
                if (value > TabScrollButtons.MaxSpeed)
                    value = TabScrollButtons.MaxSpeed;

                // Assigning 300 stores an empty string, while assigning 200 stores "200".
                if (value != TabScrollButtons.EndSpeedDefault)
                    val = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this.SetValue(TabScrollButtons.EndSpeedID, val);
            }
        }

        /// <summary>
        /// Gets/sets whether the Scroll buttons are automatically hidden if the scroll is at the end position.
        /// </summary>
        [DefaultValue(TabScrollButtons.AutoHideDefault)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_TabScrollButtons_P_AutoHide")]
        public bool AutoHide
        {
            get
            {
                // Any non-empty entry reads as false, not only the "1" the setter writes.
                return this.GetValue(TabScrollButtons.AutoHideID).Length <= 0;
            }
            set
            {
                this.SetValue(TabScrollButtons.AutoHideID, value ? "" : "1");
            }
        }

        /// <summary>
        /// Gets/sets the current position of the scroll relative to the front.
        /// </summary>
        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_TabScrollButtons_P_ScrollPosition")]
        public int ScrollPosition
        {
            get
            {
                if (_owner == null)
                    return 0;

                // With no owner the position reads as 0, which IsEmpty treats as the unset state.
                return _owner.ScrollPosition;
            }
            set
            {
                if (_owner != null)
                    _owner.ScrollPosition = value;
            }
        }

        /// <summary>
        /// Gets the scroll button properties for the previous button.
        /// </summary>
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [LocalizedDescription("LD_TabScrollButtons_P_PreviousButton")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public TabScrollButton PreviousButton
        {
            get
            {
                // The "A" prefix keeps this button's keys apart from NextButton's and from this
                // object's own keys, so PreviousButton.CssClass is stored as "ATSB0" while
                // CssClass here is "TSB0".
                if (this._previousButton == null)
                    this._previousButton = new TabScrollButton(this, "A");
                return this._previousButton;
            }
        }

        /// <summary>
        /// Determines whether the <see cref="Infragistics.Web.UI.LayoutControls.TabScrollButton"/>
		/// PreviousButton property should be serialized.
        /// </summary>
        [
        EditorBrowsable( EditorBrowsableState.Never )
        ]
        protected bool ShouldSerializePreviousButton()
        {
            // Reads the field rather than the property, so checking for serialization never
            // creates the child.
            return this._previousButton != null && !this._previousButton.IsEmpty;
        }

        /// <summary>
		/// Resets the <see cref="Infragistics.Web.UI.LayoutControls.TabScrollButton"/> PreviousButton properties to default values.
        /// </summary>
        [
        EditorBrowsable( EditorBrowsableState.Never )
        ]
        public void ResetPreviousButton()
        {
            // Resets only a child that exists and holds data, so an untouched button is neither
            // created nor written to.
            if (this.ShouldSerializePreviousButton())
            {
                this.PreviousButton.Reset();
            }
        }

        /// <summary>
        /// Gets the scroll button properties for the next button.
        /// </summary>
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [LocalizedDescription("LD_TabScrollButtons_P_NextButton")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public TabScrollButton NextButton
        {
            get
            {
                // The "B" prefix gives NextButton.CssClass the key "BTSB0".
                if (this._nextButton == null)
                    this._nextButton = new TabScrollButton(this, "B");
                return this._nextButton;
            }
        }

        /// <summary>
        /// Determines whether the <see cref="Infragistics.Web.UI.LayoutControls.TabScrollButton"/>
		/// NextButton property should be serialized.
        /// </summary>
        [
        EditorBrowsable( EditorBrowsableState.Never )
        ]
        protected bool ShouldSerializeNextButton()
        {
            return this._nextButton != null && !this._nextButton.IsEmpty;
        }

        /// <summary>
		/// Resets the <see cref="Infragistics.Web.UI.LayoutControls.TabScrollButton"/> NextButton properties to default values.
		/// </summary>
        [
        EditorBrowsable( EditorBrowsableState.Never )
        ]
        public void ResetNextButton()
        {
            if (this.ShouldSerializeNextButton())
            {
                this.NextButton.Reset();
            }
        }


        #region Public methods

        internal String GetValue( String id )
        {
            if (_owner == null)
                return String.Empty;

            // An unset key yields the empty string, which the typed properties above read as their
            // default.
            return _owner.GetSubValue( id, string.Empty );
        }

        internal String GetValue( String id, String def )
        {
            if (_owner == null)
                return def;

            // The caller's default is returned both when there is no owner and when the owner
            // holds no value, which is how ImageAltText gets "[Default]".
            return _owner.GetSubValue( id, def );
        }

        internal void SetValue( String id, String val )
        {
            if (_owner == null)
                return;
            // All writes land in the owner's shared sub-value store, including those made by the
            // two child buttons.
            _owner.SetSubValue( id, val );
        }

        /// <summary>
        /// Resolves the alt text in three steps: the button's own ImageAltText, then the localized
        /// resource, then a fixed English string. The "left" flag selects PreviousButton and
        /// NextButton.
        /// </summary>
        internal String GetAltText( bool left, bool horiz )
        {
            String alt = left ? this.PreviousButton.ImageAltText : this.NextButton.ImageAltText;
            // "[Default]" is the sentinel that ImageAltText returns when nothing is stored, so any
            // other value was set explicitly.
            if (!alt.Equals("[Default]"))
                return alt;

            alt = Shared.SR.GetString(left ? "LD_TabScrollButton_PreviousImageAltText" : "LD_TabScrollButton_NextImageAltText");
            if (alt != null && alt.Length > 0)
                return alt;

            return left ? "Scroll backward" : "Scroll forward";
        }

        /// <summary>
        /// Resets the properties to their default values.
        /// </summary>
        public void Reset()
        {
            if (_owner == null)
                return;

            for (int i = 0; i < NumberOfProps; ++i)
            {
                // Only non-empty entries are written, so an already-default object causes no owner
                // writes.
                if (this.GetValue("TSB" + i).Length > 0)
                    this.SetValue("TSB" + i, string.Empty);
            }

            // Children are reset after the own keys and only if they hold data, matching the
            // checks IsEmpty makes.
            this.ResetPreviousButton();
            this.ResetNextButton();

            // Goes through the property so the owner's position returns to 0, the value IsEmpty
            // expects.
            this.ScrollPosition = 0;
        }

        #endregion //Public methods

        /// <summary>
        /// Returns true if there are no properties that have been set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                if (_owner == null)
                    return true;

                for (int i = 0; i < NumberOfProps; ++i)
                {
                    // The first non-empty own key ends the check early.
                    if (this.GetValue("TSB" + i).Length > 0)
                        return false;
                }

                // Children that were never created count as empty.
                if (this.ShouldSerializePreviousButton())
                    return false;

                if (this.ShouldSerializeNextButton())
                    return false;

                // A nonzero scroll position on the owner counts as data even when every stored key
                // is empty.
                return this.ScrollPosition == 0;
            }
        }
    }
}
