using System;
using System.Text;
using System.Web.UI;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Contains flags that determine if the grid will perform an auto postback when an event occurs.
    /// </summary>
    public class ActivationAutoPostBackFlags : ObjectBase
    {
        /// <summary>
        /// This key stores the flag in this object's state; changing it stops earlier saved state
        /// from loading.
        /// </summary>
        private const string ActiveCellChangedID = "activeCellChanged";

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationAutoPostBackFlags"/> class.
        /// </summary>
        /// <param name="trackViewState">if set to <c>true</c> the object tracks view state.</param>
        public ActivationAutoPostBackFlags(bool trackViewState)
            :
            base(trackViewState)
        {
        }


        /// <summary>
        /// Gets or sets a value indicating whether to fire the server-side 'ActiveCellChanged' event. Setting it to true enables the server-side 'ActiveCellChanged' event. By default the event is set to false.
        /// </summary>
        /// <value><c>true</c> if fire the server-side 'ActiveCellChanged' event; otherwise, <c>false</c>. By default the event is set to false.</value>
        /// <remarks>
        /// Setting ActiveCellChanged to true makes the grid perform a full postback when the ActiveCellChanged 
        /// event occurs. By default ActiveCellChanged is set to false and 
        /// the postback does not occur. 
        /// </remarks>
        [DefaultValue(false)]
        [LocalizedDescription("LD_ActivationAutoPostBackFlags_P_ActiveCellChanged")]
        [NotifyParentProperty(true)]
        public bool ActiveCellChanged
        {
            get
            {
                return this.GetValue(ActivationAutoPostBackFlags.ActiveCellChangedID, false);
            }
            set
            {
                this.SetValue(ActivationAutoPostBackFlags.ActiveCellChangedID, value);
            }
        }

        /// <summary>
        /// Gets whether this setting has changed and should be persisted to the viewstate.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // Only a true ActiveCellChanged counts as data, since false is the default.
                return !this.ActiveCellChanged;
            }
        }

        /// <summary>
        /// Returns the string "(Has Data)", which will appear in the property grid
        /// when values have been changed on this type.
        /// </summary>
        public override string ToString()
        {
            if (this.IsEmpty)
            {
                return string.Empty;
            }
            else
            {
                string s = SR.GetString("LD_HasData");
                // Falls back to a fixed English text when the resource lookup gives nothing.
                if (s != null && s.Length > 0)
                {
                    return s;
                }
                else
                {
                    return "(Has Data)";
                }
            }
        }
    }

    /// <summary>
    /// Represents the active cell client side events.
    /// </summary>
    public class ActivationClientEvents : BehaviorClientEventsBase
    {
        /// <summary>
        /// Order matches the IDs below: ActiveCellChanging is the first local name and takes ID 3,
        /// ActiveCellChanged takes 4.
        /// </summary>
        private static string[] _namesLocal = new string[]{
			"ActiveCellChanging"           
			 ,"ActiveCellChanged"			         
        };

        /// <summary>
        /// The current number of local properties.
        /// This does not count properties handled by derived objects.
        /// </summary>
        private const int NumberOfPropertiesLocal = 2;

        /// <summary>
        /// The current total number of properties.
        /// This includes both the properties handled in this object
        /// as well as any handled by derived objects.
        /// </summary>
        protected const int NumberOfProperties = 5;

        /// <summary>
        /// These IDs are indexes into the combined event name list and are compared in
        /// PostBackAction, so they must stay in line with the order of _namesLocal.
        /// </summary>
        private const int ActiveCellChangingID = 3;
        private const int ActiveCellChangedID = 4;

        private Activation _activation;
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationClientEvents"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="activation">The activation.</param>
        /// <param name="trackViewState">if set to <c>true</c> the object tracks view state.</param>
        public ActivationClientEvents(       
            WebDataGrid owner,
            Activation activation,
            bool trackViewState
            )
            : base(owner, trackViewState)
        {
            this.AddNames(_namesLocal);
            _activation = activation;
        } 

        WebDataGrid Grid
        {
            get
            {
                // Reads the grid through the activation on each call; a null activation passed to
                // the constructor makes this throw.
                return _activation.Grid;
            }
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the ActiveCellChanging client event name.
        /// </summary>
        [DefaultValue("")]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ActiveCellChangingEventArgs")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_ActiveCellChanging")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [SwitchToDesignView(true)]
        public string ActiveCellChanging
        {
            get { return GetProperty(ActivationClientEvents.ActiveCellChangingID); }
            set { SetProperty(ActivationClientEvents.ActiveCellChangingID, value); }
        }

        /// <summary>
        /// Gets or sets the ActiveCellChanged client event name.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ActiveCellChangedEventArgs")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_CV_ActiveCellChanged")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ActiveCellChanged
        {
            get { return GetProperty(ActivationClientEvents.ActiveCellChangedID); }
            set { SetProperty(ActivationClientEvents.ActiveCellChangedID, value); }
        }

        #endregion // Properties

        #region Base Overrides


        #region PostBackAction
        /// <summary>
        /// Determines whether or not a posback should be performed on an event based on the index of the event in _clientEvents.
        /// </summary>
        /// <param name="indexOfClientEventName">Index of the client event name.</param>
        protected override AutoPostBackFlag PostBackAction( int indexOfClientEventName )
        {
            switch ( indexOfClientEventName )
            {
                case ActivationClientEvents.ActiveCellChangedID:
                    // The server flag must be on for a postback to happen at all; otherwise no
                    // postback occurs whatever the handler setting.
                    if ( !_activation.AutoPostBackFlags.ActiveCellChanged )
                        return AutoPostBackFlag.Off;

                    // With Ajax enabled the postback is asynchronous; otherwise a full page
                    // postback is made.
                    if ( !Grid.EnableAjax )
                        return AutoPostBackFlag.On;
                    else
                        return AutoPostBackFlag.Async;
            }
            // ActiveCellChanging and all other events use the base class decision.
            return base.PostBackAction( indexOfClientEventName );
        }
        #endregion // PostBackAction

        #endregion // Base Overrides
    }
}
