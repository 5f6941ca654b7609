#region Using directives

using System;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using System.Drawing.Design;



#endregion Using directives

namespace Infragistics.Web.UI.DisplayControls
{
    /// <summary>
    /// Client events for the progressbar control.
    /// </summary>
    public class ProgressBarClientEvents : ClientEventsBase
    {
        /// <summary>
        /// Order must match the ID constants below: ProgressChanging is index 3, DoubleClick index
        /// 8.
        /// </summary>
        private static string[] _namesLocal = {"ProgressChanging", "ProgressChanged", "Click", "MouseOut", "MouseOver", "DoubleClick"};

        /// <summary>
        /// Starts at 3 because the base class registers its three names first.
        /// </summary>
        private const int ProgressChangingID = 3;

        private const int ProgressChangedID = 4;

        private const int ClickID = 5;

        private const int MouseOutID = 6;

        private const int MouseOverID = 7;

        private const int DoubleClickID = 8;

        private const int NumberOfPropertiesLocal = 6;

        /// <summary>
        /// 3 base events plus 6 local gives 9, matching the combined name list.
        /// </summary>
        protected new const int NumberOfProperties = 3 + NumberOfPropertiesLocal;

        protected internal ProgressBarClientEvents(WebProgressBar owner, bool trackViewState)
            : base(owner, trackViewState)
        {
            // Runs after the base constructor, so these six names follow the base three and match
            // IDs 3 to 8.
            AddNames(_namesLocal);
        }

    

        /// <summary>
        /// Gets/sets a js function call to fire when the Value has changed, but before it has been updated.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
        
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebProgressBar", "eventArgs", "Infragistics.Web.UI.ProgressChangingEventArgs")]
        [LocalizedDescription("LD_ProgressChanging")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        public string ProgressChanging
        {
            get
            {
                // Reads the handler name at index 3 of the combined name list; empty string when
                // unset.
                return GetProperty(ProgressChangingID);
            }
            set
            {
                // Value is trimmed and rejected if it has spaces, commas, quotes or similar
                // characters.
                SetProperty(ProgressChangingID, value);
            }
        }

        /// <summary>
        /// Gets/sets a js function call to fire after the Value has changed.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
        
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebProgressBar", "eventArgs", "Infragistics.Web.UI.ProgressChangedEventArgs")]
        [SwitchToDesignView(true)]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue("")]
        [LocalizedDescription("LD_ProgressChanged")]
        public string ProgressChanged
        {
            get
            {
                // Index 4 in the combined list; shifts if the base name list ever changes length.
                return GetProperty(ProgressChangedID);
            }
            set
            {
                // Same validation as other events: a bare function name only.
                SetProperty(ProgressChangedID, value);
            }
        }



        /// <summary>
        /// Gets/sets a js function call to fire when the control is clicked.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
        
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebProgressBar", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        [SwitchToDesignView(true)]
        [LocalizedDescription("LD_Click")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue("")]
        public string Click
        {
            get
            {
                // Index 5 of the combined list.
                return GetProperty(ClickID);
            }
            set
            {
                SetProperty(ClickID, value);
            }
        }
        /// <summary>
        /// Gets/sets a js function call to fire when the mouse hovers off the control.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
        
        [LocalizedDescription("LD_MouseOut")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebProgressBar", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        public string MouseOut
        {
            get
            {
                // Index 6 of the combined list.
                return GetProperty(MouseOutID);
            }
            set
            {
                SetProperty(MouseOutID, value);
            }
        }
        /// <summary>
        /// Gets/sets a js function call to fire when the mouse hovers over the control.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
        
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebProgressBar", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        [LocalizedDescription("LD_MouseOver")]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public string MouseOver
        {
            get
            {
                // Index 7 of the combined list.
                return GetProperty(MouseOverID);
            }
            set
            {
                SetProperty(MouseOverID, value);
            }
        }
        /// <summary>
        /// Gets/sets a js function call to fire when the control is double clicked.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
        
        [LocalizedDescription("LD_DoubleClick")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [SwitchToDesignView(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebProgressBar", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        public string DoubleClick
        {
            get
            {
                // Index 8, the last name registered.
                return GetProperty(DoubleClickID);
            }
            set
            {
                SetProperty(DoubleClickID, value);
            }
        }
    }
}
