using System;
using System.Web;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.LayoutControls;
using System.Text;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Web.UI;
using System.Web.UI.Design;

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// Holds all the settings for the tickmarks in the WebSlider.
	/// </summary>
	public class SliderTickmarks : Infragistics.Web.UI.Framework.ObjectBase
	{
		#region CLASS VARS

		#region ID Constants
		/// <summary>
		/// These single-letter keys share the view-state store with the "CS" keys that
		/// SliderTickmarkCssClasses writes through GetSubValue and SetSubValue. They must not
		/// collide with those keys.
		/// </summary>
		private const string LocationID = "A";
		private const string LabelLocationID = "B";
		private const string NumberOfMinorTickmarksID = "C";
		private const string NumberOfMajorTickmarksID = "D";
		private const string NumberOfLabelsID = "E";
		private const string FirstTickmarkValueID = "F";
		private const string LastTickmarkValueID = "G";
		private const string LabelFormatStringID = "P";
		private const string TickmarkClickActionID = "K";
		private const string TickmarkDoubleClickActionID = "L";
		private const string LabelClickActionID = "M";
		private const string LabelDoubleClickActionID = "N";
		private const string CustomLabelsTextID = "O";

		#endregion //ID Constants

		#region Default Constants
		/// <summary>
		/// These defaults are repeated as literals in IsEmpty. Changing a default here without
		/// changing IsEmpty makes an untouched object report that it has data.
		/// </summary>
		private const SliderTickmarksLocation DefaultLocation = Infragistics.Web.UI.EditorControls.SliderTickmarksLocation.Both;
		private const SliderTickmarkLabelLocation DefaultLabelLocation = Infragistics.Web.UI.EditorControls.SliderTickmarkLabelLocation.BottomOrRight;
		private const SliderTickmarkClickAction DefaultTickmarkClickAction = Infragistics.Web.UI.EditorControls.SliderTickmarkClickAction.None;
		private const SliderTickmarkClickAction DefaultTickmarkDoubleClickAction = Infragistics.Web.UI.EditorControls.SliderTickmarkClickAction.MoveToTick;
		private const SliderTickmarkLabelClickAction DefaultLabelClickAction = Infragistics.Web.UI.EditorControls.SliderTickmarkLabelClickAction.None;
		private const SliderTickmarkLabelClickAction DefaultLabelDoubleClickAction = Infragistics.Web.UI.EditorControls.SliderTickmarkLabelClickAction.MoveToLabel;
		private const int DefaultNumberOfLabels = 2;
		private const int DefaultNumberOfMajorTickMarks = 3;
		private const int DefaultNumberOfMinorTickMarks = 4;
		#endregion //Default Constants

		/// <summary>
		/// This is created lazily by CssClasses. While it is null, ShouldSerializeCssClasses
		/// returns false and no class values are persisted.
		/// </summary>
		private SliderTickmarkCssClasses _cssClasses;
		private WebSlider _owner;
		#endregion //CLASS VARS

		#region CONSTRUCTOR
		internal SliderTickmarks(WebSlider owner, bool trackViewState) : base(trackViewState)
		{
			_owner = owner;
		}
		#endregion //CONSTRUCTOR
		#region PROPERTIES

		#region FirstTickmarkValue

		/// <summary>
		/// Specifies the first value to appear on the track as a tickmark and possibly a label. The first value must be less than the LastTickmarkValue and greater than or equal to MinValue.
		/// </summary>
		[TypeConverter(typeof(ValueStringConverter))]		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_SliderTickmarks_P_FirstTickmarkValue")]		[NotifyParentProperty(true)]

		public object FirstTickmarkValue
		{
			// The value is not stored here. It lives in the owning WebSlider as a string and is
			// converted to an object on each read. Without an owner the getter returns null.
			get
			{
				if (_owner != null)
					return _owner.StringToObject(_owner.FirstTickmarkValueAsString, true);

				return null;
			}
			set
			{
				// The owner's property is addressed by its name as a string. Renaming
				// FirstTickmarkValueAsString on WebSlider breaks this setter without a compile
				// error.
				if (_owner != null)
					_owner.SetStringProp("FirstTickmarkValueAsString", value, true);

			}
		}

		/// <summary>
		/// An empty string on the owner means the value is unset. Any non-empty string is
		/// persisted, and IsEmpty then reports data.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeFirstTickmarkValue()
		{
			return (_owner != null && _owner.FirstTickmarkValueAsString.Length > 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFirstTickmarkValue()
		{
			if (_owner != null)
				_owner.SetStringProp("FirstTickmarkValueAsString", string.Empty, true);
		}
		#endregion //FirstTickmarkValue

		#region LastTickmarkValue

		/// <summary>
		/// Specifies the last value to appear on the track as a tickmark and possibly a label. The last value must be greater than the FirstTickmarkValue and less than or equal to MaxValue.
		/// </summary>
		[TypeConverter(typeof(ValueStringConverter))]		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_SliderTickmarks_P_LastTickmarkValue")]		[NotifyParentProperty(true)]

		public object LastTickmarkValue
		{
			get
			{
				if (_owner != null)
					return _owner.StringToObject(_owner.LastTickmarkValueAsString, true);

				return null;
			}
			set
			{
				if (_owner != null)
					_owner.SetStringProp("LastTickmarkValueAsString", value, true);

			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLastTickmarkValue()
		{
			return (_owner != null && _owner.LastTickmarkValueAsString.Length > 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetLastTickmarkValue()
		{
			if (_owner != null)
				_owner.SetStringProp("LastTickmarkValueAsString", string.Empty, true);
		}
		#endregion //LastTickmarkValue

		#region Location

		/// <summary>
		/// Indicates where the tickmarks should be displayed in relation to the track.
		/// </summary>
		/// <seealso cref="LabelLocation"/>
		[LocalizedDescription("LD_SliderTickmarks_P_Location")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultLocation)]
		public SliderTickmarksLocation Location
		{
			// Enum values are stored as ints, and the default is cast the same way. Reordering or
			// renumbering the enum changes what saved state reads back as.
			get { return (SliderTickmarksLocation)GetValue(LocationID, (int)DefaultLocation);}
			set	{ SetValue(LocationID, (int)value); }
		}
		#endregion //Location

		#region LabelLocation

		/// <summary>
		/// Indicates where the labels should be displayed in relation to the track.
		/// </summary>
		/// <seealso cref="Location"/>
		[LocalizedDescription("LD_SliderTickmarks_P_LabelLocation")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultLabelLocation)]
		public SliderTickmarkLabelLocation LabelLocation
		{
			get { return (SliderTickmarkLabelLocation)GetValue(LabelLocationID, (int)DefaultLabelLocation);}
			set	{ SetValue(LabelLocationID, (int)value); }
		}
		#endregion //LabelLocation

		#region LabelFormatString

		/// <summary>
		/// Indicates the format string that should be used to display the label for each tickmark. Can be null.
		/// </summary>
		/// <remarks>
		/// The format string is just like the formatting used for the <em>string.Format</em> method.<br />
		/// For example a format of "{0:C}" will display a dollar sign with with whole dollar amounts.<br />
		/// This can also be used in conjunction with the CustomLabelsText.
		/// </remarks>
		/// <seealso cref="CustomLabelsText"/>
		[LocalizedDescription("LD_SliderTickmarks_P_LabelFormatString")]
		[Localizable(true)]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string LabelFormatString
		{
			get { return GetValue(LabelFormatStringID, string.Empty); }
			set { SetValue(LabelFormatStringID, value); }
		}
		#endregion //LabelFormatString

		#region NumberOfMinorTickmarks

		/// <summary>
		/// Specifies how many minor tickmarks should appear in between each major tickmark.
		/// </summary>
		/// <seealso cref="NumberOfMajorTickmarks"/>
		/// <seealso cref="NumberOfLabels"/>
		[LocalizedDescription("LD_SliderTickmarks_P_NumberOfMinorTickmarks")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultNumberOfMinorTickMarks)]
		public int NumberOfMinorTickmarks
		{
			// The getter does not check range. Zero or negative counts pass through unchanged to
			// whatever renders the tickmarks.
			get { return GetValue(NumberOfMinorTickmarksID, DefaultNumberOfMinorTickMarks); }
			set	{ SetValue(NumberOfMinorTickmarksID, value); }
		}

		#endregion //NumberOfMinorTickmarks

		#region NumberOfMajorTickmarks

		/// <summary>
		/// Specifies how many major tickmarks should appear on the track, including the first and last tickmarks.
		/// </summary>
		/// <seealso cref="NumberOfLabels"/>
		/// <seealso cref="NumberOfMinorTickmarks"/>
		[LocalizedDescription("LD_SliderTickmarks_P_NumberOfMajorTickmarks")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultNumberOfMajorTickMarks)]
		public int NumberOfMajorTickmarks
		{
			get { return GetValue(NumberOfMajorTickmarksID, DefaultNumberOfMajorTickMarks); }
			set	{ SetValue(NumberOfMajorTickmarksID, value); }
		}
		#endregion //NumberOfMajorTickmarks

		#region NumberOfLabels

		/// <summary>
		/// Specifies how many major tickmarks should be displayed with labels on the track, including the first and last tickmarks.
		/// </summary>
		/// <seealso cref="NumberOfMajorTickmarks"/>
		/// <seealso cref="NumberOfMinorTickmarks"/>
		[LocalizedDescription("LD_SliderTickmarks_P_NumberOfLabels")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultNumberOfLabels)]
		public int NumberOfLabels
		{
			get { return GetValue(NumberOfLabelsID, DefaultNumberOfLabels); }
			set	{ SetValue(NumberOfLabelsID, value); }
		}

		#endregion //NumberOfLabels

		#region TickmarkClickAction
		/// <summary>
		/// Indicates the action that should occur when the user clicks on a tickmark on the track.
		/// </summary>
		/// <seealso cref="TickmarkDoubleClickAction"/>
		/// <seealso cref="LabelClickAction"/>
		[LocalizedDescription("LD_SliderTickmarks_P_TickmarkClickAction")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultTickmarkClickAction)]
		public SliderTickmarkClickAction TickmarkClickAction
		{
			get { return (SliderTickmarkClickAction)GetValue(TickmarkClickActionID, (int)DefaultTickmarkClickAction); }
			set { SetValue(TickmarkClickActionID, (int)value); }
		}
		#endregion //TickmarkClickAction

		#region TickmarkDoubleClickAction
		/// <summary>
		/// Indicates the action that should occur when the user double-clicks the mouse on a tickmark on the track.
		/// </summary>
		/// <seealso cref="TickmarkClickAction"/>
		/// <seealso cref="LabelDoubleClickAction"/>
		[LocalizedDescription("LD_SliderTickmarks_P_TickmarkDoubleClickAction")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultTickmarkDoubleClickAction)]
		public SliderTickmarkClickAction TickmarkDoubleClickAction
		{
			get { return (SliderTickmarkClickAction)GetValue(TickmarkDoubleClickActionID, (int)DefaultTickmarkDoubleClickAction); }
			set { SetValue(TickmarkDoubleClickActionID, (int)value); }
		}
		#endregion //TickmarkDoubleClickAction

		#region LabelClickAction
		/// <summary>
		/// Indicates the action that should occur when the user clicks on a tickmark-label.
		/// </summary>
		/// <seealso cref="LabelDoubleClickAction"/>
		/// <seealso cref="TickmarkClickAction"/>
		[LocalizedDescription("LD_SliderTickmarks_P_LabelClickAction")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultLabelClickAction)]
		public SliderTickmarkLabelClickAction LabelClickAction
		{
			get { return (SliderTickmarkLabelClickAction)GetValue(LabelClickActionID, (int)DefaultLabelClickAction); }
			set { SetValue(LabelClickActionID, (int)value); }
		}
		#endregion //LabelClickAction

		#region LabelDoubleClickAction
		/// <summary>
		/// Indicates the action that should occur when the user double-clicks on a tickmark-label.
		/// </summary>
		/// <seealso cref="LabelClickAction"/>
		/// <seealso cref="TickmarkDoubleClickAction"/>
		[LocalizedDescription("LD_SliderTickmarks_P_LabelDoubleClickAction")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultLabelDoubleClickAction)]
		public SliderTickmarkLabelClickAction LabelDoubleClickAction
		{
			get { return (SliderTickmarkLabelClickAction)GetValue(LabelDoubleClickActionID, (int)DefaultLabelDoubleClickAction); }
			set { SetValue(LabelDoubleClickActionID, (int)value); }
		}
		#endregion //LabelDoubleClickAction

		#region CustomLabelsText

		/// <summary>
		/// Specifies custom text that should be displayed for each tickmark's label, seperated by crlf.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarks_P_CustomLabelsText")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
		public string CustomLabelsText
		{
			// Labels are kept as one string with one label per line. GetLabels and
			// SetCustomLabelAt are the only code here that split or join it.
			get { return GetValue(CustomLabelsTextID, string.Empty); }
			set { SetValue(CustomLabelsTextID, value); }
		}
		#endregion //CustomLabelsText

		#region CssClasses

		/// <summary>
		/// Sets the inner css classes that are applied to the various tickmarks and labels based on where they reside in the tickmark holders.
		/// </summary>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkMinorTopCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkMajorTopCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkLastTopCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkMinorBottomCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkMajorBottomCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkLastBottomCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkMinorLeftCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkMajorLeftCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkLastLeftCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkMinorRightCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkMajorRightCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarkLastRightCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelTopCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelBottomCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelEdgeHorizCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelLeftCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelRightCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelEdgeVertCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelsHolderCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelFirstCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.LabelLastCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarksHolderTopCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarksHolderBottomCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarksHolderLeftCssClass"/>
		/// <seealso cref="SliderTickmarkCssClasses.TickmarksHolderRightCssClass"/>
		[LocalizedDescription("LD_SliderTickmarks_P_CssClasses")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SliderTickmarkCssClasses CssClasses
		{
			// Creating the object only wraps this instance. It adds nothing to view state, so
			// touching CssClasses does not make IsEmpty false.
			get
			{
				if (_cssClasses == null)
					_cssClasses = new SliderTickmarkCssClasses(this);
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
			// The call only goes ahead when a class is set. It also avoids creating the CssClasses
			// object just to clear it.
			if (ShouldSerializeCssClasses())
				this.CssClasses.Reset();
		}
		#endregion //CssClasses

		#endregion //PROPERTIES

		#region METHODS

		/// <summary>
		/// An empty text returns null, not an empty array, and callers here check for null.
		/// Carriage returns are removed before the split, so both "a\r\nb" and "a\nb" give
		/// {"a","b"}.
		/// </summary>
		internal string[] GetLabels()
		{
			string labels = this.CustomLabelsText;
			if (labels.Length == 0)
				return null;

			labels = labels.Replace("\r", "");
			return labels.Split('\n');
		}

		/// <summary>
		/// Sets the custom label at the specified index.
		/// </summary>
		public void SetCustomLabelAt(string label, int index)
		{
			// A negative index is ignored, and CustomLabelsText stays unchanged.
			if (index < 0)
				return;

			string[] strs = this.GetLabels();
			int i;
			string[] newStrs;
			// The array is grown to index + 1, and the new slots are null. Setting index 2 on the
			// text "a" gives {"a",null,label}, which is stored as "a\n\nlabel".
			if (strs == null)
			{
				strs = new String[index + 1];
			}
			else if (strs.Length <= index)
			{
				newStrs = new String[index + 1];
				i = strs.Length;
				while (--i >= 0)
					newStrs[i] = strs[i];
				strs = newStrs;
			}
			
			strs[index] = label;

			StringBuilder sb = new StringBuilder();
			int len = strs.Length;
			// The labels are joined with '\n' alone, with no trailing separator, so GetLabels
			// splits the text back into the same number of entries.
			for (i = 0; i < len; i++)
			{
				label = strs[i];
				sb.Append(label == null ? string.Empty : label);
				if (i + 1 != len )
					sb.Append('\n');
			}

			this.CustomLabelsText = sb.ToString();
		}

		/// <summary>
		/// Returns the current custom label text for the specified index.
		/// </summary>
		public string GetCustomLabelAt(int index)
		{
			// An index that is out of range or negative yields an empty string rather than an
			// exception. This matches the empty slots that SetCustomLabelAt creates.
			if (index < 0)
				return string.Empty;

			string[] strs = this.GetLabels();
			if (strs == null || strs.Length <= index)
				return string.Empty;

			string s = strs[index];
			return s == null ? string.Empty : s;
		}

		/// <summary>
		/// These forward the "CS" keys of SliderTickmarkCssClasses into this object's view state.
		/// Unset keys read as an empty string.
		/// </summary>
		internal string GetSubValue(string id)
		{
			return GetValue(id, string.Empty);
		}

		internal void SetSubValue(string id, string val)
		{
			SetValue(id, val);
		}

		#endregion //METHODS

		#region Base Class overrides

		#region IsEmpty

		/// <summary>
		/// Returns whether or not this object is empty or has some data.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// The first and last values are stored on the owner, not here. They are checked
				// before IsDataPossible so that they count as data even when this object cannot
				// hold its own.
				if (this.ShouldSerializeFirstTickmarkValue() || this.ShouldSerializeLastTickmarkValue())
					return false;

				if (!this.IsDataPossible)
					return true;

				// The default values are written out again as literals: 2 labels, 3 major and 4
				// minor tickmarks. They must match the Default constants and the DefaultValue
				// attributes.
				return (
						   this.LabelFormatString.Length == 0
						   && this.Location == SliderTickmarksLocation.Both
						   && this.LabelLocation == SliderTickmarkLabelLocation.BottomOrRight
						   && this.NumberOfLabels == 2
						   && this.NumberOfMajorTickmarks == 3
						   && this.NumberOfMinorTickmarks == 4
						   && this.TickmarkClickAction == SliderTickmarkClickAction.None
						   && this.TickmarkDoubleClickAction == SliderTickmarkClickAction.MoveToTick
						   && this.LabelClickAction == SliderTickmarkLabelClickAction.None
						   && this.LabelDoubleClickAction == SliderTickmarkLabelClickAction.MoveToLabel
						   && this.CustomLabelsText.Length == 0
						   && !this.ShouldSerializeCssClasses()
					   );
			}
		}
		#endregion //IsEmpty

		#region ToString
		/// <summary>
		/// Used for verbs and collection editors.
		/// </summary>
		/// <returns>Returns 'Has Data' or an empty string.</returns>
		public override string ToString()
		{
			if (this.IsEmpty)
				return string.Empty;

			string hasData = SR.GetString("LD_HasData");
			if (hasData != null && hasData.Length != 0)
				return hasData;

			return "(Has Data)";
		}
		#endregion //ToString

		#endregion //Base Class overrides
	}
}
