/*
 * Configures a grid behavior whose clipboard copy, cut and paste work happens in client script;
 * the server side only stores options and hands them to the client. Six boolean options live in
 * the behavior's keyed value store under short keys, and SaveClientProperties writes them, with
 * two localized error messages, to the client under even shorter names. RegisterScripts adds the
 * clipboard script reference after the base references. CreateClientEvents builds a
 * ClipboardClientEvents object, which stores six client handler strings in numbered slots placed
 * after the base class's slots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Allows users to copy data from a key up and selection event.
	/// </summary>
	[LocalizedDisplayName("BHVR_Clipboard")]
	[LocalizedDescription("BHVRD_Clipboard")]
	[BandLevelSupport(false)]
	public class Clipboard: GridBehavior, IHierarchicalBehavior
	{

		#region Members

		/// <summary>
		/// Name returns this value, and the behavior collection's GetBehavior lowercases both sides
		/// before comparing, so a lookup with "clipboard" or "CLIPBOARD" finds this behavior.
		/// </summary>
		internal const string BehaviorName = "Clipboard";

		#region BehaviorRole keys

		/// <summary>
		/// Storage keys for the value store; each option property reads and writes only its own
		/// key, so giving two properties the same key would make them overwrite each other.
		/// </summary>
		private const string COPYMODE = "P0";
		private const string CUTMODE = "P1";
		private const string PASTEMODE = "P2";
		private const string COPYFORMATTED = "P3";
		private const string IGNOREHIDDEN = "P4";
		private const string ADDNEWROWPASTING = "P5";
		private const string COPYSELECTEDCOLUMNHEADER = "P6";

		#endregion //BehaviorRole keys

		#endregion //Members


				#region Overrides

		#region OnLoad/OnUnload
		/// <summary>
		/// Gets called when the WebDataGrid[Behaviors] collection in initializing.
		/// </summary>
		protected override void OnLoad()
		{
		}

		/// <summary>
		/// Gets called when the WebDataGrid.Behavior collection is being cleared.
		/// </summary>
		protected override void OnUnload()
		{
		}

		#endregion //OnLoad/OnUnload

		#region Name
		/// <summary>
		/// Returns the identifier for this behavior.
		/// </summary>
		public override String Name
		{
			get
			{
				return BehaviorName;
			}
		}
		#endregion //Name

		#region PropCount

		/// <summary>
		/// Return the numebr of designer serializable properties.
		/// </summary>
		protected override int PropCount
		{
			get { return 1; }
		}

		#endregion

		#region EnableCopy

		/// <summary>
		/// Gets/sets whether user can copy
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WDG_C_CopyMode")]
		[DefaultValue(true)]
		public bool EnableCopy
		{
			get
			{
				// Yields true when nothing has been stored under the key, which matches the
				// DefaultValue attribute so designer serialization can skip the default.
				return GetValue<bool>(Clipboard.COPYMODE, true);
			}
			set
			{
				SetValue(Clipboard.COPYMODE, value);
			}
		}
		#endregion //EnableCopy
         		#region EnableCut
		/// <summary>
		/// Gets/sets whether cut operation is allowed.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WDG_C_CutMode")]
		[DefaultValue(true)]
		public bool EnableCut
		{
			get
			{
				// Cut is enabled unless set otherwise, independently of EnableCopy; the server
				// code does not tie the two together.
				return GetValue<bool>(Clipboard.CUTMODE, true);
			}
			set
			{
				SetValue(Clipboard.CUTMODE, value);
			}
		}
		#endregion //EnableCut
		#region EnablePaste
		/// <summary>
		/// Gets/sets whether user can paste
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WDG_C_PasteMode")]
		[DefaultValue(true)]
		public bool EnablePaste
		{
			get
			{
				// Same pattern as copy and cut: stored under its own key, true by default.
				return GetValue<bool>(Clipboard.PASTEMODE, true);
			}
			set
			{
				SetValue(Clipboard.PASTEMODE, value);
			}
		}

		#endregion //EnablePaste

		#region CopyFormatted
		/// <summary>
		/// Gets/sets whether copies are formatted
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WDG_C_CopyFormatted")]
		[DefaultValue(true)]
		public bool CopyFormatted
		{
			get
			{
				// True by default, so unless this is switched off the client receives "cf" as
				// true.
				return GetValue<bool>(Clipboard.COPYFORMATTED, true);
			}
			set
			{
				SetValue(Clipboard.COPYFORMATTED, value);
			}
		}

		#endregion //CopyFormatted

		#region IgnoreHidden
		/// <summary>
		/// Gets/sets whether hidden columns are ignored
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WDG_C_IgnoreHidden")]
		[DefaultValue(true)]
		public bool IgnoreHidden
		{
			get
			{
				// True by default, so unless switched off the client receives "ih" as true.
				return GetValue<bool>(Clipboard.IGNOREHIDDEN, true);
			}
			set
			{
				SetValue(Clipboard.IGNOREHIDDEN, value);
			}
		}

		#endregion //IgnoreHidden

		#region CopyColumnHeader

		/// <summary>
		/// Gets/sets whether the text of the selected ColumnHeader will be copied.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WDG_P_CopySelectedColumnHeader")]
		[DefaultValue(false)]
		public bool CopyColumnHeader
		{
			get
			{
				// Unlike the other options this one falls back to false, in line with its
				// DefaultValue(false).
				return GetValue<bool>(Clipboard.COPYSELECTEDCOLUMNHEADER, false);
			}
			set
			{
				SetValue(Clipboard.COPYSELECTEDCOLUMNHEADER, value);
			}
		}
		#endregion //CopyColumnHeader

		#region SaveClientProperties
		/// <summary>
		/// Stores needed client props into client behavior element
		/// </summary>
		protected override void SaveClientProperties()
		{
			// The short names written here are the names the client script reads; renaming one on
			// this side alone leaves that option unread on the client.
			this.WriteClientOnlyProperty("cm", this.EnableCopy);
			this.WriteClientOnlyProperty("ctm", this.EnableCut);
			this.WriteClientOnlyProperty("pm", this.EnablePaste);
			this.WriteClientOnlyProperty("cf", this.CopyFormatted);
			this.WriteClientOnlyProperty("ih", this.IgnoreHidden);
			this.WriteClientOnlyProperty("csh", this.CopyColumnHeader);

			// The messages are resolved on the server through the resource table, so the client
			// script gets the localized text as plain property values instead of carrying its own
			// strings.
			this.WriteClientOnlyProperty("err1", SR.GetString("BHVR_Clippboard_ErrorMessage1"));
			this.WriteClientOnlyProperty("err2", SR.GetString("BHVR_Clippboard_ErrorMessage2"));

			// The clipboard values are written before the base class adds its own client
			// properties.
			base.SaveClientProperties();
		}

		#endregion //SaveClientProperties

		#region RegisterScripts
		/// <summary>
		/// Registers client scripts
		/// </summary>
		/// <param name="scriptReferences"></param>
		protected override void RegisterScripts(List<ScriptReference> scriptReferences)
		{
			// The base references are added first and the clipboard script is appended after them
			// in the same list.
			base.RegisterScripts(scriptReferences);
			// The first two names identify the combined grid script and the last names the
			// standalone clipboard file; the call decides which reference is produced.
			scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridClipboard.js"));
		}
		#endregion //RegisterScripts

		#endregion //Overrides

		#region Client Events

			#region ClipboardClientEvents

		/// <summary>
		/// Behavior client side event with arguements: sender, eventArgs[ClipboardEventArgs].
		/// </summary>
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_ClientEvents")]
		public ClipboardClientEvents ClipboardClientEvents
		{
			// Uses an "as" cast, so this yields null if ClientEvents holds an object of any other
			// type than ClipboardClientEvents.
			get { return this.ClientEvents as ClipboardClientEvents; }
		}

		#region CreateClientEvents

		protected override ClientEventsBase CreateClientEvents()
		{
			// Passing true makes the new events object track view state from construction, so
			// handler strings set afterwards are kept across postbacks.
			return new ClipboardClientEvents(this.Grid, true);
		}

		#endregion //CreateClientEvents

			#endregion //ClipboardClientEvents

		#endregion //Client Events

		#region CopyTo
		public override void CopyTo(ObjectBase obj)
		{
			base.CopyTo(obj);

			// The cast throws InvalidCastException when obj is not a Clipboard, so CopyTo only
			// accepts another Clipboard as its target.
			Clipboard clone = (Clipboard)obj;	
		}	
		#endregion //CopyTo
	}

	#region ClipboardClientEvents

	/// <summary>
	/// Holds the names of client script functions for the six clipboard events, each kept as a
	/// string in a numbered property slot.
	/// </summary>
	public class ClipboardClientEvents : BehaviorClientEventsBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the ClipboardClientEvents class.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="trackViewState"></param>
		public ClipboardClientEvents(WebDataGrid owner, bool trackViewState)
			: base(owner, trackViewState)
		{
			// Appends the six local event names to the names the base class already registered.
			base.AddNames(_namesLocal);
		}

		#endregion //Constructor

		#region Members

			#region Const field definition
		/// <summary>
		/// IDs start at 3 because NumberOfProperties counts three slots before the local ones; with
		/// six local events the highest ID is 8, the last of 3 + 6 = 9 slots.
		/// </summary>
		private const int CopyingID = 3;
		private const int CopiedID = 4;
		private const int CuttingID = 5;
		private const int CutID = 6;
		private const int PastingID = 7;
		private const int PastedID = 8;

		/// <summary>
		/// Listed in the same order as the IDs 3 to 8 above; reordering either list without the
		/// other would pair a handler string with the wrong event name.
		/// </summary>
		private static string[] _namesLocal = new string[]
		{
			"Copying",
			"Copied",
			"Cutting",
			"Cut",
			"Pasting",
			"Pasted",
		};

		private const int NumberOfPropertiesLocal = 6;
		/// <summary>
		/// For example, 3 base slots plus NumberOfPropertiesLocal of 6 gives 9, enough for indexes
		/// 0 through 8.
		/// </summary>
		protected const int NumberOfProperties = 3 + NumberOfPropertiesLocal;
		#endregion //Const field definition

		#endregion


		#region Public Properties

		#region Copying

		/// <summary>
		/// Event cancelable and ClipboardEventArgs.
		/// </summary>
		[LocalizedDescription("LD_WDG_BHVR_C_Copying")]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ClipboardEventArgs")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Copying
		{
			get
			{
				// Returns whatever handler string was last stored in slot 3.
				return GetProperty(CopyingID);
			}
			set
			{
				// Stores the handler string in slot 3, the same slot the getter reads, so Copying
				// and Copied stay separate only because their IDs differ.
				SetProperty(CopyingID, value);
			}
		}

		#endregion // Copying

		#region Copied

		/// <summary>
		/// Event cancelable and ClipboardEventArgs.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WDG_BHVR_C_Copied")]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ClipboardEventArgs")]
		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Copied
		{
			get
			{
				return GetProperty(CopiedID);
			}
			set
			{
				SetProperty(CopiedID, value);
			}
		}

		#endregion // Copied

		#region Cutting

		/// <summary>
		/// Event cancelable and ClipboardEventArgs.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WDG_BHVR_C_Cutting")]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ClipboardEventArgs")]
		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Cutting
		{
			get
			{
				// Cutting uses slot 5, between Copied at 4 and Cut at 6.
				return GetProperty(CuttingID);
			}
			set
			{
				SetProperty(CuttingID, value);
			}
		}

		#endregion // Cutting

		#region Cut

		/// <summary>
		/// Event cancelable and ClipboardEventArgs.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WDG_BHVR_C_Cut")]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ClipboardEventArgs")]
		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Cut
		{
			get
			{
				return GetProperty(CutID);
			}
			set
			{
				SetProperty(CutID, value);
			}
		}

		#endregion // Cut

		#region Pasting

		/// <summary>
		/// Event cancelable and ClipboardEventArgs.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WDG_BHVR_C_Pasting")]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ClipboardEventArgs")]
		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Pasting
		{
			get
			{
				return GetProperty(PastingID);
			}
			set
			{
				// Pasting uses slot 7; Pasted at 8 is the last slot counted by NumberOfProperties.
				SetProperty(PastingID, value);
			}
		}

		#endregion //Pasting

		#region Pasted

		/// <summary>
		/// Event cancelable and ClipboardEventArgs.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WDG_BHVR_C_Pasted")]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ClipboardEventArgs")]
		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Pasted
		{
			get
			{
				return GetProperty(PastedID);
			}
			set
			{
				// Writes slot 8, the highest ID defined in this class.
				SetProperty(PastedID, value);
			}
		}

		#endregion //Pasted

		#endregion //Public Properties
	}

	#endregion //ClipboardClientEvents
}
