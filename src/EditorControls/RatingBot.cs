using System;
using System.Collections.Generic;
using System.Collections;

// these are some generic web and namespace references that are generally useful to have when 
// dealing with a web UI control.
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Globalization;
using System.Drawing.Design;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Platform that generates the webRating UI and supports the space of the control.
    /// </summary>
    public class RatingBot : RunBot
    {
        private WebRating _webRating;

        // Client property slots of the rating, one for each member of WebRatingProps; PropCount
        // reserves them.
        internal const int ValueID = (int)WebRatingProps.Value;
        internal const int ReadOnlyID = (int)WebRatingProps.ReadOnly;
        internal const int AverageID = (int)WebRatingProps.Average;
        internal const int VoteCountID = (int)WebRatingProps.VoteCount;
        internal const int PrecisionID = (int)WebRatingProps.Precision;
        internal const int EnableContinuousSelectionID = (int)WebRatingProps.EnableContinuousSelection;
        internal const int EnableSelectionOnHoverID = (int)WebRatingProps.SelectionOnHover;
        
        #region Constructor

        public RatingBot(IControlMain iControlMain)
            : base(iControlMain)
        {
            // Null when the owner is not a WebRating; every later member dereferences this field.
            _webRating = iControlMain as WebRating;
        }

        #endregion Constructor

        #region Base Overloads

        protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
        {
            base.PopulateScriptDescriptor(descriptor);

            // The client component is registered under the control's ID.
            descriptor.Name = Control.ID;
            descriptor.Type = "Infragistics.Web.UI.WebRating";
        }

        /// <summary>
        /// The list parameter is an empty list that will be initiated by the Control.
        /// The List will be populated with the a ScriptReference object that hold the path 
        /// to a scrip file along with a flag that indecates if this is a a compositescript or not.
        /// </summary>
        /// <param name="scriptReferences"></param>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js"));
            // Registered after the shared animation script.
            scriptReferences.Add(ResolveScriptReference(WebRatingAssemblyRef.WebRatingFolder, WebRatingAssemblyRef.WebRatingFolder_release, WebRatingAssemblyRef.WebRating));
            // The extended script is added only when HTML5 rendering is resolved, matching the
            // wrh5 flag sent to the client.
            if (_webRating.EnableHtml5RenderingResolved)
            {
                scriptReferences.Add(ResolveScriptReference(WebRatingAssemblyRef.WebRatingFolder, WebRatingAssemblyRef.WebRatingFolder_release, WebRatingAssemblyRef.WebRatingEx));
            }
        }

        /// <summary>
        /// Save all of the client poperties.
        /// </summary>
        protected override void SaveClientProperties()
        {
            this.WriteClientOnlyProperty("wrmv", this._webRating.MinimumValue);
            this.WriteClientOnlyProperty("wree", this._webRating.Enabled);
            this.WriteClientOnlyProperty("wro", (int)this._webRating.Orientation);

            // For custom images the item count comes from the number of custom images, so
            // ItemCount is ignored.
            if (!_webRating.IsCustom)
            {
                // Basic
                this.WriteClientOnlyProperty("wrni", this._webRating.ItemCount);
            }
            else
            {
                // Custom
                this.WriteClientOnlyProperty("wrni", this._webRating.CustomImages.Count);
            }

            // Tooltips are produced in fill direction order.
            this.WriteClientOnlyProperty("writ", this._webRating.CustomImages.ToolTips(this._webRating.FillDirection));
            this.WriteClientOnlyProperty("wriv", this._webRating.CustomImages.Values);
            this.WriteClientOnlyProperty("wrih", this._webRating.ImageHeight);
            this.WriteClientOnlyProperty("wriw", this._webRating.ImageWidth);
            this.WriteClientOnlyProperty("wrfd", this._webRating.FillDirection);
            this.WriteClientOnlyProperty("wrt", this._webRating.ToolTip);
            this.WriteClientOnlyProperty("wrtf", this._webRating.RatingImage.ToolTipFormat);
            this.WriteClientOnlyProperty("wrf", StyleBot.GetStyleClassString((int)WebRatingRoles.Control));
            this.WriteClientOnlyProperty("wrea", this._webRating.EnableAnimations);
            this.WriteClientOnlyProperty("wrti", this._webRating.TabIndex);
            this.WriteClientOnlyProperty("wrfc", this._webRating.EnableFocusOnClick);
            this.WriteClientOnlyProperty("wre", StyleBot.GetStyleClassString((int)WebRatingRoles.ControlFocus));

            // Tells the client script whether HTML5 rendering is used, and so which of the
            // following style classes it receives.
            this.WriteClientOnlyProperty("wrh5", this._webRating.EnableHtml5RenderingResolved);

            if (this._webRating.EnableHtml5RenderingResolved)
            {
                // Horizontal and vertical layouts use different span style classes under the same
                // key.
                if (this._webRating.Orientation == Orientation.Horizontal)
                {
                    this.WriteClientOnlyProperty("wrsc", StyleBot.GetStyleClassString((int)WebRatingRoles.ImageSpan));
                }
                else
                {
                    this.WriteClientOnlyProperty("wrsc", StyleBot.GetStyleClassString((int)WebRatingRoles.ImageSpanVert));
                }

                if (this._webRating.IsCustom)
                {
                    this.WriteClientOnlyProperty("wriic", this._webRating.CustomImages.CssClasses(WebRating.ItemState.Empty, this._webRating.Enabled));
                    this.WriteClientOnlyProperty("wrisc", this._webRating.CustomImages.CssClasses(WebRating.ItemState.Selected, this._webRating.Enabled));
                    // Hovered classes always pass false for the enabled flag, whatever the
                    // control's Enabled value.
                    this.WriteClientOnlyProperty("wrihc", this._webRating.CustomImages.CssClasses(WebRating.ItemState.Hovered, false));
                }
            }

            this.WriteClientOnlyProperty("wrz", this._webRating.PrecisionZeroVote);

            // Called last, after this control's own properties are written.
            base.SaveClientProperties();
        }

        /// <summary>
        /// Save all of the client objects.
        /// </summary>
        /// <param name="propertyObjectList"></param>
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            base.SaveClientObjects(propertyObjectList);

            // The rating image is added after the base objects, so LoadClientObjects reads it at
            // the index the base returns.
            propertyObjectList.Add(this._webRating.RatingImage);
        }

        /// <summary>
        /// load all of the client objects.
        /// </summary>
        /// <param name="objects"></param>
        protected override int LoadClientObjects(object[] objects)
        {
            // Get our propertycount (selected Index)
            int propertyCount = base.LoadClientObjects(objects);

            ((IClientState)this._webRating.RatingImage).LoadClientState(objects[propertyCount] as object[]);

            // One more slot than the base used, for the rating image.
            return propertyCount + 1;
        }

        /// <summary>
        /// Load the transaction and the transaction list from the viewstate.
        /// </summary>
        /// <param name="deferLoadPostDataProcessing"></param>
        protected override void LoadTransactionList(bool deferLoadPostDataProcessing)
        {
            // The base list loads first, then the rating image list, with deferral always off for
            // the image.
            base.LoadTransactionList(deferLoadPostDataProcessing);
            ((IClientState)this._webRating.RatingImage).LoadTransationList(false);
        }

        /// <summary>
        /// Loads the transaction and the transaction list from the viewstate
        /// </summary>
        /// <param name="state"></param>
        protected override void LoadAdditionalClientState(Object state)
        {
            // Anything that is not a string is ignored.
            string stateString = state is string ? (string)state : null;

            if (stateString == null)
            {
                return;
            }
            // State has the form "vote|rated". Empty parts are dropped, so a missing part throws
            // on the indexing below.
            string[] strParts = stateString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // Boolean.Parse accepts "true" or "false" in any case and throws on anything else.
            bool bRated = Boolean.Parse(strParts[1]);
            // Invariant culture, so "3.5" parses the same on every server locale.
            double vote = Double.Parse(strParts[0], CultureInfo.InvariantCulture);
            double oldValue = _webRating.Value;

            if (bRated)
            {
                // The event is queued here and raised later in RaisePostDataChangedEvent, carrying
                // both the old value and the new vote.
                this.EventList.Add(new Pair("value", new RatingRatedEventArgs(oldValue, vote)));
                // The vote becomes the new value.
                _webRating.Value = vote;
            }
        }
        #endregion Base Overloads

        #region Base Class Method Overrides
        #region RaisePostDataChangedEvent

        /// <summary>
        /// Checks for any thing that may have happened between postbacks.
        /// </summary>
        protected override void RaisePostDataChangedEvent()
        {
            
            // raises the value changed event if the client value has changed.
            // raise the value changed event
            foreach (Pair state in this.EventList)
            {
                // check if the action was for the value
                if ((string)state.First == "value")
                {
                    // Runs once for each queued "value" entry.
                    _webRating.OnRated(state.Second as RatingRatedEventArgs);
                }//if
            }

        }

        #endregion RaisePostDataChangedEvent
        #endregion Base Class Method Overrides

        #region AppStyling
        protected override Framework.AppStyling.AppStyleInfo AppStyleInfo()
        {
            // Array size must match the number of roles assigned below, indices 0 to 12.
            Framework.AppStyling.RoleInfo[] roles = new Framework.AppStyling.RoleInfo[13];
            // Only Control has index 0; every other role uses -1.
            roles[0] = new Framework.AppStyling.RoleInfo("Control", 0, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[1] = new Framework.AppStyling.RoleInfo("EmptyContainer", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[2] = new Framework.AppStyling.RoleInfo("SelectedContainer", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[3] = new Framework.AppStyling.RoleInfo("HoveredContainer", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[4] = new Framework.AppStyling.RoleInfo("ImageSpan", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[5] = new Framework.AppStyling.RoleInfo("ImageSpanVert", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[6] = new Framework.AppStyling.RoleInfo("ControlFocus", -1, null, Framework.AppStyling.AppStyleUsageFlags.Accessibility);
            roles[7] = new Framework.AppStyling.RoleInfo("EmptyImg", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[8] = new Framework.AppStyling.RoleInfo("SelectedImg", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[9] = new Framework.AppStyling.RoleInfo("HoveredImg", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[10] = new Framework.AppStyling.RoleInfo("DisabledEmptyImg", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[11] = new Framework.AppStyling.RoleInfo("DisabledSelectedImg", -1, null, Framework.AppStyling.AppStyleUsageFlags.None);
            roles[12] = new Framework.AppStyling.RoleInfo("ControlDisabled", -1, null, Framework.AppStyling.AppStyleUsageFlags.Accessibility);

            // Name, stylesheet file and class prefix used for this control's styling.
            return new Framework.AppStyling.AppStyleInfo("WebRating", "ig_rating.css", "igr_", roles);
        }
        #endregion AppStyling

        #region PropCount
        /// <summary>
        /// Count of the bot's own properties as the base requires.
        /// </summary>
        protected override int PropCount { get { return 8; } }
        #endregion PropCount
    }
}
