using System;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// TabRoundedBackground
    /// </summary>
    [
    Serializable()
    ]
    public class TabRoundedBackground
    {
        /// <summary>
        /// Stored values are compared against these defaults; a value equal to its default is
        /// written as an empty string, so changing a default changes how existing stored values
        /// read back.
        /// </summary>
        private const int SizeOfCornersDefault = 8;
		private const int ContentPaddingDefault = 6;

		/// <summary>
		/// Setters clamp into these ranges instead of throwing, so assigning 1 to SizeOfCorners
		/// stores 2, and assigning 40 stores 30.
		/// </summary>
		private const int MinSizeOfCorners = 2;
		private const int MaxSizeOfCorners = 30;

		private const int MinContentPadding = 0;
		private const int MaxContentPadding = 50;

        /// <summary>
        /// Keys are "TRC" plus a consecutive index from 0 to 14; Reset and IsEmpty rebuild them as
        /// "TRC" + i, so a new key must continue the sequence and NumberOfProps must grow with it.
        /// </summary>
        private const String EnabledID = "TRC0";
        private const String CornersCssClassID = "TRC1";
        private const String LeftRightCssClassID = "TRC2";
        private const String TopBottomCssClassID = "TRC3";
        private const String FillCssClassID = "TRC4";
        private const String SizeOfCornersID = "TRC5";
        private const String ContentPaddingLeftID = "TRC6";
        private const String ContentPaddingTopID = "TRC7";
        private const String ContentPaddingRightID = "TRC8";
        private const String ContentPaddingBottomID = "TRC9";
        private const String HolderOfScrollButtonsCssClassID = "TRC10";
        private const String HolderOfTabsCssClassID = "TRC11";
        private const String HolderOfScrollableTabsCssClassID = "TRC12";
        private const String HolderInnerOfTabsCssClassID = "TRC13";
        private const String HolderInnerOfScrollableTabsCssClassID = "TRC14";

        /// <summary>
        /// Must equal the count of TRC keys above; a smaller value leaves the last keys out of
        /// Reset and IsEmpty.
        /// </summary>
        private const int NumberOfProps = 15;

        /// <summary>
        /// When the owner is null, reads return empty or default values and writes are dropped, so
        /// a detached instance always reports IsEmpty as true.
        /// </summary>
        private WebTab _owner;

        internal TabRoundedBackground(WebTab owner)
        {
            _owner = owner;
        }


        /// <summary>
        /// String representation of object
        /// </summary>
        /// <returns>String representation of object</returns>
        public override String ToString()
        {
            // An empty object shows nothing in a property grid; otherwise it shows a localized
            // marker, or the literal text when no resource string exists.
            if (this.IsEmpty)
                return String.Empty;

            String rvs = Shared.SR.GetString("LD_HasData");
            if (rvs != null && rvs.Length > 0)
                return rvs;
            return "(Has Data)";
        }

        /// <summary>
        /// Gets/sets whether tab content is drawn with rounded background.
        /// </summary>
        [
        LocalizedDescription("LD_TabRoundedBackground_P_Enabled"),
        DefaultValue(false),
        NotifyParentProperty(true)
        ]
        public bool Enabled
        {
            get
            {
                // Any non-empty stored string reads as true; false is stored as an empty string,
                // so clearing the key is the same as setting false.
                return this.GetValue( TabRoundedBackground.EnabledID ).Length > 0;
            }

            set
            {
                this.SetValue( TabRoundedBackground.EnabledID, value ? "1" : "" );
            }
        }

        /// <summary>
        /// Gets/sets the size of corners for rounded background.
        /// </summary>
		[
		LocalizedDescription("LD_TabRoundedBackground_P_SizeOfCorners"),
        DefaultValue(TabRoundedBackground.SizeOfCornersDefault),
        NotifyParentProperty(true)
		]
        public int SizeOfCorners
        {
            get
            {
                String s = this.GetValue(TabRoundedBackground.SizeOfCornersID);
                // An empty string means "not set" and reads back as the default of 8; a non-empty
                // value is parsed with the invariant culture, the same culture used when writing.
                if (s.Length > 0)
                    return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

                return TabRoundedBackground.SizeOfCornersDefault;
            }

            set
            {
                String s = String.Empty;

                // Clamping happens before the default check, so an out-of-range value that clamps
                // to 8 is stored as empty.
                if (value < TabRoundedBackground.MinSizeOfCorners)
                    value = TabRoundedBackground.MinSizeOfCorners;

                if (value > TabRoundedBackground.MaxSizeOfCorners)
                    value = TabRoundedBackground.MaxSizeOfCorners;

                // The default is never stored explicitly, which keeps the key empty and lets
                // IsEmpty stay true after SizeOfCorners is assigned 8.
                if (value != TabRoundedBackground.SizeOfCornersDefault)
                    s = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                this.SetValue(TabRoundedBackground.SizeOfCornersID, s);
            }
        }

		/// <summary>
		/// Gets/sets the content padding width for the Left side of content area in rounded backgrounded tab.
		/// </summary>
        [
		LocalizedDescription("LD_TabRoundedBackground_P_ContentPaddingLeft"),
        DefaultValue(TabRoundedBackground.ContentPaddingDefault),
        NotifyParentProperty(true)
		]
        public int ContentPaddingLeft
        {
            get
            {
                String s = this.GetValue( TabRoundedBackground.ContentPaddingLeftID );
                if (s.Length > 0)
                    return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

                return TabRoundedBackground.ContentPaddingDefault;
            }

            set
            {
                String s = String.Empty;

                // Padding is clamped to 0 to 50; a negative value stores 0, and 6 is stored as
                // empty because it is the default.
                if (value < TabRoundedBackground.MinContentPadding)
                    value = TabRoundedBackground.MinContentPadding;

                if (value > TabRoundedBackground.MaxContentPadding)
                    value = TabRoundedBackground.MaxContentPadding;

                // As with the other numeric properties, only values that differ from the default
                // are written as text.
                if (value != TabRoundedBackground.ContentPaddingDefault)
                    s = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                this.SetValue( TabRoundedBackground.ContentPaddingLeftID, s );
            }
        }

		/// <summary>
		/// Gets/sets the content padding width for the Top side of content area in rounded backgrounded tab.
		/// </summary>
        [
		LocalizedDescription("LD_TabRoundedBackground_P_ContentPaddingTop"),
        DefaultValue(TabRoundedBackground.ContentPaddingDefault),
        NotifyParentProperty(true)
		]
        public int ContentPaddingTop
        {
            get
            {
                String s = this.GetValue( TabRoundedBackground.ContentPaddingTopID );
                if (s.Length > 0)
                    return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

                return TabRoundedBackground.ContentPaddingDefault;
            }

            set
            {
                String s = String.Empty;

                if (value < TabRoundedBackground.MinContentPadding)
                    value = TabRoundedBackground.MinContentPadding;

                if (value > TabRoundedBackground.MaxContentPadding)
                    value = TabRoundedBackground.MaxContentPadding;

                if (value != TabRoundedBackground.ContentPaddingDefault)
                    s = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                this.SetValue( TabRoundedBackground.ContentPaddingTopID, s );
            }
        }

		/// <summary>
		/// Gets/sets the content padding width for the Right side of content area in rounded backgrounded tab.
		/// </summary>
        [
		LocalizedDescription("LD_TabRoundedBackground_P_ContentPaddingRight"),
        DefaultValue(TabRoundedBackground.ContentPaddingDefault),
        NotifyParentProperty(true)
		]
        public int ContentPaddingRight
        {
            get
            {
                String s = this.GetValue( TabRoundedBackground.ContentPaddingRightID );
                if (s.Length > 0)
                    return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

                return TabRoundedBackground.ContentPaddingDefault;
            }

            set
            {
                String s = String.Empty;

                if (value < TabRoundedBackground.MinContentPadding)
                    value = TabRoundedBackground.MinContentPadding;

                if (value > TabRoundedBackground.MaxContentPadding)
                    value = TabRoundedBackground.MaxContentPadding;

                if (value != TabRoundedBackground.ContentPaddingDefault)
                    s = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                this.SetValue( TabRoundedBackground.ContentPaddingRightID, s );
            }
        }

        /// <summary>
        /// Gets/sets the content padding width for the Bottom side of content area in rounded backgrounded tab.
        /// </summary>
        [
        LocalizedDescription("LD_TabRoundedBackground_P_ContentPaddingBottom"),
        DefaultValue(TabRoundedBackground.ContentPaddingDefault),
        NotifyParentProperty(true)
        ]
        public int ContentPaddingBottom
        {
            get
            {
                String s = this.GetValue(TabRoundedBackground.ContentPaddingBottomID);
                if (s.Length > 0)
                    return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

                return TabRoundedBackground.ContentPaddingDefault;
            }

            set
            {
                String s = String.Empty;

                if (value < TabRoundedBackground.MinContentPadding)
                    value = TabRoundedBackground.MinContentPadding;

                if (value > TabRoundedBackground.MaxContentPadding)
                    value = TabRoundedBackground.MaxContentPadding;

                if (value != TabRoundedBackground.ContentPaddingDefault)
                    s = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                this.SetValue(TabRoundedBackground.ContentPaddingBottomID, s);
            }
        }

        /// <summary>
        /// The CSS class that is used for the rounded corners of the tabs in a rounded background tab.
        /// </summary>
        [
        LocalizedDescription("LD_TabRoundedBackground_P_CornersCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public String CornersCssClass
        {
            get
            {
                return this.GetValue(TabRoundedBackground.CornersCssClassID);
            }

            set
            {
                this.SetValue(TabRoundedBackground.CornersCssClassID, value);
            }
        }

        /// <summary>
        /// The CSS class that is used for the Left and Right border sides of content area in a rounded background tab.
        /// </summary>
        [
        LocalizedDescription("LD_TabRoundedBackground_P_LeftRightCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public String LeftRightCssClass
        {
            get
            {
                return this.GetValue(TabRoundedBackground.LeftRightCssClassID);
            }

            set
            {
                this.SetValue(TabRoundedBackground.LeftRightCssClassID, value);
            }
        }

        /// <summary>
        /// The CSS class that is used for the Top and Bottom border sides of content area in a rounded background tab.
        /// </summary>
        [
        LocalizedDescription("LD_TabRoundedBackground_P_TopBottomCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public String TopBottomCssClass
        {
            get
            {
                return this.GetValue(TabRoundedBackground.TopBottomCssClassID);
            }

            set
            {
                this.SetValue(TabRoundedBackground.TopBottomCssClassID, value);
            }
        }

        /// <summary>
        /// The CSS class that is used for the content area inside the rounded background.
        /// </summary>
        [
        LocalizedDescription("LD_TabRoundedBackground_P_FillCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public String FillCssClass
        {
            get
            {
                return this.GetValue(TabRoundedBackground.FillCssClassID);
            }

            set
            {
                this.SetValue(TabRoundedBackground.FillCssClassID, value);
            }
        }

        /// <summary>
        /// CSS Class name of the Tab holder container that holds the scroll buttons and the rounded background tabs.
        /// </summary>
        [LocalizedDescription("LD_TabRoundedBackground_P_HolderOfTabsCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string HolderOfTabsCssClass
        {
            get { return this.GetValue(TabRoundedBackground.HolderOfTabsCssClassID); }
            set { this.SetValue(TabRoundedBackground.HolderOfTabsCssClassID, value); }
        }

        /// <summary>
        /// The CSS class that is used for the Holder of the Scroll Buttons.
        /// </summary>
        [
        LocalizedDescription("LD_TabRoundedBackground_P_HolderOfScrollButtonsCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public String HolderOfScrollButtonsCssClass
        {
            get
            {
                return this.GetValue(TabRoundedBackground.HolderOfScrollButtonsCssClassID);
            }

            set
            {
                this.SetValue(TabRoundedBackground.HolderOfScrollButtonsCssClassID, value);
            }
        }

        /// <summary>
        /// The CSS class that is used for scrollable Tab container that holds the rounded backgrounded tabs.
        /// </summary>
        [
        LocalizedDescription("LD_TabRoundedBackground_P_HolderOfScrollableTabsCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public String HolderOfScrollableTabsCssClass
        {
            get
            {
                return this.GetValue(TabRoundedBackground.HolderOfScrollableTabsCssClassID);
            }

            set
            {
                this.SetValue(TabRoundedBackground.HolderOfScrollableTabsCssClassID, value);
            }
        }

        /// <summary>
        /// CSS Class name for the inner container of the Tab holder that holds the scroll buttons and the rounded background tabs.
        /// </summary>
        [LocalizedDescription("LD_TabRoundedBackground_P_HolderInnerOfTabsCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string HolderInnerOfTabsCssClass
        {
            get { return this.GetValue(TabRoundedBackground.HolderInnerOfTabsCssClassID); }
            set { this.SetValue(TabRoundedBackground.HolderInnerOfTabsCssClassID, value); }
        }

        /// <summary>
        /// CSS Class name for the inner container of scrollable Tabs holder that holds the scroll buttons and the rounded background tabs.
        /// </summary>
        [LocalizedDescription("LD_TabRoundedBackground_P_HolderInnerOfScrollableTabsCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string HolderInnerOfScrollableTabsCssClass
        {
            get { return this.GetValue(TabRoundedBackground.HolderInnerOfScrollableTabsCssClassID); }
            set { this.SetValue(TabRoundedBackground.HolderInnerOfScrollableTabsCssClassID, value); }
        }


        /// <summary>
        /// All values are stored as strings in the owner's keyed store, and empty means unset.
        /// </summary>
        internal String GetValue( String id )
        {
            if (_owner == null)
                return String.Empty;

            return _owner.GetSubValue( id, string.Empty );
        }

        internal void SetValue( String id, String val )
        {
            if (_owner == null)
                return;
            _owner.SetSubValue( id, val );
        }

        /// <summary>
        /// Resets the properties to their default values.
        /// </summary>
        public void Reset()
        {
            if (_owner == null)
                return;

            // Only keys that hold a value are cleared, which avoids writing to keys that are
            // already empty.
            for (int i = 0; i < NumberOfProps; ++i)
            {
                if (this.GetValue("TRC" + i).Length > 0)
                    this.SetValue("TRC" + i, string.Empty);
            }
        }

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

                // Every key counts, so any CSS class or a single non-default number makes the
                // object non-empty.
                for (int i = 0; i < NumberOfProps; ++i)
                {
                    if (this.GetValue("TRC" + i).Length > 0)
                        return false;
                }
                return true;
            }
        }
    }
}
