/*
 * Holds the names of script functions to run for fifteen client-side events of a WebTextEditor,
 * and reports which of them post back. The constructor appends the event names to the base class's
 * list. Each property then gets or sets its handler string through GetProperty and SetProperty,
 * using an id equal to that name's position in the list. PostBackAction maps two of those ids to
 * the owner's AutoPostBackFlags. The IAttributeAccessor members let markup reach any event in the
 * list by name, including those a derived class adds.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;

namespace Infragistics.Web.UI.EditorControls
{
	public class TextEditorClientEvents : Infragistics.Web.UI.Framework.ClientEventsBase, IAttributeAccessor
	{
		/// <summary>
		/// The numbers beside the names are the list positions that the id constants below rely on.
		/// The order here and the constants must change together: inserting a name shifts every
		/// later id, including the date picker's, which start at NumberOfProperties.
		/// </summary>
		private static string[] _namesLocal =
			{	"ValueChanging"			//3//
			,	"ValueChanged"			//4//
			,	"TextChanged"			//5//
			,	"KeyDown"				//6//
			,	"KeyPress"				//7//
			,	"KeyUp"					//8//
			,	"MouseDown"				//9// 
			,	"MouseUp"				//10//
			,	"MouseMove"				//11//
			,	"MouseOut"				//12//
			,	"Focus"					//13//
			,	"Blur"					//14//
			,	"Spin"					//15//
			,	"InvalidValue"			//16//
			,	"CustomButtonClick"		//17//
			};

		/// <summary>
		/// Ids start at 3, matching the position numbers written beside the names above.
		/// GetProperty and SetProperty address a slot by this number, not by name.
		/// </summary>
		private const int ValueChangingID = 3;
		private const int ValueChangedID = 4;
		private const int TextChangedID = 5;
		private const int KeyDownID = 6;
		private const int KeyPressID = 7;
		private const int KeyUpID = 8;
		private const int MouseDownID = 9;
		private const int MouseUpID = 10;
		private const int MouseMoveID = 11;
		private const int MouseOutID = 12;
		private const int FocusID = 13;
		private const int BlurID = 14;
		private const int SpinID = 15;
		private const int InvalidValueID = 16;
		private const int CustomButtonClickID = 17;
		/// <summary>
		/// Must equal the length of _namesLocal, 15. With the start id 3 it gives
		/// NumberOfProperties = 18, one past CustomButtonClickID.
		/// </summary>
		private const int NumberOfPropertiesLocal = 15;

        protected const int NumberOfProperties = ValueChangingID + TextEditorClientEvents.NumberOfPropertiesLocal;

		/// <summary>
		/// The owner is typed WebTextEditor, which PostBackAction relies on when it casts Owner
		/// back. Derived classes pass their own editor here, as the WebDatePicker constructor does.
		/// </summary>
		protected internal TextEditorClientEvents(WebTextEditor owner, bool trackViewState)
			: base(owner, trackViewState)
		{
			AddNames(_namesLocal);
		}

		/// <summary>
		/// Each property follows the same pattern: the attribute records the client-side sender and
		/// eventArgs type names, the default is an empty string, and the value is the handler text
		/// stored in the slot of the given id. This one hands the script a
		/// TextEditorValueChangingEventArgs.
		/// </summary>
		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
									  "eventArgs", "Infragistics.Web.UI.TextEditorValueChangingEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_ValueChanging")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string ValueChanging
		{
			get { return GetProperty(ValueChangingID); }
			set { SetProperty(ValueChangingID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
									  "eventArgs", "Infragistics.Web.UI.TextEditorValueChangedEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_ValueChanged")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string ValueChanged
		{
			get { return GetProperty(ValueChangedID); }
			set { SetProperty(ValueChangedID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.TextEditorTextChangedEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_TextChanged")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string TextChanged
		{
			get { return GetProperty(TextChangedID); }
			set { SetProperty(TextChangedID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.TextEditorKeyEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_KeyDown")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string KeyDown
		{
			get { return GetProperty(KeyDownID); }
			set { SetProperty(KeyDownID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.TextEditorKeyPressEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_KeyPress")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string KeyPress
		{
			get { return GetProperty(KeyPressID); }
			set { SetProperty(KeyPressID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.TextEditorKeyEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_KeyUp")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string KeyUp
		{
			get { return GetProperty(KeyUpID); }
			set { SetProperty(KeyUpID, value); }
		}

		/// <summary>
		/// Properties are declared in a different order from the ids, with Focus and Blur here
		/// before MouseDown. This does not matter, because each slot is chosen only by its id
		/// constant.
		/// </summary>
		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.EventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_Focus")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string Focus
		{
			get { return GetProperty(FocusID); }
			set { SetProperty(FocusID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.EventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_Blur")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string Blur
		{
			get { return GetProperty(BlurID); }
			set { SetProperty(BlurID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.TextEditorSpinEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_Spin")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string Spin
		{
			get { return GetProperty(SpinID); }
			set { SetProperty(SpinID, value); }
		}

		/// <summary>
		/// The property is named InvalidValueEntered, while its list name is "InvalidValue".
		/// IndexOfName matches the list name, so markup that reaches this slot through
		/// IAttributeAccessor must use "InvalidValue".
		/// </summary>
		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.EventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_InvalidValue")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string InvalidValueEntered
		{
			get { return GetProperty(InvalidValueID); }
			set { SetProperty(InvalidValueID, value); }
		}

		/// <summary>
		/// MouseDown, like CustomButtonClick, hands the script a CancelEventArgs, while the other
		/// mouse events get plain EventArgs.
		/// </summary>
		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.CancelEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_MouseDown")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string MouseDown
		{
			get { return GetProperty(MouseDownID); }
			set { SetProperty(MouseDownID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.EventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_MouseUp")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string MouseUp
		{
			get { return GetProperty(MouseUpID); }
			set { SetProperty(MouseUpID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.EventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_MouseMove")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string MouseMove
		{
			get { return GetProperty(MouseMoveID); }
			set { SetProperty(MouseMoveID, value); }
		}		

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.EventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_MouseOut")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string MouseOut
		{
			get { return GetProperty(MouseOutID); }
			set { SetProperty(MouseOutID, value); }
		}

		[Framework.ClientSideEventArguments("sender", TextEditorAssemblyRef.TextEditorTypeName,
							  "eventArgs", "Infragistics.Web.UI.CancelEventArgs")]
		[DefaultValue("")]
        [LocalizedDescription("LD_TextEditorClientEvents_CustomButton")]
		[Framework.SwitchToDesignView(true)]
		[NotifyParentProperty(true)]
		[Editor(DesignerConstants.ClientSideEventEditorTypeRef, typeof(UITypeEditor))]
		public string CustomButtonClick
		{
			get { return GetProperty(CustomButtonClickID); }
			set { SetProperty(CustomButtonClickID, value); }
		}

		/// <summary>
		/// Gives the post-back flag for the event with the given id. Only ValueChanged and
		/// CustomButtonClick read the owner's AutoPostBackFlags. Every other id returns Off,
		/// including ids a derived class adds, such as the calendar events 18 to 21.
		/// </summary>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			// The cast relies on the constructor taking a WebTextEditor owner; WebDatePicker
			// passes itself, so the same flags object is read for it.
			if (indexOfClientEventName == ValueChangedID)
				return ((WebTextEditor)Owner).AutoPostBackFlags.ValueChanged;

			if (indexOfClientEventName == CustomButtonClickID)
				return ((WebTextEditor)Owner).AutoPostBackFlags.CustomButtonClick;

			return AutoPostBackFlag.Off;
		}

		// The ClientEvents property of WebDatePicker stays typed TextEditorClientEvents (a property
		// of the derived type beside it would be ambiguous to the page parser), so the parser hands
		// the events that a derived class adds, named in markup, to these by name, in any letter
		// case, as the parser takes the names of properties.
		string IAttributeAccessor.GetAttribute(string key)
		{
			// The key is turned into a list position and used as the property id, which works
			// because ids equal positions. A name not in the list gives -1, which is passed on as
			// is.
			return GetProperty(IndexOfName(key));
		}

		void IAttributeAccessor.SetAttribute(string key, string value)
		{
			SetProperty(IndexOfName(key), value);
		}

		/// <summary>
		/// Scans the whole list held by the base class, so it also finds names appended by derived
		/// classes. For example, on a WebDatePicker the key "calendaropened" equals
		/// "CalendarOpened" under OrdinalIgnoreCase at position 19, which is CalendarOpenedID, so
		/// SetAttribute stores the handler in that event's slot. The first match wins.
		/// </summary>
		private int IndexOfName(string key)
		{
			System.Collections.ArrayList names = GetClientEventNameList();
			for (int i = 0; i < names.Count; i++)
				if (string.Equals((string)names[i], key, StringComparison.OrdinalIgnoreCase))
					return i;
			// Reached when no name matches, including for an empty key.
			return -1;
		}
	}
}
