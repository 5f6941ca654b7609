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
	/// Holds all the settings for the WebSlider track.
	/// </summary>
	public class SliderTrack : Infragistics.Web.UI.Framework.ObjectBase
	{
		#region CLASS VARS

		#region ID Constants
		/// <summary>
		/// These letters are local to the track's own store. The track's CSS class object writes
		/// into the same store through GetSubValue and SetSubValue, so those keys must not reuse
		/// these letters.
		/// </summary>
		private const string FillValueModeID = "A";
		private const string ClickActionID = "B";
		private const string DoubleClickActionID = "C";
		private const string VisibleID = "D";
		#endregion //ID Constants

		#region Default Const
		private const SliderTrackFillValueMode DefaultFillValueMode = Infragistics.Web.UI.EditorControls.SliderTrackFillValueMode.All;
		private const SliderTrackClickAction DefaultClickAction = Infragistics.Web.UI.EditorControls.SliderTrackClickAction.MoveToPoint;
		private const SliderTrackClickAction DefaultDoubleClickAction = Infragistics.Web.UI.EditorControls.SliderTrackClickAction.None;
		#endregion //Default Const

		private SliderTrackCssClasses _cssClasses;
		#endregion //CLASS VARS

		#region CONSTRUCTOR
		internal SliderTrack(bool trackViewState) : base(trackViewState) 
		{
		}
		#endregion //CONSTRUCTOR

		#region PROPERTIES

		#region FillValueMode

		/// <summary>
		/// Indicates the way the track should be filled to indicate the current value. Setting to none will cause no fill to be displayed.
		/// </summary>
		/// <seealso cref="Orientation"/>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.SliderTrackFillValueMode"/>
		/// <seealso cref="Value"/>
		[LocalizedDescription("LD_SliderTrack_P_FillValueMode")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultFillValueMode)]
		public SliderTrackFillValueMode FillValueMode
		{
			get { return (SliderTrackFillValueMode)GetValue(FillValueModeID, (int)DefaultFillValueMode);}
			set	{ SetValue(FillValueModeID, (int)value); }
		}
		#endregion //FillValueMode

		#region Visible

		/// <summary>
		/// Indicates whether the track is visible.
		/// </summary>
		/// <seealso cref="FillValueMode"/>
		/// <seealso cref="Orientation"/>
		[LocalizedDescription("LD_SliderTrack_P_Visible")]
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		public bool Visible
		{
			// The track shows by default. Only a stored false counts as data in IsEmpty.
			get { return GetValue(VisibleID, true); }
			set { SetValue(VisibleID, value); }
		}
		#endregion //Visible

		#region ClickAction
		/// <summary>
		/// Indicates the action that should occur when the user clicks on the track.
		/// </summary>
		/// <seealso cref="DoubleClickAction"/>
		/// <seealso cref="FillValueMode"/>
		[LocalizedDescription("LD_SliderTrack_P_ClickAction")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultClickAction)]
		public SliderTrackClickAction ClickAction
		{
			get { return (SliderTrackClickAction)GetValue(ClickActionID, (int)DefaultClickAction); }
			set { SetValue(ClickActionID, (int)value); }
		}
		#endregion //ClickAction

		#region DoubleClickAction
		/// <summary>
		/// Indicates the action that should occur when the user double-clicks on the track.
		/// </summary>
		/// <seealso cref="ClickAction"/>
		[LocalizedDescription("LD_SliderTrack_P_DoubleClickAction")]
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultDoubleClickAction)]
		public SliderTrackClickAction DoubleClickAction
		{
			get { return (SliderTrackClickAction)GetValue(DoubleClickActionID, (int)DefaultDoubleClickAction); }
			set { SetValue(DoubleClickActionID, (int)value); }
		}
		#endregion //DoubleClickAction

		#region CssClasses

		/// <summary>
		/// Sets the inner css classes that are applied to the various track elements.
		/// </summary>
		/// <seealso cref="SliderTrackCssClasses.RangeEndsHolderCssClass"/>
		/// <seealso cref="SliderTrackCssClasses.RangeHolderCssClass"/>
		/// <seealso cref="SliderTrackCssClasses.MiddlePartsHolderCssClass"/>
		/// <seealso cref="SliderTrackCssClasses.MiddlePartCssClass"/>
		/// <seealso cref="SliderTrackCssClasses.StartPartCssClass"/>
		/// <seealso cref="SliderTrackCssClasses.EndPartCssClass"/>
		[LocalizedDescription("LD_SliderTrack_P_CssClasses")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SliderTrackCssClasses CssClasses
		{
			// The object is created on first access and reads and writes through this track's view
			// state. Creating it does not make the track non-empty.
			get
			{
				if (_cssClasses == null)
					_cssClasses = new SliderTrackCssClasses(this);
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
				this.CssClasses.Reset();
		}
		#endregion //CssClasses

		#endregion //PROPERTIES

		#region METHODS

		/// <summary>
		/// These forward the keys of SliderTrackCssClasses into this object's view state. Unset
		/// keys read as an empty string.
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
				// An object that cannot hold data always counts as empty, so it is not persisted.
				if (!this.IsDataPossible)
					return true;

				// maintain pretty much alphabetical ID order
				return (
						   this.FillValueMode == SliderTrackFillValueMode.All
						   && this.ClickAction == SliderTrackClickAction.MoveToPoint
						   && this.DoubleClickAction == SliderTrackClickAction.None
						   && this.Visible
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
