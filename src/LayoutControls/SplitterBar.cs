using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Shared;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Encapsulates the properties that apply to splitter bar, such as CssClasses, 
    /// hover and pressed CssClasses and shadow display properties.
    /// </summary>
    public class SplitterBar : ObjectBase
    {
		#region Private members

		/// <summary>
		/// Short keys under which each value is stored in the base's state bag; renaming one breaks
		/// state saved under the old key.
		/// </summary>
		private const string CssClassID = "CB";
        private const string HoverCssClassID = "CBH";
        private const string PressedCssClassID = "CBP";
        private const string ShadowCssClassID = "CBS";
        private const string ShadowLimitCssClassID = "CBL";
        private const string CollapseButtonCssClassID = "CBC";
        private const string ThicknessCssClassID = "CBT";

        SplitterButton _previousPaneButton;
        SplitterButton _nextPaneButton;
		#endregion //Private members

		#region Constructor
		/// <summary>
        /// Creates a new instance of the <see cref="SplitterBar"/> class.
        /// </summary>
        /// <param name="trackViewState">
        /// Whether or not the split pane properties should track view state and persist changed values across round trips.
        /// </param>
        public SplitterBar(bool trackViewState) : base(trackViewState) { }
		#endregion //Constructor

		#region Public members
        /// <summary>
        /// CSS Class to apply to the splitter bar element.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_CssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public System.String CssClass
        {
            get { return GetValue(CssClassID, string.Empty); }
            set { SetValue(CssClassID, value); }
        }

        /// <summary>
        /// CSS Class to apply to the element representing the splitter bar
        /// when the mouse hovers over it.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_HoverCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public System.String HoverCssClass
        {
            get { return GetValue(HoverCssClassID, string.Empty); }
            set { SetValue(HoverCssClassID, value); }
        }

        /// <summary>
        /// CSS Class to apply to the element representing the splitter bar
        /// while it is being pressed for dragging.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_PressedCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public System.String PressedCssClass
        {
            get { return GetValue(PressedCssClassID, string.Empty); }
            set { SetValue(PressedCssClassID, value); }
        }

        /// <summary>
        /// CSS Class to apply to the element representing the shadow which gets
        /// displayed during splitter bar dragging in the direction away
        /// from the split pane containing the script dragging.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_ShadowCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public System.String ShadowCssClass
        {
            get { return GetValue(ShadowCssClassID, string.Empty); }
            set { SetValue(ShadowCssClassID, value); }
        }

        /// <summary>
        /// CSS Class to apply to the element representing the shadow which gets
        /// displayed during splitter bar dragging in the direction towards
        /// the split pane containing the splitter bar dragging, at least after
        /// its maximum or minimum size has been reached, as determined by each
        /// panes' current size and its maximum and minimum sizes.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_ShadowLimitCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public System.String ShadowLimitCssClass
        {
            get { return GetValue(ShadowLimitCssClassID, string.Empty); }
            set { SetValue(ShadowLimitCssClassID, value); }
        }

        /// <summary>
        /// CSS Class to apply to the element representing the collapse buttons
        /// attached to this splitter bar.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_CollapseButtonCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public System.String CollapseButtonCssClass
        {
            get { return GetValue(CollapseButtonCssClassID, string.Empty); }
            set { SetValue(CollapseButtonCssClassID, value); }
        }

        /// <summary>
        /// CSS Class to apply to the root element representing the splitter bar
        /// indicating the thickness of the splitter bar.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_ThicknessCssClass"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public System.String ThicknessCssClass
        {
            get { return GetValue(ThicknessCssClassID, string.Empty); }
            set { SetValue(ThicknessCssClassID, value); }
        }

        /// <summary>
        /// Settings applied to any instances of <see cref="SplitterButton"/>
        /// generated to collapse panes that are before this splitter bar.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_CollapsePreviousPaneButton"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        NotifyParentProperty(true),
        TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),
        PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)
        ]
        public SplitterButton CollapsePreviousPaneButton
        {
            get
            {
                // Lazily created so an unused button adds no view state; it picks up the bar's
                // current tracking flag, so a button made after tracking began tracks immediately.
                if (_previousPaneButton == null)
                {
                    _previousPaneButton = new SplitterButton(IsTrackingViewState);
                }
                return _previousPaneButton;
            }
        }

        /// <summary>
        /// This method is used by the property grid to determine if the designer
        /// serializer should emit the property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCollapsePreviousPaneButton()
        {
            // False both when the button was never created and when it holds only defaults, which
            // keeps the designer from emitting an empty inner property.
            return _previousPaneButton != null && !_previousPaneButton.IsEmpty;
        }

        /// <summary>
        /// Method used by the property grid to reset the value back to the default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCollapsePreviousPaneButton()
        {
            if (ShouldSerializeCollapsePreviousPaneButton())
            {
                this.CollapsePreviousPaneButton.Reset();
            }
        }

        /// <summary>
        /// Settings applied to any instances of <see cref="SplitterButton"/>
        /// generated to collapse panes that are after this splitter bar.
        /// </summary>
        [
        LocalizedCategory("LC_Appearance"), 
        LocalizedDescription("LD_SplitterBar_P_CollapseNextPaneButton"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        NotifyParentProperty(true),
        TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),
        PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)
        ]
        public SplitterButton CollapseNextPaneButton
        {
            get
            {
                // Lazily created with the bar's current tracking flag, as for the previous-pane
                // button.
                if (_nextPaneButton == null)
                {
                    _nextPaneButton = new SplitterButton(IsTrackingViewState);
                }
                return _nextPaneButton;
            }
        }

        /// <summary>
        /// This method is used by the property grid to determine if the designer
        /// serializer should emit the property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCollapseNextPaneButton()
        {
            return _nextPaneButton != null && !_nextPaneButton.IsEmpty;
        }

        /// <summary>
        /// Method used by the property grid to reset the value back to the default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCollapseNextPaneButton()
        {
            if (ShouldSerializeCollapseNextPaneButton())
            {
                this.CollapseNextPaneButton.Reset();
            }
        }

        /// <summary>
        /// Indicates whether there is really any content to serialize for this object.
        /// </summary>	
        public override bool IsEmpty
        {
            get
            {
                // Base data of its own makes the bar non-empty without checking the CSS classes
                // below.
                if (!base.IsEmpty)
                {
                    return false;
                }
                // A button counts only when it exists and holds data, so merely reading
                // CollapsePreviousPaneButton or CollapseNextPaneButton does not make the bar
                // non-empty.
                return (
                    CssClass.Length == 0 &&
                    HoverCssClass.Length == 0 &&
                    PressedCssClass.Length == 0 &&
                    ShadowCssClass.Length == 0 &&
                    ShadowLimitCssClass.Length == 0 &&
                    CollapseButtonCssClass.Length == 0 &&
                    ThicknessCssClass.Length == 0 &&
                    !ShouldSerializeCollapseNextPaneButton() &&
                    !ShouldSerializeCollapsePreviousPaneButton()
                    );
            }
        }

        /// <summary>
        /// Returns a string representation of this <see cref="SplitterBar"/> 
        /// object. If nothing has been set, such as default values, the returned
        /// value will be empty. If any values have been set, the returned value
        /// will be simply "(Has Data)". This method is used by the IG Splitter Control
        /// designer to populate the smart tasks menu.
        /// </summary>
        /// <returns> String </returns>
        public override string ToString()
        {
            if (this.IsEmpty) return string.Empty;
            string s = SR.GetString("LD_HasData");
            // Falls back to the literal text when the resource lookup returns null or an empty
            // string.
            return s == null || s.Length == 0 ? "(Has Data)" : s;
        }

		#endregion //Public members

		#region Protected members

        /// <summary>
        /// Called by base to load this instance's saved view state.
        /// </summary>
        /// <param name="state">
        /// The saved view state of this instance.
        /// </param>
		protected override void LoadViewState(object state)
		{
          object paneState = state;

          // SaveViewState returns either the bare base state or a three-slot array of base,
          // previous-button and next-button state, so both shapes are accepted here.
          object[] states = state as object[];
          if (states != null)
          {
            // An array shorter than three entries is not a layout SaveViewState produces, so
            // nothing is loaded, not even the base state.
            if (states.Length < 3) return;
            paneState = states[0];
            // Going through the property getters creates a button on demand when only the saved
            // state refers to it.
            if (states[1] != null) ((IStateManager)CollapsePreviousPaneButton).LoadViewState(states[1]);
            if (states[2] != null) ((IStateManager)CollapseNextPaneButton).LoadViewState(states[2]);
          }

          // A null base slot means the base saved nothing this round trip, so the base loader is
          // skipped.
          if (paneState != null) base.LoadViewState(paneState);
        }

        /// <summary>
        /// Called by base to save the changed of this view state transaction
        /// in to the saved view state.
        /// </summary>
        /// <returns>
        /// A System.Object that represents the saved view state.
        /// </returns>
		protected override object SaveViewState()
		{
          object cVs = null;
          object nVs = null;
          object bVs = base.SaveViewState();

          // Buttons that were never created are skipped rather than forced into existence just to
          // save empty state.
          if (_previousPaneButton != null) cVs = ((IStateManager)_previousPaneButton).SaveViewState();
		  if (_nextPaneButton != null) nVs = ((IStateManager)_nextPaneButton).SaveViewState();

		  // The array is only built when a button has changed state; otherwise the bare base state
		  // is returned so an untouched bar costs no extra view state, and LoadViewState reads it
		  // back unwrapped.
		  if (cVs != null || nVs != null) return new object[] { bVs, cVs, nVs };
		  else return bVs;
		}

        /// <summary>
        /// Called by base when tracking of this view state transactions needs 
        /// to start.
        /// </summary>
		protected override void TrackViewState()
		{
		  ((IStateManager)CollapsePreviousPaneButton).TrackViewState();
          ((IStateManager)CollapseNextPaneButton).TrackViewState();
          // The buttons start tracking before the base so changes made to them from here on are
          // recorded with the bar's own changes.
          base.TrackViewState();
        }

        /// <summary>
        /// Sets all value in this instance back to their defaults.
        /// Used internally by the splitter's property change event processing.
        /// </summary>
        internal override void Reset()
        {
          // The buttons are reset before the base values; each reset only runs when the button
          // holds data, so a button that was never touched is not created.
          ResetCollapsePreviousPaneButton();
          ResetCollapseNextPaneButton();
          base.Reset();
        }
		#endregion //Protected members
    }
}
