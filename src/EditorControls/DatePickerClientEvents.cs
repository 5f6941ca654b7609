/*
 * Adds four calendar events to the text editor's client events, so a WebDatePicker can hold script
 * handler names for its drop-down calendar. The base constructor registers the text editor's event
 * names first, and this class's constructor then appends its own four. Each property reads and
 * writes its handler string through the slot whose id is that name's position in the combined
 * list. The ids here start where the base class's ids end, so both classes share one id space.
 */
using System;
using Infragistics.Web.UI.Framework;
using System.Drawing.Design;
using System.ComponentModel;

namespace Infragistics.Web.UI.EditorControls
{
    public class DatePickerClientEvents : TextEditorClientEvents
    {
        /// <summary>
        /// Order matters: each name's position in the combined list serves as its id, so these must
        /// stay in step with the constants 18 to 21 below.
        /// </summary>
        private static string[] _namesLocal =
			{	"CalendarOpening"			//18//
			,	"CalendarOpened"			//19//
			,	"CalendarClosed"			//20//
			,	"CalendarAnimationStopped"	//21//
			};

        /// <summary>
        /// 18 is TextEditorClientEvents.NumberOfProperties (3 + 15), the slot just past the text
        /// editor's last id, 17.
        /// </summary>
        private const int CalendarOpeningID = 18;
        private const int CalendarOpenedID = 19;
        private const int CalendarClosedID = 20;
        private const int CalendarAnimationStoppedID = 21;

        private const int NumberOfPropertiesLocal = 4;

        /// <summary>
        /// Hides the base constant with 18 + 4 = 22, the first id left free past
        /// CalendarAnimationStoppedID.
        /// </summary>
        protected new const int NumberOfProperties = CalendarOpeningID + NumberOfPropertiesLocal;

        protected internal DatePickerClientEvents(WebDatePicker owner, bool trackViewState)
			: base(owner, trackViewState)
		{
			// The base constructor has already added its fifteen names, so these four come after
			// them.
			AddNames(_namesLocal);
		}

        [Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.DatePickerTypeName,
						   "eventArgs", "Infragistics.Web.UI.CancelEventArgs")]
        [DefaultValue("")]
        [LocalizedDescription("LD_DatePickerClientEvents_CalendarOpening")]
        [Framework.SwitchToDesignView(true)]
        [NotifyParentProperty(true)]
        [Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
        public string CalendarOpening
        {
            get { return GetProperty(CalendarOpeningID); }
            set { SetProperty(CalendarOpeningID, value); }
        }

        [Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.DatePickerTypeName,
                           "eventArgs", "Infragistics.Web.UI.EventArgs")]
        [DefaultValue("")]
        [LocalizedDescription("LD_DatePickerClientEvents_CalendarOpened")]
        [Framework.SwitchToDesignView(true)]
        [NotifyParentProperty(true)]
        [Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
        public string CalendarOpened
        {
            get { return GetProperty(CalendarOpenedID); }
            set { SetProperty(CalendarOpenedID, value); }
        }

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.DatePickerTypeName,
									  "eventArgs", "Infragistics.Web.UI.TextEditorValueChangingEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_DatePickerClientEvents_CalendarClosed")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string CalendarClosed
		{
			get { return GetProperty(CalendarClosedID); }
			set { SetProperty(CalendarClosedID, value); }
		}

        [Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.DatePickerTypeName,
						   "eventArgs", "Infragistics.Web.UI.DatePickerAnimationStoppedEventArgs")]
        [DefaultValue("")]
        [LocalizedDescription("LD_DatePickerClientEvents_CalendarAnimationStopped")]
        [Framework.SwitchToDesignView(true)]
        [NotifyParentProperty(true)]
        [Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
        public string CalendarAnimationStopped
        {
            get { return GetProperty(CalendarAnimationStoppedID); }
            set { SetProperty(CalendarAnimationStoppedID, value); }
        }
    }
}
