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
	/// The well known properties available through the SliderTickmarkCssClasses class.
	/// </summary>
	public class SliderTickmarkCssClasses
	{
		#region CLASS VARS

		#region ID Constants
		/// <summary>
		/// The IDs run CS0 to CS24 without gaps because Reset and IsEmpty rebuild each key as "CS"
		/// plus an index below NumberOfProps. A new class needs the next free number and a larger
		/// NumberOfProps, or it is skipped by both.
		/// </summary>
		private const string TickmarksHolderRightCssClassID = "CS0";
		private const string TickmarkMajorRightCssClassID = "CS1";
		private const string TickmarkMinorRightCssClassID = "CS2";
		private const string TickmarkLastRightCssClassID = "CS3";

		/// <summary>
		/// The keys are stored in the owning SliderTickmarks under the same view-state namespace as
		/// its own single-letter IDs. A "CS" key must never equal one of those letters.
		/// </summary>
		private const string TickmarksHolderTopCssClassID = "CS4";
		private const string TickmarkMajorTopCssClassID = "CS5";
		private const string TickmarkMinorTopCssClassID = "CS6";
		private const string TickmarkLastTopCssClassID = "CS7";

		private const string TickmarksHolderBottomCssClassID = "CS8";
		private const string TickmarkMajorBottomCssClassID = "CS9";
		private const string TickmarkMinorBottomCssClassID = "CS10";
		private const string TickmarkLastBottomCssClassID = "CS11";

		private const string TickmarksHolderLeftCssClassID = "CS12";
		private const string TickmarkMajorLeftCssClassID = "CS13";
		private const string TickmarkMinorLeftCssClassID = "CS14";
		private const string TickmarkLastLeftCssClassID = "CS15";

		private const string LabelsHolderCssClassID = "CS16";
		private const string LabelTopCssClassID = "CS17";
		private const string LabelBottomCssClassID = "CS18";
		private const string LabelLeftCssClassID = "CS19";
		private const string LabelRightCssClassID = "CS20";
		private const string LabelEdgeHorizCssClassID = "CS21";
		private const string LabelEdgeVertCssClassID = "CS22";
		private const string LabelFirstCssClassID = "CS23";
		private const string LabelLastCssClassID = "CS24";

        /// <summary>
        /// This must equal the count of "CS" IDs above, which is 25 for CS0 to CS24. A smaller
        /// number leaves the highest IDs out of Reset and IsEmpty. A larger one only reads keys
        /// that are never set.
        /// </summary>
        private const int NumberOfProps = 25;
		#endregion //ID Constants

		/// <summary>
		/// This object holds no values of its own. Every property reads and writes through the
		/// owner's view state, so two instances on the same owner see the same data.
		/// </summary>
		private SliderTickmarks _owner;
		#endregion //CLASS VARS

		#region CONSTRUCTOR
		/// <summary>
		/// Only SliderTickmarks creates this object, through its lazy CssClasses getter, so the
		/// owner is set from the start.
		/// </summary>
		internal SliderTickmarkCssClasses(SliderTickmarks owner)
		{
			_owner = owner;
		}
		#endregion //CONSTRUCTOR

		#region Properties

		#region TickmarkMinorTopCssClass

		/// <summary>
		/// A CSS class for the top minor tickmarks.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkMinorTopCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkMinorTopCssClass
		{
			// An unset class reads back as an empty string, which matches DefaultValue(""), so the
			// designer does not persist it.
			get	{ return GetValue(TickmarkMinorTopCssClassID); }
			set	{ SetValue(TickmarkMinorTopCssClassID, value); }
		}
		#endregion //TickmarkMinorTopCssClass

		#region TickmarkMajorTopCssClass

		/// <summary>
		/// A CSS class for the top major tickmarks.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkMajorTopCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkMajorTopCssClass
		{
			get	{ return GetValue(TickmarkMajorTopCssClassID); }
			set	{ SetValue(TickmarkMajorTopCssClassID, value); }
		}
		#endregion //TickmarkMajorTopCssClass

		#region TickmarkLastTopCssClass

		/// <summary>
		/// A CSS class for the last tickmark displayed at the top.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkLastTopCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkLastTopCssClass
		{
			get	{ return GetValue(TickmarkLastTopCssClassID); }
			set	{ SetValue(TickmarkLastTopCssClassID, value); }
		}
		#endregion //TickmarkLastTopCssClass

		#region TickmarkMinorBottomCssClass

		/// <summary>
		/// A CSS class for the bottom minor tickmarks.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkMinorBottomCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkMinorBottomCssClass
		{
			get	{ return GetValue(TickmarkMinorBottomCssClassID); }
			set	{ SetValue(TickmarkMinorBottomCssClassID, value); }
		}
		#endregion //TickmarkMinorBottomCssClass

		#region TickmarkMajorBottomCssClass

		/// <summary>
		/// A CSS class for the bottom major tickmarks.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkMajorBottomCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkMajorBottomCssClass
		{
			get	{ return GetValue(TickmarkMajorBottomCssClassID); }
			set	{ SetValue(TickmarkMajorBottomCssClassID, value); }
		}
		#endregion //TickmarkMajorBottomCssClass

		#region TickmarkLastBottomCssClass

		/// <summary>
		/// A CSS class for the last tickmark displayed at the bottom.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkLastBottomCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkLastBottomCssClass
		{
			get	{ return GetValue(TickmarkLastBottomCssClassID); }
			set	{ SetValue(TickmarkLastBottomCssClassID, value); }
		}
		#endregion //TickmarkLastBottomCssClass

		#region TickmarkMinorLeftCssClass

		/// <summary>
		/// A CSS class for the left minor tickmarks.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkMinorLeftCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkMinorLeftCssClass
		{
			get	{ return GetValue(TickmarkMinorLeftCssClassID); }
			set	{ SetValue(TickmarkMinorLeftCssClassID, value); }
		}
		#endregion //TickmarkMinorLeftCssClass

		#region TickmarkMajorLeftCssClass

		/// <summary>
		/// A CSS class for the left major tickmarks.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkMajorLeftCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkMajorLeftCssClass
		{
			get	{ return GetValue(TickmarkMajorLeftCssClassID); }
			set	{ SetValue(TickmarkMajorLeftCssClassID, value); }
		}
		#endregion //TickmarkMajorLeftCssClass

		#region TickmarkLastLeftCssClass

		/// <summary>
		/// A CSS class for the last tickmark displayed at the left.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkLastLeftCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkLastLeftCssClass
		{
			get	{ return GetValue(TickmarkLastLeftCssClassID); }
			set	{ SetValue(TickmarkLastLeftCssClassID, value); }
		}
		#endregion //TickmarkLastLeftCssClass

		#region TickmarkMinorRightCssClass

		/// <summary>
		/// A CSS class for the right minor tickmarks.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkMinorRightCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkMinorRightCssClass
		{
			get	{ return GetValue(TickmarkMinorRightCssClassID); }
			set	{ SetValue(TickmarkMinorRightCssClassID, value); }
		}
		#endregion //TickmarkMinorRightCssClass

		#region TickmarkMajorRightCssClass

		/// <summary>
		/// A CSS class for the right major tickmarks.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkMajorRightCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkMajorRightCssClass
		{
			get	{ return GetValue(TickmarkMajorRightCssClassID); }
			set	{ SetValue(TickmarkMajorRightCssClassID, value); }
		}
		#endregion //TickmarkMajorRightCssClass

		#region TickmarkLastRightCssClass

		/// <summary>
		/// A CSS class for the last tickmark displayed at the right.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarkLastRightCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarkLastRightCssClass
		{
			get	{ return GetValue(TickmarkLastRightCssClassID); }
			set	{ SetValue(TickmarkLastRightCssClassID, value); }
		}
		#endregion //TickmarkLastRightCssClass

		#region LabelTopCssClass

		/// <summary>
		/// A CSS class for the labels displayed at the top.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelTopCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelTopCssClass
		{
			get	{ return GetValue(LabelTopCssClassID); }
			set	{ SetValue(LabelTopCssClassID, value); }
		}
		#endregion //LabelTopCssClass

		#region LabelBottomCssClass

		/// <summary>
		/// A CSS class for the labels displayed at the bottom.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelBottomCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelBottomCssClass
		{
			get	{ return GetValue(LabelBottomCssClassID); }
			set	{ SetValue(LabelBottomCssClassID, value); }
		}
		#endregion //LabelBottomCssClass

		#region LabelEdgeHorizCssClass

		/// <summary>
		/// A CSS class for the horizontal sizer edge labels that are not at the top or bottom.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelEdgeHorizCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelEdgeHorizCssClass
		{
			get	{ return GetValue(LabelEdgeHorizCssClassID); }
			set	{ SetValue(LabelEdgeHorizCssClassID, value); }
		}
		#endregion //LabelEdgeHorizCssClass

		#region LabelLeftCssClass

		/// <summary>
		/// A CSS class for the labels that are displayed to the left of the entire sizer.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelLeftCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelLeftCssClass
		{
			get	{ return GetValue(LabelLeftCssClassID); }
			set	{ SetValue(LabelLeftCssClassID, value); }
		}
		#endregion //LabelLeftCssClass

		#region LabelRightCssClass

		/// <summary>
		/// A CSS class for the labels that are displayed to the right of the entire sizer.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelRightCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelRightCssClass
		{
			get	{ return GetValue(LabelRightCssClassID); }
			set	{ SetValue(LabelRightCssClassID, value); }
		}
		#endregion //LabelRightCssClass

		#region LabelEdgeVertCssClass

		/// <summary>
		/// A CSS class for the vertical sizer edge labels that are not at the left or right.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelEdgeVertCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelEdgeVertCssClass
		{
			get	{ return GetValue(LabelEdgeVertCssClassID); }
			set	{ SetValue(LabelEdgeVertCssClassID, value); }
		}
		#endregion //LabelEdgeVertCssClass

		#region LabelsHolderCssClass

		/// <summary>
		/// A CSS class for the row/cell that holds the labels at the top or bottom.
		/// </summary>
		/// <remarks>
		/// When the labels are at the left or right, this row/cell is not used.
		/// </remarks>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelsHolderCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelsHolderCssClass
		{
			get	{ return GetValue(LabelsHolderCssClassID); }
			set	{ SetValue(LabelsHolderCssClassID, value); }
		}
		#endregion //LabelsHolderCssClass

		#region LabelFirstCssClass

		/// <summary>
		/// A CSS class for the first tickmark/label.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelFirstCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelFirstCssClass
		{
			get	{ return GetValue(LabelFirstCssClassID); }
			set	{ SetValue(LabelFirstCssClassID, value); }
		}
		#endregion //LabelFirstCssClass

		#region LabelLastCssClass

		/// <summary>
		/// A CSS class for the last tickmark/label.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_LabelLastCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string LabelLastCssClass
		{
			get	{ return GetValue(LabelLastCssClassID); }
			set	{ SetValue(LabelLastCssClassID, value); }
		}
		#endregion //LabelLastCssClass

		#region TickmarksHolderTopCssClass

		/// <summary>
		/// A CSS class for the cell that holds the tickmarks at the top.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarksHolderTopCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarksHolderTopCssClass
		{
			get	{ return GetValue(TickmarksHolderTopCssClassID); }
			set	{ SetValue(TickmarksHolderTopCssClassID, value); }
		}
		#endregion //TickmarksHolderTopCssClass

		#region TickmarksHolderBottomCssClass

		/// <summary>
		/// A CSS class for the cell that holds the tickmarks at the bottom.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarksHolderBottomCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarksHolderBottomCssClass
		{
			get	{ return GetValue(TickmarksHolderBottomCssClassID); }
			set	{ SetValue(TickmarksHolderBottomCssClassID, value); }
		}
		#endregion //TickmarksHolderBottomCssClass

		#region TickmarksHolderLeftCssClass

		/// <summary>
		/// A CSS class for the cell that holds the tickmarks at the left.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarksHolderLeftCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarksHolderLeftCssClass
		{
			get	{ return GetValue(TickmarksHolderLeftCssClassID); }
			set	{ SetValue(TickmarksHolderLeftCssClassID, value); }
		}
		#endregion //TickmarksHolderLeftCssClass

		#region TickmarksHolderRightCssClass

		/// <summary>
		/// A CSS class for the cell that holds the tickmarks at the right.
		/// </summary>
		[LocalizedDescription("LD_SliderTickmarkCssClasses_P_TickmarksHolderRightCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TickmarksHolderRightCssClass
		{
			get	{ return GetValue(TickmarksHolderRightCssClassID); }
			set	{ SetValue(TickmarksHolderRightCssClassID, value); }
		}
		#endregion //TickmarksHolderRightCssClass

		#endregion //Properties
		
		#region Methods

		/// <summary>
		/// Without an owner every class reads as empty. This keeps IsEmpty and ToString working on
		/// a detached instance.
		/// </summary>
		internal string GetValue(string id)
		{
			if (_owner != null)
				return _owner.GetSubValue(id);
			return string.Empty;
		}

		/// <summary>
		/// Without an owner the write is dropped silently, and the next GetValue returns an empty
		/// string.
		/// </summary>
		internal void SetValue(string id, string val)
		{
			if (_owner != null)
				_owner.SetSubValue(id, val);
		}

		/// <summary>
		/// Clears all data for this object.
		/// </summary>
		public void Reset()
		{
			// The loop is skipped when the owner cannot hold data, and IsEmpty reports true in the
			// same case. The two stay consistent.
			if (_owner == null || !_owner.IsDataPossible)
				return;

			string s;
			for (int i = 0; i < NumberOfProps; i++)
			{
				// The key is built the same way the ID constants are named. With i = 17 it gives
				// "CS17", which is LabelTopCssClassID.
				s = "CS" + i;
				// Only keys that already hold text are written. An unset key is left alone, so
				// Reset adds no entries for classes that were never set.
				if (GetValue(s).Length > 0)
					SetValue(s, string.Empty);
			}
		}

		#endregion //Methods

		#region Base Class overrides

		#region IsEmpty
		/// <summary>
		/// Returns whether or not this object is empty or has some data.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsEmpty
		{
			get
			{
				// This mirrors the guard in Reset. An object whose owner cannot hold data always
				// counts as empty, whatever keys exist.
				if (_owner == null || !_owner.IsDataPossible)
					return true;

				string s;
				for (int i = 0; i < NumberOfProps; i++)
				{
					s = "CS" + i;
					// Any one non-empty class makes the whole object non-empty. The parent's
					// ShouldSerializeCssClasses depends on this answer.
					if (GetValue(s).Length > 0)
						return false;
				}		

				return true;		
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

			// The localized text is preferred. The literal below covers a missing or empty
			// resource, so a non-empty object never shows as blank.
			string hasData = SR.GetString("LD_HasData");
			if (hasData != null && hasData.Length != 0)
				return hasData;

			return "(Has Data)";
		}
		#endregion //ToString

		#endregion //Base Class overrides
	}
}
