/*
 * Holds the client handler settings for the four events raised as the row editing template opens
 * and closes. Each property maps to one numbered slot in the base class, IDs 3 to 6, and the
 * constructor registers the four names in the same order. The template passed in is kept next to
 * the grid owner.
 */
using System;
using System.ComponentModel;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Client object that exposes the client events exposed by the row editing template.
    /// </summary>
    public class RowEditingClientEvents : BehaviorClientEventsBase
	{
		#region Class dependent member variables

		/// <summary>
		/// IDs continue above three lower slots, giving NumberOfProperties 7 = 3 +
		/// NumberOfPropertiesLocal 4.
		/// </summary>
		private const int TemplateOpeningID = 3;
		private const int TemplateOpenedID = 4;
		private const int TemplateClosingID = 5;
		private const int TemplateClosedID = 6;
		private const int NumberOfPropertiesLocal = 4;
		protected const int NumberOfProperties = 7;

		private RowEditingTemplate					_editRow;

		/// <summary>
		/// Sized by NumberOfPropertiesLocal, so the initializer must list exactly four names or the
		/// code will not compile. Their order matches IDs 3 to 6. Field initializers run before the
		/// base constructor, so the array is ready when AddNames is called.
		/// </summary>
		private string[]	_namesLocal = new string[NumberOfPropertiesLocal]
		{
			"TemplateOpening"
			, "TemplateOpened"
			, "TemplateClosing"
			, "TemplateClosed"
		};
		#endregion // Class dependent member variables

		#region Constructor
		public RowEditingClientEvents(WebDataGrid owner, RowEditingTemplate editRow, bool trackViewState) 
			: base(owner, trackViewState)
		{						
			// Names are registered before _editRow is set; nothing in the constructor reads the
			// template.
			AddNames(_namesLocal);	
			_editRow = editRow;
		}
		#endregion // Constructor

		/// <summary>
		/// Returns the template given to the constructor.
		/// </summary>
		private RowEditingTemplate EditRow
		{
			get
			{
				return _editRow;
			}
		}

		#region TemplateOpening, TemplateOpened, TemplateClosing, TemplateClosed branched properties
		
		/// <summary>
		/// The TemplateOpening event is raised when the row enters edit mode.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelEditRowEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LE_RowEditTemplate_TemplateOpening")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TemplateOpening
		{
			// Slot 3. The Opening and Closing events declare the cancelable argument type, while
			// Opened and Closed declare the plain one.
			get
			{
				return this.GetProperty(TemplateOpeningID);
			}
			set
			{
				this.SetProperty(TemplateOpeningID, value);
			}
		}

		/// <summary>
		/// The TemplateOpened event is raised when the row enters edit mode.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.EditRowEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LE_RowEditTemplate_TemplateOpened")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TemplateOpened
		{
			get
			{
				return this.GetProperty(TemplateOpenedID);
			}
			set
			{
				this.SetProperty(TemplateOpenedID, value);
			}
		}

		/// <summary>
		/// The TemplateClosing event is raised when the row leaves edit mode.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelEditRowEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LE_RowEditTemplate_TemplateClosing")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TemplateClosing
		{
			get
			{
				return this.GetProperty(TemplateClosingID);
			}
			set
			{
				this.SetProperty(TemplateClosingID, value);
			}
		}

		/// <summary>
		/// The TemplateClosed event is raised when the row leaves edit mode.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.EditRowEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LE_RowEditTemplate_TemplateClosed")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TemplateClosed
		{
			get
			{
				// Slot 6, the highest local ID.
				return this.GetProperty(TemplateClosedID);
			}
			set
			{
				this.SetProperty(TemplateClosedID, value);
			}
		}
		#endregion //TemplateOpening, TemplateOpened, TemplateClosing, TemplateClosed branched properties

	}
}
